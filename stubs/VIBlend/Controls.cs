// Stand-in for VIBlend's simple WinForms controls (VIBlend.WinForms.Controls): each one is the
// System.Windows.Forms control that does the same work; VIBlend's styling properties are kept as plain
// properties and change nothing.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VIBlend.Utilities;

namespace VIBlend.WinForms.Controls
{
    /// <summary>
    /// Where a VIBlend name differs from a base member only in wording, the property forwards to
    /// that member: Ellipsis to AutoEllipsis, TextAlignment to TextAlign, UseMnemonics to
    /// UseMnemonic, Readonly to ReadOnly and TooltipText to ToolTipText. vTabControl.TabAlignment
    /// casts between vTabPageAlignment and TabAlignment, which list their members in the same
    /// order. Settings with no base counterpart, such as DisplayStyle, BorderRadius, TabsShape or
    /// the drop-down sizes of vControlBox, are only stored, so the drawing and sizing that VIBlend
    /// ties to them do not happen.
    /// </summary>
    public enum LabelItemStyle
    {
        TextOnly, ImageOnly, ImageAndText
    }

    public enum vTabPageAlignment
    {
        Top, Bottom, Left, Right
    }

    public enum TabsShape
    {
        Shape3D, Chrome, Rounded
    }

    public class vButton : Button
    {
        public bool AllowAnimations { get; set; }
        public Point ImageAbsolutePosition { get; set; }
        public byte RoundedCornersMask { get; set; }
        public bool StretchImage { get; set; }
        public bool UseAbsoluteImagePositioning { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    public class vLabel : Label
    {
        public LabelItemStyle DisplayStyle { get; set; }
        public ContentAlignment ImageAlignment { get; set; }
        public bool Multiline { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        public bool Ellipsis
        {
            get { return AutoEllipsis; }
            set { AutoEllipsis = value; }
        }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        public bool UseMnemonics
        {
            get { return UseMnemonic; }
            set { UseMnemonic = value; }
        }
    }

    public class vTextBox : TextBox
    {
        public Size BoundsOffset { get; set; }
        public Color ControlBorderColor { get; set; }
        public string DefaultText { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    /// <summary>A rich text box; TextBox is the box itself.</summary>
    public class vRichTextBox : RichTextBox
    {
        public bool AllowAnimations { get; set; }
        public bool AllowFocused { get; set; }
        public bool AllowHighlight { get; set; }
        public Color ControlBorderColor { get; set; }
        public int GleamWidth { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RichTextBox TextBox
        {
            get { return this; }
        }

        public bool Readonly
        {
            get { return ReadOnly; }
            set { ReadOnly = value; }
        }
    }

    public class vGroupBox : GroupBox
    {
        public bool UseThemeBorderColor { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    /// <summary>A panel whose child controls live in its Content panel.</summary>
    public class vPanel : Panel
    {
        private readonly Panel content = new Panel();

        public vPanel()
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Content
        {
            get { return content; }
        }

        public bool AllowAnimations { get; set; }
        public int BorderRadius { get; set; }
        public Color CustomScrollersIntersectionColor { get; set; }
        public float Opacity { get; set; }
        public Color PanelBorderColor { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    public class vProgressBar : ProgressBar
    {
        public vProgressBar() { SetStyle(ControlStyles.SupportsTransparentBackColor, true); }
        public byte RoundedCornersMask { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    public class vTabPage : TabPage
    {
        public Font SelectedTextFont { get; set; }
        public Font TextFont { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        public string TooltipText
        {
            get { return ToolTipText; }
            set { ToolTipText = value; }
        }
    }

    /// <summary>A tab control; a page added both to Controls and to TabPages stands once.</summary>
    public class vTabControl : TabControl
    {
        private readonly vTabPageCollection pages;

        public vTabControl()
        {
            pages = new vTabPageCollection(this);
        }

        public new vTabPageCollection TabPages
        {
            get { return pages; }
        }

        /// <summary>The height of the tab strip.</summary>
        [Browsable(false)]
        public int TitleHeight
        {
            get
            {
                int height = Math.Max(TabCount > 0 && IsHandleCreated ? GetTabRect(0).Bottom : 0, ItemSize.Height);
                return height > 0 ? height : Font.Height + 8;
            }
        }

        public vTabPageAlignment TabAlignment
        {
            get { return (vTabPageAlignment)Alignment; }
            set { Alignment = (TabAlignment)value; }
        }

        public new Padding Padding { get; set; }
        public bool AllowAnimations { get; set; }
        public Color TabsAreaBackColor { get; set; }
        public TabsShape TabsShape { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        public class vTabPageCollection
        {
            private readonly vTabControl owner;

            internal vTabPageCollection(vTabControl owner)
            {
                this.owner = owner;
            }

            public void Add(TabPage page)
            {
                if (!owner.GetTabPages().Contains(page)) owner.GetTabPages().Add(page);
            }
        }

        private TabPageCollection GetTabPages()
        {
            return base.TabPages;
        }
    }

    public class vToolStripProfessionalRenderer : ToolStripProfessionalRenderer
    {
        public VIBLEND_THEME VIBlendTheme { get; set; }
    }

    /// <summary>Gives its Renderer to the strips it renders.</summary>
    public class vStripsRenderer : Component
    {
        private ToolStripRenderer renderer;
        private ToolStrip menuStrip, statusStrip, toolStrip;

        public vStripsRenderer()
        {
        }

        public vStripsRenderer(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public VIBLEND_THEME VIBlendTheme { get; set; }

        public ToolStripRenderer Renderer
        {
            get { return renderer; }
            set
            {
                renderer = value;
                Apply(menuStrip);
                Apply(statusStrip);
                Apply(toolStrip);
            }
        }

        public MenuStrip RenderedMenuStrip
        {
            get { return (MenuStrip)menuStrip; }
            set { menuStrip = value; Apply(value); }
        }

        public StatusStrip RenderedStatusStrip
        {
            get { return (StatusStrip)statusStrip; }
            set { statusStrip = value; Apply(value); }
        }

        public ToolStrip RenderedToolStrip
        {
            get { return toolStrip; }
            set { toolStrip = value; Apply(value); }
        }

        private void Apply(ToolStrip strip)
        {
            if (strip != null && renderer != null) strip.Renderer = renderer;
        }
    }

    /// <summary>A node of a vTreeView with a value.</summary>
    public class vTreeNode : TreeNode
    {
        private bool selected;

        public vTreeNode()
        {
        }

        public object Value { get; set; }
        public bool UseThemeBackground { get; set; }
        public bool UseThemeTextColor { get; set; }
        public Color BackgroundBorder { get; set; }

        /// <summary>Selects the node in its tree.</summary>
        public bool Selected
        {
            get { return TreeView != null ? TreeView.SelectedNode == this : selected; }
            set
            {
                selected = value;
                if (TreeView == null) return;
                if (value) TreeView.SelectedNode = this;
                else if (TreeView.SelectedNode == this) TreeView.SelectedNode = null;
            }
        }
    }

    public class vTreeView : TreeView
    {
    }

    /// <summary>A box with a drop-down arrow whose drop-down shows ContentControl.</summary>
    public class vControlBox : Control
    {
        private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
        private ToolStripControlHost host;
        private Control content;

        public vControlBox()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            dropDown.AutoSize = false;
            dropDown.Padding = Padding.Empty;
            BackColor = SystemColors.Window;
        }

        public Control ContentControl
        {
            get { return content; }
            set
            {
                if (content == value) return;
                dropDown.Items.Clear();
                content = value;
                host = null;
                if (value == null) return;
                host = new ToolStripControlHost(value);
                host.AutoSize = false;
                host.Margin = Padding.Empty;
                host.Padding = Padding.Empty;
                dropDown.Items.Add(host);
                dropDown.Size = new Size(Width, value.Height);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ToolStripDropDown DropDown
        {
            get { return dropDown; }
        }

        public Color BackColorDropDown
        {
            get { return dropDown.BackColor; }
            set { dropDown.BackColor = value; }
        }

        public Color BorderColor { get; set; }
        public Size DropDownMaximumSize { get; set; }
        public Size DropDownMinimumSize { get; set; }
        public SizingDirection DropDownResizeDirection { get; set; }
        public bool UseThemeBackColor { get; set; }
        public bool UseThemeDropDownArrowColor { get; set; }
        public bool UseThemeFont { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }

        private void ShowDropDown()
        {
            if (host == null) return;
            Size size = dropDown.Size;
            if (size.Width < Width) size.Width = Width;
            if (size.Height < 10) size.Height = content.Height;
            dropDown.Size = size;
            host.Size = dropDown.DisplayRectangle.Size;
            dropDown.Show(this, new Point(0, Height));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                if (dropDown.Visible) dropDown.Close();
                else ShowDropDown();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle r = ClientRectangle;
            int button = Math.Min(r.Height, 18);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(3, 0, r.Width - button - 3, r.Height), ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawComboButton(e.Graphics, new Rectangle(r.Right - button, 0, button, r.Height), ButtonState.Flat);
            ControlPaint.DrawBorder(e.Graphics, r, BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor, ButtonBorderStyle.Solid);
        }
    }

    /// <summary>The licence key of the controls: kept as given.</summary>
    public static class Licensing
    {
        public static string LicenseContent { get; set; }
    }
}
