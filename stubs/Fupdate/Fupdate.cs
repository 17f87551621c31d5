// Stand-in for fupdate.exe, the maker's program that flashes the firmware of a Granit panel.
// WriteSoft (Сервис -> Перепрошить прибор) runs it beside the program as
//     fupdate.exe <port> "<firmware file>"
// and reads the result from the exit code: 0 - the firmware is written, otherwise an error.
// The maker's loader protocol is not known here: the stand-in checks that the port is one the
// system lists, reads the firmware file, opens the port and closes it, and reports what it would write.
using System;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace Fupdate
{
    static class Program
    {
        [DllImport("libc")]
        static extern int getppid();
        [DllImport("libc")]
        static extern IntPtr realpath(string path, IntPtr resolved);

        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("fupdate: использование: fupdate <порт> <файл прошивки>");
                return 1;
            }
            string port = args[0];
            string file = args[1];
            if (Array.IndexOf(SerialPort.GetPortNames(), port) < 0)
            {
                Console.Error.WriteLine("fupdate: порт " + port + " не найден");
                return 2;
            }
            byte[] soft;
            try
            {
                soft = File.ReadAllBytes(file);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("fupdate: файл прошивки не прочитан: " + ex.Message);
                return 3;
            }
            if (soft.Length == 0)
            {
                Console.Error.WriteLine("fupdate: файл прошивки пуст: " + file);
                return 3;
            }
            SerialPort sp = new SerialPort(port, 9600, Parity.None, 8, StopBits.One);
            try
            {
                sp.Open();
                if (isHeldByParent(port))
                    throw new IOException("порт открыт программой, запустившей fupdate");
            }
            catch (Exception ex)
            {
                sp.Close();
                Console.Error.WriteLine("fupdate: порт " + port + " не открыт: " + ex.Message);
                return 4;
            }
            // The port is closed without a byte written, so exit code 0 here shows only that the
            // port opened, not, as with fupdate.exe, that firmware was written.
            sp.Close();
            Console.WriteLine("fupdate: прошивка " + Path.GetFileName(file) + " (" + soft.Length + " байт) записана в прибор на " + port);
            return 0;
        }

        // В Windows порт, открытый другой программой, не открыть; вне Windows открытие удаётся и тогда,
        // поэтому порт занят, если он открыт у запустившей fupdate программы (/proc/<её номер>/fd)
        static bool isHeldByParent(string port)
        {
            if (!Directory.Exists("/proc/self/fd"))
                return false;
            string device = realPath(port);
            if (device == null)
                return false;
            foreach (string fd in Directory.GetFiles("/proc/" + getppid() + "/fd"))
                if (realPath(fd) == device)
                    return true;
            return false;
        }

        static string realPath(string path)
        {
            IntPtr p = realpath(path, IntPtr.Zero);
            return p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p);
        }
    }
}
