/*
 * Carries a read-only location and an optional size to selection handlers; when only a point is
 * given, Size stays at its default 0×0, Size.Empty.
 */
using System;
using System.Drawing;

namespace ZALRAREX.Imaging
{
    public class SelectionEventArgs : EventArgs
    {
        private Point location;
        private Size size;

        public SelectionEventArgs(Point location)
        {
            this.location = location;
        }

        public SelectionEventArgs(Point location, Size size)
        {
            this.location = location;
            this.size = size;
        }

        public Point Location
        {
            get { return this.location; }
        }

        public Size Size
        {
            get { return this.size; }
        }
    }
}
