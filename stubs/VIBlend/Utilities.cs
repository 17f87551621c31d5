// Stand-in for VIBlend.Utilities (the VIBlend themes and fill styles): the themes are names only,
// a fill style is a colour.
using System.Drawing;

namespace VIBlend.Utilities
{
    public enum VIBLEND_THEME
    {
        OFFICEBLUE, OFFICESILVER, OFFICEBLACK, OFFICE, WINDOWS, AUREOLA, SPARKLE_BLUE, WHIDBEY, RED, FINANCE, BLUEBLEND, VISTABLUE,
        OFFICE2010_SILVER, WINDOWS8
    }

    public abstract class FillStyle
    {
        public abstract Color Color { get; }
    }

    public class FillStyleSolid : FillStyle
    {
        private readonly Color color;

        public FillStyleSolid(Color color)
        {
            this.color = color;
        }

        public override Color Color
        {
            get { return color; }
        }
    }
}

namespace VIBlend.WinForms.Utilities
{
    /// <summary>Stand-in: drawing shared by the list controls (items with images, disabled items).</summary>
    internal static class ItemPainter
    {
        public static void Draw(System.Windows.Forms.DrawItemEventArgs e, object item, System.Windows.Forms.ImageList images, System.Drawing.Font font)
        {
            e.DrawBackground();
            if (e.Index < 0) return;
            VIBlend.WinForms.Controls.ListItem li = item as VIBlend.WinForms.Controls.ListItem;
            int x = e.Bounds.X + 2;
            int imageIndex = li != null ? li.ImageIndex : -1;
            if (imageIndex < 0) imageIndex = e.Index;
            if (images != null && imageIndex >= 0 && imageIndex < images.Images.Count)
            {
                Image img = images.Images[imageIndex];
                e.Graphics.DrawImage(img, x, e.Bounds.Y + (e.Bounds.Height - img.Height) / 2, img.Width, img.Height);
                x += img.Width + 2;
            }
            string text = item == null ? "" : item.ToString();
            Color color = li != null && !li.Enabled ? SystemColors.GrayText
                : ((e.State & System.Windows.Forms.DrawItemState.Selected) != 0 ? SystemColors.HighlightText : e.ForeColor);
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, text, font, new Rectangle(x, e.Bounds.Y, e.Bounds.Right - x, e.Bounds.Height), color,
                System.Windows.Forms.TextFormatFlags.VerticalCenter | System.Windows.Forms.TextFormatFlags.Left);
        }
    }
}

namespace VIBlend.Utilities
{
    /// <summary>How a grid cell is filled, normally and when selected.</summary>
    public class GridCellStyle
    {
        public FillStyle FillStyle { get; set; }
        public FillStyle FillStyleSelected { get; set; }
        public Color TextColor { get; set; }
        public Color TextColorSelected { get; set; }
    }

    /// <summary>The default look of the grid for a theme: a new style each time.</summary>
    public class GridTheme
    {
        private readonly GridCellStyle gridCellStyle;

        private GridTheme(GridCellStyle style)
        {
            gridCellStyle = style;
        }

        public GridCellStyle GridCellStyle
        {
            get { return gridCellStyle; }
        }

        /// <summary>
        /// The theme argument is ignored here: every theme gives a white fill, a light blue
        /// selected fill and Color.Empty text colours, whereas VIBlend returns a default style that
        /// differs by theme.
        /// </summary>
        public static GridTheme GetDefaultTheme(VIBLEND_THEME theme)
        {
            GridCellStyle style = new GridCellStyle();
            style.FillStyle = new FillStyleSolid(Color.White);
            style.FillStyleSelected = new FillStyleSolid(Color.FromArgb(190, 215, 245));
            return new GridTheme(style);
        }
    }
}
