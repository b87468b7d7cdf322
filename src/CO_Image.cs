/*
 * A WinForms control that shows one bitmap, scaled by a zoom factor and centred in the client
 * area, and lets the user edit or crop it. LoadImage keeps an untouched originalImage and a
 * working currentImage, caches their size and calls FitToScreen to pick the zoom. Brightness,
 * Contrast and rotation change the working copy, refresh the cached size and repaint. OnPaint and
 * ClientToImage use the same placement rules. A left-button drag, enabled through DraggingFlag,
 * draws a reversible frame in screen coordinates and tracks the same corners in image pixels. On
 * release that rectangle is cropped into draggedImage and the drag event fires.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace ZALRAREX.Imaging
{
	public class CO_Image : UserControl
	{
		private string saveFileName = string.Empty;

		/// <summary>
		/// Set only through FilePath, and only to an existing file; read by the parameterless
		/// LoadImage and by Save, which refuses to write while it is empty.
		/// </summary>
		private string filePath = string.Empty;

		/// <summary>
		/// Unedited copy of the loaded picture; ReLoadImage rebuilds currentImage from it to
		/// discard edits.
		/// </summary>
		private Bitmap originalImage;

		/// <summary>
		/// Working copy that edits change in place or replace; painting, cropping and saving prefer
		/// it over originalImage.
		/// </summary>
		private Bitmap currentImage;

		/// <summary>
		/// Result of the latest crop, owned by this control; the previous one is disposed each time
		/// a new crop is stored.
		/// </summary>
		private Bitmap draggedImage;

		/// <summary>
		/// True only between a mouse-down that started a drag and the matching mouse-up.
		/// </summary>
		private bool isDragging;

		private bool draggingEnabled;

		private DraggedImageEventHandler imageDraggedHandler;

		/// <summary>
		/// Screen pixels per image pixel; it is 0 by default until FitToScreen assigns it.
		/// </summary>
		private float zoom;

		private ImageView_Close closeImageViewHandler;

		private ImageView_Saved saveImageHandler;

		/// <summary>
		/// Cached size of the displayed bitmap, used with zoom for all placement maths;
		/// UpdateImageSize refreshes it after edits that can change the shape.
		/// </summary>
		private int imageWidth;

		private int imageHeight;

		/// <summary>
		/// Drag corners in image pixel coordinates, as produced by ClientToImage.
		/// </summary>
		private Point dragStart;

		private Point dragEnd;

		/// <summary>
		/// The same corners in screen coordinates, needed because DrawDragFrame draws relative to
		/// the screen.
		/// </summary>
		private Point dragStartScreen;

		private Point dragEndScreen;

		/// <summary>
		/// Image-space rectangle last passed to CropImage, exposed through DraggedRectangle.
		/// </summary>
		private Rectangle draggedRectangle;

		/// <summary>
		/// Public name that forwards subscriptions to the private lock-free event below.
		/// </summary>
		public event ImageView_Close CloseImageView
		{
			add
			{
				eCloseImageView += value;
			}
			remove
			{
				eCloseImageView -= value;
			}
		}

		/// <summary>
		/// Each add or remove reads the current delegate, builds the combined or reduced list, and
		/// stores it only if the field still holds what was read, retrying otherwise, so concurrent
		/// subscribers do not overwrite each other.
		/// </summary>
		private event ImageView_Close eCloseImageView
		{
			add
			{
				ImageView_Close low = closeImageViewHandler;
				ImageView_Close high;
				do
				{
					high = low;
					ImageView_Close newValue = (ImageView_Close)Delegate.Combine(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref closeImageViewHandler, newValue, high);
				}
				while (low != high);
			}
			remove
			{
				ImageView_Close low = closeImageViewHandler;
				ImageView_Close high;
				do
				{
					high = low;
					ImageView_Close newValue = (ImageView_Close)Delegate.Remove(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref closeImageViewHandler, newValue, high);
				}
				while (low != high);
			}
		}

		/// <summary>
		/// Same compare-exchange pattern; CropDraggedArea raises this event after each successful
		/// crop.
		/// </summary>
		public event DraggedImageEventHandler eImage_Dragged
		{
			add
			{
				DraggedImageEventHandler low = imageDraggedHandler;
				DraggedImageEventHandler high;
				do
				{
					high = low;
					DraggedImageEventHandler newValue = (DraggedImageEventHandler)Delegate.Combine(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref imageDraggedHandler, newValue, high);
				}
				while (low != high);
			}
			remove
			{
				DraggedImageEventHandler low = imageDraggedHandler;
				DraggedImageEventHandler high;
				do
				{
					high = low;
					DraggedImageEventHandler newValue = (DraggedImageEventHandler)Delegate.Remove(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref imageDraggedHandler, newValue, high);
				}
				while (low != high);
			}
		}

		/// <summary>
		/// Same compare-exchange pattern; Save invokes these handlers with the working bitmap
		/// before writing the file.
		/// </summary>
		private event ImageView_Saved eSaveImage
		{
			add
			{
				ImageView_Saved low = saveImageHandler;
				ImageView_Saved high;
				do
				{
					high = low;
					ImageView_Saved newValue = (ImageView_Saved)Delegate.Combine(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref saveImageHandler, newValue, high);
				}
				while (low != high);
			}
			remove
			{
				ImageView_Saved low = saveImageHandler;
				ImageView_Saved high;
				do
				{
					high = low;
					ImageView_Saved newValue = (ImageView_Saved)Delegate.Remove(high, value);
					low = System.Threading.Interlocked.CompareExchange(ref saveImageHandler, newValue, high);
				}
				while (low != high);
			}
		}

		/// <summary>
		/// Second public name for the drag event; subscribing here adds to the same handler list.
		/// </summary>
		public event DraggedImageEventHandler Image_Cropped
		{
			add
			{
				eImage_Dragged += value;
			}
			remove
			{
				eImage_Dragged -= value;
			}
		}

		public event ImageView_Saved SaveImage
		{
			add
			{
				eSaveImage += value;
			}
			remove
			{
				eSaveImage -= value;
			}
		}

		public CO_Image()
		{
			InitializeComponent();
			// Double buffering avoids flicker when the scaled bitmap is redrawn, and ResizeRedraw
			// repaints on resize so the centring in OnPaint is recomputed.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, value: true);
		}

		/// <summary>
		/// Changes currentImage in place through ImageProcess, then refreshes the cached size and
		/// repaints; failures are shown and logged, and the cursor is restored in finally.
		/// </summary>
		public void Brightness(int brightness)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				ImageProcess.Brightness(currentImage, brightness);
				UpdateImageSize();
				Invalidate();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while setting brightness" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "Brightness", "Cmile_87_751132A114", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Scrolls so the middle of an oversized image is visible, on each axis separately.
		/// Subtraction binds before the shift, so a 1000-pixel-wide image at zoom 1 in a 600-pixel
		/// client gives (1000-600)&gt;&gt;1 = 200.
		/// </summary>
		public void Center()
		{
			Rectangle clientRectangle = ClientRectangle;
			Point autoScrollPosition = AutoScrollPosition;
			int scaledWidth = (int)(imageWidth * zoom);
			int scaledHeight = (int)(imageHeight * zoom);
			if (clientRectangle.Width < scaledWidth)
			{
				autoScrollPosition.X = scaledWidth - clientRectangle.Width >> 1;
			}
			if (clientRectangle.Height < scaledHeight)
			{
				autoScrollPosition.Y = scaledHeight - clientRectangle.Height >> 1;
			}
			AutoScrollPosition = autoScrollPosition;
		}

		/// <summary>
		/// Disposes both bitmaps and clears the paths; Invalidate in finally makes OnPaint fill the
		/// area grey, since no image remains.
		/// </summary>
		public void Close()
		{
			try
			{
				if (originalImage != null)
				{
					originalImage.Dispose();
					originalImage = null;
				}
				if (currentImage != null)
				{
					currentImage.Dispose();
					currentImage = null;
				}
				saveFileName = "";
				filePath = "";
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while closing image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "Close", "Cmile_87_26953793C9", ex.Message);
			}
			finally
			{
				Invalidate();
			}
		}

		/// <summary>
		/// Same flow as Brightness, with the contrast amount passed as a signed byte.
		/// </summary>
		public void Contrast(sbyte contrast)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				ImageProcess.Contrast(currentImage, contrast);
				UpdateImageSize();
				Invalidate();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while changing contrast" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "Contrast", "Cmile_87_74ACB903CE", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the image, then clones the requested area. When the area fails the bounds test,
		/// the input image object itself is returned rather than a copy. For an 800x600 image, area
		/// (100,50,200,100) passes and yields a 200x100 bitmap. On an exception it reports the
		/// error and returns null.
		/// </summary>
		private static Image CropImage(Image image, Rectangle area)
		{
			Image result = null;
			try
			{
				bool inside = area.X < image.Width && area.Y < image.Height && image.Width > area.Width && image.Height > area.Height;
				Bitmap bitmap = new Bitmap(image);
				if (!inside)
				{
					result = image;
				}
				else
				{
					result = bitmap.Clone(area, bitmap.PixelFormat);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while cropping image!", "Error");
				LogProxy.AddErrorLog("CO_Image", "CropImage", "Cmile_87_291D875A9A", ex.Message);
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Chooses the largest zoom at which the image plus a 2-pixel margin fits both axes. For a
		/// 537x360 client and a 1000x500 image: 537/1002 ≈ 0.536 and 360/502 ≈ 0.717, so zoom
		/// becomes 0.536.
		/// </summary>
		public void FitToScreen()
		{
			Rectangle clientRectangle = ClientRectangle;
			zoom = Math.Min((float)clientRectangle.Width / (imageWidth + 2), (float)clientRectangle.Height / (imageHeight + 2));
			Invalidate();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BackColor = System.Drawing.SystemColors.ButtonShadow;
			Name = "CO_Image";
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Size = new System.Drawing.Size(537, 360);
			MouseHover += new System.EventHandler(CO_Image_MouseHover);
			MouseDown += new System.Windows.Forms.MouseEventHandler(CO_Image_MouseDown);
			MouseMove += new System.Windows.Forms.MouseEventHandler(CO_Image_MouseMove);
			MouseUp += new System.Windows.Forms.MouseEventHandler(CO_Image_MouseUp);
			ResumeLayout(performLayout: false);
		}

		/// <summary>
		/// Loads from filePath, disposing any previous pair first. Copying into a new Bitmap and
		/// disposing the one from Image.FromFile releases the file, which Image.FromFile otherwise
		/// keeps open.
		/// </summary>
		public void LoadImage()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				if (originalImage != null)
				{
					if (currentImage != null)
					{
						currentImage.Dispose();
						currentImage = null;
					}
					originalImage.Dispose();
					originalImage = null;
				}
				Bitmap file = (Bitmap)Image.FromFile(filePath);
				originalImage = new Bitmap(file);
				currentImage = (Bitmap)originalImage.Clone();
				file.Dispose();
				file = null;
				imageWidth = originalImage.Width;
				imageHeight = originalImage.Height;
				FitToScreen();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while loading image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "LoadImage", "Cmile_87_26953793C9", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Takes ownership of the argument: it is copied, then disposed, so the caller must not use
		/// it afterwards.
		/// </summary>
		public void LoadImage(Bitmap image)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				if (originalImage != null)
				{
					if (currentImage != null)
					{
						currentImage.Dispose();
						currentImage = null;
					}
					originalImage.Dispose();
					originalImage = null;
				}
				originalImage = new Bitmap(image);
				currentImage = (Bitmap)originalImage.Clone();
				image.Dispose();
				image = null;
				imageWidth = originalImage.Width;
				imageHeight = originalImage.Height;
				FitToScreen();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while loading image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "LoadImage", "Cmile_87_751132A114", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Prefers the working copy's size; if both bitmaps are null the else branch throws.
		/// </summary>
		private void UpdateImageSize()
		{
			if (currentImage != null)
			{
				imageWidth = currentImage.Width;
				imageHeight = currentImage.Height;
			}
			else
			{
				imageWidth = originalImage.Width;
				imageHeight = originalImage.Height;
			}
		}

		/// <summary>
		/// Maps a client point to an image pixel using OnPaint's placement: centred when the scaled
		/// image fits, otherwise offset by the scroll position. The point is first clamped to the
		/// drawn area. With a 600-wide client and a 400-wide image at zoom 1, left is 100, so x=50
		/// gives pixel 0 and x=550 gives 399. The screen point is that pixel's top-left corner,
		/// converted to screen coordinates.
		/// </summary>
		private void ClientToImage(Point clientPoint, out Point imagePoint, out Point screenPoint)
		{
			Rectangle clientRectangle = ClientRectangle;
			int scaledWidth = (int)(imageWidth * zoom);
			int scaledHeight = (int)(imageHeight * zoom);
			int left;
			if (clientRectangle.Width >= scaledWidth)
			{
				left = (clientRectangle.Width - scaledWidth) / 2;
			}
			else
			{
				left = AutoScrollPosition.X;
			}
			int top;
			if (clientRectangle.Height >= scaledHeight)
			{
				top = (clientRectangle.Height - scaledHeight) / 2;
			}
			else
			{
				top = AutoScrollPosition.Y;
			}
			int imageX = Math.Min(Math.Max(left, clientPoint.X), left + scaledWidth - 1);
			int imageY = Math.Min(Math.Max(top, clientPoint.Y), top + scaledHeight - 1);
			imageX = (int)((imageX - left) / zoom);
			imageY = (int)((imageY - top) / zoom);
			imagePoint = new Point(imageX, imageY);
			screenPoint = PointToScreen(new Point((int)(imageX * zoom) + left, (int)(imageY * zoom) + top));
		}

		/// <summary>
		/// Rewrites the pair so the first holds the minimum and the second the maximum on each
		/// axis, whatever the drag direction. The copies are needed because topLeft is overwritten
		/// before bottomRight is computed.
		/// </summary>
		private void NormalizePoints(ref Point topLeft, ref Point bottomRight)
		{
			Point value = topLeft;
			Point other = bottomRight;
			topLeft.X = Math.Min(value.X, other.X);
			topLeft.Y = Math.Min(value.Y, other.Y);
			bottomRight.X = Math.Max(value.X, other.X);
			bottomRight.Y = Math.Max(value.Y, other.Y);
		}

		/// <summary>
		/// DrawReversibleFrame inverts the pixels under the frame, so drawing the same rectangle a
		/// second time erases it. The +1 makes the frame include both corner pixels.
		/// </summary>
		private void DrawDragFrame(Graphics graphics)
		{
			Point topLeft = dragStartScreen;
			Point bottomRight = dragEndScreen;
			NormalizePoints(ref topLeft, ref bottomRight);
			ControlPaint.DrawReversibleFrame(new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X + 1, bottomRight.Y - topLeft.Y + 1), Color.White, FrameStyle.Thick);
		}

		/// <summary>
		/// Expects dragStart and dragEnd already normalised. The end pixel is excluded, so a drag
		/// from (10,20) to (110,70) yields a 100x50 rectangle at (10,20). The new crop is stored
		/// before the previous one is disposed, and subscribers run only after it is stored.
		/// </summary>
		private void CropDraggedArea()
		{
			Image image = null;
			if (currentImage != null)
			{
				image = currentImage;
			}
			else
			{
				image = originalImage;
			}
			if (image == null)
			{
				return;
			}
			draggedRectangle = default(Rectangle);
			draggedRectangle.X = dragStart.X;
			draggedRectangle.Y = dragStart.Y;
			draggedRectangle.Width = dragEnd.X - dragStart.X;
			draggedRectangle.Height = dragEnd.Y - dragStart.Y;
			if (draggedRectangle.Width > image.Width)
			{
				draggedRectangle.Width = image.Width;
			}
			if (draggedRectangle.Height > image.Height)
			{
				draggedRectangle.Height = image.Height - 1;
			}
			try
			{
				Image previous = draggedImage;
				draggedImage = (Bitmap)CropImage(image, draggedRectangle);
				if (previous != null)
				{
					previous.Dispose();
					previous = null;
				}
				if (imageDraggedHandler != null)
				{
					imageDraggedHandler();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while dragging image", "Error!");
				LogProxy.AddErrorLog("CO_Image", "MouseMoveDraggingActionCropChange", "Cmile_87_D372C1DEAC", ex.Message);
			}
		}

		/// <summary>
		/// Nearest-neighbour interpolation keeps pixels sharp when zoomed in. Placement uses the
		/// same centre-or-scroll rule as ClientToImage, so drag coordinates line up with what is
		/// drawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Image image = null;
			if (currentImage != null)
			{
				image = currentImage;
			}
			else
			{
				image = originalImage;
			}
			if (image != null)
			{
				Graphics graphics = e.Graphics;
				graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
				Rectangle clientRectangle = ClientRectangle;
				int scaledWidth = (int)(imageWidth * zoom);
				int scaledHeight = (int)(imageHeight * zoom);
				int left;
				if (clientRectangle.Width >= scaledWidth)
				{
					left = (clientRectangle.Width - scaledWidth) / 2;
				}
				else
				{
					left = AutoScrollPosition.X;
				}
				int top;
				if (clientRectangle.Height >= scaledHeight)
				{
					top = (clientRectangle.Height - scaledHeight) / 2;
				}
				else
				{
					top = AutoScrollPosition.Y;
				}
				graphics.DrawImage(image, left, top, scaledWidth, scaledHeight);
			}
			else
			{
				// With no bitmap loaded, only the invalidated region is filled.
				e.Graphics.FillRectangle(Brushes.DarkGray, e.ClipRectangle);
			}
		}

		/// <summary>
		/// Discards all edits by recloning the original and refitting the zoom; it does nothing
		/// when no image is loaded.
		/// </summary>
		public void ReLoadImage()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				if (originalImage != null)
				{
					if (currentImage != null)
					{
						currentImage.Dispose();
						currentImage = null;
					}
					currentImage = (Bitmap)originalImage.Clone();
					imageWidth = originalImage.Width;
					imageHeight = originalImage.Height;
					FitToScreen();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while reloading image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "ReLoadImage", "Cmile_87_26953793C9", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// ImageProcess returns a new bitmap, so the old working copy is disposed only after the
		/// field points to the result. The size is refreshed because rotation can change the
		/// dimensions.
		/// </summary>
		public void Rotate(int angle)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				Bitmap previous = currentImage;
				currentImage = ImageProcess.RotateImage(currentImage, angle);
				if (previous != null)
				{
					previous.Dispose();
				}
				UpdateImageSize();
				Invalidate();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while rotating image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "Rotate", "Cmile_87_74ACB903CE", ex.Message);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Only 90, 180 and -90 map to a rotation; any other angle leaves the bitmap unchanged. It
		/// rotates in place, so no disposal is needed.
		/// </summary>
		public void RotateFlip(int angle)
		{
			RotateFlipType rotateFlipType = default(RotateFlipType);
			try
			{
				Cursor = Cursors.WaitCursor;
				switch (angle)
				{
				case 90:
					rotateFlipType = RotateFlipType.Rotate90FlipNone;
					break;
				case 180:
					rotateFlipType = RotateFlipType.Rotate180FlipNone;
					break;
				case -90:
					rotateFlipType = RotateFlipType.Rotate270FlipNone;
					break;
				default:
					rotateFlipType = RotateFlipType.RotateNoneFlipNone;
					break;
				}
				currentImage.RotateFlip(rotateFlipType);
				UpdateImageSize();
				Invalidate();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while flipping image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Returns false without writing when no file path is set. Otherwise save handlers run on
		/// the UI thread through Invoke, then the working copy is written as a JPEG with quality
		/// 100 and a thumbnail is created. finally restores the cursor even on the early returns.
		/// </summary>
		public bool Save()
		{
			bool result = false;
			try
			{
				if (filePath == "")
				{
					MessageBox.Show("Use Save As...", "No File Selected!");
					return false;
				}
				this.Cursor = Cursors.WaitCursor;
				if (saveImageHandler != null)
				{
					this.Invoke(saveImageHandler, new object[] { currentImage });
				}
				ImageProcess.SaveToJpeg(filePath, currentImage, 100L);
				ImageProcess.CreateThumbnailImage(filePath);
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error while saving image" + ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				LogProxy.AddErrorLog("CO_Image", "Save", "Cmile_87_751132A114", ex.Message);
				result = false;
				return result;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Mouse capture keeps move and up events coming when the pointer leaves the control. Start
		/// and end begin equal, so the first frame drawn is a single pixel.
		/// </summary>
		private void CO_Image_MouseDown(object sender, MouseEventArgs e)
		{
			if (draggingEnabled && e.Button == MouseButtons.Left)
			{
				Cursor = Cursors.Cross;
				isDragging = true;
				Capture = true;
				Graphics graphics = CreateGraphics();
				ClientToImage(new Point(e.X, e.Y), out dragStart, out dragStartScreen);
				dragEnd = dragStart;
				dragEndScreen = dragStartScreen;
				DrawDragFrame(graphics);
				graphics.Dispose();
			}
		}

		/// <summary>
		/// While dragging, this draws the frame once more, and because the frame is reversible,
		/// each draw toggles whether it shows.
		/// </summary>
		private void CO_Image_MouseHover(object sender, EventArgs e)
		{
			Graphics graphics = CreateGraphics();
			if (isDragging)
			{
				DrawDragFrame(graphics);
			}
			graphics.Dispose();
		}

		/// <summary>
		/// Redrawing the old frame erases it; the end point is then updated and the new frame
		/// drawn, so exactly one frame is visible.
		/// </summary>
		private void CO_Image_MouseMove(object sender, MouseEventArgs e)
		{
			if (isDragging)
			{
				Graphics graphics = CreateGraphics();
				DrawDragFrame(graphics);
				ClientToImage(new Point(e.X, e.Y), out dragEnd, out dragEndScreen);
				DrawDragFrame(graphics);
				graphics.Dispose();
			}
		}

		/// <summary>
		/// The last draw erases the frame. Normalising must come before cropping, since
		/// CropDraggedArea computes width and height as end minus start.
		/// </summary>
		private void CO_Image_MouseUp(object sender, MouseEventArgs e)
		{
			if (isDragging)
			{
				Cursor = Cursors.Default;
				isDragging = false;
				Capture = false;
				Graphics graphics = CreateGraphics();
				DrawDragFrame(graphics);
				NormalizePoints(ref dragStart, ref dragEnd);
				CropDraggedArea();
				graphics.Dispose();
			}
		}

		/// <summary>
		/// Returns the control's own bitmap, which is disposed when the next crop replaces it.
		/// </summary>
		public Bitmap DraggedImage
		{
			get
			{
				return draggedImage;
			}
		}

		public Rectangle DraggedRectangle
		{
			get
			{
				return draggedRectangle;
			}
		}

		/// <summary>
		/// Write-only; it decides whether a left-button press starts a drag, and sets the cursor to
		/// match.
		/// </summary>
		public bool DraggingFlag
		{
			set
			{
				draggingEnabled = value;
				if (draggingEnabled)
				{
					Cursor = Cursors.Cross;
				}
				else
				{
					Cursor = Cursors.Default;
				}
			}
		}

		public string FilePath
		{
			get
			{
				return filePath;
			}
			// A path to a missing file is silently ignored and the previous value kept.
			set
			{
				if (File.Exists(value))
				{
					filePath = value;
				}
			}
		}

		public string SaveFileName
		{
			get
			{
				return saveFileName;
			}
			set
			{
				saveFileName = value;
			}
		}

		/// <summary>
		/// Returns the working copy when present, otherwise the original, and null when no image is
		/// loaded.
		/// </summary>
		public Bitmap SourceImage
		{
			get
			{
				if (currentImage == null)
				{
					return originalImage;
				}
				return currentImage;
			}
		}
	}
}
