using System.Windows.Forms;
using System.Drawing;

namespace DataSpot.Forms
{
    public class WinFormState
    {
        public FormWindowState WindowState;

        // Always save the Normal Bounds
        public int X;
        public int Y;
        public int Width;
        public int Height;

        /// <summary>
        /// Side effect: a minimized or maximized form is left in the Normal state after saving.
        /// </summary>
        public void SaveState(Form form)
        {
            // If the window is minimized, set it to normal
            // before saving the Normal bounds of the form.
            // Otherwise, we'd be saving off nonsense.
            if (form.WindowState == FormWindowState.Minimized)
                form.WindowState = FormWindowState.Normal;

            // Persist the current state of the form so we know if we need to
            // restore it to a maximized state.
            WindowState = form.WindowState;

            // Since we want the normal state to be persisted regardless of
            // whether
            // or not the form is currently minimized or maximized, we need to
            // switch back to the normal state to capture it's bounds. If the
            // form
            // is minimized or maximized, it's bounds are not updated.
            if (WindowState != FormWindowState.Normal)
                form.WindowState = FormWindowState.Normal;

            // Save off the position and size of the form.
            X = form.DesktopBounds.X;
            Y = form.DesktopBounds.Y;

            Width = form.DesktopBounds.Width;
            Height = form.DesktopBounds.Height;
        }

        public void LoadState(Form form)
        {
            // Screen.GetBounds returns the screen nearest the saved point.
            Rectangle rcBounds = Screen.GetBounds(new Point(X, Y));

            // If the saved left edge is past the right side of that screen, the window moves to
            // the screen's top-left corner. Y alone is not checked.
            if (X > rcBounds.X + rcBounds.Width)
            {
                X = rcBounds.X;
                Y = rcBounds.Y;
            }

            // Bounds are set before the window state, so a maximized form restores to the saved
            // normal size.
            form.DesktopBounds = new Rectangle(X, Y, Width, Height);
            form.WindowState = WindowState;
        }
    }
}
