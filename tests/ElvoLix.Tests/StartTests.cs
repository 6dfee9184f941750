/*
 * Checks that the wizard opens on its welcome page with a title built from its assembly's file
 * version. Next must lead to the selection page with the server and database fields filled in, and
 * Cancel must close and dispose the form.
 */
namespace ElvoLix.Tests
{
    using System.Diagnostics;
    using DevExpress.XtraEditors;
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

                await form.ToSelection();
                Assert.Equal("wizSelectionPage", form.Page().Name);
                // The server and database boxes show the connection the login used.
                Assert.Equal("127.0.0.1,14330", form.Find<TextEdit>("txtSQLInstance").Text);
                Assert.Equal("DNAFusion", form.Find<TextEdit>("txtDatabaseName").Text);
            });
        }

        [Fact]
        public void CancelClosesTheWizard()
        {
            Ui.Run(async form =>
            {
                await form.ToSelection();
                form.Press("btnCancel");
                await Ui.Until(() => form.IsDisposed, "the wizard to close");
            });
        }
    }
}
