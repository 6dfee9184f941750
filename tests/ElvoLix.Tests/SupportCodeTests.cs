/*
 * Saves a two-table list to S3 under a new support code, clears the selection, and fetches the
 * list back by that code, expecting the same tables. A code that was never saved must bring up a
 * Fetch Error box instead. The test needs admin mode because Save As is offered only there.
 */
namespace ElvoLix.Tests
{
    using System;
    using DevExpress.XtraEditors;
    using Xunit;

    public class SupportCodeTests
    {
        [Fact]
        public void ATableListSavedToS3ForASupportCodeIsFetchedBack()
        {
            // A GUID-based code keeps this run's saved list apart from others.
            var code = "code-" + Guid.NewGuid().ToString("N");
            Ui.Run(async form =>
            {
                var tables = await form.ToSelection();
                var supportCode = form.Find<TextEdit>("txtOOSupportCode");
                supportCode.Text = code;
                tables.Select("AllTypes", "audits");
                await form.SaveAs("Save to S3", "support list");
                Assert.Equal("File successfully saved to S3", await Ui.Message("S3 Upload"));

                tables.UnSelectAll();
                form.Press("btnFetchSupportCode");
                // Fetching replaces the empty selection with the saved list's two tables.
                await Ui.Until(() => tables.SelectedItems.Count == 2, "the fetched tables");
                Assert.Equal(new[] { "AllTypes", "audits" }, tables.Selected());

                supportCode.Text = code + "-unknown";
                form.Press("btnFetchSupportCode");
                Assert.StartsWith("Unable to fetch support code.", await Ui.Message("Fetch Error"));
            }, admin: true);
        }
    }
}
