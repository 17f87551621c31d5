// Stand-in for the Granit panel (прибор «Гранит») on its serial port: answers SettingPribors' protocol
// (read 07 FF 3D 00 00 page cs, write 17 FF 2C 00 00 page data[16] cs, replies 0xBD / ack 0x23 / error 0x17,
// page 0 metadata, page 55 radio expander, page 228 touch-memory key) from a memory of pages kept in a file,
// on a pseudo-terminal reachable as /dev/ttyUSB<n>. See README.md, "Stand-ins (stubs/)".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace GranitPanel
{
    // память и протокол прибора
    public class Panel
    {
        /// <summary>
        /// Panel turns each checked packet into a reply from its page memory and its write-session
        /// flags, while Program passes bytes between the pseudo-terminal and Panel.answer on a
        /// background thread; unlike a real panel, the memory is reread whenever the file's write
        /// time changes, so outside edits show in the next answer, and it is written back to the
        /// file as writes finish.
        /// </summary>
        public const int pageSize = 16;
        public const int countPage = 227;          // страницы 1..227: 3632 байта dataSettings
        const int pageKey = 228;                   // ключ ТМ
        const int addrRR = 3472;                   // 32 радиоустройства по 5 байт
        const int pageRR = 55;                     // команды радиорасширителя

        byte[] memory = new byte[countPage * pageSize];
        byte[] meta;                               // ответ на страницу 0 (pocketNull)
        string fileName;
        DateTime timeFile;                         // время файла при последнем чтении или записи

        bool isWrite;                              // запись конфигурации (страница 0: 0 - начало, 3 - конец)
        bool[] isKommWrite = new bool[2];          // запись коммуникатора (85 - начало, 51 - конец)
        bool[] isKommDone = new bool[2];           // проверка записи коммуникатора (68)
        bool isModeWriteRR;                        // радиорасширитель в режиме записи устройств
        int typeNewDevice, zoneNewDevice;          // устройство, ожидаемое при записи
        int selectDevice;                          // устройство для чтения страницы 55

        /// <summary>
        /// These fault switches have no counterpart in a real panel, and -1 turns each one off.
        /// Otherwise, reads and writes of _refusePage get the 0x17 error. A read of _badSummPage
        /// gets its checksum XORed with 0x5A, so the program sees a bad sum.
        /// </summary>
        public int _refusePage = -1;               // чтение и запись этой страницы отвергаются (0x17)
        public int _badSummPage = -1;              // ответ на чтение этой страницы с неверной контрольной суммой
        /// <summary>
        /// This file stands for a key touched to the panel. A key counts as applied while the file
        /// exists, and its first 7 hex bytes give the number. It is read both for page 228 and for
        /// enrolling a radio fob (type 10).
        /// </summary>
        public string _fileKey;                    // ключ, приложенный к прибору (ТМ или радиобрелок)

        public Panel(string fileName, byte[] meta)
        {
            this.fileName = fileName;
            this._fileKey = fileName + ".key";
            // по умолчанию: Гранит-8Р, версии 10/10, коммуникаторов нет, радиорасширитель есть
            this.meta = new byte[] { 0, (byte)'8', (byte)'R', (byte)'0', (byte)'1', (byte)'0', (byte)'1', 0, 0, 0, 0, 0, 0, 0x7A, 0, 0, 0 };
            if (File.Exists(fileName))
                load();
            if (meta != null)
                setMeta(meta);
        }

        void setMeta(byte[] b)
        {
            if (b.Length == 22)
                Array.Copy(b, 4, meta, 0, 17);
            else
                Array.Copy(b, 0, meta, 0, Math.Min(b.Length, 17));
        }

        public static byte[] parseHex(string s)
        {
            s = s.Replace(" ", "").Replace("-", "").Replace("\t", "");
            byte[] b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = byte.Parse(s.Substring(i * 2, 2), NumberStyles.HexNumber);
            return b;
        }

        // чтение памяти: файл страниц "номер: байты"
        void load()
        {
            timeFile = File.GetLastWriteTimeUtc(fileName);
            memory = new byte[countPage * pageSize];
            foreach (string line in File.ReadAllLines(fileName))
            {
                string s = line.Split('#')[0].Trim();
                if (s == "")
                    continue;
                string[] parts = s.Split(':');
                int page = int.Parse(parts[0].Trim());
                byte[] data = parseHex(parts[1]);
                if (page == 0)
                    setMeta(data);
                else if (page >= 1 && page <= countPage)
                    Array.Copy(data, 0, memory, (page - 1) * pageSize, Math.Min(data.Length, pageSize));
            }
        }

        // сохранение памяти в тот же файл
        public void save()
        {
            string tmp = fileName + ".tmp";
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("0: " + BitConverter.ToString(meta).Replace("-", " "));
            for (int page = 1; page <= countPage; page++)
            {
                int start = (page - 1) * pageSize;
                bool isEmpty = true;
                for (int i = start; i < start + pageSize; i++)
                    if (memory[i] != 0)
                        isEmpty = false;
                if (!isEmpty)
                    sb.AppendLine(page + ": " + BitConverter.ToString(memory, start, pageSize).Replace("-", " "));
            }
            File.WriteAllText(tmp, sb.ToString());
            Syscall.rename(tmp, fileName);
            timeFile = File.GetLastWriteTimeUtc(fileName);
        }

        // файл изменён извне (например, состояния зон): память читается заново
        void reload()
        {
            if (File.Exists(fileName) && File.GetLastWriteTimeUtc(fileName) != timeFile)
                load();
        }

        public static byte calcCheckSumm(byte[] bt)
        {
            int num = 0;
            for (int i = 0; i < bt.Length - 1; i++)
                num += bt[i];
            return (byte)(255 - (num & 0xFF));
        }

        static byte[] pocket(params byte[] b)
        {
            b[b.Length - 1] = calcCheckSumm(b);
            return b;
        }

        static byte[] ack()
        {
            return pocket(4, 0xFF, 0x23, 0);
        }

        static byte[] error()
        {
            return pocket(4, 0xFF, 0x17, 0);
        }

        // ответ 6 байт: состояние операции коммуникатора или радиорасширителя
        static byte[] state(int state, int address)
        {
            return pocket(6, 0xFF, 0x23, (byte)state, (byte)address, 0);
        }

        byte[] data(int page, byte[] payload)
        {
            byte[] b = new byte[4 + payload.Length + 1];
            b[0] = (byte)b.Length;
            b[1] = 0xFF;
            b[2] = 0xBD;
            b[3] = (byte)page;
            Array.Copy(payload, 0, b, 4, payload.Length);
            pocket(b);
            if (page == _badSummPage)
                b[b.Length - 1] ^= 0x5A;
            return b;
        }

        byte[] getPage(int page)
        {
            byte[] b = new byte[pageSize];
            Array.Copy(memory, (page - 1) * pageSize, b, 0, pageSize);
            return b;
        }

        // ключ, приложенный к прибору: 7 байт в файле _fileKey (шестнадцатеричные цифры), пока файл есть
        byte[] getKey()
        {
            try
            {
                if (!File.Exists(_fileKey))
                    return null;
                byte[] key = new byte[7];
                byte[] b = parseHex(File.ReadAllText(_fileKey).Trim());
                Array.Copy(b, key, Math.Min(b.Length, key.Length));
                return key;
            }
            catch
            {
                return null;
            }
        }

        // ответ на пакет от программы
        public byte[] answer(byte[] bt)
        {
            if (calcCheckSumm(bt) != bt[bt.Length - 1])
                return error();
            reload();
            int page = bt[5];
            if (bt[2] == 61 && bt.Length == 7)
                return read(page);
            if (bt[2] == 44 && bt.Length == 23)
                return write(page, bt);
            return error();
        }

        byte[] read(int page)
        {
            if (page == _refusePage)
                return error();
            if (page == 0)
                return data(0, meta);
            if (page == pageRR)
            {
                // запись устройства selectDevice: [2],[3] - периоды, [6] - адрес, [7] - тип (FF - нет), [9] - зона
                byte[] b = getPage(pageRR);
                b[6] = (byte)selectDevice;
                b[7] = 0xFF;
                b[9] = 0;
                if (selectDevice < 32 && memory[addrRR + selectDevice * 5] != 0)
                {
                    b[7] = memory[addrRR + selectDevice * 5];
                    b[9] = memory[addrRR + selectDevice * 5 + 1];
                }
                return data(page, b);
            }
            if (page == pageKey)
            {
                // ключ ТМ: [0] = 1 - ключ приложен, [1..7] - номер
                byte[] b = new byte[pageSize];
                byte[] key = getKey();
                if (key != null)
                {
                    b[0] = 1;
                    Array.Copy(key, 0, b, 1, key.Length);
                }
                return data(page, b);
            }
            if (page >= 1 && page <= countPage)
                return data(page, getPage(page));
            return error();
        }

        byte[] write(int page, byte[] bt)
        {
            if (page == _refusePage)
                return error();
            if (page == 0)
            {
                switch (bt[6])
                {
                    case 0:     // начало записи: модель прибора должна совпасть
                        if (bt[7] != meta[0] || bt[8] != meta[1])
                            return error();
                        isWrite = true;
                        return ack();
                    case 1:
                        return isWrite ? ack() : error();
                    case 3:     // конец записи
                        if (!isWrite)
                            return error();
                        isWrite = false;
                        save();
                        return ack();
                }
                return error();
            }
            if (page <= 54)
            {
                int k = page <= 27 ? 0 : 1;
                bool isEmpty = true;
                for (int i = 6; i <= 20; i++)
                    if (bt[i] != 0)
                        isEmpty = false;
                if ((page == 27 || page == 54) && isEmpty)
                {
                    switch (bt[21])
                    {
                        case 85:    // начало записи коммуникатора
                            isKommWrite[k] = true;
                            isKommDone[k] = false;
                            return state(0, 0);
                        case 51:    // конец записи
                            if (!isKommWrite[k])
                                return state(1, 0);
                            isKommWrite[k] = false;
                            isKommDone[k] = true;
                            save();
                            return state(0, 0);
                        case 68:    // проверка записи
                            return state(isKommDone[k] ? 0 : 1, 0);
                    }
                }
                if (!isKommWrite[k])
                    return error();
                Array.Copy(bt, 6, memory, (page - 1) * pageSize, pageSize);
                return ack();
            }
            if (page == pageRR)
                return commandRR(bt);
            if (page <= 208 && isWrite)
            {
                Array.Copy(bt, 6, memory, (page - 1) * pageSize, pageSize);
                save();
                return ack();
            }
            return error();
        }

        // команды радиорасширителя (байт 8)
        byte[] commandRR(byte[] bt)
        {
            if (meta[13] != 0x7A)
                return error();
            switch (bt[8])
            {
                case 6:     // режим записи устройств
                    isModeWriteRR = true;
                    return state(0, 0);
                case 7:     // выход из режима записи
                    isModeWriteRR = false;
                    typeNewDevice = 0;
                    return state(0, 0);
                case 0:     // запись устройства: [13] - тип, [15] - зона
                    if (!isModeWriteRR)
                        return state(5, 0);
                    if (bt[13] == 0 || bt[13] == 0xFF)
                        return state(2, 0);
                    typeNewDevice = bt[13];
                    zoneNewDevice = bt[15];
                    return state(0, 0);
                case 1:     // состояние записи: устройство включено - получает адрес
                    if (!isModeWriteRR)
                        return state(5, 0);
                    if (typeNewDevice == 0)
                        return state(4, 0);
                    if (typeNewDevice == 10)
                    {
                        // радиобрелок: номер - ключ, приложенный к прибору
                        byte[] key = getKey();
                        if (key == null)
                            return state(4, 0);
                        typeNewDevice = 0;
                        byte[] b = new byte[14];
                        b[0] = 14;
                        b[1] = 0xFF;
                        b[2] = 0x23;
                        b[3] = 3;
                        Array.Copy(key, 0, b, 5, key.Length);
                        return pocket(b);
                    }
                    for (int addr = 0; addr < 32; addr++)
                    {
                        int start = addrRR + addr * 5;
                        if (memory[start] == 0)
                        {
                            // Enrolment succeeds at once into the first free slot of the 32 (type
                            // byte 0), with no radio exchange. For example, with slots 0 and 1
                            // taken, the reply is state(3, 2).
                            memory[start] = (byte)typeNewDevice;
                            memory[start + 1] = (byte)zoneNewDevice;
                            memory[start + 2] = 3;      // связь есть, батареи заряжены
                            memory[start + 3] = 0;
                            memory[start + 4] = 0;
                            typeNewDevice = 0;
                            save();
                            return state(3, addr);
                        }
                    }
                    return state(1, 0);
                case 2:     // окончание записи устройства
                    typeNewDevice = 0;
                    return state(0, 0);
                case 3:     // удаление устройств: [9..21] - адреса (FF - нет)
                    for (int i = 9; i <= 21; i++)
                        if (bt[i] < 32)
                            Array.Clear(memory, addrRR + bt[i] * 5, 5);
                    save();
                    return state(0, 0);
                case 4:     // выбор устройства для чтения страницы 55
                    selectDevice = bt[21];
                    return state(0, 0);
                case 5:     // периоды радиорасширителя: [20] - контроль, [21] - опрос; контроль больше 36/25 опроса
                    if (bt[21] == 0 || bt[20] <= bt[21] * 36 / 25)
                        return state(9, 0);
                    memory[(pageRR - 1) * pageSize + 2] = bt[20];
                    memory[(pageRR - 1) * pageSize + 3] = bt[21];
                    save();
                    return state(0, 0);
            }
            return error();
        }
    }

    // псевдотерминал, видимый программе как /dev/ttyUSB<n>
    class Program
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100;

        [DllImport("libc", SetLastError = true)]
        static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)]
        static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)]
        static extern int unlockpt(int fd);
        [DllImport("libc", SetLastError = true)]
        static extern int ptsname_r(int fd, byte[] buf, IntPtr len);
        [DllImport("libc", SetLastError = true)]
        static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")]
        static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)]
        static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)]
        static extern IntPtr write(int fd, byte[] buf, IntPtr count);

        static string link;

        static int Main(string[] args)
        {
            string file = null;
            byte[] meta = null;
            int refuse = -1, badSumm = -1;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "-port": link = args[++i]; break;
                    case "-meta": meta = Panel.parseHex(args[++i]); break;
                    case "-refuse": refuse = int.Parse(args[++i]); break;
                    case "-badsum": badSumm = int.Parse(args[++i]); break;
                    default: file = args[i]; break;
                }
            }
            if (file == null)
            {
                Console.Error.WriteLine("GranitPanel [-port /dev/ttyUSBn] [-meta HEX17] [-refuse PAGE] [-badsum PAGE] FILE");
                return 2;
            }
            Panel panel = new Panel(Path.GetFullPath(file), meta);
            panel._refusePage = refuse;
            panel._badSummPage = badSumm;

            // псевдотерминал; подчинённая сторона остаётся открытой, чтобы закрытие порта программой не рвало связь
            int master = posix_openpt(O_RDWR | O_NOCTTY);
            byte[] name = new byte[128];
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0 || ptsname_r(master, name, (IntPtr)name.Length) != 0)
            {
                Console.Error.WriteLine("GranitPanel: нет псевдотерминала");
                return 1;
            }
            string slave = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));
            int fdSlave = Syscall.open(slave, OpenFlags.O_RDWR | OpenFlags.O_NOCTTY);
            // The pseudo-terminal ignores the speed and parity the program sets on the port,
            // unlike a real serial line. Raw mode on the slave keeps the line discipline from
            // echoing or translating the packet bytes.
            byte[] termios = new byte[256];
            tcgetattr(fdSlave, termios);
            cfmakeraw(termios);
            tcsetattr(fdSlave, 0, termios);

            // ссылка прежнего запуска на псевдотерминал, который теперь у этого прибора, дала бы ему второе имя
            foreach (string s in Directory.GetFiles("/dev", "ttyUSB*"))
                if (UnixPath.TryReadLink(s) == slave)
                    Syscall.unlink(s);

            // имя порта, которое перечисляет SerialPort.GetPortNames
            if (link == null)
            {
                for (int n = 0; link == null; n++)
                {
                    string s = "/dev/ttyUSB" + n;
                    if (Syscall.access(s, AccessModes.F_OK) != 0)
                    {
                        if (isLink(s))
                            Syscall.unlink(s);      // висячая ссылка от прежнего запуска
                        link = s;
                    }
                }
            }
            else if (isLink(link))
                Syscall.unlink(link);
            if (Syscall.symlink(slave, link) != 0)
            {
                Console.Error.WriteLine("GranitPanel: не создать " + link);
                return 1;
            }
            Console.WriteLine("GranitPanel: " + link + " -> " + slave + ", память " + Path.GetFullPath(file));
            Console.Out.Flush();

            Thread tr = new Thread(delegate () { exchange(master, panel); });
            tr.IsBackground = true;
            tr.Start();

            UnixSignal.WaitAny(new UnixSignal[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            Syscall.unlink(link);
            Syscall.close(fdSlave);
            return 0;
        }

        static bool isLink(string path)
        {
            Stat st;
            return Syscall.lstat(path, out st) == 0 && (st.st_mode & FilePermissions.S_IFMT) == FilePermissions.S_IFLNK;
        }

        // приём пакетов (первый байт - длина) и ответы
        static void exchange(int master, Panel panel)
        {
            List<byte> buff = new List<byte>();
            byte[] rd = new byte[256];
            DateTime last = DateTime.Now;
            while (true)
            {
                long n = (long)read(master, rd, (IntPtr)rd.Length);
                if (n <= 0)
                {
                    Thread.Sleep(50);
                    continue;
                }
                // остаток прерванного пакета отбрасывается
                if (buff.Count != 0 && (DateTime.Now - last).TotalMilliseconds > 500)
                    buff.Clear();
                last = DateTime.Now;
                for (int i = 0; i < n; i++)
                    buff.Add(rd[i]);
                while (buff.Count != 0)
                {
                    int len = buff[0];
                    if (len < 4 || len > 64)
                    {
                        buff.RemoveAt(0);
                        continue;
                    }
                    if (buff.Count < len)
                        break;
                    byte[] bt = buff.GetRange(0, len).ToArray();
                    buff.RemoveRange(0, len);
                    byte[] reply;
                    try
                    {
                        reply = panel.answer(bt);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("GranitPanel: " + ex.Message);
                        continue;
                    }
                    write(master, reply, (IntPtr)reply.Length);
                }
            }
        }
    }
}
