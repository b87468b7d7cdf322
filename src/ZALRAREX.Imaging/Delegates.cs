/*
 * Declares delegate types: five take no arguments, one passes a Bitmap, and one takes a sender
 * with SelectionEventArgs; none holds logic.
 */
using System.Drawing;

namespace ZALRAREX.Imaging
{
    public delegate void ImageView_Close();

    public delegate void ImageView_Changed();

    public delegate void ImageView_Saved(Bitmap image);

    public delegate void DraggedImageEventHandler();

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public delegate void ImageProcess_Cancle();

    public delegate void ImageProcess_Save();
}
