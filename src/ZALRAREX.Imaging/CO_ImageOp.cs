/*
 * Stamps the image held by the hidden designer control picLogon onto pictures, either an in-memory
 * bitmap or a file rewritten in place as JPEG. The path overload loads the file into a detached
 * copy, hands it to the bitmap overload, then saves the result over the original.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZALRAREX.Imaging
{
    public partial class CO_ImageOp : UserControl
    {
        private IContainer components;

        public CO_ImageOp()
        {
            this.InitializeComponent();
        }

        public Bitmap AddTryImage(Bitmap bitmap)
        {
            try
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // The overlay is drawn unscaled at one third of the width and height; a
                    // 900×600 bitmap gets it at (300, 200).
                    graphics.DrawImageUnscaled(this.picLogon.Image, bitmap.Width / 3, bitmap.Height / 3);
                    graphics.Save();
                }
            }
            catch (Exception exception)
            {
                // On failure the bitmap is disposed and null is returned, so callers must check
                // for null.
                if (bitmap != null)
                {
                    bitmap.Dispose();
                    bitmap = null;
                }
                LogProxy.AddErrorLog("图像处理", "AddTryImage(Bitmap bitmap_0)", "添加到文件大小:", exception.Message);
            }
            return bitmap;
        }

        public bool AddTryImage(string path)
        {
            Bitmap bitmap = null;
            Bitmap bitmap2 = null;
            bool flag = true;
            try
            {
                if (File.Exists(path))
                {
                    bitmap = new Bitmap(path);
                    // Copying into a new bitmap and disposing the file-backed one releases the
                    // file so it can be deleted and replaced below.
                    bitmap2 = new Bitmap(bitmap);
                    bitmap.Dispose();
                }
                // When the file does not exist nothing is changed and true is still returned.
                if (bitmap2 != null)
                {
                    bitmap2 = this.AddTryImage(bitmap2);
                    // The result is written to a temporary file at quality 100 before the original
                    // is deleted and the temporary file renamed into its place.
                    ImageProcess.SaveToJpeg(path + ".tmp", bitmap2, 100L);
                    File.Delete(path);
                    File.Move(path + ".tmp", path);
                    bitmap2.Dispose();
                }
            }
            catch (Exception exception)
            {
                LogProxy.AddErrorLog("图像处理", "AddTryImage(string string_0)", "添加到文件:", exception.Message);
                flag = false;
            }
            return flag;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
