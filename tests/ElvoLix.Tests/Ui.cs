// The wizard's tests share one display and the stand-ins' data, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ElvoLix.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.XtraEditors;
    using DevExpress.XtraWizard;
    using dnaFusion;
    using ICSharpCode.SharpZipLib.Zip;
    using Xunit;

    /// <summary>
    /// Runs WizardForms on one UI thread with a message loop, as Program.Main does, and drives each
    /// from a script that runs on that thread between messages.
    /// </summary>
    internal static class Ui
    {
        private static readonly SynchronizationContext UiThread = StartUiThread();

        /// <summary>Runs the wizard logged in to the SQL Server stand-in, as the -u and -p switches would.</summary>
        public static void Run(Func<WizardForm, Task> script, string password = "elvolix", bool admin = false)
        {
            Environment.SetEnvironmentVariable("ELVOLIXAdmin", admin ? "1" : null);
            dbHelper.userName = "elvolix";
            dbHelper.passWord = password;
            var done = new TaskCompletionSource<bool>();
            UiThread.Post(async _ =>
            {
                WizardForm form = null;
                try
                {
                    form = new WizardForm();
                    form.Show();
                    await script(form);
                    done.SetResult(true);
                }
                catch (Exception ex)
                {
                    done.SetException(ex);
                }

                if (form != null && !form.IsDisposed)
                    form.Close();
            }, null);
            if (!done.Task.Wait(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The wizard's script did not end.");
        }

        private static SynchronizationContext StartUiThread()
        {
            SynchronizationContext context = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                context = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(context);
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return context;
        }

        public static T Find<T>(this Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        public static async Task Until(Func<bool> condition, string what)
        {
            for (var i = 0; i < 300 && !condition(); i++)
                await Task.Delay(50);
            if (!condition())
                throw new TimeoutException("Waited in vain for " + what);
        }

        public static void Press(this Control form, string name) => form.Find<Button>(name).PerformClick();

        public static BaseWizardPage Page(this Control form) => form.Find<WizardControl>("wizExtract").SelectedPage;

        /// <summary>Waits for an open form with the given title, as a dialog on the path opens it.</summary>
        public static async Task<Form> Dialog(string title)
        {
            Form dialog = null;
            await Until(() => (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title)) != null, "the dialog " + title);
            return dialog;
        }

        /// <summary>Goes to the selection page and waits for the table list.</summary>
        public static async Task<ListBoxControl> ToSelection(this Control form)
        {
            form.Press("btnNext");
            var tables = form.Find<ListBoxControl>("lbxTables");
            var error = form.Find<LabelControl>("lblErrorMsg");
            await Until(() => tables.Items.Count > 0 || error.Text.Length > 0, "the table list");
            Assert.Equal("", error.Text);
            return tables;
        }

        public static void Select(this ListBoxControl tables, params string[] names)
        {
            foreach (var name in names)
                tables.SetSelected(tables.FindStringExact(name), true);
        }

        public static string[] Selected(this ListBoxControl tables) => tables.SelectedItems.Cast<ElvoLixTableInfo>().Select(t => t.TableName).ToArray();

        /// <summary>Opens Save As, picks the menu item and answers the name dialog it opens.</summary>
        public static async Task SaveAs(this Control form, string item, string name)
        {
            var saveAs = form.Find<DropDownButton>("btnSaveAs");
            saveAs.PerformClick();
            var menuItem = saveAs.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == item);
            saveAs.ContextMenuStrip.Close();
            form.BeginInvoke((Action)menuItem.PerformClick);
            var dialog = await Dialog("Save Table List");
            dialog.Find<TextEdit>("txtFriendlyName").Text = name;
            dialog.Press("btnOK");
        }

        /// <summary>Waits for the message box with the given title, returns its text and closes it.</summary>
        public static async Task<string> Message(string title)
        {
            var box = await Dialog(title);
            var text = box.Controls.OfType<Label>().Single().Text;
            box.Close();
            return text;
        }

        public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "elvolix-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>The scripts in the only zip of the folder, by file name.</summary>
        public static Dictionary<string, string> Scripts(string folder, string zipPattern = @"ELVOLIX\d{14}\.zip$")
        {
            var zip = Assert.Single(Directory.GetFiles(folder));
            Assert.Matches(zipPattern, zip);
            using (var file = new ZipFile(zip))
                return file.Cast<ZipEntry>().ToDictionary(e => e.Name, e => new StreamReader(file.GetInputStream(e)).ReadToEnd());
        }
    }
}