namespace ZALRAREX.Imaging
{
    partial class CO_ImageOp
    {
        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CO_ImageOp));
            this.picLogon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picLogon)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogon
            // 
            this.picLogon.Image = ((System.Drawing.Image)(resources.GetObject("picLogon.Image")));
            this.picLogon.Location = new System.Drawing.Point(3, 3);
            this.picLogon.Name = "picLogon";
            this.picLogon.Size = new System.Drawing.Size(602, 188);
            this.picLogon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogon.TabIndex = 1;
            this.picLogon.TabStop = false;
            this.picLogon.Visible = false;
            // 
            // CO_ImageOp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picLogon);
            this.Name = "CO_ImageOp";
            this.Size = new System.Drawing.Size(610, 197);
            ((System.ComponentModel.ISupportInitialize)(this.picLogon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox picLogon;
    }
}
