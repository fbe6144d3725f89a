using System.Drawing;
using System.Windows.Forms;

namespace SIR
{
    /// <summary>
    /// Lets the user resize a control by dragging its right or bottom edge (or the corner) with the
    /// left mouse button. Only the control's size is changed, so its Resize event does the rest:
    /// for a row panel of the inspection sheet that is inspectionPanel_Resize.
    /// </summary>
    class ResizeableControl
    {
        // Width in pixels of the band inside the right and bottom edges where a drag starts.
        private const int grip = 5;

        private Control control;
        private bool dragRight, dragBottom;
        private Point dragStart;
        private Size startSize;

        public ResizeableControl(Control control)
        {
            this.control = control;
            control.MouseDown += Control_MouseDown;
            control.MouseMove += Control_MouseMove;
            control.MouseUp += Control_MouseUp;
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                dragRight = e.X >= control.Width - grip;
                dragBottom = e.Y >= control.Height - grip;
                // Mouse positions are relative to the control, whose top-left corner stays put
                // while its right and bottom edges move.
                dragStart = e.Location;
                startSize = control.Size;
            }
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragRight || dragBottom)
            {
                control.Size = new Size(dragRight ? startSize.Width + e.X - dragStart.X : control.Width,
                                        dragBottom ? startSize.Height + e.Y - dragStart.Y : control.Height);
            }
            else
            {
                bool right = e.X >= control.Width - grip;
                bool bottom = e.Y >= control.Height - grip;
                control.Cursor = (right && bottom) ? Cursors.SizeNWSE : right ? Cursors.SizeWE : bottom ? Cursors.SizeNS : Cursors.Default;
            }
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            dragRight = false;
            dragBottom = false;
        }
    }
}
