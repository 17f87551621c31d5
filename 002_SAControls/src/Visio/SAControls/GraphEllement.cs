/*
 * Base shape for elements drawn on a GraphPanel. It keeps the element's points, pen, colors,
 * rotation and selection and edit flags, and draws the shared selection outline and eight resize
 * handles. It also moves or resizes points from mouse coordinates, hit-tests a rotated segment and
 * decodes elements from bytes. Appearance setters raise the element's own edited flag and, for
 * elements with no Parent, the panel's EditedIt flag. Mouse edits read OldPoints, which the caller
 * must capture before calling Action or changeKoord. GEFromArray picks a subclass from the first
 * byte, checks the array length for that type, and walks group records recursively.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Text;

namespace Ixtario.Controls
{    
    /// <summary>
    /// Marked for .NET runtime serialization. Most behavior lives in virtual members that the shape
    /// subclasses returned by GEFromArray override, while this class supplies the shared state and
    /// the defaults.
    /// </summary>
    [Serializable()]
    public class GraphEllement
    {        
        /// <summary>
        /// Element identifier. GEFromArray builds most elements with 0; only an IconAct record can
        /// receive a nonzero id, taken from the panel's relay table.
        /// </summary>
        protected int idEl = 0; 
        /// <summary>
        /// Shape kind. Nothing in this class assigns it, so it stays at the enum default unless a
        /// subclass sets it. DrawEl chooses the outline color and the outline shape from it.
        /// </summary>
        protected enumTypeGrahpElement typeEl;        
        /// <summary>
        /// Shape geometry in panel coordinates. For two-point shapes, index 0 and 1 are opposite
        /// corners of the bounding box, and calkActionRectangle and Action treat 0 as the
        /// upper-left. Multi-point shapes keep every vertex in order.
        /// </summary>
        public List<Point> koordEl = new List<Point>();
        /// <summary>
        /// Eight handle rectangles built by calkActionRectangle, in row order: top-left,
        /// top-middle, top-right, left-middle, right-middle, bottom-left, bottom-middle,
        /// bottom-right. DrawEl iterates it when isEdit is set, so it must be filled first.
        /// </summary>
        protected RectangleF[] cornerEl;
        /// <summary>
        /// Pen width. The byte format keeps it in the low four bits, so decoded widths range from 0
        /// to 15.
        /// </summary>
        protected float sizePen = 0;
        protected DashStyle lineStyle = DashStyle.Solid;
        protected Color colorBorder;
        protected Color colorBack;
        protected bool isEdit = false;
        protected bool selected = false;
        protected bool selectedMark = false;
        /// <summary>
        /// Box that DrawEl dashes around a selected element of any type except Line and MultyLine;
        /// nothing in this class computes it.
        /// </summary>
        public Rectangle OutRect;
        /// <summary>
        /// Owning panel. DrawEl reads its BackColor, so it must be set whenever the element is
        /// selected or in edit mode.
        /// </summary>
        public GraphPanel CurrentGraphPanel;
        /// <summary>
        /// Index into cornerEl of the handle that DrawEl paints DarkSalmon; -1 highlights none. The
        /// numbers match the handle numbers that Action switches on.
        /// </summary>
        public int NummCornerRect = -1;
        /// <summary>
        /// Rotation in degrees. ContainsInLine applies it with Matrix.RotateAt about the center of
        /// the point bounds.
        /// </summary>
        public float angleRotate = 0;
        protected List<GraphEllement> graphObjects = null;
        /// <summary>
        /// When set, the appearance setters leave the panel's edited flag alone and only raise the
        /// element's own flag.
        /// </summary>
        public GraphEllement Parent = null;
        /// <summary>
        /// Snapshot of koordEl taken by the caller when a drag begins. changeKoord and the edge
        /// handles in Action compute new points from it, not from points already moved, so repeated
        /// mouse-move events do not add up their offsets.
        /// </summary>
        public Point[] OldPoints = null;
        /// <summary>
        /// Element-level change flag exposed as Editet. Setters and AddPoint raise it; only an
        /// outside caller clears it.
        /// </summary>
        protected bool edited = false;


        /// <summary>
        /// Leaves every field at its default, with an empty point list and no handles.
        /// </summary>
        public GraphEllement()
        {
            
        }

        /// <summary>
        /// Copies each point into the element's own list, so later changes to the caller's array do
        /// not affect the shape. typeEl is left unset here.
        /// </summary>
        public GraphEllement(int idEl, Point[] koordEl, float  sizePen, Color colorBorder, Color colorFone)
        {
            this.idEl = idEl;

            foreach(Point p in koordEl)            
                this.koordEl.Add(p);

            this.sizePen = sizePen;
            this.colorBorder = colorBorder;
            this.colorBack = colorFone;
        }

        /// <summary>
        /// Creates an element with no points. Callers add them with AddPoint, as the MultyLine and
        /// Region decoding does.
        /// </summary>
        public GraphEllement(int idEl, float sizePen, Color colorBorder, Color colorFone)
        {
            this.idEl = idEl;
            this.sizePen = sizePen;
            this.colorBorder = colorBorder;
            this.colorBack = colorFone;
        }                

        public int IdEl
        {
            get 
            { 
                return idEl; 
            }
            set 
            { 
                idEl = value; 
            }
        }

        /// <summary>
        /// Read-only, so only code inside the class hierarchy can change the type.
        /// </summary>
        public enumTypeGrahpElement TypeEl
        {
            get { return typeEl; }
        }

        /// <summary>
        /// Exposes the same list object as the public koordEl field, not a copy.
        /// </summary>
        internal List<Point> KoordEl
        {
            get { return koordEl; }
        }

        public float AngleRotate
        {
            get { return angleRotate; }
            // Unlike the color and pen setters, this marks the panel edited even for a child
            // element that has a Parent.
            set { angleRotate = value; if (CurrentGraphPanel != null) CurrentGraphPanel.EditedIt = true; edited = true; }
        }

        /// <summary>
        /// Number of stored points: two-point shapes report 2, and polylines and polygons report
        /// their vertex count.
        /// </summary>
        public int CountPoints()
        {
            return koordEl.Count;
        }

        /// <summary>
        /// Returns the live handle array, which is null until calkActionRectangle has run.
        /// </summary>
        internal RectangleF[] CornerEl
        {
            get { return cornerEl; }
        }

        public float SizePen
        {
            get 
            { 
                return sizePen; 
            }
            set 
            {
                sizePen = value;
                // Only a top-level element flags the panel; the element's own flag is raised in
                // both cases.
                if (CurrentGraphPanel != null && Parent == null) 
                    CurrentGraphPanel.EditedIt = true; 
                edited = true;
            }
        }

        public DashStyle LineStyle
        {
            get 
            {                 
                return lineStyle; 
            }
            set 
            { 
                lineStyle = value;
                // Same rule as SizePen. GEFromArray sets this through the property, so decoded
                // elements start with their edited flag raised.
                if (CurrentGraphPanel != null && Parent == null) 
                    CurrentGraphPanel.EditedIt = true; 
                edited = true;
            }
        }

        public Color ColorBorder
        {
            get 
            { 
                return colorBorder; 
            }

            set
            {
                colorBorder = value;
                if (CurrentGraphPanel != null && Parent == null) 
                    CurrentGraphPanel.EditedIt = true;
                edited = true;
            }
        }

        public Color ColorBack
        {
            get 
            { 
                return colorBack; 
            }
            set 
            { 
                colorBack = value;
                if (CurrentGraphPanel != null && Parent == null) 
                    CurrentGraphPanel.EditedIt = true;
                edited = true;

                // При закраске Text-элементов
                if (CurrentGraphPanel != null)
                {                    
                    // Only the panel's first child control is considered, and only when it is a
                    // TextBox; other controls are left alone.
                    if (CurrentGraphPanel.Controls.Count > 0)
                    {
                        TextBox textBox = CurrentGraphPanel.Controls[0] as TextBox;
                        if (textBox != null)
                        {
                            // Transparent is replaced by the panel's own color, so the edit box
                            // matches the panel behind the element instead of being given a
                            // transparent background.
                            if(ColorBack==Color.Transparent)                            
                                textBox.BackColor = CurrentGraphPanel.BackColor;
                            else 
                                textBox.BackColor = ColorBack;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads or resets the element's own edited flag, independently of the panel's EditedIt.
        /// </summary>
        public bool Editet
        {
            get
            {
                return edited;
            }
            set
            {
                edited = value;
            }
        }

        /// <summary>
        /// When true, DrawEl paints the eight resize handles from cornerEl.
        /// </summary>
        public bool IsEdit
        {
            get { return isEdit; }
            set { isEdit = value; }
        }

        /// <summary>
        /// When true, DrawEl paints a dashed 1-pixel outline around the element.
        /// </summary>
        public bool Selected
        {
            get 
            { 
                return selected;                 
            }
            set 
            { 
                selected = value;                     
            }
        }

        /// <summary>
        /// Chooses the outline dash: long 6-on, 6-off dashes when false, and short 2-on, 4-off
        /// dashes when true.
        /// </summary>
        public bool SelectedMark
        {
            get 
            { 
                return selectedMark;                 
            }
            set 
            { 
                selectedMark = value;                     
            }
        }


        /// <summary>
        /// Appends a point and marks both the panel and the element edited, whether or not the
        /// element has a Parent.
        /// </summary>
        public void AddPoint(int x, int y)
        {
            koordEl.Add(new Point(x, y));

            if (CurrentGraphPanel != null)
                CurrentGraphPanel.EditedIt = true;
            edited = true;
        }

        public void AddPoint(Point p)
        {
            koordEl.Add(p);

            if (CurrentGraphPanel != null)
                CurrentGraphPanel.EditedIt = true;
            edited = true;
        }

        /// <summary>
        /// Index -1, or any index at or past the end, appends; any other index inserts before that
        /// position and shifts later points up. With three points and index 1, the new point
        /// becomes index 1 and the old one moves to 2. A negative index other than -1 makes
        /// List.Insert throw ArgumentOutOfRangeException.
        /// </summary>
        public void AddPoint(Point p, int index)
        {
            if (index == -1 || index >= koordEl.Count)
            {                
                koordEl.Add(p);
            }
            else
            {
                KoordEl.Insert(index, p);
            }

            if (CurrentGraphPanel != null)
                CurrentGraphPanel.EditedIt = true;
            edited = true;
        }

        /// <summary>
        /// Builds the eight 6-pixel handles from koordEl[0] and koordEl[1], so at least two points
        /// are needed. Corner handles start 5 pixels before the near corner and 1 pixel before the
        /// far one, and edge handles are centered on each edge. For (10,20) and (110,80): verHal =
        /// 100/2 - 3 = 47 and herHal = 60/2 - 3 = 27. Handle 1 then spans x 57..63 around the
        /// midpoint 60, and handle 3 spans y 47..53 around 50.
        /// </summary>
        internal virtual void calkActionRectangle()
        {
            int sizeRect = 6, sizeRectss = sizeRect / 2;
            int half = sizeRect-1;             
            int verHal = (koordEl[1].X - koordEl[0].X) / 2 - sizeRectss, herHal = (koordEl[1].Y - koordEl[0].Y) / 2 - sizeRectss;

            cornerEl = new RectangleF[8];

            cornerEl[0] = new RectangleF(koordEl[0].X - half, koordEl[0].Y - half, sizeRect, sizeRect);
            cornerEl[1] = new RectangleF(koordEl[0].X + verHal, koordEl[0].Y - half, sizeRect, sizeRect);
            cornerEl[2] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y - half, sizeRect, sizeRect);
            cornerEl[3] = new RectangleF(koordEl[0].X - half, koordEl[0].Y + herHal, sizeRect, sizeRect);
            cornerEl[4] = new RectangleF(koordEl[1].X - 1, koordEl[0].Y + herHal, sizeRect, sizeRect);
            cornerEl[5] = new RectangleF(koordEl[0].X - half, koordEl[1].Y - 1, sizeRect, sizeRect);
            cornerEl[6] = new RectangleF(koordEl[0].X + verHal, koordEl[1].Y - 1, sizeRect, sizeRect);
            cornerEl[7] = new RectangleF(koordEl[1].X - 1, koordEl[1].Y - 1, sizeRect, sizeRect);
        }

        /// <summary>
        /// Moves the whole shape by the mouse offset since the press. The offset is applied to
        /// OldPoints, so each call sets absolute positions. With an old point (10,20), the press at
        /// (50,50) and the mouse at (55,47), the point becomes (15,17). Nothing happens when
        /// OldPoints is null, and koordEl must hold at least as many points as OldPoints.
        /// </summary>
        internal void changeKoord(int xDown, int yDown, int xMove, int yMove)
        {
            if (OldPoints != null)
            {                
                for (int i = 0; i < OldPoints.Length; i++)
                    koordEl[i] = new Point(OldPoints[i].X + xMove - xDown, OldPoints[i].Y + yMove - yDown);
            }
        }

        /// <summary>
        /// Replaces one vertex in place without touching either edited flag; index must lie within
        /// the list.
        /// </summary>
        internal void changeKoord(int x, int y, int index)
        {            
            koordEl[index] = new Point(x, y);
        }

        /// <summary>
        /// Default hit test reports no hit; shapes override it.
        /// </summary>
        public virtual bool ContainsInEl(int x, int y)
        {
            return false;
        }

        /// <summary>
        /// Tests a panel point against segment p1-p2 after rotating the segment by AngleRotate
        /// about the center of the bounds of all points, with that center truncated to whole
        /// pixels. For bounds (0,0,100,50) and 90 degrees, the center is (50,25) and p1 (0,25) maps
        /// to (50,-25).
        /// </summary>
        public bool ContainsInLine(int x, int y, Point p1, Point p2)
        {
            GraphicsPath gp = new GraphicsPath();
            gp.AddPolygon(koordEl.ToArray());
            RectangleF rect = gp.GetBounds();
            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            m.RotateAt(AngleRotate, new Point((int)rect.X + (int)rect.Width / 2, (int)rect.Y + (int)rect.Height / 2), MatrixOrder.Append);

            Point[] arr = new Point[2];
            arr[0] = new Point(p1.X, p1.Y); arr[1] = new Point(p2.X, p2.Y);
            m.TransformPoints(arr);
            m.Reset();
            gp = new GraphicsPath();
            gp.AddLine(arr[0], arr[1]);
            // A 10-pixel pen widens the segment by 5 pixels on each side, which sets the click
            // tolerance.
            bool cont = gp.IsOutlineVisible(new Point(x, y), new Pen(Color.Black, 10));
            gp.Dispose(); gp = null;
            return cont;
        }

        /// <summary>
        /// During a Mark action, nummCornerRect selects a handle. Corner handles move both
        /// coordinates, while edge handles move one and take the rest from OldPoints so the
        /// opposite edges stay fixed. Any other action sets the second point to the mouse,
        /// stretching a shape while it is first drawn.
        /// </summary>
        public virtual void Action(enumActionEl actionEll, int nummCornerRect, int xDown, int yDown, int xMove, int yMove)
        {            
            if (actionEll == enumActionEl.Mark)
            {
                switch (nummCornerRect)
                {
                    case 0:
                        koordEl[0] = new Point(xMove, yMove);
                        break;
                    case 1:
                        koordEl[0] = new Point(OldPoints[0].X, yMove);
                        break;
                    // Top-right: the top edge follows the mouse Y and the right edge the mouse X.
                    // With old points (10,20) and (110,80) and the mouse at (130,5), the points
                    // become (10,5) and (130,80).
                    case 2:
                        koordEl[0] = new Point(OldPoints[0].X, yMove);
                        koordEl[1] = new Point(xMove, OldPoints[1].Y);
                        break;
                    case 3:
                        koordEl[0] = new Point(xMove, OldPoints[0].Y);
                        break;
                    case 4:
                        koordEl[1] = new Point(xMove, OldPoints[1].Y);
                        break;
                    // Bottom-left mirrors handle 2: the left edge comes from the mouse X and the
                    // bottom edge from the mouse Y.
                    case 5:
                        koordEl[0] = new Point(xMove, OldPoints[0].Y);
                        koordEl[1] = new Point(OldPoints[1].X, yMove);
                        break;
                    case 6:
                        koordEl[1] = new Point(OldPoints[1].X, yMove);
                        break;
                    case 7:
                        koordEl[1] = new Point(xMove, yMove);
                        break;
                    // Any number outside 0..7, such as -1, drags the whole shape instead of one
                    // edge.
                    default:
                        changeKoord(xDown, yDown, xMove, yMove);
                        break;
                }
            }
            else
            {    
                // Drawing mode: koordEl[0] stays unchanged and the second point follows the
                // cursor.
                koordEl[1] = new Point(xMove, yMove);
            }                        
        }

        /// <summary>
        /// Draws only the selection overlay and the edit handles, not the shape body; subclasses
        /// can draw the body in their overrides.
        /// </summary>
        public virtual void DrawEl(Graphics g)
        {
            if (selected)
            {                                
                    Color colorPen;
                    // For these types the outline uses the border color with its RGB inverted, so
                    // it contrasts with the element's own line.
                    if (typeEl == enumTypeGrahpElement.Line || 
                        typeEl == enumTypeGrahpElement.Rectangle || 
                        typeEl == enumTypeGrahpElement.PictureHand ||
                        typeEl == enumTypeGrahpElement.PictureBD ||
                        typeEl == enumTypeGrahpElement.TextHand ||
                        typeEl == enumTypeGrahpElement.TextBD)
                    {
                        // Alpha is zeroed before the bitwise NOT, so the result is fully opaque
                        // with each channel inverted. A border of R200 G0 B0 gives 0x00C80000,
                        // whose complement 0xFF37FFFF is opaque (55,255,255).
                        Color colorP = Color.FromArgb(0, colorBorder.R, colorBorder.G, colorBorder.B);                        
                        colorPen = Color.FromArgb(~colorP.ToArgb());
                        // If the inverted color equals the panel background and the border has
                        // zero width, the inverse of the background is used instead.
                        if (colorPen.ToArgb() == CurrentGraphPanel.BackColor.ToArgb() && sizePen == 0)
                        {
                            colorPen = Color.FromArgb(0, CurrentGraphPanel.BackColor.R, CurrentGraphPanel.BackColor.G, CurrentGraphPanel.BackColor.B);
                            colorPen = Color.FromArgb(~colorPen.ToArgb());
                        }
                    }
                    else
                    {
                        // Other types, for example Ellipse, Arc, Pie, MultyLine and Region, use
                        // the inverse of the panel background.
                        colorPen = Color.FromArgb(0, CurrentGraphPanel.BackColor.R, CurrentGraphPanel.BackColor.G, CurrentGraphPanel.BackColor.B);
                        colorPen = Color.FromArgb(~colorPen.ToArgb());
                    }

                    Pen penMark = new Pen(colorPen, 1);
                    if(!selectedMark)
                        penMark.DashPattern = new float[] { 6, 6, 6, 6 };
                    else
                        penMark.DashPattern = new float[] { 2, 4, 2, 4 };

                    // Lines and polylines are outlined along their own points; every other type
                    // gets the OutRect box.
                    if (typeEl == enumTypeGrahpElement.Line)
                    {
                        g.DrawLine(penMark, koordEl[0], koordEl[1]);                        
                    }
                    else if (typeEl == enumTypeGrahpElement.MultyLine)
                    {                        
                        g.DrawLines(penMark, koordEl.ToArray());
                    }
                    else
                    {                        
                        g.DrawRectangle(penMark, OutRect);
                    }
            }
            
            // Paint order matters: background fill, then silver for handle 0, then DarkSalmon for
            // the highlighted handle, so a highlighted handle 0 shows salmon. A black border is
            // drawn last on each handle. cornerEl must be non-null here.
            if (isEdit)
            { 
                int i = 0;
                foreach (RectangleF rect in cornerEl)
                {
                    g.FillRectangle(new SolidBrush(CurrentGraphPanel.BackColor), rect.X, rect.Y, rect.Width, rect.Height);
                    if (i == 0)
                    {                        
                        g.FillRectangle(new SolidBrush(Color.Silver), rect.X, rect.Y, rect.Width, rect.Height);
                        
                    }
                    if (NummCornerRect == i)
                    {                        
                        g.FillRectangle(new SolidBrush(Color.DarkSalmon), rect.X, rect.Y, rect.Width, rect.Height);

                    }                    
                    g.DrawRectangle(new Pen(Color.Black, 1), rect.X, rect.Y, rect.Width, rect.Height);
                    i++;
                }
            }
        }

        /// <summary>
        /// Base returns null; a shape that supports duplication overrides it.
        /// </summary>
        public virtual GraphEllement CopyEl()
        { 
            return null;
        }

        /// <summary>
        /// Printing hook that takes an offset and a scale factor; the base draws nothing.
        /// </summary>
        public virtual void PrintEl(Graphics g,float offsetX,float offsetY, float kScale)
        {           
        }

        /// <summary>
        /// Base reports no coverage area.
        /// </summary>
        public virtual bool IsCoverageArea()
        {
            return false;
        }

        /// <summary>
        /// Base ignores assigned values and always reads false.
        /// </summary>
        public virtual bool ShowCoverageArea
        {
            get
            {
                return false;
            }
            set
            {
                bool a = value;
            }
        }
        
        /// <summary>
        /// Base has no byte form and returns null, which GEFromArray turns back into null.
        /// </summary>
        public virtual byte[] GEToArray()
        {
            return null;
        }        

        /// <summary>
        /// Rebuilds an element from its byte record. Null input, an unknown type byte or a length
        /// that does not match the type's layout returns null. Two-point records share a header:
        /// byte 0 is the type, bytes 1-8 hold four Int16 values x0,y0,x1,y1, and byte 9 carries pen
        /// width and DashStyle. Bytes 10-13 hold border A,R,G,B. BitConverter reads in the platform
        /// byte order. GP is used only for icon templates and the relay table.
        /// </summary>
        public static GraphEllement GEFromArray(byte[] arr, GraphPanel GP)
        {
            if (arr == null)
                return null;
            else
            {   
                int size = 0;
                int ind = 0;
                // The array must hold at least one byte; the type is taken directly from byte 0.
                enumTypeGrahpElement t1 = (enumTypeGrahpElement)arr[ind];
                switch (t1)
                { 
                    // Line: 17 bytes, the header followed by rotation Int16 at 14-15 and the arrow
                    // kind at 16.
                    case enumTypeGrahpElement.Line:                        
                        if (arr.Length == 17)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            // Byte 9 splits into nibbles: 0x23 gives pen width 3 and DashStyle 2,
                            // which is Dot.
                            int sizePen = arr[9] & 15;
                            int ls = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);                            
                            LineEl lineEl = new LineEl(0, arrCoord, sizePen, colorBorder);
                            // Written to the field directly, bypassing the AngleRotate setter and
                            // its edited flags.
                            lineEl.angleRotate = BitConverter.ToInt16(arr, 14);
                            lineEl.Arrow = (enumArrow)arr[16];
                            lineEl.LineStyle = (DashStyle)ls;
                            return lineEl;
                        }                        
                        break;
                    case enumTypeGrahpElement.Rectangle:
                        // Rectangle: 20 bytes, the header followed by back color A,R,G,B at 14-17
                        // and rotation at 18-19.
                        if (arr.Length == 20)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[14], arr[15], arr[16], arr[17]);
                            RectangleEl rectangleEl = new RectangleEl(0, arrCoord, sizePen, colorBorder, colorBack);
                            rectangleEl.angleRotate = BitConverter.ToInt16(arr, 18);                            
                            rectangleEl.LineStyle = (DashStyle)ls1;
                            return rectangleEl;
                        }
                        break;
                    // Ellipse uses exactly the Rectangle layout.
                    case enumTypeGrahpElement.Ellipse:
                        if (arr.Length == 20)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[14], arr[15], arr[16], arr[17]);
                            EllipseEl ellipseEl = new EllipseEl(0, arrCoord, sizePen, colorBorder, colorBack);
                            ellipseEl.angleRotate = BitConverter.ToInt16(arr, 18);                            
                            ellipseEl.LineStyle = (DashStyle)ls1;
                            return ellipseEl;
                        }
                        break;
                    // Arc: 21 bytes with no back color. Rotation is at 14-15, start and sweep
                    // angles are whole-degree Int16 values at 16-17 and 18-19, and the arrow is at
                    // 20.
                    case enumTypeGrahpElement.Arc:
                        if (arr.Length == 21)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            float startAngle = BitConverter.ToInt16(arr, 16);
                            float sweepAngle = BitConverter.ToInt16(arr, 18);
                            ArcEl arcEl = new ArcEl(0, arrCoord, sizePen, colorBorder, startAngle, sweepAngle);
                            arcEl.angleRotate = BitConverter.ToInt16(arr, 14);
                            arcEl.Arrow = (enumArrow)arr[20];
                            arcEl.LineStyle = (DashStyle)ls1;
                            return arcEl;
                        }
                        break;
                    // Pie: 24 bytes, the Rectangle layout followed by the start angle at 20-21 and
                    // the sweep angle at 22-23.
                    case enumTypeGrahpElement.Pie:
                        if (arr.Length == 24)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[14], arr[15], arr[16], arr[17]);
                            float startAngle = BitConverter.ToInt16(arr, 20);
                            float sweepAngle = BitConverter.ToInt16(arr, 22);
                            PieEl pieEl = new PieEl(0, arrCoord, sizePen, colorBorder, colorBack, startAngle, sweepAngle);
                            pieEl.angleRotate = BitConverter.ToInt16(arr, 18);                            
                            pieEl.LineStyle = (DashStyle)ls1;
                            return pieEl;
                        }                        
                        break;
                    case enumTypeGrahpElement.MultyLine:
                        // MultyLine: Int16 point count n at 1-2, then n points of two Int16 each
                        // from byte 3, then an 8-byte trailer of pen/style byte, border A,R,G,B,
                        // rotation Int16 and arrow. For n = 3 the size is 23: pen byte at 15,
                        // border at 16-19, rotation at 20-21, arrow at 22. The count is read
                        // before the length check, so at least three bytes are required.
                        int countPoint = BitConverter.ToInt16(arr, 1);
                        size = 11 + countPoint * 4;
                        if (arr.Length == size)
                        {                            
                            int sizePen = arr[size - 8] & 15;                            
                            int ls1 = arr[size - 8] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[size - 7], arr[size - 6], arr[size - 5], arr[size - 4]);
                            MultyLineEl multyLineEl = new MultyLineEl(0, sizePen, colorBorder);
                            for (int i = 0; i < countPoint; i++)
                            {
                                // AddPoint also raises the edited flag on the new element.
                                multyLineEl.AddPoint(new Point((short)BitConverter.ToInt16(arr, 3 + i * 4), (short)BitConverter.ToInt16(arr, 5 + i * 4)));
                            }
                            multyLineEl.angleRotate = BitConverter.ToInt16(arr, size - 3);
                            multyLineEl.Arrow = (enumArrow)arr[size - 1];
                            multyLineEl.LineStyle = (DashStyle)ls1;
                            return multyLineEl;
                        }
                        break;
                    case enumTypeGrahpElement.Region:
                        // Region: the same point block followed by an 11-byte trailer of
                        // pen/style, border, back color and rotation, with no arrow. For n = 3 the
                        // size is 26: pen byte 15, border 16-19, back 20-23, rotation 24-25.
                        int countPointW = BitConverter.ToInt16(arr, 1);
                        size = 14 + countPointW * 4;
                        if (arr.Length == size)
                        {
                            int sizePen = arr[size - 11] & 15;
                            int ls1 = arr[size - 11] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[size - 10], arr[size - 9], arr[size - 8], arr[size - 7]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[size - 6], arr[size - 5], arr[size - 4], arr[size - 3]);
                            PoligonEl poligonEl = new PoligonEl(0, sizePen, colorBorder, colorBack);
                            for (int i = 0; i < countPointW; i++)
                            {
                                poligonEl.AddPoint(new Point((short)BitConverter.ToInt16(arr, 3 + i * 4), (short)BitConverter.ToInt16(arr, 5 + i * 4)));
                            }
                            poligonEl.angleRotate = BitConverter.ToInt16(arr, size - 2);
                            poligonEl.LineStyle = (DashStyle)ls1;
                            return poligonEl;
                        }
                        break;
                    case enumTypeGrahpElement.TextHand:                        
                        // TextHand has a variable length. Font-name length f sits at byte 28 and
                        // text length t at Int16 29+f, for 31+f+t bytes. Bytes 14-17 hold back
                        // color, 18-19 rotation, 20 alignment, 21-24 text color, 25 font style,
                        // and 26-27 the font size's whole part and hundredths. The ASCII font name
                        // starts at 29 and the text at 31+f. Both lengths are read before the size
                        // check.
                        byte fSize = arr[28];                        
                        short s4 = BitConverter.ToInt16(arr, 29 + fSize);                        
                        size = 31 + fSize + s4;
                        if (arr.Length == size)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[14], arr[15], arr[16], arr[17]);
                            Color colorText = new Color();
                            colorText = Color.FromArgb(arr[21], arr[22], arr[23], arr[24]);
                            string fName = "";
                            if (fSize > 0)
                            {
                                ASCIIEncoding myASCIIEncoding = new ASCIIEncoding();
                                fName = myASCIIEncoding.GetString(arr, 29, fSize);
                            }
                            // A whole part of 12 with 50 hundredths gives a 12.5-point font.
                            float arrFSize = arr[26] + arr[27] / 100.0f;
                            Font font = new Font(fName, arrFSize, (FontStyle)((int)arr[25]));
                            string text = "";
                            if (s4 > 0)
                            {
                                byte[] arrTextOut = new byte[s4];
                                Array.Copy((Array)arr, 31 + fSize, (Array)arrTextOut, 0, s4);
                                text = GL.AsciiArrayToString(arrTextOut);
                            }
                            StringEl stringEl = new StringEl(0, arrCoord, sizePen, colorBorder, colorBack, font, text, colorText, (enumAllignText)((int)arr[20]));
                            stringEl.angleRotate = BitConverter.ToInt16(arr, 18);                                                        
                            stringEl.LineStyle = (DashStyle)ls1;
                            return stringEl;
                        }
                        break;
                    case enumTypeGrahpElement.TextBD:
                        // TextBD: the same fixed fields and font name but no text block, giving
                        // 30+f bytes. The single byte at 29+f is passed to the StringEl
                        // constructor where TextHand passes the text.
                        byte fSizeBD = arr[28];                        
                        size = 30 + fSizeBD;
                        if (arr.Length == size)
                        {                            
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            Color colorBack = new Color();
                            colorBack = Color.FromArgb(arr[14], arr[15], arr[16], arr[17]);
                            Color colorText = new Color();
                            colorText = Color.FromArgb(arr[21], arr[22], arr[23], arr[24]);
                            string fName = "";
                            if (fSizeBD > 0)
                            {
                                ASCIIEncoding myASCIIEncoding = new ASCIIEncoding();
                                fName = myASCIIEncoding.GetString(arr, 29, fSizeBD);
                            }
                            float arrFSize = arr[26] + arr[27] / 100.0f;
                            Font font = new Font(fName, arrFSize, (FontStyle)((int)arr[25]));                            
                            StringEl stringEl = new StringEl(0, arrCoord, sizePen, colorBorder, colorBack, font, arr[29 + fSizeBD], colorText, (enumAllignText)((int)arr[20]));
                            
                            stringEl.angleRotate = BitConverter.ToInt16(arr, 18);                            
                            stringEl.LineStyle = (DashStyle)ls1;
                            return stringEl;
                        }
                        break;
                    case enumTypeGrahpElement.PictureHand: 
                        
                        // PictureHand: Int32 image length L at 17-20 and image bytes from 21, for
                        // 21+L bytes in all. Rotation is at 14-15 and the save format byte at 16.
                        int size1 = BitConverter.ToInt32(arr, 17);
                        size = 21 + size1;
                        if (arr.Length == 21 + size1)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);                            

                            // The image bytes are copied into a new array, so the element holds no
                            // reference to the record.
                            byte[] arrImage = new byte[size1];
                            Array.Copy((Array)arr, 21, (Array)arrImage, 0, size1);
                            PictureEl pictureEl = new PictureEl(0, arrCoord, sizePen, colorBorder, arrImage);
                            pictureEl.angleRotate = BitConverter.ToInt16(arr, 14);
                            pictureEl.FormatSave = arr[16];
                            pictureEl.LineStyle = (DashStyle)ls1;
                            return pictureEl;
                        }
                        break;
                    case enumTypeGrahpElement.PictureBD:
                        // PictureBD: 17 bytes, with byte 16 handed to the PictureEl constructor as
                        // an int in place of image data.
                        if (arr.Length == 17)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = BitConverter.ToInt16(arr, 5);
                            arrCoord[1].Y = BitConverter.ToInt16(arr, 7);
                            int sizePen = arr[9] & 15;
                            int ls1 = arr[9] >> 4;
                            Color colorBorder = new Color();
                            colorBorder = Color.FromArgb(arr[10], arr[11], arr[12], arr[13]);
                            PictureEl pictureEl = new PictureEl(0, arrCoord, sizePen, colorBorder, (int)arr[16]);
                            pictureEl.angleRotate = BitConverter.ToInt16(arr, 14);
                            pictureEl.LineStyle = (DashStyle)ls1;
                            return pictureEl;
                        }
                        break;
                    case enumTypeGrahpElement.Icon:
                        // Icon: 9 bytes, with position Int16 at 1-4 and template class id Int32 at
                        // 5-8. The element is a fixed 20 by 20 box from that position.
                        if (arr.Length == 9)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = arrCoord[0].X + 20;
                            arrCoord[1].Y = arrCoord[0].Y + 20;
                            int idClass = BitConverter.ToInt32(arr, 5);
                            TemplateIcon templateIcon = GP.FindTemplateIcon(idClass);
                            // Icon and IconAct split templates by FlInteract. This case returns
                            // null for an interactive template or an unknown class id, and IconAct
                            // returns null for non-interactive ones.
                            if (templateIcon != null)
                            {
                                if (templateIcon.FlInteract == true)
                                {
                                    break;
                                }

                                IconEl icon1 = new IconEl(0, arrCoord, templateIcon.Bmp, templateIcon.IdClass, templateIcon.Name);
                                icon1.Status = enumStatusOfElement.None;
                                return icon1;
                            }
                        }
                        break;
                    case enumTypeGrahpElement.IconAct:

                        // IconAct: Int16 coverage point count n at 9-10 and n points from 11. A
                        // rotation Int16 follows only when n > 0, and the element id Int32 fills
                        // the last four bytes. With n = 0 the size is 15 and the id is at 11-14.
                        // With n = 2 it is 25: points at 11-18, rotation at 19-20, id at 21-24.
                        int countPointCoverageArea = BitConverter.ToInt16(arr, 9);
                        size = 15 + countPointCoverageArea * 4;
                        if (countPointCoverageArea > 0) size += 2;

                        if (arr.Length == size)
                        {
                            Point[] arrCoord = new Point[2];
                            arrCoord[0].X = BitConverter.ToInt16(arr, 1);
                            arrCoord[0].Y = BitConverter.ToInt16(arr, 3);
                            arrCoord[1].X = arrCoord[0].X + 20;
                            arrCoord[1].Y = arrCoord[0].Y + 20;                            
                            int idClass = BitConverter.ToInt32(arr, 5);                            
                            int idCE = BitConverter.ToInt32(arr, size - 4);
                            int idClass_Parameters = 0;
                            int idClassExemplar = 0;
                            // Defaults used when no relay row matches; the template's name and
                            // tooltip replace the first two next.
                            string shortName = " ";
                            string formattedTextToolTip = " Нет описания ";
                            enumStatusOfElement es = enumStatusOfElement.None;

                            TemplateIcon templateIcon = GP.FindTemplateIcon(idClass);
                            if (templateIcon != null)
                            {
                                if (!templateIcon.FlInteract) // Неактивный объект
                                    return null;

                                shortName = templateIcon.Name;
                                formattedTextToolTip = templateIcon.ToolTip;                                        
                            }                            
                            else
                            {
                                return null;
                            }

                            // Default description is an RTF document wrapping the template
                            // tooltip; a matching relay row replaces it with its column 6 text.
                            string formattedText = "{\\rtf1\\ansi\\ansicpg1251\\deff0\\deflang1049{\\fonttbl{\\f0\\fnil\\fcharset0 Microsoft Sans Serif;}{\\f1\\fnil\\fcharset204 Microsoft Sans Serif;}}\\viewkind4\\uc1\\pard\\lang1033\\f0\\fs17  \\lang1049\\f1 " + formattedTextToolTip + " \\   \\lang1049\\f1\\par";

                            // Если таблица с содержимым ссылок на элементы инцидентные GraphPanel существует                            
                            if (GP.TableRelayElements == null)
                                idCE = 0;
                            else
                            {
                                // Without a table the id becomes 0; with one it stays 0 unless
                                // some row's column 0 equals the stored id. On the first match, a
                                // different class id in column 1 rejects the record with null.
                                // Otherwise columns 2-6 supply exemplar id, parameter class id,
                                // status, short name and description. The casts need int in
                                // columns 0-4 and string in 5-6.
                                int idCERead = idCE;
                                idCE = 0;
                                foreach (DataRow row in GP.TableRelayElements.Rows)
                                {
                                    if ((int)row[0] == idCERead)
                                    {
                                        idCE = (int)row[0];
                                        if (idClass != (int)row[1]) return null;
                                        idClassExemplar = (int)row[2]; // id простого объекта к которому привязывается сложный
                                        idClass_Parameters = (int)row[3];                                        
                                        es = (enumStatusOfElement)row[4];                                        
                                        shortName = (string)row[5];
                                        formattedText = (string)row[6];

                                        break;
                                    }
                                }
                            }                                                        

                            // The exemplar id from column 2 goes to the constructor, while column
                            // 3 is stored in IdClassExmpl.
                            IconEl icon1 = new IconEl(idCE, arrCoord, templateIcon.Bmp, idClass, idClassExemplar, shortName, formattedText);
                            icon1.IdClassExmpl = idClass_Parameters;
                            icon1.Status = es;

                            if (countPointCoverageArea > 0)
                            {
                                // The coverage area is a transparent 1-pixel polygon built from
                                // the points at byte 11 onward, with its rotation read from
                                // size-6.
                                PoligonEl poligonEl = new PoligonEl(0, 1, Color.Transparent, Color.Transparent);
                                for (int i = 0; i < countPointCoverageArea; i++)
                                {
                                    poligonEl.AddPoint(new Point((short)BitConverter.ToInt16(arr, 11 + i * 4), (short)BitConverter.ToInt16(arr, 13 + i * 4)));
                                }
                                poligonEl.angleRotate = BitConverter.ToInt16(arr, size - 6);
                                icon1.AddCoverageArea(poligonEl);
                            }

                            return icon1;                            
                        }
                        break; 
                    case enumTypeGrahpElement.Groupe:
                        // Groupe: Int32 payload length P at 1-4, and the array must be exactly P+5
                        // bytes. Child records follow back to back from byte 5.
                        size = BitConverter.ToInt32(arr, 1);
                        if (arr.Length == size + 1 + 4)
                        {
                            UnionEl unionEl = new UnionEl(0);
                            bool flLoop = true;
                            int i = 1 + 4;
                            while (flLoop == true)
                            {
                                enumTypeGrahpElement t = (enumTypeGrahpElement)arr[i];
                                // Each child's length comes from its type by the same rules as the
                                // single-record cases, so these sizes and the layouts above must
                                // change together.
                                switch (t)
                                {
                                    case enumTypeGrahpElement.Line:
                                        size = 17;
                                        break;
                                    case enumTypeGrahpElement.Rectangle:
                                        size = 20;
                                        break;
                                    case enumTypeGrahpElement.Ellipse:
                                        size = 20;                                        
                                        break;
                                    case enumTypeGrahpElement.Arc:
                                        size = 21;
                                        break;
                                    case enumTypeGrahpElement.Pie:
                                        size = 24;
                                        break;
                                    case enumTypeGrahpElement.MultyLine:
                                        int countPointMLG = BitConverter.ToInt16(arr, i + 1);
                                        size = 11 + countPointMLG * 4;
                                        break;
                                    case enumTypeGrahpElement.Region:
                                        int countPointWG = BitConverter.ToInt16(arr, i + 1);                                        
                                        size = 14 + countPointWG * 4;
                                        break;
                                    case enumTypeGrahpElement.TextHand:
                                        byte fSizeG = arr[i + 28];
                                        short s4G = BitConverter.ToInt16(arr, i + 29 + fSizeG);                                        
                                        size = 31 + fSizeG + s4G;                                        
                                        break;
                                    case enumTypeGrahpElement.TextBD:
                                        byte fSizeBDG = arr[i + 28];                                        
                                        size = 30 + fSizeBDG;
                                        break;
                                    case enumTypeGrahpElement.PictureHand:
                                        int size1G = BitConverter.ToInt32(arr, i + 17);                                        
                                        size = 21 + size1G;
                                        break;
                                    case enumTypeGrahpElement.PictureBD:
                                        size = 17;
                                        break;                                   
                                }

                                byte[] arrGE = new byte[size];                                
                                Array.Copy((Array)arr, i, (Array)arrGE, 0, size);
                                // Each child is decoded by a recursive call, and children that
                                // decode to null are skipped rather than failing the group. For a
                                // group holding one Line, P is 17 and the array is 22 bytes. The
                                // child occupies bytes 5-21, and i reaches 22 and ends the loop.
                                GraphEllement ge = GEFromArray(arrGE, GP);
                                if (ge != null)
                                    unionEl.AddGraphElement(ge);
                                i = i + size;                                
                                if (i >= arr.Length) flLoop = false;
                            }

                            // A group in which no child decoded returns null instead of an empty
                            // group.
                            if (unionEl.GraphObjects.Count > 0)
                                return unionEl;
                        }
                        break;                    
                }
                return null;
            }
        }
    }
}
