namespace ElvoLix.Tests
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using DevExpress.XtraWizard;

    /// <summary>
    /// Runs a WizardForm on its own UI thread, as Program.Main does, and drives it from a script that
    /// runs on that thread between messages.
    /// </summary>
    internal static class Ui
    {
        public static void Run(Func<WizardForm, Task> script)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                var form = new WizardForm();
                form.Shown += async (s, e) =>
                {
                    try
                    {
                        await script(form);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }

                    if (!form.IsDisposed)
                        form.Close();
                };
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("The wizard did not close.");
            if (failure != null)
                throw new AggregateException(failure);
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
    }
}
