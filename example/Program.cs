/*
 * Opens a 900 by 600 window filled by the image viewer control, loads the image named by the first
 * command-line argument if there is one, then runs the message loop.
 */
using System;
using System.Windows.Forms;

namespace ZALRAREX.Imaging.Example
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Form form = new Form { Text = "ZALRAREX.Imaging", Width = 900, Height = 600 };
            CO_CoorMsImageView viewer = new CO_CoorMsImageView { Dock = DockStyle.Fill };
            form.Controls.Add(viewer);
            if (args.Length > 0)
            {
                viewer.LoadImage(args[0]);
            }
            Application.Run(form);
        }
    }
}
