// Stand-in for the DevExpress WinForms utility types (appearance, SVG images, popup menus,
// behaviors) that ElvoLix uses. DevExpress cannot be had on these machines; this is not DevExpress,
// only the members ElvoLix calls, built on System.Windows.Forms. Look-only settings hold their value.
namespace DevExpress.Utils
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.Utils.Svg;

    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Named SVG images, kept by their address; nothing here renders them.</summary>
    public class SvgImageCollection : Component, ISupportInitialize
    {
        private readonly List<SvgImage> images = new List<SvgImage>();

        public SvgImageCollection(IContainer container)
        {
            container.Add(this);
        }

        public void Add(string name, string uri) => this.images.Add(new SvgImage { Name = name, Uri = uri });

        public SvgImage GetImage(int index) => this.images[index];

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        public string Name { get; set; }
        public string Uri { get; set; }
    }
}

namespace DevExpress.Utils.Extensions
{
    using System;
    using System.Collections.Generic;

    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }
    }
}

namespace DevExpress.Utils.Menu
{
    using System;
    using System.Collections.Generic;
    using DevExpress.Utils.Svg;

    public enum MenuViewType { Menu, RibbonMiniToolbar, Toolbar }

    /// <summary>The items a DropDownButton shows as its menu.</summary>
    public class DXPopupMenu
    {
        public MenuViewType MenuViewType { get; set; }
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }

    public class DXMenuItem
    {
        public DXMenuItem(string caption, EventHandler click, SvgImage image)
        {
            this.Caption = caption;
            this.Click = click;
            this.Image = image;
        }

        public string Caption { get; }
        public EventHandler Click { get; }
        public SvgImage Image { get; }
        public bool Enabled { get; set; } = true;
    }
}

namespace DevExpress.Utils.CommonDialogs
{
    public enum FolderBrowserStyle { Default, Classic, Wide }
}

namespace DevExpress.Utils.Behaviors
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public abstract class Behavior
    {
        protected internal abstract void Attach(Control control);
    }

    /// <summary>Attaches behaviors to controls.</summary>
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager(IContainer container)
        {
            container.Add(this);
        }

        public void SetBehaviors(Control control, Behavior[] behaviors)
        {
            foreach (var behavior in behaviors)
                behavior.Attach(control);
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.Utils.Behaviors.Common
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils.CommonDialogs;
    using DevExpress.XtraEditors;

    public enum FileIconSize { Size16, Size32 }

    public enum CompletionMode { Immediate, Delayed }

    /// <summary>Lets the button of a ButtonEdit pick a folder, written into the editor's text.</summary>
    public class OpenFolderBehavior : Behavior
    {
        public static OpenFolderBehavior Create(Type sourceType, bool showButton, FileIconSize iconSize, Image folderImage, Image openFolderImage,
            CompletionMode completionMode, string rootFolder, FolderBrowserStyle style)
        {
            // Every argument is ignored, and the button always opens a folder dialog, unlike
            // DevExpress, which applies settings such as showButton and rootFolder.
            return new OpenFolderBehavior();
        }

        protected internal override void Attach(Control control)
        {
            var edit = (ButtonEdit)control;
            edit.ButtonClick += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = edit.Text })
                {
                    if (dialog.ShowDialog(edit.FindForm()) == DialogResult.OK)
                        edit.Text = dialog.SelectedPath;
                }
            };
        }
    }
}

namespace DevExpress.XtraEditors.Behaviors
{
    public class OpenFolderBehaviorSourceForButtonEdit
    {
    }
}
