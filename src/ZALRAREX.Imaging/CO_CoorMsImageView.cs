/*
 * Combines a toolbar with an image viewer and an image editor, both docked to fill the same area,
 * so visibility decides which one shows. The toolbar buttons pass zoom, fit, rotate, crop,
 * undo-crop and save commands on to the viewer. The edit button gives the viewer's image to the
 * editor and hides the viewer and toolbar. The editor's save or cancel event brings them back; on
 * save, the edited image is first loaded into the viewer and saved. Events from the viewer turn
 * the save and undo buttons back on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZALRAREX.Imaging
{
	public class CO_CoorMsImageView : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ToolStripButton btnImageProcess;
		private System.Windows.Forms.ToolStripButton btnCropping;
		private System.Windows.Forms.ToolStripButton btnFitToScreen;
		private System.Windows.Forms.ToolStripButton btnLeft90;
		private System.Windows.Forms.ToolStripButton btnRight90;
		private System.Windows.Forms.ToolStripButton btnSaveImage;
		private System.Windows.Forms.ToolStripButton btnUndoCut;
		private System.Windows.Forms.ToolStripButton btnUp180;
		private System.Windows.Forms.ToolStripButton btnZoomIn;
		private System.Windows.Forms.ToolStripButton btnZoomOut;
		private IContainer components = null;
		private System.Windows.Forms.ToolStrip tlMain;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private CO_ImageProcess ucImageProcess1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private CO_ImageView ucImageView1;

		public CO_CoorMsImageView()
		{
			InitializeComponent();
			// These lines must run after InitializeComponent, because the designer code sets both
			// properties to false.
			ucImageView1.IsSaveModifyImage = true;
			ucImageProcess1.IsShowCloseButton = true;
		}

		private void btnImageProcess_Click(object sender, System.EventArgs e)
		{
			// With no image loaded, only a warning box appears and nothing is hidden.
			if (ucImageView1.ViewImage != null)
			{
				ucImageProcess1.SourceImage = ucImageView1.ViewImage;
				ucImageView1.Visible = false;
				tlMain.Visible = false;
				ucImageProcess1.Visible = true;
			}
			else
			{
				MessageBox.Show("没有图片可编辑!", "客户端", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void btnCropping_CheckedChanged(object sender, System.EventArgs e)
		{
			// btnCropping has CheckOnClick set, so each click toggles the viewer's cropping mode.
			// Unchecking it in code, as ucImageView1_Image_Cropped does, also reaches this
			// handler.
			ucImageView1.CroppingFlag = btnCropping.Checked;
		}

		private void btnFitHeight_Click(object sender, System.EventArgs e)
		{
			ucImageView1.FitHeight();
		}

		private void btnFitToScreen_Click(object sender, System.EventArgs e)
		{
			ucImageView1.FitToScreen();
		}

		private void btnFitWidth_Click(object sender, System.EventArgs e)
		{
			ucImageView1.FitWidth();
		}

		private void btnLeft90_Click(object sender, System.EventArgs e)
		{
			ucImageView1.RotateFlip(-90);
		}

		private void btnRight90_Click(object sender, System.EventArgs e)
		{
			ucImageView1.RotateFlip(90);
		}

		private void btnSaveImage_Click(object sender, System.EventArgs e)
		{
			ucImageView1.Save();
			// The button stays disabled until the viewer raises Image_Changed, which
			// OnImageChanged handles.
			btnSaveImage.Enabled = false;
		}

		private void btnUndoCut_Click(object sender, System.EventArgs e)
		{
			ucImageView1.UndoCropImage();
			// Only the next Image_Cropped event enables this button again.
			btnUndoCut.Enabled = false;
		}

		private void btnUp180_Click(object sender, System.EventArgs e)
		{
			ucImageView1.RotateFlip(180);
		}

		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			ucImageView1.ZoomIn();
		}

		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			ucImageView1.ZoomOut();
		}

		public void Close()
		{
			ucImageView1.Visible = false;
			ucImageView1.Close();
			ucImageProcess1.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void Image_FitToScreen()
		{
			ucImageView1.FitToScreen();
		}

		public Image ImageThumb()
		{
			return ucImageView1.GetImageThumb();
		}

		/// <summary>
		/// The toolbar is added last, so it is docked first and takes the top strip. The two Fill
		/// controls then share the rest of the area.
		/// </summary>
		private void InitializeComponent()
		{
			tlMain = new System.Windows.Forms.ToolStrip();
			toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			btnZoomIn = new System.Windows.Forms.ToolStripButton();
			btnZoomOut = new System.Windows.Forms.ToolStripButton();
			btnFitToScreen = new System.Windows.Forms.ToolStripButton();
			btnCropping = new System.Windows.Forms.ToolStripButton();
			btnUndoCut = new System.Windows.Forms.ToolStripButton();
			btnLeft90 = new System.Windows.Forms.ToolStripButton();
			btnRight90 = new System.Windows.Forms.ToolStripButton();
			btnUp180 = new System.Windows.Forms.ToolStripButton();
			btnImageProcess = new System.Windows.Forms.ToolStripButton();
			btnSaveImage = new System.Windows.Forms.ToolStripButton();
			toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			ucImageView1 = new global::ZALRAREX.Imaging.CO_ImageView();
			ucImageProcess1 = new global::ZALRAREX.Imaging.CO_ImageProcess();
			tlMain.SuspendLayout();
			SuspendLayout();
			ucImageView1.AutoScroll = true;
			ucImageView1.BackColor = System.Drawing.SystemColors.ButtonShadow;
			ucImageView1.CroppingFlag = false;
			ucImageView1.Cursor = System.Windows.Forms.Cursors.Default;
			ucImageView1.Dock = System.Windows.Forms.DockStyle.Fill;
			ucImageView1.FilePath = "";
			ucImageView1.IsSaveModifyImage = false;
			ucImageView1.Location = new System.Drawing.Point(0, 31);
			ucImageView1.Name = "ucImageView1";
			ucImageView1.SaveFileName = "";
			ucImageView1.SaveScanRootPath = "";
			ucImageView1.Size = new System.Drawing.Size(823, 413);
			ucImageView1.TabIndex = 23;
			ucImageView1.Image_Changed += new ImageView_Changed(OnImageChanged);
			ucImageView1.Image_Cropped += new DraggedImageEventHandler(ucImageView1_Image_Cropped);
			ucImageProcess1.Dock = System.Windows.Forms.DockStyle.Fill;
			ucImageProcess1.IsShowCloseButton = false;
			ucImageProcess1.Location = new System.Drawing.Point(0, 31);
			ucImageProcess1.Name = "ucImageProcess1";
			ucImageProcess1.Size = new System.Drawing.Size(823, 413);
			ucImageProcess1.TabIndex = 22;
			ucImageProcess1.CancleImageView += new ImageProcess_Cancle(OnImageProcessCancel);
			ucImageProcess1.SaveImageView += new ImageProcess_Save(OnImageProcessSave);
			tlMain.BackColor = System.Drawing.SystemColors.Window;
			tlMain.Font = new System.Drawing.Font("宋体", 10f);
			tlMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			tlMain.ImageScalingSize = new System.Drawing.Size(20, 20);
			tlMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
			{
				btnZoomIn,
				btnZoomOut,
				btnFitToScreen,
				toolStripSeparator4,
				btnCropping,
				btnUndoCut,
				toolStripSeparator3,
				btnLeft90,
				btnRight90,
				btnUp180,
				toolStripSeparator2,
				btnImageProcess,
				toolStripSeparator1,
				btnSaveImage
			});
			tlMain.Location = new System.Drawing.Point(0, 0);
			tlMain.Name = "tlMain";
			tlMain.Padding = new System.Windows.Forms.Padding(0);
			tlMain.Size = new System.Drawing.Size(823, 31);
			tlMain.TabIndex = 21;
			tlMain.Text = "ToolBar";
			btnZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnZoomIn.Image = global::Properties.Resources.TJ_zoomin_c;
			btnZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnZoomIn.Margin = new System.Windows.Forms.Padding(10, 1, 5, 2);
			btnZoomIn.Name = "Btn_ZoomIn";
			btnZoomIn.Size = new System.Drawing.Size(27, 28);
			btnZoomIn.Text = "Btn_ZoomIn";
			btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			btnZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnZoomOut.Image = global::Properties.Resources.TJ_zoomout_c;
			btnZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnZoomOut.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnZoomOut.Name = "Btn_ZoomOut";
			btnZoomOut.Size = new System.Drawing.Size(27, 28);
			btnZoomOut.Text = "Btn_ZoomOut";
			btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			btnFitToScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnFitToScreen.Image = global::Properties.Resources.TJ_resize_full;
			btnFitToScreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnFitToScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnFitToScreen.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnFitToScreen.Name = "Btn_Fit";
			btnFitToScreen.Size = new System.Drawing.Size(28, 28);
			btnFitToScreen.Text = "Btn_Fit";
			btnFitToScreen.ToolTipText = "1:1显示";
			btnFitToScreen.Click += new System.EventHandler(this.btnFitToScreen_Click);
			toolStripSeparator4.Name = "toolStripSplitButton1";
			toolStripSeparator4.Size = new System.Drawing.Size(6, 31);
			btnCropping.CheckOnClick = true;
			btnCropping.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnCropping.Image = global::Properties.Resources.TJ_jietu_b;
			btnCropping.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnCropping.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnCropping.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnCropping.Name = "Btn_Cutting";
			btnCropping.Size = new System.Drawing.Size(30, 28);
			btnCropping.Text = "Btn_Cutting";
			btnCropping.ToolTipText = "裁切图像";
			btnCropping.CheckedChanged += new System.EventHandler(this.btnCropping_CheckedChanged);
			btnUndoCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnUndoCut.Enabled = false;
			btnUndoCut.Image = global::Properties.Resources.TJ_remove_image;
			btnUndoCut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnUndoCut.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnUndoCut.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnUndoCut.Name = "Btn_Cut";
			btnUndoCut.Size = new System.Drawing.Size(28, 28);
			btnUndoCut.Text = "Btn_Cut";
			btnUndoCut.ToolTipText = "撤销裁剪";
			btnUndoCut.Click += new System.EventHandler(this.btnUndoCut_Click);
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new System.Drawing.Size(6, 31);
			btnLeft90.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnLeft90.Image = global::Properties.Resources.TJ_逆时针;
			btnLeft90.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnLeft90.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnLeft90.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnLeft90.Name = "Btn_Left";
			btnLeft90.Size = new System.Drawing.Size(28, 28);
			btnLeft90.Text = "Btn_Left";
			btnLeft90.Click += new System.EventHandler(this.btnLeft90_Click);
			btnRight90.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnRight90.Image = global::Properties.Resources.TJ_顺时针;
			btnRight90.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnRight90.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnRight90.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnRight90.Name = "Btn_Right";
			btnRight90.Size = new System.Drawing.Size(28, 28);
			btnRight90.Text = "Btn_Right";
			btnRight90.Click += new System.EventHandler(this.btnRight90_Click);
			btnUp180.AutoSize = false;
			btnUp180.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnUp180.Image = global::Properties.Resources.TJ_synchronize;
			btnUp180.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnUp180.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnUp180.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnUp180.Name = "Btn_180";
			btnUp180.Size = new System.Drawing.Size(28, 28);
			btnUp180.Text = "Btn_180";
			btnUp180.Click += new System.EventHandler(this.btnUp180_Click);
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
			btnImageProcess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnImageProcess.Image = global::Properties.Resources.TJ_stack_of_photos;
			btnImageProcess.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnImageProcess.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnImageProcess.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnImageProcess.Name = "btnAdnImgProcess";
			btnImageProcess.Size = new System.Drawing.Size(28, 28);
			btnImageProcess.Text = "Btn_Edit";
			btnImageProcess.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			btnImageProcess.Click += new System.EventHandler(this.btnImageProcess_Click);
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 31);
			btnSaveImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			btnSaveImage.Image = global::Properties.Resources.TJ_ok;
			btnSaveImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			btnSaveImage.ImageTransparentColor = System.Drawing.Color.Magenta;
			btnSaveImage.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
			btnSaveImage.Name = "Btn_Save";
			btnSaveImage.Size = new System.Drawing.Size(28, 28);
			btnSaveImage.Text = "保存";
			btnSaveImage.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			btnSaveImage.ToolTipText = "保存";
			btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Window;
			Controls.Add(ucImageView1);
			Controls.Add(ucImageProcess1);
			Controls.Add(tlMain);
			Name = "CO_CoorMsImageView";
			Size = new System.Drawing.Size(823, 444);
			tlMain.ResumeLayout(false);
			tlMain.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		public void LoadImage(string filePath)
		{
			ucImageView1.FilePath = filePath;
			// This shows the viewer and toolbar again if an earlier edit or Close left them
			// hidden.
			if (!ucImageView1.Visible)
			{
				ucImageView1.Visible = true;
				tlMain.Visible = true;
			}
			ucImageView1.LoadImage();
		}

		private void OnImageChanged()
		{
			btnSaveImage.Enabled = true;
		}

		private void OnImageProcessSave()
		{
			// With no changed image, nothing is reloaded or saved, but the viewer and toolbar are
			// still shown again.
			if (ucImageProcess1.ChangedImage != null)
			{
				ucImageView1.LoadImage(ucImageProcess1.ChangedImage);
				ucImageView1.Save();
			}
			ucImageProcess1.Visible = false;
			ucImageView1.Visible = true;
			tlMain.Visible = true;
		}

		private void OnImageProcessCancel()
		{
			ucImageProcess1.Visible = false;
			ucImageView1.Visible = true;
			tlMain.Visible = true;
		}

		public void PrintImage()
		{
			ucImageView1.Print(false);
		}

		public void PrintImage(bool fullPage)
		{
			ucImageView1.Print(fullPage);
		}

		private void ucImageView1_Image_Cropped()
		{
			// After a crop, undo becomes available and cropping mode is switched off.
			btnUndoCut.Enabled = true;
			btnCropping.Checked = false;
			ucImageView1.CroppingFlag = btnCropping.Checked;
		}
	}
}
