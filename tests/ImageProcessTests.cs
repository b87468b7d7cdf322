/*
 * Checks the pixel operations of ImageProcess on tiny bitmaps whose exact colours are known, so
 * clamping and rotation can be asserted pixel by pixel.
 */
using System.Drawing;
using Xunit;

namespace ZALRAREX.Imaging.Tests
{
    public class ImageProcessTests
    {
        /// <summary>
        /// The first pixel has red near 255 and blue near 0, so brightness and contrast push it
        /// past both ends of the range.
        /// </summary>
        private static Bitmap TwoPixels()
        {
            Bitmap bitmap = new Bitmap(2, 1);
            bitmap.SetPixel(0, 0, Color.FromArgb(250, 128, 5));
            bitmap.SetPixel(1, 0, Color.FromArgb(100, 200, 30));
            return bitmap;
        }

        [Fact]
        public void BrightnessStaysWithin0To255()
        {
            Bitmap bitmap = TwoPixels();
            ImageProcess.Brightness(bitmap, 10);
            // Red 250 + 10 clamps to 255, and on the next step blue 5 - 20 clamps to 0, while
            // green moves freely: 128, then 138, then 118.
            Assert.Equal(Color.FromArgb(255, 138, 15), bitmap.GetPixel(0, 0));
            ImageProcess.Brightness(bitmap, -20);
            Assert.Equal(Color.FromArgb(235, 118, 0), bitmap.GetPixel(0, 0));
        }

        [Fact]
        public void ContrastStretchesAboutTheMiddleWithin0To255()
        {
            Bitmap bitmap = TwoPixels();
            ImageProcess.Contrast(bitmap, 100);
            Assert.Equal(Color.FromArgb(255, 129, 0), bitmap.GetPixel(0, 0));
            Assert.Equal(Color.FromArgb(17, 255, 0), bitmap.GetPixel(1, 0));

            bitmap = TwoPixels();
            ImageProcess.Contrast(bitmap, -100);
            // At -100 contrast every channel of the second pixel collapses to 127.
            Assert.Equal(Color.FromArgb(127, 127, 127), bitmap.GetPixel(1, 0));
        }

        [Fact]
        public void RotateKeepsTheSizeWithWhiteCorners()
        {
            Bitmap rotated = ImageProcess.RotateImage(Ui.Picture(200, 100), 30);
            Assert.Equal(new Size(200, 100), rotated.Size);
            Assert.Equal(Color.White.ToArgb(), rotated.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), rotated.GetPixel(199, 99).ToArgb());
            // Ui.Picture colours each pixel by its own coordinates, so red near 150 and green near
            // 50 show which source pixel was turned onto (143, 75).
            Color turned = rotated.GetPixel(143, 75);
            Assert.InRange(turned.R, 148, 152);
            Assert.InRange(turned.G, 48, 52);
        }
    }
}
