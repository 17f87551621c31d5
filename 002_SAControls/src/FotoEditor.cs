/*
 * Shows an image stretched over the whole control and lets the user choose a new one. A
 * double-click or the first menu item opens a file dialog. The other two menu items open FrmFE
 * with a source string. Setting Foto repaints the control, while FileName is only stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Редактор изображения элемента: показывает фото в своих габаритах,
    /// по двойному щелчку берёт его из файла, по меню - из файла, WEB-камеры или сканера (FrmFE)
    /// </summary>
    public class FotoEditor : UserControl
    {
        private Image foto;
        private string fileName = "";

        public FotoEditor()
        {
            // Double buffering prevents flicker when the stretched image is repainted.
            DoubleBuffered = true;
            MouseDoubleClick += new MouseEventHandler(FotoEditor_MouseDoubleClick);
            ContextMenuStrip = new ContextMenuStrip();
            // Reuses the double-click handler, which ignores its arguments, so passing null is
            // enough.
            ContextMenuStrip.Items.Add("Из файла...", null, delegate { FotoEditor_MouseDoubleClick(this, null); });
            ContextMenuStrip.Items.Add("Из WEB-камеры...", null, delegate { new FrmFE(this, "WEBCAM").ShowDialog(); });
            ContextMenuStrip.Items.Add("Со сканера...", null, delegate { new FrmFE(this, "TWAIN").ShowDialog(); });
        }

        /// <summary>
        /// изображение
        /// </summary>
        public Image Foto
        {
            get { return foto; }
            set
            {
                foto = value;
                // Invalidate schedules a repaint, so the new image, or an empty control for null,
                // appears at once.
                Invalidate();
            }
        }

        /// <summary>
        /// файл, из которого загружено изображение
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // DrawImage into ClientRectangle scales the picture to the control's size without
            // keeping its aspect ratio.
            if (foto != null)
                e.Graphics.DrawImage(foto, ClientRectangle);
        }

        void FotoEditor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Изображения (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The path is stored before FrmFE opens. This handler never sets Foto itself; it
                // hands the bitmap loaded from the file to FrmFE together with this control.
                fileName = ofd.FileName;
                new FrmFE(this, new Bitmap(fileName)).ShowDialog();
            }
        }
    }
}
