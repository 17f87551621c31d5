/*
 * Wraps a GraphPanel (graphPanel1) in an editor control that adds a toolbar, line, colour and font
 * pickers, canvas-size controls, file open and save, and printing. Tool buttons only set
 * graphPanel1.ActionEl. When the panel reports a drawn rectangle through GiveCoordinates, the
 * handler builds the element for that action from the current picker values. Interactive icons
 * first pass through the AddingActIcon event, where the host fills in ids, name and status or
 * cancels. The Schema property moves the whole drawing between a GraphSchema object and the panel.
 * EditMode switches between the full editor and a view mode that only zooms and scrolls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Drawing.Printing;

namespace Ixtario.Controls
{
    /// <summary>
    /// Категория элемента
    /// </summary>
    public enum enumElCategory
    {
        /// <summary>
        /// Все
        /// </summary>
        All=0,
        /// <summary>
        /// Интерактивные
        /// </summary>
        Interactive,
        /// <summary>
        /// Простые
        /// </summary>
        Simple
    }

    /// <summary>
    /// Редактор графических объектов
    /// </summary>
    public partial class GraphEditor : UserControl
    {
        //Положение панели graphPanel1 в области прокрутки panel2
        private Point PozGP = new Point(0, 0);
        //Перемещение панели мышью в режиме просмотра
        private bool flMove;
        //Элементы управления шрифтом заполняются из текущего элемента
        private bool flLoadFontFromControl;
        //Номер поля из TableRelayFields для текстового или графического поля из БД
        private int indexAddField = -1;
        //Класс шаблона добавляемой иконки
        private int idAddIcon;

        /// <summary>
        /// Each item in the width list gets a preview image drawn with its index as pen width, so
        /// index 0 gets a blank image. Each item in the style list gets a preview drawn with its
        /// index cast to DashStyle. The wheel handler is attached in code, and ConfigurationEditor
        /// runs last so the toolbar matches the panel's initial EditMode.
        /// </summary>
        public GraphEditor()
        {
            InitializeComponent();
            for (int i = 0; i < vComboBox1.Items.Count; i++)
                imageList1.Images.Add(LineSample(i, System.Drawing.Drawing2D.DashStyle.Solid));
            // The index is cast directly to DashStyle (Solid=0, Dash=1, Dot=2, DashDot=3,
            // DashDotDot=4), so the combo items must keep that enum order. The same cast is used
            // when new elements are created.
            for (int i = 0; i < vComboBox2.Items.Count; i++)
                imageList2.Images.Add(LineSample(1, (System.Drawing.Drawing2D.DashStyle)i));
            // GiveCoordinates uses the width index directly as the pen width, so selecting index 1
            // makes new elements start with a 1-pixel line.
            vComboBox1.SelectedIndex = 1;
            vComboBox2.SelectedIndex = 0;
            // The size items are strings, so the default is chosen by the text "8" to match the
            // Arial 8 font set on the next line.
            comboBox1.SelectedItem = "8";
            vFontComboBox1.SelectedFont = new Font("Arial", 8);
            graphPanel1.MouseWheel += new MouseEventHandler(graphPanel1_MouseWheel);
            ConfigurationEditor();
        }

        //Образец линии для списков толщины и вида линии
        private static Bitmap LineSample(int width, System.Drawing.Drawing2D.DashStyle style)
        {
            // The sample is 60x10 with the line drawn across the full width at y=5, the vertical
            // middle. When the width is 0 or less, the bitmap is returned untouched, which gives
            // the blank "no line" entry.
            Bitmap b = new Bitmap(60, 10);
            if (width > 0)
            {
                Graphics g = Graphics.FromImage(b);
                Pen p = new Pen(Color.Black, width);
                p.DashStyle = style;
                g.DrawLine(p, 0, 5, 60, 5);
                g.Dispose();
            }
            return b;
        }

        #region Свойства
        /// <summary>
        /// Схема: графическое представление, таблица связей и координаты интерактивных элементов
        /// </summary>
        public GraphSchema Schema
        {
            // Each read rebuilds the schema from the panel: serialized map bytes, the relation
            // table, and a fresh list of every IconAct element with the centre of its two corner
            // points. For example, corners (10,20) and (30,60) give (20,40), and integer division
            // truncates odd sums. The same schema instance stored in the field is updated and
            // returned.
            get
            {
                schema.ArrMap = graphPanel1.MapToArray();
                schema.TableRelayElements = graphPanel1.TableRelayElements;
                // A new list is built on every read, so icons removed from the panel never linger
                // in it.
                schema._listEll = new System.Collections.Generic.List<listIdEllXY>();
                foreach (GraphEllement ge in graphPanel1._GraphObjects)
                    if (ge.TypeEl == enumTypeGrahpElement.IconAct)
                        schema._listEll.Add(new listIdEllXY(ge.IdEl, (ge.KoordEl[0].X + ge.KoordEl[1].X) / 2, (ge.KoordEl[0].Y + ge.KoordEl[1].Y) / 2));
                return schema;
            }
            set
            {
                // A null value is replaced by an empty GraphSchema so the steps below always have
                // a table and map to read.
                schema = value == null ? new GraphSchema() : value;
                graphPanel1.ClearGraphObjects();
                graphPanel1.TableRelayElements = schema.TableRelayElements;
                // EditMode is forced to true only while MapFromArray runs and is then restored, so
                // loading happens in edit mode whatever mode the control is showing.
                bool editMode = graphPanel1.EditMode;
                graphPanel1.EditMode = true;
                graphPanel1.MapFromArray(schema.ArrMap);
                graphPanel1.EditMode = editMode;
                // Loading a schema clears the change flag, so a freshly assigned schema does not
                // count as edited.
                graphPanel1.EditedIt = false;
                // Reassigning the panel's own loaded size through Holst copies it into the size
                // controls and re-runs the layout of panel2.
                Holst = new Size(graphPanel1.BeginWidth, graphPanel1.BeginHeight);
            }
        }

        /// <summary>
        /// Режим редактирования (false - просмотр)
        /// </summary>
        public bool EditMode
        {
            get { return graphPanel1.EditMode; }
            set
            {
                // The panel is switched first because ConfigurationEditor reads
                // graphPanel1.EditMode. The resize handler then relays out the panel for the new
                // mode.
                graphPanel1.EditMode = value;
                ConfigurationEditor();
                panel2_Resize(panel2, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Признак изменения схемы
        /// </summary>
        public bool EditStatusOfPanel
        {
            get { return graphPanel1.EditedIt; }
            set { graphPanel1.EditedIt = value; }
        }

        /// <summary>
        /// Разрешено ли менять размер и фон холста
        /// </summary>
        public bool EnableEditHolst
        {
            get { return frHolst.Enabled; }
            set { frHolst.Enabled = value; }
        }

        /// <summary>
        /// Размер холста
        /// </summary>
        public Size Holst
        {
            get { return new Size(graphPanel1.BeginWidth, graphPanel1.BeginHeight); }
            set
            {
                // The panel size is set first, and the size controls are then filled from the
                // panel's values rather than from the argument.
                graphPanel1.BeginWidth = value.Width;
                graphPanel1.BeginHeight = value.Height;
                widthHolst.Value = graphPanel1.BeginWidth;
                heightHolst.Value = graphPanel1.BeginHeight;
                panel2_Resize(panel2, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Фоновое изображение холста
        /// </summary>
        public Bitmap Picture
        {
            get { return graphPanel1.HolstPicture; }
            set
            {
                // After a new background picture is set, the canvas size is read back into the
                // size controls. Unlike Holst, this setter does not call panel2_Resize.
                graphPanel1.HolstPicture = value;
                widthHolst.Value = graphPanel1.BeginWidth;
                heightHolst.Value = graphPanel1.BeginHeight;
            }
        }

        /// <summary>
        /// События мыши только от интерактивных иконок
        /// </summary>
        public bool MouseIconOnly
        {
            get { return mouseIconOnly; }
            set { mouseIconOnly = value; }
        }

        /// <summary>
        /// Печатать имя документа над схемой
        /// </summary>
        public bool PrintDocumentName
        {
            get { return printDocumentName; }
            set { printDocumentName = value; }
        }

        /// <summary>
        /// Имя документа для печати
        /// </summary>
        public string DocumentName
        {
            get { return documentName; }
            set { documentName = value; }
        }

        /// <summary>
        /// Таблица связей графических элементов с полями
        /// </summary>
        public DataTable TableRelayFields
        {
            get { return graphPanel1.TableRelayFields; }
            set { graphPanel1.TableRelayFields = value; }
        }

        /// <summary>
        /// Alias of TableRelayFields; both properties read and write graphPanel1.TableRelayFields.
        /// </summary>
        public DataTable _TableRelayFields
        {
            get { return TableRelayFields; }
            set { TableRelayFields = value; }
        }

        /// <summary>
        /// Текущая запись в TableRelayFields
        /// </summary>
        public int CurrentRowInTableRelayFields
        {
            get { return graphPanel1.CurrentRowInTableRelayFields; }
            set { graphPanel1.CurrentRowInTableRelayFields = value; }
        }

        /// <summary>
        /// Количество графических элементов схемы
        /// </summary>
        public int countGraphEl
        {
            get { return graphPanel1.CountGraphObjects; }
        }
        #endregion

        /// <summary>
        /// Очистить схему
        /// </summary>
        public void ClearMap()
        {
            // Relation rows are cleared only when the table exists, then all graphic objects are
            // removed and the panel is repainted. The schema field itself is left as it was.
            if (graphPanel1.TableRelayElements != null)
                graphPanel1.TableRelayElements.Rows.Clear();
            graphPanel1.ClearGraphObjects();
            graphPanel1.Invalidate();
        }

        /// <summary>
        /// Добавить шаблон иконки (см. GraphPanel.AddTemplateIcon)
        /// </summary>
        public void AddTemplateIcon(int idCl, bool flInter, Bitmap b, string nam, string toolT)
        {
            // The toolbar icon menus are filled in graphPanel1_TemplateIconsChanged when the panel
            // reports a template change.
            graphPanel1.AddTemplateIcon(idCl, flInter, b, nam, toolT);
        }

        /// <summary>
        /// Состав панели инструментов по режиму и текущему элементу
        /// </summary>
        private void ConfigurationEditor()
        {
            // In view mode only the File, Help, Back and Forward buttons stay visible. Group and
            // Ungroup are skipped by the loop and hidden in view mode, while their visibility in
            // edit mode is left to other code.
            bool em = graphPanel1.EditMode;
            foreach (ToolStripItem it in toolStrip1.Items)
                if (it != GroupButton && it != UnGroupButton)
                    it.Visible = em || it == FileDropDownButton || it == HelpButton || it == btnBack || it == btnForward;
            if (!em) GroupButton.Visible = UnGroupButton.Visible = false;
            OpenMenuItem.Visible = em;
            SaveMenuDB.Visible = em;
            ToolPanelMenuItem.Visible = em;
            // The side tool panel appears only in edit mode and only while its menu item is
            // checked.
            panel1.Visible = em && ToolPanelMenuItem.Checked;
            if (!em) return;
            // The coverage-zone button works only on an interactive icon, and copy needs any
            // current element. The steps below run only in edit mode.
            ZoneButton.Enabled = graphPanel1.GetCurrentEl() != null && graphPanel1.GetCurrentEl().TypeEl == enumTypeGrahpElement.IconAct;
            CopyButton.Enabled = graphPanel1.GetCurrentEl() != null;
            StringEl se = graphPanel1.GetCurrentEl() as StringEl;
            if (se != null)
            {
                // flLoadFontFromControl stays true while the font controls are filled from the
                // selected text element. This marks these changes as coming from the element
                // rather than from the user.
                flLoadFontFromControl = true;
                vFontComboBox1.SelectedFont = se.FontText;
                // The size is truncated to match the integer string items; for example, 10.5
                // selects "10".
                comboBox1.SelectedItem = ((int)se.FontText.Size).ToString();
                checkBox6.Checked = se.FontText.Bold;
                checkBox7.Checked = se.FontText.Italic;
                checkBox8.Checked = se.FontText.Underline;
                checkBox9.Checked = se.FontText.Strikeout;
                vColorPicker3.SelectedColor = se.ColorFont;
                flLoadFontFromControl = false;
            }
        }

        /// <summary>
        /// Масштаб в режиме просмотра: изменить ширину панели на delta точек
        /// </summary>
        private void Zoom(int delta)
        {
            // A zero canvas size would make the aspect ratio divide by zero, and widths under 10
            // pixels are refused.
            if (graphPanel1.BeginWidth <= 0 || graphPanel1.BeginHeight <= 0) return;
            if (graphPanel1.Width + delta < 10) return;
            graphPanel1.Width += delta;
            // Height follows the canvas aspect ratio. For example, a canvas of 800x600 and a width
            // of 400 plus delta 12 give width 412 and height 309.
            graphPanel1.Height = (int)(graphPanel1.Width * ((float)graphPanel1.BeginHeight / (float)graphPanel1.BeginWidth));
            // A panel smaller than panel2 is centred; otherwise it is placed at the current scroll
            // offset.
            graphPanel1.Left = graphPanel1.Width < panel2.Width ? (panel2.Width - graphPanel1.Width) / 2 : panel2.AutoScrollPosition.X;
            graphPanel1.Top = graphPanel1.Height < panel2.Height ? (panel2.Height - graphPanel1.Height) / 2 : panel2.AutoScrollPosition.Y;
            graphPanel1.Invalidate();
        }

        /// <summary>
        /// Сдвиг схемы мышью в режиме просмотра
        /// </summary>
        private void MoveGP(int dx, int dy)
        {
            // AutoScrollPosition reads back negative values but must be set with positive ones,
            // hence the negation. For example, a reading of (-50,-30) with dx=10 and dy=0 sets
            // (60,30).
            panel2.AutoScrollPosition = new Point(-panel2.AutoScrollPosition.X + dx, -panel2.AutoScrollPosition.Y + dy);
        }

        #region Кнопки панели инструментов
        //Новый элемент: действие в Tag пункта меню
        private void newElementMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's Tag holds the enumActionEl value as an integer.
            graphPanel1.ActionEl = (enumActionEl)Convert.ToInt32(((ToolStripItem)sender).Tag);
        }

        //Новая иконка по шаблону: класс в Tag, интерактивная - из меню IconActMenuItem
        private void dropDownItemIcon_Click(object sender, EventArgs e)
        {
            ToolStripItem it = (ToolStripItem)sender;
            // Tag holds the template's IdClass. TemplateIconsChanged gives each dropdown item its
            // parent menu's Name, so comparing Name tells interactive icons from plain ones.
            idAddIcon = Convert.ToInt32(it.Tag);
            graphPanel1.ActionEl = it.Name == IconActMenuItem.Name ? enumActionEl.newActIcon : enumActionEl.newIcon;
        }

        private void MarkButton_Click(object sender, EventArgs e)
        {
            graphPanel1.ActionEl = enumActionEl.Mark;
        }

        private void SelectedButton_Click(object sender, EventArgs e)
        {
            graphPanel1.ActionEl = enumActionEl.Select;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            if (ClickHelp != null)
                ClickHelp(this, e);
        }

        //Навигация: направление в Tag кнопки (enumNavigate)
        private void NavigateButton_Click(object sender, EventArgs e)
        {
            // The clicked button is passed as sender instead of this, so the host can read its
            // Tag.
            if (ClickNavigate != null)
                ClickNavigate(sender, e);
        }

        private void SaveMenuDB_Click(object sender, EventArgs e)
        {
            if (ClickSaveInDB != null)
                ClickSaveInDB(this, e);
        }

        private void PrintMenuItem_Click(object sender, EventArgs e)
        {
            // Each click creates a new print form, with an empty title when no document name is
            // set. Its page printing goes to f1_PrintPage.
            f1 = new FrmPrint(documentName == null ? "" : documentName);
            f1.PrintPage += new FrmPrint.DelegatOfPrintPage(f1_PrintPage);
            f1.ShowDialog();
        }

        private void ToolPanelMenuItem_Click(object sender, EventArgs e)
        {
            panel1.Visible = ToolPanelMenuItem.Checked;
        }

        //Фоновое изображение холста из файла
        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            // The picture goes through the Picture setter, so the size controls are refreshed from
            // the panel.
            openFileDialog1.Filter = "Изображения (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                Picture = new Bitmap(openFileDialog1.FileName);
        }

        private void tbnDelBmp_Click(object sender, EventArgs e)
        {
            Picture = null;
        }
        #endregion

        /// <summary>
        /// The panel reports the drawn rectangle e plus the drag's start point bp and end point ep.
        /// By default the element gets the rectangle's top-left and bottom-right corners. Every
        /// branch takes pen width from vComboBox1's index, line colour from vColorPicker1, fill
        /// from vColorPicker2 and dash style from vComboBox2's index, and the element id is 0.
        /// </summary>
        private void graphPanel1_GiveCoordinates(object source, Rectangle e, Point bp, Point ep)
        {
            GraphPanel gp = source as GraphPanel;
            if (gp == null) return;
            Point[] pt=new Point[2];
            pt[0] = new Point(e.X, e.Y);
            pt[1] = new Point(e.Right, e.Bottom);

            Font font;
            LineEl line;
            RectangleEl r;
            EllipseEl el;
            ArcEl arc;
            PieEl pie;
            MultyLineEl ml;
            MultyLineEl newMl;
            int i;
            PoligonEl poligon;
            PoligonEl newPoligon;
            StringEl stringElement;
            Bitmap bmp;
            PictureEl pic;
            StringEl stringElementBD;
            PictureEl picBD;
            TemplateIcon ti;
            int idExmpl;
            int idClass;
            int idClassExmpl;
            string name;
            string num;
            enumStatusOfElement status;
            bool flInteract;
            switch (gp.ActionEl)
            {
                #region newLine
                case enumActionEl.newLine:
                    // A line uses the drag's start and end points rather than the rectangle
                    // corners, so it keeps the direction in which it was drawn.
                    pt = new Point[2];
                    pt[0] = bp;
                    pt[1] = ep;
                    line = new LineEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor);
                    line.LineStyle =(System.Drawing.Drawing2D.DashStyle) vComboBox2.SelectedIndex;
                    gp.AddGraphElement(line);

                    break;
                #endregion

                #region newRectangle
                case enumActionEl.newRectangle:
                    r = new RectangleEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor);
                    r.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(r);                    
                    break;
                #endregion

                #region newEllipse
                case enumActionEl.newEllipse:
                    el = new EllipseEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor);
                    el.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(el);
                    break;
                #endregion

                #region newArc
                case enumActionEl.newArc:
                    // A new arc starts at angle 0 with a 90-degree sweep; the pie below uses the
                    // same defaults.
                    arc = new ArcEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, 0, 90);
                    arc.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(arc);
                    break;
                #endregion

                #region newPie
                case enumActionEl.newPie:
                    pie = new PieEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor, 0, 90);
                    pie.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(pie);
                    break;
                #endregion

                #region newMultyLine
                case enumActionEl.newMultyLine:
                    pt = new Point[2];
                    pt[0] = new Point(e.X, e.Y);
                    pt[1] = new Point(e.Right, e.Bottom);
                    // The multi-line is added empty, with the second argument true. If the panel
                    // then has a current element that is a MultyLineEl, it receives the
                    // rectangle's two corners as its first points. The type check skips the points
                    // when the current element is something else.
                    ml = new MultyLineEl(0, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor);
                    ml.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(ml,true);
                    if (gp.IndexSelectEl != -1)
                    {
                        newMl = gp.GetCurrentEl() as MultyLineEl;
                        if (newMl != null)
                        {
                            for (i = 0; i < pt.Length; i++)
                            {
                                newMl.AddPoint(pt[i]);
                            }
                        }
                    }

                    break;
                #endregion

                #region newRegion
                case enumActionEl.newRegion:
                    // The region starts as a right triangle: top-left, bottom-left and
                    // bottom-right corners. For example, rectangle (10,10,40,20) gives (10,10),
                    // (10,30) and (50,30).
                    pt = new Point[3];
                    pt[0] = new Point(e.X, e.Y);
                    pt[1] = new Point(e.X, e.Bottom);
                    pt[2] = new Point( e.Right, e.Bottom);
                    poligon = new PoligonEl(0,  vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor);
                    poligon.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(poligon,true);
                    if (gp.IndexSelectEl != -1)
                    {
                        newPoligon = gp.GetCurrentEl() as PoligonEl;
                        if (newPoligon != null)
                        {
                            for (i = 0; i < pt.Length; i++)
                            {
                                newPoligon.AddPoint(pt[i]);
                            }
                        }
                    }

                    break;
                #endregion

                #region newString
                case enumActionEl.newString:
                    // New text always starts in Arial 8 with empty text and black colour, whatever
                    // the font controls show. Its alignment comes from AllignTextButton's Tag.
                    font=new Font("Arial",8, FontStyle.Regular);
                    stringElement = new StringEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor, font, "", Color.Black, (enumAllignText)Convert.ToInt32(AllignTextButton.Tag));
                    stringElement.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(stringElement);
                    // The direct cast relies on AddGraphElement having made the new text element
                    // current before it is opened for typing.
                    gp.LoadTextBox((StringEl)graphPanel1.GetCurrentEl());
                    break;
                #endregion

                #region newPicture
                case enumActionEl.newPicture:
                    // The picture starts with no bitmap and is then opened in the picture editor,
                    // which again relies on the new element being current.
                    bmp = null;
                    pic = new PictureEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, bmp);

                    pic.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                    gp.AddGraphElement(pic);
                    gp.LoadFotoEditor((PictureEl)graphPanel1.GetCurrentEl());
                    break;
                #endregion

                #region newStringBD

                case enumActionEl.newStringBD:
                    // A database-bound element is created only if a field index was chosen
                    // beforehand. The index is reset to -1 afterwards, so each field choice places
                    // exactly one element.
                    if (indexAddField != -1)
                    {
                        font = new Font("Arial", 8, FontStyle.Regular);

                        stringElementBD = new StringEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, vColorPicker2.SelectedColor, font, indexAddField, Color.Black, (enumAllignText)Convert.ToInt32(AllignTextButton.Tag));
                        stringElementBD.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                        gp.AddGraphElement(stringElementBD);
                        indexAddField = -1;
                    }
                    break;
                #endregion

                #region newPictureBD

                case enumActionEl.newPictureBD:
                    if (indexAddField != -1)
                    {
                        picBD = new PictureEl(0, pt, vComboBox1.SelectedIndex, vColorPicker1.SelectedColor, indexAddField);
                        picBD.LineStyle = (System.Drawing.Drawing2D.DashStyle)vComboBox2.SelectedIndex;
                        gp.AddGraphElement(picBD);
                        indexAddField = -1;
                    }
                    break;
                #endregion

                #region newActIcon

                case enumActionEl.newActIcon:
                    // The template comes from idAddIcon, which was set by the icon menu click. A
                    // non-interactive template leaves the handler without adding anything.
                    ti = graphPanel1.FindTemplateIcon(idAddIcon);
                    if (ti != null)
                    {
                       if (!ti.FlInteract) return;
                       
                        idExmpl = 0;
                        idClass = 0;
                        idClassExmpl = 0;
                        name = ti.Name;
                        num = "";
                        status = enumStatusOfElement.None;
                        flInteract = false;
                        // The host's AddingActIcon handler fills in the instance id, class ids,
                        // name, tooltip and status. Setting flInteract to true cancels the
                        // addition.
                        if (AddingActIcon != null)
                            AddingActIcon(this, idAddIcon, ref idExmpl, ref idClass, ref idClassExmpl, ref name, ref num, ref status, ref flInteract);
                        if (!flInteract)
                        {
                            // The icon keeps both the template's class (ti.IdClass) and the class
                            // id returned by the handler.
                            IconEl icon = new IconEl(idExmpl, pt, ti.Bmp, ti.IdClass, idClass, name, num);
                            icon.Status = status;
                            icon.IdClassExmpl = idClassExmpl;
                            graphPanel1.AddGraphElement(icon);
                        }
                    }

                    break;
                #endregion


                #region newIcon

                case enumActionEl.newIcon:
                    TemplateIcon ti1 = graphPanel1.FindTemplateIcon(idAddIcon);
                    if (ti1 != null)
                    {
                        // Plain icons refuse interactive templates and are created with id 0, the
                        // template's name and status None.
                        if (ti1.FlInteract) return;
                        IconEl icon = new IconEl(0, pt, ti1.Bmp, ti1.IdClass, ti1.Name);
                        icon.Status = enumStatusOfElement.None;
                        graphPanel1.AddGraphElement(icon);
                    }
                    break;
                #endregion
            }
        }


        /// <summary>
        /// Добавление интерактивного элемента
        /// </summary>
        /// <param name="idAddIcon">Id умного графического объекта (класс)</param>
        /// <param name="name">Наименованоие объекта прибора</param>
        /// <param name="toolTipe">Подсказка</param>
        /// <param name="idEl">Id экземпляра прибора в объекте</param>
        public void AddGraphElementInter(int idAddIcon,string name,string toolTipe, ref int idEl)
        {
            // Adds an interactive icon from code instead of by drawing. If the template is missing
            // or not interactive, idEl is left unchanged. Otherwise idEl is reset to 0 and returns
            // whatever the AddingActIcon handler put there, even when that handler cancels.
            TemplateIcon ti = graphPanel1.FindTemplateIcon(idAddIcon);
            if (ti != null)
            {
                if (!ti.FlInteract) return;
                idEl = 0;
                int idVdev = 0;
                int idExmpl = 0;
                string tempName = name;
                string num = toolTipe;
                enumStatusOfElement status = enumStatusOfElement.None;
                bool flInteract = false;
                if (AddingActIcon != null)
                    AddingActIcon(this, idAddIcon, ref idEl, ref idVdev, ref idExmpl, ref tempName, ref num, ref status, ref flInteract);
                if (!flInteract)
                {
                    Point[] pt = new Point[2];

                    // The icon is placed as a 20x20 square stacked by the current object count.
                    // For example, with 3 objects it spans (0,60) to (20,80).
                    pt[0] = new Point(0, graphPanel1.CountGraphObjects * 20);
                    pt[1] = new Point(20, graphPanel1.CountGraphObjects * 20 + 20);

                    IconEl icon = new IconEl(idEl, pt, ti.Bmp, ti.IdClass, idVdev, tempName, num);
                    icon.Status = status;
                    icon.IdClassExmpl = idExmpl;
                    graphPanel1.AddGraphElement(icon);
                }
            }
        }

        

        #region MouseWheel
        private void graphPanel1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (!graphPanel1.EditMode)
            {
                // In view mode a wheel notch (Delta 120) widens the panel by 12 pixels, and
                // turning it back narrows it by 12.
                Zoom(e.Delta / 10);
            }
            else
            {
                flMoov = true;
            }
        }
        #endregion

        private void graphPanel1_ChangeActionEl(object source, enumActionEl actEl)
        {
            // The Mark, Select and Zone buttons mirror the panel's current action. Any other
            // action leaves all three unchecked.
            if (actEl == enumActionEl.Mark)
                MarkButton.Checked = true;
            else
                MarkButton.Checked = false;

            if (actEl == enumActionEl.Select)
                SelectedButton.Checked = true;
            else
                SelectedButton.Checked = false;
            if (actEl==enumActionEl.addCoverageArea)
                ZoneButton.Checked=true;
            else
                ZoneButton.Checked = false;
        }

         #region Изменился выбор коллекции умных графических объектов
        private void graphPanel1_TemplateIconsChanged(object source, TemplateIcon e)
        {
            // A null template clears both icon menus. Otherwise the template becomes an entry in
            // the interactive or plain icon menu, depending on FlInteract.
            if (e == null)
            {
                IconActMenuItem.DropDownItems.Clear();
                IconMenuItem.DropDownItems.Clear();
            }
            else
            {
                if (e.FlInteract)
                {
                    IconActMenuItem.DropDownItems.Add(e.Name, e.Bmp);
                    // The entry's Tag holds the template class read by dropDownItemIcon_Click. Its
                    // Name is copied from the parent menu so the click handler can tell which menu
                    // it came from.
                    IconActMenuItem.DropDownItems[IconActMenuItem.DropDownItems.Count - 1].Tag = e.IdClass;
                    IconActMenuItem.DropDownItems[IconActMenuItem.DropDownItems.Count - 1].ToolTipText = e.ToolTip;
                    IconActMenuItem.DropDownItems[IconActMenuItem.DropDownItems.Count - 1].Name = IconActMenuItem.Name;
                    IconActMenuItem.DropDownItems[IconActMenuItem.DropDownItems.Count - 1].Click += new EventHandler(dropDownItemIcon_Click);
                }
                else
                {
                    IconMenuItem.DropDownItems.Add(e.Name, e.Bmp);
                    IconMenuItem.DropDownItems[IconMenuItem.DropDownItems.Count - 1].Tag = e.IdClass;
                    IconMenuItem.DropDownItems[IconMenuItem.DropDownItems.Count - 1].ToolTipText = e.ToolTip;
                    IconMenuItem.DropDownItems[IconMenuItem.DropDownItems.Count - 1].Name = IconMenuItem.Name;
                    IconMenuItem.DropDownItems[IconMenuItem.DropDownItems.Count - 1].Click += new EventHandler(dropDownItemIcon_Click);
                }
            }
        }
        #endregion

        private void graphPanel1_Edited(object source, EventArgs e)
        {
            // The event passes on the panel as source, not this control.
            if (ChangeEditStatus != null)
                ChangeEditStatus(source, e);
        }
        
        #region Событие AddingActIcon
        /// <summary>
        /// Делегат события AddingActIcon
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="idIcon">id умного элемента</param>
        /// <param name="idEl">Id экземпляра прибора в объекте</param>
        /// <param name="idVdev">Id прибора</param>
        /// <param name="idExmpl">id экземпляра об. прибора</param>
        /// <param name="name">Имя элемента</param>
        /// <param name="num">Подсказка</param>
        /// <param name="status">Статус объекта</param>
        /// <param name="flInteract">Флаг. true - если пользователь отменил добавление.</param>
        public delegate void DelegatOfAddingActIcon(object sender, int idIcon, ref int idEl, ref int idVdev, ref int idExmpl, ref string name, ref string num, ref enumStatusOfElement status,ref bool flInteract);

        /// <summary>
        /// Происходит перед добалвением интерактивного объекта. Установка параметров объекта. 
        /// </summary>
        public event DelegatOfAddingActIcon AddingActIcon;


        #endregion

        #region Событие Deleting
        /// <summary>
        /// Делегат события Deleting
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="objDel">Удаляемый интерактивный объект</param>
        /// <param name="flDelete">Флаг. true - если пользователь разрешает удаление.</param>
        /// <param name="flDeleteGrObject">Флаг удаления графического объекта</param>
        public delegate void DelegatOfDeleting(object sender, object objDel,ref bool flDelete,ref bool flDeleteGrObject);
        /// <summary>
        /// Происходит перед удалением интерактивного объекта. 
        /// </summary>
        public event DelegatOfDeleting Deleting;
        #endregion

        #region Событие AddedCoverageArea
        /// <summary>
        /// Делегат события AddedCoverageArea
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="idZone">Id объекта</param>
        /// <param name="selected">Флаг selected</param>
        /// <param name="selectedUser">Флаг selectedUser</param>
        public delegate void DelegatOfAddedCoverageArea(object sender, int idZone, bool selected, bool selectedUser);
        /// <summary>
        /// Добавление зоны покрытия Возникает когда было создано пользователем новое графическое отображение
        /// </summary>
        public event DelegatOfAddedCoverageArea AddedCoverageArea;

        #endregion

        #region Событие ChangeEditStatus
        /// <summary>
        /// Делегат события ChangeEditStatus
        /// </summary>
        /// <param name="source">Источник события</param>
        /// <param name="e">Системные данные</param>
        public delegate void DelegatOfChangeEditStatus(object source, EventArgs e);

        /// <summary>
        /// Событие изменения состояния редактора (был отредактирован объект)
        /// </summary>
        public event DelegatOfChangeEditStatus ChangeEditStatus;


        #endregion

        #region Событие PrintPage
        /// <summary>
        /// Делегат события PrintPage
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        /// <param name="graphPanel">Панель с графическим объектом</param>
        public delegate void DelegatOfPrintPage(object sender, ref PrintPageEventArgs e,GraphPanel graphPanel);

        /// <summary>
        /// Событие печати страницы
        /// </summary>
        public event DelegatOfPrintPage PrintPage;
        #endregion

        #region Событие ClickHelp
        /// <summary>
        /// Делегат события ClickHelp
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        public delegate void DelegatOfClickHelp(object sender, EventArgs e);
        /// <summary>
        /// Событие нажатия на кнопку "Помощь"
        /// </summary>
        public event DelegatOfClickHelp ClickHelp;
        #endregion
        
        #region Событие ClickNavigate
        /// <summary>
        /// Делегат события ClickNavigate
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        public delegate void DelegatOfClickNavigate(object sender, EventArgs e);
        /// <summary>
        /// Событие нажатия на кнопку "Навигации"
        /// </summary>
        public event DelegatOfClickNavigate ClickNavigate;
        #endregion

        #region Событие ClickSaveInDB
        /// <summary>
        /// Делегат события ClickSaveInDB
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        public delegate void DelegatOfClickSaveInDB(object sender, EventArgs e);
        /// <summary>
        /// Событие нажатия на кнопку "Сохранить". Сохранить рисунок в БД.
        /// </summary>
        public event DelegatOfClickSaveInDB ClickSaveInDB;
        #endregion

        #region Событие MouseDownEllement
        /// <summary>
        /// Делегат события MouseDownEllement
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        /// <param name="objEl">графический объект</param>
        public delegate void DelegatOfMouseDownEllement(object sender, MouseEventArgs e, GraphEllement objEl);
        /// <summary>
        /// Событие возникает при нажатии клавиши мыши на графическом объекте
        /// </summary>
        public event DelegatOfMouseDownEllement MouseDownEllement;
        #endregion

        #region Событие MouseUpEllement
        /// <summary>
        /// Делегат события MouseUpEllement
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        /// <param name="objEl">графический объект</param>
        public delegate void DelegatOfMouseUpEllement(object sender, MouseEventArgs e, GraphEllement objEl);
        /// <summary>
        /// Событие возникает при отжатии клавиши мыши на графическом объекте
        /// </summary>
        public event  DelegatOfMouseUpEllement MouseUpEllement;
        #endregion

        #region Событие MouseClickEllement
        /// <summary>
        /// Делегат события MouseClickEllement
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        /// <param name="objEl">графический объект</param>
        public delegate void DelegatOfMouseClickEllement(object sender, MouseEventArgs e, GraphEllement objEl);
        /// <summary>
        /// Событие возникает при одиночном нажатии кнопки мыши на графическом объекте
        /// </summary>
        public event DelegatOfMouseClickEllement MouseClickEllement;
        #endregion

        #region Событие MouseDoubleClickEllement
        /// <summary>
        /// Делегат события MouseDoubleClickEllement
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Системные данные</param>
        /// <param name="objEl">графический объект</param>
        public delegate void DelegatOfMouseDoubleClickEllement(object sender, MouseEventArgs e, GraphEllement objEl);
        /// <summary>
        /// Событие возникает при двойном нажатии кнопки мыши на графическом объекте
        /// </summary>
        public event DelegatOfMouseDoubleClickEllement MouseDoubleClickEllement;
        #endregion

        #region PrintPage
        private void f1_PrintPage(object sender, ref PrintPageEventArgs e)
        {
            // A host PrintPage handler replaces the default drawing entirely and receives the
            // panel to draw from.
            if (PrintPage != null)
                PrintPage(this, ref e,graphPanel1);
            else
            {

                float width;
                float right;
                float left;

                float scaleX;
                float y;
                float x;
                
                // The default path scales the canvas to fit the printable area while keeping its
                // proportions, with a bold Arial 12 title above it when one is requested. Here y
                // holds the horizontal offset and x the vertical one.
                float beginWidth = graphPanel1.BeginWidth;
                float beginHeight = graphPanel1.BeginHeight;
                Font printFont = new Font("Arial", 12, FontStyle.Bold);

                // With a title, left holds one font height. The vertical budget subtracts twice
                // that amount.
                if (printDocumentName && documentName != "")
                    left = printFont.Height;
                else
                    left = 0;
                if (e.PageSettings.Landscape)
                {

                    // In landscape, the paper's Height minus the top and bottom margins is used as
                    // the horizontal extent (width). The paper's Width minus the side margins and
                    // title space is used as the vertical extent (right).
                    right = e.PageSettings.PaperSize.Width - e.PageSettings.Margins.Right - e.PageSettings.Margins.Left - left * 2;
                    width = e.PageSettings.PaperSize.Height - e.PageSettings.Margins.Bottom - e.PageSettings.Margins.Top;

                    // Scale first fits the width; if the scaled height exceeds right - 2*left,
                    // scale is refitted to the height instead.
                    scaleX = (width) / beginWidth;
                    if (beginHeight * scaleX > right - left * 2)
                        scaleX = (right - left * 2) / beginHeight;

                    y = e.PageSettings.Margins.Top + (width - beginWidth * scaleX) / 2;
                    x = e.PageSettings.Margins.Left + (right - beginHeight * scaleX) / 2 + left * 2;
                }
                else
                {
                    // Portrait example with paper 827x1169, all margins 100, no title and a canvas
                    // of 800x600: width=627, right=969, scale=0.78375, and the scaled height
                    // 470.25 fits. That gives y=100 and x=100+(969-470.25)/2=349.375.
                    width = e.PageSettings.PaperSize.Width - e.PageSettings.Margins.Right - e.PageSettings.Margins.Left;
                    right = e.PageSettings.PaperSize.Height - e.PageSettings.Margins.Bottom - e.PageSettings.Margins.Top - left * 2;
                    scaleX = (width) / beginWidth;
                    if (beginHeight * scaleX > right - left * 2)
                        scaleX = (right - left * 2) / beginHeight;

                    y = e.PageSettings.Margins.Left + (width - beginWidth * scaleX) / 2;
                    x = e.PageSettings.Margins.Top + (right - beginHeight * scaleX) / 2 + left * 2;

                }
                // The page is reset and filled with the panel's background. Clipping to the scaled
                // canvas rectangle keeps drawing inside it.
                e.Graphics.ResetTransform();
                e.Graphics.Clear(graphPanel1.BackColor);
                if (printDocumentName && documentName != "")
                {
                    // The title starts at the canvas's left edge, two font heights above its top.
                    PointF ptText = new PointF(y,x - left * 2);
                    e.Graphics.DrawString(documentName, printFont, (Brush)new SolidBrush(System.Drawing.Color.Black), ptText);

                }
                e.Graphics.Clip = new Region(new RectangleF(y,
                                                            x, beginWidth * scaleX, beginHeight * scaleX));
                // The panel draws itself at offset (y,x) with one scale factor for both axes.
                graphPanel1.PrintPicture(e.Graphics, y, x, scaleX);
            }
        }
        #endregion

        #region OpenMenuItem_Click
        private void OpenMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Карта объекта (*.lmp)|*.lmp";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The whole .lmp file is read into memory and loaded with MapFromArray after the
                // relation rows and objects are cleared. This menu item is visible only in edit
                // mode.
                FileStream fs = new FileStream(openFileDialog1.FileName, FileMode.Open);
                byte[] b = new byte[(int)fs.Length];
                fs.Read(b, 0, (int)fs.Length);
                fs.Close();
                if (graphPanel1.TableRelayElements != null)
                graphPanel1.TableRelayElements.Rows.Clear();
                graphPanel1.ClearGraphObjects();
                graphPanel1.MapFromArray(b);
                // The size controls take the canvas size stored in the loaded map.
                widthHolst.Value = (decimal)graphPanel1.BeginWidth;
                heightHolst.Value = (decimal)graphPanel1.BeginHeight;

                // A panel smaller than panel2 is centred; otherwise it is pinned to the top-left
                // corner.
                if (graphPanel1.Width < panel2.Width)
                    graphPanel1.Left = (panel2.Width - graphPanel1.Width) / 2;
                else
                    graphPanel1.Left = 0;
                if (graphPanel1.Height < panel2.Height)
                    graphPanel1.Top = (panel2.Height - graphPanel1.Height) / 2;
                else
                    graphPanel1.Top = 0;
            }
        }
        #endregion

        #region SaveMenuItem_Click
        private void SaveMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int size = 0;
                // FilterIndex is 1-based. Index 1 writes the raw map bytes, the same format as
                // Schema.ArrMap. Indexes 2 to 4 render the canvas at scale 1 into a bitmap of the
                // canvas size and save it as BMP, JPEG or PNG.
                if (saveFileDialog1.FilterIndex == 1)
                {
                    byte[] b = graphPanel1.MapToArray();
                    FileStream fs = new FileStream(saveFileDialog1.FileName, FileMode.Create);
                    fs.Write(b, 0, b.Length);
                    fs.Close();
                    size = b.Length;
                }
                else if (saveFileDialog1.FilterIndex == 2)
                {
                    Bitmap bmp = new Bitmap(graphPanel1.BeginWidth, graphPanel1.BeginHeight);
                    Graphics g = Graphics.FromImage(bmp);
                    g.Clear(graphPanel1.BackColor);
                    graphPanel1.PrintPicture(g,0,0,1);
                    bmp.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    System.IO.FileInfo fi = new System.IO.FileInfo(saveFileDialog1.FileName);
                    size = (int)fi.Length;
                }
                else  if (saveFileDialog1.FilterIndex == 3)
                {
                    Bitmap bmp = new Bitmap(graphPanel1.BeginWidth, graphPanel1.BeginHeight);
                    Graphics g = Graphics.FromImage(bmp);
                    g.Clear(graphPanel1.BackColor);
                    graphPanel1.PrintPicture(g,0,0,1);
                    bmp.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    System.IO.FileInfo fi = new System.IO.FileInfo(saveFileDialog1.FileName);
                    size = (int)fi.Length;
                }
                else if (saveFileDialog1.FilterIndex == 4)
                {
                    Bitmap bmp = new Bitmap(graphPanel1.BeginWidth, graphPanel1.BeginHeight);
                    Graphics g = Graphics.FromImage(bmp);
                    // The PNG branch draws without the Clear used in the other image branches, so
                    // the panel's BackColor is not painted first.
                    graphPanel1.PrintPicture(g,0,0,1);
                    bmp.Save(saveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Png);
                    System.IO.FileInfo fi = new System.IO.FileInfo(saveFileDialog1.FileName);
                    size = (int)fi.Length;
                }

                // The written size and file name go to the console only.
                Console.WriteLine(size + "  " + saveFileDialog1.FileName);
            }
        }
        #endregion

        #region getArrGraph
        public byte[] getArrGraph()
        {
            // Renders the canvas at 1:1 over its background colour and returns it as BMP-encoded
            // bytes. These are image bytes, not the map serialization from MapToArray.
            Bitmap bmp = new Bitmap(graphPanel1.BeginWidth, graphPanel1.BeginHeight);
            Graphics g = Graphics.FromImage(bmp);
            g.Clear(graphPanel1.BackColor);
            graphPanel1.PrintPicture(g, 0, 0, 1);

            MemoryStream ms = new MemoryStream();

            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

            return  ms.ToArray();

        }
        #endregion

    }
}
