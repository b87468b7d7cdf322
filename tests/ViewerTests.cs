/*
 * Exercises the CO_CoorMsImageView viewer end to end: loading from a file or from memory, load
 * errors and their log, zoom and fit, cropping and undo, rotation, saving as JPEG with a
 * thumbnail, cancelling save-as, printing, and switching to the processing panel. Pictures come
 * from Ui.Picture, so a pixel's colour tells which source coordinates it shows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZALRAREX.Imaging.Tests
{
    public class ViewerTests
    {
        private static CO_CoorMsImageView Viewer(string path)
        {
            CO_CoorMsImageView viewer = Ui.Show(new CO_CoorMsImageView());
            viewer.LoadImage(path);
            return viewer;
        }

        private static void Near(double expected, int actual)
        {
            // Allows one either way around a scaled size that need not be a whole number.
            Assert.InRange(actual, expected - 1, expected + 1);
        }

        [Fact]
        public void ViewsAPictureFromFileOrMemoryAndCloses()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(200, 100));
            CO_ImageView view = Ui.Find<CO_ImageView>(viewer);
            Bitmap shown = view.ViewImage;
            Assert.Equal(new Size(200, 100), shown.Size);
            Ui.AssertPixel(150, 70, shown, 150, 70);

            view.LoadScanTempImage(Ui.Picture(50, 40));
            Ui.AssertPixel(30, 20, view.ViewImage, 30, 20);
            // Message wraps the click so that any dialog it opens gets closed. Turning the 50 by
            // 40 scanned image gives 40 by 50.
            Ui.Message(() => Ui.Click(viewer, "Btn_Right"));
            Assert.Equal(new Size(40, 50), view.ViewImage.Size);

            viewer.Close();
            Assert.Null(view.ViewImage);
        }

        [Fact]
        public void MissingFileShowsLoadErrorAndLogsIt()
        {
            string log = Path.Combine(Application.StartupPath, "error.log");
            // Counts the existing log lines first, so the Single below requires exactly one new
            // line for this failure.
            int lines = File.Exists(log) ? File.ReadAllLines(log).Length : 0;

            string text = Ui.Message(() => Viewer("/no/such/picture.png"));

            Assert.StartsWith(Language.LOAD_IMAGE_FILE_ERROR, text);
            string line = File.ReadAllLines(log).Skip(lines).Single();
            Assert.Contains(Language.LOAD_IMAGE_FILE, line);
        }

        [Fact]
        public void ZoomsAndFits()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(200, 100));
            CO_ImageView view = Ui.Find<CO_ImageView>(viewer);
            Size fitted = view.AutoScrollMinSize;
            Assert.True(fitted.Width <= view.ClientSize.Width && fitted.Height <= view.ClientSize.Height);

            Ui.Click(viewer, "Btn_ZoomIn");
            // Zoom in scales the width by 1.5 and zoom out returns it, both within one pixel; Fit
            // restores the fitted size exactly, even from a zoomed state.
            Near(fitted.Width * 1.5, view.AutoScrollMinSize.Width);
            Ui.Click(viewer, "Btn_ZoomOut");
            Near(fitted.Width, view.AutoScrollMinSize.Width);
            Ui.Click(viewer, "Btn_ZoomIn");
            Ui.Click(viewer, "Btn_Fit");
            Assert.Equal(fitted, view.AutoScrollMinSize);

            view.FitHeight();
            // The 200 by 100 picture fitted to height should be the client height times 100/102,
            // so a client height of 510 gives 500 ±1; fitted to width it should be the client
            // width times 200/250.
            Near(view.ClientSize.Height * 100 / 102.0, view.AutoScrollMinSize.Height);
            view.FitWidth();
            Near(view.ClientSize.Width * 200 / 250.0, view.AutoScrollMinSize.Width);
        }

        [Fact]
        public void CropsTheDraggedPartAndUndoes()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(200, 100));
            CO_ImageView view = Ui.Find<CO_ImageView>(viewer);
            SelectionEventArgs selection = null;
            Point mouse = Point.Empty;
            int cropped = 0;
            view.SelectionChanged += (sender, e) => selection = e;
            view.MouseImagePosition += (sender, e) => mouse = e.Location;
            view.Image_Cropped += () => cropped++;

            // At control point (1, 1) the position event reports (-1, -1) rather than a picture
            // coordinate.
            Ui.Raise(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 1, 1, 0));
            Assert.Equal(new Point(-1, -1), mouse);

            Ui.Click(viewer, "Btn_Cutting");
            Ui.Drag(view, Ui.Centre(view, -80, -40), Ui.Centre(view, 80, 40));

            Point corner = selection.Location;
            Assert.InRange(corner.X, 70, 99);
            Assert.InRange(corner.Y, 30, 49);
            // The last reported mouse position is the selection's bottom-right pixel, the corner
            // plus the size minus one, and the cropped image is one pixel smaller than the
            // selection each way.
            Assert.Equal(corner + selection.Size - new Size(1, 1), mouse);
            Bitmap part = view.ViewImage;
            Assert.Equal(selection.Size - new Size(1, 1), part.Size);
            Ui.AssertPixel(corner.X, corner.Y, part, 0, 0);
            Assert.Equal(1, cropped);
            // A finished crop raises Image_Cropped once and leaves cutting mode, unchecking its
            // button.
            Assert.False(Ui.Button(viewer, "Btn_Cutting").Checked);
            Assert.False(view.CroppingFlag);

            Ui.Click(viewer, "Btn_Cut");
            Assert.Equal(new Size(200, 100), view.ViewImage.Size);
            Assert.False(Ui.Button(viewer, "Btn_Cut").Enabled);

            Ui.Click(viewer, "Btn_Cutting");
            // A drag that starts and ends on the same point crops nothing and shows no message.
            Assert.Null(Ui.Message(() => Ui.Drag(view, Ui.Centre(view, 0, 0), Ui.Centre(view, 0, 0))));
            Assert.Equal(new Size(200, 100), view.ViewImage.Size);

            CO_CoorMsImageView empty = Ui.Show(new CO_CoorMsImageView());
            CO_ImageView emptyView = Ui.Find<CO_ImageView>(empty);
            Ui.Click(empty, "Btn_Cutting");
            Ui.Drag(emptyView, new Point(10, 10), new Point(50, 50));
            Assert.Null(emptyView.ViewImage);
        }

        [Fact]
        public void RotatesByTheButtons()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(200, 100));
            CO_ImageView view = Ui.Find<CO_ImageView>(viewer);

            Ui.Click(viewer, "Btn_Right");
            Assert.Equal(new Size(100, 200), view.ViewImage.Size);
            // Btn_Right turns clockwise: source (0, 0) lands at the top-right corner, (99, 0), of
            // the 100 by 200 result.
            Ui.AssertPixel(0, 0, view.ViewImage, 99, 0);
            Ui.Click(viewer, "Btn_Left");
            Ui.Click(viewer, "Btn_Left");
            // Two left turns leave one net left turn, putting (0, 0) at the bottom-left corner,
            // (0, 199); a half turn then brings it back to (99, 0).
            Ui.AssertPixel(0, 0, view.ViewImage, 0, 199);
            Ui.Click(viewer, "Btn_180");
            Ui.AssertPixel(0, 0, view.ViewImage, 99, 0);
        }

        [Fact]
        public void SavesTheChangeAsJpegWithThumbnail()
        {
            string path = Ui.PictureFile(200, 100);
            CO_CoorMsImageView viewer = Viewer(path);
            Ui.Click(viewer, "Btn_Right");
            Ui.Click(viewer, "Btn_Save");

            byte[] bytes = File.ReadAllBytes(path);
            // Every JPEG stream starts with 0xFF 0xD8, so the file was rewritten as JPEG despite
            // its .png name.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2));
            using (Image saved = Image.FromFile(path))
            {
                Assert.Equal(new Size(100, 200), saved.Size);
            }
            using (Image thumb = Image.FromFile(Path.Combine(Path.GetDirectoryName(path), "Thumb", "picture.png")))
            {
                // Scaling the 100 by 200 picture to fit within 120 uses a factor of 0.6, giving 60
                // by 120.
                Assert.Equal(new Size(60, 120), thumb.Size);
            }
            Assert.False(Ui.Button(viewer, "Btn_Save").Enabled);
            Assert.True(Ui.Find<CO_ImageView>(viewer).Save());
        }

        [Fact]
        public void CancelledSaveAsSavesNothing()
        {
            // The image comes from memory, so Save must ask for a path; Message closes that
            // dialog, and Save returns false with NOT_SAVED and raises no SaveImage event.
            CO_ImageView view = Ui.Show(new CO_ImageView { IsSaveModifyImage = true });
            view.LoadImage(Ui.Picture(20, 10));
            int saved = 0;
            view.SaveImage += image => saved++;
            bool result = true;
            Assert.Equal(Language.NOT_SAVED, Ui.Message(() => result = view.Save()));
            Assert.False(result);
            Assert.Equal(0, saved);
        }

        [Fact]
        public void ThumbnailFitsWithin120()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(240, 100));
            // Fitting 240 by 100 within 120 uses a factor of 0.5, giving 120 by 50.
            Assert.Equal(new Size(120, 50), viewer.ImageThumb().Size);
        }

        [Fact]
        public void PrintsToTheCupsPdfPrinter()
        {
            // Expects printing to add one PDF to a PDF folder in the user's profile, polling up to
            // 300 times at 100 ms intervals, 30 seconds in all.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Directory.CreateDirectory(folder);
            int before = Directory.GetFiles(folder, "*.pdf").Length;

            Viewer(Ui.PictureFile(200, 100)).PrintImage();

            for (int i = 0; i < 300 && Directory.GetFiles(folder, "*.pdf").Length == before; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(before + 1, Directory.GetFiles(folder, "*.pdf").Length);
        }

        [Fact]
        public void EditOpensTheProcessingPanelAndCloseComesBack()
        {
            CO_CoorMsImageView viewer = Viewer(Ui.PictureFile(200, 100));
            CO_ImageView view = Ui.Find<CO_ImageView>(viewer);
            CO_ImageProcess panel = Ui.Find<CO_ImageProcess>(viewer);

            // The edit button swaps the viewer for the processing panel and hands it the current
            // picture; btnClose swaps them back.
            Ui.Click(viewer, "btnAdnImgProcess");
            Assert.True(panel.Visible);
            Assert.False(view.Visible);
            Assert.Equal(new Size(200, 100), Ui.Find<CO_Image>(panel, "ucImage1").SourceImage.Size);

            Ui.Click(viewer, "btnClose");
            Assert.False(panel.Visible);
            Assert.True(view.Visible);
        }

        [Fact]
        public void EditWithoutPictureSaysSo()
        {
            CO_CoorMsImageView viewer = Ui.Show(new CO_CoorMsImageView());
            // With nothing loaded, the edit button only shows a message, and the viewer stays
            // visible.
            string text = Ui.Message(() => Ui.Click(viewer, "btnAdnImgProcess"));
            Assert.Equal("没有图片可编辑!", text);
            Assert.True(Ui.Find<CO_ImageView>(viewer).Visible);
        }
    }
}
