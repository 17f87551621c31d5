/*
 * Reads and writes single keys of one INI file through the Win32 GetPrivateProfileString and
 * WritePrivateProfileString calls. The file path is fixed when the object is constructed.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Ixtario.Controls
{
    /// <summary>
    /// Файл настроек в формате INI ([Секция], Ключ=Значение)
    /// </summary>
    public class IniFile
    {
        private string path;

        [DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        [DllImport("Kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto)]
        private static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        public string IniReadValue(string section, string key)
        {
            // The buffer holds 255 characters, so a longer value comes back cut off. A missing
            // section or key yields the empty default string.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, path);
            return temp.ToString();
        }

        public void IniWriteValue(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, path);
        }
    }
}
