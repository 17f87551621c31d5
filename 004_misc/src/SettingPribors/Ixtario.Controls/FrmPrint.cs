/*
 * Wraps one PrintDocument in a preview window with toolbar buttons for printer choice, page setup,
 * printing, zoom and multi-page layout. The document's BeginPrint, PrintPage and EndPrint events
 * are relayed to this form's events of the same names, so the caller draws every page in its
 * PrintPage handler and the form never renders content itself. Each print pass resets a page
 * counter that the PrintPage relay increments, and EndPrint turns that count into the range of the
 * page-number spinner, which picks the first page the preview shows. The zoom menu items and
 * layout buttons share one scheme: one zoom item is checked at a time, and a layout button always
 * returns to automatic zoom.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace Ixtario.Controls
{
	public partial class FrmPrint : Form
	{
		/// <summary>
		/// Событие перед печатью.
		/// </summary>
		public event DelegatOfBeginPrint BeginPrint;
		/// <summary>
		/// Событие при печати каждой страницы.
		/// </summary>
		public event DelegatOfPrintPage PrintPage;
		/// <summary>
		/// Событие после окончания печати.
		/// </summary>
		public event DelegatOfEndPrint EndPrint;

		/// <summary>
		/// Количество страниц, задействованных при печати данного документа.
		/// </summary>
		private decimal countPage;

		/// <summary>
		/// Верхняя граница печатной страницы.
		/// </summary>
		public int _marginsTop
		{
			// Each margin property reads and writes the page setup dialog's PageSettings directly,
			// in the hundredths of an inch that Margins uses. A value set before printing is what
			// the dialog opens with and what PrintButton_Click copies into the document. For
			// example, _marginsLeft = 100 gives a one-inch left margin, and with OriginAtMargins
			// set on the document, drawing in the PrintPage handler starts at that margin.
			set { pageSetupDialog1.PageSettings.Margins.Top = value; }
			get { return pageSetupDialog1.PageSettings.Margins.Top; }
		}

		/// <summary>
		/// Левая граница печатной страницы.
		/// </summary>
		public int _marginsLeft
		{
			set { pageSetupDialog1.PageSettings.Margins.Left = value; }
			get { return pageSetupDialog1.PageSettings.Margins.Left; }
		}

		/// <summary>
		/// Правая граница печатной страницы.
		/// </summary>
		public int _marginsRight
		{
			set { pageSetupDialog1.PageSettings.Margins.Right = value; }
			get { return pageSetupDialog1.PageSettings.Margins.Right; }
		}

		/// <summary>
		/// Нижняя граница печатной страницы.
		/// </summary>
		public int _marginsBottom
		{
			set { pageSetupDialog1.PageSettings.Margins.Bottom = value; }
			get { return pageSetupDialog1.PageSettings.Margins.Bottom; }
		}

		/// <summary>
		/// Keeps the PrintDocument's default name; set DocumentName later to change it.
		/// </summary>
		public FrmPrint()
		{
			InitializeComponent();
		}

		public FrmPrint(string documentName)
		{
			InitializeComponent();
			// An empty string keeps the existing name rather than blanking it, since Load builds
			// the window title from it.
			if (documentName != "")
			{
				printDocument1.DocumentName = documentName;
			}
		}

		/// <summary>
		/// Имя печатаемого документа.
		/// </summary>
		public string DocumentName
		{
			set
			{
				// Same rule as the constructor: assigning "" is ignored and the previous name
				// stays.
				if (value != "")
				{
					printDocument1.DocumentName = value;
				}
			}
			get
			{
				return printDocument1.DocumentName;
			}
		}

		/// <summary>
		/// Builds the title as the document name, an arrow, then the printer named in the print
		/// dialog. It then resets to automatic zoom on a single page, as Page1Button_Click does,
		/// replacing the fixed zoom set in the designer.
		/// </summary>
		private void FrmPrint_Load(object sender, EventArgs e)
		{
			pageSetupDialog1.EnableMetric = true;
			this.Text = printDocument1.DocumentName + "  ->  " + printDialog1.PrinterSettings.PrinterName;
			printPreviewControl1.Show();
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
		}

		private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
		{
			// Narrows the spinner to page 1 for the length of the pass. Setting Value can raise
			// ValueChanged, which moves the preview back to StartPage 0. countPage restarts so the
			// count covers only this pass.
			numericUpDown1.Value = 1;
			numericUpDown1.Maximum = 1;
			countPage = 0;
			if (BeginPrint != null)
			{
				BeginPrint(this, ref e);
			}
		}

		private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
		{
			// The page is counted before the subscriber runs, so a pass with no PrintPage
			// subscriber still counts one page: HasMorePages stays false and the pass ends there.
			// HasMorePages or Cancel set through e act on the same object the PrintDocument reads.
			countPage++;
			if (PrintPage != null)
			{
				PrintPage(this, ref e);
			}
		}

		private void printDocument1_EndPrint(object sender, PrintEventArgs e)
		{
			// After a three-page pass the spinner accepts 1 to 3; a pass with no pages leaves
			// Maximum at 1 from BeginPrint. Preview generation also raises these events, so the
			// range follows the pages the preview built.
			if (countPage > 0) numericUpDown1.Maximum = countPage;
			if (EndPrint != null)
			{
				EndPrint(this, ref e);
			}
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButtonAuto_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton500_Click(object sender, EventArgs e)
		{
			// Every fixed-zoom handler has this shape: clear the other eight menu items, check its
			// own, turn AutoZoom off, show one page, then set Zoom as a factor where 1 is actual
			// size. So 500% becomes 5 and 10% becomes 0.1. AutoZoom must be off, or the control
			// would recompute the zoom to fit the window.
			ZoomButtonAuto.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton500.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 5;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton200_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton200.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 2;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton150_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton150.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 1.5;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton100_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton100.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 1;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton75_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton75.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 0.75;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton50_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton50.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 0.5;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton25_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButton25.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 0.25;
		}

		/// <summary>
		/// Устанавливает масштаб.
		/// </summary>
		private void ZoomButton10_Click(object sender, EventArgs e)
		{
			ZoomButtonAuto.Checked = false;
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = true;
			printPreviewControl1.AutoZoom = false;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
			printPreviewControl1.Zoom = 0.1;
		}

		/// <summary>
		/// Устанавливает режим просмотра в одну страницу.
		/// </summary>
		private void Page1Button_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			// Layout buttons check Auto and turn AutoZoom on, so the control scales the whole page
			// grid to the window; only Columns and Rows differ between them.
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 1;
			printPreviewControl1.Rows = 1;
		}

		/// <summary>
		/// Устанавливает режим просмотра в две страницы.
		/// </summary>
		private void Page2Button_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 2;
			printPreviewControl1.Rows = 1;
		}

		/// <summary>
		/// Устанавливает режим просмотра в три страницы.
		/// </summary>
		private void Page3Button_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 3;
			printPreviewControl1.Rows = 1;
		}

		/// <summary>
		/// Устанавливает режим просмотра в четыре страницы.
		/// </summary>
		private void Page4Button_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			// Four pages as 2 columns by 2 rows.
			printPreviewControl1.AutoZoom = true;
			printPreviewControl1.Columns = 2;
			printPreviewControl1.Rows = 2;
		}

		/// <summary>
		/// Устанавливает режим просмотра в шесть страниц.
		/// </summary>
		private void Page6Button_Click(object sender, EventArgs e)
		{
			ZoomButton500.Checked = false;
			ZoomButton200.Checked = false;
			ZoomButton150.Checked = false;
			ZoomButton100.Checked = false;
			ZoomButton75.Checked = false;
			ZoomButton50.Checked = false;
			ZoomButton25.Checked = false;
			ZoomButton10.Checked = false;
			ZoomButtonAuto.Checked = true;
			printPreviewControl1.AutoZoom = true;
			// Six pages as 3 columns by 2 rows; the three-page button uses 3 by 1.
			printPreviewControl1.Columns = 3;
			printPreviewControl1.Rows = 2;
		}

		/// <summary>
		/// Печатает страницу.
		/// </summary>
		private void PrintButton_Click(object sender, EventArgs e)
		{
			try
			{
				countPage = 0;
				// Both dialogs' settings are copied in at print time. That way the printer chosen
				// in PrintChoiceButton_Click and the margins from PageSetupButton_Click or the
				// _margins properties apply, even though printDialog1 has no Document attached.
				printDocument1.PrinterSettings = printDialog1.PrinterSettings;
				printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
				// StandardPrintController prints without the progress dialog that PrintDocument
				// shows by default.
				printDocument1.PrintController = new StandardPrintController();
				// Any exception from printing is caught and discarded, so the form stays open with
				// no message.
				printDocument1.Print();
			}
			catch
			{}
		}

		/// <summary>
		/// Выбор принтера.
		/// </summary>
		private void PrintChoiceButton_Click(object sender, EventArgs e)
		{
			if (printDialog1.ShowDialog() == DialogResult.OK)
			{
				this.Text = printDocument1.DocumentName + "  ->  " + printDialog1.PrinterSettings.PrinterName;
				countPage = 0;
				printDocument1.PrinterSettings = printDialog1.PrinterSettings;
				printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
				// Accepting the printer dialog prints at once with the default controller, so
				// unlike PrintButton_Click this path shows the progress dialog.
				printDocument1.Print();
			}
			else
			{
				// The title is rebuilt on cancel too, naming whatever printer the dialog's
				// settings now hold.
				this.Text = printDocument1.DocumentName + "  ->  " + printDialog1.PrinterSettings.PrinterName;
			}
		}

		/// <summary>
		/// Редактирует параметры страницы.
		/// </summary>
		private void PageSetupButton_Click(object sender, EventArgs e)
		{
			if (pageSetupDialog1.ShowDialog() == DialogResult.OK)
			{
				countPage = 0;
				// Reassigning Document and refreshing makes the control drop its built pages and
				// run a new preview pass with the changed paper and margins. That pass resets the
				// page counter and the spinner range.
				printPreviewControl1.Document = printDocument1;
				printPreviewControl1.Refresh();
			}
		}

		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			// The spinner is one-based and StartPage is zero-based, so a spinner value of 3 gives
			// StartPage 2. The spinner's Minimum of 1 keeps StartPage from going negative.
			printPreviewControl1.StartPage = ((int) numericUpDown1.Value - 1);
		}

		/// <summary>
		/// Делегат начала печати.
		/// </summary>
		public delegate void DelegatOfBeginPrint(object sender, ref PrintEventArgs e);
		/// <summary>
		/// Делегат печати страницы.
		/// </summary>
		public delegate void DelegatOfPrintPage(object sender, ref PrintPageEventArgs e);
		/// <summary>
		/// Делегат конца печати.
		/// </summary>
		public delegate void DelegatOfEndPrint(object sender, ref PrintEventArgs e);
	}
}
