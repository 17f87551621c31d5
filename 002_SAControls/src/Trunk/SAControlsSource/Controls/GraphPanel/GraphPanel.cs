/*
 * Implements a Windows Forms drawing surface that keeps an ordered list of graphic elements,
 * paints them over an optional stretched background bitmap, and, in edit mode, lets the mouse
 * create, select, drag, resize, rotate, group, align and delete them. The mouse handlers share the
 * press point, the held-button flag, the selected index, the hit marker number and the current
 * action, so MouseDown chooses the target, MouseMove drags it or draws a rubber band, and MouseUp
 * reports new-shape coordinates or removes elements dragged off the panel. Icons of type IconAct
 * are mirrored in a bound relay DataTable in both directions. MapToArray and MapFromArray convert
 * the whole drawing to and from bytes, and a one-second timer makes icons blink.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;


namespace Ixtario.Controls
{
    /// <summary>
    /// Shapes (types before Icon in the enum order) always sit at the front of GraphObjects and
    /// icons fill the last countIcons slots. Insertion, reordering, grouping and painting all rely
    /// on this boundary at GraphObjects.Count - countIcons, so any code that adds or removes
    /// elements must update countIcons as well.
    /// </summary>
    public class GraphPanel : UserControl
    {
        /// <summary>
        /// обработка события, происходящего при нажатии клавиши мыши в пределах элемента
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию событии мыши</param>
        /// <param name="ge">указатель на графический элемент</param>
        /// <param name="index">индекс графического элемента в коллекции</param>
        public delegate void DelegatOfMouseDownEllement(object source, MouseEventArgs e, GraphEllement ge, int index);
        /// <summary>
        /// обработка события, происходящего при отпускании клавиши мыши в пределах элемента
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию событии мыши</param>
        /// <param name="ge">указатель на графический элемент</param>
        /// <param name="index">индекс графического элемента в коллекции</param>
        public delegate void DelegatOfMouseUpEllement(object source, MouseEventArgs e, GraphEllement ge, int index);
        /// <summary>
        /// обработка события, происходящего при одинарном нажатии и отпускании клавиши мыши в пределах элемента
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию событии мыши</param>
        /// <param name="ge">указатель на графический элемент</param>
        /// <param name="index">индекс графического элемента в коллекции</param>
        public delegate void DelegatOfMouseClickEllement(object source, MouseEventArgs e, GraphEllement ge, int index);
        /// <summary>
        /// обработка события, происходящего при нажатии и отпускании двойном клавиши мыши в пределах элемента
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию событии мыши</param>
        /// <param name="ge">указатель на графический элемент</param>
        /// <param name="index">индекс графического элемента в коллекции</param>
        public delegate void DelegatOfMouseDoubleClickEllement(object source, MouseEventArgs e, GraphEllement ge, int index);
        /// <summary>
        /// обработка события, происходящего при любом изменении графического представления поля объекта GraphPanel
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">содержит информацию EventArgs.Empty о событии</param>
        public delegate void DelegatOfEdited(object source, EventArgs e);
        /// <summary>
        /// обработка события, происходящего при удалении графического элемента (без использованием события TableRelayIcons_TableCleared)
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="count">количество удаляемых элементов</param>
        /// <param name="Cansel">отмена удаления</param>
        /// <param name="ge">указатель на графический элемент</param>
        public delegate void DelegatOfDeleting(object source, int count, ref bool Cansel, GraphEllement ge);
        /// <summary>
        /// обработка события, происходящего при выборе графического элемента
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="CountSelectedEl">количество выбранных элементов</param>
        public delegate void DelegatOfChangeSelected(object source, int CountSelectedEl);
        /// <summary>
        /// обработка события, происходящего при изменении действия GraphPanel
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="actEl">дествие</param>
        public delegate void DelegatOfChangeActionEl(object source, enumActionEl actEl);
        /// <summary>
        /// обработка события, происходящего для задания координат GraphPanel
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">координаты прямоугольника</param>
        /// <param name="bp">начальная точка</param>
        /// <param name="ep">конечная точка</param>
        public delegate void DelegatOfGiveCoordinates(object source, Rectangle e, Point bp, Point ep);
        /// <summary>
        /// обработка события, происходящего при изменении списка-шаблонов графических элементов
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="e">ссылка на шаблон</param>
        public delegate void DelegatOfTemplateIconsChanged(object source, TemplateIcon e);
        /// <summary>
        /// обработка события, происходящего при добавлении зоны покрытия графическому элементу
        /// </summary>
        /// <param name="source">объект, вызвавший событие</param>
        /// <param name="ic">ссылка на графический элемент</param>
        public delegate void DelegatOfAddedCoverageArea(object source, IconEl ic);




        /// <summary>
        ///  событие, происходящего при нажатии клавиши мыши в пределах элемента
        /// </summary>
        public event DelegatOfMouseDownEllement MouseDownEllement;
        /// <summary>
        ///  событие, происходящего при отпускании клавиши мыши в пределах элемента
        /// </summary>
        public event DelegatOfMouseUpEllement MouseUpEllement;
        /// <summary>
        ///  событие, происходящего при одинарном нажатии и отпускании клавиши мыши в пределах элемента
        /// </summary>
        public event DelegatOfMouseClickEllement MouseClickEllement;
        /// <summary>
        ///  событие, происходящего при нажатии и отпускании двойном клавиши мыши в пределах элемента
        /// </summary>
        public event DelegatOfMouseDoubleClickEllement MouseDoubleClickEllement;
        /// <summary>
        ///  событие, происходящего при любом изменении графического представления поля объекта GraphPanel
        /// </summary>
        public event DelegatOfEdited Edited;
        /// <summary>
        ///  событие, происходящего при удалении графического элемента(без использованием события TableRelayIcons_TableCleared)
        /// </summary>
        public event DelegatOfDeleting Deleting;
        /// <summary>
        ///  событие, происходящего при выборе графического элемента
        /// </summary>
        public event DelegatOfChangeSelected ChangeSelected;
        /// <summary>
        ///  событие, происходящего при изменении действия GraphPanel
        /// </summary>
        public event DelegatOfChangeActionEl ChangeActionEl;
        /// <summary>
        /// событие, происходящего для задания координат GraphPanel
        /// </summary>
        public event DelegatOfGiveCoordinates GiveCoordinates;
        /// <summary>
        ///  событие, происходящего при изменении списка-шаблонов графических элементов
        /// </summary>
        public event DelegatOfTemplateIconsChanged TemplateIconsChanged;
        /// <summary>
        ///  событие, происходящего при добавлении зоны покрытия графическому элементу
        /// </summary>
        public event DelegatOfAddedCoverageArea AddedCoverageArea;




        /// <summary>
        /// коллекция графических элементов
        /// </summary>
        private List<GraphEllement> GraphObjects;
        /// <summary>
        /// коллекция ссылок на шаблоны графических элементов для макета
        /// </summary>
        private List<TemplateIcon> TemplateIcons;
        /// <summary>
        /// таблица связей графичнских элементов с данными и действиями
        /// </summary>
        private DataTable tableRelayElements;
        /// <summary>
        /// таблица взаимосвязей графичнских элементов с визуализациями из списков полей
        /// </summary>
        private DataTable tableRelayFields;

        /// <summary>
        /// координаты начала действия
        /// </summary>
        private int xDown, yDown;
        /// <summary>
        /// координаты окончания действия
        /// </summary>
        private int xUp, yUp;
        /// <summary>
        /// координаты текущего действия
        /// </summary>
        private int xMove, yMove;
        /// <summary>
        /// идентификатор перемещения объекта
        /// </summary>
        private bool handAction;
        /// <summary>
        /// шрифт для отображения аргументов в строковом представлении
        /// </summary>
        private Font fontToString;
        /// <summary>
        /// начальная ширина графического представления
        /// </summary>
        private int beginWidth;
        /// <summary>
        /// начальная высота графического представления
        /// </summary>
        private int beginHeight;
        /// <summary>
        /// фоновое графическое представление
        /// </summary>
        private Bitmap holstPicture;
        /// <summary>
        /// текущее действие из множества enumActionEl
        /// </summary>
        private enumActionEl actionEl = enumActionEl.None;
        /// <summary>
        /// коллекция графических элементов
        /// </summary>
        public List<GraphEllement> _GraphObjects
        {
            // Hands out the live list itself, so callers can change elements and their order
            // directly without going through the panel's bookkeeping.
            get { return GraphObjects; }
            // Replacing the list leaves indexSelectEl and countIcons unchanged, so the new list
            // must keep the shapes-then-icons layout and a matching icon count, or insertion
            // indices and ChangeLevel bounds will be off.
            set { GraphObjects = value; }
        }
        /// <summary>
        /// текущий графический элемент
        /// </summary>
        private int indexSelectEl = -1;
        /// <summary>
        /// текущий угол выбранного элемента изменения
        /// </summary>
        private int nummCornerRect = -1;
        /// <summary>
        /// текущее количество графических элементов типа enumTypeGrahpElement.IconAct
        /// </summary>
        private int countIcons = 0;
        /// <summary>
        /// текущая непрозрачность мигающего объекта
        /// </summary>
        private byte currentAlpha = 255;
        /// <summary>
        /// переключатель режима редактирования
        /// </summary>
        private bool editMode;
        /// <summary>
        /// признак редактирования панели
        /// </summary>
        private bool editedIt;
        /// <summary>
        /// признак выбора с помощью прямоугольника
        /// </summary>
        private bool drawSelect = false;
        /// <summary>
        /// прямоугольник для выбора элемента
        /// </summary>
        private Rectangle rectSelect;
        /// <summary>
        /// перо для выбора элемента
        /// </summary>
        private Pen penSelect;
        /// <summary>
        /// Designer container that owns timer1 and toolTip1; Dispose releases it, which stops the
        /// blink timer.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// текущий номер записи в tableRelayFields
        /// </summary>
        private int currentRowInTableRelayFields = -1;

        /// <summary>
        /// конструктов GraphPanel
        /// </summary>
        public GraphPanel()
        {
            // InitializeComponent has to run first because the next lines read fontDialog1, which
            // it creates.
            InitializeComponent();
            // These three styles together with DoubleBuffered make every repaint go through
            // GraphPanel_Paint into an off-screen buffer, which keeps the once-per-second timer
            // repaints and drag repaints from flickering.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;

            // fontToString starts with the FontDialog's default font.
            fontToString = fontDialog1.Font;
            // Both lists start empty, so templates can be registered; AddTemplateIcon stops
            // accepting templates once the first element is added.
            GraphObjects = new List<GraphEllement>();
            TemplateIcons = new List<TemplateIcon>();

            // Dashed silver pen used by GraphPanel_Paint for the rubber band shown while selecting
            // or drawing a new shape.
            penSelect = new Pen(Color.Silver, 1);
            penSelect.DashStyle = DashStyle.Dash;

            // The panel starts unbound: until TableRelayElements is assigned, icons are not
            // mirrored into any table and no table events reach the panel.
            tableRelayElements = null;
            tableRelayFields = null;
            currentRowInTableRelayFields = -1;

        }

        /// <summary>
        /// добавить шаблон для графических элементов
        /// </summary>
        /// <param name="idCl">идентификатор моделируемого класса для связи с моделируемым объектом</param>
        /// <param name="flInter">признак взаимодействия с моделируемым объектом (true-взаимодействует)</param>
        /// <param name="b">фоновое изображение шаблона (иконка)</param>
        /// <param name="nam">текстовое представление моделируемого класса</param>
        /// <param name="toolT">всплывающая подсказка</param>
        public void AddTemplateIcon(int idCl, bool flInter, Bitmap b, string nam, string toolT)
        {
            // Templates are frozen once any element exists; the call then returns silently and
            // nothing is added or raised.
            if (GraphObjects.Count > 0) return;//нельзя менять шаблоны в действующей схеме
            // Class ids must be positive; zero or negative ids are ignored.
            if (idCl <= 0) return;
            // Duplicates are detected by class id only, so the first template registered for an id
            // wins and later ones with other bitmaps or names are dropped.
            TemplateIcon mti = TemplateIcons.Find(delegate(TemplateIcon mti_ret) { return mti_ret.IdClass == idCl; });
            if (mti == null)
            {
                // TemplateIconsChanged fires only when a template was actually added and receives
                // the newly appended template, never an existing one.
                TemplateIcon ti = new TemplateIcon(idCl, flInter, b, nam, toolT);
                TemplateIcons.Add(ti);
                if (TemplateIconsChanged != null)
                    TemplateIconsChanged(this, TemplateIcons[TemplateIcons.Count - 1]);
            }

        }
        /// <summary>
        /// добавить шаблон для графических элементов
        /// </summary>
        /// <param name="ti">поинтер на шаблон</param>
        public void AddTemplateIcon(TemplateIcon ti)
        {
            // Same rules as the overload above, applied to a ready-made template; ti must not be
            // null because its IdClass is read before any check.
            if (GraphObjects.Count > 0) return;//нельзя менять шаблоны в действующей схеме
            // A template whose IdClass is zero or negative is never stored.
            if (ti.IdClass <= 0) return;
            TemplateIcon mti = TemplateIcons.Find(delegate(TemplateIcon mti_ret) { return mti_ret.IdClass == ti.IdClass; });
            if (mti == null)
            {
                TemplateIcons.Add(ti);
                if (TemplateIconsChanged != null)
                    TemplateIconsChanged(this, TemplateIcons[TemplateIcons.Count - 1]);
            }

        }
        /// <summary>
        /// найти шаблон по идентификатору мрделируемого класса
        /// </summary>
        /// <param name="idCl">идентификатор моделируемого класса для связи с моделируемым объектом</param>
        /// <returns>поинтер на шаблон</returns>
        public TemplateIcon FindTemplateIcon(int idCl)
        {
            // Linear search by class id; returns the first match or null, which callers such as
            // tableRelayElements_TableNewRow treat as "no template, skip".
            TemplateIcon res = TemplateIcons.Find(delegate(TemplateIcon mti) { return mti.IdClass == idCl; });
            return res;
        }
        /// <summary>
        /// количество шаблонов
        /// </summary>
        public int CountTemplateIcons
        {
            get { return TemplateIcons.Count; }
        }
        /// <summary>
        /// очистить список шаблонов
        /// </summary>
        public void ClearTemplateIcons()
        {
            // The list is cleared even while elements exist; handlers then receive null instead of
            // a template, which distinguishes a full clear from an addition.
            TemplateIcons.Clear();
            if (TemplateIconsChanged != null)
                TemplateIconsChanged(this, null);

        }

        /// <summary>
        /// получить/установить ссылку на таблицу взаимосвязей графичнских элементов с данными и действиями
        /// </summary>
        public DataTable TableRelayElements
        {
            get { return tableRelayElements; }
            set
            {
                // A null table or one with fewer than seven columns is ignored and the previous
                // binding remains in place.
                if (value == null) return;
                // Columns are used by position throughout the panel: 0 element id, 1 template
                // class id, 2 exemplar id, 3 class of the exemplar, 4 status, 5 tooltip text, 6
                // RTF description, and 7 a state value written as 1 when the panel adds a row and
                // 3 when it removes the icon.
                if (value.Columns.Count < 7) return;
                tableRelayElements = value;
                if (tableRelayElements != null)
                {
                    // The id and class columns become read-only because RowChanged and RowDeleted
                    // find icons by column 0 and the template was chosen from column 1 when the
                    // icon was created.
                    tableRelayElements.Columns[0].ReadOnly = true;
                    tableRelayElements.Columns[1].ReadOnly = true;
                    // From here on, adding, changing, deleting and clearing rows in the table
                    // drives the panel: rows create, update or remove icons without any call on
                    // the panel.
                    tableRelayElements.TableNewRow += new DataTableNewRowEventHandler(tableRelayElements_TableNewRow);
                    tableRelayElements.RowChanged += new DataRowChangeEventHandler(tableRelayElements_RowChanged);
                    tableRelayElements.RowDeleted += new DataRowChangeEventHandler(tableRelayElements_RowDeleted);
                    tableRelayElements.TableCleared += new DataTableClearEventHandler(tableRelayElements_TableCleared);
                }
            }
        }

        /// <summary>
        /// обработка события, возникающего при внесении записи в tableRelayElements
        /// </summary>
        /// <param name="sender">объект, сгенерировавший событие</param>
        /// <param name="e">хранит информацию событии</param>
        void tableRelayElements_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // DataTable raises TableNewRow from NewRow before the caller fills the row, so column
            // 1 is DBNull unless the column has a default; in that case nothing is created here.
            // This also covers the row AddGraphElement creates for an icon it is already adding.
            if (e.Row[1] != DBNull.Value)
            {
                // Column 1 must hold a class id that was registered with AddTemplateIcon,
                // otherwise the row produces no icon.
                TemplateIcon ti = FindTemplateIcon(Convert.ToInt32(e.Row[1]));
                if (ti != null)
                {
                    // Templates registered as non-interacting never get icons from table rows.
                    if (!ti.FlInteract) return;
                    // New icons start at the top-left corner with the two points (0,0) and
                    // (20,20); the user moves them afterwards.
                    Point[] p = new Point[2];
                    p[0] = new Point(0, 0);
                    p[1] = new Point(20, 20);
                    int id = Convert.ToInt32(e.Row[0]);
                    int idClInt = Convert.ToInt32(e.Row[2]);
                    string td = Convert.ToString(e.Row[5]);
                    string rtf = Convert.ToString(e.Row[6]);
                    // The icon takes its bitmap and class from the template and its id, exemplar
                    // class, tooltip and RTF text from the row.
                    IconEl ie = new IconEl(id, p, ti.Bmp, ti.IdClass, idClInt, td, rtf);
                    // Column 4 is unboxed straight to the enum, so it must hold a value of a type
                    // that can be unboxed to enumStatusOfElement.
                    ie.Status = (enumStatusOfElement)e.Row[4];
                    ie.IdClassExmpl = Convert.ToInt32(e.Row[3]);
                    // Goes through AddGraphElement, so the icon is dropped if edit mode is off,
                    // and it is appended after all shapes with countIcons updated.
                    AddGraphElement(ie);
                }
            }
        }
        /// <summary>
        /// Обработка события, происходящего при изменении записи в таблице tableRelayElements
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию о событии</param>
        void tableRelayElements_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            // The (int) unboxing requires column 0 to be typed Int32. When AddGraphElement calls
            // Rows.Add, this handler runs before the icon is appended to GraphObjects, so the
            // lookup finds nothing and the call does nothing.
            IconEl ie = GetIconByID((int)e.Row[0]);
            if (ie != null)
            {
                // Columns 2 to 6 are copied back to the icon, so editing these cells in a bound
                // grid updates the panel immediately.
                ie.IdExmpl = Convert.ToInt32(e.Row[2]);
                ie.IdClassExmpl = Convert.ToInt32(e.Row[3]);
                ie.Status = (enumStatusOfElement)e.Row[4];
                ie.ToolTipText = Convert.ToString(e.Row[5]);
                ie.DescrTextRTF = Convert.ToString(e.Row[6]);
                // Only a repaint is requested; EditedIt is not set, so table edits by themselves
                // do not raise Edited.
                Invalidate();
            }
        }
        /// <summary>
        /// Обработка события, происходящего при удалении записи в таблице tableRelayElements
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию о событии</param>
        void tableRelayElements_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
            // A deleted row's current values can no longer be read, so the id comes from the
            // Original version.
            int idDeleted = (int)e.Row[0, DataRowVersion.Original];
            // Only the first element with that id is removed.
            int index = GraphObjects.FindIndex(delegate(GraphEllement el) { return el.IdEl == idDeleted; });
            if (index == -1) return;
            // If the removed element was the selection, the selection is cleared so that later
            // handlers never index a removed slot.
            if (index == indexSelectEl)
                indexSelectEl = -1;
            // countIcons is decremented for icons so the shape/icon boundary stays correct after
            // removal.
            if (GraphObjects[index].TypeEl >= enumTypeGrahpElement.Icon)
                countIcons--;
            GraphObjects.RemoveAt(index);
            Invalidate();
        }
        /// <summary>
        /// Обработка события, происходящего при очистки таблицы tableRelayElements
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию о событии</param>
        void tableRelayElements_TableCleared(object sender, DataTableClearEventArgs e)
        {
            // Indices of every element of type IconAct or later are collected first and removed
            // afterwards, because removing inside the foreach would break the enumeration.
            List<int> idx = new List<int>();
            foreach (GraphEllement gEl in GraphObjects)
            {
                // Shapes and plain icons of types before IconAct are kept, since they have no rows
                // in the table.
                if (gEl.TypeEl < enumTypeGrahpElement.IconAct) continue;
                idx.Add(GraphObjects.FindIndex(delegate(GraphEllement el) { return el.IdEl == gEl.IdEl; }));
            }
            // Removal runs from the highest collected index down so earlier indices stay valid;
            // for example, icons at 3 and 5 are removed as 5 and then 3.
            for (int i = idx.Count - 1; i >= 0; i--)
            {
                if (idx[i] == -1) continue;
                if (idx[i] == indexSelectEl)
                    indexSelectEl = -1;
                if (GraphObjects[idx[i]].TypeEl >= enumTypeGrahpElement.Icon)
                    countIcons--;
                GraphObjects.RemoveAt(idx[i]);
            }
        }

        /// <summary>
        /// получить/установить ссылку таблицу взаимосвязей между графическим представлением и представлением в списке полей
        /// </summary>
        public DataTable TableRelayFields
        {
            get { return tableRelayFields; }
            set
            {
                // Assigning null leaves currentRowInTableRelayFields at its old value; a non-null
                // table resets the cursor to its first row, or to -1 if it is empty.
                tableRelayFields = value;
                if (tableRelayFields != null)
                {
                    if (tableRelayFields.Rows.Count > 0)
                        currentRowInTableRelayFields = 0;
                    else
                        currentRowInTableRelayFields = -1;
                }
            }
        }
        /// <summary>
        /// получить текущий номер записи в TableRelayFields
        /// </summary>
        public int CurrentRowInTableRelayFields
        {
            get { return currentRowInTableRelayFields; }
            set
            {
                // The setter clamps instead of rejecting: with 5 rows, 9 becomes 4 and -2 becomes
                // 0, while an empty or unbound table always gives -1.
                if (tableRelayFields != null)
                {
                    if (tableRelayFields.Rows.Count > 0)
                    {
                        if (value < 0)
                            currentRowInTableRelayFields = 0;
                        else if (value >= tableRelayFields.Rows.Count)
                            currentRowInTableRelayFields = tableRelayFields.Rows.Count - 1;
                        else
                            currentRowInTableRelayFields = value;
                    }
                    else
                    {
                        currentRowInTableRelayFields = -1;
                    }
                }
                else
                {
                    currentRowInTableRelayFields = -1;
                }
            }
        }


        /// <summary>
        /// количество графических элементов в коллекгии графических элементов
        /// </summary>
        public int CountGraphObjects
        {
            // Counts shapes and icons together; the shapes alone are CountGraphObjects minus the
            // internal icon count.
            get { return GraphObjects.Count; }
        }
        /// <summary>
        /// удалить все объекты в коллекции
        /// </summary>
        public void ClearGraphObjects()
        {
            // Resets the selection and icon count so that the shape/icon boundary starts at zero
            // again; it neither repaints, raises Edited nor touches the relay table.
            GraphObjects.Clear();
            indexSelectEl = -1;
            countIcons = 0;
        }

        /// <summary>
        /// обработчик события рисования
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию о событии</param>
        void GraphPanel_Paint(object sender, PaintEventArgs e)
        {
            // Painting starts from the back colour, so transparent areas of the background bitmap
            // show BackColor.
            e.Graphics.Clear(BackColor);
            // The background is stretched to the current control size, so outside edit mode, where
            // the size is not forced, it scales with the control.
            if (holstPicture != null)
                e.Graphics.DrawImage(holstPicture, new Rectangle(0, 0, Width, Height), 0, 0, holstPicture.Width, holstPicture.Height, GraphicsUnit.Pixel);
            GraphEllement gEl;
            IconEl ie;
            // First pass: shapes, plus the coverage areas of IconAct icons that are flagged to
            // show one, so that every icon is drawn on top of every coverage area.
            foreach (GraphEllement el in GraphObjects)
            {
                gEl = el;
                // The comparison with Icon relies on the enum order: all shape types come before
                // Icon and all icon types at or after it.
                if (gEl.TypeEl < enumTypeGrahpElement.Icon)
                    gEl.DrawEl(e.Graphics);
                if (gEl.TypeEl == enumTypeGrahpElement.IconAct)
                {
                    // The coverage area shows only while ShowCoverageArea is on; MouseDown turns
                    // it on for a pressed icon, MouseUp turns it off, and timer1_Tick toggles it
                    // for blinking icons.
                    if (gEl.IsCoverageArea() && gEl.ShowCoverageArea)
                    {
                        ie = gEl as IconEl;
                        if (ie != null)
                        {
                            ie.DrawCoverageArea(e.Graphics);
                        }
                    }
                }
            }
            // Second pass draws the icons last, so they stay visible above shapes and coverage
            // areas whatever the list order.
            foreach (GraphEllement el in GraphObjects)
            {
                gEl = el;
                if (gEl.TypeEl < enumTypeGrahpElement.Icon) continue;
                gEl.DrawEl(e.Graphics);
            }
            // drawSelect is true only between a right or left drag in MouseMove and the following
            // MouseUp.
            if (drawSelect)
            {
                // Line tools show a single dashed line from the press point to the cursor;
                // ellipse, arc and pie tools show their bounding rectangle with the inscribed
                // ellipse; every other tool shows a plain rectangle.
                if (actionEl == enumActionEl.newLine || actionEl == enumActionEl.newMultyLine)
                    e.Graphics.DrawLine(penSelect, xDown, yDown, xMove, yMove);
                else if (actionEl == enumActionEl.newEllipse || actionEl == enumActionEl.newArc || actionEl == enumActionEl.newPie)
                {
                    e.Graphics.DrawRectangle(penSelect, rectSelect);//можно вывести прямоугольник описывающий Ellipse, Arc и Pie
                    e.Graphics.DrawEllipse(penSelect, rectSelect);
                }
                else
                    e.Graphics.DrawRectangle(penSelect, rectSelect);
            }

        }
        /// <summary>
        /// получить / задать начальную ширину графического представления (margin)
        /// </summary>
        [Description("Свойство управляет начальной шириной графического представления")]
        [Category("Appearance")]
        public int BeginWidth
        {
            get { return beginWidth; }
            set
            {
                // While a background picture is set its size defines the drawing, so the setter is
                // ignored and the width stays the bitmap width.
                if (holstPicture == null)
                {
                    // In edit mode the control is resized at once; GraphPanel_Resize then keeps it
                    // at this width.
                    beginWidth = value;
                    if (editMode)
                    {
                        Width = beginWidth;
                    }
                    EditedIt = true;
                }
            }
        }
        /// <summary>
        /// получить / задать начальную высоту графического представления (margin)
        /// </summary>
        [Description("Свойство управляет высотой графического представления")]
        [Category("Appearance")]
        public int BeginHeight
        {
            get { return beginHeight; }
            set
            {
                // Same rule as BeginWidth: ignored while a background picture is present.
                if (holstPicture == null)
                {
                    beginHeight = value;
                    if (editMode)
                    {
                        Height = beginHeight;
                    }
                    EditedIt = true;
                }
            }
        }
        /// <summary>
        /// получить / задать фоновое изображение
        /// </summary>
        public Bitmap HolstPicture
        {
            get { return holstPicture; }
            set
            {
                // Setting null clears the background but keeps the last begin sizes, so the
                // drawing keeps its dimensions.
                holstPicture = value;
                if (holstPicture != null)
                {
                    // The drawing size is taken from the bitmap, which is why BeginWidth and
                    // BeginHeight refuse changes while a picture is set.
                    beginHeight = holstPicture.Height;
                    beginWidth = holstPicture.Width;
                    if (editMode)
                    {
                        Width = beginWidth;
                        Height = beginHeight;
                    }
                }
                EditedIt = true;
            }
        }
        /// <summary>
        /// получить / задать режим редактирования графических элементов
        /// </summary>
        [Description("Редактируется ли GraphPanel")]
        [Category("Appearance")]
        public bool EditMode
        {
            get { return editMode; }
            set
            {
                // The field is set before calling ActionEl below, so when leaving edit mode the
                // ActionEl setter sees edit mode off and forces the action to None.
                editMode = value;
                if (editMode)
                {
                    // Zero sizes mean "not set" and leave the current size untouched.
                    if (beginWidth > 0) Width = beginWidth;
                    if (beginHeight > 0) Height = beginHeight;
                }
                else
                {
                    // Disabling each child raises EnabledChanged; for text boxes and photo editors
                    // opened by LoadTextBox or LoadFotoEditor this runs control_Leave, which
                    // writes their content back and disposes them.
                    foreach (Control c in this.Controls) c.Enabled = false;
                    // Raises ChangeActionEl with None, so listeners see edit mode end as an action
                    // change.
                    ActionEl = enumActionEl.None;
                    nummCornerRect = -1;
                    indexSelectEl = -1;
                    foreach (GraphEllement el in GraphObjects)
                    {
                        el.IsEdit = false;
                        el.Selected = false;
                        el.NummCornerRect = -1;
                    }
                }
            }
        }
        /// <summary>
        /// получить/задать изменения графического представления
        /// </summary>
        [Description("Определяет было ли изменение графического представления")]
        [Category("Appearance")]
        public bool EditedIt
        {
            get { return editedIt; }
            set
            {
                // Edited fires only on the false-to-true transition; further sets of true are
                // silent, so the host must set EditedIt back to false to get the next
                // notification.
                bool oldval = editedIt;
                editedIt = value;
                if ((editedIt) && (!oldval))
                {
                    if (Edited != null)
                        Edited(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// добавить графический элемент в коллекцию
        /// </summary>
        /// <param name="gEl">поинтер на графический элемент</param>
        public void AddGraphElement(GraphEllement gEl)
        {
            // A null element is ignored, and outside edit mode nothing can be added, including
            // icons created from table rows and elements read by MapFromArray.
            if (gEl == null) return;
            if (!editMode) return;
            // Icons need at least one registered template; without any, icon elements are silently
            // rejected.
            if (gEl.TypeEl >= enumTypeGrahpElement.Icon)
                if (TemplateIcons.Count == 0) return;
            // handAction is set only while a mouse button is held, so an element created during a
            // drag switches the panel to Mark, leaving it selected for editing; region and
            // multi-line tools stay active so more vertices can be added.
            if (handAction)
                if (actionEl != enumActionEl.newRegion)
                    if (actionEl != enumActionEl.newMultyLine)
                        ActionEl = enumActionEl.Mark;
            // Every element and each child of a group gets a back-reference to this panel, which
            // double-click vertex insertion reads for the panel size.
            gEl.CurrentGraphPanel = this;
            if (handAction == true)
                gEl.IsEdit = true;
            // The cast assumes every element of type Groupe is a UnionEl; any other class with
            // that type would make ue null here.
            if (gEl.TypeEl == enumTypeGrahpElement.Groupe)
            {
                UnionEl ue = gEl as UnionEl;
                foreach (GraphEllement gEl_loc in ue.GraphObjects)
                {
                    gEl_loc.CurrentGraphPanel = this;
                }
            }
            // Icons are appended at the end of the list, after all shapes, and become the current
            // selection.
            if (gEl.TypeEl >= enumTypeGrahpElement.Icon)
            {
                IconEl ie = gEl as IconEl;
                ie.SetGrPan(this);
                if (tableRelayElements != null)
                {
                    // Only IconAct icons are mirrored into the relay table, and only when no row
                    // with the same id exists yet, so re-adding a known icon does not duplicate
                    // its row.
                    if (ie.TypeEl == enumTypeGrahpElement.IconAct)
                    {
                        bool flagExistInRow = false;
                        // Linear scan over all rows; column 0 must be Int32 for the unboxing cast.
                        foreach (DataRow dr in tableRelayElements.Rows)
                        {
                            if ((int)dr[0] == ie.IdEl) flagExistInRow = true;
                        }
                        // NewRow raises TableNewRow first, but column 1 is still unset at that
                        // moment, so that handler does not create a second icon.
                        if (!flagExistInRow)
                        {
                            DataRow dr = tableRelayElements.NewRow();
                            dr[0] = ie.IdEl;
                            dr[1] = ie.IdClass;
                            dr[2] = ie.IdExmpl;
                            dr[3] = ie.IdClassExmpl;
                            dr[4] = ie.Status;
                            dr[5] = ie.ToolTipText;
                            dr[6] = ie.DescrTextRTF;
                            // State 1 marks a row added by the panel; DeleteElements and MouseUp
                            // later write 3 instead of deleting the row.
                            dr[7] = 1;//добавлен
                            tableRelayElements.Rows.Add(dr);
                        }
                    }
                }
                // The row is added before this line, so the RowChanged triggered by Rows.Add runs
                // before the icon is in the list.
                GraphObjects.Add(ie);
                indexSelectEl = GraphObjects.Count - 1;
                countIcons++;
            }
            else
            {
                // Shapes are inserted just before the first icon. With 5 elements of which 2 are
                // icons, the new shape goes to index 3, the icons move to 4 and 5, and index 3
                // becomes the selection.
                indexSelectEl = GraphObjects.Count - countIcons;
                GraphObjects.Insert(GraphObjects.Count - countIcons, gEl);
            }
            Invalidate();
            EditedIt = true;
        }
        /// <summary>
        /// добавить графический элемент в коллекцию с признаком сделать или нет графический элемент текущим
        /// </summary>
        /// <param name="gEl">поинтер на графический элемент</param>
        /// <param name="MadeCurrent">признак сделать текущим</param>
        public void AddGraphElement(GraphEllement gEl, bool MadeCurrent)
        {
            // Same placement rules as AddGraphElement(GraphEllement), but it never writes to the
            // relay table and can optionally make the new element the only selected one.
            if (gEl == null) return;
            if (!editMode) return;
            if (gEl.TypeEl >= enumTypeGrahpElement.Icon)
                if (TemplateIcons.Count == 0) return;
            if (handAction)
                if (actionEl != enumActionEl.newRegion)
                    if (actionEl != enumActionEl.newMultyLine)
                        ActionEl = enumActionEl.Mark;
            gEl.CurrentGraphPanel = this;
            if (handAction == true)
                gEl.IsEdit = true;
            if (gEl.TypeEl == enumTypeGrahpElement.Groupe)
            {
                UnionEl ue = gEl as UnionEl;
                foreach (GraphEllement gEl_loc in ue.GraphObjects)
                {
                    gEl_loc.CurrentGraphPanel = this;
                }
            }
            // Clearing IsEdit and Selected on all others leaves the new element as the single
            // edited and selected element.
            if (MadeCurrent)
            {
                foreach (GraphEllement el in GraphObjects)
                {
                    el.IsEdit = false;
                    el.Selected = false;
                }
                gEl.IsEdit = true;
                gEl.Selected = true;
            }
            // Icons go to the end and shapes go in front of the icons, exactly as in the other
            // overload.
            if (gEl.TypeEl >= enumTypeGrahpElement.Icon)
            {
                IconEl ie = gEl as IconEl;
                ie.SetGrPan(this);
                GraphObjects.Add(ie);
                indexSelectEl = GraphObjects.Count - 1;
                countIcons++;
            }
            else
            {
                indexSelectEl = GraphObjects.Count - countIcons;
                GraphObjects.Insert(GraphObjects.Count - countIcons, gEl);
            }
            Invalidate();
            EditedIt = true;
        }
        /// <summary>
        /// удалить графический объект(ы) из коллекции
        /// </summary>
        public void DeleteElements()
        {
            // In Mark mode the single selected element is removed; in Select mode every selected
            // shape is removed. Any other action does nothing. Handlers of Deleting can veto by
            // setting Cansel to true.
            bool Cansel = false;
            // Mark mode passes count 1 and the element itself to Deleting.
            if (actionEl == enumActionEl.Mark)
            {
                if (indexSelectEl != -1)
                {
                    // Deleting is raised before anything changes, so a veto leaves the list, table
                    // and selection untouched.
                    if (Deleting != null)
                        Deleting(this, 1, ref Cansel, GraphObjects[indexSelectEl]);
                    if (Cansel) return;
                    // Disabling child controls closes any open text or photo editor through
                    // control_Leave while indexSelectEl still points at the element being edited.
                    foreach (Control c in this.Controls) c.Enabled = false;
                    // For IconAct icons the table row is kept and marked, so RowDeleted is not
                    // raised and the host can process the deletion from the state column.
                    if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.IconAct)
                    {
                        if (tableRelayElements != null)
                        {
                            IconEl ie = GraphObjects[indexSelectEl] as IconEl;
                            if (ie != null)
                            {
                                foreach (DataRow dr in tableRelayElements.Rows)
                                {
                                    // Writing to an attached row raises RowChanged, which
                                    // refreshes the icon from its row just before it is removed.
                                    if ((int)dr[0] == ie.IdEl) dr[7] = 3;//удален
                                }
                            }
                        }
                    }
                    // countIcons must drop for icons to keep the shape/icon boundary correct.
                    if (GraphObjects[indexSelectEl].TypeEl >= enumTypeGrahpElement.Icon)
                        countIcons--;
                    GraphObjects.Remove(GraphObjects[indexSelectEl]);
                    indexSelectEl = -1;
                    Invalidate();
                    EditedIt = true;
                }

            }
            else if (actionEl == enumActionEl.Select)
            {
                // Select mode collects only selected shapes; selected icons are never removed
                // here.
                List<int> idxs = new List<int>();
                for (int i = 0; i < GraphObjects.Count; i++)
                {
                    if (GraphObjects[i].Selected && GraphObjects[i].TypeEl < enumTypeGrahpElement.Icon)
                    {
                        idxs.Add(i);
                    }
                }
                // Deleting gets the number of shapes and a null element, and is raised even when
                // that number is 0.
                if (Deleting != null)
                    Deleting(this, idxs.Count, ref Cansel, null);
                if (Cansel) return;
                // Removal from the highest index down keeps the remaining collected indices valid;
                // no icons are removed here, so countIcons stays correct.
                for (int i = idxs.Count - 1; i >= 0; i--)
                {
                    GraphObjects.RemoveAt(idxs[i]);
                }

                Invalidate();
                EditedIt = true;

            }
        }
        /// <summary>
        /// получить индекс текущего графического элемента
        /// </summary>
        public int IndexSelectEl
        {
            get { return indexSelectEl; }
        }
        /// <summary>
        /// получить/задать действие с выбранном графическом элементом
        /// </summary>
        public enumActionEl ActionEl
        {
            get { return actionEl; }
            set
            {
                // Outside edit mode any requested action is replaced by None, but ChangeActionEl
                // is still raised.
                if (editMode)
                {
                    // Changing the action closes any open inline editor, committing its content
                    // through control_Leave.
                    foreach (Control c in this.Controls) c.Enabled = false;
                    actionEl = value;
                    this.Cursor = Cursors.Default;
                    GraphEllement el;
                    // Values strictly between None and Select are creation tools: the selection is
                    // cleared and the cursor becomes a cross until MouseUp resets it.
                    if (actionEl > enumActionEl.None && actionEl < enumActionEl.Select)
                    {
                        indexSelectEl = -1;
                        foreach (GraphEllement gEl in GraphObjects)
                        {
                            el = gEl;
                            el.IsEdit = false;
                            el.Selected = false;
                        }
                        this.Cursor = Cursors.Cross;
                        Invalidate();
                    }
                    else if (actionEl == enumActionEl.Mark)
                    {
                        // Mark clears every selection, including the SelectedMark reference
                        // element used by AllignElements and EqualSize.
                        indexSelectEl = -1;
                        foreach (GraphEllement gEl in GraphObjects)
                        {
                            el = gEl;
                            el.IsEdit = false;
                            el.Selected = false;
                            el.SelectedMark = false;
                        }
                        Invalidate();
                    }
                    else if (actionEl == enumActionEl.Select)
                    {
                        // Select keeps the existing selection, only leaves element edit mode, and
                        // reports how many elements are still selected.
                        int count = 0;
                        foreach (GraphEllement gEl in GraphObjects)
                        {
                            el = gEl;
                            el.IsEdit = false;
                            if (el.Selected) count++;
                        }
                        Invalidate();
                        // ChangeSelected reports the count of currently selected elements, shapes
                        // and icons together.
                        if (ChangeSelected != null)
                            ChangeSelected(this, count);
                    }
                }
                else
                {
                    // Setting the field directly avoids the edit-mode branches, so nothing is
                    // deselected.
                    actionEl = enumActionEl.None;
                }
                // Raised on every set, even when the value has not changed.
                if (ChangeActionEl != null)
                    ChangeActionEl(this, actionEl);
            }
        }
        /// <summary>
        /// обработчик события, происходящий при нажатии вставки мыши
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">хранит информацию о мыши при событии MouseDoun</param>
        private void GraphPanel_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point becomes the fixed start for every drag computation in MouseMove and
            // for the rectangle reported at MouseUp.
            xDown = e.X;
            yDown = e.Y;
            // handAction stays true until MouseUp, unless a vertex click below clears it to stop
            // MouseMove from dragging.
            handAction = true;
            int ind;
            // In view mode the panel only reports hits; everything in this branch changes the
            // drawing.
            if (editMode)//режим редактирования
            {
                // Any press closes an open inline editor before the click is handled.
                foreach (Control c in this.Controls) c.Enabled = false;
                switch (actionEl)
                {
                    // While a region is being built, indexSelectEl points at it. A left click off
                    // a vertex marker appends a vertex; a left click on a marker removes that
                    // vertex. Any other button finishes the region and handles the click as in
                    // Mark mode.
                    case enumActionEl.newRegion://MouseDown для нарисования полигона
                        if (indexSelectEl != -1)
                        {
                            ind = indexSelectEl;
                            if (e.Button == MouseButtons.Left)
                            {
                                PoligonEl pe = GraphObjects[indexSelectEl] as PoligonEl;
                                if (pe != null)
                                {
                                    // WhatCornerContance tests against the markers of the element
                                    // at indexSelectEl, which is the region under construction.
                                    int cornerMarker = WhatCornerContance(e.X, e.Y);
                                    if (cornerMarker == -1)
                                        pe.AddPoint(new Point(e.X, e.Y)); //вводим очередную точку линии
                                    else
                                    {
                                        // Removal is allowed only while more than 3 vertices
                                        // exist, so a region keeps at least 3.
                                        if (pe.KoordEl.Count > 3)//удаление точки
                                            pe.KoordEl.RemoveAt(cornerMarker);
                                    }
                                    // Clearing handAction stops the MouseMove that follows from
                                    // treating this click as the start of a drag.
                                    handAction = false;
                                }
                            }
                            else
                            {
                                // Switching to Mark clears indexSelectEl, so the saved index is
                                // restored and the finished element is selected before the Mark
                                // case hit-tests the click.
                                ActionEl = enumActionEl.Mark;
                                indexSelectEl = ind;
                                GraphObjects[indexSelectEl].Selected = true;
                                GraphObjects[indexSelectEl].IsEdit = true;
                                goto case enumActionEl.Mark;
                            }
                        }
                        break;
                    // Same as the region case but for a polyline; the removal guard also keeps at
                    // least 3 points here, while a double-click may shrink it to 2.
                    case enumActionEl.newMultyLine://MouseDown для нарисования линии
                        if (indexSelectEl != -1)
                        {
                            ind = indexSelectEl;
                            if (e.Button == MouseButtons.Left)
                            {
                                MultyLineEl le = GraphObjects[indexSelectEl] as MultyLineEl;
                                if (le != null)
                                {
                                    int cornerMarker = WhatCornerContance(e.X, e.Y);
                                    if (cornerMarker == -1)
                                        le.AddPoint(new Point(e.X, e.Y)); //вводим очередную точку линии
                                    else
                                    {
                                        if (le.KoordEl.Count > 3)//удаление точки
                                            le.KoordEl.RemoveAt(cornerMarker);
                                    }
                                    handAction = false;
                                }
                            }
                            else
                            {
                                ActionEl = enumActionEl.Mark;
                                indexSelectEl = ind;
                                GraphObjects[indexSelectEl].Selected = true;
                                GraphObjects[indexSelectEl].IsEdit = true;
                                goto case enumActionEl.Mark;
                            }
                        }
                        break;
                    // With an IconAct icon selected, a click on a region makes that region the
                    // icon's coverage area. With any other element selected, the click is handled
                    // as in Mark mode; with nothing selected nothing happens.
                    case enumActionEl.addCoverageArea://добавление зоны покрытия
                        if (indexSelectEl != -1)
                        {
                            if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.IconAct)
                            {
                                IconEl ie = GraphObjects[indexSelectEl] as IconEl;
                                if (ie != null)
                                {
                                    int idxPoly = -1;
                                    // Searches from the end so the topmost region under the cursor
                                    // is chosen, matching the drawing order.
                                    for (int j = (GraphObjects.Count - 1); j >= 0; j--)
                                    {
                                        if ((GraphObjects[j].ContainsInEl(e.X, e.Y)) && (GraphObjects[j].TypeEl == enumTypeGrahpElement.Region))
                                        {
                                            idxPoly = j;
                                            break;
                                        }
                                    }
                                    if (idxPoly != -1)
                                    {
                                        if (GraphObjects[idxPoly].TypeEl == enumTypeGrahpElement.Region)
                                        {
                                            PoligonEl pe = GraphObjects[idxPoly] as PoligonEl;
                                            if (pe != null)
                                            {
                                                // The region leaves the panel's list and becomes
                                                // owned by the icon, so its panel back-reference is
                                                // cleared.
                                                pe.CurrentGraphPanel = null;
                                                ie.AddCoverageArea(pe);
                                                // The region is a shape and sits before the icon, so
                                                // removing it shifts the icon's index; the selection
                                                // is cleared right after, so no stale index remains.
                                                GraphObjects.RemoveAt(idxPoly);
                                                indexSelectEl = -1;
                                                ie.Selected = false;
                                                ie.IsEdit = false;
                                                ie.Editet = true;
                                                // Returns the panel to Mark mode and notifies
                                                // listeners through EditedIt and AddedCoverageArea.
                                                ActionEl = enumActionEl.Mark;
                                                EditedIt = true;
                                                if (AddedCoverageArea != null)
                                                    AddedCoverageArea(this, ie);
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // The ActionEl setter clears the selection, so the Mark case
                                // chooses the element under the cursor afresh.
                                ActionEl = enumActionEl.Mark;
                                goto case enumActionEl.Mark;
                            }
                        }
                        break;
                    // Mark selects the element under the cursor, or keeps the current one if a
                    // marker was hit, and records which marker for MouseMove.
                    case enumActionEl.Mark:
                        // GetSelectIndexEl also sets nummCornerRect, which MouseMove passes to
                        // Action to decide between moving, resizing and rotating.
                        indexSelectEl = GetSelectIndexEl(e.X, e.Y);
                        if (indexSelectEl != -1)
                        {
                            // The point snapshot is taken for left presses and for presses on
                            // marker 0 with any button, since a right drag on marker 0 rotates.
                            if (e.Button == MouseButtons.Left || nummCornerRect == 0)
                            {
                                if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Groupe)
                                {
                                    UnionEl ue = GraphObjects[indexSelectEl] as UnionEl;
                                    if (ue != null)
                                    {
                                        foreach (GraphEllement gEl_loc in ue.GraphObjects)
                                        {
                                            // Each child of a group gets its own copy of its
                                            // points as they were at the press.
                                            gEl_loc.OldPoints = new Point[gEl_loc.KoordEl.Count];
                                            Array.Copy(gEl_loc.KoordEl.ToArray(), gEl_loc.OldPoints, gEl_loc.OldPoints.Length);
                                        }
                                    }
                                }
                                else
                                {
                                    // A copy through ToArray, so later changes to KoordEl do not
                                    // change OldPoints.
                                    GraphObjects[indexSelectEl].OldPoints = new Point[GraphObjects[indexSelectEl].KoordEl.Count];
                                    Array.Copy(GraphObjects[indexSelectEl].KoordEl.ToArray(), GraphObjects[indexSelectEl].OldPoints, GraphObjects[indexSelectEl].OldPoints.Length);
                                }
                                // Pressing an IconAct icon shows its coverage area until MouseUp
                                // hides it again.
                                if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.IconAct)
                                {
                                    GraphObjects[indexSelectEl].ShowCoverageArea = true;
                                }
                            }
                            // MouseDownEllement is raised for any button once an element was hit.
                            if (indexSelectEl != -1)
                                if (MouseDownEllement != null)
                                    MouseDownEllement(this, e, GraphObjects[indexSelectEl], indexSelectEl);
                        }
                        break;
                    // Select toggles the topmost element under the cursor in or out of the
                    // multi-selection and reports the new total.
                    case enumActionEl.Select:
                        nummCornerRect = -1;
                        indexSelectEl = -1;
                        int j2 = 0;
                        // Counts the selection before the toggle and clears every SelectedMark, so
                        // only the element clicked last becomes the reference for alignment and
                        // size matching.
                        foreach (GraphEllement gEl in GraphObjects)
                        {
                            gEl.IsEdit = false;
                            gEl.NummCornerRect = -1;
                            if (gEl.Selected) j2++;
                            gEl.SelectedMark = false;
                        }

                        // Searching from the end picks the topmost element, matching the order in
                        // which elements are drawn.
                        for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                        {
                            if (GraphObjects[i].ContainsInEl(e.X, e.Y))
                            {
                                // A newly selected element becomes the SelectedMark reference; a
                                // deselected one does not.
                                GraphObjects[i].Selected = !GraphObjects[i].Selected;
                                if (GraphObjects[i].Selected) GraphObjects[i].SelectedMark = true;
                                if (MouseDownEllement != null)
                                    MouseDownEllement(this, e, GraphObjects[i], i);
                                // The count is adjusted instead of recounted: with 3 selected,
                                // clicking a selected element gives 2 and clicking an unselected
                                // one gives 4.
                                if (GraphObjects[i].Selected) j2++;
                                else if (j2 > 0) j2--;
                                break;
                            }
                        }
                        // Raised even when the click hits nothing, with the unchanged count.
                        if (ChangeSelected != null)
                            ChangeSelected(this, j2);
                        break;
                }

            }
            else
            {
                // In view mode the press is only reported for the topmost element hit; nothing is
                // selected or changed.
                ind = -1;
                // Reverse search finds the topmost element first.
                for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                {
                    if (GraphObjects[i].ContainsInEl(e.X, e.Y))
                    {
                        ind = i;
                        break;
                    }
                }
                if (ind != -1)
                {
                    // A left press on an IconAct icon shows its coverage area until MouseUp hides
                    // it.
                    if (GraphObjects[ind].TypeEl == enumTypeGrahpElement.IconAct && e.Button == System.Windows.Forms.MouseButtons.Left)
                    {
                        GraphObjects[ind].ShowCoverageArea = true;
                    }
                    if (MouseDownEllement != null)
                        MouseDownEllement(this, e, GraphObjects[ind], ind);
                }
                // The cursor shows for the whole press, hit or not, and MouseUp restores the
                // default.
                Cursor = Cursors.NoMove2D;
            }
        }
        /// <summary>
        /// обработчик события, происходящее при перемещении мыши
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">хранит информацию о мыши при событии MouseMove</param>
        private void GraphPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // The current cursor position is stored for Paint, which draws the rubber band to it.
            xMove = e.X;
            yMove = e.Y;
            int mInd = -1;
            // Looks for the topmost IconAct icon under the cursor; shapes lying above it do not
            // stop the search, so an icon still gets its tooltip when covered.
            for (int i = GraphObjects.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < GraphObjects[i].KoordEl.Count; j++)
                {
                    Console.WriteLine(GraphObjects[i].TypeEl.ToString()+"  "+j+"  "+GraphObjects[i].KoordEl[j].ToString());
                }

                // Only IconAct icons provide tooltips; other hits are skipped.
                if (GraphObjects[i].ContainsInEl(xMove, yMove))
                {
                    if (GraphObjects[i].TypeEl == enumTypeGrahpElement.IconAct)
                    {
                        if (mInd == -1)
                        {
                            mInd = i;
                            break;
                        }
                    }
                }
            }
            // The icon's tooltip text goes into the title, since the tooltip was registered with a
            // single space as its body text.
            if (mInd != -1)
            {
                IconEl ie = GraphObjects[mInd] as IconEl;
                if (ie != null)
                {
                    // The tooltip is only activated when inactive, to avoid resetting it on every
                    // mouse move.
                    toolTip1.ToolTipTitle = ie.ToolTipText;
                    if (!toolTip1.Active) toolTip1.Active = true;
                }
                else
                {
                    toolTip1.Active = false;
                    toolTip1.ToolTipTitle = "";
                }
            }
            else
            {
                toolTip1.Active = false;
                toolTip1.ToolTipTitle = "";
            }

            // Everything below only applies to editing; in view mode the move only updates the
            // tooltip.
            if (!editMode) return;
            int ind;
            // Cursor feedback for the selected element in Mark mode depends on whether the cursor
            // is over one of its markers.
            if (indexSelectEl != -1 && actionEl == enumActionEl.Mark)
            {
                // Marker lookup uses the rotated marker rectangles of the selected element.
                ind = WhatCornerContance(xMove, yMove);
                if (GraphObjects[indexSelectEl].TypeEl == 0 && (ind != -1))
                {
                    Cursor = GL.AdvancedCursorsFromEmbededResources(Ixtario.Properties.Resources.Cursor16);
                }
                else if ((GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Region || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Line) && (ind != -1))
                {
                    Cursor = Cursors.SizeAll;
                }
                else if (GraphObjects[indexSelectEl].ContainsInEl(xMove, yMove) && (ind == -1))
                {
                    Cursor = Cursors.Hand;
                }
                else if ((GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Arc || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Ellipse || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.PictureBD || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.PictureHand || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Pie || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Rectangle || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.TextBD || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.TextHand) && (ind != -1))
                {
                    // Markers 0 to 9 map to cursors: 0 uses the embedded Cursor16, 1 and 6
                    // vertical, 2 and 5 diagonal "/", 3 and 4 horizontal, 7 diagonal "\", and 8
                    // and 9 the embedded Cursor17.
                    switch (ind)
                    {
                        case 0: Cursor = GL.AdvancedCursorsFromEmbededResources(Ixtario.Properties.Resources.Cursor16); break;
                        case 1: Cursor = Cursors.SizeNS; break;//вертикаль
                        case 2: Cursor = Cursors.SizeNESW; break;//"/"
                        case 3: Cursor = Cursors.SizeWE; break;//горизонталь
                        case 4: Cursor = Cursors.SizeWE; break;
                        case 5: Cursor = Cursors.SizeNESW; break;
                        case 6: Cursor = Cursors.SizeNS; break;
                        case 7: Cursor = Cursors.SizeNWSE; break;//"\"
                        case 8: Cursor = GL.AdvancedCursorsFromEmbededResources(Ixtario.Properties.Resources.Cursor17); break;
                        case 9: Cursor = GL.AdvancedCursorsFromEmbededResources(Ixtario.Properties.Resources.Cursor17); break;
                    }
                }
                else Cursor = Cursors.Default;
            }
            // Dragging and rubber bands need a button held since MouseDown; without it only the
            // cursor feedback above runs.
            if (!handAction) return;
            // A right drag on empty space in Mark mode switches to Select mode, so the same drag
            // continues as a rubber-band selection below.
            if ((indexSelectEl == -1) && (e.Button == MouseButtons.Right) && (actionEl == enumActionEl.Mark))
            {
                nummCornerRect = -1;
                indexSelectEl = -1;
                foreach (GraphEllement gEl in GraphObjects)
                {
                    gEl.IsEdit = false;
                    gEl.NummCornerRect = -1;
                }
                // The setter only leaves element edit mode and reports the selection count, so
                // existing selections survive the switch.
                ActionEl = enumActionEl.Select;
            }
            // A left drag edits the selected element through its Action method, using the current
            // action and marker.
            if ((indexSelectEl != -1) && (e.Button == MouseButtons.Left))
            {
                Point[] p = new Point[2] { new Point(xDown, yDown), new Point(xMove, yMove) };
                // The press point is passed each time, not the previous move point, so each call
                // gets the total displacement since the press, which fits the OldPoints snapshot
                // taken at MouseDown.
                GraphObjects[indexSelectEl].Action(actionEl, nummCornerRect, p[0].X, p[0].Y, p[1].X, p[1].Y);
                GraphObjects[indexSelectEl].Editet = true;
                Invalidate();
                EditedIt = true;
            }
            else if ((indexSelectEl != -1) && (e.Button == MouseButtons.Right) && nummCornerRect == 0)
            {
                // A right drag that started on marker 0 rotates the element: the angle comes from
                // its outer rectangle and the current cursor position.
                GraphObjects[indexSelectEl].AngleRotate = GL.CalcAngle(GraphObjects[indexSelectEl].OutRect, new Point(xMove, yMove), true);
                Invalidate();
            }
            else if ((actionEl == enumActionEl.Select) && (e.Button == MouseButtons.Right))//выбор прямоугольнком
            {
                // Rubber-band selection: an element is selected only if its whole outer rectangle
                // lies inside the band; partly covered elements are deselected.
                int j = 0;
                rectSelect = GL.CalcRectangle(xDown, yDown, xMove, yMove);
                foreach (GraphEllement gEl in GraphObjects)
                {
                    gEl.IsEdit = false;
                    // The selection is recomputed from scratch on every move, so shrinking the
                    // band deselects elements again, and ChangeSelected fires on every move.
                    if (rectSelect.Contains(gEl.OutRect))
                        gEl.Selected = true;
                    else
                        gEl.Selected = false;
                    if (gEl.Selected) j++;
                }
                drawSelect = true;
                Invalidate();
                if (ChangeSelected != null)
                    ChangeSelected(this, j);
            }
            else if ((indexSelectEl == -1) && (e.Button == MouseButtons.Left) && (actionEl > enumActionEl.None) && (actionEl < enumActionEl.withMapArea))//рисование прямоугольнком
            {
                // Tools ordered before withMapArea preview a rectangle from the press point to the
                // cursor.
                rectSelect = GL.CalcRectangle(xDown, yDown, xMove, yMove);
                drawSelect = true;
                Invalidate();
            }
            else if ((indexSelectEl == -1) && (e.Button == MouseButtons.Left) && (actionEl >= enumActionEl.withMapArea) && (actionEl < enumActionEl.SingleTS))
            {
                // Tools from withMapArea up to SingleTS preview a fixed 20 by 20 square centred on
                // the cursor, for example from (90,40) to (110,60) for a cursor at (100,50).
                rectSelect = GL.CalcRectangle(xMove - 10, yMove - 10, xMove + 10, yMove + 10);
                drawSelect = true;
                Invalidate();
            }

        }
        /// <summary>
        /// обработчик события, происходящий при отпускании клавиши мыши
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">хранит информацию о мыши при событии MouseUp</param>
        private void GraphPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // The release point closes the rectangle that is reported through GiveCoordinates.
            xUp = e.X;
            yUp = e.Y;
            int ind = -1;
            if (editMode)
            {
                // In edit mode the element reported to MouseUpEllement is the selection, not the
                // element under the cursor.
                ind = indexSelectEl;
                // A press-and-release with no selection and a creation tool reports the drawn
                // area; the panel itself creates nothing here.
                if (handAction && indexSelectEl == -1 && e.Button == MouseButtons.Left && (actionEl > enumActionEl.None && actionEl < enumActionEl.SingleTS))//для создания элементов
                {
                    if (GiveCoordinates != null)
                    {
                        if (actionEl > enumActionEl.None && actionEl < enumActionEl.withMapArea)
                        {
                            // The reported rectangle is computed only if someone subscribes to
                            // GiveCoordinates, and it uses the same rules as the preview in
                            // MouseMove.
                            rectSelect = GL.CalcRectangle(xDown, yDown, xUp, yUp);
                        }
                        else if (actionEl >= enumActionEl.withMapArea && actionEl < enumActionEl.SingleTS)
                        {
                            // Point tools report the 20 by 20 square around the release point, not
                            // the press point.
                            rectSelect = GL.CalcRectangle(xUp - 10, yUp - 10, xUp + 10, yUp + 10);
                        }
                        // Both raw points are passed too, since a rectangle alone loses the drag
                        // direction that line tools need.
                        GiveCoordinates(this, rectSelect, new Point(xDown, yDown), new Point(xUp, yUp));
                    }
                }

                // Ends the press: stops drag handling in MouseMove, lets the timer hide coverage
                // areas again, and removes the rubber band.
                handAction = false;
                drawSelect = false;
                if (indexSelectEl != -1)
                {
                    // Hides the coverage area shown while the icon was pressed.
                    if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.IconAct)
                    {
                        GraphObjects[indexSelectEl].ShowCoverageArea = false;
                    }
                    // Only a Mark-mode drag can remove an element by dragging it off the panel.
                    if (actionEl == enumActionEl.Mark)
                    {
                        // An element whose non-empty outer rectangle no longer touches the client
                        // area counts as a delete request, raised through Deleting with count 1.
                        if (!GraphObjects[indexSelectEl].OutRect.IsEmpty)
                            if (!this.ClientRectangle.IntersectsWith(GraphObjects[indexSelectEl].OutRect))
                            {
                                bool Cansel = false;
                                // If Deleting is vetoed, the element is moved back into view
                                // instead of being removed.
                                if (Deleting != null)
                                    Deleting(this, 1, ref Cansel, GraphObjects[indexSelectEl]);
                                if (!Cansel)
                                {
                                    // Removal follows DeleteElements: IconAct rows get state 3,
                                    // countIcons drops for icons, and the selection is cleared.
                                    if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.IconAct)
                                    {
                                        if (tableRelayElements != null)
                                        {
                                            IconEl ie = GraphObjects[indexSelectEl] as IconEl;
                                            if (ie != null)
                                            {
                                                foreach (DataRow dr in tableRelayElements.Rows)
                                                {
                                                    if ((int)dr[0] == ie.IdEl) dr[7] = 3;//удален
                                                }
                                            }
                                        }
                                    }
                                    if (GraphObjects[indexSelectEl].TypeEl >= enumTypeGrahpElement.Icon)
                                        countIcons--;
                                    GraphObjects.Remove(GraphObjects[indexSelectEl]);
                                    indexSelectEl = -1;
                                    // ind becomes -1 so that MouseUpEllement is not raised for the
                                    // removed element.
                                    ind = indexSelectEl;
                                    EditedIt = true;
                                }
                                else
                                {
                                    //вернуть графический элемент в видимую область

                                    if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Groupe)
                                    {
                                        UnionEl ue = GraphObjects[indexSelectEl] as UnionEl;
                                        if (ue != null)
                                        {
                                            // A group is moved by one offset computed from the
                                            // first point of its first child, so its layout is
                                            // kept.
                                            int dX = ue.GraphObjects[0].KoordEl[0].X - this.Width / 4;
                                            int dY = ue.GraphObjects[0].KoordEl[0].Y - this.Height / 4;
                                            foreach (GraphEllement gEl_loc in ue.GraphObjects)
                                            {
                                                for (int idxkoord = 0; idxkoord < gEl_loc.KoordEl.Count; idxkoord++)
                                                {
                                                    gEl_loc.changeKoord(gEl_loc.KoordEl[idxkoord].X - dX, gEl_loc.KoordEl[idxkoord].Y - dY, idxkoord);
                                                }
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // The first point is moved to a quarter of the panel size:
                                        // on a 400 by 200 panel, a first point at (-300,50) gives
                                        // dX -400 and dY 0, so the point lands at (100,50) and
                                        // every other point shifts by the same amount.
                                        int dX = GraphObjects[indexSelectEl].KoordEl[0].X - this.Width / 4;
                                        int dY = GraphObjects[indexSelectEl].KoordEl[0].Y - this.Height / 4;
                                        for (int idxkoord = 0; idxkoord < GraphObjects[indexSelectEl].KoordEl.Count; idxkoord++)
                                        {
                                            GraphObjects[indexSelectEl].changeKoord(GraphObjects[indexSelectEl].KoordEl[idxkoord].X - dX, GraphObjects[indexSelectEl].KoordEl[idxkoord].Y - dY, idxkoord);
                                        }
                                    }
                                }

                            }
                    }
                }
                Invalidate();
            }
            else
            {
                // In view mode the topmost element under the release point is reported.
                for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                {
                    if (GraphObjects[i].ContainsInEl(e.X, e.Y))
                    {
                        ind = i;
                        break;
                    }
                }
            }

            // A left release on an IconAct icon hides the coverage area shown since MouseDown in
            // view mode.
            if (ind != -1)
            {
                if (GraphObjects[ind].TypeEl == enumTypeGrahpElement.IconAct && e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    GraphObjects[ind].ShowCoverageArea = false;
                }
                if (MouseUpEllement != null)
                    MouseUpEllement(this, e, GraphObjects[ind], ind);
            }


            // Restores the cursor set at MouseDown or by the creation tools.
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// обработчик события, происходящей при одиночном нажатии клавиши мыши
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">хранит информацию о мыши при событии Click</param>
        void GraphPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // In edit mode the reported element is the current selection wherever the click lands;
            // in view mode it is the topmost element under the cursor.
            int ind = -1;
            if (editMode)
            {
                // MouseDown has already changed the selection for this click, so the click reports
                // that result.
                ind = indexSelectEl;
            }

            else
            {
                // Reverse search gives the topmost element.
                for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                {
                    if (GraphObjects[i].ContainsInEl(e.X, e.Y))
                    {
                        ind = i;
                        break;
                    }
                }
            }
            if (ind != -1)
            {
                if (MouseClickEllement != null)
                    MouseClickEllement(this, e, GraphObjects[ind], ind);
            }
        }
        /// <summary>
        /// обработчик события, происходящий при двойном клике мыши
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">хранит информацию о мыши при событии DoubleClick</param>
        void GraphPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // In edit mode and Mark mode a left double-click edits the selected element: it adds
            // or removes polyline and region vertices, toggles arrowheads, or opens inline text
            // and photo editors. Other double-clicks are passed on to MouseDoubleClickEllement.
            int ind = -1;
            if (editMode)
            {
                ind = indexSelectEl;
                // Without a selection in Mark mode the double-click is ignored entirely, event
                // included.
                if (actionEl == enumActionEl.Mark)//при этом действии только можно изменить тип стрелок
                {
                    if (indexSelectEl == -1) return;
                    // Regions and polylines share the vertex editing below; the typed reference
                    // tries PoligonEl first, then MultyLineEl.
                    if ((GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Region || GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.MultyLine) && e.Button == MouseButtons.Left)
                    {
                        GraphEllement pe = GraphObjects[indexSelectEl] as PoligonEl;
                        if (pe == null) pe = GraphObjects[indexSelectEl] as MultyLineEl;
                        if (pe != null)
                        {
                            // A double-click away from every marker inserts a vertex, while one on
                            // a marker removes a vertex or toggles an arrowhead.
                            int n = WhatCornerContance(e.X, e.Y);
                            if (n == -1)
                            {
                                // The starting bound is the diagonal of twice the panel size,
                                // larger than any distance sum for points inside the panel, so the
                                // first segment always becomes a candidate.
                                double dist = Math.Sqrt(Math.Pow(pe.CurrentGraphPanel.Width * 2, 2) + Math.Pow(pe.CurrentGraphPanel.Height * 2, 2));
                                int nk = -1;
                                // Looks for a segment the click lies on, including the closing
                                // segment from the last vertex to the first; if several match, the
                                // last one wins.
                                for (int i = 0; i < pe.KoordEl.Count; i++)
                                {
                                    int j = i + 1 == pe.KoordEl.Count ? 0 : i + 1;
                                    if (pe.ContainsInLine(e.X, e.Y, pe.KoordEl[i], pe.KoordEl[j]))
                                    {
                                        nk = j;
                                    }
                                }
                                // Otherwise takes the segment whose two endpoints have the
                                // smallest sum of distances to the click. The new vertex is
                                // inserted at the index of that segment's second endpoint, so
                                // clicking near the segment from vertex 2 to 3 inserts at index 3.
                                if (nk == -1)
                                {
                                    for (int i = 0; i < pe.KoordEl.Count; i++)
                                    {
                                        int j = i + 1 == pe.KoordEl.Count ? 0 : i + 1;
                                        // Plain Euclidean distances from the click to each
                                        // endpoint of the segment.
                                        double dist1 = Math.Sqrt(Math.Pow((e.X - pe.KoordEl[i].X), 2) + Math.Pow((e.Y - pe.KoordEl[i].Y), 2));
                                        double dist2 = Math.Sqrt(Math.Pow((e.X - pe.KoordEl[j].X), 2) + Math.Pow((e.Y - pe.KoordEl[j].Y), 2));
                                        if (dist1 + dist2 < dist)
                                        {
                                            dist = dist1 + dist2;
                                            nk = j;
                                        }
                                    }
                                }
                                Point[] p = new Point[1];
                                p[0] = new Point(e.X, e.Y);
                                // Stored vertices are kept unrotated and drawn rotated, so the
                                // click is rotated back by the element's angle before insertion.
                                if (pe.AngleRotate != 0)
                                {
                                    GraphicsPath gp = new GraphicsPath();
                                    gp.AddPolygon(pe.koordEl.ToArray());
                                    RectangleF rectOut = gp.GetBounds();
                                    Matrix mRot = new Matrix();
                                    // The rotation centre is the centre of the unrotated vertices'
                                    // bounding box, with integer halves, which must match the
                                    // centre used when the element is drawn.
                                    mRot.RotateAt(-pe.AngleRotate, new Point((int)rectOut.X + (int)rectOut.Width / 2, (int)rectOut.Y + (int)rectOut.Height / 2), MatrixOrder.Append);
                                    mRot.TransformPoints(p);
                                    mRot.Reset();
                                }

                                // AddPoint with an index inserts between the two endpoints of the
                                // chosen segment rather than appending.
                                pe.AddPoint(new Point(p[0].X, p[0].Y), nk);
                            }
                            else
                            {
                                // On a marker: polyline endpoints toggle their arrowhead and inner
                                // vertices are removed; region vertices are removed.
                                if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.MultyLine)
                                {
                                    MultyLineEl le = pe as MultyLineEl;
                                    if (le != null)
                                    {
                                        // Marker 0 toggles only the start arrow: Both becomes End,
                                        // Start becomes None, End becomes Both and None becomes
                                        // Start.
                                        if (n == 0)
                                        {
                                            if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.End;
                                            else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.None;
                                            else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.Both;
                                            else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.Start;
                                        }
                                        else if (n == le.KoordEl.Count - 1)
                                        {
                                            // The last vertex toggles only the end arrow: Both
                                            // becomes Start, Start becomes Both, End becomes None
                                            // and None becomes End.
                                            if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.Start;
                                            else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.Both;
                                            else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.None;
                                            else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.End;
                                        }
                                        else
                                            if (le.KoordEl.Count > 2)
                                                le.KoordEl.RemoveAt(n);
                                    }
                                }
                                else if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Region)
                                {
                                    // A region keeps at least 3 vertices; a polyline at least 2,
                                    // via the check just above.
                                    if (pe.KoordEl.Count > 3)
                                        pe.KoordEl.RemoveAt(n);
                                }
                            }
                            Invalidate();
                            return;
                        }
                    }
                    else if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Line && e.Button == MouseButtons.Left)
                    {
                        // For a straight line, marker 0 toggles the start arrow and any other
                        // marker toggles the end arrow, using the same cycles as polylines.
                        LineEl le = GraphObjects[indexSelectEl] as LineEl;
                        if (le != null)
                        {
                            // Off-marker double-clicks on a line change nothing here and fall
                            // through to MouseDoubleClickEllement.
                            int n = WhatCornerContance(e.X, e.Y);
                            if (n != -1)
                            {
                                // Same start-arrow cycle as for polyline vertex 0.
                                if (n == 0)
                                {
                                    if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.End;
                                    else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.None;
                                    else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.Both;
                                    else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.Start;
                                }
                                else
                                {
                                    // Same end-arrow cycle as for the last polyline vertex.
                                    if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.Start;
                                    else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.Both;
                                    else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.None;
                                    else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.End;
                                }
                            }
                        }
                    }
                    else if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Arc && e.Button == MouseButtons.Left)
                    {
                        // For an arc only markers 8 and 9 toggle arrows; its other markers are
                        // ignored.
                        ArcEl le = GraphObjects[indexSelectEl] as ArcEl;
                        if (le != null)
                        {
                            int n = WhatCornerContance(e.X, e.Y);
                            if (n != -1)
                            {
                                // Marker 8 toggles the start arrow.
                                if (n == 8)
                                {
                                    if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.End;
                                    else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.None;
                                    else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.Both;
                                    else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.Start;
                                }
                                else if (n == 9)
                                {
                                    // Marker 9 toggles the end arrow.
                                    if (le.Arrow == enumArrow.Both) le.Arrow = enumArrow.Start;
                                    else if (le.Arrow == enumArrow.Start) le.Arrow = enumArrow.Both;
                                    else if (le.Arrow == enumArrow.End) le.Arrow = enumArrow.None;
                                    else if (le.Arrow == enumArrow.None) le.Arrow = enumArrow.End;
                                }
                            }
                        }
                    }
                    else if ((GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.TextHand) && (e.Button == MouseButtons.Left))
                    {
                        // A left double-click on a hand-entered text element opens an in-place
                        // text box and skips the event.
                        StringEl s = GraphObjects[indexSelectEl] as StringEl;
                        if (s != null)
                        {
                            // The text is written back by control_Leave when the box is disabled.
                            LoadTextBox(s);
                            return;
                        }
                    }
                    else if ((GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.PictureHand) && (e.Button == MouseButtons.Left))
                    {
                        // A left double-click on a hand-placed picture opens the photo editor over
                        // it and skips the event.
                        PictureEl p = GraphObjects[indexSelectEl] as PictureEl;
                        if (p != null)
                        {
                            // The bitmap is written back by control_Leave when the editor is
                            // disabled.
                            LoadFotoEditor(p);
                            return;
                        }
                    }
                }
            }
            else
            {
                // View mode reports the topmost element under the cursor.
                for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                {
                    if (GraphObjects[i].ContainsInEl(e.X, e.Y))
                    {
                        ind = i;
                        break;
                    }
                }


            }
            // Reached for edit-mode double-clicks that were not consumed above, with the selected
            // index, and for view-mode hits.
            if (ind != -1)
            {
                if (MouseDoubleClickEllement != null)
                    MouseDoubleClickEllement(this, e, GraphObjects[ind], ind);
            }

        }

        /// <summary>
        /// загрузить фото в редактор
        /// </summary>
        /// <param name="pic">поинтер на графический элемент типа PictureEl</param>
        public void LoadFotoEditor(PictureEl pic)
        {
            // The editor is placed over the rectangle spanned by the element's first two points,
            // which assumes point 1 lies below and to the right of point 0.
            if (pic == null) return;
            // The new editor is a child of the panel, so disabling all child controls closes it.
            FotoEditor fe = new FotoEditor();
            Controls.Add(fe);
            fe.Foto = pic.Bmp;
            // Control coordinates match element coordinates because the editor is a child of the
            // panel.
            fe.Top = pic.KoordEl[0].Y;
            fe.Left = pic.KoordEl[0].X;
            fe.Width = pic.KoordEl[1].X - pic.KoordEl[0].X;
            fe.Height = pic.KoordEl[1].Y - pic.KoordEl[0].Y;
            fe.BorderStyle = BorderStyle.FixedSingle;
            // Committing is tied to EnabledChanged, not to focus loss; the panel disables its
            // children on MouseDown, ActionEl, EditMode and DeleteElements, and control_Leave then
            // commits and disposes.
            fe.EnabledChanged += new System.EventHandler(control_Leave);
            fe.BackColor = pic.ColorBack;
            fe.BringToFront();
            fe.Focus();

        }
        /// <summary>
        /// загрузить текст в текстбокс
        /// </summary>
        /// <param name="s">поинтер на строковый графическй элемент - StringEl</param>
        public void LoadTextBox(StringEl s)
        {
            if (s == null) return;
            // The text box lies inside the element's frame: an element from (10,10) to (110,40)
            // gets a box at (12,12) sized 97 by 27.
            TextBox t = new TextBox();
            t.Text = s.Text;
            // Offsets of 2 and the 3-pixel reductions keep the box inside the drawn frame of the
            // text element.
            t.Top = s.KoordEl[0].Y + 2;
            t.Left = s.KoordEl[0].X + 2;
            t.Width = s.KoordEl[1].X - s.KoordEl[0].X - 3;
            t.Height = s.KoordEl[1].Y - s.KoordEl[0].Y - 3;
            t.BorderStyle = BorderStyle.None;
            t.EnabledChanged += new System.EventHandler(control_Leave);
            t.MouseDoubleClick += new MouseEventHandler(control_MouseDoubleClick);
            // A TextBox does not accept a partly transparent BackColor, so any alpha other than
            // 255 falls back to the panel's colour.
            if (s.ColorBack.A != 255)
                t.BackColor = this.BackColor;
            else
                t.BackColor = s.ColorBack;
            t.ForeColor = s.ColorFont;
            t.Font = s.FontText;
            t.Multiline = true;
            // The nine text alignments collapse to three horizontal ones, since a TextBox has no
            // vertical alignment.
            if (s.AllignText == enumAllignText.Center || s.AllignText == enumAllignText.CenterBottom || s.AllignText == enumAllignText.CenterTop)
                t.TextAlign = HorizontalAlignment.Center;
            else if (s.AllignText == enumAllignText.RightBottom || s.AllignText == enumAllignText.RightCenter || s.AllignText == enumAllignText.RightTop)
                t.TextAlign = HorizontalAlignment.Right;
            else
                t.TextAlign = HorizontalAlignment.Left;
            // Added last, after all properties are set, then raised above siblings and focused so
            // typing goes straight into it.
            Controls.Add(t);
            t.BringToFront();
            t.Focus();
        }
        /// <summary>
        /// обработчик потери фокуса элемента
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная расширенного типа EventArgs для обработчика событий</param>
        void control_Leave(object sender, EventArgs e)
        {
            // Commits an inline editor when it is disabled: the content goes to the element at
            // indexSelectEl, so the selection must still be the element that opened the editor.
            TextBox t = sender as TextBox;
            if (t != null)
            {
                // If the selection is not a text element, the typed text is discarded and the box
                // is still disposed.
                StringEl s = GraphObjects[indexSelectEl] as StringEl;
                if (s != null)
                {
                    s.Text = t.Text;
                }
                // Disposing also removes the box from the panel's Controls.
                t.Dispose();
                t = null;
            }
            // The photo editor is handled the same way, writing its image back as the picture's
            // bitmap.
            FotoEditor f = sender as FotoEditor;
            if (f != null)
            {
                PictureEl p = GraphObjects[indexSelectEl] as PictureEl;
                if (p != null)
                {
                    p.Bmp = (Bitmap)f.Foto;
                }
                // The editor is disposed whether or not the image was written back.
                f.Dispose();
                f = null;
            }
        }
        /// <summary>
        /// обработчик события, происходящего при двойном клике приложенного ко всем элементам, привязанных к GraphPanel
        /// </summary>
        /// <param name="sender">объект, вызвавший событие</param>
        /// <param name="e">переменная хранит информацию о действиях с мышью при двойном клике</param>
        void control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                StringEl s = GraphObjects[indexSelectEl] as StringEl;
                if (s != null)
                {

                }
            }
        }
        /// <summary>
        /// возвращает индекс графического элемента
        /// </summary>
        /// <param name="x">координата по горизонтали</param>
        /// <param name="y">координата по вертикали</param>
        /// <returns>индекс графического элемента</returns>
        private int GetSelectIndexEl(int x, int y)
        {
            // Resolves a press in Mark mode: it keeps the current element when one of its markers
            // is hit, otherwise selects the topmost element under the point, and returns -1 when
            // nothing is hit.
            nummCornerRect = -1;
            // The current element's markers are tested first, so a marker hanging over another
            // element still grabs the selected element.
            if (indexSelectEl != -1)
                if (GraphObjects[indexSelectEl].CornerEl != null)
                {
                    nummCornerRect = WhatCornerContance(x, y);
                    GraphObjects[indexSelectEl].NummCornerRect = nummCornerRect;
                }
            // A marker hit keeps the selection; otherwise the hit test below starts from a cleared
            // selection.
            int ind = nummCornerRect != -1 ? indexSelectEl : -1;
            if (ind == -1)
            {
                // Deselects everything so that at most one element is selected in Mark mode.
                foreach (GraphEllement gEl in GraphObjects)
                {
                    gEl.IsEdit = false;
                    gEl.Selected = false;
                }
                // Reverse search finds the topmost element.
                for (int i = (GraphObjects.Count - 1); i >= 0; i--)
                {
                    if (GraphObjects[i].ContainsInEl(x, y))
                    {
                        if (ind == -1)
                        {
                            ind = i;
                            break;
                        }
                    }
                }
            }
            // The chosen element is marked as edited and selected so it draws its markers.
            if (ind != -1)
            {
                GraphObjects[ind].IsEdit = true;
                GraphObjects[ind].Selected = true;
            }
            return ind;
        }
        /// <summary>
        /// определить над каким из углов найден графический элемент
        /// </summary>
        /// <param name="x">координата по горизонтали</param>
        /// <param name="y">координата по вертикали</param>
        /// <returns>номер угла описывающего выбранный графический элемент</returns>
        private int WhatCornerContance(int x, int y)
        {
            // Requires indexSelectEl to point at a valid element; elements without markers report
            // -1.
            if (GraphObjects[indexSelectEl].CornerEl == null) return -1;
            // Clears the element's stored marker, since this is only a hit test.
            GraphObjects[indexSelectEl].NummCornerRect = -1;
            int nummCorner = -1;
            // Each marker rectangle is rotated with the element before testing, so markers match
            // what is drawn at any angle; if rectangles overlap, the highest marker number wins.
            for (int i = 0; i < GraphObjects[indexSelectEl].CornerEl.Length; i++)
            {
                Matrix m = new Matrix();
                PointF pcenterRect = new PointF();
                // The rotation centre uses integer halves of the outer rectangle, so a width of 15
                // puts the centre 7 pixels from the left edge.
                pcenterRect.X = GraphObjects[indexSelectEl].OutRect.X + GraphObjects[indexSelectEl].OutRect.Width / 2;
                pcenterRect.Y = GraphObjects[indexSelectEl].OutRect.Y + GraphObjects[indexSelectEl].OutRect.Height / 2;
                // The element's rotation angle is applied about its outer rectangle centre.
                m.RotateAt(GraphObjects[indexSelectEl].AngleRotate, pcenterRect, MatrixOrder.Append);
                Point[] p = new Point[4];
                p[0] = new Point((int)GraphObjects[indexSelectEl].CornerEl[i].X, (int)GraphObjects[indexSelectEl].CornerEl[i].Y);
                p[1] = new Point((int)GraphObjects[indexSelectEl].CornerEl[i].Right, (int)GraphObjects[indexSelectEl].CornerEl[i].Y);
                p[2] = new Point((int)GraphObjects[indexSelectEl].CornerEl[i].Right, (int)GraphObjects[indexSelectEl].CornerEl[i].Bottom);
                p[3] = new Point((int)GraphObjects[indexSelectEl].CornerEl[i].X, (int)GraphObjects[indexSelectEl].CornerEl[i].Bottom);
                // The four corners are converted to int before rotation and are rounded again
                // after it, so hit edges can be off by a pixel.
                m.TransformPoints(p);
                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(p);
                // IsVisible tests the point against the rotated marker polygon.
                if (gp.IsVisible(x, y))
                {
                    nummCorner = i;
                }
            }
            return nummCorner;
        }

        /// <summary>
        /// выдать выбранный графический элемент
        /// </summary>
        /// <returns>выбранный графический элемент</returns>
        public GraphEllement GetCurrentEl()
        {
            // Returns the element at the current selection index, or null when nothing is
            // selected.
            if (indexSelectEl != -1) return GraphObjects[indexSelectEl];
            return null;
        }
        /// <summary>
        /// выдать выбранный графический элемент
        /// </summary>
        /// <returns>выбранный графический элемент</returns>
        public GraphEllement GetSelectedMarkEl()
        {
            // Returns the first element flagged SelectedMark, which in Select mode is the element
            // clicked last and is the reference for AllignElements and EqualSize.
            GraphEllement gRet = null;
            foreach (GraphEllement gEl in GraphObjects)
                if (gEl.SelectedMark)
                {
                    gRet = gEl as GraphEllement;
                    break;
                }
            return gRet;
        }
        /// <summary>
        /// получить графический элемент по заданному 
        /// </summary>
        /// <param name="ID">идентификатор элемента</param>
        /// <returns>поинтер на графический элемент</returns>
        public GraphEllement GetElByID(int ID)
        {
            // First element with the given id, whether shape or icon; null if none.
            GraphEllement gEl = GraphObjects.Find(delegate(GraphEllement el) { return el.IdEl == ID; });
            if (gEl != null)
                return gEl;
            else return null;
        }
        /// <summary>
        /// получить графический элемент по заданному идентификатору
        /// </summary>
        /// <param name="ID">идентификатор элемента</param>
        /// <returns>поинтер на графический элемент</returns>
        public IconEl GetIconByID(int ID)
        {
            // Null both when no element has the id and when the element with the id is not an
            // IconEl.
            GraphEllement gEl = GraphObjects.Find(delegate(GraphEllement el) { return el.IdEl == ID; });
            if (gEl != null)
            {
                IconEl ie = gEl as IconEl;
                if (ie != null) return ie;
                else return null;
            }
            else return null;
        }
        /// <summary>
        /// получить графический элемент по заданному идентификатору моделируемого класса и идентификатору объекта моделируемого класса
        /// </summary>
        /// <param name="idClass">идентификатор моделируемого класса</param>
        /// <param name="idExmpl">идентификатор моделируемого объекта</param>
        /// <returns>поинтер на графический элемент</returns>
        public IconEl GetIconByExempl(int idClass, int idExmpl)
        {
            // Scans all icons without stopping, so if several match, the last one in the list is
            // returned.
            IconEl iRet = null;
            foreach (GraphEllement gEl in GraphObjects)
            {
                IconEl ie = gEl as IconEl;
                if (ie != null)
                {
                    if (ie.IdClass == idClass && ie.IdExmpl == idExmpl)
                    {
                        iRet = ie;
                    }
                }
            }
            return iRet;
        }
        /// <summary>
        /// задать список элементов, находящихся в зоне видимости полигона P
        /// </summary>
        /// <param name="P">полигон</param>
        /// <returns>строка со списком идентификаторов элементов</returns>
        public string GetListIconsInArea(PoligonEl P)
        {
            // Returns the ids of IconAct icons lying fully inside the polygon as a comma-separated
            // string, such as "4, 9, 12", or an empty string when none do.
            string res = "";
            GraphicsPath gp = P.GetGraphicsPath();
            IconEl ic;
            foreach (GraphEllement gEl in GraphObjects)
            {
                if (gEl.TypeEl == enumTypeGrahpElement.IconAct)
                {
                    ic = gEl as IconEl;
                    if (ic != null)
                    {
                        // All four corners of the icon's outer rectangle must lie inside the
                        // polygon path; an icon that only overlaps it is left out.
                        if (gp.IsVisible(ic.OutRect.X, ic.OutRect.Y) && gp.IsVisible(ic.OutRect.Right, ic.OutRect.Bottom) && gp.IsVisible(ic.OutRect.X, ic.OutRect.Bottom) && gp.IsVisible(ic.OutRect.Right, ic.OutRect.Y))
                        {
                            // The separator is added only after the first id, so the string has no
                            // leading comma.
                            res += (res == "" ? ic.IdEl.ToString() : ", " + ic.IdEl.ToString());
                        }
                    }
                }
            }
            gp.Dispose();
            gp = null;
            return res;
        }
        /// <summary>
        /// перерисовать графическое представление
        /// </summary>
        public override void Refresh()
        {
            // Only marks the control for repaint; unlike the base Refresh it does not paint at
            // once, so drawing happens on the next paint message.
            Invalidate();
        }

        /// <summary>
        /// изменить уровень графического элемента
        /// </summary>
        /// <param name="index">индекс графического элемента</param>
        /// <param name="action">действие</param>
        public void ChangeLevel(int index, enumActionLevel action)
        {
            // Only shapes can change level; indices in the icon range are ignored. A later index
            // is painted later, so moving up means drawing above neighbours.
            if (index < GraphObjects.Count - countIcons && index >= 0)
            {
                // Reversing two adjacent entries swaps them: with 4 shapes, Up on index 1 swaps 1
                // and 2 and the element becomes index 2.
                if (action == enumActionLevel.Up)
                {
                    if (index == GraphObjects.Count - countIcons - 1) return;
                    indexSelectEl = index + 1;
                    // The selection follows the moved element.
                    GraphObjects.Reverse(index, 2);
                }
                else if (action == enumActionLevel.Down)
                {
                    if (index == 0) return;
                    indexSelectEl = index - 1;
                    GraphObjects.Reverse(index - 1, 2);
                }
                else if (action == enumActionLevel.UpAll)
                {
                    // UpAll bubbles the element to the last shape slot: with 4 shapes, index 1 is
                    // swapped with 2 and then with 3.
                    if (index == GraphObjects.Count - countIcons - 1) return;
                    // Stops before the icon range, so shapes never get past icons.
                    for (int i = index; i < GraphObjects.Count - countIcons - 1; i++)
                    {
                        indexSelectEl = GraphObjects.Count - countIcons - 1;
                        GraphObjects.Reverse(i, 2);
                    }
                }
                else if (action == enumActionLevel.DownAll)
                {
                    // DownAll bubbles the element to index 0, the bottom of the drawing.
                    if (index == 0) return;
                    for (int i = index; i > 0; i--)
                    {
                        indexSelectEl = 0;
                        GraphObjects.Reverse(i - 1, 2);
                    }
                }
                Invalidate();
                EditedIt = true;
            }
        }
        /// <summary>
        /// сгруппировать графический элемент
        /// </summary>
        public void Grouping()
        {
            // Grouping works only in Select mode, on shapes, and needs at least two selected;
            // icons are never grouped.
            if (actionEl != enumActionEl.Select) return;
            int countSelect = 0;
            List<int> idxs = new List<int>();
            // Only indices below the icon boundary are checked, so selected icons do not count.
            for (int i = 0; i < GraphObjects.Count - countIcons; i++)
            {
                if (GraphObjects[i].Selected)
                {
                    countSelect++;
                    idxs.Add(i);
                }
            }
            // Fewer than two selected shapes leave everything unchanged.
            if (countSelect < 2) return;
            // The new group gets id 0.
            UnionEl ue = new UnionEl(0);
            int firstIndex = -1;
            for (int i = 0; i < GraphObjects.Count - countIcons; i++)
            {
                if (GraphObjects[i].Selected)
                {
                    if (firstIndex < 0)
                        firstIndex = i;
                    // Selected groups are flattened: their children are moved into the new group
                    // instead of nesting the group.
                    if (GraphObjects[i].TypeEl == enumTypeGrahpElement.Groupe)
                    {
                        UnionEl ue_loc = GraphObjects[i] as UnionEl;
                        if (ue_loc != null)
                        {
                            foreach (GraphEllement gEl_loc in ue_loc.GraphObjects)
                            {
                                GraphEllement el = (GraphEllement)gEl_loc;
                                ue.AddGraphElement(el);
                                el.Selected = false;
                            }
                        }
                    }
                    else
                    {
                        ue.AddGraphElement(GraphObjects[i]);
                        GraphObjects[i].Selected = false;
                    }
                }
            }
            // Cannot be reached with two or more selections, since the first selected index is
            // always found.
            if (firstIndex == -1) return;
            // Members are removed from the highest index down, so the remaining indices stay
            // valid.
            for (int i = idxs.Count - 1; i >= 0; i--)
            {
                GraphObjects.RemoveAt(idxs[i]);
            }
            ue.CurrentGraphPanel = this;
            foreach (GraphEllement gEl_loc in ue.GraphObjects)
            {
                GraphEllement el = gEl_loc;
                el.CurrentGraphPanel = this;
            }
            // The group goes where the lowest selected shape was; shapes before it were not
            // touched, so that index is still right.
            GraphObjects.Insert(firstIndex, ue);
            // Switching to Mark clears all selection, then the group is made the single selected,
            // edited element.
            ActionEl = enumActionEl.Mark;
            indexSelectEl = firstIndex;
            GraphObjects[indexSelectEl].IsEdit = true;
            GraphObjects[indexSelectEl].Selected = true;
            GraphObjects[indexSelectEl].Editet = true;
            Invalidate();
            EditedIt = true;
            if (ChangeSelected != null)
                ChangeSelected(this, 1);
        }
        /// <summary>
        /// разгруппировать графический элемент
        /// </summary>
        public void UnGrouping()
        {
            // Only a group among the shapes can be ungrouped.
            if (indexSelectEl >= 0 && indexSelectEl < GraphObjects.Count - countIcons)
            {
                if (GraphObjects[indexSelectEl].TypeEl == enumTypeGrahpElement.Groupe)
                {
                    // Switching to Select first keeps the children's selection that is set below.
                    ActionEl = enumActionEl.Select;
                    UnionEl ue = GraphObjects[indexSelectEl] as UnionEl;
                    int countselect = ue.GraphObjects.Count;
                    foreach (GraphEllement gEl_loc in ue.GraphObjects)
                    {
                        gEl_loc.Parent = null;
                        gEl_loc.Selected = true;
                        gEl_loc.Editet = true;
                    }
                    // Children take the group's place in their stored order; the group itself
                    // moves behind them.
                    GraphObjects.InsertRange(indexSelectEl, ue.GraphObjects);
                    // The group's own list is emptied before removal, so it no longer refers to
                    // elements now owned by the panel.
                    ue.GraphObjects.Clear();
                    // The children are shapes inserted before the icons, so countIcons stays
                    // correct.
                    GraphObjects.Remove(ue);
                    Invalidate();
                    EditedIt = true;
                    if (ChangeSelected != null)
                        ChangeSelected(this, countselect);
                }
            }
        }
        /// <summary>
        /// получить уровень графического элемента
        /// </summary>
        /// <param name="SelectedMarkEl">ссылка на графический элемент</param>
        /// <param name="flAllign">признак выравнивания</param>
        /// <returns>уровень графического элемента</returns>
        private int GetLevel(GraphEllement SelectedMarkEl, enumAllignElements flAllign)
        {
            // Computes the alignment line from the reference element's outer rectangle, for
            // example its left edge or its vertical centre.
            int level = 0;
            switch (flAllign)
            {
                case enumAllignElements.OnLeft: level = SelectedMarkEl.OutRect.Left; break;
                case enumAllignElements.OnCenter: level = SelectedMarkEl.OutRect.Left + SelectedMarkEl.OutRect.Width / 2; break;
                case enumAllignElements.OnRight: level = SelectedMarkEl.OutRect.Right; break;
                case enumAllignElements.OnTop: level = SelectedMarkEl.OutRect.Top; break;
                case enumAllignElements.OnMidle: level = SelectedMarkEl.OutRect.Top + SelectedMarkEl.OutRect.Height / 2; break;
                case enumAllignElements.OnBottom: level = SelectedMarkEl.OutRect.Bottom; break;
                // Horizontal and vertical centring use half the drawing size instead of the
                // reference element, so those modes work without one.
                case enumAllignElements.OnHorizont: level = beginHeight / 2; break;
                case enumAllignElements.OnVertical: level = beginWidth / 2; break;
            }
            return level;
        }
        /// <summary>
        /// получить шаг уровня графического элемента
        /// </summary>
        /// <param name="ge">ссылка на графический элемент</param>
        /// <param name="flAllign">признак выравнивания</param>
        /// <param name="Level">уровень графического элемента</param>
        /// <returns>шаг уровня графического элемента</returns>
        private int GetShiftLevel(GraphEllement ge, enumAllignElements flAllign, int Level)
        {
            // Returns how far an element must move to reach the line: with level 50 and the
            // element's left at 80, OnLeft gives -30.
            int shift = 0;
            switch (flAllign)
            {
                // Centre modes subtract half the element's size with integer division, so odd
                // sizes round toward the left or top.
                case enumAllignElements.OnLeft: shift = Level - ge.OutRect.Left; break;
                case enumAllignElements.OnCenter: shift = Level - ge.OutRect.Left - ge.OutRect.Width / 2; break;
                case enumAllignElements.OnRight: shift = Level - ge.OutRect.Right; break;
                case enumAllignElements.OnTop: shift = Level - ge.OutRect.Top; break;
                case enumAllignElements.OnMidle: shift = Level - ge.OutRect.Top - ge.OutRect.Height / 2; break;
                case enumAllignElements.OnBottom: shift = Level - ge.OutRect.Bottom; break;
                case enumAllignElements.OnHorizont: shift = Level - ge.OutRect.Top - ge.OutRect.Height / 2; break;
                case enumAllignElements.OnVertical: shift = Level - ge.OutRect.Left - ge.OutRect.Width / 2; break;
            }
            return shift;
        }
        /// <summary>
        /// получить координаты точки графического элемента
        /// </summary>
        /// <param name="p">точка графического элемента</param>
        /// <param name="flAllign">признак выравнивания</param>
        /// <param name="Shift">шаг перемещения</param>
        /// <returns>координаты точки графического элемента</returns>
        private Point GetNewPoint(Point p, enumAllignElements flAllign, int Shift)
        {
            // Shifts a point along one axis only: X for left, centre, right and vertical centring,
            // Y for the others.
            Point ret = new Point(p.X, p.Y);
            switch (flAllign)
            {
                case enumAllignElements.OnLeft: ret.X = ret.X + Shift; break;
                case enumAllignElements.OnCenter: ret.X = ret.X + Shift; break;
                case enumAllignElements.OnRight: ret.X = ret.X + Shift; break;
                case enumAllignElements.OnTop: ret.Y = ret.Y + Shift; break;
                case enumAllignElements.OnMidle: ret.Y = ret.Y + Shift; break;
                case enumAllignElements.OnBottom: ret.Y = ret.Y + Shift; break;
                case enumAllignElements.OnHorizont: ret.Y = ret.Y + Shift; break;
                case enumAllignElements.OnVertical: ret.X = ret.X + Shift; break;
            }
            return ret;
        }
        /// <summary>
        /// выровнять графический элемент
        /// </summary>
        /// <param name="flAllign">признак выравнивания</param>
        public void AllignElements(enumAllignElements flAllign)
        {
            // Aligns every selected element to the SelectedMark reference element, which is itself
            // not moved.
            GraphEllement SelectedMarkEl = GetSelectedMarkEl();
            // Modes whose numeric value exceeds 5 run without a reference element and move every
            // selected element, including any reference element.
            if ((SelectedMarkEl != null) || ((int)flAllign > 5))
            {
                // The line is computed once, before anything moves.
                int level = GetLevel(SelectedMarkEl, flAllign);
                // Each element is shifted as a whole by one offset, so its shape and size stay
                // unchanged.
                foreach (GraphEllement gEl in GraphObjects)
                    if ((gEl.Selected && !gEl.SelectedMark) || ((gEl.Selected) && ((int)flAllign > 5)))
                    {
                        int shift = GetShiftLevel(gEl, flAllign, level);
                        // A group is moved through its children's points.
                        if (gEl.TypeEl == enumTypeGrahpElement.Groupe)
                        {
                            UnionEl ue = gEl as UnionEl;
                            if (ue != null)
                            {
                                // Every child point moves by the group's offset, keeping the
                                // group's layout.
                                foreach (GraphEllement gEl_loc in ue.GraphObjects)
                                {
                                    for (int i = 0; i < gEl_loc.KoordEl.Count; i++)
                                    {
                                        Point p = GetNewPoint(gEl_loc.KoordEl[i], flAllign, shift);
                                        gEl_loc.changeKoord(p.X, p.Y, i);
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Each point goes through changeKoord instead of writing KoordEl
                            // directly.
                            for (int i = 0; i < gEl.KoordEl.Count; i++)
                            {
                                Point p = GetNewPoint(gEl.KoordEl[i], flAllign, shift);
                                gEl.changeKoord(p.X, p.Y, i);
                            }

                        }
                    }
            }
        }
        /// <summary>
        /// выровнять размер графического элемента
        /// </summary>
        /// <param name="flEqual">признак выравнивания размера графического элемента</param>
        public void EqualSize(enumEqualSize flEqual)
        {
            // Scales each selected element other than the reference to the reference's width,
            // height or both.
            GraphEllement SelectedMarkEl = GetSelectedMarkEl();
            if (SelectedMarkEl != null)
                foreach (GraphEllement gEl in GraphObjects)
                    if ((gEl.Selected) && (!gEl.SelectedMark))
                    {
                        // The factor is element size over reference size: a width of 200 against a
                        // reference of 100 gives 2, halving every horizontal offset.
                        float koefWidth = ((float)gEl.OutRect.Width / (float)SelectedMarkEl.OutRect.Width);
                        float koefHeight = ((float)gEl.OutRect.Height / (float)SelectedMarkEl.OutRect.Height);
                        int shiftWidth = 0;
                        int shiftHeight = 0;
                        // For a group, offsets are measured from the group's outer rectangle
                        // corner and scaled for every child point.
                        if (gEl.TypeEl == enumTypeGrahpElement.Groupe)
                        {
                            UnionEl ue = gEl as UnionEl;
                            if (ue != null)
                            {
                                foreach (GraphEllement gEl_loc in ue.GraphObjects)
                                {
                                    for (int i = 0; i < gEl_loc.KoordEl.Count; i++)
                                    {
                                        switch (flEqual)
                                        {
                                            case enumEqualSize.EqualWidth:
                                                // Example: with factor 2, a child point 180 pixels
                                                // right of the group's left edge ends up 90 pixels
                                                // from it.
                                                shiftWidth = (int)((gEl_loc.KoordEl[i].X - ue.OutRect.X) / koefWidth);
                                                gEl_loc.changeKoord(ue.OutRect.X + shiftWidth, gEl_loc.KoordEl[i].Y, i);
                                                break;
                                            case enumEqualSize.EqualHeight:
                                                shiftHeight = (int)((gEl_loc.KoordEl[i].Y - ue.OutRect.Y) / koefHeight);
                                                gEl_loc.changeKoord(gEl_loc.KoordEl[i].X, ue.OutRect.Y + shiftHeight, i);
                                                break;
                                            case enumEqualSize.EqualSize:
                                                shiftWidth = (int)((gEl_loc.KoordEl[i].X - ue.OutRect.X) / koefWidth);
                                                shiftHeight = (int)((gEl_loc.KoordEl[i].Y - ue.OutRect.Y) / koefHeight);
                                                gEl_loc.changeKoord(ue.OutRect.X + shiftWidth, ue.OutRect.Y + shiftHeight, i);
                                                break;

                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a single element point 0 is the fixed anchor and only the others
                            // move, so the loop starts at 1.
                            for (int i = 1; i < gEl.KoordEl.Count; i++)
                            {
                                switch (flEqual)
                                {
                                    case enumEqualSize.EqualWidth:
                                        // Offsets from the first point are divided by the factor
                                        // and truncated to int.
                                        shiftWidth = (int)((gEl.KoordEl[i].X - gEl.KoordEl[0].X) / koefWidth);
                                        gEl.changeKoord(gEl.KoordEl[0].X + shiftWidth, gEl.KoordEl[i].Y, i);
                                        break;
                                    case enumEqualSize.EqualHeight:
                                        shiftHeight = (int)((gEl.KoordEl[i].Y - gEl.KoordEl[0].Y) / koefHeight);
                                        gEl.changeKoord(gEl.KoordEl[i].X, gEl.KoordEl[0].Y + shiftHeight, i);
                                        break;
                                    case enumEqualSize.EqualSize:
                                        shiftWidth = (int)((gEl.KoordEl[i].X - gEl.KoordEl[0].X) / koefWidth);
                                        shiftHeight = (int)((gEl.KoordEl[i].Y - gEl.KoordEl[0].Y) / koefHeight);
                                        gEl.changeKoord(gEl.KoordEl[0].X + shiftWidth, gEl.KoordEl[0].Y + shiftHeight, i);
                                        break;

                                }
                            }
                        }
                    }
        }

        /// <summary>
        /// Alternates the shared alpha between 255 and 100 once per tick, every 1000 ms as set up
        /// in InitializeComponent, and applies it to icons.
        /// </summary>
        void timer1_Tick(object sender, EventArgs e)
        {
            // One tick fully opaque, the next dimmed, so the blink period is two ticks.
            if (currentAlpha == 255)
                currentAlpha = 100;
            else
                currentAlpha = 255;

            foreach (GraphEllement gEl in GraphObjects)
            {
                // Only icons blink; shapes are never touched.
                if (gEl.TypeEl >= enumTypeGrahpElement.Icon)
                {
                    IconEl ie = gEl as IconEl;
                    if (ie != null)
                    {
                        if (ie.TypeEl == enumTypeGrahpElement.IconAct)
                        {
                            // Blinking IconAct icons show their coverage area during the dimmed
                            // phase and hide it during the opaque one.
                            if (ie.Blink)
                            {
                                if (currentAlpha == 255)
                                    ie.ShowCoverageArea = false;
                                else
                                    ie.ShowCoverageArea = true;
                            }
                            else
                            {
                                // While a mouse button is held, coverage areas shown by a press
                                // are left alone; otherwise the tick hides them.
                                if (!handAction)
                                    ie.ShowCoverageArea = false;
                            }
                        }
                        // Only icons linked to an exemplar (IdExmpl above 0) blink; unlinked icons
                        // stay fully opaque.
                        if (ie.IdExmpl > 0)
                            ie.Alpha = currentAlpha;
                        else
                            ie.Alpha = 255;

                    }
                    
                }
            }
            // Repaints every tick, which double buffering keeps free of flicker.
            Invalidate();
        }

        private void GraphPanel_Load(object sender, EventArgs e)
        {
            // The designer already enables the timer; starting it again on Load keeps it running
            // either way.
            timer1.Start();
        }

        private void GraphPanel_Resize(object sender, EventArgs e)
        {
            // In edit mode the control keeps the drawing size, so any outside resize is undone
            // while the begin sizes are set.
            if (editMode)
            {
                if (beginWidth > 0) Width = beginWidth;
                if (beginHeight > 0) Height = beginHeight;
            }
            // The background is stretched to the control size, so every resize needs a repaint.
            Invalidate();
        }
        /// <summary>
        /// вывести графическое представления для печати
        /// </summary>
        /// <param name="g">графическая поверхность</param>
        public void PrintPicture(Graphics g, float offsetX, float offsetY, float kScale)
        {
            // The background is scaled by kScale and placed at the offset, matching the scaling
            // passed to each element's PrintEl.
            if (holstPicture != null)
                g.DrawImage(holstPicture, new Rectangle((int)offsetX, (int)offsetY, (int)(holstPicture.Width * kScale), (int)(holstPicture.Height * kScale)), 0, 0, holstPicture.Width, holstPicture.Height, GraphicsUnit.Pixel);
            // Elements print in list order, so shapes print before icons, as on screen.
            foreach (GraphEllement gEl in GraphObjects)
            {
                gEl.PrintEl(g, offsetX, offsetY, kScale);
            }

        }
        /// <summary>
        /// получить массив байт описывающих графическое представление
        /// </summary>
        /// <returns>массив байт</returns>
        public byte[] MapToArray()
        {
            // Layout: bytes 0–1 and 2–3 hold width and height as Int16, 4–7 the back colour as A,
            // R, G, B, 8–11 the picture length as Int32, then the picture bytes and each element's
            // own bytes. An 800 by 600 drawing without a picture has a 12-byte header with length
            // 0.
            List<byte> List_b = new List<byte>();
            // Convert.ToInt16 throws OverflowException for sizes above 32767; BitConverter writes
            // in the machine's byte order.
            List_b.AddRange(BitConverter.GetBytes(Convert.ToInt16(beginWidth)));
            List_b.AddRange(BitConverter.GetBytes(Convert.ToInt16(beginHeight)));
            // Colour bytes go in A, R, G, B order, which MapFromArray reads back through
            // Color.FromArgb.
            List_b.Add(this.BackColor.A);
            List_b.Add(this.BackColor.R);
            List_b.Add(this.BackColor.G);
            List_b.Add(this.BackColor.B);
            // Without a background the length field is 0 and no picture bytes follow.
            byte[] bm = new byte[0];
            int bmLength = 0;
            if (holstPicture != null)
            {
                bm = GL.BMPtoMinArr(holstPicture);
                bmLength = bm.Length;
            }
            // The length is written even when 0, so the reader always finds the elements at offset
            // 12 plus this length.
            List_b.AddRange(BitConverter.GetBytes(Convert.ToInt32(bmLength)));
            if (bmLength > 0)
                List_b.AddRange(bm);
            // Elements are written in list order, so reading them back through AddGraphElement
            // rebuilds the same order.
            foreach (GraphEllement gEl in GraphObjects)
            {
                List_b.AddRange(gEl.GEToArray());
            }
            return List_b.ToArray();
        }
        /// <summary>
        /// получить графическое представление расшифровав массив байт
        /// </summary>
        /// <param name="bm">массив байт</param>
        public void MapFromArray(byte[] bm)
        {
            // Anything shorter than the 12-byte header is ignored. Existing elements are not
            // cleared first, so loading adds to what is already in the list.
            if (bm == null) return;
            if (bm.Length < 12) return;
            int len = 0;
            int kadr = 0;
            // The picture is cleared first because the BeginWidth and BeginHeight setters ignore
            // new values while a picture exists.
            holstPicture = null;
            // Going through the properties applies the sizes in edit mode and raises Edited
            // through EditedIt.
            BeginWidth = BitConverter.ToInt16(bm, 0);
            BeginHeight = BitConverter.ToInt16(bm, 2);
            // The four colour bytes are read in the A, R, G, B order used by MapToArray.
            this.BackColor = Color.FromArgb((int)bm[4], (int)bm[5], (int)bm[6], (int)bm[7]);
            // A positive length whose bytes are not all present leaves the background empty, yet
            // the elements are still read from offset 12 plus that length.
            int lenPicture = BitConverter.ToInt32(bm, 8);
            if (lenPicture > 0)
            {
                // The picture is loaded only if its bytes fit entirely in the buffer.
                if (bm.Length >= 12 + lenPicture)
                {
                    byte[] b_pic = new byte[lenPicture];
                    Array.Copy(bm, 12, b_pic, 0, lenPicture);
                    // The picture bytes are copied into their own stream for the Bitmap
                    // constructor.
                    MemoryStream mstream = new MemoryStream();
                    mstream.Write(b_pic, 0, b_pic.Length);
                    mstream.Position = 0;
                    // The stream is left open, which a Bitmap created from a stream needs while
                    // the image is in use.
                    holstPicture = new Bitmap(mstream);
                }
            }
            // Any exception from a short or malformed buffer ends loading silently; elements read
            // before it stay in the panel.
            try
            {
                // Elements are present only if bytes remain after the header and picture.
                if (bm.Length > 12 + lenPicture)
                {
                    bool flag = true;
                    int index = 12 + lenPicture;
                    while (flag)
                    {
                        // Each record starts with its type byte, and its total length follows from
                        // the type and from size fields inside the record.
                        switch ((enumTypeGrahpElement)bm[index])
                        {
                            case enumTypeGrahpElement.Line: len = 17; break;
                            case enumTypeGrahpElement.Rectangle: len = 20; break;
                            case enumTypeGrahpElement.Ellipse: len = 20; break;
                            case enumTypeGrahpElement.Arc: len = 21; break;
                            case enumTypeGrahpElement.Pie: len = 24; break;
                            // A polyline with 5 points takes 11 + 5 × 4 = 31 bytes, since its
                            // Int16 point count follows the type byte.
                            case enumTypeGrahpElement.MultyLine:
                                int il_n = BitConverter.ToInt16(bm, index + 1);
                                len = 11 + il_n * 4;
                                break;
                            // A region has 3 more fixed bytes than a polyline: 4 vertices give 14
                            // + 16 = 30 bytes.
                            case enumTypeGrahpElement.Region:
                                int il_n1 = BitConverter.ToInt16(bm, index + 1);
                                len = 14 + il_n1 * 4;
                                break;
                            // Hand-entered text holds a variable-length block whose size is at
                            // offset 28, followed by an Int16 string length; both are added to the
                            // 31 fixed bytes.
                            case enumTypeGrahpElement.TextHand:
                                kadr = bm[index + 28];
                                int slen = BitConverter.ToInt16(bm, index + 29 + kadr);
                                len = 31 + kadr + slen;
                                break;
                            // Database text has only the variable block sized at offset 28, on top
                            // of 30 fixed bytes.
                            case enumTypeGrahpElement.TextBD:
                                kadr = bm[index + 28];
                                len = 30 + kadr;
                                break;
                            // A hand-placed picture stores its image length as Int32 at offset 17,
                            // after which the image bytes follow.
                            case enumTypeGrahpElement.PictureHand:
                                int il_n0 = BitConverter.ToInt32(bm, index + 17);
                                len = 21 + il_n0;
                                break;
                            case enumTypeGrahpElement.PictureBD: len = 17; break;
                            case enumTypeGrahpElement.Icon: len = 9; break;
                            // An IconAct record with 3 coverage points is 15 + 12 + 2 = 29 bytes;
                            // with no points it is just 15.
                            case enumTypeGrahpElement.IconAct:
                                kadr = BitConverter.ToInt16(bm, index + 9);
                                len = 15 + kadr * 4;
                                if (kadr > 0) len = len + 2;
                                break;
                            // A group stores the length of its content as Int32 right after the
                            // type byte; the 5 header bytes are added to it.
                            case enumTypeGrahpElement.Groupe:
                                kadr = BitConverter.ToInt32(bm, index + 1);
                                len = kadr + 5;
                                break;
                        }
                        // The record is copied out so GEFromArray parses exactly one element.
                        byte[] bb = new byte[len];
                        Array.Copy(bm, index, bb, 0, len);
                        // Elements are added through AddGraphElement, so outside edit mode nothing
                        // is loaded, and icons are skipped when no templates are registered.
                        GraphEllement gEl = GraphEllement.GEFromArray(bb, this);
                        if (gEl != null)
                            AddGraphElement(gEl);
                        // The loop stops once the index reaches the end of the buffer.
                        index += len;
                        if (index >= bm.Length) flag = false;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// освобождение ресурсов для GraphPanel
        /// </summary>
        /// <param name="disposing">значение true - для удаления ресурсов, значение false - не высвобождать управляемые ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container stops the blink timer and releases the tooltip.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // GraphPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "GraphPanel";
            this.Size = new System.Drawing.Size(397, 264);
            this.toolTip1.SetToolTip(this, " ");
            this.Load += new System.EventHandler(this.GraphPanel_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GraphPanel_Paint);

            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GraphPanel_MouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.GraphPanel_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GraphPanel_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GraphPanel_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.GraphPanel_MouseUp);
            this.Resize += new System.EventHandler(this.GraphPanel_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// диалоговое окно выбора шрифта
        /// </summary>
        private FontDialog fontDialog1;
        /// <summary>
        /// Drives timer1_Tick; created by the designer with a 1000 ms interval and enabled at
        /// start.
        /// </summary>
        private Timer timer1;
        private ToolTip toolTip1;

    }
}
