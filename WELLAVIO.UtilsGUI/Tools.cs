/*
 * Puts a control into a panel so it fills the panel, then resizes the hosting form so the
 * control's minimum and maximum sizes are kept. Before the swap, the code measures the form's size
 * minus the panel's size and adds that difference to the control's limits to get the form's
 * limits. The form's resulting size then becomes its fixed minimum or maximum.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace WELLAVIO.UtilsGUI
{
    public static class Tools
    {
        public static void LoadControlInPanel(Control ctrl, Panel panel, Form form)
        {
            ctrl.SuspendLayout();
            form.SuspendLayout();

            int diffX = form.Size.Width - panel.Width;
            int diffY = form.Size.Height - panel.Height;

            // A control with no minimum size uses its current size as its minimum, so the form
            // can't shrink below it.
            if (ctrl.MinimumSize == new Size(0, 0))
                ctrl.MinimumSize = ctrl.Size;

            panel.Controls.Clear();
            panel.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;

            if (ctrl.MinimumSize.Width > 0 && ctrl.MinimumSize.Height > 0)
            {
                // For example, a form of 800x600 and a panel of 600x500 give diffX 200 and diffY
                // 100. With a small form minimum, a control minimum of 700x400 needs at least
                // 900x500, so the width grows to 900 and the height stays 600.
                int wMin = Math.Max(form.MinimumSize.Width, ctrl.MinimumSize.Width + diffX);
                int hMin = Math.Max(form.MinimumSize.Height, ctrl.MinimumSize.Height + diffY);

                int newWidth = form.Size.Width;
                int newHeight = form.Size.Height;

                if (form.Size.Width < wMin)
                    newWidth = wMin;

                if (form.Size.Height < hMin)
                    newHeight = hMin;

                form.Size = new Size(newWidth, newHeight);
                // The form's minimum becomes its current size, even when that size is larger than
                // the computed minimum.
                form.MinimumSize = form.Size;
            }

            if (ctrl.MaximumSize.Width > 0 && ctrl.MaximumSize.Height > 0)
            {
                // A form maximum of zero means no maximum, so only the control's one applies.
                int wMax = form.MaximumSize.Width > 0 ? Math.Min(form.MaximumSize.Width, ctrl.MaximumSize.Width + diffX) : ctrl.MaximumSize.Width + diffX;
                int hMax = form.MaximumSize.Height > 0 ? Math.Min(form.MaximumSize.Height, ctrl.MaximumSize.Height + diffY) : ctrl.MaximumSize.Height + diffY;

                int newWidth = form.Size.Width;
                int newHeight = form.Size.Height;

                if (form.Size.Width > wMax)
                    newWidth = wMax;

                if (form.Size.Height > hMax)
                    newHeight = hMax;

                form.Size = new Size(newWidth, newHeight);
                form.MaximumSize = form.Size;
            }

            form.ResumeLayout();
            ctrl.ResumeLayout();
        }
    }
}
