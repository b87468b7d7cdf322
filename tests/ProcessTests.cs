/*
 * Drives the CO_ImageProcess panel as a user would: dragging to pick part of the left picture,
 * cutting or framing it onto the right, adjusting brightness and contrast, rotating, clearing and
 * saving. Pictures come from Ui.Picture, so a pixel's colour names the source coordinates it came
 * from, and each test can check where pixels landed.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace ZALRAREX.Imaging.Tests
{
    public class ProcessTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with its own freshly
        /// shown panel.
        /// </summary>
        private readonly CO_ImageProcess panel = Ui.Show(new CO_ImageProcess());
        private readonly CO_Image left;
        private readonly CO_Image right;

        public ProcessTests()
        {
            panel.SourceImage = Ui.Picture(200, 100);
            // The left picture holds the source and the right one receives results; they are
            // looked up by their child control names.
            left = Ui.Find<CO_Image>(panel, "ucImage1");
            right = Ui.Find<CO_Image>(panel, "ucImage2");
        }

        private void Pick(string button)
        {
            Ui.Click(panel, button);
            // Drags a 160 by 80 box of control pixels centred on the control.
            Ui.Drag(left, Ui.Centre(left, -80, -40), Ui.Centre(left, 80, 40));
        }

        [Fact]
        public void CutPutsTheDraggedPartAloneOnTheRight()
        {
            Pick("btnCutImage");
            Rectangle part = left.DraggedRectangle;
            // The box's left edge, at the control's centre minus 80, is expected to map to source
            // x 50 to 99.
            Assert.InRange(part.X, 50, 99);
            Assert.Equal(part.Size, right.SourceImage.Size);
            Ui.AssertPixel(part.X + 5, part.Y + 3, right.SourceImage, 5, 3);

            CO_Image empty = Ui.Show(new CO_Image { DraggingFlag = true });
            Ui.Drag(empty, new Point(10, 10), new Point(50, 50));
            // With no picture loaded, a drag yields no image instead of failing.
            Assert.Null(empty.DraggedImage);
        }

        [Fact]
        public void FramePutsTheDraggedPartOnAWhitePage()
        {
            Ui.Click(panel, "btnCutImage");
            Pick("btnSelectImage");
            Rectangle part = left.DraggedRectangle;
            Bitmap page = right.SourceImage;
            Assert.Equal(new Size(200, 100), page.Size);
            // The pixel just left of the part is white, and pixels inside keep their source
            // positions, so framing does not move the part.
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(part.X - 1, part.Y).ToArgb());
            Ui.AssertPixel(part.X + 5, part.Y + 3, page, part.X + 5, part.Y + 3);
        }

        [Fact]
        public void ContrastAndBrightnessChangeTheRightPicture()
        {
            Pick("btnCutImage");
            Point at = new Point(2, 2);
            Color before = right.SourceImage.GetPixel(at.X, at.Y);

            Ui.Click(panel, "btnBrightnessAdd1");
            // One brightness click raises red by 2 at the sampled pixel.
            Assert.Equal(before.R + 2, right.SourceImage.GetPixel(at.X, at.Y).R);
            Ui.Click(panel, "btnBrightnessSub1");
            Ui.Click(panel, "btnContrastAdd1");
            // The sampled red equals part.X + 2, at most 101, which is below the middle, so more
            // contrast lowers it and less contrast raises it.
            Assert.True(right.SourceImage.GetPixel(at.X, at.Y).R < before.R);
            Ui.Click(panel, "btnContrastSub1");
            Ui.Click(panel, "btnContrastSub1");
            Assert.True(right.SourceImage.GetPixel(at.X, at.Y).R > before.R);
        }

        [Fact]
        public void ContrastWithTheRightEmptySaysSo()
        {
            Assert.Equal("请点击确定按钮之后进行操作", Ui.Message(() => Ui.Click(panel, "btnContrastAdd1")));
        }

        [Fact]
        public void StraightensTurnsRedoesAndClears()
        {
            Bitmap expected = ImageProcess.RotateImage(Ui.Picture(200, 100), 1);
            Ui.Click(panel, "btnRotateRight1");
            Assert.Equal(expected.GetPixel(20, 50), left.SourceImage.GetPixel(20, 50));
            Assert.Equal(expected.GetPixel(199, 0), left.SourceImage.GetPixel(199, 0));

            // Q and W on the left picture each turn it a quarter turn, swapping width and height.
            Ui.Raise(left, "OnKeyDown", new KeyEventArgs(Keys.Q));
            Assert.Equal(new Size(100, 200), left.SourceImage.Size);
            Ui.Raise(left, "OnKeyDown", new KeyEventArgs(Keys.W));
            Assert.Equal(new Size(200, 100), left.SourceImage.Size);

            Pick("btnCutImage");
            // After F the right picture is empty and the left shows the unrotated source again,
            // even though it was turned by one degree earlier.
            Ui.Raise(left, "OnKeyDown", new KeyEventArgs(Keys.F));
            Assert.Null(right.SourceImage);
            Ui.AssertPixel(199, 0, left.SourceImage, 199, 0);

            Pick("btnCutImage");
            Ui.Raise(right, "OnKeyDown", new KeyEventArgs(Keys.C));
            Assert.Null(right.SourceImage);
        }

        [Fact]
        public void SaveWithoutLicenceFails()
        {
            string path = Ui.PictureFile(200, 100);
            byte[] before = File.ReadAllBytes(path);
            CO_CoorMsImageView viewer = Ui.Show(new CO_CoorMsImageView());
            viewer.LoadImage(path);
            Ui.Click(viewer, "btnAdnImgProcess");
            CO_Image source = Ui.Find<CO_Image>(viewer, "ucImage1");
            Ui.Click(viewer, "btnCutImage");
            Ui.Drag(source, Ui.Centre(source, -80, -40), Ui.Centre(source, 80, 40));

            // The save fails with a message, and the source file keeps exactly the same bytes.
            Assert.Equal("保存文件失败", Ui.Message(() => Ui.Click(viewer, "btnSave")));
            Assert.Equal(before, File.ReadAllBytes(path));
        }
    }
}
