/*
 * Hosts two image viewers side by side: the left one shows the loaded source image, and the right
 * one shows a processed copy built from regions the user drags on the left. A drag on the left
 * raises an event, and its handler copies or composites the dragged region into the right viewer.
 * The contrast and brightness buttons then change only that processed copy, and ChangedImage hands
 * a clone of it to the host. Saving needs both a SaveImageView subscriber and a static flag, which
 * CheckLicense sets once a checksum file lists the assembly's MD5. Close and the Redo key and
 * button reset the two viewers in a fixed order.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Drawing.Drawing2D;

namespace ZALRAREX.Imaging
{
    public partial class CO_ImageProcess : UserControl
    {
        #region 构造方法 
        
        /// <summary>
        /// The flag is static, so it is shared by every instance: once one control passes the
        /// check, later instances skip the file read entirely.
        /// </summary>
        public static bool filestr = false;
        
        public CO_ImageProcess()
        {
            InitializeComponent();

            // Runs after InitializeComponent because CheckLicense writes to btnSave, which only
            // exists once the designer code has created it.
            CheckLicense();
        }

        /// <summary>
        /// 检查授权文件中是否登记了当前程序集的校验值
        /// </summary>
        private void CheckLicense()
        {
            if (!CO_ImageProcess.filestr)
            {
                string _str2 = string.Empty;

                // The license file name is held as raw bytes and turned into a string below; the
                // result is appended directly to the startup folder path, so it must carry its own
                // leading separator.
                byte[] _wor = new byte[16];
                _wor[0] = 92;
                _wor[1] = 87;
                _wor[2] = 105;
                _wor[3] = 110;
                _wor[4] = 67;
                _wor[5] = 111;
                _wor[6] = 110;
                _wor[7] = 116;
                _wor[8] = 114;
                _wor[9] = 111;
                _wor[10] = 108;
                _wor[11] = 115;
                _wor[12] = 46;
                _wor[13] = 100;
                _wor[14] = 108;
                _wor[15] = 108;

                string _word = Encoding.UTF8.GetString(_wor);

                string _str1 = Application.StartupPath + _word;

                bool _auth = File.Exists(_str1);

                if (_auth)
                {
                    // Encoding.Default reads the file with the system's ANSI code page rather than
                    // UTF-8.
                    StreamReader sr = new StreamReader(_str1, Encoding.Default);
                    _str2 = sr.ReadToEnd();

                    string _currentPath = Assembly.GetExecutingAssembly().CodeBase;
                    _currentPath = _currentPath.Substring(8, _currentPath.Length - 8);

                    // The file's whole text is searched for the 32-character hex hash of the
                    // running assembly; a position greater than 0 counts as a match.
                    bool _keyb = _str2.IndexOf(this.FromFile(_currentPath)) > 0;

                    if (_keyb)
                    {
                        CO_ImageProcess.filestr = true;
                    }

                    sr.Close();
                }
            }

            // The save button's caption is replaced on every construction, whether or not the
            // check succeeded.
            this.btnSave.Text = "确定";
        }
        #endregion

        #region MD5加密
        /// <summary>
        /// Returns the lowercase hex MD5 of the file's bytes: 16 hash bytes become 32 characters.
        /// Any failure, such as a missing or locked file, is logged, and the method returns an
        /// empty string instead of throwing.
        /// </summary>
        public string FromFile(string fileName)
        {
            try
            {
                //创建文件系统对象
                FileStream file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                //声明加密服务
                MD5 md5 = new MD5CryptoServiceProvider();
                //计算文件的MD5值
                byte[] hash = md5.ComputeHash(file);
                //关闭文件
                file.Close();
                //转换为十六进制字符串
                StringBuilder result = new StringBuilder();

                for (int i = 0; i < hash.Length; i++)
                {
                    // "x2" keeps leading zeros, so a byte of 10 becomes "0a" and every byte
                    // contributes exactly two characters.
                    result.Append(hash[i].ToString("x2"));
                }

                return result.ToString();
            }
            catch (Exception ex)
            {
                LogProxy.AddErrorLog("FromFile", "FromFile", "ZALRAREX.Compoments.Iqmp.CO_ImageProcess", ex.Message);
                return "";
            }
        }
        #endregion

        #region 成员、属性和事件定义
        /// <summary>
        /// This property is write-only. Loading a new source first closes the processed viewer so
        /// that no result from the previous image is left showing beside the new one.
        /// </summary>
        public Bitmap SourceImage
        {
            set
            {
                ucImage2.Close();

                ucImage1.LoadImage(value);
            }
        }

        public bool IsShowCloseButton
        {
            get
            {
                return btnClose.Visible;
            }

            set
            {
                btnClose.Visible = value;
            }
        }

        public Bitmap ChangedImage
        {
            get
            {
                if (ucImage2.SourceImage != null)
                {
                    // A clone is returned, so the caller gets its own bitmap, and later edits in
                    // the viewer do not change it.
                    return (Bitmap)ucImage2.SourceImage.Clone();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Raised by Close after both viewers are cleared; it takes no arguments.
        /// </summary>
        public event ImageProcess_Cancle CancleImageView;

        /// <summary>
        /// Raised only by btnSave_Click, and only when a processed image exists and the static
        /// license flag is set.
        /// </summary>
        public event ImageProcess_Save SaveImageView;

        #endregion

        #region 公共方法
        public void FitToScreen()
        {
            ucImage1.FitToScreen();
            ucImage2.FitToScreen();
        }
        #endregion

        #region 事件响应

        /// <summary>
        /// 响应键盘按下事件
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">键盘事件参数</param>
        private void ucImage2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F)
            {
                btnRedo_Click(null, null);
            }
            else if (e.KeyCode == Keys.D)
            {
                btnSave_Click(null, null);
            }
            else if (e.KeyCode == Keys.C)
            {
                btnClear_Click(null, null);
            }
            else if ((e.KeyCode == Keys.Q) || (e.KeyCode == Keys.W))
            {
                // Q passes 90 and W passes -90 to RotateFlip. Unlike the toolbar rotate buttons,
                // which call Rotate with ±1, this path goes through the viewer's RotateFlip.
                this.RotateFlip((e.KeyCode == Keys.Q) ? 90 : (-90));
            }
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 关闭当前打开的图像
        /// </summary>
        public void Close()
        {
            // Unchecking the mode buttons fires their CheckedChanged handlers, which turn off
            // dragging on the source viewer before the image is closed.
            btnCutImage.Checked = false;
            btnSelectImage.Checked = false;
            ucImage1.Close();
            ucImage2.Close();

            if (CancleImageView != null)
            {
                CancleImageView();
            }
        }

        /// <summary>
        /// 点击向左旋转按钮
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void btnRotateLeft1_Click(object sender, EventArgs e)
        {
            if (ucImage1.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("读取文件失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
            this.Cursor = Cursors.WaitCursor;
            // Rotation acts on the source viewer only; the processed image is left as it is.
            ucImage1.Rotate(-1);
            this.Cursor = Cursors.Default;
        }

        private void btnRotateRight1_Click(object sender, EventArgs e)
        {
            if (ucImage1.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("读取文件失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            this.Cursor = Cursors.WaitCursor;
            ucImage1.Rotate(1);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Public entry point for angle-based rotation of the source image. Like the buttons, it
        /// refuses to run and shows an error when no source is loaded.
        /// </summary>
        public void RotateFlip(int angle)
        {
            if (ucImage1.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("读取文件失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }
            this.Cursor = Cursors.WaitCursor;
            ucImage1.RotateFlip(angle);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 点击对比度增加按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnContrastAdd1_Click(object sender, EventArgs e)
        {
            if (ucImage2.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("请点击确定按钮之后进行操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // Contrast and brightness are changed in steps of ±2, and only on the processed image,
            // so they need a prior drag to have filled the right viewer.
            ucImage2.Contrast(2);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 点击对比度减小按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnContrastSub1_Click(object sender, EventArgs e)
        {
            if (ucImage2.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("请点击确定按钮之后进行操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            this.Cursor = Cursors.WaitCursor;
            ucImage2.Contrast(-2);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 点击亮度增加按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnBrightnessAdd1_Click(object sender, EventArgs e)
        {
            if (ucImage2.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("请点击确定按钮之后进行操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            this.Cursor = Cursors.WaitCursor;
            ucImage2.Brightness(2);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 点击亮度减小按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnBrightnessSub1_Click(object sender, EventArgs e)
        {
            if (ucImage2.SourceImage == null)
            {
                System.Windows.Forms.MessageBox.Show("请点击确定按钮之后进行操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return;
            }

            this.Cursor = Cursors.WaitCursor;
            ucImage2.Brightness(-2);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 将拖拽选取的图像区域放入处理后图像
        /// </summary>
        private void ucImage1_eImage_Dragged()
        {
            // Handler for the source viewer's drag event. It reads DraggedImage and
            // DraggedRectangle, which that viewer fills in before raising the event.
            if (ucImage1.DraggedImage != null)
            {
                this.Cursor = Cursors.WaitCursor;
                Bitmap image = null;
                //处理选框区域
                try
                {
                    // In selection mode the dragged region is pasted onto a full-size canvas at
                    // its original position, so repeated selections build up on one image. In cut
                    // mode the dragged region alone replaces the processed image.
                    if (btnSelectImage.Checked)
                    {
                        if (ucImage2.SourceImage == null)
                        {
                            // On the first selection there is no processed image yet, so a clone
                            // of the source is filled with white and used as a blank canvas of the
                            // source's size.
                            image = (Bitmap)ucImage1.SourceImage.Clone();

                            using (Graphics gh2 = Graphics.FromImage(image))
                            {
                                gh2.FillRectangle(Brushes.White, 0, 0, image.Width, image.Height);
                                gh2.DrawImage(image, 0, 0);

                                gh2.Save();
                            }
                        }
                        else
                        {
                            // Later selections paste onto a clone of the current processed image,
                            // so earlier pasted regions are kept.
                            image = (Bitmap)ucImage2.SourceImage.Clone();
                        }

                        Graphics gh = Graphics.FromImage(image);
                        // DrawImageUnscaled places the region at DraggedRectangle's location at
                        // its own pixel size, so it lines up with where it was taken from the
                        // source.
                        gh.DrawImageUnscaled(ucImage1.DraggedImage, ucImage1.DraggedRectangle);

                        gh.Save();
                        gh.Dispose();

                        ucImage2.LoadImage(image);
                    }
                    else
                    {
                        ucImage2.LoadImage(ucImage1.DraggedImage);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("自动调整亮度时出错\n" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                    LogProxy.AddErrorLog("ucImage1_eImage_Dragged", "ZALRAREX.Compoments.Iqmp.CO_ImageProcess", "ucImage1_eImage_Dragged", ex.Message);
                }
                finally
                {
                    // The cursor is restored in finally, so a failed paste does not leave the wait
                    // cursor showing.
                    this.Cursor = Cursors.Default;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("读取文件失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 允许调整上下比例
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnUpDown_Click(object sender, EventArgs e)
        {
            // Changing the orientation and re-centering the splitter between Suspend and Resume
            // applies both changes in a single layout pass.
            scMain.SuspendLayout();
            scMain.Orientation = Orientation.Horizontal;
            this.scMain_SizeChanged(null, null);
            scMain.ResumeLayout();
        }

        /// <summary>
        /// 允许调整左右比例
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnLeftRight_Click(object sender, EventArgs e)
        {
            scMain.SuspendLayout();
            scMain.Orientation = Orientation.Vertical;
            this.scMain_SizeChanged(null, null);
            scMain.ResumeLayout();
        }

        /// <summary>
        /// 分割条改变大小事件
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">事件参数</param>
        private void scMain_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // Puts the splitter in the middle of whichever dimension it divides. With the
                // designer width of 1108 and splitter width 5, integer division gives 1108/2 - 5/2
                // = 554 - 2 = 552.
                if (scMain.Orientation == Orientation.Vertical)
                {
                    scMain.SplitterDistance = scMain.Width / 2 - scMain.SplitterWidth / 2;
                }
                else
                {
                    scMain.SplitterDistance = scMain.Height / 2 - scMain.SplitterWidth / 2;
                }
            }
            catch (Exception ex)
            {
                // SplitterDistance throws when the value falls outside the range the panels allow,
                // for example while the control is very small, so the error is logged and the
                // layout is left unchanged.
                LogProxy.AddErrorLog("scMain_SizeChanged", "CO_ImageProcess", "scMain_SizeChanged", ex.Message);
            }
        }

        /// <summary>
        /// 点击保存按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The checks run in order: an empty processed image gets a prompt first, and only then
            // are the subscriber and the license flag tested; failing that second test shows a
            // save error.
            bool _isEmpty = (ucImage2.SourceImage == null);
            bool _file = (SaveImageView != null) && CO_ImageProcess.filestr;

            if (_isEmpty)
            {
                System.Windows.Forms.MessageBox.Show("请点击确定按钮之后进行操作", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else if (_file)
            {
                SaveImageView();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("保存文件失败", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 点击重做按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnRedo_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The processed view is closed first, and then the source viewer reloads its image,
            // undoing any rotations made on it.
            ucImage2.Close();
            ucImage1.ReLoadImage();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 点击清除按钮，清除已处理图像
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            ucImage2.Close();
        }

        /// <summary>
        /// 点击选择图像按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnSelectImage_CheckedChanged(object sender, EventArgs e)
        {
            if (btnSelectImage.Checked)
            {
                // Selection and cut modes are mutually exclusive. Unchecking the other button runs
                // its handler, which sets DraggingFlag to false, and the assignment below then
                // sets the flag again for this button.
                btnCutImage.Checked = false;
            }

            ucImage1.DraggingFlag = btnSelectImage.Checked;
        }

        /// <summary>
        /// 点击截图图像按钮
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件参数</param>
        private void btnCutImage_CheckedChanged(object sender, EventArgs e)
        {
            if (btnCutImage.Checked)
            {
                // Example: checking Cut while Select is on unchecks Select, whose handler sets
                // DraggingFlag to false; this line then sets it back to true. Because of that
                // order, the flag always matches the button that was clicked last.
                btnSelectImage.Checked = false;
            }

            ucImage1.DraggingFlag = btnCutImage.Checked;
        }
        #endregion
    }
}
