using System.Windows.Forms;
using Xunit;

namespace Cylanor.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void MainFormShowsAsProgramStartsIt()
        {
            Application.EnableVisualStyles();
            using (var form = new MainForm())
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                form.Close();
            }
        }
    }
}
