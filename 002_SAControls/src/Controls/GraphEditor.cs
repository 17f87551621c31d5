/*
 * Declares the fields and disposal of GraphEditor, a Windows Forms UserControl. Most fields are
 * designer-built controls: panels, a graph panel, a tool strip with drop-down, split and plain
 * buttons and their menu items, image lists, file dialogs, numeric spinners, check boxes, and
 * VIBlend color, font and combo pickers. The class also keeps two pairs of mouse coordinates, a
 * GraphSchema created with the control, a document name with two flags and a third flag, a
 * RichTextBox, and one field for each of twelve delegate types. The Dispose override frees the
 * components container only on explicit disposal, then always defers to the base control.
 */
using System;
using System.Collections;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using VIBlend.WinForms.Utilities;

namespace Ixtario.Controls
{
    public partial class GraphEditor : System.Windows.Forms.UserControl
    {
        #region Components
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// graphPanel1 is the only control in this list whose type, GraphPanel, comes from neither
        /// System.Windows.Forms nor the VIBlend library.
        /// </summary>
        private GraphPanel graphPanel1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox3;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton addButton;
        private System.Windows.Forms.ToolStripMenuItem LineMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RectangleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EllipceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ArcMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PieMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PictureMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AddFieldBDMenuItem;
        private System.Windows.Forms.ToolStripMenuItem IconMenuItem;
        private System.Windows.Forms.ToolStripMenuItem IconActMenuItem;
        private System.Windows.Forms.ToolStripButton CopyButton;
        private System.Windows.Forms.ToolStripButton DelButton;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private System.Windows.Forms.ToolStripButton MarkButton;
        private System.Windows.Forms.ToolStripButton ZoneButton;
        private System.Windows.Forms.ToolStripSeparator Separator2;
        private System.Windows.Forms.ToolStripButton SelectedButton;
        private System.Windows.Forms.ToolStripSeparator Separator3;
        private System.Windows.Forms.ToolStripButton HelpButton;
        private System.Windows.Forms.ImageList imageList3;
        private System.Windows.Forms.ToolStripMenuItem regionMenuItem;
        private System.Windows.Forms.ToolStripButton GroupButton;
        private System.Windows.Forms.ToolStripButton UnGroupButton;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        /// <summary>
        /// AllignTextButton is a ToolStripSplitButton, unlike the ToolStripDropDownButton fields,
        /// so it has a clickable main part that is separate from the arrow that opens its menu.
        /// </summary>
        private System.Windows.Forms.ToolStripSplitButton AllignTextButton;
        private System.Windows.Forms.ToolStripMenuItem LeftTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CentrTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RightTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeftMidMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CentrMidMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RightMidMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeftBottomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CentrBottomMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RightBottomMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton FormatingButton;
        private System.Windows.Forms.ToolStripMenuItem AllignMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LeftMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CentrMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RightMenuItem;
        private System.Windows.Forms.ToolStripSeparator Separator6;
        private System.Windows.Forms.ToolStripMenuItem TopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MidMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BottomMenuItem;
        private System.Windows.Forms.ToolStripSeparator Separator7;
        private System.Windows.Forms.ToolStripMenuItem HorizontMenuItem;
        private System.Windows.Forms.ToolStripMenuItem VerticalMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EqMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EqWidthMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EqHeightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EqSizeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LevelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownMenuItem;
        private System.Windows.Forms.ToolStripMenuItem UpAllMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DownAllMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton FileDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem OpenMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SaveMenuFile;
        private System.Windows.Forms.ToolStripMenuItem PrintMenuItem;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.GroupBox frHolst;
        /// <summary>
        /// NumericUpDown exposes its Value as a decimal, so any use of heightHolst or widthHolst as
        /// an integer pixel size needs an explicit conversion.
        /// </summary>
        private System.Windows.Forms.NumericUpDown heightHolst;
        private System.Windows.Forms.NumericUpDown widthHolst;
        private System.Windows.Forms.GroupBox frBorder;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// The three vColorPicker fields and the vComboBox and vFontComboBox fields come from
        /// VIBlend.WinForms.Controls, the same library whose Utilities namespace is imported above.
        /// </summary>
        private VIBlend.WinForms.Controls.vColorPicker vColorPicker1;
        private System.Windows.Forms.GroupBox frBack;
        private VIBlend.WinForms.Controls.vColorPicker vColorPicker2;
        private System.Windows.Forms.GroupBox frFont;
        private System.Windows.Forms.CheckBox checkBox9;
        private System.Windows.Forms.CheckBox checkBox8;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.ComboBox comboBox1;
        private VIBlend.WinForms.Controls.vColorPicker vColorPicker3;
        private VIBlend.WinForms.Controls.vComboBox vComboBox1;
        private VIBlend.WinForms.Controls.vComboBox vComboBox2;
        private VIBlend.WinForms.Controls.vFontComboBox vFontComboBox1;
        private System.Windows.Forms.ToolStripMenuItem RotateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem r45MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r90MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r135MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r180MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r225MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r270MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r315MenuItem;
        private System.Windows.Forms.ToolStripMenuItem r0MenuItem;
        /// <summary>
        /// The two file dialogs are held as fields, so one instance of each is reused for every
        /// open or save rather than created per call.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripSeparator Separator5;
        private System.Windows.Forms.ToolStripMenuItem ToolPanelMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MultyLineMenuItem;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.Button tbnDelBmp;
        private System.Windows.Forms.ToolStripMenuItem SaveMenuDB;
        private System.Windows.Forms.ToolStripButton btnBack;
        private System.Windows.Forms.ToolStripButton btnForward;
        private System.Windows.Forms.ToolStripSeparator Separator4;

