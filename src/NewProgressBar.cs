/*
 * Paints a ProgressBar itself: a control-coloured background, a sunken 3D border, and, inside a
 * 2-pixel inset, a ForeColor bar whose width is the fraction (Value − Minimum)/(Maximum − Minimum)
 * of the inner width.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RadLogProfessional
{
    // A ProgressBar that draws its bar in its ForeColor, so the level colours set in AddToChart show.
    public class NewProgressBar : ProgressBar
    {
        public NewProgressBar()
        {
            // UserPaint hands all drawing to OnPaint, and the double-buffer styles draw it
            // off-screen first.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rec = ClientRectangle;
            e.Graphics.FillRectangle(SystemBrushes.Control, rec);
            ControlPaint.DrawBorder3D(e.Graphics, rec, Border3DStyle.SunkenOuter);
            rec.Inflate(-2, -2);
            if (Maximum > Minimum)
            {
                // A 104-pixel client gives a 100-pixel inner width, and Value 30 on 0–120 then
                // fills 25 pixels. When Maximum does not exceed Minimum, the bar fills the whole
                // inner width.
                rec.Width = (int)(rec.Width * ((double)(Value - Minimum) / (Maximum - Minimum)));
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                e.Graphics.FillRectangle(brush, rec.X, rec.Y, rec.Width, rec.Height);
            }
        }
    }
}
