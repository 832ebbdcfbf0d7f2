/*
 * A flat, borderless Button that paints its own cut-corner octagon in BackColor (exposed as
 * CurrentColor) and then draws its text. The four mouse overrides set IsHovered and IsMouseDown,
 * and OnPaint reads them to darken the fill while the mouse is held down or lighten it while
 * hovering. UpdateControl rebuilds the shared point array on handle creation, child addition and
 * client size change, and OnPaint fills it. DrawText places Text at an anchor point chosen from
 * TextAlign, insetting it by Padding and by a margin derived from BorderRadius.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVik.Controls
{
    public class ColorButton : System.Windows.Forms.Button
    {
        public Color CurrentColor
        {
            get =>  this.BackColor;
            set 
            {
                this.BackColor = value;
                this.Invalidate();
            }
        }

        public float BorderRadius { get; set; }
        public float Gap { get; set; }

        private System.Drawing.PointF[] points = new System.Drawing.PointF[9];
        public System.Drawing.Font ForeFont { get; set; } = new Font("Arial", 10);

        private System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
        private System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0, 0, 0), 1f);
        private System.Drawing.StringFormat format = new System.Drawing.StringFormat();

        /// <summary>
        /// Flat style with zero border size stops the base button from drawing its own border
        /// around the custom shape.
        /// </summary>
        public ColorButton()
        {
            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Same octagon as the check box: for Width 80, Height 24 and Gap 3 the corners are
        /// (0,3),(0,20),(3,23),(76,23),(79,20),(79,3),(76,0),(3,0), closed by repeating (0,3).
        /// </summary>
        private void UpdateControl()
        {
            points[0] = new System.Drawing.PointF(0f, Gap);
            points[1] = new System.Drawing.PointF(0f, this.Height - Gap - 1f);
            points[2] = new System.Drawing.PointF(Gap, this.Height - 1);
            points[3] = new System.Drawing.PointF(this.Width - Gap - 1f, this.Height - 1);
            points[4] = new System.Drawing.PointF((this.Width - 1), this.Height - Gap - 1f);
            points[5] = new System.Drawing.PointF((this.Width - 1), Gap);
            points[6] = new System.Drawing.PointF(this.Width - Gap - 1f, 0f);
            points[7] = new System.Drawing.PointF(Gap, 0f);
            points[8] = new System.Drawing.PointF(0f, Gap);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            UpdateControl();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateControl();
            this.Invalidate();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            UpdateControl();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The parent's colour fills the rectangle first so the clipped corners show the parent
            // behind them.
            solidBrush.Color = this.Parent.BackColor;
            e.Graphics.FillRectangle(solidBrush, 0, 0, this.Width, this.Height);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            solidBrush.Color = this.BackColor;

            var drawColor = this.BackColor;
            // Each RGB channel is shifted by this amount and clamped to 0..255, while alpha is
            // kept. For BackColor (30,200,250), pressed gives (0,160,210) and hovered gives
            // (70,240,255).
            int diff = 40;

            // Pressed takes priority over hovered, because the mouse is usually over the control
            // while a button is held.
            if (IsMouseDown)
            {
                int r = this.BackColor.R - diff < 0 ? 0 : this.BackColor.R - diff;
                int g = this.BackColor.G - diff < 0 ? 0 : this.BackColor.G - diff;
                int b = this.BackColor.B - diff < 0 ? 0 : this.BackColor.B - diff;
                drawColor = Color.FromArgb(drawColor.A, r, g, b);
            }
            else if (IsHovered)
            {
                int r = this.BackColor.R + diff > 255 ? 255 : this.BackColor.R + diff;
                int g = this.BackColor.G + diff > 255 ? 255 : this.BackColor.G + diff;
                int b = this.BackColor.B + diff > 255 ? 255 : this.BackColor.B + diff;
                drawColor = Color.FromArgb(drawColor.A, r, g, b);
            }

            solidBrush.Color = drawColor;
            e.Graphics.FillPolygon(solidBrush, points);

            DrawText(e.Graphics, new Rectangle(0, 0, this.Width, this.Height));
        }

        /// <summary>
        /// Rect is the full client area. Only TextAlign and Padding decide where the text goes; the
        /// text is drawn with this.Font and ForeColor.
        /// </summary>
        private void DrawText(Graphics g, RectangleF Rect)
        {

            float borderSize = 0;
            // The inset from each edge works out to BorderRadius / 8, because radius/2 is used
            // below. For example, BorderRadius 16 gives a 2 pixel inset plus Padding.
            float radius = (this.BorderRadius / 4);
            // borderSize is 0, so r2 adds nothing to the offsets.
            float r2 = borderSize / 2;
            Point p = new Point();

            using StringFormat format = new StringFormat();

            // Each case computes an anchor point. Alignment stays Near by default for the Left
            // cases, while Center or Far anchors the text's middle or right end at p.X.
            // LineAlignment is Center in every case, so the text's vertical middle sits on p.Y,
            // even for the Top and Bottom rows.
            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                    p.X = (int)(Rect.X + (radius / 2) + r2 + Padding.Left);
                    p.Y = (int)(Rect.Y + (radius / 2) + r2 + Padding.Top);
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    p.X = (int)(Rect.X + Rect.Width / 2);
                    p.Y = (int)(Rect.Y + (radius / 2) + r2 + Padding.Top);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                    p.X = (int)(Rect.X + Rect.Width - (radius / 2) - r2 - Padding.Right);
                    p.Y = (int)(Rect.Y + (radius / 2) + r2 + Padding.Top);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleLeft:
                    p.X = (int)(Rect.X + (radius / 2) + r2 + Padding.Left);
                    p.Y = (int)(Rect.Y + Rect.Height / 2);
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    p.X = (int)(Rect.X + Rect.Width / 2);
                    p.Y = (int)(Rect.Y + Rect.Height / 2);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    p.X = (int)(Rect.X + Rect.Width - (radius / 2) - r2 - Padding.Right);
                    p.Y = (int)(Rect.Y + Rect.Height / 2);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    p.X = (int)(Rect.X + (radius / 2) + r2 + Padding.Left);
                    p.Y = (int)(Rect.Y + Rect.Height - (radius / 2) - r2 - Padding.Bottom);
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomCenter:
                    p.X = (int)(Rect.X + Rect.Width / 2);
                    p.Y = (int)(Rect.Y + Rect.Height - (radius / 2) - r2 - Padding.Bottom);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomRight:
                    p.X = (int)(Rect.X + Rect.Width - (radius / 2) - r2 - Padding.Right);
                    p.Y = (int)(Rect.Y + Rect.Height - (radius / 2) - r2 - Padding.Bottom);
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;
                    break;
            }

            using (Brush b = new SolidBrush(this.ForeColor))
            {
                g.DrawString(this.Text, this.Font, b, p, format);
            }
        }

        /// <summary>
        /// Arcs are sized radius by radius, so each rounded corner has a radius of radius/2. A
        /// radius of 0 yields a plain rectangle, since an arc of zero size cannot be added.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetRoundPath(RectangleF Rect, float radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            if (radius == 0)
            {
                path.AddRectangle(Rect);
            }
            else 
            {
                // The corners are added clockwise from top-left, starting at 180, 270, 0 and 90
                // degrees, and each arc spans 90 degrees, so consecutive arcs join into one closed
                // outline.
                path.AddArc(Rect.X, Rect.Y, radius, radius, 180, 90);
                path.AddArc(Rect.X + Rect.Width - radius, Rect.Y, radius, radius, 270, 90);
                path.AddArc(Rect.X + Rect.Width - radius, Rect.Y + Rect.Height - radius, radius, radius, 0, 90);
                path.AddArc(Rect.X, Rect.Y + Rect.Height - radius, radius, radius, 90, 90);
            }
            return path;
        }

        /// <summary>
        /// These flags are written by the mouse overrides below and read only by OnPaint.
        /// </summary>
        private bool IsMouseDown, IsHovered;
        protected override void OnMouseEnter(EventArgs e)
        {
            IsHovered = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            IsHovered = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // The flags are set before the base calls, so any repaint triggered by the base sees
            // the new state.
            IsMouseDown = true;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            IsMouseDown = false;
            base.OnMouseUp(mevent);
        }
    }
}
