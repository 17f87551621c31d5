// Stand-in for VIBlend's list controls (VIBlend.WinForms.Controls: ListItem, vComboBox, vListBox,
// vFontComboBox, vColorPicker), built on ComboBox, ListBox and ColorDialog of System.Windows.Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VIBlend.Utilities;
using VIBlend.WinForms.Utilities;

namespace VIBlend.WinForms.Controls
{
    public enum SizingDirection
    {
        None, Vertical, Horizontal, Both, BottomLeft
    }

    /// <summary>An item of a vComboBox or vListBox: a text with a value.</summary>
    public class ListItem
    {
        private string text = "";

        public ListItem()
        {
            Enabled = true;
            ImageIndex = -1;
        }

        public ListItem(string text) : this()
        {
            this.text = text;
        }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; }
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>The items of a list control, as ListItem.</summary>
    public class ListItemCollection : IEnumerable<ListItem>
    {
        private readonly IList list;

        internal ListItemCollection(IList list)
        {
            this.list = list;
        }

        public ListItem this[int index]
        {
            get { return list[index] as ListItem; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public void Add(ListItem item)
        {
            list.Add(item);
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator<ListItem> GetEnumerator()
        {
            foreach (object o in list) yield return o as ListItem;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A list box of ListItem (images from ImageList, disabled items greyed).</summary>
    public class vListBox : ListBox
    {
        private readonly ListItemCollection items;

        public vListBox()
        {
            items = new ListItemCollection(base.Items);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public new ListItemCollection Items
        {
            get { return items; }
        }

        public new ListItem SelectedItem
        {
            get { return base.SelectedItem as ListItem; }
            set { base.SelectedItem = value; }
        }

        public ImageList ImageList { get; set; }
        public byte RoundedCornersMaskListItem { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
        public VIBLEND_THEME VIBlendScrollBarsTheme { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            ItemPainter.Draw(e, e.Index >= 0 && e.Index < base.Items.Count ? base.Items[e.Index] : null, ImageList, Font);
            base.OnDrawItem(e);
        }
    }

    /// <summary>A combo box of ListItem; its drop-down list (ListBox) holds the images of the items.</summary>
    public class vComboBox : ComboBox
    {
        private readonly ListItemCollection items;
        private readonly vListBox listBox = new vListBox();

        public vComboBox()
        {
            items = new ListItemCollection(base.Items);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        public new ListItemCollection Items
        {
            get { return items; }
        }

        public new ListItem SelectedItem
        {
            get { return base.SelectedItem as ListItem; }
            set { base.SelectedItem = value; }
        }

        /// <summary>The drop-down list: its ImageList gives the images drawn beside the items.</summary>
        public vListBox ListBox
        {
            get { return listBox; }
        }

        /// <summary>true: the text can only be picked from the list.</summary>
        public bool DropDownList
        {
            get { return DropDownStyle == ComboBoxStyle.DropDownList; }
            set { DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public SizingDirection DropDownResizeDirection { get; set; }
        public Size DropDownMaximumSize { get; set; }
        public Size DropDownMinimumSize { get; set; }
        public byte RoundedCornersMaskListItem { get; set; }
        public bool UseThemeBackColor { get; set; }
        public bool UseThemeDropDownArrowColor { get; set; }
        public VIBLEND_THEME VIBlendTheme { get; set; }
        public VIBLEND_THEME VIBlendScrollBarsTheme { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            ItemPainter.Draw(e, e.Index >= 0 && e.Index < base.Items.Count ? base.Items[e.Index] : null, listBox.ImageList, Font);
            base.OnDrawItem(e);
        }
    }

    /// <summary>A combo box of the installed font families.</summary>
    public class vFontComboBox : ComboBox
    {
        public vFontComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (FontFamily family in FontFamily.Families)
                base.Items.Add(family.Name);
        }

        /// <summary>The picked family at the control's font size (null when none is picked).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font SelectedFont
        {
            get { return SelectedIndex < 0 ? null : new Font((string)base.SelectedItem, Font.Size); }
            set { if (value != null) SelectedIndex = base.Items.IndexOf(value.FontFamily.Name); }
        }

        public VIBLEND_THEME VIBlendTheme { get; set; }
        public VIBLEND_THEME VIBlendScrollBarsTheme { get; set; }
    }

    /// <summary>A colour swatch; a click opens the colour dialog and picks SelectedColor.</summary>
    public class vColorPicker : Button
    {
        private Color selectedColor = Color.Black;

        public event EventHandler SelectedColorChanged;

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                if (selectedColor == value) return;
                selectedColor = value;
                Invalidate();
                if (SelectedColorChanged != null) SelectedColorChanged(this, EventArgs.Empty);
            }
        }

        public VIBLEND_THEME VIBlendTheme { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = selectedColor;
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK) SelectedColor = dialog.Color;
            }
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            Rectangle r = new Rectangle(4, 4, Math.Max(1, Width - 9), Math.Max(1, Height - 9));
            using (SolidBrush brush = new SolidBrush(selectedColor))
                pevent.Graphics.FillRectangle(brush, r);
            pevent.Graphics.DrawRectangle(Pens.Gray, r);
        }
    }
}
