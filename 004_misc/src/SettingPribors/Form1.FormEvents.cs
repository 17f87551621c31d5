/*
 * Event handlers for the main form. They handle adding element icons to graphEditor2 through
 * selection dialogs, blink a warning in the partition grid on a timer, lay out the controls, and
 * start the findPort thread once the form is shown. They also attach and check the three database
 * files, run the external firmware-writing dialog, check the server for a newer program version,
 * and map menu items to tabs. The handlers share form fields: actionRead, isCloseWriteDevice, the
 * thread tr, the port name, the OleDb connections and the pribor object all link one handler's
 * result to another.
 */
using System;
using System.Threading;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Ixtario;
using System.Data;
using System.Data.OleDb;
using System.IO.Ports;
using System.ServiceProcess;
using System.IO;
using ServerPort;
using VIBlend.WinForms.DataGridView;
using VIBlend.WinForms.Controls;
using VIBlend.Utilities;
using System.Net;
using System.Net.Cache;
namespace SettingPribors
{
    public partial class Form1 : Form
    {        
        /// <summary>
        /// Called by the graph editor before an icon is placed. It fills the ref outputs, and
        /// Cansel=true rejects the icon. Selection dialogs run only while actionRead is empty;
        /// otherwise the outputs are left exactly as the caller passed them.
        /// </summary>
        private void graphEditor2_AddingActIcon(object source, int IdClass, ref int idEl, ref int idexmpl, ref int idClassexmpl, ref string tooltipText, ref string descrtextRTF, ref Ixtario.enumStatusOfElement status, ref bool Cansel)
        {
            if (actionRead == "")
            {
                
                // Created for every class, but shown only by the zone and partition cases; the
                // other cases use their own path.
                FormSelect form = new FormSelect();
                switch (IdClass)
                {
                        //Зона АЛС
                    case 29:
                        form._countZone = countZone;
                        form._tableRelation = graphEditor2.Schema.TableRelayElements;
                        form._arrLine = pribor._arrLineIN;
                        if (form.ShowDialog() != DialogResult.Cancel)
                        {
                            // The new element id is the current row count of the relay table. With
                            // 5 rows the new element gets idEl=5, one past the last zero-based
                            // index.
                            idEl = graphEditor2.Schema.TableRelayElements.Rows.Count;
                            idexmpl = form._res;
                            idClassexmpl = Func.getTypeTableOfEll(IdClass);
                            // form._res is zero-based while the label is one-based, so a selection
                            // of 0 gives the text "Зона 1".
                            tooltipText = "Зона " + (form._res + 1);
                            descrtextRTF = "Зона " + (form._res + 1);
                            status = Ixtario.enumStatusOfElement.statusNewElement;
                            Cansel = false;
                        }
                        else
                        {
                            Cansel = true;
                        }
                        break;
                        
                        //Раздел
                    case 33:
                        form._countZone = countZone;
                        form._tableRelation = graphEditor2.Schema.TableRelayElements;
                        form._arrPartition = pribor._arrPartition;
                        if (form.ShowDialog() != DialogResult.Cancel)
                        {
                            idEl = graphEditor2.Schema.TableRelayElements.Rows.Count;
                            idexmpl = form._res;
                            idClassexmpl = Func.getTypeTableOfEll(IdClass);
                            tooltipText = "Раздел " + (form._res + 1);
                            descrtextRTF = "Раздел " + (form._res + 1);
                            status = Ixtario.enumStatusOfElement.statusNewElement;
                            Cansel = false;
                        }
                        else
                        {
                            Cansel = true;
                        }
                        break;
                        
                        //Прибор Гранит
                    case 34:
                        // This case shows no dialog and leaves idexmpl as passed in. The label
                        // number is countZone, not a chosen index.
                        idEl = graphEditor2.Schema.TableRelayElements.Rows.Count;
                        
                        idClassexmpl = Func.getTypeTableOfEll(IdClass);
                        tooltipText = "Прибор Гранит " + countZone;
                        descrtextRTF = "Прибор Гранит " + countZone;
                        status = Ixtario.enumStatusOfElement.statusNewElement;
                        Cansel = false;
                        break;
                        
                        //Все остальные устройства
                    default:
                        FormSelectZone form2 = new FormSelectZone();
                        form2._idClass = IdClass;
                        // Find returns the first device type whose _typeDevice equals the icon
                        // class. Its _subType decides whether the zone dialog offers line
                        // selection (1) or turns it off (0).
                        var typeDev = pribor._arrTypeDevice.Find(td => td._typeDevice == IdClass);
                        if (typeDev._subType == 2) //Если прибор радиовещательный, то отключаем АЛС
                            form2._typeLineDev = 0;
                        else   //Если прибор не радиовещательный, то включаем АЛС
                            form2._typeLineDev = 1;
                        form2._arrLine = pribor._arrLineIN;
                        form2._tableRelation = graphEditor2.Schema.TableRelayElements;
                        form2._arrRR = pribor._arrRR;



                        if (form2.ShowDialog() != DialogResult.Cancel)
                        {
                            // _newDev means the user asked to create a device rather than pick one
                            // of the existing entries in pribor._arrRR.
                            if (form2._newDev)
                            {
                                // The flag is raised before the write dialog opens. The icon is
                                // added only if the flag is still true when the dialog returns
                                // Cancel, and it is cleared after use.
                                isCloseWriteDevice = true;
                                //Записать новое устройство
                                wd._pribor = pribor;
                                wd._nummZone = form2._indexZone;
                                wd._deviceType = IdClass;
                                // A non-Cancel result from wd rejects the icon (Cansel=true). The
                                // element is added only on the Cancel path. In that case its
                                // instance id comes from the form field addressDev, not from the
                                // dialog.
                                if (wd.ShowDialog() != DialogResult.Cancel)// при добавлении прибора
                                {
                                    Cansel = true;
                                }
                                else
                                {
                                    if (isCloseWriteDevice == true)
                                    {
                                                
                                                idEl = graphEditor2.Schema.TableRelayElements.Rows.Count;
                                                idexmpl = addressDev;
                                                idClassexmpl = Func.getTypeTableOfEll(IdClass);
                                                
                                                status = Ixtario.enumStatusOfElement.statusNewElement;
                                                Cansel = false;
                                                isCloseWriteDevice = false;
                                    }
                                }
                            }
                            else
                            {
                                // _nummDev is one-based, and -1 means nothing was chosen. In that
                                // case every output, Cansel included, stays as passed in.
                                if (form2._nummDev != -1)
                                {
                                    // With _nummDev=3 the device read is _arrRR[2]. Its own device
                                    // type, not the clicked icon class, sets idClassexmpl.
                                    var idClass = pribor._arrRR[form2._nummDev - 1]._typeDevice;
                                    // Links the device record to the graph element about to be
                                    // created, one past graphEditor2.countGraphEl.
                                    pribor._arrRR[form2._nummDev - 1]._indexGraph = graphEditor2.countGraphEl + 1;
                                    idEl = graphEditor2.Schema.TableRelayElements.Rows.Count;
                                    IdClass = idClass;
                                    idexmpl = pribor._arrRR[form2._nummDev - 1]._addressDevice;
                                    idClassexmpl = Func.getTypeTableOfEll(idClass);
                                    status = Ixtario.enumStatusOfElement.statusNewElement;
                                    Cansel = false;
                                }
                            }
                        }
                        else
                        {
                            Cansel = true;
                        }
                        break;
                }
                
            
                // Both branches leave actionRead empty, so a non-empty value blocks the dialogs
                // for exactly one call.
                actionRead = "";
                return;
            }
            else
            {
                actionRead = "";
            }
        }

