/*
 * Checks three AlvaVik controls through small subclasses that call their protected event methods
 * directly. Clicks are simulated without a mouse or a message loop, and each test reads back the
 * state, text or pixels that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaVik.Controls;
using Xunit;

namespace GalvaVia.Tests
{
    public class ControlTests
    {
        private class ClickedCheckBox : AlvaVik.Controls.CheckBox
        {
            /// <summary>
            /// The click is a left button at (5,5) and goes through OnMouseClick, where the test
            /// expects the box to flip.
            /// </summary>
            public void Press() => OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        private class ClickedToggleButton : ToggleButton
        {
            public void Press() => OnClick(EventArgs.Empty);
        }

        [Fact]
        public void CheckBoxFlipsAndReportsUnlessReadOnly()
        {
            using (var box = new ClickedCheckBox())
            {
                int changes = 0;
                box.OnChangeCheckStatus += (s, e) => changes++;
                box.Press();
                Assert.True(box.Checked);
                Assert.Equal(1, changes);

                // ReadOnly has to block both the flip and the event, so the count stays at 1 and
                // the box stays checked.
                box.ReadOnly = true;
                box.Press();
                Assert.True(box.Checked);
                Assert.Equal(1, changes);
            }
        }

        [Fact]
        public void ColorButtonFillFollowsResize()
        {
            // A black form makes any area the button did not fill show a colour other than blue.
            using (var form = new Form { BackColor = Color.Black })
            using (var button = new ColorButton { BackColor = Color.Blue, Size = new Size(40, 20) })
            using (var bitmap = new Bitmap(100, 20))
            {
                form.Controls.Add(button);
                // Reading Handle creates the window first, so the width change below is a resize
                // of a live control.
                Assert.NotEqual(IntPtr.Zero, button.Handle);
                button.Width = 100;
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 20));
                // At x=80, which lies past the original 40-pixel width, blue shows that the fill
                // was redone for the new width of 100.
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(80, 10).ToArgb());
            }
        }

        [Fact]
        public void ToggleButtonFlipsStateTextAndColours()
        {
            using (var button = new ClickedToggleButton { CheckedText = "ON", UncheckedText = "OFF" })
            {
                // Starting from false makes the first press go to true, with red and "ON", and the
                // second back to lime and "OFF".
                button.STATE = false;
                button.Press();
                Assert.True(button.STATE);
                Assert.Equal("ON", button.Text);
                Assert.Equal(Color.Red, button.BackColor);
                button.Press();
                Assert.False(button.STATE);
                Assert.Equal("OFF", button.Text);
                Assert.Equal(Color.Lime, button.BackColor);
            }
        }
    }
}
