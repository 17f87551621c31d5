using System;
using System.Windows.Forms;


namespace Ixtario.Controls
{
    /// <summary>
    /// Класс, представляющий панель для отображения коснтруктора блока интервалов
    /// </summary>
    public partial class BlocIntervals : UserControl
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public BlocIntervals()
        {
            InitializeComponent();

            // Day, month and year must hold valid indexes before cmbTypeDay is set. Setting
            // cmbTypeDay raises SelectedIndexChanged, which calls ToString, and ToString reads
            // Items at every SelectedIndex; a value of -1 there throws.
            cmbDay.SelectedIndex = 0;
            cmbMonth.SelectedIndex = 0;
            cmbYear.SelectedIndex = 0;

            cmbTypeDay.SelectedIndex = 0;

            SetAppearance();
        }

        /// <summary>
        /// Конструктор БИ с заданными параметрами для задания дня действия, месяца, года
        /// и типа дня действия
        /// </summary>
        /// <param name="td">Тип дня действия</param>
        /// <param name="d">День действия</param>
        /// <param name="m">Месяц действия</param>
        /// <param name="y">Год действия</param>
        public BlocIntervals(enumTypeDay td, int d, int m, int y)
        {
            InitializeComponent();

            // Index 0 of each list means "any". So d and m are the day and month numbers
            // themselves, and y counts years after 2000: 24 selects "2024 год".
            if (d >= 0 && d <= 31) cmbDay.SelectedIndex = d;
            else cmbDay.SelectedIndex = 0;

            if (m >= 0 && m <= 12) cmbMonth.SelectedIndex = m;
            else cmbMonth.SelectedIndex = 0;

            if (y >= 0 && y <= 60) cmbYear.SelectedIndex = y;
            else cmbYear.SelectedIndex = 0;

            // The enum value is one more than the list index. A value outside 1..11 makes
            // SelectedIndex throw.
            cmbTypeDay.SelectedIndex = (int)td - 1;

            SetAppearance();
        }

        /// <summary>
        /// Установка видимости элементов редактирования дня действия
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbTypeDay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 10 is the last item, "На дату". The handler is also wired to VisibleChanged,
            // so hiding cmbTypeDay through EditMode hides the date lists and shows the summary
            // label.
            if (cmbTypeDay.SelectedIndex == 10 && cmbTypeDay.Visible)
            {
                cmbDay.Visible = true;
                cmbMonth.Visible = true;
                cmbYear.Visible = true;
            }
            else
            {
                cmbDay.Visible = false;
                cmbMonth.Visible = false;
                cmbYear.Visible = false;
            }

