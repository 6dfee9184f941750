// Stand-in for the DevExpress WinForms wizard (XtraWizard) that ElvoLix uses. DevExpress cannot be
// had on these machines; this is not DevExpress, only the members ElvoLix calls, built on
// System.Windows.Forms: pages shown one at a time, with Back, Next, Finish and Cancel buttons that
// follow the selected page's AllowBack, AllowNext and AllowFinish as they change.
namespace DevExpress.XtraWizard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;

    public enum Direction { Forward, Backward }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage page, Direction direction)
        {
            this.Page = page;
            this.Direction = direction;
        }

        public BaseWizardPage Page { get; }
        public Direction Direction { get; }
    }

    public class BaseWizardPage : Panel
    {
        private bool allowBack = true;
        private bool allowNext = true;
        private bool allowFinish = true;

        public bool AllowBack { get => this.allowBack; set { this.allowBack = value; this.OnAllowChanged(); } }
        public bool AllowNext { get => this.allowNext; set { this.allowNext = value; this.OnAllowChanged(); } }
        public bool AllowFinish { get => this.allowFinish; set { this.allowFinish = value; this.OnAllowChanged(); } }

        /// <summary>Raised each time the page is about to be shown.</summary>
        public event EventHandler PageInit;

        internal void RaisePageInit() => this.PageInit?.Invoke(this, EventArgs.Empty);

        private void OnAllowChanged() => (this.Parent as WizardControl)?.UpdateButtons();
    }

    public class WizardPage : BaseWizardPage
    {
        public string DescriptionText { get; set; }
    }

    public class WelcomeWizardPage : BaseWizardPage
    {
        public string IntroductionText { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold))
                TextRenderer.DrawText(e.Graphics, this.Text, font, new Point(4, 6), this.ForeColor);
            TextRenderer.DrawText(e.Graphics, this.IntroductionText, this.Font, new Rectangle(4, this.Height - 40, this.Width - 8, 40), this.ForeColor, TextFormatFlags.WordBreak);
        }
    }

    public class WizardAppearance
    {
        public AppearanceObject AeroWizardTitle { get; } = new AppearanceObject();
    }

    public class WizardControl : Control, ISupportInitialize
    {
        private const int ButtonBarHeight = 44;
        private const int HeaderHeight = 64;
        private readonly Button back = new Button { Name = "btnBack", Text = "< Back" };
        private readonly Button next = new Button { Name = "btnNext", Text = "Next >" };
        private readonly Button finish = new Button { Name = "btnFinish", Text = "Finish" };
        private readonly Button cancel = new Button { Name = "btnCancel", Text = "Cancel" };

        public WizardControl()
        {
            this.back.Click += (s, e) => this.Navigate(-1);
            this.next.Click += (s, e) => this.Navigate(1);
            this.finish.Click += (s, e) => this.FinishClick?.Invoke(this, new CancelEventArgs());
            this.cancel.Click += (s, e) => this.CancelClick?.Invoke(this, new CancelEventArgs());
            this.Controls.AddRange(new Control[] { this.back, this.next, this.finish, this.cancel });
        }

        public WizardAppearance Appearance { get; } = new WizardAppearance();

        /// <summary>Drawn beside the welcome page.</summary>
        public Image Image { get; set; }

        public List<BaseWizardPage> Pages { get; } = new List<BaseWizardPage>();

        /// <summary>
        /// Only EndInit and the Back and Next buttons change the selected page in this stub, unlike
        /// XtraWizard, where code can also set SelectedPage directly.
        /// </summary>
        public BaseWizardPage SelectedPage { get; private set; }

        public event WizardPageChangedEventHandler SelectedPageChanged;

        public event CancelEventHandler CancelClick;

        public event CancelEventHandler FinishClick;

        public void BeginInit() { }

        public void EndInit()
        {
            this.SelectedPage = this.Pages.Count > 0 ? this.Pages[0] : null;
            this.LayoutPages();
        }

        internal void UpdateButtons()
        {
            var index = this.Pages.IndexOf(this.SelectedPage);
            this.back.Enabled = index > 0 && this.SelectedPage.AllowBack;
            this.next.Visible = index < this.Pages.Count - 1;
            this.next.Enabled = this.SelectedPage != null && this.SelectedPage.AllowNext;
            this.finish.Visible = index == this.Pages.Count - 1;
            this.finish.Enabled = this.SelectedPage != null && this.SelectedPage.AllowFinish;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            this.LayoutPages();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bottom = this.Height - ButtonBarHeight;
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, bottom, this.Width, bottom);
            if (this.SelectedPage is WelcomeWizardPage)
            {
                if (this.Image != null)
                    e.Graphics.DrawImage(this.Image, new Rectangle(0, 0, this.SelectedPage.Left, bottom));
            }
            else if (this.SelectedPage != null)
            {
                using (var font = new Font(this.Font, FontStyle.Bold))
                    TextRenderer.DrawText(e.Graphics, this.SelectedPage.Text, font, new Point(16, 12), this.ForeColor);
                TextRenderer.DrawText(e.Graphics, (this.SelectedPage as WizardPage)?.DescriptionText, this.Font, new Point(28, 34), this.ForeColor);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, HeaderHeight - 1, this.Width, HeaderHeight - 1);
            }
        }

        /// <summary>
        /// Moving a page here raises only PageInit and SelectedPageChanged. XtraWizard also raises
        /// NextClick or PrevClick, and SelectedPageChanging, which can cancel the move; this stub
        /// has no way to stop it.
        /// </summary>
        private void Navigate(int step)
        {
            var index = this.Pages.IndexOf(this.SelectedPage) + step;
            if (index < 0 || index >= this.Pages.Count)
                return;
            this.SelectedPage = this.Pages[index];
            this.LayoutPages();
            this.SelectedPage.RaisePageInit();
            this.SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(this.SelectedPage, step > 0 ? Direction.Forward : Direction.Backward));
            this.UpdateButtons();
        }

        private void LayoutPages()
        {
            var bottom = this.Height - ButtonBarHeight;
            foreach (var page in this.Pages)
            {
                page.Visible = page == this.SelectedPage;
                if (page is WelcomeWizardPage)
                    page.Bounds = new Rectangle(this.Width - page.Width, 0, page.Width, bottom);
                else
                    page.Bounds = new Rectangle(0, HeaderHeight, this.Width, bottom - HeaderHeight);
            }

            var y = bottom + (ButtonBarHeight - this.cancel.Height) / 2;
            this.cancel.Location = new Point(this.Width - 12 - this.cancel.Width, y);
            this.next.Location = this.finish.Location = new Point(this.cancel.Left - 12 - this.next.Width, y);
            this.back.Location = new Point(this.next.Left - 6 - this.back.Width, y);
            this.UpdateButtons();
            this.Invalidate();
        }
    }
}
