/*
 * Draws a small status symbol as a WinForms user control and keeps its look in step with seven
 * status values, several flags and a number or text label. Each status setter stores a changed
 * value, calls Invalidate so that Pict_Paint redraws from the fields, and raises StatusChange with
 * an enumTypeStatus naming the status that changed. The processing status works differently:
 * instead of a redraw it starts or stops timer1, whose ticks make the border blink. GetImage
 * renders the current drawing and scales it into a bitmap of a requested size.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Ixtario.Controls
{
    /// <summary> Имитация мнемосимвола </summary>
    public partial class Pict : UserControl
    {
        #region - События

        /// <summary> Делегат </summary>
        public delegate void DelegatOfStatus(Object source, enumTypeStatus e);
        /// <summary> Событие при смене статуса </summary> 
        public event DelegatOfStatus StatusChange;

        #endregion

        #region - Закрытые поля

        /// <summary> Статус наличия </summary>
        private enumStatusExist statusExist;
        /// <summary> Статус активности </summary>
        private enumStatusAction statusAction;
        /// <summary> Статус выражения </summary>
        private enumStatusExpression statusExpression;
        /// <summary> Статус устройства </summary>
        private enumStatusDevice statusDevice;
        /// <summary> Статус связи </summary>
        private enumStatusConnect statusConnect;
        /// <summary> Статус технологии </summary>
        private enumStatusProcessing statusProcessing;
        /// <summary> Статус руководителя технологии </summary>
        private enumStatusTechnologists statusTechnologists;
        /// <summary> Вывод на значок </summary>
        private string text = "0000";
        /// <summary> ID объекта, которому принадлежит значок </summary>
        private long idObj = 0;
        /// <summary> Номер интерфейса значка </summary>
        private long numObj = 0;
        /// <summary> Интерфейс значка является новым </summary>
        private bool newInterfase = true;
        /// <summary> Объект включен в физичекую схему </summary>
        private bool isIncludes = false;
        /// <summary> Вывод текста на знак </summary>
        private bool textShow = false;

        #endregion

        #region - Свойства

        /// <summary> Получает или задает статус наличия </summary>
        public enumStatusExist StatusExist
        {
            get
            {
                return statusExist;
            }

            set
            {
                // Assigning the value already held returns at once, so it neither repaints nor
                // raises StatusChange; the other status setters follow the same pattern.
                if (statusExist != value)
                {
                    statusExist = value;
                    Invalidate();
                    // Invalidate only queues a repaint, so a StatusChange handler can run before
                    // the symbol is redrawn, but it already sees the new value stored in the
                    // field.
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Exist);
                }
            }
        }

        /// <summary> Получает или задает статус активности </summary>
        public enumStatusAction StatusAction
        {
            get
            {
                return statusAction;
            }

            set
            {
                if (statusAction != value)
                {
                    statusAction = value;
                    Invalidate();
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Action);
                }
            }
        }

        /// <summary> Получает или задает статус выражения </summary>
        public enumStatusExpression StatusExpression
        {
            get
            {
                return statusExpression;
            }

            set
            {
                if (statusExpression != value)
                {
                    statusExpression = value;
                    Invalidate();
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Expression);
                }
            }
        }

        /// <summary> Получает или задает статус устройства </summary>
        public enumStatusDevice StatusDevice
        {
            get
            {
                return statusDevice;
            }

            set
            {
                if (statusDevice != value)
                {
                    statusDevice = value;
                    Invalidate();
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Device);
                }
            }
        }

        /// <summary> Получает или задает статус связи </summary>
        public enumStatusConnect StatusConnect
        {
            get
            {
                return statusConnect;
            }

            set
            {
                if (statusConnect != value)
                {
                    statusConnect = value;
                    Invalidate();
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Connect);
                }
            }
        }

        /// <summary> Получает или задает статус технологии </summary>
        public enumStatusProcessing StatusProcessing
        {
            get
            {
                return statusProcessing;
            }

            set
            {
                if (statusProcessing != value)
                {
                    // Processing can only start while the object exists. Otherwise the stored
                    // value is forced to NotProcessing whatever was asked, the timer stops and the
                    // border goes back to FixedSingle. StatusChange is still raised: setting
                    // Damage while statusExist is NotExist leaves NotProcessing stored and fires
                    // Processing anyway.
                    if (statusExist == enumStatusExist.Exist)
                    {
                        statusProcessing = value;
                        // No Invalidate is called in this setter because Pict_Paint never reads
                        // statusProcessing; this status shows only through the blinking border.
                        if (statusProcessing == enumStatusProcessing.NotProcessing)
                        {
                            // A stopped timer would leave the border in whatever style the last
                            // tick set, so it is reset to FixedSingle here.
                            timer1.Stop();
                            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        }
                        else
                            if (statusProcessing == enumStatusProcessing.Damage)
                        {
                            // The interval also acts as a mode flag. timer1_Tick treats 1000 as
                            // Damage and alternates the border with None; any other interval, here
                            // 1500 for Processing, alternates it with Fixed3D.
                            timer1.Interval = 1000;
                            timer1.Start();
                        }
                        else
                            if (statusProcessing == enumStatusProcessing.Processing)
                        {
                            timer1.Interval = 1500;
                            timer1.Start();
                        }
                    }
                    else
                    {
                        statusProcessing = enumStatusProcessing.NotProcessing;
                        timer1.Stop();
                        BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                    }
                    // Raised on every path through this setter once the value differs from the
                    // stored one, including the forced reset above.
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Processing);
                }
            }
        }

        /// <summary> Получает или задает статус руководителя технологии </summary>
        public enumStatusTechnologists StatusTechnologists
        {
            get
            {
                return statusTechnologists;
            }

            set
            {
                if (statusTechnologists != value)
                {
                    statusTechnologists = value;
                    Invalidate();
                    if (StatusChange != null) StatusChange(this, enumTypeStatus.Technologists);
                }
            }
        }

        /// <summary> Получает или задает текст на объекте </summary>
        public override string Text
        {
            get
            {
                return text;
            }

            set
            {
                if (text != value)
                {
                    // The value lives only in the private field, which the getter returns; its
                    // default is "0000".
                    text = value;
                    // The label is redrawn only while textShow is true, because only then does
                    // Pict_Paint draw text; otherwise the new value is kept and appears once
                    // TextShow is switched on.
                    if (textShow)
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary> Получает или задает текст всплывающей подсказки </summary>
        public string ToolTipText
        {
            get
            {
                // Maps onto the ToolTip title, not the body text that InitializeComponent sets
                // once for this control.
                return toolTip1.ToolTipTitle;
            }

            set
            {
                toolTip1.ToolTipTitle = value;
            }
        }

        /// <summary> Получает или задает Id объекта </summary>
        public long IDObj
        {
            get
            {
                return idObj;
            }

            set
            {
                // Stored only; Pict_Paint does not read it.
                idObj = value;
            }
        }

        /// <summary> Получает или задает номер интерфейса объекта </summary>
        public long NumObj
        {
            get
            {
                return numObj;
            }

            set
            {
                if (numObj != value)
                {
                    numObj = value;
                    // Mirror of Text: numObj is drawn only when textShow is false, so a repaint is
                    // needed only in that case.
                    if (!textShow)
                    {
                        Invalidate();
                    }
                }
            }
        }

        /// <summary> Получает или задает признак того, что интерфейс объекта нов </summary>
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
                    // Pict_Paint reads newInterfase to pick the ArchActive background and to
                    // decide whether the RTActive diagonal split is drawn.
                    Invalidate();
                }
            }
        }

        /// <summary> Получает или задает признак того, что объект включен в физическую схему </summary>
        public bool IsIncludes
        {
            get
            {
                return isIncludes;
            }

            set
            {
                if (isIncludes != value)
                {
                    isIncludes = value;
                    // Adds or removes the olive corner mark drawn in Pict_Paint.
                    Invalidate();
                }
            }
        }

        /// <summary> Получает или задает признак того, что объект выводит текст на значок </summary>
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
                    // Switches the label between text and numObj.
                    Invalidate();
                }
            }
        }

        /// <summary> Получить изображение, соответствующее значку элемента управления </summary>
        public Image GetImage(Size DistinationSize)
        {
            // A zero or negative width or height yields null; otherwise the caller receives a new
            // Bitmap and owns it.
            if ((DistinationSize.Width > 0) && (DistinationSize.Height > 0))
            {
                // The source bitmap is 8 pixels larger than the control in each direction, for
                // example 30x22 for the 22x14 default.
                Bitmap Bit1 = new Bitmap(Width + 8, Height + 8);
                DrawToBitmap(Bit1, new Rectangle(0, 0, Bit1.Width, Bit1.Height));

                // Scaling is done by letting an off-screen PictureBox stretch Bit1 to
                // DistinationSize and then rendering that box into a second bitmap of the same
                // size.
                PictureBox PB1 = new PictureBox();
                PB1.Width = DistinationSize.Width;
                PB1.Height = DistinationSize.Height;
                PB1.SizeMode = PictureBoxSizeMode.StretchImage;
                PB1.Image = Bit1;

                Bitmap Bit2 = new Bitmap(DistinationSize.Width, DistinationSize.Height);
                PB1.DrawToBitmap(Bit2, new Rectangle(0, 0, Bit2.Width, Bit2.Height));

                // Bit1 is detached from the box before both are disposed; only Bit2 outlives the
                // call.
                PB1.Image = null;
                PB1.Dispose(); PB1 = null;
                Bit1.Dispose(); Bit1 = null;
                return Bit2;
            }
            else return null;
        }

        #endregion

        #region - Конструкторы

        /// <summary> Базовый конструктор </summary>
        public Pict()
        {
            InitializeComponent();
            // Fields are assigned directly instead of through the properties, so construction
            // raises no StatusChange and starts no timer. Defaults are a nonexistent, inactive
            // object with a correct expression, no device, no connection, no processing, a new
            // interface and label "0000".
            timer1.Enabled = false;
            statusExist = enumStatusExist.NotExist;
            statusAction = enumStatusAction.NotActive;
            statusExpression = enumStatusExpression.Correct;
            statusDevice = enumStatusDevice.NotDevice;
            statusConnect = enumStatusConnect.NotConnect;
            statusProcessing = enumStatusProcessing.NotProcessing;
            statusTechnologists = enumStatusTechnologists.NotIncludes;
            newInterfase = true;
            isIncludes = false;
            idObj = 0;
            text = "0000";
        }

        /// <summary> базовый конструктор, задающий размер </summary>
        /// <param name="W"> ширина </param>
        /// <param name="H"> высота </param>
        public Pict(int W, int H)
        {
            InitializeComponent();
            timer1.Enabled = false;
            // Non-positive sizes are ignored and the control keeps the 22x14 size set in
            // InitializeComponent.
            if (W > 0 && H > 0)
            {
                Size = new Size(W, H);
            }
            statusExist = enumStatusExist.NotExist;
            statusAction = enumStatusAction.NotActive;
            statusExpression = enumStatusExpression.Correct;
            statusDevice = enumStatusDevice.NotDevice;
            statusConnect = enumStatusConnect.NotConnect;
            statusProcessing = enumStatusProcessing.NotProcessing;
            statusTechnologists = enumStatusTechnologists.NotIncludes;
            newInterfase = true;
            isIncludes = false;
            idObj = 0;
            text = "0000";
        }

        #endregion

        #region - Обработчики событий

        /// <summary> Перерисовка объекта </summary>
        private void Pict_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics Gr1 = e.Graphics;
                if (Gr1 == null)
                {
                    return;
                }

                // Br1 is reused for every fill and finally for the label, so the label colour is
                // whatever the last branch left in it. BlueViolet remains only if none of the
                // branches below matches.
                SolidBrush Br1 = new SolidBrush(Color.BlueViolet);
                Color DisapearColor = Color.Gainsboro;
                Color DisappearedColor = Color.DarkGray;
                Color ExpressionErrorColor = Color.LightPink;
                Color ExpressionMoreColor = Color.PeachPuff;
                Color NewActiveColor = Color.LightGreen;
                // NewActiveColor and OldActiveColor are both LightGreen, so for Active the
                // interface flag does not change the background.
                Color OldActiveColor = Color.LightGreen;
                Color NotActiveColor = Color.LightCyan;
                // FromArgb with four arguments takes alpha first, so this colour has alpha 255,
                // red 255, green 255 and blue 160.
                Color TransparentWhite = Color.FromArgb(255, 255, 255, 160);
                Color TransparentGreen = Color.FromArgb(190, 255, 200);
                Color NotConnectColor = Color.Gray;
                Color ConnectColor = Color.Green;
                Color LostConnectColor = Color.Red;
                Color NotDeviceColor = Color.Gray;
                Color DeviceColor = Color.Green;
                Color DeviceErrorColor = Color.Red;

                // An existing object gets the full symbol: background, optional diagonal overlay,
                // connection strip, marks and device colour. Any other object gets only a flat
                // grey background.
                if (statusExist == enumStatusExist.Exist)
                {
                    //Определим цвет дисплея
                    if (statusExpression == enumStatusExpression.Defferent)
                    {
                        Br1.Color = ExpressionMoreColor;
                    }
                    else
                        if (statusExpression == enumStatusExpression.NotDefined)
                    {
                        Br1.Color = ExpressionErrorColor;
                    }
                    else
                        if (statusExpression == enumStatusExpression.Correct)
                    {
                        if (statusAction == enumStatusAction.NotActive)
                        {
                            Br1.Color = DisappearedColor;
                        }
                        else
                            if (statusAction == enumStatusAction.Active)
                        {
                            if (newInterfase)
                            {
                                Br1.Color = NewActiveColor;
                            }
                            else
                            {
                                Br1.Color = OldActiveColor;
                            }
                        }
                        else
                            if (statusAction == enumStatusAction.ArchActive)
                        {
                            if (newInterfase)
                            {
                                Br1.Color = NotActiveColor;
                            }
                            else
                            {
                                Br1.Color = TransparentWhite;
                            }
                        }
                        else
                            if (statusAction == enumStatusAction.RTActive)
                        {
                            Br1.Color = TransparentGreen;
                        }
                    }

                    //Залить фон
                    Gr1.FillRectangle(Br1, new Rectangle(0, 0, this.Width, this.Height));

                    //Дополнительная заливка
                    if ((statusExpression == enumStatusExpression.Correct) && (!newInterfase) && (statusAction == enumStatusAction.RTActive))
                    {
                        Br1.Color = TransparentWhite;
                        System.Drawing.Drawing2D.GraphicsPath Gp1 = new System.Drawing.Drawing2D.GraphicsPath();
                        Gp1.AddLine(0, 0, Width, Height);
                        Gp1.AddLine(Width, Height, Width, 0);
                        Gp1.AddLine(Width, 0, 0, 0);
                        Gr1.FillPath(Br1, Gp1);
                        

                        Br1.Color = OldActiveColor;
                        Gp1 = new System.Drawing.Drawing2D.GraphicsPath();
                        Gp1.AddLine(0, 0, Width, Height);
                        Gp1.AddLine(Width, Height, 0, Height);
                        Gp1.AddLine(0, Height, 0, 0);
                        Gr1.FillPath(Br1, Gp1);
                        Gp1.Dispose(); Gp1 = null;
                    }

                    //Отметка связи
                    if (statusConnect == enumStatusConnect.NotConnect)
                    {
                        Br1.Color = NotConnectColor; ;
                    }
                    else
                        if (statusConnect == enumStatusConnect.Connect)
                    {
                        Br1.Color = ConnectColor;
                    }
                    else
                        if (statusConnect == enumStatusConnect.LostConnect)
                    {
                        Br1.Color = LostConnectColor;
                    }
                    // The connection strip covers the bottom of the symbol: for Height 14 it
                    // starts at (int)11.48 = 11 and is (int)2.52 = 2 pixels high.
                    Gr1.FillRectangle(Br1, new Rectangle(0, (int)(this.Height * 0.82), this.Width, (int)(this.Height * 0.18)));

                    //Отметка руководителя
                    if (statusTechnologists == enumStatusTechnologists.Included)
                    {
                        // Fills a SteelBlue right triangle in the top-left corner with legs
                        // Width/4 and Height/4, for example 5 and 3 pixels at 22x14.
                        Br1.Color = Color.SteelBlue;
                        System.Drawing.Drawing2D.GraphicsPath Gp1 = new System.Drawing.Drawing2D.GraphicsPath();
                        Gp1.AddLine(0, 0, 0, Height / 4);
                        Gp1.AddLine(0, Height / 4, Width / 4, 0);
                        Gp1.AddLine(Width / 4, 0, 0, 0);
                        Gr1.FillPath(Br1, Gp1);
                        Gp1.Dispose();
                        Gp1 = null;
                    }

                    //Включен в физическую схему
                    if (isIncludes)
                    {
                        // Two olive lines form an angle in the top-right corner: a horizontal one
                        // from 75% to 97% of the width at 3% of the height, and a vertical one at
                        // 95.5% of the width down to 25% of the height. Pen widths are 3% of the
                        // height or width, truncated to int.
                        Gr1.DrawLine(new Pen(Color.Olive, (int)(Height * 0.03)), new Point((int)(Width - Width * 0.25), (int)(Height * 0.03)), new Point((int)(Width - Width * 0.03), (int)(Height * 0.03)));
                        Gr1.DrawLine(new Pen(Color.Olive, (int)(Width * 0.03)), new Point((int)(Width - Width * 0.045), (int)(Height * 0.03)), new Point((int)(Width - Width * 0.045), (int)(Height * 0.25)));
                    }


                    //Отметка устройства
                    if (statusDevice == enumStatusDevice.NotDevice)
                    {
                        Br1.Color = NotDeviceColor;
                    }
                    else
                        if (statusDevice == enumStatusDevice.Working)
                    {
                        Br1.Color = DeviceColor;
                    }
                    else
                        if (statusDevice == enumStatusDevice.NotWorking)
                    {
                        Br1.Color = DeviceErrorColor;
                    }
                }
                else
                {
                    if (statusExist == enumStatusExist.NotExist)
                    {
                        Br1.Color = DisappearedColor;
                    }
                    else
                        if (statusExist == enumStatusExist.Deny)
                    {
                        Br1.Color = DisapearColor;
                    }
                    Gr1.FillRectangle(Br1, new Rectangle(0, 0, this.Width, this.Height));
                    // The label on an object that does not exist is always drawn in
                    // NotDeviceColor.
                    Br1.Color = NotDeviceColor;
                }

                //Вывод текста на значок
                using (Font Fi1 = new Font("Arial", Height / 3 + 1 > 2 ? Height / 3 + 1 : 2, FontStyle.Bold))
                    if (Fi1.Size > 3)
                    {
                        StringFormat Sf1 = new StringFormat();
                        Sf1.Alignment = StringAlignment.Center;
                        // The layout rectangle reaches a quarter of the width beyond each side so
                        // the centred label has room past the control edges. For 22x14: x = -5, y
                        // = 2, width 22 + 44/4 = 33, height 4 * 2 = 8.
                        RectangleF Rc1 = new RectangleF(-Width / 4, Height / 5, Width + 2 * Width / 4, Height / 3 * 2);
                        if (textShow)
                            Gr1.DrawString(text, Fi1, Br1, Rc1, Sf1);
                        else
                            Gr1.DrawString(numObj.ToString(), Fi1, Br1, Rc1, Sf1);
                        Sf1.Dispose();
                        Sf1 = null;
                    }

                Br1.Dispose();
                Br1 = null;
                Gr1 = null;
            }
            catch (System.IO.IOException I1)
            {
                // An IOException during painting is not rethrown; its message replaces the tooltip
                // title. Other exception types propagate.
                toolTip1.ToolTipTitle = I1.Message;
            }
        }

        /// <summary> Изменение размера </summary>
        private void Pict_Resize(object sender, EventArgs e)
        {
            // Every drawing coordinate is derived from Width and Height, so any resize needs a
            // full redraw.
            Invalidate();
        }

        /// <summary> Событие срабатывания таймера авариии </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Each tick toggles between FixedSingle and one other style, so the border blinks at
            // the timer rate. With Damage at 1000 ms it goes FixedSingle, None, FixedSingle each
            // second; with Processing at 1500 ms it alternates FixedSingle and Fixed3D.
            if (BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle)
            {
                if (timer1.Interval == 1000)
                {
                    BorderStyle = System.Windows.Forms.BorderStyle.None;
                }
                else
                {
                    BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
                }
            }
            else
            {
                BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        #endregion
    }
}
