/*
 * Lets the user cut a fixed-aspect fragment out of an image and render it at the size of FE,
 * storing the result in FE.Foto. The image comes from a bitmap passed to the first constructor,
 * from a webcam through AForge, or from a TWAIN scanner; in the last two cases panel1 shows the
 * capture view until okButton switches to the cropping view. Mouse, arrow keys, numpad keys and
 * toolbar buttons all work the same way: they set dx, dy and the flags FlRectMove or
 * FlRectResizeRB, and the next call to PaintToPictureBox applies them. Each such paint also
 * recomputes CopyRect in bitmap pixels and rebuilds FE.Foto, so FE.Foto always reflects the last
 * painted frame. Ok is true only after the create button; every exit path just hides the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;



namespace Ixtario.Controls
{
	public partial class FrmFE : Form, IMessageFilter
	{
		/// <summary>
		/// Crop frame in form client coordinates; its height is always derived from its width times
		/// kHWfe.
		/// </summary>
		private Rectangle FrameRect = new Rectangle();
		/// <summary>
		/// 10x10 grab handle placed inside the frame's bottom-right corner on every paint; dragging
		/// it resizes the frame.
		/// </summary>
		private Rectangle RBRect = new Rectangle();
        /// <summary>
        /// The frame mapped back into bitmap pixels; pict_Resize uses it to restore the same
        /// selection after the form is resized.
        /// </summary>
        private Rectangle CopyRect = new Rectangle(); 
		/// <summary>
		/// Set true only by the create button; the cancel paths set it false, and since they only
		/// hide the form the value stays readable afterwards.
		/// </summary>
		public bool Ok=false;
		/// <summary>
		/// Height/width ratio of FE; e.g. FE 300 wide and 400 high gives 1.333, so a frame 60 wide
		/// is 80 high.
		/// </summary>
		private float kHWfe=0;
		/// <summary>
		/// mx, my, mw, mh are where bmp is drawn in client coordinates, set by SetSizeImage.
		/// </summary>
		private float mx = 0;
		private float my = 0;
		private float mw = 0;
		private float mh = 0;
        /// <summary>
        /// Client pixels per bitmap pixel; SetSizeImage makes kW and kH equal because the picture
        /// area is square.
        /// </summary>
        private float kW= 1, kH = 1;

		/// <summary>
		/// False until the first paint with a frame; that paint centers the frame and shrinks it to
		/// fit, and later paints apply moves and resizes instead.
		/// </summary>
		private bool handDraw = false;
		/// <summary>
		/// True while FrmFE_Resize runs; paint and cropping are skipped, and the flag also marks
		/// the nested Resize raised by setting Height.
		/// </summary>
		private bool ResizeMode = false;

		/// <summary>
		/// Mouse position at the previous drag event.
		/// </summary>
		private int bx = 0;
		private int by = 0;
		/// <summary>
		/// Pending offset that the next PaintToPictureBox applies to the frame's position or width.
		/// </summary>
		private int dx = 0;
		private int dy = 0;

        /// <summary>
        /// Side of the square area the bitmap is fitted into; pictHeight always equals it.
        /// </summary>
        private int pictWidth;
        private int pictHeight;
        /// <summary>
        /// True when the move or resize comes from a button or key, so PaintToPictureBox clears the
        /// move or resize flag after one step; a mouse drag keeps the flag set until MouseUp.
        /// </summary>
        private bool FlButton;
        private bool FlRectMove;
        private bool FlRectResizeRB;

        Bitmap bmp;
        /// <summary>
        /// Target object: its Width, Height and FileName are read, and its Foto is replaced on
        /// every crop.
        /// </summary>
        FotoEditor FE; 
        /// <summary>
        /// Either "WEBCAM" or "TWAIN" in the second constructor; the handlers compare against these
        /// exact strings.
        /// </summary>
        String Vsours;
        /// <summary>
        /// Never shown; it holds the crop and, with StretchImage, stretches it to FE.Width by
        /// FE.Height when drawn to a bitmap.
        /// </summary>
        PictureBox pb;

        
        #region Видеосъемка и сканирование поля
        /// <summary>
        /// Camera list; combo indexes match it only when at least one camera was found.
        /// </summary>
        private AForge.Video.DirectShow.FilterInfoCollection videoDevices;
        private AForge.Video.DirectShow.VideoCaptureDevice videoSource;
        string device;

        private TwainLib.Twain tw;
        /// <summary>
        /// True while this form is registered as an application message filter, so EndingScan
        /// removes it only once.
        /// </summary>
        private bool msgfilter;
        /// <summary>
        /// Counts TWAIN transfers; it numbers the combo items of each pass.
        /// </summary>
        private int picnumber = 0;
        /// <summary>
        /// Handles returned by the last transfer, indexed by the combo selection.
        /// </summary>
        System.Collections.ArrayList pics;
        /// <summary>
        /// Header read from the selected scanned image by GetPixelInfo.
        /// </summary>
        private BITMAPINFOHEADER bmi;
        private Rectangle bmprect;
        /// <summary>
        /// dibhand is the scanned image handle, bmpptr its locked address and pixptr the start of
        /// its pixel rows.
        /// </summary>
        private IntPtr dibhand;
        private IntPtr bmpptr;
        private IntPtr pixptr;

        #endregion

        #region для обьявления выгрузки памяти

        [System.Runtime.InteropServices.DllImport( "gdi32.dll" ,ExactSpelling = true)]    internal static extern int SetDIBitsToDevice( IntPtr hdc, int xdst, int ydst,
     int width, int height, int xsrc, int ysrc, int start, int lines, IntPtr bitsptr, IntPtr bmiptr, int color );
        /// <summary>
        /// Returns a usable pointer to the memory behind a global handle; the scanned images are
        /// read through it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport( "kernel32.dll",ExactSpelling = true)]    internal static extern IntPtr GlobalLock( IntPtr handle );
        [System.Runtime.InteropServices.DllImport( "kernel32.dll",ExactSpelling = true)]    internal static extern IntPtr GlobalFree( IntPtr handle );
        [System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern void OutputDebugString(string outstr);

        #endregion

        /// <summary>
        /// Builds the cropping view directly around an existing bitmap. Example: for a form 412
        /// wide, pictWidth = 412 - 28 = 384 and the frame starts (int)(384 / 5.0) = 76 wide.
        /// </summary>
        public FrmFE(FotoEditor fe, Bitmap MyImage)
        {
            InitializeComponent();
            // The bitmap and frame are drawn by FrmFE_Paint on the form surface itself, so double
            // buffering keeps the repeated repaints from flickering.
            this.SetStyle( ControlStyles.OptimizedDoubleBuffer|ControlStyles.UserPaint|
                ControlStyles.AllPaintingInWmPaint, true );
            this.DoubleBuffered = true;

            FE = fe;
            // panel1 holds the capture controls; FrmFE_Paint draws nothing while it is visible.
            panel1.Visible = false;
            toolStrip1.Visible = true;

            bmp = MyImage;

            kHWfe = (float)FE.Height / FE.Width;

            pictWidth = this.Width - 10*2 - 8;
            pictHeight = pictWidth;

            FrameRect.Width = (int)(pictWidth / 5.0);
			FrameRect.Height = (int)(FrameRect.Width * kHWfe);
			RBRect.Height = 10; RBRect.Width = 10;

			// Initial step of 2 pixels for buttons and keys.
			toolStripProgressBar1.Value = 2; 

			pb = new PictureBox();
			pb.Width = FE.Width; pb.Height = FE.Height;
			pb.SizeMode = PictureBoxSizeMode.StretchImage;

            this.Text = "Изображение из файла " + FE.FileName;

            // With a null bitmap the layout stays zero and every paint returns at once.
            if (bmp != null) SetSizeImage();
        }

        /// <summary>
        /// Capture constructor: "WEBCAM" shows the live video, "TWAIN" starts a scan, and any other
        /// value hides the form.
        /// </summary>
        public FrmFE(FotoEditor fe,String Sours)
        {
            InitializeComponent();

            FE = fe;
            Vsours = Sours;

            #region Определение атрибутов сканера и его открытие
            if (Vsours == "WEBCAM") 
            {  
                panel1.Visible = true;
                toolStrip1.Visible = false;
                pictureBox1.Visible = false;
                videoSourcePlayer1.Visible = true;

                // enumerate video devices
                try
                {
                    // Finding no camera is turned into an ApplicationException so both failures
                    // share the fallback below.
                    videoDevices=new AForge.Video.DirectShow.FilterInfoCollection(AForge.Video.DirectShow.FilterCategory.VideoInputDevice);

                    if (videoDevices.Count == 0)
                    { throw new System.ApplicationException(); }

                    foreach (AForge.Video.DirectShow.FilterInfo device in videoDevices) devicesCombo.Items.Add(device.Name);
                }
                catch (ApplicationException)
                {
                    // Placeholder item; okButton is disabled, and
                    // devicesCombo_SelectedIndexChanged checks okButton.Enabled before indexing
                    // videoDevices.
                    devicesCombo.Items.Add("WEB-камер не обнаружено");
                    devicesCombo.Enabled = false;
                    okButton.Enabled = false;
                }

                // Moving the selection from -1 to 0 raises SelectedIndexChanged, which opens the
                // first camera right away; Vsours is already set, so the handler takes the webcam
                // branch.
                devicesCombo.SelectedIndex = 0;
                // The Replace drops the placeholder text, so with no camera the title ends after
                // the prefix.
                this.Text = "Изображение из WEB-камеры " + devicesCombo.SelectedItem.ToString().Replace("WEB-камер не обнаружено", "");
            }
            else if (Vsours == "TWAIN")
            {
                panel1.Visible = true;
                toolStrip1.Visible = false;
                pictureBox1.Visible = true;
                videoSourcePlayer1.Visible = false;

                // Init needs the window handle, Select asks the user for a source, and Acquire
                // starts the scan; the filter is registered first so the scanner's window messages
                // reach PreFilterMessage.
                this.Text = "Сканирование...";
                //Init the Twain 
                tw = new TwainLib.Twain();
                tw.Init(Handle);
                //Select the source
                tw.Select();
                //Setup Message Filter  for intercepting Windowsmessages
                if (!msgfilter)
                {
                    msgfilter = true;
                    Application.AddMessageFilter(this);
                }
                tw.Acquire();
                
            }
            #endregion
            else { Hide(); }
        }

        #region Для Сканирования полей

        /// <summary>
        /// Every application message passes through tw.PassMessage. A result of Not means it is no
        /// scanner message, so false lets normal processing continue; any other result is consumed
        /// with true. Null, CloseRequest and CloseOk end the scan and hide the form, DeviceEvent is
        /// ignored, and TransferReady collects the images.
        /// </summary>
        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
              //Passes the Windowsmessage to the Twaindll
            TwainLib.TwainCommand cmd = tw.PassMessage(ref m);
            if (cmd != TwainLib.TwainCommand.Not)
            {
                switch (cmd)
                {
                    case TwainLib.TwainCommand.Null:
                        EndingScan();    
                        tw.CloseSrc();
                        this.Hide();
                        break;
                    case TwainLib.TwainCommand.CloseRequest:
                        {
                            EndingScan();    
                            tw.CloseSrc();
                            this.Hide();
                            break;
                        }
                    case TwainLib.TwainCommand.CloseOk:
                        {
                            EndingScan();    
                            tw.CloseSrc();
                            this.Hide();
                            break;
                        }
                    case TwainLib.TwainCommand.DeviceEvent:
                        {
                            break;
                        }
                    case TwainLib.TwainCommand.TransferReady:
                        {
                            //Get the picture from the Twaindll                            
                            pics = tw.TransferPictures();
                            this.Text = "Изображение со сканера (TWAIN)";
                            EndingScan(); 
                            tw.CloseSrc();

                            // Items are named per pass and image, e.g. the second image of the
                            // first pass is "ScanPass1_Pic2".
                            picnumber++;

                            for (int i = 0; i < pics.Count; i++)
                            {
                                int j = i + 1;
                                devicesCombo.Items.Add("ScanPass" + picnumber.ToString() + "_Pic" + j.ToString());
                            }
                           // Selecting index 0 raises SelectedIndexChanged, which decodes that
                           // image into bmp; with no items the scan is abandoned.
                           if (devicesCombo.Items.Count > 0) 
                           { devicesCombo.SelectedIndex = 0; }
                           else
                           {
                               EndingScan();
                               tw.CloseSrc();
                               this.Hide();
                           }
                            break;
                        }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Called from several close paths; the flag makes repeated calls do nothing.
        /// </summary>
        private void EndingScan()
        {
            if (msgfilter)
            {
                Application.RemoveMessageFilter(this);
                msgfilter = false;
            }
          
        }
        #endregion

        #region Всё фигня с вырезанием
        /// <summary>
        /// Skips drawing when there is no bitmap, during a resize, or while the capture view is
        /// shown.
        /// </summary>
        private void FrmFE_Paint(object sender, PaintEventArgs e)
        {
            if (bmp == null) return;
            if (ResizeMode) return;//Вырезания во время Resize пока запрещ.
            if (panel1.Visible) return; //Чтобы не выдавало противных ошибок.

            PaintToPictureBox(e.Graphics);
        }
        #region PaintToPictureBox
        /// <summary>
        /// Central routine, called from Paint, PaintToForm and FrmFE_Resize: draws bmp, applies
        /// pending dx and dy to the frame, crops the covered bitmap area into FE.Foto, then draws
        /// the frame and its handle.
        /// </summary>
        private void PaintToPictureBox(Graphics G)
        {
            if (bmp != null)
            {

               
                SolidBrush blueBrushRedBorder = new SolidBrush(SystemColors.Control);

                
                G.DrawImage(bmp, mx, my,mw,mh); 

                // Before a frame size exists only the bitmap is drawn.
                if (FrameRect.Width == 0) return;
                // First paint: shrink the frame to the picture and center it. Example: mw 384, mh
                // 288, frame 76 wide with kHWfe 1.5 gives height 114; it fits, so X = 0 + (384 -
                // 76) / 2 = 154 and Y = my + 87.
                if (!handDraw)
                {
                    
                    if (FrameRect.Width > mw)//Рамку уменьшить , если она больше картинки
                    {
                        FrameRect.Width = (int)Math.Round((double)mw, 0, MidpointRounding.ToEven);
                        FrameRect.Height = (int)Math.Round((double)(FrameRect.Width * kHWfe), 0, MidpointRounding.ToEven);
                    }
                    // Checked after the width so that, when the height still overflows, the width
                    // is recomputed from the reduced height and the ratio holds.
                    if (FrameRect.Height > mh)//Рамку уменьшить , если она больше картинки
                    {
                        FrameRect.Height = (int)Math.Round((double)mh, 0, MidpointRounding.ToEven);
                        FrameRect.Width = (int)Math.Round((double)(FrameRect.Height / kHWfe), 0, MidpointRounding.ToEven);
                    }
                    FrameRect.X = (int)Math.Round((double)(mx + (mw - FrameRect.Width) / 2.0),0,MidpointRounding.ToEven);
                    FrameRect.Y = (int)Math.Round((double)(my + (mh - FrameRect.Height) / 2.0),0,MidpointRounding.ToEven);
                 

                }
                else
                {
                    // Picture area truncated to whole pixels for the containment checks.
                    Rectangle pictRect = new Rectangle((int)mx, (int)my,(int)mw,(int)mh);
                    if (FlRectMove)
                    {
                        // Move by the pending offset, then shift the frame back inside the picture
                        // if it left it.
                        FrameRect.X = FrameRect.X + dx;
                        FrameRect.Y = FrameRect.Y + dy;
                        if (!pictRect.Contains(FrameRect) && handDraw)//Рамку нельзя выводить за пределы рисунка
                            InsertRectanle(ref FrameRect, pictRect);
                        // Button and key steps are one-shot; a mouse drag keeps moving until
                        // MouseUp.
                        if (FlButton) FlRectMove = false;
                    }

                    if (FlRectResizeRB)
                    {
                        // Only dx resizes; the height follows from the ratio, so dy has no effect
                        // here.
                        FrameRect.Width = FrameRect.Width + dx;
                        FrameRect.Height =(int)Math.Round((double)(FrameRect.Width * kHWfe),0,MidpointRounding.ToEven);
                        if (!pictRect.Contains(FrameRect) && handDraw)
                        {
                            // A resize that makes the frame larger than the picture is undone
                            // before the frame is shifted back inside.
                            if (FrameRect.Width > pictRect.Width || FrameRect.Height > pictRect.Height)
                            {
                                FrameRect.Width = FrameRect.Width-dx;
                                FrameRect.Height = (int)Math.Round((double)(FrameRect.Width * kHWfe), 0, MidpointRounding.ToEven);
                            }
                            InsertRectanle(ref FrameRect, pictRect);
                        }
                            
                        if (FlButton) FlRectResizeRB = false;
                    }
                    // Keeps the frame at least 1 pixel in each direction after a shrink.
                    if (FrameRect.Width < 1) FrameRect.Width = 1;
                    if (FrameRect.Height < 1) FrameRect.Height = 1;

                }
                // From now on paints apply moves and resizes instead of recentering.
                handDraw = true;
                #region Обрезка
                if (!ResizeMode)//Вырезания во время Resize пока запрещ.
                {
                    // The previous crop is released before a new one replaces it.
                    if (FE.Foto != null) 
                    { 
                        FE.Foto.Dispose(); 
                        FE.Foto = null; 
                    }

                    // Maps the frame into bitmap pixels and clamps it to the bitmap. Example: kW
                    // 0.5, mx 0, frame X 154 and width 76 give X 308 and width 152; with kHWfe 1.5
                    // the height is 228. The height comes from the width, not from
                    // FrameRect.Height, so the crop keeps FE's ratio exactly unless clamped.
                    CopyRect.X = (int)Math.Round((double)((FrameRect.X - mx) / kW),0,MidpointRounding.ToEven);
                    if (CopyRect.X < 0) CopyRect.X = 0;
                    CopyRect.Y = (int)Math.Round((double)((FrameRect.Y - my) / kH),0,MidpointRounding.ToEven);
                    if (CopyRect.Y < 0) CopyRect.Y = 0;
                    CopyRect.Width = (int)Math.Round((double)(FrameRect.Width / kW),0,MidpointRounding.ToEven);
                    if (CopyRect.X + CopyRect.Width > bmp.Width) CopyRect.Width = bmp.Width - CopyRect.X;
                    CopyRect.Height = (int)Math.Round((double)(CopyRect.Width * kHWfe),0,MidpointRounding.ToEven);
                    if (CopyRect.Y + CopyRect.Height > bmp.Height) CopyRect.Height = bmp.Height - CopyRect.Y;
                    
                    // Clone copies the region and converts it to 24 bits per pixel, whatever the
                    // source format.
                    if (pb.Image != null) pb.Image.Dispose();
                    pb.Image = bmp.Clone(CopyRect, PixelFormat.Format24bppRgb);

                    // FE.Foto gets pb's size and takes its resolution from pb's Graphics;
                    // DrawToBitmap then renders pb, whose StretchImage scales the crop to FE.Width
                    // by FE.Height.
                    using (Graphics pbG = pb.CreateGraphics())
                        FE.Foto = new Bitmap
                            (pb.Width, pb.Height, pbG);
                    pb.DrawToBitmap((Bitmap)FE.Foto, new Rectangle
                        (0, 0, FE.Width, FE.Height));

                }
                #endregion

                // Drawn inset by 2 pixels with a 2-pixel pen.
                G.DrawRectangle(new Pen(Color.Blue, 2), FrameRect.X + 2, FrameRect.Y + 2, FrameRect.Width - 2, FrameRect.Height - 2);

                // Handle sits inside the frame at its bottom-right corner, so it is tested before
                // the frame in the mouse handlers.
                RBRect.X = FrameRect.X + FrameRect.Width  - RBRect.Width;
                RBRect.Y = FrameRect.Y + FrameRect.Height  - RBRect.Height;
                blueBrushRedBorder.Color = Color.Cyan;
                G.FillRectangle(blueBrushRedBorder, RBRect);

                blueBrushRedBorder.Dispose();
                blueBrushRedBorder = null;


            }
        }
        #endregion

        /// <summary>
        /// Shifts InRect, without resizing it, so it lies inside OutRect. Left and top are fixed
        /// first, then right and bottom, so a rectangle larger than OutRect ends aligned to the
        /// right and bottom. Example: OutRect X 0 width 384, InRect X 350 width 76 gives X = 384 -
        /// 76 = 308.
        /// </summary>
        private void InsertRectanle(ref Rectangle InRect, Rectangle OutRect)
        {

            if (InRect.X < OutRect.X) InRect.X = OutRect.X;
            if (InRect.Y < OutRect.Y) InRect.Y = OutRect.Y;
            if (InRect.X + InRect.Width > OutRect.X + OutRect.Width) InRect.X = OutRect.X + OutRect.Width - InRect.Width;
            if (InRect.Y + InRect.Height > OutRect.Y + OutRect.Height) InRect.Y = OutRect.Y + OutRect.Height - InRect.Height;
        }

        /// <summary>
        /// Fits bmp into the square pictWidth area below the tool strip, keeping its aspect and
        /// centering it along the shorter side. Example: 800x600 with pictWidth 384 gives mw 384,
        /// mh 0.75 * 384 = 288, my = (384 - 288) / 2 + 25 = 73 with a 25-pixel strip, and kW = kH =
        /// 0.48. The three conditions are mutually exclusive.
        /// </summary>
        private void SetSizeImage()
        {
            if (bmp.Width == bmp.Height)
            {
                mx = 0;
                my = 0+toolStrip1.Height;
                mw = pictWidth;
                mh = pictHeight;
            }

            if (bmp.Width > bmp.Height)
            {
                mx = 0;
                my = (float)(pictHeight - (float)bmp.Height / bmp.Width * pictHeight)/2+toolStrip1.Height;
                mw = pictWidth;
                mh = ((float)bmp.Height / bmp.Width * pictHeight);
            }

            if (bmp.Width < bmp.Height)
            {
                mx = (float)(pictWidth - (float)bmp.Width / bmp.Height * pictWidth)/2;
                my = 0+toolStrip1.Height;
                mw = ((float)bmp.Width / bmp.Height * pictWidth);
                mh = pictHeight;
            }
            kW = (float)mw / bmp.Width;
            kH = (float)mh / bmp.Height;
        }
        #endregion
        #region Мышь

        /// <summary>
        /// Paints at once instead of invalidating, so two steps set one after another, as in the
        /// zoom handlers, are each applied in order.
        /// </summary>
        private void PaintToForm()
        {
            using (Graphics g = this.CreateGraphics())
                PaintToPictureBox(g);
        }

        /// <summary>
        /// While dragging, dx and dy are the movement since the previous event and are consumed by
        /// the paint before bx and by move on; without a button only the cursor changes, with the
        /// handle tested first because it lies inside the frame.
        /// </summary>
        private void FrmFE_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (FlRectMove || FlRectResizeRB)
				{
					dx = e.X - bx;
					dy = e.Y - by;
					PaintToForm();
					bx = e.X;
					by = e.Y;

				}
			}
			else
				if (e.Button == MouseButtons.None)
				{//Позиция мыши без нажатий
					if (RBRect.Contains(e.X, e.Y))
					{
						this.Cursor = Cursors.SizeNWSE;

					}
					else
						if (FrameRect.Contains(e.X, e.Y))
						{
							this.Cursor = Cursors.SizeAll;
                            
						}
						else
						this.Cursor = Cursors.Default;

				}
		}

		/// <summary>
		/// Handle before frame for the same reason; FlButton false keeps the flag set across the
		/// whole drag.
		/// </summary>
		private void FrmFE_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (RBRect.Contains(e.X, e.Y))
				{
					FlButton = false;
					bx = e.X;
					by = e.Y;
					FlRectResizeRB = true;
					this.Cursor = Cursors.Hand;
				}
				else
					if (FrameRect.Contains(e.X, e.Y))
					{
						FlButton = false;
						bx = e.X;
						by = e.Y;
						FlRectMove = true;
						this.Cursor = Cursors.Hand;
					}
			}
		}

		/// <summary>
		/// Ends any drag.
		/// </summary>
		private void FrmFE_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{

				FlRectResizeRB = false;
				FlRectMove = false;
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// The cursor is kept while a drag is in progress.
		/// </summary>
		private void FrmFE_MouseLeave(object sender, EventArgs e)
		{
			if (!FlRectMove && !FlRectResizeRB)
			{
				this.Cursor = Cursors.Default;
			}
		}
		#endregion
        #region Resize
        /// <summary>
        /// Recomputes the layout for a new pictWidth and maps CopyRect back to client coordinates,
        /// so the same bitmap region stays selected. Example: CopyRect X 308 with kW 0.6 and mx 0
        /// puts the frame at X 185 (184.8 rounded).
        /// </summary>
        private void pict_Resize()
        {
            
            if (bmp != null)
            {
                SetSizeImage();

               FrameRect.X = (int)Math.Round((double)(CopyRect.X*kW+mx),0,MidpointRounding.ToEven);
               FrameRect.Y = (int)Math.Round((double)(CopyRect.Y*kH+my),0,MidpointRounding.ToEven);
               FrameRect.Width =  (int)Math.Round((double)(CopyRect.Width*kW),0,MidpointRounding.ToEven);
               FrameRect.Height = (int)Math.Round((double)(FrameRect.Width * kHWfe),0,MidpointRounding.ToEven);
            }
        }

        /// <summary>
        /// Ties the height to the width: Height = Width - 28 + 58, e.g. 412 gives 442. Setting
        /// Height raises Resize again; that nested call sees ResizeMode already set and does
        /// nothing, and the outer call then relays out, clears the flag and repaints on a cleared
        /// surface.
        /// </summary>
        private void FrmFE_Resize(object sender, EventArgs e)
        {
            bool fl = false;
            if (ResizeMode) fl = true;
            ResizeMode = true;

            this.Height = this.Width - 10 * 2 - 8 + 20 * 2 + 18;

            if (!fl)
            {
                pictWidth = this.Width - 10 * 2 - 8;
                pictHeight = pictWidth;

                pict_Resize();

                
                ResizeMode = false;


                using (Graphics g = this.CreateGraphics())
                {
                    g.Clear(SystemColors.Control);
                    PaintToPictureBox(g);
                }
            }
           
        }
        #endregion
        #region Создать/Отменить

        /// <summary>
        /// FE.Foto already holds the crop from the last paint, so only Ok needs setting.
        /// </summary>
        private void создатьToolStripButton_Click(object sender, EventArgs e)
        {
            Ok = true;
            this.Hide();
        }

        private void открытьToolStripButton_Click(object sender, EventArgs e)
        {
            Ok = false;
            this.Hide();
        }
        #endregion
        #region Движение фрейма
        /// <summary>
        /// One step of the current step size in pixels; Invalidate lets FrmFE_Paint apply it.
        /// </summary>
        private void DownToolStripButton_Click(object sender, EventArgs e)
        {
            FlButton = true;
            dx = 0;
			dy = toolStripProgressBar1.Value;
			FlRectMove = true;
            FlRectResizeRB = false;
			Invalidate();
        }

        private void LeftToolStripButton_Click(object sender, EventArgs e)
        {
            FlButton = true;
            dx = -1 * toolStripProgressBar1.Value;
            dy = 0;
			FlRectMove = true;
            FlRectResizeRB = false;
			Invalidate();
        }

        private void RightToolStripButton_Click(object sender, EventArgs e)
        {
            FlButton = true;
            dx = toolStripProgressBar1.Value;
            dy = 0;
			FlRectMove = true;
            FlRectResizeRB = false;
			Invalidate();
        }

        private void UpToolStripButton_Click(object sender, EventArgs e)
        {
            FlButton = true;
            dx = 0;
            dy = -1 * toolStripProgressBar1.Value;
			FlRectMove = true;
            FlRectResizeRB = false;
			Invalidate();
        }

		/// <summary>
		/// Same as DownToolStripButton_Click; the menu holding these items starts hidden.
		/// </summary>
		private void downStripMenuItem_Click(object sender, EventArgs e)
		{
			FlButton = true;
			dx = 0;
			dy = toolStripProgressBar1.Value;
			FlRectMove = true;
			FlRectResizeRB = false;
			Invalidate();
		}

		private void LeftStripMenuItem_Click(object sender, EventArgs e)
		{
			FlButton = true;
			dx = -1 * toolStripProgressBar1.Value;
			dy = 0;
			FlRectMove = true;
			FlRectResizeRB = false;
			Invalidate();
		}

		private void rightStripMenuItem_Click(object sender, EventArgs e)
		{
			FlButton = true;
			dx = toolStripProgressBar1.Value;
			dy = 0;
			FlRectMove = true;
			FlRectResizeRB = false;
			Invalidate();
		}

		private void upStripMenuItem_Click(object sender, EventArgs e)
		{
			FlButton = true;
			dx = 0;
			dy = -1 * toolStripProgressBar1.Value;
			FlRectMove = true;
			FlRectResizeRB = false;
			Invalidate();
		}
		#endregion
		#region Увеличение - Уменьшение фрейма
		/// <summary>
		/// Two immediate paints: move the frame up-left by the step, then widen it by twice the
		/// step. Example with step 2: X and Y drop by 2 and the width grows by 4; the height grows
		/// by 4 * kHWfe, so only with ratio 1 does the frame stay centered vertically.
		/// </summary>
		private void ZoomPlusToolStripButton_Click(object sender, EventArgs e)
        {
			FlButton = true;
            dx = -1 * toolStripProgressBar1.Value;
            dy = -1 * toolStripProgressBar1.Value;
            FlRectMove = true;
            FlRectResizeRB = false;
			PaintToForm();

            dx = 2 * toolStripProgressBar1.Value;
            dy = 2 * toolStripProgressBar1.Value;
			FlRectMove = false;
            FlRectResizeRB = true;
			PaintToForm();
        }

        /// <summary>
        /// Mirror of ZoomPlus: move down-right by the step, then narrow by twice the step; paint
        /// keeps the size at least 1 pixel.
        /// </summary>
        private void ZoomMinusToolStripButton_Click(object sender, EventArgs e)
        {
			FlButton = true;
            dx = toolStripProgressBar1.Value;
            dy = toolStripProgressBar1.Value;
            FlRectMove = true;
            FlRectResizeRB = false;
			PaintToForm();

            dx = -2 * toolStripProgressBar1.Value;
            dy = -2 * toolStripProgressBar1.Value;
			FlRectMove = false;
            FlRectResizeRB = true;
			PaintToForm();
        }
		#endregion
		#region Настройка величины шага
		private void toolStripProgressBar1_MouseEnter(object sender, EventArgs e)
		{
			toolStripProgressBar1.ToolTipText = "Шаг в пикселях " + toolStripProgressBar1.Value.ToString();
		}

		/// <summary>
		/// The click position sets the step: the bar is 50 wide, so X from 0 to 49 gives e.X / 5 +
		/// 1 from 1 to 10, matching Maximum 10.
		/// </summary>
		private void toolStripProgressBar1_MouseDown(object sender, MouseEventArgs e)
		{
			toolStripProgressBar1.Value = e.X/5+1;
            toolStripProgressBar1.ToolTipText = "Шаг в пикселях " + toolStripProgressBar1.Value.ToString();
			toolStripProgressBar1.AutoToolTip = false;
			toolStripProgressBar1.AutoToolTip = true;
		}
		#endregion
		#region Клавиши на клаве

        /// <summary>
        /// Arrows act like the move buttons; numpad minus and plus shrink or grow the frame like
        /// the zoom buttons, and with Shift they change the step instead.
        /// </summary>
        private void FrmFE_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                FlButton = true;
                dx = 0;
                dy = toolStripProgressBar1.Value;
                FlRectMove = true;
                FlRectResizeRB = false;
                Invalidate();
                return;
            }

            if (e.KeyCode == Keys.Left)
            {
                FlButton = true;
                dx = -1 * toolStripProgressBar1.Value;
                dy = 0;
                FlRectMove = true;
                FlRectResizeRB = false;
                Invalidate();
                return;

            }

            if (e.KeyCode == Keys.Up)
            {
                FlButton = true;
                dx = 0;
                dy = -1 * toolStripProgressBar1.Value;
                FlRectMove = true;
                FlRectResizeRB = false;
                Invalidate();
                return;
            }

            if (e.KeyCode == Keys.Right)
            {
                FlButton = true;
                dx = toolStripProgressBar1.Value;
                dy = 0;
                FlRectMove = true;
                FlRectResizeRB = false;
                Invalidate();
                return;
            }
            if (e.KeyCode == Keys.Subtract)
            {
                if (e.Shift) 
                {
                    // Stops at Minimum + 1, which is 1 with the default Minimum of 0.
                    if (toolStripProgressBar1.Value > (toolStripProgressBar1.Minimum + 1)) toolStripProgressBar1.Value = toolStripProgressBar1.Value - 1;
                }
                else
                {
                    FlButton = true;
                    dx = toolStripProgressBar1.Value;
                    dy = toolStripProgressBar1.Value;
                    FlRectMove = true;
                    FlRectResizeRB = false;
                    this.PaintToForm();

                    dx = -2 * toolStripProgressBar1.Value;
                    dy = -2 * toolStripProgressBar1.Value;
                    FlRectMove = false;
                    FlRectResizeRB = true;
                    this.PaintToForm();

                }
                return;
            }
            if (e.KeyCode == Keys.Add) 
            {
                if (e.Shift)
                {
                    // Stops at Maximum, 10.
                    if (toolStripProgressBar1.Value < (toolStripProgressBar1.Maximum)) toolStripProgressBar1.Value = toolStripProgressBar1.Value + 1;
                }
                else
                {
                    FlButton = true;
                    dx = -1 * toolStripProgressBar1.Value;
                    dy = -1 * toolStripProgressBar1.Value;
                    FlRectMove = true;
                    FlRectResizeRB = false;
                    this.PaintToForm();

                    dx = 2 * toolStripProgressBar1.Value;
                    dy = 2 * toolStripProgressBar1.Value;
                    FlRectMove = false;
                    FlRectResizeRB = true;
                    this.PaintToForm();

                }
                return;
            }
            
        }
		#endregion
		#region Вращение рисунка с помощью ToolStrip
		/// <summary>
		/// A quarter turn swaps width and height, so the layout is recomputed; FlRectResizeRB makes
		/// the next paint run the resize branch with whatever dx holds and clamp the frame into the
		/// new picture area, and FlButton clears the flag after that paint.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
            SetSizeImage();
            FlButton = true;
            FlRectResizeRB = true;
			this.Invalidate();
		}
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
            SetSizeImage();
			FlButton = true;
            FlRectResizeRB = true;
            this.Invalidate();
        }
		/// <summary>
		/// Flips keep the bitmap's size, so no relayout is needed; Rotate180FlipX turns the bitmap
		/// upside down.
		/// </summary>
		private void HorizontToolStripMenuItem_Click(object sender, EventArgs e)
		{
			bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
			this.Invalidate();
		}

		private void VerticalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Mirrors the bitmap left to right.
			bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
			this.Invalidate();
        }
		#endregion
		#region Вывод "Помощь"
		/// <summary>
		/// Help text shows only while the button is held.
		/// </summary>
		private void HelpToolStripButton_MouseDown(object sender, MouseEventArgs e)
		{
			linkLabel1.Visible = true;
		}

		private void HelpToolStripButton_MouseUp(object sender, MouseEventArgs e)
		{
			linkLabel1.Visible = false;
		}

		private void FrmFE_Click(object sender, EventArgs e)
		{
			linkLabel1.Visible = false;
		}
		#endregion
        #region Выбор камеры, сканера или файла
        /// <summary>
        /// For a camera, opens the selected device, but only when okButton is enabled, meaning real
        /// devices were listed; for a scan, decodes the selected transferred image into bmp.
        /// </summary>
        private void devicesCombo_SelectedIndexChanged(object sender, EventArgs e)
        {            
            if (Vsours == "WEBCAM")
            {
            
                if (okButton.Enabled)
                {
                    device=this.videoDevices[devicesCombo.SelectedIndex].MonikerString;
                    videoSource = new AForge.Video.DirectShow.VideoCaptureDevice(device);
                    System.Console.WriteLine(videoSource.DesiredFrameSize.ToString());

                    OpenVideoSource(videoSource);
                    this.Text = "Изображение из WEB-камеры " + devicesCombo.SelectedItem.ToString();
                }
            }
        
            if (Vsours == "TWAIN")
            {
                 if (devicesCombo.Items.Count > 0)
                 {
                     // The handle is locked to reach the packed image in memory: header, then
                     // palette, then pixel rows.
                     IntPtr ret = (IntPtr)pics[devicesCombo.SelectedIndex];
                     bmprect = new Rectangle(0, 0, 0, 0);
                     dibhand = ret;
                     bmpptr = GlobalLock(dibhand);                     
                     pixptr = GetPixelInfo(bmpptr);

                     // Rows are stored bottom-up, so each Bitmap is built with a negative stride
                     // starting at the last row. Example: 24 bits, 100 wide, 100 high gives stride
                     // 300 and Scan0 at pixptr + 300 * 99.
                     if (bmi.biBitCount == 24) 
                         bmp = new Bitmap(bmi.biWidth, bmi.biHeight, -(bmi.biSizeImage / bmi.biHeight), PixelFormat.Format24bppRgb, BottomUpScan0(bmi.biSizeImage / bmi.biHeight));
                     else if (bmi.biBitCount == 8)
                     {
                         // With a full 256-entry palette the colors are copied from the header and
                         // the image is redrawn into 24 bits; otherwise the 8-bit bitmap keeps the
                         // palette GDI+ gives a new indexed bitmap.
                         if (bmi.biClrUsed != 256)
                             bmp = new Bitmap(bmi.biWidth, bmi.biHeight, -(bmi.biSizeImage / bmi.biHeight), PixelFormat.Format8bppIndexed, BottomUpScan0(bmi.biSizeImage / bmi.biHeight));
                         else
                         {
                             Bitmap bmttemp = new Bitmap(bmi.biWidth, bmi.biHeight, -(bmi.biSizeImage / bmi.biHeight), PixelFormat.Format8bppIndexed, BottomUpScan0(bmi.biSizeImage / bmi.biHeight));
                             ColorPalette pal = bmttemp.Palette;
                             for (int i = 0; i < 256; i++)
                             {
                                 // Entry i sits at offset biSize + 4 * i, with blue in the low
                                 // byte and red in bits 16 to 23.
                                 int c = Marshal.ReadInt32(bmpptr, bmi.biSize + i * 4);
                                 pal.Entries[i] = Color.FromArgb((c >> 16) & 0xFF, (c >> 8) & 0xFF, c & 0xFF);
                             }
                             bmttemp.Palette = pal;
                             bmp = new Bitmap(bmi.biWidth, bmi.biHeight, PixelFormat.Format24bppRgb);

                             Graphics g1 = System.Drawing.Graphics.FromImage(bmp);
                             g1.DrawImage(bmttemp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmttemp.Width, bmttemp.Height, GraphicsUnit.Pixel, new ImageAttributes());
                         }

                     }
                     else if (bmi.biBitCount == 1) bmp = new Bitmap(bmi.biWidth, bmi.biHeight, -(bmi.biSizeImage / bmi.biHeight), PixelFormat.Format1bppIndexed, BottomUpScan0(bmi.biSizeImage / bmi.biHeight));	
                     // Shown in the capture view so the user can check it before pressing
                     // okButton.
                     pictureBox1.Image = bmp;


                }
                 
                
            }
             
        }
        #region Для получения атрибутов сканера
        /// <summary>
        /// Reads the header into bmi and returns where the pixels start. A zero biSizeImage is
        /// filled in with rows padded to 4 bytes: 101 wide at 24 bits gives (2424 + 31) &amp; ~31 =
        /// 2432 bits, 304 bytes a row. Pixels follow the header and 4 bytes per palette entry; with
        /// 8 bits, biClrUsed 0 and biSize 40 they start 40 + 1024 bytes in.
        /// </summary>
        protected IntPtr GetPixelInfo(IntPtr bmpptr)
        {
            
            bmi = new BITMAPINFOHEADER();

            Marshal.PtrToStructure(bmpptr, bmi);
            bmprect.X = bmprect.Y = 0;
            bmprect.Width = bmi.biWidth;
            bmprect.Height = bmi.biHeight;
            
            if (bmi.biSizeImage == 0)  bmi.biSizeImage = (((((bmi.biWidth * bmi.biBitCount) + 31) & ~31) >> 3) * bmi.biHeight);
            int p = bmi.biClrUsed;
            if (p == 0 && bmi.biBitCount <= 8)  p = 1 << bmi.biBitCount;
            p = (p * 4) + bmi.biSize + (int)(IntPtr)bmpptr;
            return (IntPtr)p;
        }

        /// <summary>
        /// Address of the last stored row, which is the top row of the image.
        /// </summary>
        private IntPtr BottomUpScan0(int stride)
        {
            return (IntPtr)((long)pixptr + (long)stride * (bmi.biHeight - 1));
        }
        #endregion
        #region Для работы WEB-камеры        
        /// <summary>
        /// The running stream is stopped and waited for before the new source is attached, so only
        /// one device feeds the player.
        /// </summary>
        private void OpenVideoSource(AForge.Video.IVideoSource source)
        {
            this.Cursor = Cursors.WaitCursor;

            // Останов видопотока
            videoSourcePlayer1.SignalToStop();
            videoSourcePlayer1.WaitForStop();

            // Новый видеопоток
            videoSourcePlayer1.VideoSource = source;
            videoSourcePlayer1.Start();

            this.Cursor = Cursors.Default;
        }
                                                      
        /// <summary>
        /// Stops the stream before the form closes.
        /// </summary>
        private void FrmFE_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Проверяем видопоток
            if (videoSourcePlayer1.VideoSource != null)
            {
                 // Останов видеопотока
                videoSourcePlayer1.SignalToStop();
                videoSourcePlayer1.WaitForStop();
            }
        }

        /// <summary>
        /// The frame is copied into bmp before the time is drawn onto image, so bmp holds the frame
        /// without the time while the player shows it with the time.
        /// </summary>
        private void videoSourcePlayer1_NewFrame(object sender, ref Bitmap image)
        {
            if (bmp != null)
            {
                bmp.Dispose();
                bmp = null;
            }
            //Вывести время
            bmp = new Bitmap(image); 
          
            DateTime now = DateTime.Now;            
            Graphics g = Graphics.FromImage(image);
            SolidBrush brush = new SolidBrush(Color.Red);
            g.DrawString(now.ToString(), this.Font, brush, new PointF(5, 5));
            
            brush.Dispose();            
            g.Dispose();
        }
        #endregion

        #region Ok/Cancel для сканера
        /// <summary>
        /// Stops the video so bmp keeps the last frame, then switches to the cropping view with the
        /// same setup the first constructor does; the form stays open for cropping.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (videoSourcePlayer1.VideoSource != null)
            {
                videoSourcePlayer1.SignalToStop();
                videoSourcePlayer1.WaitForStop();
            }
            if (bmp != null)
            {
                panel1.Visible = false;
                toolStrip1.Visible = true;
                panel1.Enabled = false;

                kHWfe = (float)FE.Height / FE.Width;

                pictWidth = this.Width -10*2-8;
                pictHeight = pictWidth;

                FrameRect.Width = (int)(pictWidth / 5.0);
                FrameRect.Height = (int)(FrameRect.Width * kHWfe);
                RBRect.Height = 10; RBRect.Width = 10;

                toolStripProgressBar1.Value = 2;

                pb = new PictureBox();
                pb.Width = FE.Width; pb.Height = FE.Height;
                pb.SizeMode = PictureBoxSizeMode.StretchImage;

                this.DoubleBuffered = true;
                SetSizeImage();
            }

        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Ok = false;
            this.Hide();
        }
        #endregion 

        #endregion
	}

}
