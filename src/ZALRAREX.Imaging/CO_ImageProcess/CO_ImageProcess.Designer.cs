namespace ZALRAREX.Imaging
{
    partial class CO_ImageProcess
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CO_ImageProcess));
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.ucImage1 = new ZALRAREX.Imaging.CO_Image();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSelectImage = new System.Windows.Forms.ToolStripButton();
            this.btnCutImage = new System.Windows.Forms.ToolStripButton();
            this.btnRotateLeft1 = new System.Windows.Forms.ToolStripButton();
            this.btnRotateRight1 = new System.Windows.Forms.ToolStripButton();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnRedo = new System.Windows.Forms.ToolStripButton();
            this.ucImage2 = new ZALRAREX.Imaging.CO_Image();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.btnContrastAdd1 = new System.Windows.Forms.ToolStripButton();
            this.btnContrastSub1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.btnBrightnessAdd1 = new System.Windows.Forms.ToolStripButton();
            this.btnBrightnessSub1 = new System.Windows.Forms.ToolStripButton();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).BeginInit();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.IsSplitterFixed = true;
            this.scMain.Location = new System.Drawing.Point(0, 0);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.Controls.Add(this.ucImage1);
            this.scMain.Panel1.Controls.Add(this.toolStrip1);
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.ucImage2);
            this.scMain.Panel2.Controls.Add(this.toolStrip2);
            this.scMain.Size = new System.Drawing.Size(1108, 536);
            this.scMain.SplitterDistance = 590;
            this.scMain.SplitterWidth = 5;
            this.scMain.TabIndex = 1;
            this.scMain.SizeChanged += new System.EventHandler(this.scMain_SizeChanged);
            // 
            // ucImage1
            // 
            this.ucImage1.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.ucImage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucImage1.FilePath = "";
            this.ucImage1.Location = new System.Drawing.Point(0, 31);
            this.ucImage1.Name = "ucImage1";
            this.ucImage1.SaveFileName = "";
            this.ucImage1.Size = new System.Drawing.Size(590, 505);
            this.ucImage1.TabIndex = 0;
            this.ucImage1.eImage_Dragged += new DraggedImageEventHandler(this.ucImage1_eImage_Dragged);
            this.ucImage1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucImage2_KeyDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.White;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectImage,
            this.btnCutImage,
            this.btnRotateLeft1,
            this.btnRotateRight1,
            this.btnClose,
            this.btnSave,
            this.btnRedo});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(590, 31);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSelectImage
            // 
            this.btnSelectImage.CheckOnClick = true;
            this.btnSelectImage.Image = global::Properties.Resources.TJ_zishiying_b;
            this.btnSelectImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSelectImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new System.Drawing.Size(62, 28);
            this.btnSelectImage.Text = "选框";
            this.btnSelectImage.ToolTipText = "选定选择框内图象的大小";
            this.btnSelectImage.CheckedChanged += new System.EventHandler(this.btnSelectImage_CheckedChanged);
            // 
            // btnCutImage
            // 
            this.btnCutImage.CheckOnClick = true;
            this.btnCutImage.Image = global::Properties.Resources.TJ_jietu_b;
            this.btnCutImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCutImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCutImage.Name = "btnCutImage";
            this.btnCutImage.Size = new System.Drawing.Size(60, 28);
            this.btnCutImage.Text = "截图";
            this.btnCutImage.CheckedChanged += new System.EventHandler(this.btnCutImage_CheckedChanged);
            // 
            // btnRotateLeft1
            // 
            this.btnRotateLeft1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateLeft1.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateLeft1.Image")));
            this.btnRotateLeft1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRotateLeft1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotateLeft1.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnRotateLeft1.Name = "btnRotateLeft1";
            this.btnRotateLeft1.Size = new System.Drawing.Size(28, 28);
            this.btnRotateLeft1.Text = "向左旋转90度";
            this.btnRotateLeft1.Click += new System.EventHandler(this.btnRotateLeft1_Click);
            // 
            // btnRotateRight1
            // 
            this.btnRotateRight1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRotateRight1.Image = ((System.Drawing.Image)(resources.GetObject("btnRotateRight1.Image")));
            this.btnRotateRight1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRotateRight1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRotateRight1.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnRotateRight1.Name = "btnRotateRight1";
            this.btnRotateRight1.Size = new System.Drawing.Size(28, 28);
            this.btnRotateRight1.Text = "向右旋转90度";
            this.btnRotateRight1.Click += new System.EventHandler(this.btnRotateRight1_Click);
            // 
            // btnClose
            // 
            this.btnClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnClose.Image = global::Properties.Resources.TJ_close;
            this.btnClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(60, 28);
            this.btnClose.Text = "退出";
            this.btnClose.ToolTipText = "退出";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnSave.Image = global::Properties.Resources.TJ_ok;
            this.btnSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(60, 28);
            this.btnSave.Text = "保存";
            this.btnSave.ToolTipText = "保存图象，即保存灰度、亮度、对比度调整的结果";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRedo
            // 
            this.btnRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRedo.Image = global::Properties.Resources.TJ_stock_refresh;
            this.btnRedo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnRedo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRedo.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(28, 28);
            this.btnRedo.Text = "重做";
            this.btnRedo.ToolTipText = "重置图象";
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            // 
            // ucImage2
            // 
            this.ucImage2.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.ucImage2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucImage2.FilePath = "";
            this.ucImage2.Location = new System.Drawing.Point(0, 31);
            this.ucImage2.Name = "ucImage2";
            this.ucImage2.SaveFileName = "";
            this.ucImage2.Size = new System.Drawing.Size(513, 505);
            this.ucImage2.TabIndex = 0;
            this.ucImage2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ucImage2_KeyDown);
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.Color.White;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.btnContrastAdd1,
            this.btnContrastSub1,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.btnBrightnessAdd1,
            this.btnBrightnessSub1,
            this.btnClear});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(513, 31);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(47, 28);
            this.toolStripLabel1.Text = "对比度";
            // 
            // btnContrastAdd1
            // 
            this.btnContrastAdd1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnContrastAdd1.Image = global::Properties.Resources.TJ__plus;
            this.btnContrastAdd1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnContrastAdd1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnContrastAdd1.Name = "btnContrastAdd1";
            this.btnContrastAdd1.Size = new System.Drawing.Size(28, 28);
            this.btnContrastAdd1.Text = "增大";
            this.btnContrastAdd1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnContrastAdd1.Click += new System.EventHandler(this.btnContrastAdd1_Click);
            // 
            // btnContrastSub1
            // 
            this.btnContrastSub1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnContrastSub1.Image = global::Properties.Resources.TJ__minus;
            this.btnContrastSub1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnContrastSub1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnContrastSub1.Name = "btnContrastSub1";
            this.btnContrastSub1.Size = new System.Drawing.Size(28, 28);
            this.btnContrastSub1.Text = "减小";
            this.btnContrastSub1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnContrastSub1.Click += new System.EventHandler(this.btnContrastSub1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(35, 28);
            this.toolStripLabel2.Text = "亮度";
            // 
            // btnBrightnessAdd1
            // 
            this.btnBrightnessAdd1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBrightnessAdd1.Image = global::Properties.Resources.TJ__plus;
            this.btnBrightnessAdd1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnBrightnessAdd1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBrightnessAdd1.Name = "btnBrightnessAdd1";
            this.btnBrightnessAdd1.Size = new System.Drawing.Size(28, 28);
            this.btnBrightnessAdd1.Text = "增大";
            this.btnBrightnessAdd1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnBrightnessAdd1.Click += new System.EventHandler(this.btnBrightnessAdd1_Click);
            // 
            // btnBrightnessSub1
            // 
            this.btnBrightnessSub1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBrightnessSub1.Image = global::Properties.Resources.TJ__minus;
            this.btnBrightnessSub1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnBrightnessSub1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBrightnessSub1.Name = "btnBrightnessSub1";
            this.btnBrightnessSub1.Size = new System.Drawing.Size(28, 28);
            this.btnBrightnessSub1.Text = "减小";
            this.btnBrightnessSub1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnBrightnessSub1.Click += new System.EventHandler(this.btnBrightnessSub1_Click);
            // 
            // btnClear
            // 
            this.btnClear.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnClear.Image = global::Properties.Resources.TJ_remove_image;
            this.btnClear.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnClear.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(60, 28);
            this.btnClear.Text = "清除";
            this.btnClear.ToolTipText = "清除上传的图象";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // CO_ImageProcess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scMain);
            this.Name = "CO_ImageProcess";
            this.Size = new System.Drawing.Size(1108, 536);
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel1.PerformLayout();
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.scMain)).EndInit();
            this.scMain.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scMain;
        private CO_Image ucImage1;
        private CO_Image ucImage2;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSelectImage;
        private System.Windows.Forms.ToolStripButton btnCutImage;
        private System.Windows.Forms.ToolStripButton btnRotateLeft1;
        private System.Windows.Forms.ToolStripButton btnRotateRight1;
        private System.Windows.Forms.ToolStripButton btnContrastAdd1;
        private System.Windows.Forms.ToolStripButton btnContrastSub1;
        private System.Windows.Forms.ToolStripButton btnBrightnessAdd1;
        private System.Windows.Forms.ToolStripButton btnBrightnessSub1;
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.ToolStripButton btnRedo;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    }
}
