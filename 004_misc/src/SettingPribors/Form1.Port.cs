/*
 * Keeps a serial link to a device and turns its replies into form state. A worker loop scans the
 * serial ports and probes each one with a 7-byte status query. It accepts the first port that
 * returns a valid 22-byte reply, then stays on that port, sending queued request objects one at a
 * time. BildPocket rebuilds length-prefixed packets from the bytes read, and AnalizPocket matches
 * each packet to the head of the queue. AnalizPocket copies page data into dataSettings and
 * dequeues the head or arranges a resend through isNextCommand. Status replies go through
 * DrawMetaData and the isKomm handlers into status labels, modem objects and grid visibility, and
 * every UI change is posted with statusStrip1.BeginInvoke.
 */
using ServerPort;
using SettingPribors.Objects;
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VIBlend.WinForms.Controls;
using VIBlend.WinForms.DataGridView;

namespace SettingPribors
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Clears the _arrRR list, then blanks the addresses or numbers of one modem object and
    /// rebuilds its grid. Which modem is blanked depends on qqqqqq: 1 selects the first, 2 selects
    /// the second, so one call never resets both. DrawMetaData calls this on the UI thread when the
    /// serial number read from the device differs from the one already loaded.
    /// </summary>
    private void UpdateGridKommAndDeviceChangePribor()
    {
      this.pribor._arrRR.Clear();
      // The casts below depend on _arrModem[0] having the type named by isGSMKomm1; isKomm1E
      // replaces the object whenever the detected type changes.
      if (this.isGSMKomm1 != "" && this.qqqqqq == 1)
      {
        string typeKomm1 = this.isGSMKomm1;
        switch (typeKomm1)
        {
          // Each new byte[4] is all zeros, so the four addresses read as empty.
          case "IP":
            ((ModemIP) this.pribor._arrModem[0])._gateway = new byte[4];
            ((ModemIP) this.pribor._arrModem[0])._maskNet = new byte[4];
            ((ModemIP) this.pribor._arrModem[0])._IPAddressLAN = new byte[4];
            ((ModemIP) this.pribor._arrModem[0])._IPAddressWAN = new byte[4];
            break;
          case "GT":
            ((ModemGSM) this.pribor._arrModem[0])._nummOwnGTS = "";
            ((ModemGSM) this.pribor._arrModem[0])._nummOwnSim1 = "";
            ((ModemGSM) this.pribor._arrModem[0])._nummOwnSim2 = "";
            break;
        }
        this.createGridKomm1();
      }
      // Returns unless the second modem type is known and qqqqqq is 2, so a call with qqqqqq 1
      // ends here after the first block.
      if (!(this.isGSMKomm2 != "") || this.qqqqqq != 2)
        return;
      string typeKomm2 = this.isGSMKomm2;
      switch (typeKomm2)
      {
        case "IP":
          ((ModemIP) this.pribor._arrModem[1])._gateway = new byte[4];
          ((ModemIP) this.pribor._arrModem[1])._maskNet = new byte[4];
          ((ModemIP) this.pribor._arrModem[1])._IPAddressLAN = new byte[4];
          ((ModemIP) this.pribor._arrModem[1])._IPAddressWAN = new byte[4];
          break;
        case "GT":
          ((ModemGSM) this.pribor._arrModem[1])._nummOwnGTS = "";
          ((ModemGSM) this.pribor._arrModem[1])._nummOwnSim1 = "";
          ((ModemGSM) this.pribor._arrModem[1])._nummOwnSim2 = "";
          break;
      }
      this.createGridKomm2();
    }

    private void ChangeStateTest(Control ctrl, string text, byte[] b)
    {
    }

    /// <summary>
    /// Puts the connection back to "no device": empties the queue, clears action and the port name,
    /// closes the port and resets every status label. findPortLoop calls it for each port that
    /// fails to open or to answer properly.
    /// </summary>
    private void PriborFalse()
    {
      this.queue.Clear();
      this.action = "";
      this.isConnect = false;
      this.port = "";
      this.closePort();
      // BeginInvoke only queues the label change on the UI thread, so the worker thread never
      // waits on the form; the updates run in the order posted.
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoCom, (object) "Прибор отсутствует", (object) Color.Red);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoHW, (object) "Версия прибора - ---", (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoFW, (object) "Версия прошивки - ---", (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoRR, (object) "Радиорасширитель - ---", (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoKomm1, (object) "Основной коммуникатор - ---", (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoKomm2, (object) "Резервный коммуникатор - ---", (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoIdentif, (object) "Заводской номер - ---", (object) Color.LightGray);
      // Clearing the modem types makes the isKomm handlers treat the next detected modem as a new
      // one and rebuild its grid.
      this.isGSMKomm1 = "";
      this.isGSMKomm2 = "";
      this.statusStrip1.BeginInvoke((Delegate) new Form1.isConnectD(this.isConnE), (object) false);
    }

    /// <summary>
    /// Keep-alive poll used when the queue is empty. It sends the same status query as the port
    /// scan, waits 100 ms, then lets BildPocket read the answer. AnalizPocket handles that answer
    /// in its page 0 branch and refreshes the metadata. findPortLoop discards the returned value.
    /// </summary>
    private bool CheckConnectPribor()
    {
      bool flag = false;
      // Unread bytes are dropped so the reply to this query is not mixed with older input.
      this.sPort.ClearBuffer();
      // Byte 0 is the packet length (7); the final byte is reserved for the checksum.
      byte[] pocket = new byte[7]
      {
        (byte) 7,
        byte.MaxValue,
        (byte) 61,
        (byte) 0,
        (byte) 0,
        (byte) 0,
        (byte) 0
      };
      // The checksum is calculated while byte 6 is still zero, and the result is then stored in
      // byte 6.
      pocket[6] = (byte) actionPocket.calcCheckSumm(pocket);
      this.sPort.Write(ref pocket);
      Thread.Sleep(100);
      this.BildPocket();
      return flag;
    }

    private void findPort()
    {
      // Abort (выход, перепрошивка) кончает поток в этом обработчике: прерывание, необработанное в коде потока,
      // Mono 6.8 на arm64 завершает падением процесса (SIGSEGV при выходе из потока)
      try
      {
        // All polling is done in findPortLoop, and a normal return from it also ends the thread.
        this.findPortLoop();
      }
      catch (ThreadAbortException)
      {
      }
    }

    /// <summary>
    /// Runs in one of two modes, chosen by isConnect. While disconnected it tries every serial port
    /// in turn. While connected it reads and dispatches replies, counts idle rounds, and sends the
    /// queue head whenever isNextCommand allows. When the queue is empty it finishes the pending
    /// read actions or polls the device about once a second. A reply that fails its checksum, or
    /// too many errors, sets isConnect to false and returns the loop to scanning.
    /// </summary>
    private void findPortLoop()
    {
      while (true)
      {
        // прерывание, которое Mono 6.8 не поднял снова после catch (так бывает после пойманного перед ним исключения,
        // например "Queue empty"), тоже кончает поток: иначе цикл Abort в выходе и перепрошивке ждал бы его без конца
        if ((Thread.CurrentThread.ThreadState & ThreadState.AbortRequested) != 0)
          return;
        if (!this.isConnect)
        {
          // The port list is fetched again on each pass, so a port added later is found on a later
          // scan.
          foreach (string portName in SerialPort.GetPortNames())
          {
            try
            {
              // The previous port is closed and dropped before each attempt, so only one
              // cSerialPort is open at a time.
              if (this.sPort != null)
              {
                this.closePort();
                this.sPort = (cSerialPort) null;
              }
              this.sPort = new cSerialPort();
              if (this.sPort.Open(portName))
              {
                this.sPort.ClearBuffer();
                // Read takes the buffer by ref, and the checks below treat its length as the
                // number of bytes received. A valid probe answer must therefore be exactly 22
                // bytes.
                byte[] Buffer = new byte[200];
                byte[] _pocket = new byte[7]
                {
                  (byte) 7,
                  byte.MaxValue,
                  (byte) 61,
                  (byte) 0,
                  (byte) 0,
                  (byte) 0,
                  (byte) 0
                };
                _pocket[6] = (byte) actionPocket.calcCheckSumm(_pocket);
                this.sPort.Write(ref _pocket);
                // The 100 ms pause gives the device time to answer before the single read.
                Thread.Sleep(100);
                this.sPort.Read(ref Buffer, ref this.isConnect, true);
                if ((int) Buffer.Length == 22)
                {
                  // A reply is accepted only if byte 2 is 189, page byte 3 is 0, and byte 21
                  // matches the checksum of the buffer.
                  if ((int) Buffer[2] == 189 && (int) (byte) Func.calcCheckSumm(Buffer) == (int) Buffer[21] && (int) Buffer[3] == 0)
                  {
                    this.dataSettings[3408] = (byte) 0;
                    this.dataSettings[3440] = (byte) 0;
                    this.getStateZone();
                    // The port name is kept for the "found on" text that DrawMetaData shows.
                    this.port = portName;
                    this.isConnect = true;
                    // Stops the scan and leaves this port open as sPort. The probe reply itself is
                    // not passed to AnalizPocket, so the metadata first appears when a later
                    // status poll is answered.
                    break;
                  }
                  else
                    this.PriborFalse();
                }
                else
                  this.PriborFalse();
              }
              else
                this.PriborFalse();
            }
            catch
            {
              // Any exception while opening, writing or reading counts as "no device"; PriborFalse
              // closes the port, and the next port gets a new cSerialPort.
              this.PriborFalse();
            }
          }
        }
        else
        {
          // BildPocket returns how many bytes were read, and 0 means nothing arrived.
          int num = this.BildPocket();
          // An empty read while no send is allowed counts as an idle round of about 20 ms. Once
          // countAttempt passes 3, sending is re-enabled and the queue head goes out again, so a
          // lost reply cannot stall the queue. The counter is reset only when bytes arrive or a
          // send was allowed, so after the fourth empty round each further empty round re-enables
          // sending.
          if (num == 0 && !this.isNextCommand)
          {
            Thread.Sleep(20);
            ++this.countAttempt;
            ++this.counterIsConnect;
          }
          else
          {
            this.countAttempt = 0;
            this.counterIsConnect = 0;
          }
          if (this.countAttempt > 3)
            this.isNextCommand = true;
          // The head is only peeked, never removed here; AnalizPocket removes it when the matching
          // reply arrives, so a resend repeats the same packet.
          if (this.queue.Count != 0 && this.isNextCommand)
          {
            // actionRW keeps the head's action so that AnalizPocket accepts write acknowledgements
            // only while a "write" is in progress.
            this.actionRW = ((ObjPockets) this.queue.Peek()).action;
            this.action = this.actionRW;
            try
            {
              Thread.Sleep(20);
              ((ObjPockets) this.queue.Peek()).ExecuteSend(this.sPort);
              // Resetting ind drops any partly built packet, so the next byte received is read as
              // a new length byte.
              this.ind = 0;
              this.isNextCommand = false;
              // A write whose packet has bytes 2, 5 and 6 equal to 44, 0 and 3 is removed from the
              // queue right after sending, without waiting for a reply, and saveArchiv(false)
              // runs. isNextCommand stays false, so the next packet waits for a reply or the idle
              // timeout.
              if (this.actionRW == "write" && (int) ((ObjPockets) this.queue.Peek()).pocket[2] == 44 && (int) ((ObjPockets) this.queue.Peek()).pocket[5] == 0 && (int) ((ObjPockets) this.queue.Peek()).pocket[6] == 3)
              {
                this.queue.Dequeue();
                this.action = "";
                this.saveArchiv(false);
              }
              // continue skips the empty-queue handling below, so at most one packet is sent per
              // round.
              this.statusStrip1.BeginInvoke((Delegate) new Form1.percentD(this.percentE));
              continue;
            }
            catch
            {
              // A failed send leaves the head in the queue and isNextCommand still true, so the
              // same packet is tried again on the next round.
              continue;
            }
          }
          if (this.queue.Count == 0 && this.isNextCommand)
          {
            // After a full "AllParamm" read, ChangeConfig is posted once; actionRead becomes "End"
            // so it is not posted again.
            if (this.actionRead == "AllParamm")
            {
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeConfigD(this.ChangeConfig));
              this.actionRead = "End";
            }
            else
            {
              // These flags are set by the isKomm handlers when the user agrees to read modem
              // settings; the grids are refreshed once, after that read's queue is empty.
              if (this.isUpdateKomm1)
              {
                this.statusStrip1.BeginInvoke((Delegate) new Form1.UpdateGridKommDelegate(this.UpdateGridKomm), (object) 1);
                this.isUpdateKomm1 = false;
              }
              if (this.isUpdateKomm2)
              {
                this.statusStrip1.BeginInvoke((Delegate) new Form1.UpdateGridKommDelegate(this.UpdateGridKomm), (object) 2);
                this.isUpdateKomm2 = false;
              }
              this.statusStrip1.BeginInvoke((Delegate) new Form1.percentD(this.percentE));
              // With nothing left to send, the device is polled about every 1.1 s. The answer runs
              // DrawMetaData, so changes in modems and serial number are detected here.
              this.CheckConnectPribor();
              Thread.Sleep(1000);
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds packets from the bytes read, even when a packet is split across several reads; ind,
    /// countByte and tempPock keep the partial packet between calls. The first byte of each packet,
    /// masked with mask, gives its total length. Once that many bytes are collected and the last
    /// byte matches the checksum, the packet goes to AnalizPocket; a checksum mismatch sets
    /// isConnect to false instead. Returns the number of bytes read, which findPortLoop uses to
    /// detect idle rounds.
    /// </summary>
    private int BildPocket()
    {
      int length = 0;
      try
      {
        bool lockTaken = false;
        cSerialPort lockPort = null;
        try
        {
          // lockPort remembers the object that was locked, so Exit releases that same object even
          // if sPort is replaced meanwhile. A null sPort makes Enter throw, and the outer catch
          // then returns 0.
          Monitor.Enter(lockPort = this.sPort, ref lockTaken);
          byte[] Buffer = new byte[200];
          this.sPort.Read(ref Buffer, ref this.isConnect, true);
          length = Buffer.Length;
          if (Buffer.Length != 0)
          {
            for (int index = 0; index < Buffer.Length; ++index)
            {
              if (this.ind == 0)
              {
                // int.Parse of the byte's text gives back the byte value, which is then masked.
                // For example, a packet whose masked first byte is 22 is collected into
                // tempPock[0..21], with its checksum at index 21.
                this.countByte = (int) int.Parse(Buffer[index].ToString()) & this.mask;
                this.tempPock = new byte[this.countByte];
                this.tempPock[0] = byte.Parse(Buffer[index].ToString());
              }
              else
                this.tempPock[this.ind] = Buffer[index];
              ++this.ind;
              if (this.ind == this.countByte && this.ind != 0)
              {
                // The assembly state is reset before dispatch, so AnalizPocket always starts from
                // a completed packet and the next byte begins a new one.
                if ((int) Func.calcCheckSumm(this.tempPock) == (int) this.tempPock[this.tempPock.Length - 1])
                {
                  this.countByte = 0;
                  this.ind = 0;
                  this.AnalizPocket(this.tempPock);
                }
                else
                  this.isConnect = false;
              }
            }
          }
        }
        finally
        {
          if (lockTaken)
            Monitor.Exit(lockPort);
        }
      }
      catch
      {
        // Any exception, including a length of 0 (which fails on tempPock[0]) or a Dequeue on an
        // empty queue inside AnalizPocket, restarts assembly at the next byte. The rest of the
        // current read is lost.
        this.ind = 0;
      }
      return length;
    }

    /// <summary>
    /// Checks the packet against a chain of independent conditions, not an else-if chain: length
    /// byte bt[0], command byte bt[2], checksum in the last byte, and for read replies the page
    /// number in bt[3]. Read replies (189) are routed by page: 0 is status, 1–54 carry 17 data
    /// bytes, 55–208 and 209–227 carry 16, and 228 is a key reading. Write acknowledgements (35)
    /// are told apart by their lengths 4, 5, 14 and 6. Replies with command 23 count as errors, and
    /// more than 10 errors drop the connection.
    /// </summary>
    private void AnalizPocket(byte[] bt)
    {
      // ответ на страницу 0 - на её запрос из очереди или на проверку связи CheckConnectPribor, которой в очереди нет;
      // ответ на проверку, пришедший, когда действие пользователя уже поставило свои пакеты (чтение обнулило
      // dataSettings), не применяется и ничего не снимает с очереди
      bool isQueryNull = this.queue.Count != 0 && this.queue.Peek() is sendQueryPocket && (int) this.queue.Peek().b[5] == 0;
      if ((int) bt[0] == 22 && (int) bt[2] == 189 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && (int) bt[3] == 0 && (isQueryNull || this.queue.Count == 0))
      {
        // The 17 bytes starting at index 4 form the status block that DrawMetaData decodes.
        this.pocketNull = new byte[17];
        Array.Copy((Array) bt, 4, (Array) this.pocketNull, 0, this.pocketNull.Length);
        this.DrawMetaData();
        if (isQueryNull)
          this.queue.Dequeue();
        this.isConnect = true;
      }
      // Pages 209–227: bytes 4..19 are stored at dataSettings[markInArr(bt)] through
      // markInArr(bt)+15. The page number is posted to ChangeStateLineRR, and page 209 also
      // refreshes the metadata.
      if ((int) bt[2] == 189 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && ((int) bt[3] >= 209 && (int) bt[3] <= 227))
      {
        for (int index = 4; index <= 19; ++index)
          this.dataSettings[actionPocket.markInArr(bt) + index - 4] = bt[index];
        this.isNextCommand = true;
        this.queue.Dequeue();
        this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLineRRD(this.ChangeStateLineRR), (object) bt[3]);
        if ((int) bt[3] == 209)
          this.DrawMetaData();
        this.isConnect = true;
      }
      if ((int) bt[2] == 189 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && ((int) bt[3] >= 55 && (int) bt[3] <= 208))
      {
        // Pages 56–208 store their 16 bytes like the branch above and remove the head from the
        // queue.
        if ((int) bt[3] != 55)
        {
          for (int index = 4; index <= 19; ++index)
            this.dataSettings[actionPocket.markInArr(bt) + index - 4] = bt[index];
          this.queue.Dequeue();
        }
        else if ((int) bt[3] == 55)
        {
          // Page 55 scans device slots. waitNumberDevice moves on only when bt[10] matches it, and
          // the queue is then replaced with a new "trainingDevice" read. When a reply for slot 31
          // arrives, waitNumberDevice becomes 32 and the queue is cleared, which ends the scan.
          if ((int) bt[10] == this.waitNumberDevice)
            ++this.waitNumberDevice;
          if (this.waitNumberDevice < 32)
          {
            this.z = (int) bt[6];
            this.p = (int) bt[7];
            // A slot whose byte 11 is 255 is not reported to AddDeviceRREvent.
            if ((int) bt[11] != (int) byte.MaxValue)
              this.statusStrip1.BeginInvoke((Delegate) new Form1.AddDeviceRREventD(this.AddDeviceRREvent), (object) (int) bt[13], (object) (int) bt[11], (object) (int) bt[10]);
            this.queue.Clear();
            this.fillQueueReadEntity("trainingDevice");
          }
          else
            this.queue.Clear();
        }
        this.isNextCommand = true;
        this.isConnect = true;
      }
      // Page 228 is a key reading, and byte 4 equal to 1 means there is key data. Bytes 5..11 are
      // passed with kind 2, or kind 3 when the first two copied bytes are 2 and 1. Nothing is
      // dequeued here, so the same request is sent again, which keeps the key poll running.
      if ((int) bt[2] == 189 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && (int) bt[3] == 228)
      {
        if ((int) bt[4] == 1)
        {
          byte[] numArray = new byte[7];
          Array.Copy((Array) bt, 5, (Array) numArray, 0, numArray.Length);
          int num = 2;
          if ((int) numArray[1] == 1 && (int) numArray[0] == 2)
            num = 3;
          switch (this.actionKey)
          {
            case "findKey":
              this.statusStrip1.BeginInvoke((Delegate) new Form1.AddIdentifKeyDelegate(this.AddIdentifKey), (object) "findKey", (object) numArray, (object) num);
              break;
            case "addKey":
              this.statusStrip1.BeginInvoke((Delegate) new Form1.AddIdentifKeyDelegate(this.AddIdentifKey), (object) "addKey", (object) numArray, (object) num);
              break;
          }
        }
        Thread.Sleep(100);
        this.isNextCommand = true;
        this.isConnect = true;
      }
      // Pages 1–54 store 17 bytes, indexes 4..20, at markInArr(bt) onward.
      if ((int) bt[2] == 189 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && ((int) bt[3] >= 1 && (int) bt[3] <= 54))
      {
        for (int index = 4; index <= 20; ++index)
          this.dataSettings[actionPocket.markInArr(bt) + index - 4] = bt[index];
        this.queue.Dequeue();
        this.isNextCommand = true;
        this.isConnect = true;
      }
      // This 4-byte acknowledgement is used only while a reply is still awaited, so each packet
      // sent is dequeued at most once.
      if ((int) bt[0] == 4 && (int) bt[2] == 35 && ((int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && this.actionRW == "write") && !this.isNextCommand)
      {
        this.queue.Dequeue();
        this.isNextCommand = true;
        this.isConnect = true;
      }
      // A 5-byte acknowledgement removes the head unless the head has byte 5 equal to 55 and byte
      // 8 equal to 2; that case is left for a later reply to settle.
      if ((int) bt[0] == 5 && (int) bt[2] == 35 && ((int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && this.actionRW == "write") && ((int) ((ObjPockets) this.queue.Peek()).pocket[8] != 2 || (int) ((ObjPockets) this.queue.Peek()).pocket[5] != 55))
      {
        this.queue.Dequeue();
        this.isNextCommand = true;
        this.isConnect = true;
      }
      // A 14-byte acknowledgement with bt[3] equal to 3 passes bytes 5..11 to AddIdentifKey as
      // "addKey" with kind 5. Nothing is dequeued here.
      if ((int) bt[0] == 14 && (int) bt[2] == 35 && ((int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && this.actionRW == "write"))
      {
        if ((int) bt[3] == 3)
        {
          int num = this.deviceIndex;
          string sql = "select НАИМЕНОВАНИЕ from ТИП_ДАТЧИКА where КОД_ТИПА_ДАТЧИКА = " + (object) num;
          DataView typeView = Func.getSelectDb(this.connIntegr, sql);
          if (typeView.Count != 0)
            typeView[0][0].ToString();
          byte[] numArray = new byte[7];
          Array.Copy((Array) bt, 5, (Array) numArray, 0, numArray.Length);
          this.statusStrip1.BeginInvoke((Delegate) new Form1.AddIdentifKeyDelegate(this.AddIdentifKey), (object) "addKey", (object) numArray, (object) 5);
        }
        this.isNextCommand = true;
        this.isConnect = true;
      }
      if ((int) bt[0] == 6 && (int) bt[2] == 35 && ((int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1] && this.actionRW == "write"))
      {
        // A 6-byte acknowledgement is handled according to byte 5 of the head packet. A value of
        // 55 means bt[3] carries a device state, handled below.
        if ((int) ((ObjPockets) this.queue.Peek()).pocket[5] != 55)
        {
          if ((int) ((ObjPockets) this.queue.Peek()).pocket[5] == 54 || (int) ((ObjPockets) this.queue.Peek()).pocket[5] == 27)
          {
            // For heads 54 and 27, only status 0 completes the request. Any other status keeps the
            // head, counts an error and waits 3 s before resending, so 11 such failures in a row
            // trigger the reset at the end.
            if ((int) bt[3] == 0)
            {
              this.queue.Dequeue();
              this.isNextCommand = true;
            }
            else
            {
              this.isNextCommand = true;
              ++this.countError;
              Thread.Sleep(3000);
            }
          }
          else
          {
            this.queue.Dequeue();
            this.isNextCommand = true;
          }
        }
        else
        {
          // Device state 0 means success, and byte 8 of the head decides what follows. This path
          // never sets isNextCommand, so the next packet goes out after the idle timeout in
          // findPortLoop.
          this.stateDevice = (int) bt[3];
          switch (this.stateDevice)
          {
            case 0:
              switch ((int) ((ObjPockets) this.queue.Peek()).pocket[8])
              {
                case 0:
                  this.queue.Dequeue();
                  break;
                case 2:
                  this.queue.Dequeue();
                  break;
                // Deletion needs three packets. With indexPocketDelDevice at 0 or 1, the next
                // "DelDevice" packet is queued. At 2, message becomes "del", the counter reaches
                // 3, the queue is cleared, and "delDev" is posted.
                case 3:
                  this.queue.Dequeue();
                  if (this.indexPocketDelDevice < 3)
                  {
                    this.message = this.indexPocketDelDevice == 2 ? "del" : "";
                    ++this.indexPocketDelDevice;
                    if (this.indexPocketDelDevice != 3)
                    {
                      this.fillQueueWriteEntity("DelDevice");
                      break;
                    }
                    this.queue.Clear();
                    this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeAnalisTypeDelegate(this.ChangeAnalisType), (object) "delDev");
                    break;
                  }
                  break;
                case 4:
                  this.queue.Dequeue();
                  break;
                case 5:
                  // Removes the head and the three packets after it in one step; if fewer are
                  // queued, Dequeue throws and BildPocket's catch absorbs it.
                  this.message = "succesSettRR";
                  this.queue.Dequeue();
                  this.queue.Dequeue();
                  this.queue.Dequeue();
                  this.queue.Dequeue();
                  break;
                case 6:
                  this.queue.Dequeue();
                  break;
                case 7:
                  this.queue.Clear();
                  break;
                case 9:
                  this.queue.Clear();
                  break;
              }
              break;
            // States 1, 2, 4 and 6 only show a message and re-enable sending, without dequeuing,
            // so the same packet is sent again.
            case 1:
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) "Адресное пространство прибора заполнено. Максимальное количество 32 устройства (с адресами от 0 до 31).", (object) "", (object) -1, (object) Color.Black);
              break;
            case 2:
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) "Несоответствующий тип устройства.", (object) "", (object) -1, (object) Color.Black);
              break;
            // On success, the type name is looked up by deviceIndex and left empty if not found.
            // bt[4] is reported as the device's value, in the message and to AddDeviceRREvent,
            // with zone nummZone+1.
            case 3:
              int num1 = this.deviceIndex;
              string sql1 = "select НАИМЕНОВАНИЕ from ТИП_ДАТЧИКА where КОД_ТИПА_ДАТЧИКА = " + (object) num1;
              DataView dataView = Func.getSelectDb(this.connIntegr, sql1);
              string name = "";
              if (dataView.Count != 0)
                name = dataView[0][0].ToString();
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) ("Устройство типа " + name + " успешно добавлено. Включите следующее устройство или нажмите 'Выход'"), (object) name, (object) (int) bt[4], (object) Color.Black);
              this.statusStrip1.BeginInvoke((Delegate) new Form1.AddDeviceRREventD(this.AddDeviceRREvent), (object) (this.nummZone + 1), (object) this.wd._deviceIndex, (object) (int) bt[4]);
              break;
            case 4:
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) "Прибор в режиме записи устройств.", (object) "", (object) -1, (object) Color.Black);
              break;
            case 5:
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) "Прибор не в режиме программирования.", (object) "", (object) -1, (object) Color.Black);
              this.queue.Dequeue();
              break;
            case 6:
              this.isNextCommand = true;
              this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateDevice(this.ChangeStateD), (object) "Данное устройство уже зарегистрировано в приборе.", (object) "", (object) -1, (object) Color.Black);
              break;
            case 7:
              this.queue.Dequeue();
              this.isNextCommand = true;
              break;
            case 8:
              this.queue.Dequeue();
              this.isNextCommand = true;
              break;
            case 9:
              this.isErrorSettingsRR = true;
              this.queue.Dequeue();
              this.isNextCommand = true;
              break;
          }
        }
        this.isConnect = true;
      }
      // Command 23 replies of length 4 or 5 count as errors and allow a resend of the head.
      if ((int) bt[0] == 4 && (int) bt[2] == 23 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1])
      {
        this.isNextCommand = true;
        ++this.countError;
      }
      if ((int) bt[0] == 5 && (int) bt[2] == 23 && (int) (byte) Func.calcCheckSumm(bt) == (int) bt[bt.Length - 1])
      {
        this.isNextCommand = true;
        ++this.countError;
      }
      // The 11th error resets the link: isConnect becomes false, the queue and actionRead are
      // cleared, and findPortLoop goes back to scanning ports.
      if (this.countError <= 10)
        return;
      this.countError = 0;
      this.isConnect = false;
      this.counterIsConnect = 0;
      this.actionRead = "";
      this.queue.Clear();
      this.message = "fack";
    }

    /// <summary>
    /// Decodes the 17-byte status block in pocketNull into status labels and form state. It also
    /// reads the serial number from dataSettings[3340..3343] and compares it with the last one
    /// seen. A change clears the loaded-config flags, so the modem-setting prompts can appear
    /// again. If the config tab is visible, it also warns the user and resets the modem settings.
    /// </summary>
    private void DrawMetaData()
    {
      Encoding ascii = Encoding.ASCII;
      if ((int) this.pocketNull[2] == 82)
        this.typeRRPribor = true;
      else
        this.typeRRPribor = false;
      this.pribor._typeRRPribor = this.typeRRPribor;
      // Subtracting 48 turns an ASCII digit into its number; for example, 56 gives 8.
      this.countZonePribor = (int) this.pocketNull[1] - 48;
      this.countZone = this.countZonePribor;
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoCom, (object) ("Гранит-" + (object) this.countZonePribor + (this.typeRRPribor ? "РЛ" : "Л").ToString() + " обнаружен на " + this.port), (object) Color.Green);
      this.versPribor = "Гранит " + (object) this.countZonePribor;
      // The two characters are joined in reverse order: bytes 3 and 4 holding '1' and '2' give
      // "21".
      this.versHard = ascii.GetString(this.pocketNull, 4, 1) + ascii.GetString(this.pocketNull, 3, 1);
      this.versWeaving = ascii.GetString(this.pocketNull, 6, 1) + ascii.GetString(this.pocketNull, 5, 1);
      byte[] destinationArray = new byte[4];
      Array.Copy((Array) this.dataSettings, 3340, (Array) destinationArray, 0, 4);
      if (BitConverter.ToInt32(destinationArray, 0) != this.identifPribor)
      {
        this.isReadConfig = false;
        this.isLoadKomm1 = false;
        this.isLoadKomm2 = false;
      }
      if (this.identifPribor != BitConverter.ToInt32(destinationArray, 0) && this.vTabControl2.Visible)
      {
        // The message box is posted to the UI thread, so the worker thread keeps running while the
        // dialog is open.
        this.statusStrip1.BeginInvoke((MethodInvoker) delegate
        {
          MessageBox.Show("Загруженная конфигурация принадлежит другому прибору. Настройка коммуникаторов и радиоустройств будет сброшена.", this.nameProgramms, MessageBoxButtons.OK);
          this.UpdateGridKommAndDeviceChangePribor();
        });
      }
      this.identifPribor = BitConverter.ToInt32(destinationArray, 0);
      // The database lookup runs only when the serial number changes, and identifPriborOldDMD
      // caches the last one looked up. A number not found gives _idPribor -1 and an empty
      // _IDExternal.
      if (this.identifPriborOldDMD != this.identifPribor)
      {
        DataView selectDb = Func.getSelectDb(this.connIntegr, "select КОД_ПРИБОРА, IDExternal from ПРИБОР where ЗАВОДСКОЙ_НОМЕР = '" + (object) this.identifPribor + "' and УДАЛЕН = false");
        if (selectDb != null && selectDb.Count != 0)
        {
          this.pribor._idPribor = Convert.ToInt32(selectDb[0][0]);
          this.pribor._IDExternal = selectDb[0]["IDExternal"].ToString();
        }
        else
        {
          this.pribor._idPribor = -1;
          this.pribor._IDExternal = "";
        }
        this.identifPriborOldDMD = this.identifPribor;
      }
      // Reversing makes the hex text list the bytes in the opposite order from storage; for
      // example, stored 01-02-03-04 is shown as 04-03-02-01. A serial number of 0 is shown as
      // "Нет".
      Array.Reverse((Array) destinationArray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoHW, (object) ("Версия прибора - " + this.versHard), (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoFW, (object) ("Версия прошивки - " + this.versWeaving), (object) Color.LightGray);
      this.statusStrip1.BeginInvoke((Delegate) new Form1.ChangeStateLabel(this.ChangeState), (object) this.infoIdentif, (object) ("Заводской номер - " + (this.identifPribor == 0 ? (object) "Нет" : (object) BitConverter.ToString(destinationArray, 0, 4))), (object) Color.LightGray);
      string text1 = "Основной коммуникатор - ";
      string text2 = "Резервный коммуникатор - ";
      string text3 = "Радиорасширитель - ";
      if (this.pribor != null)
      {
        // Bytes 7, 10 and 13 of the status block hold the codes for the first modem, the second
        // modem and the radio expander. The handlers run on the UI thread in the order posted, so
        // isKomm2E sees the isGSMKomm1 value just set.
        this.statusStrip1.BeginInvoke((Delegate) new Form1.isKomm1D(this.isKomm1E), (object) this.infoKomm1, (object) 7, (object) text1);
        this.statusStrip1.BeginInvoke((Delegate) new Form1.isKomm2D(this.isKomm2E), (object) this.infoKomm2, (object) 10, (object) text2);
        this.statusStrip1.BeginInvoke((Delegate) new Form1.isRRD(this.isRRE), (object) this.infoRR, (object) 13, (object) text3);
      }
      if (!this.isConnectOld.Equals(this.isConnect))
        this.statusStrip1.BeginInvoke((Delegate) new Form1.isConnectD(this.isConnE), (object) this.isConnect);
    }

    /// <summary>
    /// Runs on the UI thread and turns the first modem code into label text and form state: 0 means
    /// none, 115 IP, 126 GT, 255 searching. Any other code leaves the text empty and isGSMKomm1
    /// unchanged. A change of type replaces _arrModem[0] with a new modem object of the matching
    /// kind and rebuilds the grid if the config tab is shown. The result is copied to
    /// pribor._komm1.
    /// </summary>
    private void isKomm1E(ToolStripStatusLabel ctrl, int posByte, string textKomm)
    {
      string str1 = "";
      switch ((int) this.pocketNull[posByte])
      {
        case 0:
          str1 = "нет";
          this.isGSMKomm1 = "";
          if (this.DGVKomm1.Visible)
          {
            this.DGVKomm1.Visible = false;
            break;
          }
          break;
        case 115:
          str1 = "IP";
          if (this.isGSMKomm1 != "IP")
          {
            // A new object is created only when there is none or its kind differs, so settings
            // already held for the same kind are kept.
            if (this.pribor._arrModem[0] == null)
              this.pribor._arrModem[0] = (Modem) new ModemIP(2);
            else if (this.pribor._arrModem[0]._typeModem != 2)
              this.pribor._arrModem[0] = (Modem) new ModemIP(2);
            if (this.vTabControl2.Visible)
              this.createGridKomm1();
          }
          // isLoadKomm1 is set before asking, so the question is asked once per loaded
          // configuration. Answering yes queues the parameter reads, stores the queue size for the
          // progress bar and flags a grid refresh for when the queue is empty.
          if (!this.isLoadKomm1 && this.isReadConfig)
          {
            this.isLoadKomm1 = true;
            if (MessageBox.Show("Обнаружен IP коммуникатор. Хотите прочитать настройки?", this.nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              this.fillQueueReadEntity("KommGSMParamm1");
              this.countCMDforPercent = this.queue.Count;
              this.isUpdateKomm1 = true;
            }
          }
          this.isGSMKomm1 = "IP";
          if (!this.DGVKomm1.Visible)
            this.DGVKomm1.Visible = true;
          if (!this.vTabPage11.Enabled)
          {
            this.vTabPage11.Enabled = true;
            break;
          }
          break;
        case 126:
          str1 = "GT";
          if (this.isGSMKomm1 != "GT")
          {
            if (this.pribor._arrModem[0] == null)
              this.pribor._arrModem[0] = (Modem) new ModemGSM(1);
            else if (this.pribor._arrModem[0]._typeModem != 1)
              this.pribor._arrModem[0] = (Modem) new ModemGSM(1);
            if (this.vTabControl2.Visible)
              this.createGridKomm1();
          }
          if (!this.isLoadKomm1 && this.isReadConfig)
          {
            this.isLoadKomm1 = true;
            if (MessageBox.Show("Обнаружен GT коммуникатор. Хотите прочитать настройки?", this.nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              this.fillQueueReadEntity("KommGSMParamm1");
              this.countCMDforPercent = this.queue.Count;
              this.isUpdateKomm1 = true;
            }
          }
          this.isGSMKomm1 = "GT";
          if (!this.DGVKomm1.Visible)
            this.DGVKomm1.Visible = true;
          if (!this.vTabPage11.Enabled)
          {
            this.vTabPage11.Enabled = true;
            break;
          }
          break;
        case 255:
          str1 = "поиск";
          this.isGSMKomm1 = "";
          if (this.DGVKomm1.Visible)
          {
            this.DGVKomm1.Visible = false;
            break;
          }
          break;
      }
      this.pribor._komm1 = this.isGSMKomm1;
      ctrl.Text = textKomm + str1;
    }

    /// <summary>
    /// Works like isKomm1E for the second modem, with two differences. The grid is shown only when
    /// the type changes. At the end, the communicator tab and menu item are enabled only if at
    /// least one modem is present.
    /// </summary>
    private void isKomm2E(ToolStripStatusLabel ctrl, int posByte, string textKomm)
    {
      string str1 = "";
      switch ((int) this.pocketNull[posByte])
      {
        case 0:
          str1 = "нет";
          this.isGSMKomm2 = "";
          if (this.DGVKomm2.Visible)
          {
            this.DGVKomm2.Visible = false;
            break;
          }
          break;
        case 115:
          str1 = "IP";
          if (this.isGSMKomm2 != "IP")
          {
            if (this.pribor._arrModem[1] == null)
              this.pribor._arrModem[1] = (Modem) new ModemIP(2);
            else if (this.pribor._arrModem[1]._typeModem != 2)
              this.pribor._arrModem[1] = (Modem) new ModemIP(2);
            if (this.vTabControl2.Visible)
              this.createGridKomm2();
            if (!this.DGVKomm2.Visible)
              this.DGVKomm2.Visible = true;
          }
          if (!this.isLoadKomm2 && this.isReadConfig)
          {
            this.isLoadKomm2 = true;
            if (MessageBox.Show("Обнаружен IP коммуникатор. Хотите прочитать настройки?", this.nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              this.fillQueueReadEntity("KommGSMParamm2");
              this.countCMDforPercent = this.queue.Count;
              this.isUpdateKomm2 = true;
            }
          }
          this.isGSMKomm2 = "IP";
          break;
        case 126:
          str1 = "GT";
          if (this.isGSMKomm2 != "GT")
          {
            if (this.pribor._arrModem[1] == null)
              this.pribor._arrModem[1] = (Modem) new ModemGSM(1);
            else if (this.pribor._arrModem[1]._typeModem != 1)
              this.pribor._arrModem[1] = (Modem) new ModemGSM(1);
            if (this.vTabControl2.Visible)
              this.createGridKomm2();
            if (!this.DGVKomm2.Visible)
              this.DGVKomm2.Visible = true;
          }
          if (!this.isLoadKomm2 && this.isReadConfig)
          {
            this.isLoadKomm2 = true;
            if (MessageBox.Show("Обнаружен GT коммуникатор. Хотите прочитать настройки?", this.nameProgramms, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
              this.fillQueueReadEntity("KommGSMParamm2");
              this.countCMDforPercent = this.queue.Count;
              this.isUpdateKomm2 = true;
            }
          }
          this.isGSMKomm2 = "GT";
          break;
        case 255:
          str1 = "поиск";
          this.isGSMKomm2 = "";
          if (this.DGVKomm2.Visible)
          {
            this.DGVKomm2.Visible = false;
            break;
          }
          break;
      }
      this.pribor._komm2 = this.isGSMKomm2;
      ctrl.Text = textKomm + str1;
      // With no modem present, the communicator tab is disabled; if it is the selected tab (index
      // 4), selection moves to tab 0.
      if (this.isGSMKomm1 == "" && this.isGSMKomm2 == "")
      {
        if (this.vTabPage11.Enabled)
          this.vTabPage11.Enabled = false;
        this.коммуникаторToolStripMenuItem.Enabled = false;
        if (this.vTabControl2.SelectedIndex != 4)
          return;
        this.vTabControl2.SelectedIndex = 0;
      }
      else
      {
        if (!this.vTabPage11.Enabled)
          this.vTabPage11.Enabled = true;
        this.коммуникаторToolStripMenuItem.Enabled = true;
      }
    }
  }
}