        #endregion
        //Начальные координаты мышки 
        int xDown = 0;
        /// <summary>
        /// The down pair starts at zero, like the move pair below, so before any mouse input both
        /// pairs hold the same point and the differences xMove - xDown and yMove - yDown are 0.
        /// </summary>
        int yDown = 0;
        //Конечные координаты мышки 
        int xMove = 0;
        int yMove = 0;
        
        FrmPrint f1;

        frmMenu fm;
        //Создание новой схемы
        private GraphSchema schema = new GraphSchema();
        //текущая
        private string documentName;
        /// <summary>
        /// printDocumentName, mouseIconOnly and flMoov have no initializer, so each starts as
        /// false, and documentName above starts as null.
        /// </summary>
        private bool printDocumentName;
        private bool mouseIconOnly;
        private bool flMoov;
        //RichTextBox для вывода сообщения при наведении курсора на элемент схеммы
        private System.Windows.Forms.RichTextBox rTB;
        //Делегат добавления/удаления активных иконок                   		
        DelegatOfAddingActIcon delegatOfAddingActIcon;
        //Делегат удаления  активных иконок                   		
        DelegatOfDeleting delegatOfDeleting;
        //Делегат добавления зоны покрытия                  		
        DelegatOfAddedCoverageArea delegatOfAddedCoverageArea;
        //Делегат по изменению возможности редактирования схемы
        DelegatOfChangeEditStatus delegatOfChangeEditStatus;
        //Делегат для события печати страницы                    		
        DelegatOfPrintPage delegatOfPrintPage;
        //Делегат для события перехода по ссылке из схемы
        DelegatOfClickHelp delegatOfClickHelp;
        /// <summary>
        /// Like every delegate field here, delegatOfClickNavigate has no initializer and stays null
        /// until assigned, so any invocation of it needs a null check first.
        /// </summary>
        DelegatOfClickNavigate delegatOfClickNavigate;

        /// <summary>
        /// delegatOfClickSaveInDB is of its own delegate type, so a handler of any other delegate
        /// type here cannot be stored in it.
        /// </summary>
        DelegatOfClickSaveInDB delegatOfClickSaveInDB;

        //Для регистрации делегатов событий мыши

        DelegatOfMouseDownEllement delegatOfMouseDownEllement;


        /// <summary>
        /// The mouse-up delegate is a type distinct from the mouse-down one, which is why each
        /// mouse event gets its own field.
        /// </summary>
        DelegatOfMouseUpEllement delegatOfMouseUpEllement;


        DelegatOfMouseClickEllement delegatOfMouseClickEllement;


        /// <summary>
        /// The double-click delegate is a fourth separate mouse type, so down, up, click and double
        /// click each need their own field.
        /// </summary>
        DelegatOfMouseDoubleClickEllement delegatOfMouseDoubleClickEllement;


        /// <summary>
        /// Follows the standard Dispose(bool) pattern: true means an explicit Dispose call, where
        /// managed objects may be released; false means a finalizer run, where they must not be
        /// touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null check covers the case where no components container was ever created,
                // so Dispose does not throw.
                if (components != null)
                {
                    // Disposing the container disposes every component added to it, so those
                    // components need no separate Dispose calls here.
                    components.Dispose();
                }
            }
            // Runs whether disposing is true or false, and runs last, so the base UserControl
            // releases its own resources after this class has released its components.
            base.Dispose(disposing);
        }
    }
}
