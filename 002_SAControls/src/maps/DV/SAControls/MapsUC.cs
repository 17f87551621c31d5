/*
 * Draws guarded units as icons on top of the inherited map, lets the user select and reposition
 * them, and mirrors them into an optional external ListView. Units enter and leave through the
 * GuardUnits wrapper returned by ListGU, whose events lead to AddGU, lg_RemoveUnit and
 * lg_ClearUnits. The control keeps three lists: lGU holds every unit, drawGU holds those with a
 * geographic coordinate, and blinkGU holds those with a processing status. Change events from each
 * unit keep those lists, the blink timer and the list-view rows in step. OnPaint sorts drawGU and
 * draws it, a 400 ms timer redraws only the blinking frames, and in edit mode the mouse handlers
 * move units or drop unplaced list rows onto the map.
 */
#region Using directives
using Ixtario.Monitoring;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
#endregion
namespace Ixtario.Controls
{
    public class MapsUC : Maps
    {
        /// <summary>
        /// Container that Dispose releases; InitializeComponent never creates one, so it stays null
        /// unless something else assigns it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// When true, the list view shows every unit without icons, and mouse presses on a static
        /// unit start moving it.
        /// </summary>
        private bool editMode;
        /// <summary>
        /// Drag state shared by the mouse and list-view handlers: None, BeginDrag (a drag began in
        /// the list view), SetKoordinate (dropping an unplaced unit) or EditKoordinate (moving a
        /// placed unit).
        /// </summary>
        private enumEditModeGU editModeGU;
        /// <summary>
        /// Icon width in pixels for static units, recomputed from zoom in OnPaint and in the
        /// ViewPict setter.
        /// </summary>
        private int W;
        private int H;
        /// <summary>
        /// Pen width of the red drag outline, zoom / 10 + 1, so zoom 15 gives 2.
        /// </summary>
        private int borderWidthGU;
        /// <summary>
        /// Passed to PaintPict and PaintCirc as their first flag, and forms part of the image key
        /// used for list-view icons.
        /// </summary>
        private bool newInterfase;
        private enumViewPict viewPict;
        private bool textShow;
        /// <summary>
        /// Every unit known to the control; AddGU keeps at most one entry per IDObj.
        /// </summary>
        private List<GuardUnit> lGU;
        /// <summary>
        /// Units that have a non-empty geographic coordinate; OnPaint re-sorts it on each paint,
        /// and all hit tests scan it in that order.
        /// </summary>
        private List<GuardUnit> drawGU;
        /// <summary>
        /// Units whose StProcessing is not None; while it has entries the blink timer runs.
        /// </summary>
        private List<GuardUnit> blinkGU;
        private GuardUnit selectedGU;
        /// <summary>
        /// Shared rectangle: its size is the static icon size, and its position is the drag outline
        /// that OnMouseMove moves. It starts at -40,-40, outside the client area.
        /// </summary>
        private Rectangle rr;
        /// <summary>
        /// Unit whose history track OnPaint draws; only moving units are accepted.
        /// </summary>
        private GuardUnit unitShowTrack;
        private Timer tmrBlink;
        private Font fontGU;
        private enumMoveOnAlarm moveOnAlarm;
        /// <summary>
        /// Optional external list view; its Tag holds the enumFiltrGU currently shown, or null when
        /// nothing is loaded.
        /// </summary>
        private ListView listViewExt;
        /// <summary>
        /// Prebuilt 24x24 status icons, keyed by four status digits followed by the text of two
        /// booleans, for example "1200TrueFalse".
        /// </summary>
        private ImageList imageList1;

