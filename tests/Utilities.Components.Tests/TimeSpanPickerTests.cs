/*
 * TimeSpanPicker shows hours, minutes and seconds in three two-digit text boxes inside its first
 * child control. After validation, typed minutes carry over into hours: 1 h 75 min 3 s becomes
 * 2:15:03.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class TimeSpanPickerTests
    {
        [UiFact]
        public void ShownPickerShowsItsValueAndCarriesTypedMinutesIntoHours()
        {
            using var form = new Form();
            var picker = new TimeSpanPicker();
            form.Controls.Add(picker);
            form.Show();
            var boxes = picker.Controls[0].Controls.OfType<TextBox>().ToArray();

            picker.Value = new TimeSpan(1, 2, 3);
            Assert.Equal(new[] { "01", "02", "03" }, boxes.Select(b => b.Text));

            boxes[1].Text = "75";
            // Validation is what reads the typed text back into Value and reformats the boxes.
            Assert.True(form.ValidateChildren());

            Assert.Equal(new TimeSpan(2, 15, 3), picker.Value);
            Assert.Equal(new[] { "02", "15", "03" }, boxes.Select(b => b.Text));
        }
    }
}
