using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixtario.Controls
{
    /// <summary>
    /// Редактор изображения элемента: показывает фото в своих габаритах,
    /// по двойному щелчку загружает его из файла
    /// </summary>
    public class FotoEditor : UserControl
    {
        private Image foto;
        private string fileName = "";

        public FotoEditor()
        {
            DoubleBuffered = true;
            MouseDoubleClick += new MouseEventHandler(FotoEditor_MouseDoubleClick);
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
            if (foto != null)
                e.Graphics.DrawImage(foto, ClientRectangle);
        }

        void FotoEditor_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Изображения (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                fileName = ofd.FileName;
                Foto = new Bitmap(new Bitmap(fileName), ClientSize);
            }
        }
    }
}
