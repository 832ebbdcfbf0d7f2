/*
 * A Button that keeps a boolean On state and flips it on each click. setButtonColorText copies the
 * matching text, back colour, text colour and image into the base Button properties. The checked
 * and unchecked property setters only store values; they take effect the next time the state is
 * applied by a click, by the STATE setter or by a direct call to setButtonColorText. When
 * CornerRadius is positive, OnPaint clips the control to a rounded region and outlines it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AlvaVik.Controls
{
    public class ToggleButton : Button
    {
        private string checkedText = "";
        private string uncheckedText = "";
        private Color checkedColor = Color.Red;
        private Color uncheckedColor = Color.Lime;
        private Color checkedTextColor = Color.Black;
        private Color uncheckedTextColor = Color.Black;

        private bool On = false;
        private Image OffImage;
        private Image OnImage;
        private float CornerRadius = 0;

        public ToggleButton()
        {
            // Applying the unchecked set here gives a new button empty text, a Lime background and
            // Black text.
            setButtonColorText();
        }

        #region Public Properties

        public string CheckedText
        {
            get => checkedText;
            set => checkedText = value;
        }

        public string UncheckedText
        {
            get => uncheckedText;
            set => uncheckedText = value;
        }

        public Color CheckedColor
        {
            get => checkedColor;
            set => checkedColor = value;
        }

        public Color UncheckedColor
        {
            get => uncheckedColor;
            set => uncheckedColor = value;
        }

        public Color CheckedTextColor
        {
            get => checkedTextColor;
            set => checkedTextColor = value;
        }

        public Color UncheckedTextColor
        {
            get => uncheckedTextColor;
            set => uncheckedTextColor = value;
        }

        /// <summary>
        /// Assigning STATE applies the matching look immediately, unlike the colour and text
        /// setters above.
        /// </summary>
        public bool STATE
        {
            get => On;
            set
            {
                On = value;
                setButtonColorText();
            }
        }

        public Image ONIMAGE
        {
            get => OnImage;
            set => OnImage = value;
        }

        public Image OFFIMAGE
        {
            get => OffImage;
            set => OffImage = value;
        }

        [DisplayName("Rounded Corner Radius")]
        public float Rounded_Corner_Radius
        {
            get => CornerRadius;
            set
            {
                CornerRadius = value;
                Invalidate();
            }
        }
        #endregion

        #region Protected Methods
        protected override void OnClick(EventArgs e)
        {
            // The state flips before the base call, so Click handlers read the new STATE.
            On = !On;
            setButtonColorText();
            base.OnClick(e);
        }

        public void setButtonColorText()
        {
            if (On == true)
            {
                Text = checkedText;
                BackColor = checkedColor;
                ForeColor = checkedTextColor;
                // The image is assigned only when one is set, so with a null OnImage the button
                // keeps whatever Image it already had.
                if (OnImage != null) Image = OnImage;
            }
            else
            {
                Text = uncheckedText;
                BackColor = uncheckedColor;
                ForeColor = uncheckedTextColor;
                if (OffImage != null) Image = OffImage;
            }
        }


        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            // A radius of 0 or less leaves the standard rectangular button and no outline.
            if (CornerRadius > 0)
            {
                var rect = new Rectangle(0, 0, Width, Height);
                using var path = new GraphicsPath();
                // The arcs are CornerRadius wide, so the visible corner radius is CornerRadius /
                // 2.
                path.AddArc(rect.X, rect.Y, CornerRadius, CornerRadius, 180, 90);
                path.AddArc(rect.X + rect.Width - CornerRadius, rect.Y, CornerRadius, CornerRadius, 270, 90);
                path.AddArc(rect.X + rect.Width - CornerRadius,
                        rect.Y + rect.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                path.AddArc(rect.X, rect.Y + rect.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);

                // A new Region is built on every paint, and it clips both the control's drawing
                // and its clickable area to the rounded shape.
                Region = new Region(path);

                using (Pen pen = new Pen(Color.CadetBlue, 1.75f))
                {
                    // A centred pen puts the 1.75-wide outline on the path edge itself, half
                    // inside and half outside it.
                    pen.Alignment = PenAlignment.Center;
                    pevent.Graphics.DrawPath(pen, path);
                }
            }
        }
        #endregion
    }
}
