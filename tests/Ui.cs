/*
 * Hosts controls on real forms, builds pictures whose pixels encode their own coordinates, and
 * plays input through the controls' protected event methods. Helpers pump the message queue with
 * Application.DoEvents after acting, so handlers and layout run before a test reads state. Message
 * runs an action while a timer closes the modal dialogs it opens and reports the message text.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALRAREX.Imaging.Tests
{
    /// <summary>
    /// Shows controls on a form, makes pictures and drives the mouse, keys, buttons and message boxes as a user does.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Reaches protected instance methods such as OnMouseDown, which are not public.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Show<T>(T control) where T : Control
        {
            Form form = new Form { Width = 900, Height = 600 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            // Lets the form lay out the docked control before the caller measures or clicks it.
            Application.DoEvents();
            return control;
        }

        /// <summary>Pixel (x, y) is coloured (x, y, 100), so each pixel tells where it came from.</summary>
        public static Bitmap Picture(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    // Color.FromArgb throws for components above 255, so width and height must be
                    // at most 256.
                    bitmap.SetPixel(x, y, Color.FromArgb(x, y, 100));
                }
            }
            return bitmap;
        }

        public static string PictureFile(int width, int height)
        {
            // A new folder for each call keeps each test's file, and the Thumb folder that saving
            // creates beside it, apart from other tests.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, "picture.png");
            using (Bitmap bitmap = Picture(width, height))
            {
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        public static void AssertPixel(int x, int y, Bitmap bitmap, int atX, int atY)
        {
            Assert.Equal(Color.FromArgb(x, y, 100), bitmap.GetPixel(atX, atY));
        }

        public static T Find<T>(Control parent, string name = null) where T : Control
        {
            // Searches depth first, each child before its descendants; First throws when nothing
            // matches.
            return All(parent).OfType<T>().First(control => name == null || control.Name == name);
        }

        public static void Click(Control parent, string name)
        {
            Button(parent, name).PerformClick();
            Application.DoEvents();
        }

        public static ToolStripButton Button(Control parent, string name)
        {
            // Looks the name up in every ToolStrip; Single throws unless exactly one strip has it,
            // and the cast throws if that item is not a ToolStripButton.
            return (ToolStripButton)All(parent).OfType<ToolStrip>().Select(strip => strip.Items[name]).Single(item => item != null);
        }

        public static Point Centre(Control control, int dx, int dy)
        {
            return new Point(control.ClientSize.Width / 2 + dx, control.ClientSize.Height / 2 + dy);
        }

        public static void Drag(Control control, Point from, Point to)
        {
            // One press, one move straight to the end point, and one release, with the left button
            // held throughout.
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Raise(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }

        public static void Raise(Control control, string method, EventArgs e)
        {
            // Invoke wraps any exception thrown by the handler in a TargetInvocationException.
            typeof(Control).GetMethod(method, Hidden).Invoke(control, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>Runs the action, closing the dialogs it shows; returns the message box's text, or null if none showed.</summary>
        public static string Message(Action action)
        {
            string text = null;
            using (Timer timer = new Timer { Interval = 200 })
            {
                // A Windows Forms timer ticks on the UI thread; a modal dialog runs its own
                // message loop, so ticks keep firing while the action is blocked inside it.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
                    {
                        // Forms that have this private field yield their text; others are closed
                        // unread, and if several message boxes appear, the last one read wins.
                        FieldInfo field = form.GetType().GetField("msgbox_text", Hidden);
                        if (field != null)
                        {
                            text = (string)field.GetValue(form);
                        }
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return text;
        }

        private static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child))).ToArray();
        }
    }
}
