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
using Xunit;

namespace Utilities.Components.Tests
{
    public class BindingHelperTests
    {
        private sealed class Contract : INotifyPropertyChanged
        {
            private DateTime begin;
            private AmountOfMoney rent;
            public event PropertyChangedEventHandler PropertyChanged;
            public DateTime Begin { get => begin; set { begin = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Begin))); } }
            public AmountOfMoney Rent { get => rent; set { rent = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Rent))); } }
        }

        [Fact]
        public void DateAndAmount_FlowBothWays_AndABadEntryIsRejected()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            var contract = new Contract { Begin = new DateTime(2026, 12, 1), Rent = AmountOfMoney.Create(650.5m, Currency.EUR) };
            using var form = new Form();
            var tbBegin = new TextBox();
            var tbRent = new TextBox();
            form.Controls.AddRange(new Control[] { tbBegin, tbRent });
            var messages = new List<string>();

            using var begin = BindingHelper.CreateDate(() => tbBegin.Text, () => contract.Begin);
            using var rent = BindingHelper.CreateAmountOfMoney(() => tbRent.Text, () => contract.Rent);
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

            contract.Begin = new DateTime(2028, 3, 4);
            Assert.Equal("04.03.2028", tbBegin.Text);

            tbBegin.Text = "31.02.2028";
            begin.FlushToData();
            Assert.Equal(new DateTime(2028, 3, 4), contract.Begin);
            Assert.Single(messages);
        }
    }
}
