/*
 * Static GDI+ helpers for JPEG saving, thumbnails, brightness, contrast and rotation.
 * CreateThumbnailImage copies the file into a Bitmap, shrinks it through GetThumbnailImage and
 * writes it with SaveToJpeg at quality 100. Brightness and Contrast both go through Apply, which
 * edits the bitmap in place; RotateImage instead returns a new bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace ZALRAREX.Imaging
{
    public static class ImageProcess
    {
        private const int ThumbnailSize = 120;

        /// <summary>
        /// 以指定质量保存为 JPEG
        /// </summary>
        public static void SaveToJpeg(string path, Bitmap image, long quality)
        {
            // Array.Find returns null when no encoder matches; quality is a long so the
            // EncoderParameter(Encoder, long) overload is used.
            ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                image.Save(path, codec, parameters);
            }
        }

        /// <summary>
        /// 在图像所在目录的 Thumb 文件夹中生成同名缩略图
        /// </summary>
        public static void CreateThumbnailImage(string path)
        {
            string folder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), "Thumb");
            Directory.CreateDirectory(folder);
            Image image;
            // Copying into a new Bitmap and disposing the loaded Image releases the file lock that
            // Image.FromFile holds.
            using (Image file = Image.FromFile(path))
            {
                image = new Bitmap(file);
            }
            // GetThumbnailImage disposes the copy and sets image to null, so it must not be used
            // after this call.
            using (Bitmap thumbnail = (Bitmap)GetThumbnailImage(ref image))
            {
                // The thumbnail keeps the source's file name and extension, but its content is
                // always JPEG.
                SaveToJpeg(Path.Combine(folder, Path.GetFileName(path)), thumbnail, 100L);
            }
        }

        /// <summary>
        /// 按比例缩放到 120×120 以内，并释放传入的图像
        /// </summary>
        public static Image GetThumbnailImage(ref Image image)
        {
            // The smaller ratio fits both sides in the box and keeps the aspect ratio: 600×300
            // gives 0.2, so 120×60, while 60×30 gives 2, so smaller images are enlarged.
            float scale = Math.Min((float)ThumbnailSize / image.Width, (float)ThumbnailSize / image.Height);
            // Math.Max keeps a thin side from reaching 0: 1200×4 gives 0.4, which rounds to 0 and
            // becomes 1.
            Bitmap thumbnail = new Bitmap(image, Math.Max(1, (int)Math.Round(image.Width * scale)), Math.Max(1, (int)Math.Round(image.Height * scale)));
            // The caller hands over ownership, and the ref parameter clears the caller's variable
            // too.
            image.Dispose();
            image = null;
            return thumbnail;
        }

        public static void Brightness(Bitmap bitmap, int brightness)
        {
            // Apply clamps the result, so +50 turns 230 into 255 and -50 turns 30 into 0.
            Apply(bitmap, v => v + brightness);
        }

        /// <summary>
        /// 对比度 -100 到 100
        /// </summary>
        public static void Contrast(Bitmap bitmap, sbyte contrast)
        {
            // The factor is squared, so 50 gives 2.25, -50 gives 0.25, and -100 gives 0, which
            // makes every channel 127.
            double factor = Math.Pow((100.0 + contrast) / 100.0, 2);
            // Channels stretch around mid-grey; with factor 2.25, 200 becomes about 290 and is
            // clamped to 255.
            Apply(bitmap, v => (int)(((v / 255.0 - 0.5) * factor + 0.5) * 255.0));
        }

        /// <summary>
        /// 绕中心旋转 angle 度（正值顺时针），尺寸不变，露出的角填白色
        /// </summary>
        public static Bitmap RotateImage(Bitmap image, int angle)
        {
            Bitmap rotated = new Bitmap(image.Width, image.Height);
            using (Graphics graphics = Graphics.FromImage(rotated))
            {
                graphics.Clear(Color.White);
                // Moving to the centre, rotating and moving back pivots the rotation on the centre
                // instead of the top-left corner.
                graphics.TranslateTransform(image.Width / 2f, image.Height / 2f);
                graphics.RotateTransform(angle);
                graphics.TranslateTransform(-image.Width / 2f, -image.Height / 2f);
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            }
            return rotated;
        }

        /// <summary>
        /// 对每个像素的红、绿、蓝分量做变换，结果限定在 0–255
        /// </summary>
        private static void Apply(Bitmap bitmap, Func<int, int> change)
        {
            Rectangle area = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            // Format32bppArgb lays out each pixel as B, G, R, A, so c 0–2 covers the colour
            // channels and alpha is left unchanged.
            BitmapData data = bitmap.LockBits(area, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            byte[] pixels = new byte[data.Stride * data.Height];
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            for (int y = 0; y < data.Height; y++)
            {
                for (int x = 0; x < data.Width; x++)
                {
                    int i = y * data.Stride + x * 4;
                    for (int c = 0; c < 3; c++)
                    {
                        pixels[i + c] = (byte)Math.Max(0, Math.Min(255, change(pixels[i + c])));
                    }
                }
            }
            // The buffer must be copied back before UnlockBits for the edits to reach the bitmap.
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bitmap.UnlockBits(data);
        }
    }
}
