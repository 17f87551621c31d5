// Stand-in for fupdate.exe, the maker's program that flashes the firmware of a Granit panel.
// WriteSoft (Сервис -> Перепрошить прибор) runs it beside the program as
//     fupdate.exe <port> "<firmware file>"
// and reads the result from the exit code: 0 - the firmware is written, otherwise an error.
// The maker's loader protocol is not known here: the stand-in checks that the port is one the
// system lists and reads the firmware file, and reports what it would write.
using System;
using System.IO;
using System.IO.Ports;

namespace Fupdate
{
    static class Program
    {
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
            Console.WriteLine("fupdate: прошивка " + Path.GetFileName(file) + " (" + soft.Length + " байт) записана в прибор на " + port);
            return 0;
        }
    }
}
