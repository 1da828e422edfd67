/*
 * Checks BindingHelper's two-way link between a TextBox and a contract property under the de-AT
 * culture. Values reach the box as formatted text, go back to the property on FlushToData, and are
 * shown again when the contract raises PropertyChanged. Bad input, empty input on a required
 * property, and a vetoing CheckValue handler all leave the property unchanged and report a message
 * through DisplayMessage. An empty box on a nullable property sets null instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Utilities.Booking;
using Utilities.Components;
using Utilities.Globalization;
using Utilities.IO;
using TestSupport;
using Xunit;

namespace Utilities.Components.Tests
{
    public class BindingHelperTests
    {
        /// <summary>
        /// Begin and Rent raise PropertyChanged, which lets a change made in code reach the box.
        /// End raises nothing and is only read and written.
        /// </summary>
        private sealed class Contract : INotifyPropertyChanged
        {
            private DateTime begin;
            private AmountOfMoney rent;
            public DateTime? End { get; set; }
            public event PropertyChangedEventHandler PropertyChanged;
            public DateTime Begin { get => begin; set { begin = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Begin))); } }
            public AmountOfMoney Rent { get => rent; set { rent = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Rent))); } }
        }

        [UiFact]
        public void DateAndAmount_FlowBothWays_AndABadEntryIsRejected()
        {
            // de-AT reads and writes dates as day.month.year, and numbers with a decimal comma and
            // dots between thousands, so the entry 1.234,5 becomes 1234.5.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            var contract = new Contract { Begin = new DateTime(2026, 12, 1), Rent = AmountOfMoney.Create(650.5m, Currency.EUR) };
            using var form = new Form();
            var tbBegin = new TextBox();
            var tbRent = new TextBox();
            form.Controls.AddRange(new Control[] { tbBegin, tbRent });
            var messages = new List<string>();

            using var begin = BindingHelper.CreateDate(() => tbBegin.Text, () => contract.Begin);
            using var rent = BindingHelper.CreateAmountOfMoney(() => tbRent.Text, () => contract.Rent);
            // Only the date helper reports messages here, so the single message at the end comes
            // from the impossible day.
            begin.DisplayMessage = infos => messages.Add(infos.Message);
            form.Show();

            Assert.Equal("01.12.2026", tbBegin.Text);
            Assert.Equal("650,50", tbRent.Text);

            tbBegin.Text = "15.1.2027";
            tbRent.Text = "1.234,5";
            begin.FlushToData();
            rent.FlushToData();
            Assert.Equal(new DateTime(2027, 1, 15), contract.Begin);
            Assert.Equal(1234.5m, contract.Rent.Amount);

            // No flush is needed: the setter's PropertyChanged makes the helper rewrite the box.
            contract.Begin = new DateTime(2028, 3, 4);
            Assert.Equal("04.03.2028", tbBegin.Text);

            // That month has no such day, so parsing fails and the previous value stays.
            tbBegin.Text = "31.02.2028";
            begin.FlushToData();
            Assert.Equal(new DateTime(2028, 3, 4), contract.Begin);
            Assert.Single(messages);
        }

        [UiFact]
        public void EmptyInput_IsRejectedWhenRequired_NullWhenOptional_AndACheckCanVeto()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            var contract = new Contract { Begin = new DateTime(2026, 12, 1), End = new DateTime(2027, 11, 30) };
            using var form = new Form();
            var tbBegin = new TextBox();
            var tbEnd = new TextBox();
            form.Controls.AddRange(new Control[] { tbBegin, tbEnd });
            var messages = new List<string>();
            using var begin = BindingHelper.CreateDate(() => tbBegin.Text, () => contract.Begin);
            using var end = BindingHelper.CreateDate(() => tbEnd.Text, () => contract.End);
            begin.DisplayMessage = end.DisplayMessage = infos => messages.Add(infos.Message);
            // Cancelling in CheckValue rejects an end before the contract's begin, with a message
            // of its own.
            end.CheckValue += (sender, e) => e.Cancel = e.Value < contract.Begin;
            form.Show();

            // Begin is not nullable, so an empty box is refused and the first message is added.
            tbBegin.Text = "";
            begin.FlushToData();
            Assert.Equal(new DateTime(2026, 12, 1), contract.Begin);

            tbEnd.Text = "1.1.2026";
            end.FlushToData();
            Assert.Equal(new DateTime(2027, 11, 30), contract.End);

            // End is nullable, so an empty box sets null and adds no message.
            tbEnd.Text = "";
            end.FlushToData();
            Assert.Null(contract.End);
            Assert.Equal(new[] { "Sie müssen einen Wert eingeben", "Wert entspricht nicht den Eingabekriterien" }, messages);
        }

        [UiFact]
        public void AHelperMadeForAShownTextBoxShowsTheValueAtOnce()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            var contract = new Contract { Begin = new DateTime(2026, 12, 1) };
            using var form = new Form();
            var tbBegin = new TextBox();
            form.Controls.Add(tbBegin);
            form.Show();

            // Created after Show, the helper fills the box at once, without a flush or a property
            // change.
            using var begin = BindingHelper.CreateDate(() => tbBegin.Text, () => contract.Begin);

            Assert.Equal("01.12.2026", tbBegin.Text);
        }
    }
}
