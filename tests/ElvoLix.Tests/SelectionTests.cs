/*
 * Tests cover the wizard's table-selection page: the listing and its default filters, a failed
 * login, picking tables by hand, presets, and admin-only saving. Each test gets there through
 * Ui.ToSelection and then inspects controls by name. The preset and save tests write JSON files
 * into the app's base directory, which the wizard reads its lists from. They delete those files in
 * finally so that other tests see no extra presets.
 */
namespace ElvoLix.Tests
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using Newtonsoft.Json;
    using Xunit;

    public class SelectionTests
    {
        [Fact]
        public void ListsTablesSortedWithRecentRowsFilterOnEventTables()
        {
            Ui.Run(async form =>
            {
                // The items are ElvoLixTableInfo objects sorted without regard to case, so alarms
                // comes before AllTypes even though an ordinal sort would put AllTypes first.
                var tables = (await form.ToSelection()).Items.Cast<ElvoLixTableInfo>().ToArray();
                Assert.Equal(new[] { "alarms", "AllTypes", "audits", "transactions" }, tables.Select(t => t.TableName));
                // Tables with an event date column get a seven-day filter on that column, while
                // AllTypes gets an empty clause.
                Assert.Equal(new[] { "WHERE DBDateTime > DATEADD(day,-7,GETDATE())", "", "WHERE AuditDateTime > DATEADD(day,-7,GETDATE())",
                    "WHERE EventDateTime > DATEADD(day,-7,GETDATE())" }, tables.Select(t => t.WhereClause));
            });
        }

        [Fact]
        public void WrongPasswordShowsTheLoginErrorInTheRedLabel()
        {
            Ui.Run(async form =>
            {
                // The password passed below makes the login fail when Next is pressed.
                form.Press("btnNext");
                var error = form.Find<LabelControl>("lblErrorMsg");
                await Ui.Until(() => error.Text.Length > 0, "the error");
                Assert.Contains("Login failed for user 'elvolix'.", error.Text);
                Assert.Equal(Color.Red, error.ForeColor);
                // After a failed login the table list stays empty.
                Assert.Empty(form.Find<ListBoxControl>("lbxTables").Items);
            }, password: "wrong");
        }

        [Fact]
        public void PickingByHandCountsTablesAndPagingKeepsTheSelection()
        {
            Ui.Run(async form =>
            {
                var tables = await form.ToSelection();
                var next = form.Find<Button>("btnNext");
                Assert.False(next.Enabled);
                // Without the admin variable, Save As and Advanced are hidden.
                Assert.False(form.Find<DropDownButton>("btnSaveAs").Visible || form.Find<SimpleButton>("btnAdvanced").Visible);

                tables.Select("alarms", "audits");
                // The count label follows each selection change.
                Assert.Equal("Selected Tables: 2", form.Find<LabelControl>("lblSelectedCount").Text);
                Assert.True(next.Enabled);

                // Going back to the welcome page and forward again keeps the tables already
                // selected.
                form.Press("btnBack");
                Assert.Equal("wizWelcomePage", form.Page().Name);
                form.Press("btnNext");
                Assert.Equal(new[] { "alarms", "audits" }, tables.Selected());
                Assert.True(next.Enabled);

                tables.UnSelectAll();
                Assert.Equal("Selected Tables: 0", form.Find<LabelControl>("lblSelectedCount").Text);
                Assert.False(next.Enabled);
            });
        }

        [Fact]
        public void PresetsAreOfferedDefaultIsAppliedAndCheckedPresetsSelectTheirTables()
        {
            var folder = AppDomain.CurrentDomain.BaseDirectory;
            // Four presets: two named, one with no name, and a null that serializes as null; each
            // is written to preset{i}.json.
            var presets = new[]
            {
                new ElvoLixFileList { ListName = "Default Tables", TableNames = { new ElvoLixTableInfo { TableName = "alarms" } } },
                new ElvoLixFileList { ListName = "Door events", TableNames = { new ElvoLixTableInfo { TableName = "audits", WhereClause = "WHERE AuditID = 1" } } },
                new ElvoLixFileList { TableNames = { new ElvoLixTableInfo { TableName = "transactions" } } },
                null,
            };
            for (var i = 0; i < presets.Length; i++)
                File.WriteAllText(Path.Combine(folder, $"preset{i}.json"), JsonConvert.SerializeObject(presets[i]));
            try
            {
                Ui.Run(async form =>
                {
                    var tables = await form.ToSelection();
                    var items = form.Find<CheckedComboBoxEdit>("chkComboPredefinedList").Properties.Items;
                    // The unnamed and null presets both show as empty strings. The list named
                    // Default Tables is applied on arrival, selecting alarms and enabling Next.
                    Assert.Equal(new[] { "", "", "Default Tables", "Door events" }, items.Select(i => i.ToString()).OrderBy(n => n));
                    Assert.Equal(new[] { "alarms" }, tables.Selected());
                    Assert.True(form.Find<Button>("btnNext").Enabled);

                    var combo = form.Find<CheckedComboBoxEdit>("chkComboPredefinedList");
                    // The check states are changed while the popup is open, and closing it
                    // replaces the selection with the checked preset's tables, so alarms drops
                    // out.
                    combo.ShowPopup();
                    items.Single(i => i.ToString() == "Default Tables").CheckState = CheckState.Unchecked;
                    items.Single(i => i.ToString() == "Door events").CheckState = CheckState.Checked;
                    combo.ClosePopup();
                    await Ui.Until(() => tables.Selected().SequenceEqual(new[] { "audits" }), "the preset's tables");
                    // The preset's own WhereClause replaces the table's default filter.
                    Assert.Equal("WHERE AuditID = 1", ((ElvoLixTableInfo)tables.SelectedItem).WhereClause);
                });
            }
            finally
            {
                for (var i = 0; i < presets.Length; i++)
                    File.Delete(Path.Combine(folder, $"preset{i}.json"));
            }
        }

        [Fact]
        public void AdminModeSavesAPredefinedListAndRefusesAnExistingName()
        {
            // A GUID-based name keeps the save clear of files left by earlier runs.
            var name = "saved-" + Guid.NewGuid().ToString("N");
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".json");
            try
            {
                Ui.Run(async form =>
                {
                    var tables = await form.ToSelection();
                    var saveAs = form.Find<DropDownButton>("btnSaveAs");
                    var advanced = form.Find<SimpleButton>("btnAdvanced");
                    // In admin mode both buttons are shown but disabled until tables are selected.
                    Assert.True(saveAs.Visible && advanced.Visible);
                    Assert.False(saveAs.Enabled || advanced.Enabled);

                    tables.Select("AllTypes");
                    Assert.True(saveAs.Enabled);
                    // One selected table enables Save As, while Advanced stays disabled until a
                    // second table is picked.
                    Assert.False(advanced.Enabled);
                    tables.Select("transactions");
                    Assert.True(advanced.Enabled);

                    saveAs.PerformClick();
                    Assert.False(saveAs.ContextMenuStrip.Items[0].Enabled);
                    await form.SaveAs("Save as predefined item", name);
                    // Saving writes the list to <name>.json in the base directory.
                    await Ui.Until(() => File.Exists(file), "the saved list");
                    var saved = JsonConvert.DeserializeObject<ElvoLixFileList>(File.ReadAllText(file));
                    Assert.Equal(name, saved.ListName);
                    Assert.Equal(new[] { "AllTypes", "transactions" }, saved.TableNames.Select(t => t.TableName));
                    // A table picked by hand is saved with its default seven-day filter.
                    Assert.Equal("WHERE EventDateTime > DATEADD(day,-7,GETDATE())", saved.TableNames[1].WhereClause);

                    // Saving again under the same name is refused with a Save Error box.
                    await form.SaveAs("Save as predefined item", name);
                    Assert.StartsWith("File already exists", await Ui.Message("Save Error"));
                }, admin: true);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