            label1.Text = ToString();
            label1.Visible = !cmbTypeDay.Visible;
        }

        /// <summary>
        /// Добавление объекта IntEditor на панель
        /// </summary>
        /// <param name="idEv">ID события</param>
        /// <param name="txtEv">Текст события отображаемый в окне</param>
        /// <param name="mCI">Допустимое кол-во интервалов в управляющем элементе</param>
        /// <param name="ctrlEv">Видимость управляющего события</param>
        /// <returns></returns>
        public IntEditor AddIntEditor( long idEv, string txtEv, int mCI, bool ctrlEv) 
        {
            // An editor with an IDEvent already present is not added and the method returns null,
            // so callers must check the result.
            foreach (Control ctrl in panel1.Controls)
            {
                IntEditor inte = ctrl as IntEditor;

                if (inte != null)
                    if (inte.IDEvent == idEv) return null;
                
            }

            IntEditor iE = new IntEditor(idEv, txtEv, mCI, ctrlEv);

            panel1.Controls.Add(iE);

            iE.Dock = DockStyle.Top;
            // New editors take the block's current scheme; the LogicSheduler setter pushes later
            // changes to existing ones.
            iE.LogicSheduler = logicSheduler;

            SetAppearance();

            return iE;
        }
        /// <summary>
        /// Добавление объекта IntEditor на панель
        /// </summary>
        /// <param name="IE">Объект IntEditor</param>
        /// <returns></returns>
        public IntEditor AddIntEditor(IntEditor IE) 
        {
            foreach (Control ctrl in panel1.Controls)
            {
                IntEditor inte = ctrl as IntEditor;

                if (inte != null)
                    if (inte.IDEvent == IE.IDEvent) return null;

            }

            panel1.Controls.Add(IE);

            IE.Dock = DockStyle.Top;
            IE.LogicSheduler = logicSheduler;

            SetAppearance();

            return IE;
        }

        /// <summary>
        /// Добавление объекта IntEditor на панель по шаблону ShIntEditor
        /// </summary>
        /// <param name="shIE">Объект ShablonIntEditor - шаблон управляющего элемента</param>
        /// <returns></returns>
        public IntEditor AddIntEditor(ShablonIntEditor shIE)
        {
            foreach (Control ctrl in panel1.Controls)
            {
                IntEditor inte = ctrl as IntEditor;

                if (inte != null)
                    if (inte.IDEvent == shIE.IDEvent) return null;

            }


            IntEditor IE = new IntEditor( shIE.IDEvent, shIE.TextEvent, shIE.MaxCountIntervals, shIE.ControlVisible);

            panel1.Controls.Add(IE);

            IE.Dock = DockStyle.Top;
            IE.LogicSheduler = logicSheduler;

            SetAppearance();

            return IE;
        }

        /// <summary>
        /// Получение кол-ва элементов управления IntEditor
        /// </summary>
        public int CountIE
        {
            // This counts every control in panel1, not only IntEditor instances.
            get { return panel1.Controls.Count; }
        }

        /// <summary>
        /// Получение элемента управления IntEditor по его индексу в массиве элементов
        /// </summary>
        /// <param name="index">Индекс элемента управления</param>
        /// <returns></returns>
        public IntEditor GetIntEditorbyIndex(int index)
        {
            // An out-of-range index, or a control that is not an IntEditor, yields null instead of
            // an exception.
            if (panel1.Controls.Count > 0 && index >= 0 && index < panel1.Controls.Count)
            {
                return panel1.Controls[index] as IntEditor;
            }

            return null;
        }

        /// <summary>
        /// Изменение размеров от вида элементов управления IntEditor
        /// </summary>
        void SetAppearance()
        {
            int cltHeight = 0;
            int cntrlEvVisiable = 0;
            int eventTextVisiable = 0;

            foreach (Control ctrl in panel1.Controls)
            {
                IntEditor inte = ctrl as IntEditor;

                if (inte != null)
                {
                    cltHeight += inte.Height;

                    // Each term adds 120 once if any editor qualifies. With a positive IDEvent and
                    // ControlVisible both present, the width is 600 + 120 + 120 = 840.
                    if (inte.IDEvent > 0) cntrlEvVisiable = 120;
                    if (inte.ControlVisible) eventTextVisiable = 120;

                    // Only the editor docked at the very top draws the scale.
                    if (inte.Top == 0) inte.WriteScale = true;
                    else inte.WriteScale = false;
                }

            }

            Width = 600 + cntrlEvVisiable + eventTextVisiable;
            // Height is 21 for the selector row plus the editors plus 3. Two editors 30 high give
            // 84.
            Height = 21 + cltHeight + 3;

        }

        #region Информация о блоке интервалов

        /// <summary>
        /// Тип дня действия
        /// </summary>
        public int TypeDay
        {
            // TypeDay is 1-based, 1..11. The setter ignores values outside that range without
            // error; Day, Month and Year do the same for theirs.
            get { return cmbTypeDay.SelectedIndex + 1; }
            set { if (value > 0 && value <= 11) cmbTypeDay.SelectedIndex = value - 1; }
        }
        /// <summary>
        /// День действия
        /// </summary>
        public int Day
        {
            get { return cmbDay.SelectedIndex; }
            set { if (value >= 0 && value <= 31) cmbDay.SelectedIndex = value; }
        }
        /// <summary>
        /// месяц действия
        /// </summary>
        public int Month
        {
            get { return cmbMonth.SelectedIndex; }
            set { if (value >= 0 && value <= 12) cmbMonth.SelectedIndex = value; }
        }
        /// <summary>
        /// Год действия
        /// </summary>
        public int Year
        {
            get { return cmbYear.SelectedIndex; }
            set { if (value >= 0 && value <= 60) cmbYear.SelectedIndex = value; }
        }

        /// <summary>
        /// Отображения режима редактирования комбинированных метрик
        /// </summary>
        public bool EditMode
        {
            get { return cmbTypeDay.Visible; }
            set { cmbTypeDay.Visible = value; }
        }

        #endregion
        #region Логическое поведение событий

        private enumLogicSheduler logicSheduler;

        /// <summary>
        /// Логическая схема, связывающая отображаемые интервалы
        /// </summary>
        public enumLogicSheduler LogicSheduler
        {
            get { return logicSheduler; }
            set
            {
                logicSheduler = value;

                foreach (Control ctrl in panel1.Controls)
                {
                    IntEditor inte = ctrl as IntEditor;

                    if (inte != null)
                    {
                        inte.LogicSheduler = logicSheduler;
                    }
                }
            }
        }

        private BorderStyle prBS;
        private void BlocIntervals_Enter(object sender, EventArgs e)
        {
            // The border is saved on Enter so that Leave can restore it.
            prBS = BorderStyle;
            BorderStyle = BorderStyle.Fixed3D;
        }

        private void BlocIntervals_Leave(object sender, EventArgs e)
        {
            BorderStyle = prBS;
        }
        #endregion

        /// <summary>
        /// Строковое представление объекта
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // This reads SelectedIndex of every list used, so each must be at least 0 or indexing
            // Items throws.
            if (cmbTypeDay.SelectedIndex == 10)
            {
                return cmbTypeDay.Items[cmbTypeDay.SelectedIndex].ToString() + "   ->   "
                    + cmbDay.Items[cmbDay.SelectedIndex].ToString() + "  .  " + cmbMonth.Items[cmbMonth.SelectedIndex].ToString()
                    + "  .  " + cmbYear.Items[cmbYear.SelectedIndex].ToString();
            }
            else
            {
                return cmbTypeDay.Items[cmbTypeDay.SelectedIndex].ToString();
            }

        }

    }
}
