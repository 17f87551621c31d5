/*
 * Draws an icon as a 20 by 20 pixel square on a graph panel, hit-tests it, prints it and packs it
 * into a byte array for database storage. There are two kinds: a plain icon (Icon) and an
 * interactive one (IconAct). Only IconAct accepts a tooltip, an RTF description, instance ids and
 * a coverage area. The coverage area lives in the first slot of the inherited graphObjects list,
 * and AddCoverageArea, CoverageArea, IsCoverageArea, DrawCoverageArea, SetGrPan and GEToArray all
 * read or write that list. The status value picks colours from the C palette, and DrawEl rewrites
 * the second stored corner on every draw so the stored box stays 20 pixels wide.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ixtario.Controls
{
    [Serializable]
    public class IconEl : GraphEllement
    {
        #region Fields

        // Изображение
        protected Bitmap bmp;
        /// <summary>
        /// Used directly as an integer index into C in DrawEl, PrintEl and DrawCoverageArea, and
        /// into the alpha table in DrawCoverageArea.
        /// </summary>
        protected enumStatusOfElement status;
        protected string descrTextRTF;		// описание с использованием RTF-кодов
        protected string toolTipText;	// подсказка
        private bool showCoverageArea;
        private bool blink;
        /// <summary>
        /// Instance ids stay 0 for plain icons, because their setters store 0 instead of the
        /// assigned value.
        /// </summary>
        protected int idClass;
        protected int idClassExmpl;
        protected int idExmpl;
        /// <summary>
        /// The constructors fill only the first four entries.
        /// </summary>
        protected Color[] C = new Color[5];		// иcпользуется для определения цвета объекта в зависимости от его статуса
        /// <summary>
        /// Applied only to the on-screen border in DrawEl; PrintEl and DrawCoverageArea use their
        /// own alpha values.
        /// </summary>
        public Byte Alpha = 255;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a plain Icon with pen width 2, transparent colours, an empty description,
        /// instance id 0 and an empty child list. That list never receives a coverage area, because
        /// AddCoverageArea ignores plain icons.
        /// </summary>
        public IconEl(int idEl, Point[] koordEl,Bitmap bmp, int idclass, string tooltipText) : 
            base(idEl, koordEl, 2, Color.Transparent, Color.Transparent)
        {
            typeEl = enumTypeGrahpElement.Icon;
            this.bmp = bmp;
            idClass = idclass;
            toolTipText = tooltipText;
            descrTextRTF = "";		// описание с использованием RTF-кодов
            idExmpl = 0;
            status = enumStatusOfElement.None;
            C[0] = Color.Silver;
            C[1] = Color.PowderBlue;
            C[2] = Color.LawnGreen;
            C[3] = Color.Red;
            graphObjects = new List<GraphEllement>();
            showCoverageArea = false;
            blink = false;
        }

        /// <summary>
        /// Builds an interactive IconAct with an instance id, a tooltip and an RTF description.
        /// Only this kind accepts a coverage area and changes through the id, tooltip and
        /// description setters.
        /// </summary>
        public IconEl(int idEl, Point[] koordEl,Bitmap bmp, int idclass, int idexmpl, string tooltipText, string descrtextRTF) :
            base(idEl, koordEl, 2, Color.Transparent, Color.Transparent)
        {
            typeEl = enumTypeGrahpElement.IconAct;
            this.bmp = bmp;
            idClass = idclass;
            toolTipText = tooltipText;
            descrTextRTF = descrtextRTF;
            idExmpl = idexmpl;
            status = enumStatusOfElement.None;
            C[0] = Color.Silver;
            C[1] = Color.PowderBlue;
            C[2] = Color.LawnGreen;
            C[3] = Color.Red;
            graphObjects = new List<GraphEllement>();
            showCoverageArea = false;
            blink = false;
        }

        #endregion

        #region Properties

        public enumStatusOfElement Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public int IdClass
        {
            get { return idClass; }
        }

        public int IdClassExmpl
        {
            get 
            { 
                return idClassExmpl; 
            }
            // A plain Icon always stores 0. IconAct stores the value and flags both the element
            // and its panel as edited. Any other element type leaves the field unchanged.
            set 
            {
                if (typeEl == enumTypeGrahpElement.Icon)
                {
                    idClassExmpl = 0;
                }
                else if (typeEl == enumTypeGrahpElement.IconAct)
                {
                    idClassExmpl = value;
                    if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                    edited = true;
                }
            }
        }

        public int IdExmpl
        {
            get 
            { 
                return idExmpl; 
            }
            // Follows the same rule as IdClassExmpl: 0 for Icon, stored and flagged as edited for
            // IconAct.
            set 
            {
                if (typeEl == enumTypeGrahpElement.Icon)
                {
                    idExmpl = 0;
                }
                else if (typeEl == enumTypeGrahpElement.IconAct)
                {
                    idExmpl = value;
                    if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true;
                    edited = true;
                }
            }
        }

        public string ToolTipText
        {
            get { return toolTipText; }
            // The assignment is ignored unless the element is IconAct.
            set
            {
                if (typeEl == enumTypeGrahpElement.IconAct) toolTipText = value;
            }
        }

        public string DescrTextRTF
        {
            get { return descrTextRTF; }
            // Like ToolTipText, the value changes only for IconAct.
            set
            {
                if (typeEl == enumTypeGrahpElement.IconAct) descrTextRTF = value;
            }
        }

        /// <summary>
        /// Returns the first child only if it is a PoligonEl. An empty list, or a first child of
        /// another type, gives null.
        /// </summary>
        public PoligonEl CoverageArea
        {
            get
            {
                if (graphObjects.Count > 0)
                {
                    PoligonEl pel = graphObjects[0] as PoligonEl;
                    if (pel != null)
                    {
                        return pel;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Добавление области влияния
        /// </summary>
        /// <param name="p"></param>
        public void AddCoverageArea(PoligonEl p)
        {
            // Plain icons ignore the call. Any existing child is removed first so the new area
            // always sits alone at index 0. It is linked to this icon's panel and to this icon as
            // parent before being stored. p must not be null.
            if (typeEl == enumTypeGrahpElement.IconAct)
            {
                if (graphObjects.Count > 0) graphObjects.Clear();
                p.CurrentGraphPanel = CurrentGraphPanel;
                p.Parent = this;
                graphObjects.Add(p);
            }
        }

        /// <summary>
        /// The hit box is the 20 by 20 square at the first corner after the same view scaling
        /// DrawEl uses; only the position scales, not the square. Example: Width 800, BeginWidth
        /// 400 and equal heights map corner (50, 40) to (100, 40), so hits fall in x 100..119, y
        /// 40..59.
        /// </summary>
        public override bool ContainsInEl(int x, int y)
        {
            Matrix m = new Matrix();

            // Масштабирование
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale(CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }
            Point[] pts = new Point[2];
            pts[0] = new Point(koordEl[0].X, koordEl[0].Y);
            pts[1] = new Point(koordEl[1].X, koordEl[1].Y);
            m.TransformPoints(pts);

            Rectangle r = new Rectangle(pts[0].X, pts[0].Y, 20, 20);
            return r.Contains(x, y);
        }

        /// <summary>
        /// Returns true for any child at all, even one that CoverageArea would reject for not being
        /// a PoligonEl.
        /// </summary>
        public override bool IsCoverageArea()
        {
            if (graphObjects.Count == 0) return false;
            else return true;
        }

        public override bool ShowCoverageArea
        {
            get
            {
                return showCoverageArea;
            }
            set
            {
                showCoverageArea = value;
            }
        }

        public bool Blink
        {
            get
            {
                return blink;
            }
            set
            {
                blink = value;
            }
        }

        /// <summary>
        /// The requested action and corner index are discarded. The base class always receives Mark
        /// with corner -1, whatever the caller asked for.
        /// </summary>
        public override void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {
            base.Action(enumActionEl.Mark, -1, xDown, yDown, xMove, yMove);
        }

        /// <summary>
        /// sizePen is reset to 2 on every draw, so a pen width set elsewhere does not last.
        /// </summary>
        public override void DrawEl(Graphics g)
        {
            sizePen = 2;
            calkActionRectangle();
            int X, Y;
            const int H = 20, W = 20;
            // Chooses the anchor corner. If the second point lies at least 10 to the right (or
            // below), the first point is kept; otherwise the second point is used. Example:
            // corners (100, 50) and (40, 20) give anchor (40, 20), so changeKoord receives (40,
            // 20) for index 0 and (60, 40) for index 1.
            if ((koordEl[1].X - koordEl[0].X) >= 10)
            {
                X = koordEl[0].X;
            }
            else
            {
                X = koordEl[1].X;
            }
            if ((koordEl[1].Y - koordEl[0].Y) >= 10)
            {
                Y = koordEl[0].Y;
            }
            else
            {
                Y = koordEl[1].Y;
            }
            changeKoord(X, Y, 0);
            changeKoord(X + W, Y + H, 1);
            // Outside edit mode, positions scale by the ratio of the panel's current size to its
            // initial size. In edit mode the matrix stays identity.
            Matrix m = new Matrix();
            // Масштабирование
            if (!CurrentGraphPanel.EditMode)
            {
                m.Scale(CurrentGraphPanel.Width / (float)CurrentGraphPanel.BeginWidth, CurrentGraphPanel.Height / (float)CurrentGraphPanel.BeginHeight, MatrixOrder.Append);
            }
            Point[] pts = new Point[2];
            pts[0] = new Point(koordEl[0].X, koordEl[0].Y);
            pts[1] = new Point(koordEl[1].X, koordEl[1].Y);
            m.TransformPoints(pts);

            // Рисуем белый квадрат фоном
            g.DrawRectangle(new Pen(Color.White, sizePen), new Rectangle(pts[0].X, pts[0].Y, W, H));
            // Рисование картинки
            if (bmp != null)
            {
                // An exception from DrawImage is swallowed, and the border below is still drawn.
                try
                {
                    // The image is inset by one pixel into an 18 by 18 area inside the frame.
                    g.DrawImage(bmp, new Rectangle(pts[0].X + 1, pts[0].Y + 1, W - 2, H - 2), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
                }
                catch
                {
                }
            }
            // Outside edit state, the border takes the status colour with Alpha applied. An
            // element being edited always shows DarkSlateGray instead.
            if (!isEdit) 
            {
                colorBorder = Color.FromArgb(Alpha, C[(int)status].R, C[(int)status].G, C[(int)status].B);
            }
            else
            {
                colorBorder = Color.DarkSlateGray;
            }
            // Рисуем границы
            if (sizePen > 0) g.DrawRectangle(new Pen(colorBorder, sizePen), new Rectangle(pts[0].X, pts[0].Y, W, H));
            // OutRect holds the scaled on-screen square, not the stored corners.
            OutRect = new Rectangle(pts[0].X, pts[0].Y, W, H);

        }   // end DrawEl

        /// <summary>
        /// Only the first corner is mapped: it is scaled by kScale, then shifted by the offsets,
        /// while the 20 by 20 size stays fixed. There is no white underlay, the border ignores
        /// Alpha, and DrawImage errors are not caught. Example: kScale 2 with offset (10, 5) maps
        /// (30, 40) to (70, 85).
        /// </summary>
        public override void PrintEl(Graphics g, float offsetX, float offsetY, float kScale)
        {
            sizePen = 2;
            const int H = 20, W = 20;

            Matrix m = new Matrix();
            // масштабирование
            m.Scale(kScale, kScale, MatrixOrder.Append);
            // сдвиг координат
            m.Translate(offsetX, offsetY, MatrixOrder.Append);
            Point[] pts = new Point[1];
            pts[0] = new Point(koordEl[0].X, koordEl[0].Y);
            m.TransformPoints(pts);

            // Рисование картинки
            if (bmp != null) g.DrawImage(bmp, new Rectangle(pts[0].X + 1, pts[0].Y + 1, W - 2, H - 2), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);
            // Рисуем границы
            colorBorder = C[(int)status];
            g.DrawRectangle(new Pen(colorBorder, sizePen), new Rectangle(pts[0].X, pts[0].Y, W, H));
        }   // end PirintEl

        /// <summary>
        /// Does nothing without a child. Otherwise it fills the first child with the status colour
        /// at alpha 70 and no border, overwriting the child's pen width and colours before drawing
        /// it.
        /// </summary>
        public void DrawCoverageArea(Graphics g)
        {
            if (graphObjects.Count > 0)
            {
                graphObjects[0].SizePen = 0;
                graphObjects[0].ColorBorder = Color.Transparent;
                byte[] A = new byte[4];
                A[0] = 70;
                A[1] = 70;
                A[2] = 70;
                A[3] = 70;
                graphObjects[0].ColorBack = Color.FromArgb(A[(int)status], C[(int)status].R, C[(int)status].G, C[(int)status].B);
                graphObjects[0].DrawEl(g);
            }
        }   // end DrawCoverageArea

        /// <summary>
        /// Points every child at the given panel. The icon's own CurrentGraphPanel is not changed
        /// here.
        /// </summary>
        public void SetGrPan(GraphPanel gp)
        {
            foreach (GraphEllement ge in graphObjects)
            {
                ge.CurrentGraphPanel = gp;
            }
        }   // end SetGrPan

        /// <summary>
        /// Преобразование объекта к массиву (для записи в ДБ)
        /// </summary>
        /// <returns></returns>
        public override byte[] GEToArray()
        {
            int N = 0;
            int L = 0;
            PoligonEl pol;
            // A plain Icon takes 9 bytes: the type at 0, X and Y as Int16 at 1 and 3, and idClass
            // as Int32 at 5.
            if (typeEl == enumTypeGrahpElement.Icon) N = 1 + 2 * 2 + 4;
            else if (typeEl == enumTypeGrahpElement.IconAct)
            {
                if (graphObjects.Count > 0)
                {
                    pol = graphObjects[0] as PoligonEl;
                    // L covers a 2 byte point count plus 4 bytes per point (two Int16 values
                    // each).
                    if (pol != null) L = pol.KoordEl.Count * 4 + 2;
                }
                // IconAct adds L, a 2 byte rotation angle and a 4 byte element id after the 9 byte
                // header. Example: a 3 point area gives L = 14 and N = 29, with the count at 9,
                // points at 11..22, the angle at 23 and idEl at 25. With no area, N = 15, bytes 9
                // and 10 stay zero, and idEl lands at 11.
                N = 1 + 2 * 2 + 4 + L + 2 + 4;
            }
            else return null;
            byte[] arrEl = new byte[N];
            arrEl[0] = (Byte)typeEl;
            // Convert.ToInt16 throws OverflowException for coordinates outside the Int16 range.
            // BitConverter writes in the machine's byte order.
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].X)).CopyTo(arrEl, 1);		// X
            BitConverter.GetBytes(Convert.ToInt16(koordEl[0].Y)).CopyTo(arrEl, 3);		// Y
            BitConverter.GetBytes(Convert.ToInt32(idClass)).CopyTo(arrEl, 5);	
            if (typeEl == enumTypeGrahpElement.IconAct)
            {
                if (graphObjects.Count > 0)
                {
                    BitConverter.GetBytes(Convert.ToInt16(graphObjects[0].KoordEl.Count)).CopyTo(arrEl, 9);				// Количество точек спарон влияния
                    for (int i = 0; i < graphObjects[0].KoordEl.Count; i++)
                    {
                        BitConverter.GetBytes(Convert.ToInt16(graphObjects[0].KoordEl[i].X)).CopyTo(arrEl, 11 + i * 4);		// Координаты точек зоны влияния
                        BitConverter.GetBytes(Convert.ToInt16(graphObjects[0].KoordEl[i].Y)).CopyTo(arrEl, 13 + i * 4);
                    }
                    BitConverter.GetBytes(Convert.ToInt16(graphObjects[0].AngleRotate)).CopyTo(arrEl, N - 6);
                }
                BitConverter.GetBytes(Convert.ToInt32(idEl)).CopyTo(arrEl, N - 4);
            }
            return arrEl;
        }   // end GEToArray

        #endregion

    }   // end IconEl
}
