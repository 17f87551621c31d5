/*
 * Holds the display state of one guarded object and draws it as a pictogram. All state lives in
 * the wrapped GuardedObject, and the properties read and write it. Every status setter first
 * checks the existence status: while the object is not Existed, the field is forced to None, false
 * or an empty string. Setters raise TextChange with the old text, StatusChange with an alarm kind,
 * and GeographCoordinatChange with the previous point. PaintCirc and PaintPict pick colours from
 * these properties and draw a split circle or a tile; a unit built with the three-argument
 * constructor is drawn as a car by both. The static CopyGuardUnit and CompareGU methods copy and
 * compare the status fields of two units.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Ixtario.Monitoring;
namespace Ixtario.Controls
{
		/// <summary>
    /// Класс - отображения элемента перечисления охраняемого объекта 
    /// </summary>
		public class GuardUnit
    {
        /// <summary>
        /// Делегт для обработки события изменения текста перечисления объекта
        /// </summary>
        /// <param name="source">Источник события</param>
        /// <param name="e">Текст прежний</param>
        public delegate void DelegatOfTextChange(object source, string e);

        /// <summary>
        /// Делегат для обработки события изменения статуса перечислимого объекта
        /// </summary>
        /// <param name="source">Источник события</param>
        /// <param name="alarm">Событие оповощения</param>
        public delegate void DelegatOfStatusChange(object source, enumMoveOnAlarm alarm);

        /// <summary>
        /// Делегат для обработки события изменения ГЕОГРАФИЧЕСКОЙ КООРДИНАТЫ
        /// </summary>
        /// <param name="source">Источник события</param>
        /// <param name="e">Предоедущая ГЕОГРАФИЧЕСКАЯ КООРДИНАТА</param>
        public delegate void DelegatOfLongLatChange(GuardUnit source, PointF e);

        /// <summary>
        /// Backing store for every property of this class; the status, text, level, tooltip and
        /// coordinate getters and setters all go through it.
        /// </summary>
        private GuardedObject GrdObj;		// Предок класса
        public Color CurrentBorderColor;	// Цвет границы объекта - только для отображения
        public Rectangle OutRectangle;		// Координаты объекта в окне анимации или слое для отображения
        public Font FontGU;					// Шрифт для отображения атрибутов объекта

        public ListViewItem LVItem;			// Ссылка на элемент представления в ListView
        // Событие - изменение текста
        public event DelegatOfTextChange TextChange;
        // Событие - изменение статуса
        public event DelegatOfStatusChange StatusChange;
        /// <summary>
        /// Raised only by the GeographCoordinat setter, and only when the point actually changes;
        /// it passes the coordinate held before the change.
        /// </summary>
        public event DelegatOfLongLatChange GeographCoordinatChange;
        // Признак мобильного элемента - признак отоборажения машины 
        private bool mooved;
        // Порядковый номер центра наблюдения
        private int idCentralMonitoring;
        // История перемещений мобильного объекта
        public List<GeographPoint> HistoryGC;

        #region КОНСТРУКТОРЫ КЛАССА (КЛАССА+ID+NUM+Текст[Только для Motion])
        /// <summary>
        /// Конструктор для класса
        /// </summary>
        /// <param name="grdobj">Экземпляр класса</param>
        public GuardUnit(GuardedObject grdobj)
        {
            // The unit wraps the object it is given instead of building a new one, so its starting
            // state comes from the caller.
            this.GrdObj = grdobj;
            // PaintPict takes only the FontFamily from this font and computes its own size from
            // the tile height.
            this.FontGU = new Font("Arial", (float)(8));
        }

        /// <summary>
        /// Констуктор для класса
        /// </summary>
        /// <param name="id">ID объекта</param>
        /// <param name="num">Num объекта</param>
        public GuardUnit(int id, int num)
        {
            // Starts from a GuardedObject holding only the id and number, so mooved stays false
            // and HistoryGC stays null.
            this.GrdObj = new GuardedObject(id, num);
            this.FontGU = new Font("Arial", (float)(8));
        }

        /// <summary>
        /// Конструктор для мобильных МОБИЛЬНЫХ объектов - машин
        /// </summary>
        /// <param name="id">ID МОБИЛЬНОГО объекта</param>
        /// <param name="num">NUM МОБИЛЬНОГО объекта</param>
        /// <param name="t">ТЕКСТ ТечсТрипа для только для ID мобильных объектов</param>
				public GuardUnit(int id, int num, string t)
        {
            // The mobile-unit constructor is the only place that sets mooved and creates
            // HistoryGC.
            this.GrdObj = new GuardedObject(id, num);
            // Writes the tooltip straight into the wrapped object, skipping the existence check
            // that the ToolTipText setter applies.
            this.GrdObj.toolTipText = t;
            this.FontGU = new Font("Arial", (float)(8));
            // With this flag set, PaintCirc and PaintPict both draw the car shape instead of the
            // circle or tile.
            this.mooved = true;
            // Starts with an empty history list; the other constructors leave this field null.
            this.HistoryGC = new List<GeographPoint>();
        }
        #endregion

        #region СВОЙСТВА КЛАССА (ID+NUM + Пятисимвольный Текст+ Уровень + статус + статус действия+ статус выражения+статус подразделения+статус связи)
        /// <summary>
        /// Свойство для ID объекта
        /// </summary>
        public int IDObj
        {
            get { return GrdObj.idObj; }
        }
        /// <summary>
        /// Свойство для NUM объекта
        /// </summary>
        public int NumObj
        {
            get { return GrdObj.numObj; }
        }
        /// <summary>
        /// Свойство для текста объекта
        /// </summary>
        public string Text
        {
            // Returns the stored text as is; any cut to five characters happened when it was set.
            get { return GrdObj.text; }
            set
            {
                // The old text is saved so it can be compared afterwards and passed to TextChange
                // handlers.
                string tm = GrdObj.text;

                // An existing object keeps at most five characters, so "ABCDEFGH" is stored as
                // "ABCDE"; an object that does not exist always gets an empty string.
                if (GrdObj.stExist == enumStatusExist.Existed)
                {
                    if (value.Length > 5)
                        GrdObj.text = value.Substring(0, 5);
                    else
                        GrdObj.text = value;
                }
                else
                    GrdObj.text = "";
                // The event fires only when the stored text really changed, so assigning the same
                // value, or a longer value with the same first five characters, raises nothing.
                if (tm != GrdObj.text && this.TextChange != null)
                    this.TextChange.Invoke(this, tm);
            }
        }

        /// <summary>
        /// Свойство для уровня безопасности охраняемого объекта
        /// </summary>
        public int Level
        {
            // Level is passed straight through with no existence check and no event.
            get { return GrdObj.Level; }
            set { GrdObj.Level = value; }
        }
        /// <summary>
        /// Свойство доступа для статуса объекта
        /// </summary>
        public enumStatusExist StExist
        {
            get { return GrdObj.stExist; }
            set
            {
                // The new existence status is stored first, because every setter called below
                // checks it.
                GrdObj.stExist = value;
                // Leaving the Existed state clears all other status: the fields are reset
                // directly, and Text and StProcessing are reset through their setters, so
                // TextChange (if the text was not empty) and StatusChange with Normal can fire.
                if (GrdObj.stExist != enumStatusExist.Existed)
                {
                    GrdObj.stAction = enumStatusAction.None;
                    GrdObj.stExpression = enumStatusExpression.None;
                    GrdObj.stDevice = enumStatusDevice.None;
                    GrdObj.stConnect = enumStatusConnect.None;
                    GrdObj.stTechnologists = enumStatusTechnologists.None;
                    GrdObj.isIncludes = false;
                    GrdObj.toolTipText = "";
                    Text = "";
                    StProcessing = enumStatusProcessing.None;
                }
            }
        }

        /// <summary>
        /// Свойство доступа для статуса дейтсвия объекта
        /// </summary>
        public enumStatusAction StAction
        {
            get { return GrdObj.stAction; }
            set
            {
                // Unlike the other status setters, StatusChange always fires here with
                // enumMoveOnAlarm.None, whether or not the value changed.
                if (GrdObj.stExist == enumStatusExist.Existed)
                    GrdObj.stAction = value;
                else
                    GrdObj.stAction = enumStatusAction.None;
                if (this.StatusChange != null)
                    this.StatusChange.Invoke(this, enumMoveOnAlarm.None);
            }
        }

        /// <summary>
        /// Свойство доступа для статуса выражениея
        /// </summary>
        public enumStatusExpression StExpression
        {
            get { return GrdObj.stExpression; }
            set
            {
                // Records whether this assignment counts as a new expression alarm, which picks
                // the event argument below.
                bool a = false;
                if (GrdObj.stExist == enumStatusExist.Existed)
                {
                    // The test compares by the enum's underlying value, so any member above None
                    // counts. Setting Alarm twice reports Expression only the first time and
                    // Normal the second.
                    if (value > enumStatusExpression.None && value != GrdObj.stExpression)
                        a = true;
                    GrdObj.stExpression = value;
                }
                else
                    GrdObj.stExpression = enumStatusExpression.None;
                // The event fires on every assignment, including repeats and non-existing objects;
                // only its argument tells an alarm from a normal update.
                if (this.StatusChange != null)
                    this.StatusChange.Invoke(this, (a ? enumMoveOnAlarm.Expression : enumMoveOnAlarm.Normal));
            }
        }

        /// <summary>
        /// Свойство доступа для статуса устройства
        /// </summary>
        public enumStatusDevice StDevice
        {
            get { return GrdObj.stDevice; }
            set
            {
                bool a = false;
                if (GrdObj.stExist == enumStatusExist.Existed)
                {
                    // Only a change into Alarm from another device status counts as a device
                    // alarm; Disabled, Normal or a repeated Alarm report Normal.
                    if (value == enumStatusDevice.Alarm && value != GrdObj.stDevice) a = true;
                    GrdObj.stDevice = value;
                }
                else
                    GrdObj.stDevice = enumStatusDevice.None;
                // Handlers get Device for a new alarm and Normal otherwise, on every assignment.
                if (this.StatusChange != null)
                    this.StatusChange.Invoke(this, (a ? enumMoveOnAlarm.Device : enumMoveOnAlarm.Normal));
            }
        }

        /// <summary>
        /// Свойство доступа для статусп связи устройства
        /// </summary>
        public enumStatusConnect StConnect
        {
            get { return GrdObj.stConnect; }
            set
            {
                bool a = false;
                if (GrdObj.stExist == enumStatusExist.Existed)
                {
                    // Only a change into LowQuality counts as a connection alarm; Normal, Disabled
                    // or a repeated LowQuality report Normal.
                    if (value == enumStatusConnect.LowQuality && value != GrdObj.stConnect) a = true;
                    GrdObj.stConnect = value;
                }
                else
                    GrdObj.stConnect = enumStatusConnect.None;
                // Handlers get Connect for a new low-quality state and Normal otherwise.
                if (this.StatusChange != null)
                    this.StatusChange.Invoke(this, (a ? enumMoveOnAlarm.Connect : enumMoveOnAlarm.Normal));
            }
        }
        
				/// <summary>
        /// Свойство доступа для статуса работ
        /// </summary>
        public enumStatusProcessing StProcessing
        {
            get { return GrdObj.stProcessing; }
            set
            {
							bool a = false;
                if (GrdObj.stExist == enumStatusExist.Existed)
                {
                	// Any change to a value other than None counts as a processing event; setting
                	// None, or the current value again, does not.
                	if (value != enumStatusProcessing.None && value != GrdObj.stProcessing) a = true; 
									GrdObj.stProcessing = value;
                }
                else
                	GrdObj.stProcessing = enumStatusProcessing.None;
                // This setter is also reached from StExist, where the forced reset to None reports
                // Normal.
                if (this.StatusChange != null)
                	this.StatusChange.Invoke(this, (a ? enumMoveOnAlarm.Processing : enumMoveOnAlarm.Normal ));
            }
        }
     
				/// <summary>
        /// Свойство доступа для статуса подразделения
        /// </summary>
        public enumStatusTechnologists StTechnologists
        {
            get { return GrdObj.stTechnologists; }
            set
            {
                // No event is raised for this status; non-existing objects always hold None.
                if (GrdObj.stExist == enumStatusExist.Existed)
                    GrdObj.stTechnologists = value;
                else
                    GrdObj.stTechnologists = enumStatusTechnologists.None;
            }
        }

        /// <summary>
        /// Свойство доступа для поля включения в группу
        /// </summary>
        public bool IsIncludes
        {
            get { return GrdObj.isIncludes; }
            set
            {
                // Group membership can only be true while the object exists.
                if (GrdObj.stExist == enumStatusExist.Existed)
                    GrdObj.isIncludes = value;
                else
                    GrdObj.isIncludes = false;
            }
        }
        /// <summary>
        /// Свойство доступа для ToolTipText
        /// </summary>
        public string ToolTipText
        {
            get { return GrdObj.toolTipText; }
            set
            {
                // The tooltip is blanked for non-existing objects; the three-argument constructor
                // writes it directly instead.
                if (GrdObj.stExist == enumStatusExist.Existed)
                    GrdObj.toolTipText = value;
                else
                    GrdObj.toolTipText = "";
            }
        }
        /// <summary>
        /// Свойство  доступа для ГЕОГРАФИЧЕСКОЙ КООРДИНАТЫ
        /// </summary>
        public PointF GeographCoordinat
        {
            // Unlike the status properties, the coordinate is stored with no existence check.
            get { return GrdObj.gc; }
            set
            {
                //При условии что ГК один или оба H не равно новой точке
                if (GrdObj.gc.X != value.X || GrdObj.gc.Y != value.Y)
                {
                    // The old point is taken before it is overwritten, so handlers can compare the
                    // old and new positions.
                    PointF previousValueLongLat = new PointF(GrdObj.gc.X, GrdObj.gc.Y);
                    GrdObj.gc = value;
                    // The event fires only after the new value is stored, so handlers that read
                    // GeographCoordinat already see the new point.
                    if (GeographCoordinatChange != null) GeographCoordinatChange(this, previousValueLongLat);
                }
            }
        }

        #endregion
        #region МЕТОДЫ(ОТРИСОВКА ОБЪЕКТА,Белый кружочик, Копирование, Сравнение, Индикация перемещений


        /// <summary>
        /// Метод отображения белого центра для объекта 
        /// </summary>
        /// <param name="G">Экземпляр графики</param>
        /// <param name="X">Х</param>
        /// <param name="Y">Y</param>
        /// <param name="W">W</param>
        /// <param name="H">H</param>
		/// <param name="textShow">Кратность отображения полного текста</param>
		/// <param name="newInterfase">Отображать новый интерфейс</param>
		public void PaintCirc(Graphics G, bool newInterfase, bool textShow, int X, int Y, int W, int H)
        {
            // A null Graphics draws nothing and raises no error.
            if (G == null) return;

            // Mobile units skip the circle entirely and use the car shape at the same bounds.
            if (mooved)
            {  // если машина - отобразить машину
                this.PaintCar(G, newInterfase, X, Y, W, H);
            }
            else
            {   // если стандартный
                // Starting colour for the brush; each step below changes it only when one of its
                // listed values matches, otherwise the colour from the previous step carries over.
                SolidBrush SB = new SolidBrush(Color.BlueViolet);
                //
                // цвета для отрисовки
                Color DevAlarm = Color.Gainsboro, ExprAlarm = Color.DarkGray, ExprBlank = Color.Tomato, ExprMotion = Color.LightPink, TechAlarmNew = Color.LimeGreen, TechAlarmClassic = Color.LimeGreen, NormalNew = Color.LightCyan, NormalClassic = Color.FromArgb(0xff, 0xff, 0xff, 0xa0), NormalRegulation = Color.LightGreen, ConnectDis = Color.Gray, LowQualityGreen = Color.Green, LowQualityRed = Color.Red, DevDis = Color.Gray, DevAlrmGreen = Color.Green, DevAlarmRed = Color.Red;
                //
                // в случае если статус объекта = ЕСТЬ
                if (this.StExist == enumStatusExist.Existed)
                {
                    // закрашивание верхнего левого сектора в зависимости от статуса устройства
                    if (this.StDevice == enumStatusDevice.Disabled) SB.Color = DevDis;
                    else if (this.StDevice == enumStatusDevice.Normal) SB.Color = DevAlrmGreen;
                    else if (this.StDevice == enumStatusDevice.Alarm) SB.Color = DevAlarmRed;
                    // In GDI+ angles run clockwise from the positive x-axis, so a 180° sweep
                    // starting at 180° fills the upper half of the circle with the device colour.
                    G.FillPie(SB, new Rectangle(X, Y, W, H), 180, 180);
                    //
                    //закрашивание нижнего правого именяя цвет в зависимости от статуса связи
                    if (this.StConnect == enumStatusConnect.Disabled) SB.Color = ConnectDis;// серый
                    else if (this.StConnect == enumStatusConnect.Normal) SB.Color = LowQualityGreen;// зеленый
                    else if (this.StConnect == enumStatusConnect.LowQuality) SB.Color = LowQualityRed;//красный
                    // Starting at 0° and sweeping 180° fills the lower half with the connection
                    // colour, so the circle is split horizontally.
                    G.FillPie(SB, new Rectangle(X, Y, W, H), 0, 180);
                    //
                    // закрашивание внутреннего белого цвета в зависимости от статуса выражения
                    if (this.StExpression == enumStatusExpression.Alarm) SB.Color = ExprBlank;// красный
                    else if (this.StExpression == enumStatusExpression.Motion) SB.Color = ExprMotion; //розовый
                    // с условием на статус 
                    else if (this.StExpression == enumStatusExpression.None)
                    {
                        // When there is no expression alarm, the inner colour comes from the
                        // action status; the new and classic palettes differ only for Provided.
                        if (this.StAction == enumStatusAction.None) SB.Color = ExprAlarm; // серый
                        else if (this.StAction == enumStatusAction.Resolved)
                        {
                            if (newInterfase) SB.Color = TechAlarmNew; // зеленый
                            else SB.Color = TechAlarmClassic;// зеленый
                        }
                        else if (this.StAction == enumStatusAction.Provided)
                        {
                            if (newInterfase) SB.Color = NormalNew; // синий
                            else SB.Color = NormalClassic;// бице-ствтл
                        }
                        else if (this.StAction == enumStatusAction.Reg) SB.Color = NormalRegulation;// салатовый
                    }
                    // The inner disc is offset by a fifth and sized W/1.7, so it sits almost
                    // centred: for W = 20 it starts 4 px in and is about 11.8 px wide, with its
                    // centre at about 9.9.
                    G.FillEllipse(SB, new RectangleF((X + (float)W / 5), (Y + (float)H / 5), (float)W / 1.7F, (float)H / 1.7F));

                }
                // в случае если объект НЕ СУЩЕСТВУЕТ
                else
                {
                    // A non-existing object is drawn as one flat disc: darker grey for NoExisted,
                    // light grey for Unknown.
                    if (this.StExist == enumStatusExist.NoExisted) SB.Color = ExprAlarm; // серый
                    else if (this.StExist == enumStatusExist.Unknown) SB.Color = DevAlarm;//белый
                    // Here the whole bounding rectangle is filled, with no halves and no inner
                    // disc.
                    G.FillEllipse(SB, new Rectangle(X, Y, W, H));
                }
                // The brush is made on every call, so it is released at the end of every call.
                SB.Dispose();
                SB = null;
            }
        }
        /// <summary>
        /// Outlines the car icon in colour cb: two wheel arcs along the bottom, plus the same
        /// six-point body outline that PaintCar fills.
        /// </summary>
        public void PaintCarContour(Graphics G, Color cb, int X, int Y, int W, int H)
        {
        	GraphicsPath GP = new GraphicsPath();
					// Pen width in pixels used for the outline.
					float THICKNESS = 1.5F;
        	// Right wheel: a lower half-arc whose size is H*0.4 both ways, so the wheel stays
        	// round when W and H differ; it starts at 0.6W and its bottom touches Y+H.
        	GP.AddArc(new RectangleF(X + (float)W*0.6F, Y + (float)H*0.6f, H*0.4F, H*0.4F), 0, 180);
            // Left wheel: the same arc placed at the left edge.
            GP.AddArc(new RectangleF(X, Y + (float)H*0.6f, H*0.4F, H*0.4F), 0, 180);
            // The body runs from the left side at 0.8H, up to the top-left corner, along the roof
            // to 0.6W, down the slope to 0.4H, across to the right edge and down to 0.8H.
            GP.AddLines(new PointF[] { new PointF(X, Y + H * 0.8F), 
        														 new PointF(X, Y), 
        														 new PointF(X + W*0.6F, Y), 
        														 new PointF(X + W*0.8F, Y + H*0.4F), 
        														 new PointF(X + W, Y + H*0.4F), 
        														 new PointF(X + W, Y + H*0.8F)});
            // The pen and both paths are disposed at the end of the method.
            Pen p = new Pen(cb, THICKNESS);
            GraphicsPath GPP = new GraphicsPath();
            // Adding GP's points as a polygon joins all of them with straight segments and closes
            // the shape, so arcs and lines become one closed outline.
            GPP.AddPolygon(GP.PathPoints);
            G.DrawPath(p, GPP);
            GP.Dispose();
            GPP.Dispose();
            p.Dispose();
        }
        /// <summary>
        /// Метод отображения ИМЕТИ
        /// </summary>
        /// <param name="G">Экземпляр графики</param>
        /// <param name="X">Х</param>
        /// <param name="Y">Y</param>
        /// <param name="W">W</param>
        /// <param name="H">H</param>
        private void PaintCar(Graphics G, bool newInterfase, int X, int Y, int W, int H)
        {
            // A null Graphics draws nothing.
            if (G == null) return;
            // The brush colour is replaced by each status lookup below; when none of a lookup's
            // values matches, the previous colour carries over.
            SolidBrush SB = new SolidBrush(Color.GreenYellow);

            // цвета для отрисовки
            Color DevAlarm = Color.Gainsboro, ExprAlarm = Color.DarkGray, ExprBlank = Color.Tomato, ExprMotion = Color.LightPink, TechAlarmNew = Color.LimeGreen, TechAlarmClassic = Color.LimeGreen, NormalNew = Color.LightCyan, NormalClassic = Color.FromArgb(0xff, 0xff, 0xff, 0xa0), NormalRegulation = Color.LightGreen, ConnectDis = Color.Gray, LowQualityGreen = Color.Green, LowQualityRed = Color.Red, DevDis = Color.Gray, DevAlrmGreen = Color.Green, DevAlarmRed = Color.Red;
            // Only existing units get a car; for any other existence status this method draws
            // nothing.
            if (this.StExist == enumStatusExist.Existed)
            {
                #region Если объект поставлен на охрану
                //// с условием на статус  Верхний пятиугольник
                if (this.StExpression == enumStatusExpression.Alarm) SB.Color = ExprBlank;// красный
                else if (this.StExpression == enumStatusExpression.Motion) SB.Color = ExprMotion; //розовый
                // с условием на статус 
                else if (this.StExpression == enumStatusExpression.None)
                {
                    // The body colour follows the same expression and action rules as the inner
                    // disc in PaintCirc.
                    if (this.StAction == enumStatusAction.None) SB.Color = ExprAlarm; // серый
                    else if (this.StAction == enumStatusAction.Resolved)
                    {
                        if (newInterfase) SB.Color = TechAlarmNew; // зеленый
                        else SB.Color = TechAlarmClassic;// зеленый
                    }
                    else if (this.StAction == enumStatusAction.Provided)
                    {
                        if (newInterfase) SB.Color = NormalNew; // синий
                        else SB.Color = NormalClassic;// бице-ствтл
                    }
                    else if (this.StAction == enumStatusAction.Reg) SB.Color = NormalRegulation;// салатовый
                }
                // Body hexagon; with W = H = 20 its corners are (X,Y), (X+12,Y), (X+16,Y+8),
                // (X+20,Y+8), (X+20,Y+16) and (X,Y+16).
                G.FillPolygon(SB, new PointF[] { new PointF(X, Y),
        														 								 new PointF(X + (float)W*0.6F, Y), 
        																						 new PointF(X + (float)W*0.8F, Y + (float)H*0.4F), 
        														 										 new PointF(X + W, Y + (float)H*0.4F), 
        																						 new PointF(X + W, Y + (float)H*0.8F), 
        														 										 new PointF(X, Y + (float)H*0.8F)});
                // A 1 px black border is drawn over the filled body using the same six points.
                G.DrawPolygon(new Pen(Color.Black, 1F), new PointF[] { new PointF(X, Y),
        														 								 new PointF(X + (float)W*0.6F, Y), 
        																						 new PointF(X + (float)W*0.8F, Y + (float)H*0.4F), 
        														 										 new PointF(X + W, Y + (float)H*0.4F), 
        																						 new PointF(X + W, Y + (float)H*0.8F), 
        														 										 new PointF(X, Y + (float)H*0.8F)});
                // теперь отрисовываем все составляющие этой рамки в зависимости от статуса
                // слева вверху закрашивание белого контура
                #region Белый контур
                // Выбор цвета в зависимости от него
                if (this.StDevice == enumStatusDevice.Disabled) SB.Color = DevDis;
                else if (this.StDevice == enumStatusDevice.Normal) SB.Color = DevAlrmGreen;
                else if (this.StDevice == enumStatusDevice.Alarm) SB.Color = DevAlarmRed;
                // The window area inside the body is filled with the device status colour, from
                // 0.1W to 0.7W and from 0.1H to 0.3H.
                G.FillPolygon(SB, new PointF[] { new PointF(X + (float)W*0.1F, Y + (float)H*0.1F), 
        														 								 new PointF(X + (float)W*0.6F, Y + (float)H*0.1F), 
        																						 new PointF(X + (float)W*0.7F, Y + (float)H*0.3F), 
        														 										 new PointF(X + (float)W*0.1F, Y + (float)H*0.3F)});
                #endregion
                // отрисовка левого нижнего заполнения овального прямоугольника 
                if (this.StConnect == enumStatusConnect.Disabled) SB.Color = ConnectDis;// серый
                else if (this.StConnect == enumStatusConnect.Normal) SB.Color = LowQualityGreen;// зеленый
                else if (this.StConnect == enumStatusConnect.LowQuality) SB.Color = LowQualityRed;//красный
                // Both wheels take the connection status colour; their size is H*0.4 both ways and
                // their bottom edge is Y+H.
                G.FillEllipse(SB, new RectangleF(X, Y + (float)H * 0.6f, H * 0.4F, H * 0.4F));
                // Each wheel gets a black 1 px outline after it is filled.
                G.DrawEllipse(new Pen(Color.Black, 1F), new RectangleF(X, Y + (float)H * 0.6f, H * 0.4F, H * 0.4F));
                // отрисовка правого нижнего заполнения овального прямоугольника 
                G.FillEllipse(SB, new RectangleF(X + (float)W * 0.6f, Y + (float)H * 0.6f, H * 0.4F, H * 0.4F));
                // The right wheel starts at 0.6W, the same position as the right arc in
                // PaintCarContour.
                G.DrawEllipse(new Pen(Color.Black, 1F), new RectangleF(X + (float)W * 0.6f, Y + (float)H * 0.6f, H * 0.4F, H * 0.4F));


                #endregion
            }
            // The brush is released on every path through the method, including when nothing was
            // drawn.
            SB.Dispose();
            SB = null;
        }
        /// <summary>
        /// Метод отображения пиктограммы
        /// </summary>
        /// <param name="G">Экземпляр графики</param>
        /// <param name="X">Х</param>
        /// <param name="Y">Y</param>
        /// <param name="W">W</param>
        /// <param name="H">H</param>
		/// <param name="textShow">Кратность отображения полного текста</param>
		/// <param name="newInterfase">Отображать новый интерфейс</param>
		public void PaintPict(Graphics G, bool newInterfase, bool textShow, int X, int Y, int W, int H)
        {
            // A null Graphics draws nothing.
            if (G == null) return;

            // Mobile units are drawn as a car here too, so PaintPict and PaintCirc look the same
            // for them.
            if (mooved)
            {  // если машина - отобразить машину
                this.PaintCar(G, newInterfase, X, Y, W, H);
            }
            else
            {   // если стандартный
                // Everything in the tile drawing is inside a try block whose catch ignores any
                // exception, so a failed draw leaves the tile partly drawn and raises nothing to
                // the caller.
                try
                {
                    if (G == null) return;
                    // The brush is reused for every fill and, at the end, for the label text.
                    SolidBrush SB = new SolidBrush(Color.BlueViolet);

                    // цвета для отрисовки
                    Color DevAlarm = Color.Gainsboro, ExprAlarm = Color.DarkGray, ExprBlank = Color.Tomato, ExprMotion = Color.LightPink, TechAlarmNew = Color.LimeGreen, TechAlarmClassic = Color.LimeGreen, NormalNew = Color.LightCyan, NormalClassic = Color.FromArgb(0xff, 0xff, 0xff, 0xa0), NormalRegulation = Color.LightGreen, ConnectDis = Color.Gray, LowQualityGreen = Color.Green, LowQualityRed = Color.Red, DevDis = Color.Gray, DevAlrmGreen = Color.Green, DevAlarmRed = Color.Red;


                    // For an existing object the tile has a top area of 0.82H for expression and
                    // action, a bottom strip for connection, optional corner marks, and a label in
                    // the device colour.
                    if (this.StExist == enumStatusExist.Existed)
                    {
                        #region Если объект поставлен на охрану

                        //// с условием на статус 
                        if (this.StExpression == enumStatusExpression.Alarm) SB.Color = ExprBlank;// красный
                        else if (this.StExpression == enumStatusExpression.Motion) SB.Color = ExprMotion; //розовый
                        // с условием на статус 
                        else if (this.StExpression == enumStatusExpression.None)
                        {
                            // As in PaintCirc, with no expression alarm the action status picks
                            // the colour, and only Provided differs between the new and classic
                            // palettes.
                            if (this.StAction == enumStatusAction.None) SB.Color = ExprAlarm; // серый
                            else if (this.StAction == enumStatusAction.Resolved)
                            {
                                if (newInterfase) SB.Color = TechAlarmNew; // зеленый
                                else SB.Color = TechAlarmClassic;// зеленый
                            }
                            else if (this.StAction == enumStatusAction.Provided)
                            {
                                if (newInterfase) SB.Color = NormalNew; // синий
                                else SB.Color = NormalClassic;// бице-ствтл
                            }
                            else if (this.StAction == enumStatusAction.Reg) SB.Color = NormalRegulation;// салатовый
                        }
                        // The whole tile is filled first; the bottom strip and the marks are drawn
                        // over it afterwards.
                        G.FillRectangle(SB, new Rectangle(X, Y, W, H));
                        #region если классический интерфейс с тенью
                        // The classic palette with Reg status gets a diagonal two-colour top area
                        // instead of the plain fill.
                        if (this.StExpression == enumStatusExpression.None && !newInterfase && this.StAction == enumStatusAction.Reg)
                        {
                            // The triangle above the diagonal from (X,Y) to (X+W, Y+0.82H) is
                            // filled with the classic normal colour.
                            SB.Color = NormalClassic;
                            GraphicsPath GP = new GraphicsPath();
                            GP.AddLine(X, Y, X + W, Y +(int)(H*0.82));
                            GP.AddLine(X + W, Y + (int)(H * 0.82), X + W, Y);
                            GP.AddLine(X + W, Y, X, Y);
                            G.FillPath(SB, GP);


                            // The triangle below the same diagonal is filled with the classic
                            // green, so the top area shows two colours.
                            SB.Color = TechAlarmClassic;
                            // A new path is started here; only this second path is disposed at the
                            // end of the block.
                            GP = new GraphicsPath();
                            GP.AddLine(X, Y, X + W, Y + (int)(H * 0.82));
                            GP.AddLine(X + W, Y + (int)(H * 0.82), X, Y + (int)(H * 0.82));
                            GP.AddLine(X, Y + (int)(H * 0.82), X, Y);
                            G.FillPath(SB, GP);
                            GP.Dispose();
                            GP = null;
                        }
                        #endregion
                        // отрисовка нижней половины
                        if (this.StConnect == enumStatusConnect.Disabled) SB.Color = ConnectDis;// серый
                        else if (this.StConnect == enumStatusConnect.Normal) SB.Color = LowQualityGreen;// зеленый
                        else if (this.StConnect == enumStatusConnect.LowQuality) SB.Color = LowQualityRed;//красный
                        // The bottom strip height is H minus the truncated top height: for H = 20,
                        // (int)16.4 = 16, so the strip is 4 px tall.
                        G.FillRectangle(SB, new Rectangle(X, Y + (int)(H * 0.82), W, H - (int)(H * 0.82)));
                        // A small triangle with legs W/4 and H/4 in the top-left corner marks the
                        // One status; integer division makes it vanish for tiles narrower than 4
                        // px.
                        if (this.StTechnologists == enumStatusTechnologists.One)
                        {
                            SB.Color = Color.SteelBlue;
                            GraphicsPath GP = new GraphicsPath();
                            GP.AddLine(X, Y, X, Y + (int)(H / 4));
                            GP.AddLine(X, Y + (int)(H / 4), X + (int)(W / 4), Y);
                            GP.AddLine(X + (int)(W / 4), Y, X, Y);
                            G.FillPath(SB, GP);
                            GP.Dispose();
                            GP = null;
                        }
                        // Group membership is shown as a mark in the top-right corner, spanning
                        // from 0.75W to W across the top.
                        if (this.IsIncludes)
                        {
                            SB.Color = Color.Olive;
                            GraphicsPath GP = new GraphicsPath();

                            // The six segments trace the mark; its vertical coordinates mix H*0.25
                            // with W*0.1, so the shape depends on both sides of the tile.
                            GP.AddLine(X + (int)(W * 0.75), Y, X + W, Y);
                            GP.AddLine(X + W, Y, X + W, Y + (int)(H * 0.25));
                            GP.AddLine(X + W, Y + (int)(H * 0.25), X + (int)(W * 0.9), Y + (int)(H * 0.25));
                            GP.AddLine(X + (int)(W * 0.9), Y + (int)(H * 0.25), X + (int)(W * 0.9), Y + (int)(W * 0.1));
                            GP.AddLine(X + (int)(W * 0.9), Y + (int)(W * 0.1), X + (int)(W * 0.75), Y + (int)(W * 0.1));
                            GP.AddLine(X + (int)(W * 0.75), Y + (int)(W * 0.1), X + (int)(W * 0.75), Y);
                            G.FillPath(SB, GP);
                            GP.Dispose();
                            GP = null;
                        }
                        #region  отрисовка статуса устройства
                        // The device colour is not filled anywhere; it stays in the brush and
                        // becomes the colour of the label text drawn below.
                        if (this.StDevice == enumStatusDevice.Disabled) SB.Color = DevDis;
                        else if (this.StDevice == enumStatusDevice.Normal) SB.Color = DevAlrmGreen;
                        else if (this.StDevice == enumStatusDevice.Alarm) SB.Color = DevAlarmRed;
                        #endregion
                        #endregion
                    }

                    else
                    {
                        #region Если объект НЕ поставлен на охрану
                        // A non-existing object gets a plain tile: darker grey for NoExisted,
                        // light grey for Unknown.
                        if (this.StExist == enumStatusExist.NoExisted) SB.Color = ExprAlarm; // серый
                        else if (this.StExist == enumStatusExist.Unknown) SB.Color = DevAlarm;//белый
                        G.FillRectangle(SB, new Rectangle(X, Y, W, H));
                        // The label of a non-existing tile is drawn in grey.
                        SB.Color = DevDis;
                        #endregion
                    }

                    // Font size is max((int)(H/3)+1, 2) + 1, so H = 20 gives 8 and H = 3 gives 3;
                    // F.Size > 3 then allows a label only for H of 6 or more.
                    using (Font F = new Font(FontGU.FontFamily,(float)(((int)(H / 3) + 1 > 2 ? (int)(H / 3) + 1 : 2) + 1), FontStyle.Bold))
                    {
                        if (F.Size > 3)
                        {
                            StringFormat sf = new StringFormat();
                            sf.Alignment = StringAlignment.Center;
                            sf.LineAlignment = StringAlignment.Center;
                            // The label is centred in the top area only, so it never covers the
                            // bottom strip.
                            RectangleF rf = new RectangleF(X, Y, W, (int)(H * 0.82));
                            // textShow picks the stored text, at most five characters; otherwise
                            // the object number is shown.
                            if (textShow) G.DrawString(this.Text, F, SB, rf, sf);
                            else G.DrawString(this.NumObj.ToString(), F, SB, rf, sf);
                            sf.Dispose();
                            sf = null;
                        }
                    }

                    // This is reached only when no exception was thrown above.
                    SB.Dispose();
                    SB = null;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region МЕТОД копирования объекта / сравнения объектов / Индикация перемещений

				/// <summary>
				/// True only for units built with the three-argument constructor; nothing in this
				/// class can change it later.
				/// </summary>
				public bool Mooved { get { return this.mooved; } }

        /// <summary>
        /// Копирование StaticGuardUnitProperties объекта в другой StaticGuardUnitProperties объект
        /// </summary>
        /// <param name="SourceGU"></param>
        /// <param name="DistinationGU"></param>
        public static void CopyGuardUnit(GuardUnit SourceGU, GuardUnit DistinationGU)
        {

            // Existence is copied first because every later setter checks it; copying it last
            // would make the other values be dropped to None or empty.
            DistinationGU.StExist = SourceGU.StExist;
            // Each of these assignments goes through a setter, so the destination's StatusChange
            // handlers fire once per status property.
            DistinationGU.StAction = SourceGU.StAction;
            DistinationGU.StExpression = SourceGU.StExpression;
            DistinationGU.StDevice = SourceGU.StDevice;
            DistinationGU.StConnect = SourceGU.StConnect;
            DistinationGU.IsIncludes = SourceGU.IsIncludes;
            DistinationGU.StTechnologists = SourceGU.StTechnologists;
            DistinationGU.Level = SourceGU.Level;
            DistinationGU.ToolTipText = SourceGU.ToolTipText;
            // Text goes through its setter, so it is cut to five characters again and raises
            // TextChange if the destination's text differs.
            DistinationGU.Text = SourceGU.Text;
            // Processing is copied after Text, so a status change here fires after any text
            // change.
            DistinationGU.StProcessing = SourceGU.StProcessing;
            // Assigning the coordinate raises GeographCoordinatChange on the destination only if
            // the point differs.
            DistinationGU.GeographCoordinat = new PointF(SourceGU.GeographCoordinat.X, SourceGU.GeographCoordinat.Y);
            // The list reference is assigned, so both units then share one history list object;
            // adding to it through one unit shows up in the other.
            DistinationGU.HistoryGC = SourceGU.HistoryGC;
        }

        /// <summary>
        /// Сравнение двух объектов
        /// </summary>
        /// <param name="firstGU">Первый сравниваемый объект</param>
        /// <param name="secondGU">Второй сравниваемый объект</param>
        /// <returns>истину при совпадении всех атрибутов объекта</returns>
        public static bool CompareGU(GuardUnit firstGU, GuardUnit secondGU)
        {

            // The comparison covers ids and all status fields but not GeographCoordinat or
            // HistoryGC, so two units that differ only in position compare equal.
            if (secondGU.IDObj == firstGU.IDObj &&
                secondGU.NumObj == firstGU.NumObj &&
                secondGU.StExist == firstGU.StExist &&
                secondGU.StAction == firstGU.StAction &&
                secondGU.StExpression == firstGU.StExpression &&
                secondGU.StDevice == firstGU.StDevice &&
                secondGU.StConnect == firstGU.StConnect &&
                secondGU.IsIncludes == firstGU.IsIncludes &&
                secondGU.StTechnologists == firstGU.StTechnologists &&
                secondGU.Level == firstGU.Level &&
                secondGU.ToolTipText == firstGU.ToolTipText &&
                secondGU.Text == firstGU.Text && secondGU.StProcessing == firstGU.StProcessing)
                return true;
            else
                return false;
        }
				
				/// <summary>
				/// Свойство доступа к идентификатору центра наблюдения
				/// </summary>
				public int IDCentralMonitoring
				{
					// Plain storage with no event and no existence check; nothing in this class
					// reads it.
					get { return this.idCentralMonitoring; }
					set { this.idCentralMonitoring = value; }
				}
				#endregion
    }
}
