/*
 * A Button subclass that draws itself as a two-state check button with an octagonal outline. A
 * click, unless ReadOnly is set, flips Checked, which repaints the control, and then raises
 * OnChangeCheckStatus. UpdateControl rebuilds the outline's nine-point array whenever the handle
 * is created, a child control is added or the client size changes, and OnPaint fills and strokes
 * that array using a brush and pen reused across paints. UnCheckColor and UnCheckTextColor are
 * aliases for BackColor and ForeColor, so the unchecked look can also be set through the standard
 * properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaVik.Controls
{
    public class CheckBox : System.Windows.Forms.Button
    {
        public delegate void SimpleEvent(object sender, EventArgs e);
        public bool Checked { 
            get { 
                return _checked; 
            } 
            // Invalidate queues a repaint so the fill and text colours follow the new state; there
            // is no equality check, so setting the same value still repaints.
            set { 
                _checked = value; 
                this.Invalidate(); 
            } 
        }

        public System.Drawing.Color BorderColor { get; set; }
        public System.Drawing.Color CheckColor { get; set; }
        public System.Drawing.Color CheckTextColor { get; set; }
        public System.Drawing.Color UnCheckColor { 
            get => this.BackColor; 
            set => this.BackColor = value; 
        }
        public System.Drawing.Color UnCheckTextColor { 
            get => this.ForeColor; 
            set => this.ForeColor = value; 
        }
        public bool ReadOnly { get; set; }
        public float Gap { get; set; }

        private bool _checked;
        /// <summary>
        /// Nine points: eight corners of the cut-corner octagon plus a repeat of the first to close
        /// the outline.
        /// </summary>
        private System.Drawing.PointF[] points = new System.Drawing.PointF[9];
        private RectangleF rcf;

        private System.Drawing.SolidBrush solidBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0));
        private System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(0, 0, 0), 1f);
        private System.Drawing.StringFormat format = new System.Drawing.StringFormat();

        public event CheckBox.SimpleEvent OnChangeCheckStatus;
        public string ToolTipText { get; set; }
        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Cuts each corner by Gap. For Width 100, Height 30 and Gap 4 it gives
        /// (0,4),(0,25),(4,29),(95,29),(99,25),(99,4),(95,0),(4,0),(0,4); the -1 terms keep the
        /// right and bottom edges inside the last pixel column and row.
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

            // The cursor is decided once, when the handle is created, so changing ReadOnly
            // afterwards does not change it.
            if (!this.ReadOnly)
            {
                this.Cursor = Cursors.Hand;
            }

            toolTip.Active = true;
            toolTip.AutoPopDelay = 5000;
            toolTip.ShowAlways = true;
            toolTip.ReshowDelay = 500;
            // ToolTipText is read only here, when the handle is created.
            toolTip.SetToolTip(this, this.ToolTipText);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateControl();
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Filling the whole rectangle with the parent's colour first makes the cut-off corners
            // blend into the parent.
            solidBrush.Color = this.Parent.BackColor;
            e.Graphics.FillRectangle(solidBrush, 0, 0, this.Width, this.Height);

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            solidBrush.Color = _checked ? this.CheckColor : this.UnCheckColor;
            e.Graphics.FillPolygon(solidBrush, points);

            pen.Color = this.BorderColor;
            e.Graphics.DrawPolygon(pen, points);

            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            rcf.X = 0;
            rcf.Y = 0;
            rcf.Width = this.Width;
            rcf.Height = this.Height;

            // When disabled, the text is always DarkGray, whatever the Checked state.
            if (this.Enabled)
            {
                solidBrush.Color = _checked ? this.CheckTextColor : this.UnCheckTextColor;
                e.Graphics.DrawString(this.Text, this.Font, solidBrush, rcf, format);
            }
            else
            {
                solidBrush.Color = Color.DarkGray;
                e.Graphics.DrawString(this.Text, this.Font, solidBrush, rcf, format);
            }
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            UpdateControl();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
                solidBrush.Dispose();
                pen.Dispose();
                format.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Returning before the base call means a read-only control neither toggles nor raises
            // the MouseClick event.
            if (this.ReadOnly)
                return;

            // Toggling before the base call and before OnChangeCheckStatus lets every handler read
            // the new Checked value.
            this.Checked = !this.Checked;
            base.OnMouseClick(e);

            OnChangeCheckStatus?.Invoke(this, EventArgs.Empty);
        }
    }
}
