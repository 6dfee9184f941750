// Stand-in for the DevExpress WinForms editors (XtraEditors) that ElvoLix uses. DevExpress cannot
// be had on these machines; this is not DevExpress, only the members ElvoLix calls, built on
// System.Windows.Forms controls. Look-only settings (styles, borders, prompts) hold their value.
namespace DevExpress.XtraEditors
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraEditors.Controls;

    public class XtraForm : Form
    {
        public XtraForm()
        {
            this.IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
    }

    public class FormIconOptions
    {
        private readonly Form form;

        public FormIconOptions(Form form) => this.form = form;

        public Icon Icon { get => this.form.Icon; set => this.form.Icon = value; }
    }

    /// <summary>A modal message with an OK button: the only buttons ElvoLix asks for.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// The buttons argument is ignored and only OK is ever shown, unlike XtraMessageBox, which
        /// shows the buttons asked for.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            using (var form = new XtraForm { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false,
                StartPosition = FormStartPosition.CenterScreen, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(12) })
            {
                var label = new Label { Text = text, AutoSize = true, MaximumSize = new Size(480, 0), Location = new Point(12, 12) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                form.Controls.Add(label);
                form.Controls.Add(ok);
                ok.Location = new Point(12, label.Bottom + 16);
                form.AcceptButton = ok;
                return form.ShowDialog();
            }
        }
    }

    public class SimpleButton : Button
    {
    }

    public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

    /// <summary>A label that sizes itself to its text and takes its font and colour from Appearance.</summary>
    public class LabelControl : Label
    {
        public LabelControl()
        {
            this.AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public LabelAutoSizeMode AutoSizeMode { get; set; }

        public override Color ForeColor
        {
            get => this.Appearance.Options.UseForeColor ? this.Appearance.ForeColor : base.ForeColor;
            set => base.ForeColor = value;
        }

        public override Font Font
        {
            get => this.Appearance.Options.UseFont ? this.Appearance.Font : base.Font;
            set => base.Font = value;
        }
    }

    /// <summary>Settings of an editor; those that change what it does are passed on to it.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        private readonly Control owner;

        public RepositoryItem(Control owner)
        {
            this.owner = owner;
            this.Items = new CheckedListBoxItemCollection(owner);
        }

        public string NullValuePrompt { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
        public PictureSizeMode SizeMode { get; set; }
        public bool AllowMultiSelect { get; set; }
        public bool SelectAllItemVisible { get; set; }
        public CheckBoxOptions CheckBoxOptions { get; } = new CheckBoxOptions();
        public LookAndFeel LookAndFeel { get; } = new LookAndFeel();
        public System.Collections.Generic.List<EditorButton> Buttons { get; } = new System.Collections.Generic.List<EditorButton>();
        public CheckedListBoxItemCollection Items { get; }

        public string Caption { get => this.owner.Text; set => this.owner.Text = value; }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
    }

    public class LookAndFeel
    {
        public bool UseWindowsXPTheme { get; set; }
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            this.Properties = new RepositoryItem(this);
        }

        public RepositoryItem Properties { get; }

        public object EditValue { get => this.Text; set => this.Text = value?.ToString(); }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.EditValueChanged?.Invoke(this, e);
        }
    }

    /// <summary>A text box with a button at its right end; the button raises ButtonClick.</summary>
    public class ButtonEdit : UserControl
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Fill };

        public ButtonEdit()
        {
            this.Properties = new RepositoryItem(this);
            var button = new Button { Text = "...", Dock = DockStyle.Right, Width = 30 };
            button.Click += (s, e) => this.ButtonClick?.Invoke(this, e);
            this.Controls.Add(this.text);
            this.Controls.Add(button);
        }

        public RepositoryItem Properties { get; }

        public override string Text { get => this.text.Text; set => this.text.Text = value; }

        public event EventHandler ButtonClick;
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            this.Properties = new RepositoryItem(this);
        }

        public RepositoryItem Properties { get; }

        public object EditValue { get => this.Checked; set => this.Checked = Convert.ToBoolean(value); }
    }

    public class PictureEdit : PictureBox
    {
        public PictureEdit()
        {
            this.Properties = new RepositoryItem(this);
        }

        public RepositoryItem Properties { get; }

        public object EditValue { get => this.Image; set => this.Image = value as Image; }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            this.Properties = new RepositoryItem(this);
        }

        public RepositoryItem Properties { get; }

        public int Position { get => this.Value; set => this.Value = Math.Max(this.Minimum, Math.Min(this.Maximum, value)); }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        /// <summary>
        /// IncrementalSearch is kept but has no effect here, unlike DevExpress, where typing
        /// selects the matching item.
        /// </summary>
        public bool IncrementalSearch { get; set; }

        public void UnSelectAll() => this.ClearSelected();

        public void BeginInit() { }

        public void EndInit() { }
    }

    /// <summary>
    /// Shows the checked items' text; clicking it drops down a list of checkable items, and closing
    /// the list raises Closed.
    /// </summary>
    public class CheckedComboBoxEdit : Control
    {
        private ToolStripDropDown popup;

        public CheckedComboBoxEdit()
        {
            this.Properties = new RepositoryItem(this);
            this.BackColor = SystemColors.Window;
        }

        public RepositoryItem Properties { get; }

        /// <summary>
        /// EditValue is not tied to the checked items in this stub, unlike DevExpress, where it
        /// holds the checked values.
        /// </summary>
        public object EditValue { get; set; }

        public event ClosedEventHandler Closed;

        public void ShowPopup()
        {
            var list = new CheckedListBox { CheckOnClick = true, BorderStyle = System.Windows.Forms.BorderStyle.None, IntegralHeight = false };
            foreach (var item in this.Properties.Items)
                list.Items.Add(item, item.CheckState);
            list.ItemCheck += (s, e) =>
            {
                this.Properties.Items[e.Index].CheckState = e.NewValue;
                this.Invalidate();
            };
            this.popup = new ToolStripDropDown { Padding = Padding.Empty };
            var host = new ToolStripControlHost(list) { Padding = Padding.Empty, AutoSize = false, Font = this.Font };
            host.Size = new Size(this.Width, Math.Min(200, Math.Max(1, list.Items.Count) * list.ItemHeight + 4));
            this.popup.Items.Add(host);
            this.popup.Closed += (s, e) =>
            {
                this.popup = null;
                this.Closed?.Invoke(this, new ClosedEventArgs());
            };
            this.popup.Show(this, new Point(0, this.Height));
        }

        public void ClosePopup() => this.popup?.Close();

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.ShowPopup();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var text = string.Join(", ", this.Properties.Items.Where(i => i.CheckState == CheckState.Checked));
            var area = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, area);
            TextRenderer.DrawText(e.Graphics, text.Length > 0 ? text : this.Properties.NullValuePrompt, this.Font, new Rectangle(3, 0, this.Width - 20, this.Height),
                text.Length > 0 ? this.ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawComboButton(e.Graphics, new Rectangle(this.Width - 17, 1, 16, this.Height - 2), ButtonState.Flat);
        }
    }

    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);

    public class ShowDropDownControlEventArgs : EventArgs
    {
    }

    /// <summary>A button that raises ShowDropDownControl and then shows its DXPopupMenu as a context menu.</summary>
    public class DropDownButton : Button
    {
        public object DropDownControl { get; set; }

        public event ShowDropDownControlEventHandler ShowDropDownControl;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            this.ShowDropDownControl?.Invoke(this, new ShowDropDownControlEventArgs());
            if (!(this.DropDownControl is DXPopupMenu menu))
                return;
            this.ContextMenuStrip?.Dispose();
            this.ContextMenuStrip = new ContextMenuStrip();
            foreach (var item in menu.Items)
            {
                var menuItem = item;
                // Item images are not shown here, unlike DevExpress menus, which draw each
                // DXMenuItem's image.
                this.ContextMenuStrip.Items.Add(new ToolStripMenuItem(item.Caption, null, (s, a) => menuItem.Click?.Invoke(menuItem, a)) { Enabled = item.Enabled });
            }
            this.ContextMenuStrip.Show(this, new Point(0, this.Height));
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public enum ButtonPredefines { Ellipsis, Combo, Glyph }

    public enum BorderStyles { Default, NoBorder, Simple, Flat }

    public enum CameraMenuItemVisibility { Auto, Always, Never }

    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze }

    public enum CheckBoxStyle { Default, CheckBox, SvgToggle1 }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind = ButtonPredefines.Ellipsis)
        {
            this.Kind = kind;
        }

        public ButtonPredefines Kind { get; }
    }

    /// <summary>A checkable item: Value is what it stands for, shown by its description or else by Value.</summary>
    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, string description = null, CheckState checkState = CheckState.Unchecked, bool enabled = true)
        {
            this.Value = value;
            this.Description = description;
            this.CheckState = checkState;
            this.Enabled = enabled;
        }

        public object Value { get; }
        public string Description { get; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }

        public override string ToString() => this.Description ?? this.Value?.ToString() ?? "";
    }

    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        private readonly Control owner;

        public CheckedListBoxItemCollection(Control owner) => this.owner = owner;

        public int Add(object value, CheckState checkState, bool enabled)
        {
            this.Add(new CheckedListBoxItem(value, null, checkState, enabled));
            return this.Count - 1;
        }

        public void BeginUpdate() { }

        public void EndUpdate() => this.owner.Invalidate();
    }

    public delegate void ClosedEventHandler(object sender, ClosedEventArgs e);

    public class ClosedEventArgs : EventArgs
    {
    }
}
