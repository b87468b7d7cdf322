/*
 * A WinForms user control that shows a bitmap scaled by zoomFactor. The image is centred when it
 * is smaller than the client area and scrolls when it is larger. The control keeps two bitmaps:
 * originalImage, the loaded copy, and currentImage, the working copy that cropping and rotation
 * replace or change. Painting, saving, thumbnails and printing read currentImage first and fall
 * back to originalImage. Loading sets the size fields and fits the image to the screen. The zoom
 * and fit methods change zoomFactor and then resize the scroll area. Cropping needs CroppingFlag
 * set to true; the mouse handlers then track a drag through ClientToImage and draw a reversible
 * frame, and on release CropSelection replaces the working image and raises the cropped and
 * changed events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace ZALRAREX.Imaging
{
    public class CO_ImageView : UserControl
    {
        /// <summary>
        /// The loaded image and the base that UndoCropImage restores from. This control owns it and
        /// disposes it on reload or Close.
        /// </summary>
        private Bitmap originalImage;
        /// <summary>
        /// The working image that is shown, cropped, rotated and saved. Where it is null, painting,
        /// ViewImage and CropSelection use originalImage instead.
        /// </summary>
        private Bitmap currentImage;
        /// <summary>
        /// Gates Save. While this is false, Save writes nothing and returns false.
        /// </summary>
        private bool saveModifiedImage;
        /// <summary>
        /// True from a left-button press in crop mode until mouse up. While it is set, MouseMove
        /// redraws the frame, a right click does not cancel crop mode, and MouseLeave stays silent.
        /// </summary>
        private bool isSelecting;
        /// <summary>
        /// Crop mode, armed through CroppingFlag. It is cleared after each crop attempt, by
        /// UndoCropImage, and by a right click when no drag is in progress.
        /// </summary>
        private bool isCropping;
        /// <summary>
        /// Chooses in PrintDocument_PrintPage between stretching the image over the whole paper and
        /// drawing it at a limited size. Each Print overload sets it.
        /// </summary>
        private bool printFullPage = true;
        /// <summary>
        /// Screen pixels per image pixel. It stays zero until a load calls FitToScreen, so layout
        /// and hit-testing collapse to an empty image before then.
        /// </summary>
        private float zoomFactor;
        private IContainer components;
        /// <summary>
        /// Size in pixels of the image being shown. Combined with zoomFactor it drives layout.
        /// Loading sets it, and UpdateImageSize refreshes it after a crop or rotation.
        /// </summary>
        private int imageWidth;
        private int imageHeight;
        /// <summary>
        /// Drag corners in image-pixel coordinates from ClientToImage. MouseUp normalizes them so
        /// that selectionStart is the top-left corner.
        /// </summary>
        private Point selectionStart;
        private Point selectionEnd;
        /// <summary>
        /// The same corners in screen coordinates, because ControlPaint.DrawReversibleFrame works
        /// in screen space.
        /// </summary>
        private Point frameStart;
        private Point frameEnd;
        private SaveFileDialog saveFileDialog;
        /// <summary>
        /// Read by the parameterless LoadImage and by Save. The FilePath setter stores an empty
        /// string for a path that does not exist, and an empty path makes Save prompt for a file
        /// name.
        /// </summary>
        private string filePath = string.Empty;
        private string saveFileName = string.Empty;
        private string saveScanRootPath = "";

        /// <summary>
        /// Forwards subscriptions to the private eCloseImageView event.
        /// </summary>
        public event ImageView_Close CloseImageView
        {
            add { this.eCloseImageView += value; }
            remove { this.eCloseImageView -= value; }
        }

        private event ImageView_Close eCloseImageView;

        public event ImageView_Changed eImage_Changed;

        public event DraggedImageEventHandler eImage_Cropped;

        private event ImageView_Saved eSaveImage;

        /// <summary>
        /// Adds handlers to the same public eImage_Changed field, so a handler attached through
        /// either name is called by the crop and rotate code.
        /// </summary>
        public event ImageView_Changed Image_Changed
        {
            add
            {
                this.eImage_Changed += value;
            }
            remove
            {
                this.eImage_Changed -= value;
            }
        }

        /// <summary>
        /// Forwards subscriptions to eImage_Cropped, which CropSelection raises just before the
        /// changed event.
        /// </summary>
        public event DraggedImageEventHandler Image_Cropped
        {
            add
            {
                this.eImage_Cropped += value;
            }
            remove
            {
                this.eImage_Cropped -= value;
            }
        }

        /// <summary>
        /// Reports the image pixel under the cursor. It reports (-1,-1) when the cursor is outside
        /// the image, or when the cursor leaves the control while no drag is active.
        /// </summary>
        public event SelectionEventHandler MouseImagePosition;

        /// <summary>
        /// Save invokes these handlers with the current bitmap itself, not a copy, after a
        /// successful write.
        /// </summary>
        public event ImageView_Saved SaveImage
        {
            add
            {
                this.eSaveImage += value;
            }
            remove
            {
                this.eSaveImage -= value;
            }
        }

        /// <summary>
        /// Raised on each move during a drag. It carries the normalized top-left corner and an
        /// inclusive size in image pixels.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;


        /// <summary>
        /// AutoScroll shows scroll bars whenever AutoScrollMinSize exceeds the client area.
        /// ResizeRedraw repaints on every resize so the centring offset is recomputed, and double
        /// buffering avoids flicker during repaint.
        /// </summary>
        public CO_ImageView()
        {
            this.InitializeComponent();
            this.AutoScroll = true;
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Scrolls each overflowing axis so the middle of the scaled image is in view. For example,
        /// a scaled width of 1000 in a 600-pixel client gives X = (1000 - 600) / 2 = 200. An axis
        /// that fits keeps the value read from AutoScrollPosition.
        /// </summary>
        public void Center()
        {
            Rectangle clientRectangle = this.ClientRectangle;
            Point autoScrollPosition = this.AutoScrollPosition;
            int scaledWidth = (int)(this.imageWidth * this.zoomFactor);
            int scaledHeight = (int)(this.imageHeight * this.zoomFactor);
            if (clientRectangle.Width < scaledWidth)
            {
                autoScrollPosition.X = (scaledWidth - clientRectangle.Width) >> 1;
            }
            if (clientRectangle.Height < scaledHeight)
            {
                autoScrollPosition.Y = (scaledHeight - clientRectangle.Height) >> 1;
            }
            this.AutoScrollPosition = autoScrollPosition;
        }

        /// <summary>
        /// Disposes both bitmaps and clears the paths. Any exception is shown in a message box and
        /// logged rather than rethrown.
        /// </summary>
        public void Close()
        {
            try
            {
                if (this.originalImage != null)
                {
                    this.originalImage.Dispose();
                    this.originalImage = null;
                }
                if (this.currentImage != null)
                {
                    this.currentImage.Dispose();
                    this.currentImage = null;
                }
                this.filePath = "";
                this.saveFileName = "";
            }
            catch (Exception exception)
            {
                MessageBox.Show("이미지를 Close 하는 도중 문제가 발생: \n" + exception.Message, "이미지 처리 오류", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog("CO_ImageView", "Close", "Error occured during close image", exception.Message);
            }
        }

        /// <summary>
        /// Always works on a new Bitmap copy of source, so the caller may dispose source
        /// afterwards. It clones the area only when the area is strictly smaller than source in
        /// both dimensions, starts inside it, and has a positive size. Otherwise it returns the
        /// whole copy; for example, an 800-wide area on an 800x600 source returns the uncropped
        /// image. An area that still runs past the right or bottom edge makes Bitmap.Clone throw,
        /// which leads to a message and a null result.
        /// </summary>
        private static Image CropImage(Image source, Rectangle area)
        {
            Bitmap bitmap = null;
            Image image = null;
            
            try
            {
                bitmap = new Bitmap(source);

                if ((source.Height > area.Height) && (source.Width > area.Width) && (area.Y < source.Height) && (area.X < source.Width) && (area.Width > 0) && (area.Height > 0))
                {
                    image = bitmap.Clone(area, bitmap.PixelFormat);
                }
                else
                {
                    image = bitmap;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "이미지 처리 오류");
                image = null;
            }
            return image;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The +2 leaves room for the one-pixel border that OnPaint draws on each side. For
        /// example, a client height of 602 with an image height of 1000 gives a factor of 0.6.
        /// </summary>
        public void FitHeight()
        {
            Rectangle clientRectangle = this.ClientRectangle;
            this.zoomFactor = (float)clientRectangle.Height / (this.imageHeight + 2);
            this.UpdateScrollSize();
        }

        /// <summary>
        /// Takes the smaller of the width and height ratios so the whole image fits. For example,
        /// an 800x600 client with a 1598x798 image gives min(800/1600, 600/800) = 0.5.
        /// </summary>
        public void FitToScreen()
        {
            Rectangle clientRectangle = this.ClientRectangle;
            this.zoomFactor = Math.Min((float)clientRectangle.Width / (this.imageWidth + 2), (float)clientRectangle.Height / (this.imageHeight + 2));
            this.UpdateScrollSize();
        }

        /// <summary>
        /// Leaves a 50-pixel margin, counted in image pixels, instead of the 2 used by the other
        /// fits. For example, a client width of 1050 with an image width of 1000 gives 1.0.
        /// </summary>
        public void FitWidth()
        {
            Rectangle clientRectangle = this.ClientRectangle;
            this.zoomFactor = (float)clientRectangle.Width / (this.imageWidth + 50);
            this.UpdateScrollSize();
        }

        /// <summary>
        /// Clones the working image, or the original if there is no working image, so
        /// ImageProcess.GetThumbnailImage gets a copy to replace through ref. If both images are
        /// null, the Clone call fails; the error is shown and logged, and null is returned.
        /// </summary>
        public Image GetImageThumb()
        {
            Image thumbnailImage = null;
            try
            {
                thumbnailImage = (this.currentImage != null)
                    ? ((Image)this.currentImage.Clone())
                    : ((Image)this.originalImage.Clone());

                thumbnailImage = ImageProcess.GetThumbnailImage(ref thumbnailImage);
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.GET_THUMBNAIL_ERROR, Language.ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.GET_THUMBNAIL, Language.IMAGE_ERROR_CAPTION, exception.Message);
            }
            return thumbnailImage;
        }

        /// <summary>
        /// The four mouse handlers hooked up here carry the whole crop and pointer-tracking flow.
        /// The save dialog's filter and start folder come from Language.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveFileDialog = new SaveFileDialog();
            this.SuspendLayout();

            this.MouseDown += new MouseEventHandler(this.CO_ImageView_MouseDown);
            this.MouseUp += new MouseEventHandler(this.CO_ImageView_MouseUp);
            this.MouseMove += new MouseEventHandler(this.CO_ImageView_MouseMove);
            this.MouseLeave += new EventHandler(this.CO_ImageView_MouseLeave);
            
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;

            this.saveFileDialog.Filter = Language.SAVE_FILTER;
            this.saveFileDialog.InitialDirectory = Language.SAVE_FOLDER;

            this.BackColor = SystemColors.ButtonShadow;
            this.Name = Language.COMPONENT_NAME;
            this.Size = new Size(885, 360);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads from filePath. An empty or missing path makes FromFile throw, which is reported
        /// and logged. The Bitmap overload copies the pixels, so the loaded bitmap can be released
        /// here and the file is no longer held open.
        /// </summary>
        public void LoadImage()
        {
            Bitmap image;

            this.Cursor = Cursors.WaitCursor;
            try
            {
                image = (Bitmap)Bitmap.FromFile(this.filePath);
                this.LoadImage(image);
                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.LOAD_IMAGE_FILE_ERROR + exception.Message, Language.IMAGE_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.LOAD_IMAGE_FILE, Language.IMAGE_FILE_ERROR_CAPTION, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Takes ownership of the argument: it copies the image into originalImage and then
        /// disposes the argument, so callers must not use it afterwards. Old bitmaps are disposed
        /// before they are replaced. The call ends with FitToScreen, so each new image resets the
        /// zoom to fit.
        /// </summary>
        public void LoadImage(Bitmap image)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (this.originalImage != null)
                {
                    this.originalImage.Dispose();
                    this.originalImage = null;
                }
                
                this.originalImage = new Bitmap(image);
                if (this.currentImage != null)
                {
                    this.currentImage.Dispose();
                    this.currentImage = null;
                }

                this.currentImage = (Bitmap)this.originalImage.Clone();
                
                image.Dispose();
                image = null;

                this.imageWidth = this.originalImage.Width;
                this.imageHeight = this.originalImage.Height;

                this.FitToScreen();
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.LOAD_IMAGE_ERROR + exception.Message, Language.COMPONENT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.LOAD_IMAGE, Language.IMAGE_FILE_ERROR_CAPTION, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Unlike LoadImage, keeps the passed bitmap itself as originalImage without copying it.
        /// The control then owns it and disposes it on the next load or on Close, so the caller
        /// must not dispose it.
        /// </summary>
        public void LoadScanTempImage(Bitmap image)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                if (this.originalImage != null)
                {
                    this.originalImage.Dispose();
                    this.originalImage = null;
                }
                
                this.originalImage = image;
                if (this.currentImage != null)
                {
                    this.currentImage.Dispose();
                    this.currentImage = null;
                }
                
                this.currentImage = (Bitmap)this.originalImage.Clone();
                this.imageWidth = this.originalImage.Width;
                this.imageHeight = this.originalImage.Height;
                this.FitToScreen();
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.LOAD_SCAN_IMAGE_ERROR + exception.Message, Language.SCAN_IMAGE_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.SCAN_IMAGE_ERROR_CAPTION, Language.LOAD_SCAN_IMAGE_ERROR_CAPTION, exception.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads the size from the working image, falling back to the original. This is needed
        /// after a crop, and after a 90-degree rotation that swaps width and height. It resizes the
        /// scroll area but does not invalidate; its callers do that.
        /// </summary>
        private void UpdateImageSize()
        {
            if (this.currentImage == null)
            {
                this.imageWidth = this.originalImage.Width;
                this.imageHeight = this.originalImage.Height;
            }
            else
            {
                this.imageWidth = this.currentImage.Width;
                this.imageHeight = this.currentImage.Height;
            }
            this.AutoScrollMinSize = new System.Drawing.Size((int)(this.imageWidth * this.zoomFactor), (int)(this.imageHeight * this.zoomFactor));
        }

        
        //Live Zoom
        public void ZoomIn()
        {
            // Steps the zoom by a factor of 1.5 and refuses any step that would exceed 10. For
            // example, 8 would become 12, so the step is rejected and the factor stays at 8.
            float zoom = this.zoomFactor * 1.5F;

            if (zoom <= 10f)
            {
                this.zoomFactor = zoom;
                this.UpdateScrollSize();
            }
        }

        public void ZoomOut()
        {
            // The reverse step, refused below 0.05. For example, 0.06 / 1.5 = 0.04, so the factor
            // stays at 0.06.
            float zoom = this.zoomFactor / 1.5f;

            if (zoom >= 0.05)
            {
                this.zoomFactor = zoom;
                this.UpdateScrollSize();
            }
        }

        /// <summary>
        /// AutoScrollMinSize set to the scaled size makes scroll bars appear only when the image
        /// overflows the client area. Invalidate repaints at the new zoom.
        /// </summary>
        private void UpdateScrollSize()
        {
            this.AutoScrollMinSize = new System.Drawing.Size((int)(this.imageWidth * this.zoomFactor), (int)(this.imageHeight * this.zoomFactor));
            this.Invalidate();
        }

        /// <summary>
        /// Takes a clone through ViewImage, so the rotation below does not touch the displayed
        /// image. A landscape image is turned 270 degrees so it prints in portrait.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Bitmap bmp = this.ViewImage;
            if (bmp.Width > bmp.Height)
            {
                bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            int width = e.PageSettings.PaperSize.Width;
            int height = e.PageSettings.PaperSize.Height;
            float ratio = Convert.ToSingle(bmp.Width) / Convert.ToSingle(bmp.Height);
            // Full-page mode stretches the image over the whole paper size, ignoring its aspect
            // ratio.
            if (this.printFullPage)
            {
                Rectangle pageRect = new Rectangle(0, 0, width, height);
                e.Graphics.DrawImage((Image)bmp.Clone(), pageRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            }
            else
            {
                // Because ratio = width / height, these products reduce to the image's own
                // height-times-ratio width and width-over-ratio height, each capped by the paper.
                // For example, a 600x900 image on 850x1100 paper gives 600x900, drawn one pixel
                // per page unit.
                int printWidth = this.MinToInt(Convert.ToSingle(e.PageSettings.PaperSize.Width), bmp.Height * ratio);
                int printHeight = this.MinToInt(Convert.ToSingle(e.PageSettings.PaperSize.Height), bmp.Width / ratio);
                Rectangle destRect = new Rectangle(0, 0, printWidth, printHeight);
                e.Graphics.DrawImage((Image)bmp.Clone(), destRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            }
            // Everything fits on one page, so printing stops after this one.
            e.HasMorePages = false;
        }

        /// <summary>
        /// Returns the smaller value, converted by Convert.ToInt32, which rounds rather than
        /// truncates.
        /// </summary>
        private int MinToInt(float first, float second)
        {
            return Convert.ToInt32((first < second) ? first : second);
        }

        /// <summary>
        /// Uses the same layout as OnPaint: when the scaled image overflows an axis, the origin is
        /// AutoScrollPosition (negative when scrolled); otherwise it is the centring offset. The
        /// point is clamped into the drawn image so a drag past the edge snaps to it. For example,
        /// with a client width of 800 and a scaled width of 400, x is 200; a click at 150 gives
        /// imageX 0, and at zoom 0.5 a click at 399 gives (399 - 200) / 0.5 = 398.
        /// </summary>
        private void ClientToImage(Point clientPoint, out Point imagePoint, out Point screenPoint)
        {
            Rectangle clientRectangle = this.ClientRectangle;
            int scaledWidth = (int)(this.imageWidth * this.zoomFactor);
            int scaledHeight = (int)(this.imageHeight * this.zoomFactor);
            int x = (clientRectangle.Width < scaledWidth) ? this.AutoScrollPosition.X : ((clientRectangle.Width - scaledWidth) / 2);
            int y = (clientRectangle.Height < scaledHeight) ? this.AutoScrollPosition.Y : ((clientRectangle.Height - scaledHeight) / 2);
            int imageX = Math.Min(Math.Max(x, clientPoint.X), ((x + scaledWidth) - 1));
            int imageY = Math.Min(Math.Max(y, clientPoint.Y), ((y + scaledHeight) - 1));
            
            //Use only Real image size
            imageX = (int)((imageX - x) / this.zoomFactor);
            // The int casts truncate, so every screen pixel that covers one image pixel maps to
            // it.
            imageY = (int)((imageY - y) / this.zoomFactor);
            
            imagePoint = new Point(imageX, imageY);
            // Multiplying back snaps the frame corner to the screen edge of that image pixel, then
            // converts it to screen coordinates for the reversible frame.
            screenPoint = this.PointToScreen(new Point(((int)(imageX * this.zoomFactor)) + x, ((int)(imageY * this.zoomFactor)) + y));
        }

        /// <summary>
        /// Copies both points before writing, so each Min and Max uses the original values even
        /// after topLeft has been changed.
        /// </summary>
        private void NormalizePoints(ref Point topLeft, ref Point bottomRight)
        {
            Point first = topLeft;
            Point second = bottomRight;
            topLeft.X = Math.Min(first.X, second.X);
            topLeft.Y = Math.Min(first.Y, second.Y);
            bottomRight.X = Math.Max(first.X, second.X);
            bottomRight.Y = Math.Max(first.Y, second.Y);
        }

        /// <summary>
        /// DrawReversibleFrame inverts screen pixels, so drawing the same rectangle twice erases
        /// it. The mouse handlers depend on drawing in matching erase/draw pairs. The +1 makes the
        /// frame include both end pixels.
        /// </summary>
        private void DrawSelectionFrame(Graphics graphics)
        {
            Point topLeft = frameStart;
            Point bottomRight = frameEnd;
            NormalizePoints(ref topLeft, ref bottomRight);
            Rectangle rectangle = new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X + 1, bottomRight.Y - topLeft.Y + 1);
            ControlPaint.DrawReversibleFrame(rectangle, Color.White, FrameStyle.Dashed);
        }

        /// <summary>
        /// Expects the selection already normalized, as MouseUp does. The width and height exclude
        /// the end pixel. For example, (10,20) to (110,70) gives a 100x50 rectangle at (10,20).
        /// </summary>
        private void CropSelection()
        {
            Rectangle sourceRect = new Rectangle();
            Image image = null;
            sourceRect.X = selectionStart.X;
            sourceRect.Y = selectionStart.Y;
            sourceRect.Width = selectionEnd.X - selectionStart.X;
            sourceRect.Height = selectionEnd.Y - selectionStart.Y;
            if (this.currentImage != null)
            {
                image = this.currentImage;
            }
            else
            {
                image = this.originalImage;
            }
            if (image == null)
            {
                return;
            }
            // Clamps the selection size to the image before CropImage decides whether to clone or
            // return the whole image.
            if (sourceRect.Width > image.Width)
            {
                sourceRect.Width = image.Width;
            }
            if (sourceRect.Height > image.Height)
            {
                sourceRect.Height = image.Height - 1;
            }

            try
            {
                // The previous working image is disposed only after CropImage has copied it,
                // because it can be the crop source. If CropImage returns null, currentImage stays
                // null and painting and sizing fall back to the original.
                Image previous = this.currentImage;
                this.currentImage = (Bitmap)CropImage(image, sourceRect);
                if (previous != null)
                {
                    previous.Dispose();
                    previous = null;
                }
                this.UpdateImageSize();
                this.Invalidate();
                if (this.eImage_Cropped != null)
                {
                    this.eImage_Cropped();
                }
                if (this.eImage_Changed != null)
                {
                    this.eImage_Changed();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("이미지를 자르는 도중 문제가 발생: \n" + exception.Message, "처리 오류");
            }
            finally
            {
                // Crop mode ends after every attempt, so each arming of CroppingFlag allows one
                // crop.
                this.isCropping = false;
            }
        }

        //Repaint area
        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws nothing until an image is loaded. The origin is computed as in ClientToImage,
            // so clicks line up with the drawn pixels. The black one-pixel border is why the fit
            // methods add 2. Nearest-neighbor interpolation keeps pixels sharp when zoomed in.
            // Errors are only logged here, with no message box.
            Image image;
            try
            {
                if (this.currentImage != null)
                {
                    image = this.currentImage;
                }
                else
                {
                    if (this.originalImage == null)
                    {
                        return;
                    }
                    
                    image = this.originalImage;
                }

                Graphics graphics = e.Graphics;
                Rectangle clientRectangle = this.ClientRectangle;
                int scaledWidth = (int)(this.imageWidth * this.zoomFactor);
                int scaledHeight = (int)(this.imageHeight * this.zoomFactor);
                int x = (clientRectangle.Width < scaledWidth) ? this.AutoScrollPosition.X : ((clientRectangle.Width - scaledWidth) / 2);
                int y = (clientRectangle.Height < scaledHeight) ? this.AutoScrollPosition.Y : ((clientRectangle.Height - scaledHeight) / 2);
                Pen pen = new Pen(Color.FromArgb(0, 0, 0));
                graphics.DrawRectangle(pen, x - 1, y - 1, scaledWidth + 1, scaledHeight + 1);
                graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                graphics.DrawImage(image, x, y, scaledWidth, scaledHeight);
                pen.Dispose();
            }
            catch (Exception exception)
            {
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.PAINT_ERROR_CAPTION, Language.PAINT_IMAGE, exception.Message);
            }
        }

        /// <summary>
        /// Same as Print(true): prints straight to the PrintDocument's default printer settings
        /// without a dialog.
        /// </summary>
        public void Print()
        {
            this.printFullPage = true;
            PrintDocument document = new PrintDocument();
            document.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
            document.Print();
        }

        public void Print(bool fullPage)
        {
            this.printFullPage = fullPage;
            PrintDocument document = new PrintDocument();
            document.PrintPage += new PrintPageEventHandler(this.PrintDocument_PrintPage);
            document.Print();
        }

        /// <summary>
        /// Maps 90, 180 and -90 to rotations. Any other value keeps RotateNoneFlipNone, which
        /// leaves the pixels unchanged but still raises Image_Changed. Only currentImage is rotated
        /// in place, so UndoCropImage also reverts rotations. A null working image throws, and the
        /// error is shown in a message box.
        /// </summary>
        public void RotateFlip(int degrees)
        {
            RotateFlipType rotateFlipType;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                rotateFlipType = RotateFlipType.RotateNoneFlipNone;
                if (degrees == 90)
                {
                    rotateFlipType = RotateFlipType.Rotate90FlipNone;
                }
                else
                {
                    if (degrees != 180)
                    {
                        if (degrees == -90)
                        {
                            rotateFlipType = RotateFlipType.Rotate270FlipNone;
                        }
                    }
                    else
                    {
                        rotateFlipType = RotateFlipType.Rotate180FlipNone;
                    }
                }

                this.currentImage.RotateFlip(rotateFlipType);
                this.UpdateImageSize();
                this.Invalidate();
                if (this.eImage_Changed != null)
                {
                    this.eImage_Changed();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.ROTATE_ERROR + exception.Message, Language.ROTATE_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns false unless IsSaveModifyImage is set. The early returns still pass through
        /// finally, which restores the cursor.
        /// </summary>
        public bool Save()
        {
            bool result = false;
            
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (!this.saveModifiedImage)
                {
                    return false;
                }

                // With no file path, it prompts and appends .jpg unless the name already ends with
                // it in any case. For example, "scan.JPG" is kept as is, while "scan.tif" becomes
                // "scan.tif.jpg".
                if (this.filePath == "")
                {
                    this.saveFileDialog.Title = Language.SAVE_TIFF_AND_JPG_FILE;
                    if (System.Windows.Forms.DialogResult.OK == this.saveFileDialog.ShowDialog())
                    {
                        if (!this.saveFileDialog.FileName.ToLower().EndsWith(".jpg"))
                        {
                            this.saveFileName = this.saveFileDialog.FileName + ".jpg";
                        }
                        else
                        {
                            this.saveFileName = this.saveFileDialog.FileName;
                        }
                        ImageProcess.SaveToJpeg(this.saveFileName, this.currentImage, 100L);
                    }
                    else
                    {
                        MessageBox.Show(Language.NOT_SAVED, Language.IMAGE_ERROR_CAPTION);
                        return false;
                    }
                }
                else
                {
                    // With a known path, it overwrites that file as JPEG at quality 100 whatever
                    // its extension, then creates a thumbnail for it.
                    ImageProcess.SaveToJpeg(this.filePath, this.currentImage, 100L);

                    //Create Thumnail Image
                    ImageProcess.CreateThumbnailImage(this.filePath);
                }
                result = true;

                if (this.eSaveImage != null)
                {
                    // Control.Invoke runs the handlers synchronously on the control's thread. If a
                    // handler throws, the catch turns the result back to false.
                    Invoke(this.eSaveImage, new object[] { this.currentImage });
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(Language.SAVE_IMAGE_FILE_ERROR + exception.Message, Language.COMPONENT_NAME, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                LogProxy.AddErrorLog(Language.COMPONENT_NAME, Language.SAVE_IMAGE, "Error Occured during Saving image", exception.Message);
                
                result = false;            
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            return result;
        }

        

        //Mouse Down Event
        private void CO_ImageView_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click cancels crop mode only when no drag is active. A left press in crop
            // mode starts a zero-size selection and captures the mouse so MouseUp arrives even
            // outside the control. It then draws the first frame, which MouseMove erases first.
            Graphics graphics;
            if (e.Button == MouseButtons.Right)
            {
                if (!this.isSelecting)
                {
                    this.isCropping = false;
                    this.Cursor = Cursors.Default;
                }
            }
            
            if ((e.Button == MouseButtons.Left) && this.isCropping)
            {
                graphics = this.CreateGraphics();
                ClientToImage(new Point(e.X, e.Y), out this.selectionStart, out this.frameStart);

                this.selectionEnd = this.selectionStart;
                this.frameEnd = this.frameStart;
                this.isSelecting = true;
                this.Capture = true;
                this.DrawSelectionFrame(graphics);
                graphics.Dispose();
                graphics = null;
            }
        }

        //if Mouse is leave
        private void CO_ImageView_MouseLeave(object sender, EventArgs e)
        {
            // Stays silent during a drag, because mouse capture keeps position events flowing.
            if (!this.isSelecting)
            {
                if (this.MouseImagePosition != null)
                {
                    this.MouseImagePosition(this, new SelectionEventArgs(new System.Drawing.Point(-1, -1)));
                }
            }
        }

        //Moving...
        private void CO_ImageView_MouseMove(object sender, MouseEventArgs e)
        {
            // During a drag, it erases the old frame, updates the end point, reports the
            // normalized selection and draws the new frame. A one-pixel selection has size 1x1
            // because the size is inclusive. Position reporting then runs independently and,
            // unlike ClientToImage, does not clamp.
            Graphics g;
            Rectangle clientRectangle;
            int scaledWidth;
            int scaledHeight;
            Point topLeft; Point bottomRight;
            int left;
            int top;

            if (this.isSelecting)
            {
                g = this.CreateGraphics();
                this.DrawSelectionFrame(g);

                this.ClientToImage(new Point(e.X, e.Y), out this.selectionEnd, out this.frameEnd);

                topLeft = this.selectionStart;
                bottomRight = this.selectionEnd;
                this.NormalizePoints(ref topLeft, ref bottomRight);
                if (this.SelectionChanged != null)
                {
                    this.SelectionChanged(this, new SelectionEventArgs(topLeft, new Size((bottomRight.X - topLeft.X) + 1, (bottomRight.Y - topLeft.Y) + 1)));
                }
                this.DrawSelectionFrame(g);
                g.Dispose();
            }

            if (this.MouseImagePosition != null)
            {
                clientRectangle = this.ClientRectangle;
                scaledWidth = (int)(this.imageWidth * this.zoomFactor);
                scaledHeight = (int)(this.imageHeight * this.zoomFactor);
                
                if (clientRectangle.Width < scaledWidth)
                {
                    left = this.AutoScrollPosition.X;
                }
                else
                {
                    left = (clientRectangle.Width - scaledWidth) / 2;
                }
                
                if (clientRectangle.Height < scaledHeight)
                {
                    top = this.AutoScrollPosition.Y;
                }
                else
                {
                    top = (clientRectangle.Height - scaledHeight) / 2;
                }

                // Half-open bounds exclude the right and bottom edges. For example, with zoom 2
                // and left 100, e.X 151 maps to (151 - 100) / 2 = 25.
                if ((e.X >= left) && (e.X < (left + scaledWidth)) && (e.Y >= top) && (e.Y < (top + scaledHeight)))
                {
                    this.MouseImagePosition(this, new SelectionEventArgs(new Point((int)((e.X - left) / this.zoomFactor), (int)((e.Y - top) / this.zoomFactor))));
                }
                else
                {
                    this.MouseImagePosition(this, new SelectionEventArgs(new Point(-1, -1)));
                }
            }
        }

        /// <summary>
        /// Erases the last frame before anything else, because the frame is drawn on the screen and
        /// would otherwise stay there.
        /// </summary>
        private void CO_ImageView_MouseUp(object sender, MouseEventArgs e)
        {
            Graphics graphics;
            if (this.isSelecting)
            {
                graphics = this.CreateGraphics();
                this.DrawSelectionFrame(graphics);
                graphics.Dispose();
                // Normalizing gives CropSelection a positive width and height whatever direction
                // the drag went.
                this.NormalizePoints(ref this.selectionStart, ref this.selectionEnd);
                
                this.Cursor = Cursors.Default;
                
                this.isCropping = false;

                this.CropSelection();
                
                // isSelecting is cleared only after the crop, and the mouse capture taken in
                // MouseDown is released last.
                this.isSelecting = false;
                
                this.Capture = false;
            }
        }


        /// <summary>
        /// Replaces the working image with a fresh clone of the original, discarding all crops and
        /// rotations. It does not raise Image_Changed. A missing original throws, and the error is
        /// shown in a message box.
        /// </summary>
        public void UndoCropImage()
        {
            Image image = null;
            try
            {
                image = this.currentImage;
                this.currentImage = (Bitmap)this.originalImage.Clone();

                if (image != null)
                {
                    image.Dispose();
                    image = null;
                }

                this.UpdateImageSize();
                this.Invalidate();
            }
            catch (Exception exception)
            {
                MessageBox.Show("이미지 자르기 취소하는 중 오류가 발생: \n" + exception.Message, "이미지 처리 오류");
            }
            finally
            {
                this.isCropping = false;
            }
        }


        /// <summary>
        /// Setting it to true arms the next left-button drag and switches to the cross cursor as
        /// feedback.
        /// </summary>
        public bool CroppingFlag
        {
            get
            {
                return this.isCropping;
            }
            set
            {
                this.isCropping = value;
                this.Cursor = (value == false) ? Cursors.Default : Cursors.Cross;
            }
        }
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            set
            {
                // File.Exists returns false for null, empty or missing paths, and all of these are
                // stored as an empty string. An empty path makes Save prompt for a file name.
                if (!File.Exists(value))
                {
                    this.filePath = "";
                }
                else
                {
                    this.filePath = value;
                }
            }
        }

        public bool IsSaveModifyImage
        {
            get { return this.saveModifiedImage; }
            set { this.saveModifiedImage = value; }
        }

        public string SaveFileName
        {
            get
            {
                return this.saveFileName;
            }
            set
            {
                this.saveFileName = value;
            }
        }

        public string SaveScanRootPath
        {
            get
            {
                return this.saveScanRootPath;
            }
            set
            {
                this.saveScanRootPath = value;
            }
        }

        /// <summary>
        /// Returns a new clone on every call, so the caller owns the result and is responsible for
        /// disposing it. It returns null when nothing is loaded.
        /// </summary>
        public Bitmap ViewImage
        {
            get
            {
                if (this.currentImage != null)
                {
                    return (Bitmap)this.currentImage.Clone();
                }

                if (this.originalImage != null)
                {
                    return (Bitmap)this.originalImage.Clone();
                }

                return null;
            }
        }
    }
}
