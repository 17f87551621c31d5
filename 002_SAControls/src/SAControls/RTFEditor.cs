using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixtario.Controls
{
	public partial class RTFEditor : UserControl
	{

		private bool autochange = false;			//Индикатор автоматического изменения значения SizeNUD

		private string[] rtf;						//Хранилище для значения Text
		private int ind = 0;						//Служит для переключения мигания текста

		//Конструктор
		public RTFEditor()
		{
			InitializeComponent();

			rtf = new string[2];
		}

		//Кнопка полужирного шрифта
		private void btnB_Click(object sender, EventArgs e)
		{
			// SelectionFont is null when the selection mixes fonts; then nothing changes.
			if (RTB.SelectionFont != null)
			{
				FontStyle fs;

				// Toggle only the bold bit and keep the other style bits.
				if (RTB.SelectionFont.Bold)
					fs = RTB.SelectionFont.Style & ~FontStyle.Bold;
				else
					fs = RTB.SelectionFont.Style | FontStyle.Bold;

				//Устанавливаем новый шрифт
				RTB.SelectionFont = new Font(RTB.SelectionFont, fs);
			}
		}
		//Кнопка курсива
		private void btnI_Click(object sender, EventArgs e)
		{
			if (RTB.SelectionFont != null)
			{
				FontStyle fs;

				if (RTB.SelectionFont.Italic)
					fs = RTB.SelectionFont.Style & ~FontStyle.Italic;
				else
					fs = RTB.SelectionFont.Style | FontStyle.Italic;
				
				//Устанавливаем новый шрифт
				RTB.SelectionFont = new Font(RTB.SelectionFont, fs);
			}
		}
		//Кнопка подчеркивания
		private void btnU_Click(object sender, EventArgs e)
		{
			if (RTB.SelectionFont != null)
			{
				FontStyle fs;

				if (RTB.SelectionFont.Underline)
					fs = RTB.SelectionFont.Style & ~FontStyle.Underline;
				else
					fs = RTB.SelectionFont.Style | FontStyle.Underline;

				//Устанавливаем новый шрифт
				RTB.SelectionFont = new Font(RTB.SelectionFont, fs);
			}
		}
		//Кнопка черного цвета
		private void clrBl_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Black;
		}
		//Кнопка серого цвета
		private void clrGr_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Gray;
		}
		//Кнопка красного цвета
		private void clrR_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Red;
		}
		//Кнопка зелёного цвета
		private void clrG_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.LimeGreen;
		}
		//Кнопка синего цвета
		private void clrB_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Blue;
		}
		//Кнопка пурпурного цвета
		private void clrP_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Purple;
		}
		//Кнопка оливкового цвета
		private void clrOl_Click(object sender, EventArgs e)
		{
			RTB.SelectionColor = Color.Olive;
		}

		//Изменение размера шрифта
		private void SizeNUD_ValueChanged(object sender, EventArgs e)
		{
			//Если это не автоматическое изменение SizeNUD
			if (autochange)
				autochange = false;
			else if (RTB.SelectionFont != null)
				RTB.SelectionFont = new Font(RTB.SelectionFont.FontFamily, (float)SizeNUD.Value, RTB.SelectionFont.Style);
		}
		//Изменение выделения текста=>анализ шрифта, изменение SizeNUD
		private void RTB_SelectionChanged(object sender, EventArgs e)
		{
			if (RTB.SelectionFont != null)
			{
				//Устанавливаем значения в SizeNUD
				autochange = true;
				SizeNUD.Value = (decimal)RTB.SelectionFont.Size;
				autochange = false;
			}
		}
		//Кнопка: Устанавливает все прописные буквы для выделенной области
		private void btnUC_Click(object sender, EventArgs e)
		{
			RTB.SelectedText = RTB.SelectedText.ToUpper();
		}
		//Кнопка: Устанавливает все не прописные буквы для выделенной области
		private void btnLC_Click(object sender, EventArgs e)
		{
			RTB.SelectedText = RTB.SelectedText.ToLower();
		}

		//Текст	в RTF
		public string Rtf
		{
			get { return RTB.Rtf; }
			set 
			{ 
				RTB.Rtf = value;
				// Keep the RTF as the control reads it back as frame 0.
				rtf[0] = RTB.Rtf;
			}
		}
		//Текст	в RTF (второй)
		public string Rtf1
		{
			get { return rtf[1]; }
			set { rtf[1] = value; }
		}
		//Текст
		public override string Text
		{
			get { return RTB.Text; }
			set { RTB.Text = value; }
		}

		//Режим редактирования
		public bool EditMode
		{
			get { return panel1.Visible; }
			set
			{
				// Stop blinking before entering edit mode, so the first frame is restored and not
				// left half-way.
				if (timer1.Enabled && value)
					Blink = false;

				panel1.Visible = value;

				// SelectionProtected acts on the selection only, so select everything, set it,
				// then clear the selection. Text is protected whenever the toolbar is hidden.
				RTB.SelectAll();
				RTB.SelectionProtected = !panel1.Visible;
				RTB.DeselectAll();
			}
		}

		//Подготовка контекстного меню
		private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
		{
			//Если не редактирование
			if (!panel1.Visible)
			{
				contextMenuStrip1.Items["paste"].Visible = false;
				contextMenuStrip1.Items["cut"].Visible = false;
				// Copy is enabled only for a non-empty selection.
				contextMenuStrip1.Items["copy"].Enabled = Convert.ToBoolean(RTB.SelectionLength);
			}
			else
			{
				contextMenuStrip1.Items["paste"].Visible = true;
				contextMenuStrip1.Items["cut"].Visible = true;
				contextMenuStrip1.Items["paste"].Enabled = Clipboard.ContainsText();
				contextMenuStrip1.Items["copy"].Enabled = Convert.ToBoolean(RTB.SelectionLength);
				contextMenuStrip1.Items["cut"].Enabled = contextMenuStrip1.Items["copy"].Enabled;
			}
		}
		//Вставить
		private void paste_Click(object sender, EventArgs e)
		{
			string s = Clipboard.GetText();

			// Rewrite the clipboard as plain text only, so the paste below drops formatting and
			// images; with no text on it, the clipboard is left empty and nothing is pasted.
			Clipboard.Clear();
			if (s != "")
				Clipboard.SetText(s);

			RTB.Paste();
		}
		//Скопировать
		private void copy_Click(object sender, EventArgs e)
		{
			RTB.Copy();
		}
		//Вырезать
		private void cut_Click(object sender, EventArgs e)
		{
			RTB.Cut();
		}

		//Добавления в RTB текста в RTF
		public void AddTextRTF(string txtRTF)
		{
			this.RTB.AppendText("\r\n");
			// Collapse the selection to the end so the RTF is inserted after the text, not over a
			// selection.
			this.RTB.Select(this.RTB.TextLength, 0);
			this.RTB.SelectedRtf = txtRTF;
		}

		//Интервал изменения состояния текста
		public int Interval
		{
			get { return timer1.Interval; }
			set { timer1.Interval = value; }
		}

		//Мигание текста
		public bool Blink
		{
			get { return timer1.Enabled; }
			set 
			{
				// Turning blink on saves the current text as frame 0; turning it off restores
				// frame 0 only if the timer was running.
				if (value)
					rtf[0] = RTB.Rtf;
				else
					if (timer1.Enabled)
						RTB.Rtf = rtf[0];

				// Blinking runs only outside edit mode.
				if (!panel1.Visible)
				{
					timer1.Enabled = value;
					ind = 0;
				}
				else
					timer1.Enabled = false;
			}
		}
		//Метод изменения состояния текста
		private void timer1_Tick(object sender, EventArgs e)
		{
			// Flips ind between 0 and 1: |0-1| = 1, |1-1| = 0.
			ind = Math.Abs(ind - 1);

			RTB.Rtf = rtf[ind];

			// Loading new RTF replaces the protection state, so it is reapplied after each frame.
			RTB.SelectAll();
			RTB.SelectionProtected = !panel1.Visible;
			RTB.DeselectAll();
		}

		//Происходит перед возникновением событий KeyDown или KeyPress
		private void RTB_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			//Если Ctrl+V или Shift+Insert
			if ((e.Control && e.KeyCode == Keys.V) || (e.Shift && e.KeyCode == Keys.Insert))
			{
				// Same plain-text rewrite as the menu paste, done before the control handles the
				// key itself.
				string s = Clipboard.GetText();

				Clipboard.Clear();
				if (s != "")
					Clipboard.SetText(s);
			}

			//для перехватывания нажатия клавиши Tab в компоненте
			if (e.KeyCode == Keys.Tab)
				e.IsInputKey = true;
		}
	}
}
