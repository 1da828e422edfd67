using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TestSupport;
using Xunit;

namespace Utilities.Database.Tests
{
    [Collection("MariaDB")]
    public class ReusableConnectionTests
    {
        // the fixture points the settings at the test database
        public ReusableConnectionTests(MariaDb db) { }

        /// <summary>Runs the message loop (the idle timer's) until the connection leaves until's state or the time is up.</summary>
        private static void Pump(IDbConnection con, ConnectionState until, int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (con.State == until && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(50); }
        }

        [UiFact]
        public void ReusableConnection_StaysOpenWhileInUseOrJustClosedAndClosesWhenIdle()
        {
            using var reusable = new ReusableConnection(DatabaseFactory.Connect(MariaDb.Db, false));
            IDbConnection con = reusable.Open();
            reusable.Close();
            Assert.Same(con, reusable.Open());
            Pump(con, ConnectionState.Open, 6000);
            Assert.Equal(ConnectionState.Open, con.State);

            reusable.Close();
            Assert.Equal(ConnectionState.Open, con.State);
            Pump(con, ConnectionState.Open, 10000);
            Assert.Equal(ConnectionState.Closed, con.State);
            Assert.Equal(ConnectionState.Open, reusable.Open().State);
        }
    }

    public class AbalDbUtilsTests
    {
        [Fact]
        public void AbalRecord_FieldsReadBackAsWrittenAndTheBcdBytesAreSignPointAndDigits()
        {
            // name (6 bytes), count (short), flag (sbyte), amount (BCD, 3 bytes, 2 decimals), balance (BCD, 3 bytes, 2 decimals)
            var record = new byte[15];
            AbalDbUtils.SetAbalString(record, 0, 6, "Öztürk");
            AbalDbUtils.SetAbalShort(record, 6, -300);
            AbalDbUtils.SetAbalByte(record, 8, -1);
            AbalDbUtils.SetAbalBCD(record, 9, 3, 2, 12.5m);
            AbalDbUtils.SetAbalBCD(record, 12, 3, 2, -12.5m);

            Assert.Equal("Öztürk", AbalDbUtils.GetAbalString(record, 0, 6));
            Assert.Equal(-300, AbalDbUtils.GetAbalShort(record, 6));
            Assert.Equal(-1, AbalDbUtils.GetAbalByte(record, 8));
            Assert.Equal(12.5m, AbalDbUtils.GetAbalBCD(record, 9, 3));
            Assert.Equal(-12.5m, AbalDbUtils.GetAbalBCD(record, 12, 3));
            // sign C, digits 1 2, point A, 5 0; a negative value with decimals is complemented to nine (sign 4)
            Assert.Equal(new byte[] { 0xC1, 0x2A, 0x50, 0x4E, 0xD5, 0xAF }, record.Skip(9));
            // an integer negative keeps its digits under sign B; a blank field holds no number
            Assert.Equal(new byte[] { 0xB1, 0x23 }, AbalDbUtils.CreateAbalBCD(-123m, 2, 0, false));
            Assert.Null(AbalDbUtils.GetAbalBCD(new byte[] { 0x20, 0x20 }, 0, 2));
        }
    }
}
