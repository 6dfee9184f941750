namespace ElvoLix.Tests
{
    using System.Diagnostics;
    using System.Threading.Tasks;
    using Xunit;

    public class StartTests
    {
        [Fact]
        public void OpensOnWelcomePageAndNextLeadsToSelection()
        {
            Ui.Run(async form =>
            {
                var version = FileVersionInfo.GetVersionInfo(typeof(WizardForm).Assembly.Location).FileVersion;
                Assert.Equal("EC Data Extraction Utility " + version, form.Text);
                Assert.Equal("wizWelcomePage", form.Page().Name);

                form.Press("btnNext");
                Assert.Equal("wizSelectionPage", form.Page().Name);
                Assert.Equal("127.0.0.1,14330", form.Find<DevExpress.XtraEditors.TextEdit>("txtSQLInstance").Text);
                await Task.Yield();
            });
        }
    }
}