        private void graphEditor2_MouseClick(object sender, MouseEventArgs e)
        {
        }

        
        private void timerInterface_Tick(object sender, EventArgs e)
        {
            // Blinks the partition cell at partitionKey and the warning label on every tick while
            // warningKey is "twoPartition".
            if (warningKey == "twoPartition")
            {
                string text = "Нельзя назначить одну и ту же зону двум разным разделам! ";
                Color color;
                // The color is picked before the counter is incremented. Tick 0 is red and tick 1
                // is black, alternating after that.
                if (counterWarningKey % 2 == 0)
                {
                    color = Color.Red;
                }
                else
                {
                    color = Color.Black;
                }
                counterWarningKey++;
                // The twelfth tick ends the blink. The cell is painted white, the counter goes
                // back to 0, the grid's CellMouseDown handler is subscribed, and the timer stops.
                if (counterWarningKey == 12)
                {
                    color = Color.White;
                    warningKey = "";
                    counterWarningKey = 0;
                    vLabelInfoKey.Text = text;
                    DGVPartition.CellMouseDown += new vDataGridView.CellMouseEventHandler(this.DGVPartition_CellMouseDown);
                    timerInterface.Stop();
                }
                fillCellPartitionWarning(partitionKey.X, partitionKey.Y, color);
                // An odd counter shows the text and an even one clears it. After the final tick
                // the counter is 0, so this line leaves the label empty even though the line above
                // set the text.
                vLabelInfoKey.Text = (counterWarningKey % 2 == 0) ? "" : text;
            }
        }

