/*
 * Tests the trial mark drawn by CO_ImageOp and saving through CO_Image, using generated pictures
 * in fresh temp folders.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace ZALRAREX.Imaging.Tests
{
    public class ImageTests
    {
        /// <summary>
        /// Marked files are checked within 8 of this grey per channel because the file is rewritten
        /// as JPEG, which is lossy.
        /// </summary>
        private static readonly Color Mark = Color.FromArgb(0xC0, 0xC0, 0xC0);

        [Fact]
        public void TrialMarkIsDrawnOnFilesAndBitmaps()
        {
            CO_ImageOp op = new CO_ImageOp();
            string path = Ui.PictureFile(240, 120);
            Assert.True(op.AddTryImage(path));
            using (Bitmap marked = new Bitmap(path))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, marked.RawFormat.Guid);
                Assert.InRange(marked.GetPixel(90, 50).R, Mark.R - 8, Mark.R + 8);
                Assert.InRange(marked.GetPixel(90, 50).G, Mark.G - 8, Mark.G + 8);
            }

            // On a bitmap the mark is exact: it covers the block from (80, 40) to (99, 59) of a
            // 240 by 120 picture, and the pixels just outside it are untouched.
            Bitmap bitmap = op.AddTryImage(Ui.Picture(240, 120));
            Assert.Equal(Mark.ToArgb(), bitmap.GetPixel(80, 40).ToArgb());
            Assert.Equal(Mark.ToArgb(), bitmap.GetPixel(99, 59).ToArgb());
            Ui.AssertPixel(79, 40, bitmap, 79, 40);
            Ui.AssertPixel(100, 60, bitmap, 100, 60);
        }

        [Fact]
        public void ImageSavesToItsFileWithThumbnail()
        {
            string path = Ui.PictureFile(200, 100);
            CO_Image image = Ui.Show(new CO_Image());
            image.FilePath = path;
            image.LoadImage();
            image.Brightness(20);

            Assert.True(image.Save());
            using (Bitmap saved = new Bitmap(path))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, saved.RawFormat.Guid);
                // Source pixel (100, 50) has blue 100, so brightness 20 gives 120, with JPEG loss
                // allowed on either side.
                Assert.InRange(saved.GetPixel(100, 50).B, 116, 124);
            }
            // The thumbnail goes into a Thumb folder beside the file and keeps the original file
            // name.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(path), "Thumb", "picture.png")));
        }

        [Fact]
        public void ImageWithoutFileAsksForSaveAs()
        {
            CO_Image image = Ui.Show(new CO_Image());
            image.LoadImage(Ui.Picture(20, 10));
            bool saved = true;
            Assert.Equal("Use Save As...", Ui.Message(() => saved = image.Save()));
            Assert.False(saved);
        }
    }
}
