/*
 * Tests two button helpers. SetTextAndImage makes the bitmap's top-left colour transparent on a
 * copy and leaves the caller's bitmap unchanged. A null text and a null image keep what the button
 * already shows. GetCheckBoxesValues combines the flag keys of the checked boxes with OR.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Utilities.Components;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class ButtonUtilsTests
    {
        [UiFact]
        public void SetTextAndImage_KeysOutTopLeftColourOnACopy_AndNullTextKeepsText()
        {
            using var bmp = new Bitmap(4, 4);
            using (var g = Graphics.FromImage(bmp)) g.Clear(Color.White);
            // Pixel (0,0) sets the colour to key out, so the red at (1,1) must become transparent
            // while the blue at (2,2) keeps its colour.
            bmp.SetPixel(0, 0, Color.Red);
            bmp.SetPixel(1, 1, Color.Red);
            bmp.SetPixel(2, 2, Color.Blue);
            using var button = new Button { Text = "old" };

            button.SetTextAndImage("Drucken", bmp);

            Assert.Equal("Drucken", button.Text);
            var image = Assert.IsType<Bitmap>(button.Image);
            Assert.NotSame(bmp, image);
            Assert.Equal(0, image.GetPixel(1, 1).A);
            Assert.Equal(Color.Blue.ToArgb(), image.GetPixel(2, 2).ToArgb());
            // The source bitmap still has red at (1,1), so the keying happened only on the copy
            // the button holds.
            Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 1).ToArgb());

            // The cast gives the null a Bitmap type; both nulls leave the earlier text and the
            // same image instance in place.
            button.SetTextAndImage(null, (Bitmap)null);
            Assert.Equal("Drucken", button.Text);
            Assert.Same(image, button.Image);
        }

        [Flags]
        private enum Rooms { None = 0, Kitchen = 1, Bath = 2, Cellar = 4 }

        [UiFact]
        public void GetCheckBoxesValues_CombinesTheCheckedFlags()
        {
            var boxes = new Dictionary<Rooms, CheckBox>
            {
                [Rooms.Kitchen] = new CheckBox { Checked = true },
                [Rooms.Bath] = new CheckBox(),
                [Rooms.Cellar] = new CheckBox { Checked = true },
            };

            // Kitchen (1) and Cellar (4) are checked and Bath is not, so the result is 1 | 4 = 5.
            Assert.Equal(Rooms.Kitchen | Rooms.Cellar, ButtonUtils.GetCheckBoxesValues(boxes));
        }
    }
}