        private void timerFindKomm_Tick(object sender, EventArgs e)
        {
            
        }
        
        
        private void Form1_Load(object sender, EventArgs e)
        {
            // Gives licenseKey to Licensing before the user interacts with the form.
            Licensing.LicenseContent = licenseKey;
        }
        
        /// <summary>
        /// Изменение размеров контролов во время изменения размера формы
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            ResizeControls();


        }
        /// <summary>
        /// Расположение контролов на форме
        /// </summary>
        private void ResizeControls()
        {
            // Any exception thrown while positioning controls is caught and ignored, so a resize
            // never stops on a layout error.
            try
            {
                // The split container fills the tab control below its title strip, less the height
                // of the info label.
                splitContainer1.Height = vTabControl2.Height - vTabControl2.TitleHeight - vLabelInfoKey.Height;
                
                // Right-aligns the progress bar inside toolStrip2 and keeps its vertical position.
                infoProgressBar.Location = new Point(toolStrip2.Width - infoProgressBar.Width, infoProgressBar.Location.Y);
                // The two panels split vTabPage11 into equal halves. With a width of 800, each
                // panel is 400 wide and the reserve panel starts at x=400.
                int x = vTabPage11.Width / 2;
                int y = vTabPage11.Height;
                panelGennKomm.Location = new Point(0, 0);
                panelReservKomm.Location = new Point(x, 0);
                panelGennKomm.Width = x;
                panelReservKomm.Width = x;
                panelGennKomm.Height = y;
                panelReservKomm.Height = y;
                // The graph editor takes the form width minus panel2 and a fixed 35 pixel margin.
                this.graphEditor2.Width = this.Width - 35 - panel2.Width;
            }
            catch
            { }
        }
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void Form1_Shown(object sender, EventArgs e)
        {
            graphEditor2.EditMode = true;
            // Calls Close on fl, then lets pending window messages run before the port search
            // thread starts.
            fl.Close();
            Application.DoEvents();
            // findPort runs on its own named thread. Other handlers later abort and restart it
            // through the tr field.
            tr = new Thread(findPort);
            tr.Name = "findPort";
            tr.Start();
            Console.Write("Поток запущен");
        }
        private void Form1_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // A true result from exitForm cancels the close and keeps the form open.
            e.Cancel = exitForm();
        }

        private void DGVGenParamm_Resize(object sender, EventArgs e)
        {
        }

        private void DGVSHParamm_Resize(object sender, EventArgs e)
        {
        }

        private void DGVPartition_Resize(object sender, EventArgs e)
        {
        }

        private void DGVKey_Resize(object sender, EventArgs e)
        {
        }

        private void DGVDeviceZone_Resize(object sender, EventArgs e)
        {
        }

        private void DGVKomm_Resize(object sender, EventArgs e)
        {
        }

        private void DGVBalans_Resize(object sender, EventArgs e)
        {
        }

        private void DGVTemperature_Resize(object sender, EventArgs e)
        {
        }

        private void DGVUsers_Resize(object sender, EventArgs e)
        {
        }

        private void DGVStateGenParamm_Resize(object sender, EventArgs e)
        {
        }

        private void dgvStateKommGSM_Resize(object sender, EventArgs e)
        {
        }

        private void DGVStateLine_Resize(object sender, EventArgs e)
        {
        }
        
        private void DGVStateDeviceRR_Resize(object sender, EventArgs e)
        {
        }
        //Подключение базы данных формата МБПС
        private void tsmSelectDB_Click(object sender, EventArgs e)
        {
            // Editing controls are hidden before the folder dialog opens.
            HideEditingControls();
            //Путь до БД
            FormSelectDB form = new FormSelectDB();
            //Проверка получения пути
            if (form.ShowDialog() == DialogResult.OK)
            {
                dirDB = form._dir;
                try
                {
                    bool ok = false;
                    bool ok2 = false;
                    bool ok3 = false;
                    
                    // All three database files must sit in the chosen folder. Opening any missing
                    // or unreadable file throws and leads to the catch block below.
                    connIntegr = new OleDbConnection(Func.GetConnectionString(dirDB + "\\Integrity.sar"));
                    connGraph = new OleDbConnection(Func.GetConnectionString(dirDB + "\\Graphical.sar"));
                    connArchiv = new OleDbConnection(Func.GetConnectionString(dirDB + "\\Archive.sar"));
                    //Открытие соединение 
                    connIntegr.Open();
                    connGraph.Open();
                    connArchiv.Open();
                    //Проверка версии базы данных.
                    DataView dt = Func.getSelectDb(connIntegr,"select dbVer, Main from PCNdb");
                    // Only the first row of PCNdb is checked: dbVer must be at least 630 and Main
                    // must be 0. A value of 629 fails, which matches the version in the error
                    // message. An empty table throws on dt[0] and also reaches the catch block.
                    if ((Convert.ToInt32(dt[0]["dbVer"]) >= 630) && Convert.ToInt32(dt[0]["Main"]) == 0) 
                    {                        
                        ok = true;                        
                    }
                    
                    DataView dt2 = Func.getSelectDb(connGraph,"select dbVer, Main from PCNdb");
                    if ((Convert.ToInt32(dt2[0]["dbVer"]) >= 630) && Convert.ToInt32(dt2[0]["Main"]) == 0) 
                    {                       
                        ok2 = true;                        
                    }
                    DataView dt3 = Func.getSelectDb(connArchiv,"select dbVer, Main from PCNdb");
                    if ((Convert.ToInt32(dt3[0]["dbVer"]) >= 630) && Convert.ToInt32(dt3[0]["Main"]) == 0) 
                    {                        
                        ok3 = true;                        
                    }
                    // All three files must pass before anything is saved or enabled.
                    if ((ok == true) && (ok2 != false) && (ok3 != false))  //проверка версии базы на соответствие версии лаборатории
                    {
                        // The three connection strings go to the connectionStrings section of
                        // conf.ini in the program folder.
                        Ini.WriteValue("connectionStrings", "connIntegr", connIntegr.ConnectionString, Application.StartupPath + "\\conf.ini");
                        Ini.WriteValue("connectionStrings", "connGraph", connGraph.ConnectionString, Application.StartupPath + "\\conf.ini");
                        Ini.WriteValue("connectionStrings", "connArchiv", connArchiv.ConnectionString, Application.StartupPath + "\\conf.ini");
                        isDBRaldador = true;
                        pribor._isDBRaldador = isDBRaldador;
                        toolStrip2.Enabled = true;
                        // The device type list is built from the integrity database, after which
                        // the connection state is shown and the form title gets the database
                        // folder.
                        pribor.createArrTypeDevice(connIntegr);

                        isConnE(isConnect);
                        this.Text = nameProgramms + "    " + Func.getDirDB(connIntegr.DataSource);
                    }
                    else
                    {
                        // On a failed version check, the tab control, the toolbar and the write,
                        // archive and print menu items are turned off. The connections stay
                        // assigned to their fields.
                        MessageBox.Show("Необходимо подключиться к базе АРМ Инженера не ниже версии 6.3.0", nameProgramms);
                        if (vTabControl2.Enabled) 
                        {
                            vTabControl2.Enabled = false;
                        } 
                        if(toolStrip2.Enabled)
                        {
                            toolStrip2.Enabled = false;
                            записатьВПриборToolStripMenuItem.Enabled = false;
                            записатьВПриборToolStripMenuItem1.Enabled = false;                            
                            загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
                            сохранитьВАрхивToolStripMenuItem.Enabled = false;
                            печатьКарточкиToolStripMenuItem.Enabled = false;
                        }
                    }
                }
                catch
                {
                    // Any exception during connect or check shows a generic message and turns off
                    // the same controls as a failed version check.
                    MessageBox.Show("Не удалось подключиться к базе данных. Проверьте наличие баз по указанному пути.", nameProgramms, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (vTabControl2.Enabled)
                    {
                        vTabControl2.Enabled = false;
                    }
                    if (toolStrip2.Enabled)
                    {
                        toolStrip2.Enabled = false;
                        записатьВПриборToolStripMenuItem.Enabled = false;
                        записатьВПриборToolStripMenuItem1.Enabled = false;
                        загрузитьИзАрхиваToolStripMenuItem.Enabled = false;
                        сохранитьВАрхивToolStripMenuItem.Enabled = false;
                        печатьКарточкиToolStripMenuItem.Enabled = false;
                    }

                }  // Проблемы с подключением файлов базы.                
                }
                    
        }
        //Вызов формы записи программного обеспечения
        private void WriteSoftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Requires fupdate.exe next to the program and a port already found by the search
            // thread. Otherwise it only shows a message.
            if (File.Exists(Application.StartupPath+"\\fupdate.exe")==true)
            {
                if(port!="")
                {
                    string portTemp;
                    timer1.Enabled = false;
                    // The port name is copied before the connection is torn down and then given to
                    // the WriteSoft dialog.
                    portTemp = port;                    
                    isConnect = false;
                    // Abort is repeated until the findPort thread has stopped. The serial port is
                    // then closed, so the dialog opens with the port released.
                    while (tr.IsAlive)
                        tr.Abort();
                    if (sPort != null)
                    {
                        closePort();
                        sPort = null;
                    }
                    if(ws!=null)
                    {
                        ws.Dispose();
                        ws = null;
                    }
                    // ws is replaced with a new WriteSoft dialog on every call, and the previous
                    // instance is disposed first.
                    ws = new WriteSoft();
                    ws._port = portTemp;
                    ws.ShowDialog();
                    // Once the modal dialog closes, the port search thread and timer1 are started
                    // again.
                    if(tr.IsAlive==false)
                    {
                        tr = new Thread(findPort);
                        tr.Name = "findPort";
                        tr.Start();
                    }
                    timer1.Enabled = true;
                }
                else
                {
                    MessageBox.Show("Порт, на котором находится прибор, еще не определен. Убедитесь, что прибор подключен к компьютеру и дождитесь когда программа определит его наличие!", nameProgramms);
                }
            }
            else
            {
                MessageBox.Show("Файл fupdate.exe не найден в папке " + Application.StartupPath, nameProgramms);
            }
        }
        //Обновление программы
        private void UpdateSoftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Requests a small text file with caching disabled, no keep-alive and a 5 second
            // timeout.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("http://vendor-site.example/soft/soft_granit_version.txt");
            webRequest.KeepAlive = false;
            webRequest.CookieContainer = new CookieContainer();
            RequestCachePolicy noCachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            webRequest.CachePolicy = noCachePolicy;
            webRequest.Timeout = 5 * 1000;
            HttpWebResponse webResponse = null;
            try
            {
                webResponse = (HttpWebResponse)webRequest.GetResponse();
                using(Stream readStream = webResponse.GetResponseStream())
                {


                    // The buffer size comes from the Content-Length header. The text is split at
                    // CRLF into three parts: a version number, a file name, and strFileLzma, which
                    // is the remainder. For example, "105\r\na.exe\r\nb.bin" gives strVer "105",
                    // strFile "a.exe" and strFileLzma "b.bin".
                    int length = Int32.Parse(webResponse.ContentLength.ToString());
                    byte[] buffer = new byte[length];
                    readStream.Read(buffer, 0, length);
                    System.Text.Encoding enc = System.Text.Encoding.ASCII;
                    string str = enc.GetString(buffer);
                    int index = str.IndexOf("\r\n");
                    string strVer = str.Substring(0, index);
                    str = str.Substring(index + 2, str.Length - index - 2);
                    index = str.IndexOf("\r\n");
                    string strFile = str.Substring(0, index);
                    string strFileLzma = str.Substring(index + 2, str.Length - index - 2);

                    MsBox msb = new MsBox();
                    // If the server number is greater than versProgr, two download links built
                    // from the same server folder are shown. An equal or smaller number shows the
                    // up-to-date message.
                    if (versProgr < Int32.Parse(strVer))
                    {
                        msb._text = "Доступна новая версия программы. \r\nНовую версию программы можно скачать по ссылке.";

                        msb._reff1 = "http://vendor-site.example/soft/" + strFile;
                        msb._reff2 = "http://vendor-site.example/soft/" + strFileLzma;
                        msb._isReff = true;
                        msb.Show();
                    }
                    else
                        if (versProgr >= Int32.Parse(strVer))
                        {
                            msb._text = "На вашем компьютере установлена последняя версия программы.";
                            msb._reff1 = "";
                            msb._isReff = false;
                            msb.Show();
                        }
                }
                
                
            }
            catch
            { }
            // Runs after the try block whatever its result. Network or parse exceptions are
            // swallowed with no message, and the response and request are then released.
            if (webResponse != null)
            {
                webResponse.Close();
                webResponse = null;
            }
            if (webRequest != null)
            {
                webRequest.Abort();
                webRequest = null;
            }
        }
        //Вывод окна "О программе"
        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About frm = new About();
            frm.Show();
        }
        //Закрытие программы
        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        //Выбор основных настроек
        private void основныеНастройкиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each menu item selects one tab. The btUpdate button is shown and brought forward
            // only for tab 6, the state tab.
            vTabControl2.SelectedIndex = 0;
            btUpdate.Visible = false;
            btUpdate.SendToBack();
        }
        //Выбор шлейфов
        private void шлейфыToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vTabControl2.SelectedIndex = 1;
            btUpdate.Visible = false;
            btUpdate.SendToBack();
        }
        //Выбор ключей
        private void ключиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vTabControl2.SelectedIndex = 2;
            btUpdate.Visible = false;
            btUpdate.SendToBack();
        }
        //Выбор радиоустройств
        private void радиоустройстваToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vTabControl2.SelectedIndex = 3;
            btUpdate.Visible = false;
            btUpdate.SendToBack();
        }
        //Выбор коммуникаторов
        private void коммуникаторToolStripMenuItem_Click(object sender, EventArgs e)
        {
            vTabControl2.SelectedIndex = 4;
            btUpdate.Visible = false;
            btUpdate.SendToBack();
        }
        //Выбор состояния прибора
        private void состоянияToolStripMenuItem_Click(object sender, EventArgs e)
        {           
            // Tab 6 is the only one that shows and enables btUpdate, the same rule the tab change
            // handler below applies.
            vTabControl2.SelectedIndex = 6;
            btUpdate.Visible = true;
            btUpdate.Enabled = true;
            btUpdate.BringToFront();
        }
        
        
        
        private void vTabControl2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                graphEditor2.EditMode = true;
                EnabledP();
                // The btUpdate rule is applied here as well, so switching tabs directly matches
                // the menu items.
                if (vTabControl2.SelectedIndex == 6)
                {
                    btUpdate.Visible = true;
                    btUpdate.Enabled = true;
                    btUpdate.BringToFront();
                }
                else
                {
                    btUpdate.Visible = false;
                    btUpdate.Enabled = false;
                }
                if (vTabControl2.SelectedIndex == 3)
                {
                    // On tab 3 the group boxes stretch to the page edges with a 10 pixel margin.
                    // For a page 500 high and vGroupBox2 at Y=40, the box becomes 450 high.
                    vGroupBox2.Height = vTabPage1.Height - vGroupBox2.Location.Y - 10;
                    vGroupBox3.Width = vTabPage1.Width - vGroupBox3.Location.X - 10;
                    vGroupBox3.Height = vTabPage1.Height - vGroupBox3.Location.Y - 10;
                }
            }
            catch
            { ;}
        }
    }
}