        #region constructor
        /// <summary>
        /// Sets up painting, the blink timer and the lists, and renders one set of icons for every
        /// status combination so list rows can find their images by key.
        /// </summary>
        public MapsUC()
            : base()
        {
            InitializeComponent();

            // Double buffering with all painting done in OnPaint, and a full redraw on resize,
            // because every paint redraws all units.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            
            viewPict = enumViewPict.Ellips;
            tmrBlink = new Timer();
            // Each tick flips the blink phase, so one on/off cycle of a frame colour lasts 800 ms.
            tmrBlink.Interval = 400;
            // Stays off until SetTimerBlink finds units in blinkGU.
            tmrBlink.Enabled = false;
            tmrBlink.Tick += new EventHandler(tmrBlink_Tick);

            lGU = new List<GuardUnit>();
            drawGU = new List<GuardUnit>();
            blinkGU = new List<GuardUnit>();
            editModeGU = enumEditModeGU.None;
            fontGU = new Font("Arial", 8);
            imageList1 = new ImageList();
            //для использования в таблице
            GuardUnit gu;
            // 4 action x 3 expression x 3 device x 3 connect values give 108 combinations, and
            // each adds three images to imageList1.
            for (int StAction = 0; StAction < 4; StAction++)
                for (int stExpression = 0; stExpression < 3; stExpression++)
                    for (int stDevice = 0; stDevice < 3; stDevice++)
                        for (int stConnect = 0; stConnect < 3; stConnect++)
                        {
                            // Unit built from a GuardedObject carrying the loop values; the object
                            // initializer also sets stAction and stExpression on that object.
                            gu = new GuardUnit(new GuardedObject(0, 0, "000", 0, 2, StAction, stExpression, stDevice, stConnect, 0, false, "", 0)
                            {
                                stAction = (enumStatusAction)StAction,
                                stExpression = (enumStatusExpression)stExpression
                            }
                            );
                            // The bitmap takes its resolution from the control's Graphics.
                            Bitmap bm = new Bitmap(24, 24, this.CreateGraphics());
                            Graphics g = Graphics.FromImage(bm);                           
                            // Drawn with the first flag true; its key ends in "True" followed by
                            // gu.Mooved, which is the form GUtoListView builds when newInterfase
                            // is true.
                            gu.PaintCirc(g, true, true, 0, 0, 24, 24);
                            // The key is the four loop digits, then the flag, then Mooved, in the
                            // same order that GUtoListView and UpdateGUinListView use for lookup.
                            imageList1.Images.Add(StAction.ToString() + stExpression.ToString() + stDevice.ToString() + stConnect.ToString() + true.ToString() + gu.Mooved.ToString(), bm);
                            g.Dispose();
                            bm = new Bitmap(24, 24, this.CreateGraphics());
                            g = Graphics.FromImage(bm);
                            gu.PaintCirc(g, false, true, 0, 0, 24, 24);
                            imageList1.Images.Add(StAction.ToString() + stExpression.ToString() + stDevice.ToString() + stConnect.ToString() + false.ToString() + gu.Mooved.ToString(), bm);
                            // Second unit, built through properties with StExist set to Exist, and
                            // drawn at 24x16 instead of 24x24.
                            gu = new GuardUnit(0, 0, "");
                            gu.StExist = enumStatusExist.Exist;
                            gu.StAction = (enumStatusAction)StAction;
                            gu.StExpression = (enumStatusExpression)stExpression;
                            gu.StDevice = (enumStatusDevice)stDevice;
                            gu.StConnect = (enumStatusConnect)stConnect;
                            bm = new Bitmap(24, 24, this.CreateGraphics());
                            g = Graphics.FromImage(bm);
                            gu.PaintCirc(g, false, true, 0, 0, 24, 16);
                            imageList1.Images.Add(StAction.ToString() + stExpression.ToString() + stDevice.ToString() + stConnect.ToString() + false.ToString() + gu.Mooved.ToString(), bm);
                        };
        }
        //Для того чтобы обнулить обработчики перед закрытием
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Stops the timer before the window goes away, so no tick draws on the control
            // afterwards.
            tmrBlink.Enabled = false;
            base.OnHandleDestroyed(e);
        }
        #endregion
        #region property
        /// <summary>
        /// Turning it on loads the list view with the All filter; turning it off empties the view
        /// and clears its Tag, so the next ListGUToListView call is not skipped as "same filter".
        /// </summary>
        public bool EditMode
        {
            get
            {
                return editMode;
            }
            set
            {
                editMode = value;
                if (EditMode)
                {
                    if (listViewExt != null) ListGUToListView(enumFiltrGU.All);
                }
                else
                {
                    if (listViewExt != null)
                    {
                        listViewExt.Items.Clear();
                        listViewExt.Tag = null;
                        // Drops every row link, so ValidateGUinListView treats these units as
                        // absent from the view.
                        foreach (GuardUnit gu in lGU)
                            gu.LVItem = null;
                    }
                }
            }
        }
        //нужно защитить список от непосредственного изменения
        public GuardUnits ListGU 
        {
            // Each call wraps lGU in a new GuardUnits and subscribes to it, so adds, removals and
            // clears made through the wrapper reach lg_AddUnit, lg_RemoveUnit and lg_ClearUnits.
            get 
            {
                GuardUnits list = new GuardUnits(lGU);
                list.AddUnit += new GuardUnits.DelegatOfAddUnit(lg_AddUnit);
                list.RemoveUnit += new GuardUnits.DelegatOfRemoveUnit(lg_RemoveUnit);
                list.ClearUnits += new GuardUnits.DelegatOfClearUnits(lg_ClearUnits);
                return list;
            } 
        }
        /// <summary>
        /// Accepts null or a unit held in lGU and ignores any other value. It recolours the old and
        /// new frames, raises ChangeSelectedGU and selects the row. Code that writes the field
        /// selectedGU directly skips all of these steps.
        /// </summary>
        public GuardUnit SelectedGU
        {
            get
            {
                return selectedGU;
            }
            set
            {
                if (selectedGU != value)
                {
                    if(value != null)
                        if(!(lGU.Contains(value))) return;//если value не пустая и ее нет в списке выходим
                    GuardUnit gu = selectedGU;
                        selectedGU = value;
                    if (gu != null) SetColorForFrameGU(gu);
                    if (selectedGU != null) SetColorForFrameGU(selectedGU);
                    if (ChangeSelectedGU != null) ChangeSelectedGU(this);
                    SelectInList();
                }
            }
        }
        /// <summary>
        /// Recomputes the icon size: zoom 15 gives W = 30 and H = (int)(30 * 0.65) = 19, and the
        /// ellipse view makes W = 19, which draws a 19x19 circle. It also moves rr back off-screen.
        /// </summary>
        public enumViewPict ViewPict
        {
            get
            {
                return viewPict;
            }
            set
            {
                viewPict = value;
                W = (int)(zoom * 2);
                H = (int)(W * kWH);
                if (viewPict==enumViewPict.Ellips) W = H;
                rr = new Rectangle(-40, -40, W, H);
                this.Invalidate();
            }
        }
        /// <summary>
        /// Repaints only when the value changes; this flag selects the drawing style and the icon
        /// key.
        /// </summary>
        public bool NewInterfase
        {
            get
            {
                return newInterfase;
            }
            set
            {
                if (newInterfase != value)
                {
                    newInterfase = value;
                    this.Invalidate();

                }
            }
        }
        /// <summary>
        /// Repaints only when the value changes; OnPaint passes it to the unit painters, and
        /// GU_TextChange repaints on text changes only while it is true.
        /// </summary>
        public bool TextShow
        {
            get
            {
                return textShow;
            }
            set
            {
                if (textShow != value)
                {
                    textShow = value;
                    this.Invalidate();

                }
            }
        }
        /// <summary>
        /// Size computed by the last OnPaint or ViewPict change, not recomputed from the current
        /// zoom.
        /// </summary>
        public Size SizeGU { get { return new Size(W, H); } }
        /// <summary>
        /// Null clears the track. Otherwise only a moving unit is accepted, and the value stored is
        /// the lGU instance with the same IDObj. A static or unknown unit leaves the previous value
        /// unchanged.
        /// </summary>
        public GuardUnit UnitShowTrack
        {
            get
            {
                return unitShowTrack;
            }
            set
            {
                if (value == null)
                    unitShowTrack = null;
                else
                    if (value.Mooved)
                    {
                        GuardUnit gu = lGU.Find(delegate(GuardUnit g) { return g.IDObj == value.IDObj; });
                        if (gu != null)
                        {
                            unitShowTrack = gu;
                        }
                    }
            }
        }
        /// <summary>
        /// Pushes the font to every unit already held; AddGU applies it to units added later.
        /// </summary>
        public Font FontGU
        {
            get
            {
                return fontGU;
            }
            set
            {
                fontGU = value;
                foreach (GuardUnit gu in lGU) gu.FontGU = fontGU;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Bit mask of alarm kinds that make GU_StatusChange centre the map on the unit that raised
        /// them.
        /// </summary>
        public enumMoveOnAlarm MoveOnAlarm
        {
            get
            {
                return moveOnAlarm;
            }
            set
            {
                moveOnAlarm = value;
            }
        }
        /// <summary>
        /// Detaches from the old view's items, and sets the new view to a single-selection,
        /// hover-selecting list using imageList1. Rows are not loaded here, because
        /// ListGUToListView or EditMode does that.
        /// </summary>
        public ListView ListViewGU
        {
            get
            {
                return listViewExt;
            }
            set
            {
                if (value == listViewExt) return;
                //если в свойстве установлены старые данные очищаем их
                if (listViewExt != null) listViewExt.Items.Clear();
                listViewExt = value;
                //если список не пустой устанавливаем характеристики
                if (listViewExt != null)
                {
                    //привязываем ImageList - пиктограммы
                    listViewExt.SmallImageList = imageList1;
                    listViewExt.LargeImageList = imageList1;
                    listViewExt.View = View.List;
                    listViewExt.HotTracking = false;
                    listViewExt.HoverSelection = true;
                    listViewExt.MultiSelect = false;
                    listViewExt.FullRowSelect = true;
                    listViewExt.ShowItemToolTips = true;
                    listViewExt.HideSelection = false;

                    // These handlers let a drag from the list place units, let a double-click
                    // centre the map, and pass keys on to OnKeyDown.
                    listViewExt.ItemDrag += new ItemDragEventHandler(listViewExt_ItemDrag);
                    listViewExt.MouseDoubleClick += new MouseEventHandler(listViewExt_MouseDoubleClick);
                    listViewExt.SelectedIndexChanged += new EventHandler(listViewExt_SelectedIndexChanged);
                    listViewExt.MouseLeave += new EventHandler(listViewExt_MouseLeave);
                    listViewExt.KeyDown += new KeyEventHandler(listViewExt_KeyDown);
                }
                // Every row link now points nowhere, so the next list load rebuilds all rows.
                foreach (GuardUnit gu in lGU) gu.LVItem = null;

            }
        }
        #endregion
        #region методы
        /// <summary>
        /// Collects the units matching the filter and lets ShowGU zoom and centre the map on them.
        /// The two processing filters read blinkGU, and the other filters read drawGU.
        /// </summary>
        public void ShowObjects(enumFiltrGU filtr)
        {
            List<GuardUnit> ll = new List<GuardUnit>();
            GuardUnit gu;
            switch (filtr)
            {
                case enumFiltrGU.All:
                    // Aliases drawGU instead of copying it; ShowGU only reads the list.
                    ll = drawGU;
                    break;
                case enumFiltrGU.InStartProcessing:
                    foreach (GuardUnit g in blinkGU)
                    {
                        gu = (GuardUnit)g;
                        if (gu.StProcessing == enumStatusProcessing.W_New)
                            ll.Add(gu);
                    }
                    break;
                case enumFiltrGU.InProcessing:
                    ll = blinkGU;
                    break;
                case enumFiltrGU.InAlarm:
                    foreach (GuardUnit g in drawGU)
                    {
                        gu = (GuardUnit)g;
                        if (gu.StExpression > enumStatusExpression.None)
                            ll.Add(gu);
                    }
                    break;
                case enumFiltrGU.InBadOrder:
                    foreach (GuardUnit g in drawGU)
                    {
                        gu = (GuardUnit)g;
                        if (gu.StDevice > enumStatusDevice.OK)
                            ll.Add(gu);
                    }
                    break;
                case enumFiltrGU.WhenConnectionIsBroken:
                    foreach (GuardUnit g in drawGU)
                    {
                        gu = (GuardUnit)g;
                        if (gu.StConnect > enumStatusConnect.OK)
                            ll.Add(gu);
                    }
                    break;
                case enumFiltrGU.Static:
                    foreach (GuardUnit g in drawGU)
                    {
                        gu = (GuardUnit)g;
                        if (!gu.Mooved)
                            ll.Add(gu);
                    }
                    break;
                case enumFiltrGU.Moove:
                    foreach (GuardUnit g in drawGU)
                    {
                        gu = (GuardUnit)g;
                        if (gu.Mooved)
                            ll.Add(gu);
                    }
                    break;
            }
            ShowGU(ll);
            ll = null;
        }
        /// <summary>
        /// Fits the map to the units' bounding box. An empty list only writes a console message and
        /// leaves the view unchanged.
        /// </summary>
        private void ShowGU(List<GuardUnit> ll)
        {
            if (ll.Count == 0)
            {
                Console.WriteLine("Список для показа пуст");
                return;
            }

            // llp collects the smallest X and the largest Y, and urp collects the largest X and
            // the smallest Y, seeded from the first unit.
            PointF llp = new PointF(ll[0].GeographCoordinat.X, ll[0].GeographCoordinat.Y);
            PointF urp = new PointF(ll[0].GeographCoordinat.X, ll[0].GeographCoordinat.Y);
            foreach (GuardUnit g in ll)
            {
                if (g.GeographCoordinat.X < llp.X) llp.X = g.GeographCoordinat.X;
                if (g.GeographCoordinat.Y > llp.Y) llp.Y = g.GeographCoordinat.Y;
                if (g.GeographCoordinat.X > urp.X) urp.X = g.GeographCoordinat.X;
                if (g.GeographCoordinat.Y < urp.Y) urp.Y = g.GeographCoordinat.Y;
            }
            Point p1, p2;
            Rectangle r;
            int zm = this.minzoom;
            // Tries zooms from maxzoom downward and keeps the first one at which the box fits
            // strictly inside the control. For example, if the box is 900x300 at one level and
            // 450x150 at the next on a 540x445 control, the second level is chosen. If no level
            // fits, minzoom is used.
            for (int i = this.maxzoom; i >= minzoom; i--)
            {
                p1 = PixelCoordinats(llp, i);
                p2 = PixelCoordinats(urp, i);
                r = new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
                Console.WriteLine(r.ToString() + "  " + i + "  " + this.Size.ToString());
                if ((r.Width < this.Width) && (r.Height < this.Height))
                {
                    zm = i;
                    break;
                }
            }
            zoom = zm;
            // Centres on the midpoint of the box at the chosen zoom.
            SetCentr(new PointF(llp.X + (urp.X - llp.X) / 2, llp.Y + (urp.Y - llp.Y) / 2), zoom);
            p1 = PixelCoordinats(llp, zoom);
            p2 = PixelCoordinats(urp, zoom);
            // The box is converted to client coordinates by subtracting the map's top-left pixel.
            r = new Rectangle(p1.X-topLeftCorner.X, p1.Y-topLeftCorner.Y, p2.X - p1.X, p2.Y - p1.Y);
            Pen myPen = new Pen(Color.Red, 1);// построй ручку
            myPen.DashStyle = DashStyle.Dot;
            // Drawn straight onto the screen rather than in OnPaint, so the next repaint erases
            // the dotted frame.
            this.CreateGraphics().DrawRectangle(myPen, r.X, r.Y, r.Width, r.Height);
            myPen.Dispose();
        }
        /// <summary>
        /// Loads the list view for a filter and does nothing when that filter is already shown. In
        /// edit mode every unit is listed without icons, whatever the filter.
        /// </summary>
        public void ListGUToListView(enumFiltrGU filtr)
        {
            //если listViewExt не null то заполняем его списком имен
            if (listViewExt == null) return;
            if (listViewExt.Tag != null)
                if ((enumFiltrGU)listViewExt.Tag == filtr)
                    return;
            listViewExt.Items.Clear();
            listViewExt.Tag = filtr;
            GuardUnit gu;
            if (editMode)
            {
                // Removing the small image list hides the status icons while editing.
                listViewExt.SmallImageList = null;
                foreach (GuardUnit g in lGU)
                {
                    gu = (GuardUnit)g;
                    GUtoListView(gu, listViewExt);
                }
                // The comparer is built with column index 1, the inverted status digits written by
                // GUtoListView.
                listViewExt.ListViewItemSorter = new ListViewItemComparer(1);
            }
            else
            {
                listViewExt.SmallImageList = imageList1;
                // These rules match ValidateGUinListView, so later single-unit updates agree with
                // this full rebuild. Units left out get a null LVItem so they count as absent.
                switch (filtr)
                {
                    case enumFiltrGU.All:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            GUtoListView(gu, listViewExt);
                        }
                        ;
                        break;
                    case enumFiltrGU.InStartProcessing:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.StProcessing == enumStatusProcessing.W_New)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.InProcessing:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.StProcessing > enumStatusProcessing.None)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.InAlarm:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.StExpression > enumStatusExpression.None)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.InBadOrder:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.StDevice == enumStatusDevice.Bad)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.WhenConnectionIsBroken:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.StConnect == enumStatusConnect.Bad)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.Static:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (!gu.Mooved)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                    case enumFiltrGU.Moove:
                        foreach (GuardUnit g in lGU)
                        {
                            gu = (GuardUnit)g;
                            if (gu.Mooved)
                                GUtoListView(gu, listViewExt);
                            else gu.LVItem = null;
                        }
                        break;
                }
            }
            // Setting Alignment to Top and back to Default leaves the setting unchanged but makes
            // the view lay out its items again.
            listViewExt.Alignment = ListViewAlignment.Top;
            listViewExt.Alignment = ListViewAlignment.Default;
        }
        #endregion

        #region events
        #region системные события
        /// <summary>
        /// Height-to-width ratio of unit icons; moving units always use it, and the rectangle view
        /// uses it for static units.
        /// </summary>
        private float kWH = 0.65f;
        /// <summary>
        /// Blink phase, flipped on each timer tick and read by SetColorForFrameGU to choose frame
        /// colours.
        /// </summary>
        private bool flBlick = false;
        /// <summary>
        /// Recomputes icon sizes from the current zoom, draws the base map, then draws units, the
        /// selected track and the drag outline on top in that order.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            //устанавливаем размеры иконок объектов
            W = (int)(zoom * 2);
            H = (int)(W * kWH);
            if (viewPict == enumViewPict.Ellips) W = H;
            rr.Width = W;
            rr.Height = H;
            borderWidthGU = (zoom / 10) + 1;
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            IEnumerable<GuardUnit> iee;
            List<GuardUnit> ll;
            Point pp;
            Color cl;
            float lineWidth;
            Rectangle r2;
            //рисуем все объекты
            if (drawGU.Count > 0)
            {
                ll = new List<GuardUnit>();
                // OrderBy is a stable sort, so this chain of sorts leaves the last key,
                // StProcessing, as the primary order. Ties are broken by StExpression, then
                // StConnect, StDevice and StAction, and units with higher values are drawn later,
                // on top.
                iee = drawGU.OrderBy(GuardUnit => GuardUnit.StAction);
                ll = iee.ToList();
                //устройства в порядке возрастания отказа устройств - OK первый
                iee = ll.OrderBy(GuardUnit => GuardUnit.StDevice);
                ll = iee.ToList();
                //устройства в плхом состоянии в порядке возрастания плохих устройств - GOOD первый
                iee = ll.OrderBy(GuardUnit => GuardUnit.StConnect);
                ll = iee.ToList();
                //в таком порядке устройства в хорошем состоянии: центр черная или красная
                iee = ll.OrderBy(GuardUnit => GuardUnit.StExpression);
                ll = iee.ToList();
                //упорядочиваем InProcessing wait, серый контур
                iee = ll.OrderBy(GuardUnit => GuardUnit.StProcessing);
                ll = iee.ToList();
                // The sorted list replaces drawGU, so mouse hit tests also scan units in this
                // drawing order.
                drawGU = ll;
                foreach (GuardUnit gu in drawGU)
                {
                    pp = PixelCoordinats(gu.GeographCoordinat, Zoom);
                    SetColorForFrameGU(gu);
                    cl = gu.CurrentBorderColor;
                    lineWidth = 2.0F;
                    // Static units use rr's size, which is square in the ellipse view. Moving
                    // units always use zoom*2 by zoom*2*kWH. OutRectangle is stored in client
                    // coordinates for hit testing.
                    if (!gu.Mooved)
                        gu.OutRectangle = new Rectangle(pp.X - topLeftCorner.X - rr.Width / 2, pp.Y - topLeftCorner.Y - rr.Height / 2, rr.Width, rr.Height);
                    else
                        gu.OutRectangle = new Rectangle(pp.X - topLeftCorner.X - (int)(zoom * 2) / 2, pp.Y - topLeftCorner.Y - (int)(zoom * 2 * kWH) / 2, (int)(zoom * 2), (int)(zoom * 2 * kWH));
                    r2 = gu.OutRectangle;
                    // Units in processing get a frame 1 px larger on every side, the same
                    // rectangle the blink timer redraws.
                    if (gu.StProcessing != enumStatusProcessing.None)
                    {
                        lineWidth = 2.0F;
                        if (!gu.Mooved)
                            r2 = new Rectangle(pp.X - topLeftCorner.X - rr.Width / 2 - 1, pp.Y - topLeftCorner.Y - rr.Height / 2 - 1, rr.Width + 2, rr.Height + 2);
                        else
                            r2 = new Rectangle(pp.X - topLeftCorner.X - (int)(zoom * 2) / 2 - 1, pp.Y - topLeftCorner.Y - (int)(zoom * 2 * kWH) / 2 - 1, (int)(zoom * 2) + 2, (int)(zoom * 2 * kWH) + 2);
                    }
                    // Static units get a plain rectangle or ellipse frame, and moving units get
                    // PaintCarContour in both views.
                    if (viewPict == enumViewPict.Rectangle)
                    {
                        gu.PaintPict(e.Graphics, newInterfase, textShow, gu.OutRectangle.X, gu.OutRectangle.Y, gu.OutRectangle.Width, gu.OutRectangle.Height);
                        if (!gu.Mooved)
                            e.Graphics.DrawRectangle(new Pen(cl, lineWidth), r2);
                        else
                            gu.PaintCarContour(e.Graphics, cl, r2.X, r2.Y, r2.Width, r2.Height);
                    }
                    else if (viewPict == enumViewPict.Ellips)
                    {
                        gu.PaintCirc(e.Graphics, newInterfase, textShow, gu.OutRectangle.X, gu.OutRectangle.Y, gu.OutRectangle.Width, gu.OutRectangle.Height);
                        if (!gu.Mooved)
                            e.Graphics.DrawEllipse(new Pen(cl, lineWidth), r2);
                        else
                            gu.PaintCarContour(e.Graphics, cl, r2.X, r2.Y, r2.Width, r2.Height);
                    }
                }
            }
            //рисуем траекторию
            if (unitShowTrack != null)
            {
                // History points come first and the current position is placed last, so the
                // polyline ends where the unit is now.
                Point[] pointss = new Point[unitShowTrack.HistoryGC.Count + 1];
                //заполняем массив точками
                for (int i = 0; i < unitShowTrack.HistoryGC.Count; i++)
                {
                    pointss[i] = PixelCoordinats(unitShowTrack.HistoryGC[i].GeographCoordinat, Zoom);
                    pointss[i].X = pointss[i].X - topLeftCorner.X;
                    pointss[i].Y = pointss[i].Y - topLeftCorner.Y;
                }
                pointss[unitShowTrack.HistoryGC.Count] = PixelCoordinats(unitShowTrack.GeographCoordinat, Zoom);
                pointss[unitShowTrack.HistoryGC.Count].X = pointss[unitShowTrack.HistoryGC.Count].X - topLeftCorner.X;
                pointss[unitShowTrack.HistoryGC.Count].Y = pointss[unitShowTrack.HistoryGC.Count].Y - topLeftCorner.Y;
                //проверяем его границы можно ли рисовать
                if (pointss.Length > 1)
                {

                    GraphicsPath gp = new GraphicsPath();
                    gp.AddPolygon(pointss);
                    RectangleF r = gp.GetBounds();
                    // The track is drawn only when its bounds exceed 50 px in both directions, so
                    // short tracks at low zoom are skipped.
                    if ((r.Height > 50) && (r.Width > 50))
                    {
                        //возможно отображение на экран
                        Pen p = new Pen(Color.FromArgb(150, Color.DarkGreen.R, Color.DarkGreen.G, Color.DarkGreen.B), 3);
                        p.EndCap = LineCap.Round;
                        p.StartCap = LineCap.Triangle;
                        // Arrow cap made of two short strokes meeting at the origin.
                        GraphicsPath gpArrow = new GraphicsPath();
                        gpArrow.AddLine(new Point(0, 0), new Point(-1, -3));
                        gpArrow.AddLine(new Point(0, 0), new Point(-3, -1));
                        Matrix matr = new Matrix();
                        // The path is turned 45° for the end cap.
                        matr.RotateAt(45, new Point(0, 0), MatrixOrder.Append);
                        gpArrow.Transform(matr);
                        CustomLineCap aCap = new CustomLineCap(null, gpArrow);
                        aCap.SetStrokeCaps(LineCap.Round, LineCap.Round);
                        p.CustomEndCap = aCap;
                        // The matrix now holds a 135° rotation and is applied to the
                        // already-turned path, so the start cap ends up 180° from the end cap.
                        matr.RotateAt(90, new Point(0, 0), MatrixOrder.Append);
                        gpArrow.Transform(matr);
                        CustomLineCap aCap2 = new CustomLineCap(null, gpArrow);
                        aCap2.SetStrokeCaps(LineCap.Round, LineCap.Round);
                        p.CustomStartCap = aCap2;
                        e.Graphics.DrawLines(p, pointss);
                        // Each history point gets its detection time on a translucent light-cyan
                        // box sized by MeasureString, shifted 2 px up and left.
                        for (int i = 0; i < unitShowTrack.HistoryGC.Count; i++)
                        {
                            pointss[i].X = pointss[i].X - 2;
                            pointss[i].Y = pointss[i].Y - 2;
                            Size sz = e.Graphics.MeasureString(unitShowTrack.HistoryGC[i].TimeDetection.ToString(), new Font("Arial", 7)).ToSize();
                            Rectangle r3 = new Rectangle(pointss[i].X, pointss[i].Y, sz.Width, sz.Height);

                            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(200, Color.LightCyan.R, Color.LightCyan.G, Color.LightCyan.B)), r3);
                            e.Graphics.DrawString(unitShowTrack.HistoryGC[i].TimeDetection.ToString(), new Font("Arial", 7), new SolidBrush(Color.MidnightBlue), pointss[i]);
                        }
                    }
                }
            }
            //рисуем перемещаемый объект
            if ((editModeGU == enumEditModeGU.SetKoordinate) || (editModeGU == enumEditModeGU.EditKoordinate))
            {
                if (selectedGU != null)
                    if (!selectedGU.Mooved)
                        if (viewPict == enumViewPict.Rectangle)
                            e.Graphics.DrawRectangle(new Pen(Color.Red, borderWidthGU), rr);
                        else if (viewPict == enumViewPict.Ellips)
                            e.Graphics.DrawEllipse(new Pen(Color.Red, borderWidthGU), rr);
            }
        }
        /// <summary>
        /// In edit mode, pressing the left button on a static unit starts EditKoordinate. Any press
        /// on a unit returns before the base handler, so only presses on empty map reach
        /// base.OnMouseDown with the SizeAll cursor.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A drag from the list view owns the mouse until OnMouseUp resets this state.
            if (editModeGU == enumEditModeGU.BeginDrag) return;//была перетяга с listViewExt

            if (e.Button == MouseButtons.Left)
            {
                // The press point and the current corner are saved in the inherited fields before
                // any early return.
                oldMousePosition = e.Location;
                oldTopLeftCorner = new Point(topLeftCorner.X, topLeftCorner.Y);
                if (editMode)
                {
                    // A press on the already selected static unit starts moving it. A press
                    // outside it clears the selection, so the loop below can pick another unit.
                    if (selectedGU != null)
                        if (selectedGU.OutRectangle.Contains(e.X, e.Y))
                        {
                            if (!selectedGU.Mooved)
                            {
                                editModeGU = enumEditModeGU.EditKoordinate;
                                Cursor = Cursors.Hand;
                                //тянем уже стоящий объект
                                return;
                            }
                        }
                        else SelectedGU = null;

                    if (selectedGU == null)
                    {
                        // The first unit in drawing order under the pointer is selected, and a
                        // static one starts moving.
                        foreach (GuardUnit gu in drawGU)
                        {
                            if (gu.OutRectangle.Contains(e.X, e.Y))
                            {
                                SelectedGU = gu;
                                SelectInList();
                                if (!selectedGU.Mooved)
                                {
                                    editModeGU = enumEditModeGU.EditKoordinate;
                                    Cursor = Cursors.Hand;
                                    //тянем уже стоящий объект
                                    return;//все дальше не проверяем

                                }
                            }
                        }
                    }
                }
                foreach (GuardUnit gu in drawGU)
                { 
                    if (gu.OutRectangle.Contains(e.X, e.Y))
                    {
                        //если мы мимо GU то смещаемся, если по GU то выходим
                        return;//все дальше не проверяем
                    }
                }
                Cursor = Cursors.SizeAll;//если обработки было нужно, попали, если мимо объектов смещение карты
            }
            base.OnMouseDown(e);
        }
        /// <summary>
        /// During a move, centres rr on the pointer and repaints without calling the base handler.
        /// With no button held, shows a tooltip for the first unit under the pointer.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (editModeGU == enumEditModeGU.BeginDrag) return;//была перетяга с listViewExt
            if (e.Button == MouseButtons.Left)
            {
                if ((editModeGU == enumEditModeGU.SetKoordinate) || (editModeGU == enumEditModeGU.EditKoordinate))
                {
                    rr.X = e.X - rr.Width / 2;
                    rr.Y = e.Y - rr.Height / 2;
                    this.Invalidate();
                    return;
                }
            }
            else if (e.Button == MouseButtons.None)
            {
                foreach (GuardUnit gu in drawGU)
                {
                    if (gu.OutRectangle.Contains(e.X, e.Y))
                    {
                        ShowToolTip("№ " + gu.NumObj + " - " + gu.ToolTipText);
                        return;
                    }
                }

            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Ends whatever drag is active and calls the base handler only when no drag was in
        /// progress.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (editModeGU == enumEditModeGU.BeginDrag)//была перетяга с listViewExt
            {
                // A drag that began in the list view but never switched to placing just ends here.
                editModeGU = enumEditModeGU.None;
                Cursor = Cursors.Default;
            }
            else if (editModeGU == enumEditModeGU.SetKoordinate)
            {
                // Falls back to the unit selected in the list view when the drag set no selection.
                if (selectedGU == null)
                {
                    if (listViewExt.SelectedItems.Count > 0)
                        selectedGU = listViewExt.SelectedItems[0].Tag as GuardUnit;
                }
                if (selectedGU != null)
                {
                    // The client point plus topLeftCorner gives an absolute map pixel, which is
                    // converted to a geographic coordinate at the current zoom.
                    selectedGU.GeographCoordinat = GeographicCoordinats(new Point(topLeftCorner.X + e.X, topLeftCorner.Y + e.Y), Zoom);
                    // The newly placed unit joins drawGU so it is painted and can be hit.
                    drawGU.Add(selectedGU);
                }
                editModeGU = enumEditModeGU.None;
                Cursor = Cursors.Default;
            }
            else if (editModeGU == enumEditModeGU.EditKoordinate)
            {
                // Moves a unit already on the map, so it is already in drawGU and only its
                // coordinate changes.
                if (selectedGU == null)
                {
                    if (listViewExt.SelectedItems.Count > 0)
                        selectedGU = listViewExt.SelectedItems[0].Tag as GuardUnit;
                }
                if (selectedGU != null)
                {
                    selectedGU.GeographCoordinat = GeographicCoordinats(new Point(topLeftCorner.X + e.X, topLeftCorner.Y + e.Y), Zoom);
                }
                editModeGU = enumEditModeGU.None;
                Cursor = Cursors.Default;
            }
            else
                base.OnMouseUp(e);
        }
        /// <summary>
        /// Ignored while moving a unit. Otherwise each unit under the pointer is selected by the
        /// left button or deselected by another button, and MouseClickUnit is raised for each such
        /// unit. All frames are then recoloured.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (editModeGU == enumEditModeGU.EditKoordinate)
            {//проверено
            }
            else
            {
                bool fl = false;
                foreach (GuardUnit gu in drawGU)
                {
                    if (gu.OutRectangle.Contains(e.X, e.Y))
                    {
                        if (selectedGU != gu)
                        {
                            fl = true;
                        }
                        // Any button other than the left one clears the selection.
                        if (e.Button != MouseButtons.Left)
                            SelectedGU = null;
                        else
                            SelectedGU = gu;
                        if (MouseClickUnit != null) MouseClickUnit(this, e, gu);
                    }
                    SetColorForFrameGU(gu);
                }
                if (e.Button != MouseButtons.Left)
                    SelectedGU = null;
                // Repaints only when a hit unit was not already selected.
                if (fl) this.Invalidate();
            }
        }
        /// <summary>
        /// Selects the first unit under the pointer and raises MouseDoubleClickUnit, skipping the
        /// base handler. A double-click on empty map clears the selection and goes to the base.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (editModeGU == enumEditModeGU.EditKoordinate)
            {//проверено
            }
            else
            {
                SelectedGU = null;
                foreach (GuardUnit gu in drawGU)
                {
                    if (gu.OutRectangle.Contains(e.X, e.Y))
                    {
                            SelectedGU = gu;
                        if (MouseDoubleClickUnit != null) MouseDoubleClickUnit(this, e, gu);
                        this.Invalidate();
                        return;
                    }
                }
                base.OnMouseDoubleClick(e);
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }
        /// <summary>
        /// Delete in edit mode unplaces the selected unit: it stays in lGU but loses its coordinate
        /// and leaves drawGU. Keys from the list view arrive here too.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Delete)
            {//проверено
                if (selectedGU != null)
                    if (editMode)
                    {
                        bool fl = false;
                        // Handlers get a separate GuardUnit filled by CopyGuardUnit, not the
                        // selected instance.
                        GuardUnit gu = new GuardUnit(selectedGU.IDObj, selectedGU.NumObj);
                        GuardUnit.CopyGuardUnit(selectedGU, gu);
                        // A handler sets Cansel to true to keep the unit where it is.
                        if (Deleting != null) Deleting(this, ref fl, gu);
                        if (fl) return;
                        drawGU.Remove(selectedGU);
                        // An empty PointF marks the unit as unplaced, which AddGU, UpdatePict and
                        // the list rows test with IsEmpty.
                        selectedGU.GeographCoordinat = new PointF();
                        SelectedGU = null;
                        this.Invalidate();
                    }
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Takes focus when the pointer enters so key presses reach this control.
            this.Focus();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Gives focus to the parent when the pointer leaves.
            this.Parent.Focus();
        }
        #endregion
        #region доступные события
        /// <summary>
        /// Raised before a Delete removes a unit; setting Cansel to true keeps it.
        /// </summary>
        public delegate void DelegatOfDeleting(object source, ref Boolean Cansel, GuardUnit gu);
        public event DelegatOfDeleting Deleting;
        public delegate void DelegatOfChangeSelectedGU(object source);
        public event DelegatOfChangeSelectedGU ChangeSelectedGU;
        public delegate void DelegatOfMouseClickUnit(object source, MouseEventArgs e, GuardUnit gu);
        public event DelegatOfMouseClickUnit MouseClickUnit;
        public delegate void DelegatOfMouseDoubleClickUnit(object source, MouseEventArgs e, GuardUnit gu);
        public event DelegatOfMouseDoubleClickUnit MouseDoubleClickUnit;
        /// <summary>
        /// RemoveUnit, ClearUnits and AddUnit are raised after this control has handled the
        /// matching change made through ListGU.
        /// </summary>
        public delegate void DelegatOfRemoveUnit(GuardUnit gu);
        public event DelegatOfRemoveUnit RemoveUnit;
        public delegate void DelegatOfClearUnits();
        public event DelegatOfClearUnits ClearUnits;
        public delegate void DelegatOfAddUnit(GuardUnit gu);
        public event DelegatOfAddUnit AddUnit;
        #endregion
        #region вспомогательные события
        /// <summary>
        /// Adds or updates the unit first, then informs subscribers.
        /// </summary>
        void lg_AddUnit(GuardUnit gu)
        {
            AddGU(gu);
            if (AddUnit != null) AddUnit(gu);
        }
        /// <summary>
        /// Clears the track, the selection, all three lists and the list rows. The timer stops
        /// because blinkGU is now empty.
        /// </summary>
        void lg_ClearUnits()
        {
            unitShowTrack = null;
            SelectedGU = null;
            blinkGU.Clear();
            drawGU.Clear();
            lGU.Clear();
            this.Invalidate();
            SetTimerBlink();
            if (listViewExt != null) listViewExt.Items.Clear();
            if (ClearUnits != null) ClearUnits();
        }
        /// <summary>
        /// Removes the unit's row, track and selection, and its entry in each list. The timer stops
        /// if no blinking units remain.
        /// </summary>
        void lg_RemoveUnit(GuardUnit gu)
        {
            if (listViewExt != null)
            {
                if (gu.LVItem != null)
                {
                    listViewExt.Items.Remove(gu.LVItem);
                }
            }
            if (unitShowTrack == gu) unitShowTrack = null;
            if (selectedGU == gu) SelectedGU = null;
            blinkGU.Remove(gu);
            drawGU.Remove(gu);
            lGU.Remove(gu);
            this.Invalidate();
            SetTimerBlink();
            if (RemoveUnit != null) RemoveUnit(gu);
        }
        /// <summary>
        /// Repaints only while text is shown and the string passed in differs from the unit's
        /// current Text.
        /// </summary>
        void GU_TextChange(object source, string e)
        { 
            GuardUnit gu=(GuardUnit)source;
            if(gu==null) return;
            if (textShow)
                if (gu.Text != e)
                {
                    this.Invalidate();
                }
        }
        /// <summary>
        /// Keeps blinkGU membership in step with StProcessing, matching by IDObj, then updates the
        /// timer and repaints. It may also centre the map and refresh the list row.
        /// </summary>
        void GU_StatusChange(object source, enumMoveOnAlarm alarm)
        {
            GuardUnit mGU = (GuardUnit)source;
            if (mGU == null) return;
            GuardUnit gu;
            if (mGU.StProcessing == enumStatusProcessing.None)
            {
                gu = blinkGU.Find(delegate(GuardUnit g) { return g.IDObj == mGU.IDObj; });
                if (gu != null) 
                {
                    blinkGU.Remove(gu);
                }
            }
            else
            {
                gu = blinkGU.Find(delegate(GuardUnit g) { return g.IDObj == mGU.IDObj; });
                if (gu == null)
                {
                    blinkGU.Add(mGU);
                }
            }
            
            SetTimerBlink();
            this.Invalidate();
            if (alarm > enumMoveOnAlarm.None)
                if (!mGU.GeographCoordinat.IsEmpty)
                {
                    // Centres only when every bit of alarm is set in MoveOnAlarm. With MoveOnAlarm
                    // = InAlarm | InProcessing, an InAlarm alarm centres the map and an InBadOrder
                    // alarm does not.
                    if ((MoveOnAlarm & alarm) == alarm)
                        SetCentr(mGU.GeographCoordinat, Zoom);
                }
            if (listViewExt != null)
            {
                // Adds, removes or keeps the row by the current filter, and refreshes its text and
                // icon only while the unit stays listed.
                if (ValidateGUinListView(mGU, listViewExt))
                {
                    UpdateGUinListView(mGU, listViewExt);
                }
            }
        }
        /// <summary>
        /// A unit that gains a coordinate starts being drawn, starts blinking if it is in
        /// processing, and its row switches from grey to bold.
        /// </summary>
        void GU_GeographCoordinatChange(GuardUnit source, PointF e) 
        {
            //прорисовать
            this.Invalidate();
            GuardUnit gu = (GuardUnit)source;
            if (gu == null) return;
            if (!drawGU.Contains(gu)) drawGU.Add(gu);
            if (gu.StProcessing > enumStatusProcessing.None)
                if (!blinkGU.Contains(gu)) blinkGU.Add(gu);
            if (gu.LVItem != null) UpdateGUinListView(gu, listViewExt);
        }
        #endregion
        #endregion
        
        #region My Methods

        /// <summary>
        /// A new IDObj is subscribed to and added to lGU, to drawGU when it has coordinates, and to
        /// blinkGU when it is in processing. For a known IDObj only the data is copied into the
        /// stored instance, so the passed object is neither kept nor subscribed.
        /// </summary>
        private void AddGU(GuardUnit GU)
        {
            bool fl = false, fl2;
            GuardUnit gu;
            fl2 = false;
            GU.FontGU = fontGU;
            gu = lGU.Find(delegate(GuardUnit g) { return g.IDObj == GU.IDObj; });
            if (gu == null)
            {
                GU.CurrentBorderColor = Color.Black;
                GU.TextChange += new GuardUnit.DelegatOfTextChange(GU_TextChange);
                GU.StatusChange += new GuardUnit.DelegatOfStatusChange(GU_StatusChange);
                GU.GeographCoordinatChange += new GuardUnit.DelegatOfLongLatChange(GU_GeographCoordinatChange);
                GU.StProcessing = GU.StProcessing;
                lGU.Add(GU);
                if (!GU.GeographCoordinat.IsEmpty)
                {
                    drawGU.Add(GU);
                    fl = true;
                }
                if (GU.StProcessing != enumStatusProcessing.None)
                {
                    if (!blinkGU.Contains(GU)) blinkGU.Add(GU);
                    SetTimerBlink();
                }
            }
            else
            {
                UpdatePict(GU);
            }
            // Re-runs the EditMode setter, which asks ListGUToListView for the All filter while a
            // list view is attached.
            if (EditMode) EditMode = EditMode;
            if (fl)
            {
                this.Invalidate();
            }
            // Adds, removes or refreshes the unit's row according to the filter in the view's Tag.
            if (listViewExt != null)
            {
                if (ValidateGUinListView(GU, listViewExt))
                {
                    UpdateGUinListView(GU, listViewExt);
                }
            }
        }
        /// <summary>
        /// Copies incoming data into the stored unit with the same IDObj when it differs, and
        /// always for moving units. drawGU is then rebuilt for that ID.
        /// </summary>
        private void UpdatePict(GuardUnit GU)
        {
            GuardUnit guu;
            GuardUnit g = lGU.Find(delegate(GuardUnit gu) { return gu.IDObj == GU.IDObj; });
            if (g != null)
            {
                enumMoveOnAlarm tempMoveOnAlarm=enumMoveOnAlarm.None;
                // A new alarm kind selects the unit. Only the first of the expression, connection
                // and device changes counts, through else-if, while a processing change adds its
                // own bit. For example, a stored StExpression of None and an incoming value above
                // None set InAlarm and select the unit.
                if ((!GuardUnit.CompareGU(GU, g))||(g.Mooved))
                {
                    //возможно это включение тревоги выдвигаем ее на первое место
                        if(((GU.StExpression > enumStatusExpression.None)&&(GU.StExpression != g.StExpression)))
                            tempMoveOnAlarm|=enumMoveOnAlarm.InAlarm;
                        else if (((GU.StConnect == enumStatusConnect.Bad) && (GU.StConnect != g.StConnect)))
                            tempMoveOnAlarm|=enumMoveOnAlarm.WhenConnectionIsBroken;
                        else if (((GU.StDevice == enumStatusDevice.Bad) && (GU.StDevice != g.StDevice)))
                            tempMoveOnAlarm|=enumMoveOnAlarm.InBadOrder;
                        if (((GU.StProcessing != enumStatusProcessing.None) && (GU.StProcessing != g.StProcessing)))
                            tempMoveOnAlarm|=enumMoveOnAlarm.InProcessing;
                    if((tempMoveOnAlarm>enumMoveOnAlarm.None))
                            SelectedGU = g;
                    GuardUnit.CopyGuardUnit(GU, g);
                    if (EditMode) EditMode = EditMode;
                    // The old drawGU entry for this ID is removed, and the stored unit is added
                    // back only if it still has a coordinate.
                    guu = drawGU.Find(delegate(GuardUnit gu) { return gu.IDObj == GU.IDObj; });
                    if (guu != null) drawGU.Remove(guu);
                    if (!g.GeographCoordinat.IsEmpty) drawGU.Add(g);
                    this.Invalidate();
                    guu = null;
                }
            }
        }
        /// <summary>
        /// Redraws only the frames of blinking units straight onto the screen, without a full
        /// repaint. The rectangles match the enlarged frames that OnPaint draws.
        /// </summary>
        private void tmrBlink_Tick(object sender, EventArgs e)
        {
            flBlick = !flBlick;
            if (blinkGU.Count > 0)
            {
                Graphics g = this.CreateGraphics();
                Point pp;
                // This local hides the field, so the field is reached as this.rr.
                Rectangle rr;
                Color cl;
                float lineWidth;
                foreach (GuardUnit gu in blinkGU)
                {
                    pp = PixelCoordinats(gu.GeographCoordinat, Zoom);
                    if (!gu.Mooved)
                            rr = new Rectangle(pp.X - topLeftCorner.X - this.rr.Width / 2 - 1, pp.Y - topLeftCorner.Y - this.rr.Height / 2 - 1, this.rr.Width + 2, this.rr.Height + 2);//рисуем квадрат
                    else
                            rr = new Rectangle(pp.X - topLeftCorner.X - (int)(zoom * 2) / 2 - 1, pp.Y - topLeftCorner.Y - (int)(zoom * 2 * kWH) / 2 - 1, (int)(zoom * 2) + 2, (int)(zoom * 2 * kWH) + 2);//рисуем квадрат

                    SetColorForFrameGU(gu);
                    cl = gu.CurrentBorderColor;
                    // Frames outside the client area are skipped.
                    if (this.ClientRectangle.IntersectsWith(rr))
                    {
                        lineWidth = 2.0F;
                        if (gu.Mooved)
                            gu.PaintCarContour(g, cl, rr.X, rr.Y, rr.Width, rr.Height);
                        else
                        {
                            if (viewPict == enumViewPict.Rectangle)
                                g.DrawRectangle(new Pen(cl, lineWidth), rr);
                            else if (viewPict == enumViewPict.Ellips)
                                g.DrawEllipse(new Pen(cl, lineWidth), rr);
                        }
                    }
                }
                g.Dispose();
            }
        }
        /// <summary>
        /// Chooses a frame colour from the blink phase, the selection and the processing status. In
        /// the off phase the colour is Azure when selected, otherwise DarkGreen, and a DarkGreen
        /// unit in blinkGU turns Cyan. For example, an unselected ToResponse unit goes Gold on one
        /// tick, then DarkGreen and so Cyan on the next, then Gold again.
        /// </summary>
        private void SetColorForFrameGU(GuardUnit gu)
        {
            GuardUnit g;
            if (flBlick)
            {
                // In the on phase a frame that is already Red or Gold goes back to the plain
                // colour, so each phase swaps the colour.
                if ((gu.CurrentBorderColor == Color.Red) || (gu.CurrentBorderColor == Color.Gold))
                {
                    if (gu == selectedGU) 
                        gu.CurrentBorderColor = Color.Azure;
                    else gu.CurrentBorderColor = Color.DarkGreen;
                }
                else
                {
                    if (gu.StProcessing == enumStatusProcessing.None)
                    {

                        if (gu == selectedGU)
                            gu.CurrentBorderColor = Color.Azure;
                        else gu.CurrentBorderColor = Color.DarkGreen;
                    }
                    else if (gu.StProcessing == enumStatusProcessing.Received_)
                        gu.CurrentBorderColor = Color.Red;
                    else if (gu.StProcessing == enumStatusProcessing.ToResponse)
                        gu.CurrentBorderColor = Color.Gold;
                }
            }
            else
            {
                if (gu == selectedGU) 
                    gu.CurrentBorderColor = Color.Azure;
                else gu.CurrentBorderColor = Color.DarkGreen;
            }
            if ((gu.CurrentBorderColor == Color.DarkGreen) && (blinkGU.Count > 0))
            {
                g = blinkGU.Find(delegate(GuardUnit mgu) { return mgu.IDObj == gu.IDObj; });
                if (g != null)
                    gu.CurrentBorderColor = Color.Cyan;
            }
        }
        /// <summary>
        /// Runs the timer exactly while blinkGU has entries.
        /// </summary>
        private void SetTimerBlink()
        {
            if (blinkGU.Count == 0)
                tmrBlink.Enabled = false;
            else if (blinkGU.Count > 0) 
                tmrBlink.Enabled = true;
        }
        /// <summary>
        /// Clears the row selection, then selects and scrolls to the selected unit's row. A unit
        /// with no row, for example one filtered out, leaves nothing selected.
        /// </summary>
        private void SelectInList()
        {
            if(listViewExt!=null)
            {
                listViewExt.SelectedItems.Clear();
                if (selectedGU != null)
                {
                    if (selectedGU.LVItem != null)
                    {
                        selectedGU.LVItem.Selected = true;
                        selectedGU.LVItem.EnsureVisible();
                    }
                }
            }
        }
        /// <summary>
        /// Builds and appends a row with a label, a sort key, the number and the tooltip text, and
        /// links the row and the unit both ways through LVItem and Tag.
        /// </summary>
        private void GUtoListView(GuardUnit gu, ListView LV)
        {
            // The label is truncated when longer than 25 characters, to its first 21 characters
            // plus " ...", 25 characters in all.
            string TempStr="№ "+gu.NumObj.ToString("0000")+"  "+gu.ToolTipText;
            string txtGu3, txtGu4, txtGu5;int Indx;
            Color cl;Color clb;
            Font fn;
            // Each status is subtracted from 5, so higher statuses give smaller digits and sort
            // first. Processing 2 with all other statuses 0 gives "34555".
            txtGu3 = (5 - (int)gu.StProcessing).ToString() + (5 - (int)gu.StExpression).ToString() + (5 - (int)gu.StConnect).ToString() + (5 - (int)gu.StDevice).ToString() + (5 - (int)gu.StAction).ToString();
            txtGu4 = gu.NumObj.ToString("0000");
            txtGu5 = gu.ToolTipText;
            // Edit mode uses index -1 for no icon; IndexOfKey also returns -1 when the key is
            // missing.
            if (editMode)
                Indx = -1;
            else Indx = imageList1.Images.IndexOfKey(((int)gu.StAction).ToString() + ((int)gu.StExpression).ToString() + ((int)gu.StDevice).ToString() + ((int)gu.StConnect).ToString() + newInterfase.ToString() + gu.Mooved.ToString());
            clb = LV.BackColor;
            
            // Unplaced units are grey in the list font, and ItemDrag checks this grey colour to
            // allow placing them. Placed units are bold in the view's fore colour.
            if (gu.GeographCoordinat.IsEmpty)
            {
                cl = SystemColors.GrayText;
                fn = LV.Font;
            }
            else
            {
                cl = LV.ForeColor;
                fn = new Font(LV.Font, FontStyle.Bold);
            }
            gu.LVItem = new ListViewItem(new string[] { 
                                    (TempStr.Length>25)?TempStr.Substring(0,21)+" ...":TempStr,
                                    txtGu3, 
                                    txtGu4,
                                    txtGu5
                                },
                                    Indx, cl, clb, fn);
            gu.LVItem.ToolTipText = TempStr;
            gu.LVItem.Tag = gu;
            LV.Items.Add(gu.LVItem);
        }
        /// <summary>
        /// Refreshes the same fields GUtoListView sets on an existing row, then re-sorts the view
        /// with whatever sorter it has.
        /// </summary>
        private void UpdateGUinListView(GuardUnit gu, ListView LV)
        {
            if (gu.LVItem != null)
            {
                string txtGu7;
                Color cl;Color clb;
                Font fn;

                txtGu7 = ((int)gu.StAction).ToString() + ((int)gu.StExpression).ToString() + ((int)gu.StDevice).ToString() + ((int)gu.StConnect).ToString() + newInterfase.ToString() + gu.Mooved.ToString();
                gu.LVItem.ImageIndex = imageList1.Images.IndexOfKey(txtGu7);
                string TempStr = "№ " + gu.NumObj.ToString("0000") + "  " + gu.ToolTipText;
                gu.LVItem.SubItems[0].Text = (TempStr.Length > 25) ? TempStr.Substring(0, 21) + " ..." : TempStr;

                gu.LVItem.SubItems[1].Text = (5 - (int)gu.StProcessing).ToString() + (5 - (int)gu.StExpression).ToString() + (5 - (int)gu.StConnect).ToString() + (5 - (int)gu.StDevice).ToString() + (5 - (int)gu.StAction).ToString();
                gu.LVItem.SubItems[2].Text = gu.NumObj.ToString("0000");
                gu.LVItem.SubItems[3].Text = gu.ToolTipText;
                gu.LVItem.ToolTipText = TempStr;


                clb = LV.BackColor;
                if (gu.GeographCoordinat.IsEmpty)
                {
                    cl = SystemColors.GrayText;
                    fn = LV.Font;
                }
                else
                {
                    cl = LV.ForeColor;
                    fn = new Font(LV.Font, FontStyle.Bold);
                }
                gu.LVItem.Font = fn;
                gu.LVItem.ForeColor = cl;
                gu.LVItem.BackColor = clb;
                //после проверки нужно отсортировать элементы списка
                LV.Sort();
            }
        }
        /// <summary>
        /// Decides from the view's Tag filter whether the unit belongs in the list, adds or relinks
        /// its row when it does, and removes it when it does not. It returns false when no filter
        /// is loaded.
        /// </summary>
        private bool ValidateGUinListView(GuardUnit gu, ListView LV)//проверка нужно ли добавлять gu в LV
        {
            if (LV.Tag == null) return false;
            bool fl = false;
            switch ((enumFiltrGU)LV.Tag)
            {
                case enumFiltrGU.All:
                    fl = true;
                    break;
                case enumFiltrGU.InStartProcessing:
                    if (gu.StProcessing == enumStatusProcessing.W_New)
                        fl = true;
                    break;
                case enumFiltrGU.InProcessing:
                    if (gu.StProcessing > enumStatusProcessing.None)
                        fl = true;
                    break;
                case enumFiltrGU.InAlarm:
                    if (gu.StExpression > enumStatusExpression.None)
                        fl = true;
                    break;
                case enumFiltrGU.InBadOrder:
                    if (gu.StDevice == enumStatusDevice.Bad)
                        fl = true;
                    break;
                case enumFiltrGU.WhenConnectionIsBroken:
                    if (gu.StConnect == enumStatusConnect.Bad)
                        fl = true;
                    break;
                case enumFiltrGU.Static:
                    if (!gu.Mooved)
                        fl = true;
                    break;
                case enumFiltrGU.Moove:
                    if (gu.Mooved)
                        fl = true;
                    break;
            }
            if (fl)
            {
                bool fla = false;
                // Without a link, the rows are searched by Tag so an existing row is relinked
                // instead of duplicated.
                if (gu.LVItem == null)//если ссылка не проставлена проверяем содержится ли такая уже в списке
                {
                    
                    fla = true;
                    //если gu отсутствует в листе проверяем имеется ли там просто объекты
                    foreach (object g in LV.Items)
                    {
                        ListViewItem aLVItem = (ListViewItem)g;
                        if (aLVItem.Tag == null) LV.Items.Remove(aLVItem);
                        else if ((GuardUnit)aLVItem.Tag == gu)
                        {
                            //если объект найден по tag проставляем ссылку и выходим
                            gu.LVItem = aLVItem;
                            fla = false;
                        }
                    }
                }
                else
                {
                    if (!LV.Items.Contains(gu.LVItem)) fla = true;//просто отсутствует
                }
                // The row is added only when no existing row was found.
                if (fla)
                    GUtoListView(gu, LV);
            }
            else
            {
                // A unit outside the filter loses its row and its link.
                if (gu.LVItem != null)
                {
                    if (LV.Items.Contains(gu.LVItem))
                    {
                        LV.Items.Remove(gu.LVItem);
                        gu.LVItem = null;
                    }
                }
                else
                {
                    foreach (object g in LV.Items)
                    {
                        ListViewItem aLVItem=(ListViewItem)g;
                        if ((GuardUnit)aLVItem.Tag == gu) LV.Items.Remove(aLVItem);
                    }
                }
            }
            return fl;
        }
        /// <summary>
        /// Passes list-view keys to the map handler, so Delete also works while the list has focus.
        /// </summary>
        void listViewExt_KeyDown(object sender, KeyEventArgs e)
        {
            Console.WriteLine("listViewExt_KeyDown");
            OnKeyDown(e); 
        }
        void listViewExt_MouseLeave(object sender, EventArgs e)
        {
            Console.WriteLine("listView1_MouseLeave");

            // With hover selection, leaving the list would keep a highlighted row. It is cleared
            // when no drag is active and nothing is selected.
            if (editModeGU == enumEditModeGU.None)
                if (selectedGU == null)
                    listViewExt.SelectedItems.Clear();
        }
        void listViewExt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewExt.SelectedItems.Count > 0)
            {
                // Writes the field directly, so neither ChangeSelectedGU nor frame recolouring
                // happens; the map is only repainted.
                selectedGU = listViewExt.SelectedItems[0].Tag as GuardUnit;
                this.Invalidate();
            }
        }
        void listViewExt_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listViewExt.SelectedItems.Count > 0)
            {
                GuardUnit gu = listViewExt.SelectedItems[0].Tag as GuardUnit;
                if (gu != null)
                {
                    // Centres on the unit one level below maxzoom, and only if the unit has a
                    // coordinate.
                    if (!gu.GeographCoordinat.IsEmpty) SetCentr(gu.GeographCoordinat, maxzoom - 1);
                }
            }
        }
        void listViewExt_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (editMode)
                if (e.Button == MouseButtons.Left)
                {
                    // BeginDrag is set first so the map's mouse handlers ignore the drag. Only
                    // grey, unplaced rows then switch to SetKoordinate with their unit, and
                    // OnMouseUp completes the placement.
                    editModeGU = enumEditModeGU.BeginDrag;
                    ListViewItem aListViewItem = e.Item as ListViewItem;
                    //если объект не имеет координат то можно его перетягивать
                    if (aListViewItem.ForeColor == SystemColors.GrayText)
                    {
                        selectedGU = aListViewItem.Tag as GuardUnit;
                        Cursor = Cursors.Hand;
                        editModeGU = enumEditModeGU.SetKoordinate;
                    }
                }
        }
        /// <summary>
        /// Sets only the title of the inherited toolTip1, since InitializeComponent gives the
        /// control a tooltip text of a single space.
        /// </summary>
        protected void ShowToolTip(string textToolTip)
        {
            if (toolTip1 != null)
            {
                toolTip1.ToolTipTitle = textToolTip;
                toolTip1.Active = true;
            }
        }
        protected void HideToolTip()
        {
            if (toolTip1 != null) toolTip1.Active = false;
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer setup: DPI scaling, a default size of 540x445 and a placeholder tooltip on the
        /// control.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MapsUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "MapsUC";
            this.Size = new System.Drawing.Size(540, 445);
            this.toolTip1.SetToolTip(this, " ");
            this.ResumeLayout(false);

        }
    }
}
