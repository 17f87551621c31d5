using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Ixtario.Controls
{
    /// <summary>
    /// Файл настроек в формате INI ([Секция], Ключ=Значение)
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string iniPath)
        {
            path = iniPath;
        }

        /// <summary>
        /// Читает значение ключа секции ("" если его нет)
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            if (!File.Exists(path)) return "";
            string current = null;
            foreach (string s in File.ReadAllLines(path, Encoding.Default))
            {
                string line = s.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2).Trim();
                else if (String.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains("="))
                {
                    int i = line.IndexOf('=');
                    if (String.Equals(line.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                        return line.Substring(i + 1).Trim();
                }
            }
            return "";
        }

        /// <summary>
        /// Записывает значение ключа секции (секция и ключ создаются при отсутствии)
        /// </summary>
        public void IniWriteValue(string section, string key, string value)
        {
            if (path == null) return;
            List<string> lines = new List<string>();
            if (File.Exists(path)) lines.AddRange(File.ReadAllLines(path, Encoding.Default));
            string current = null;
            int end = -1;
            for (int n = 0; n < lines.Count; n++)
            {
                string line = lines[n].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    if (String.Equals(current, section, StringComparison.OrdinalIgnoreCase)) break;
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (String.Equals(current, section, StringComparison.OrdinalIgnoreCase))
                {
                    int i = line.IndexOf('=');
                    if (i > 0 && String.Equals(line.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        lines[n] = key + "=" + value;
                        File.WriteAllLines(path, lines.ToArray(), Encoding.Default);
                        return;
                    }
                    if (line.Length > 0) end = n;
                }
                if (String.Equals(current, section, StringComparison.OrdinalIgnoreCase) && end < 0) end = n;
            }
            if (end < 0)
            {
                lines.Add("[" + section + "]");
                end = lines.Count - 1;
            }
            lines.Insert(end + 1, key + "=" + value);
            File.WriteAllLines(path, lines.ToArray(), Encoding.Default);
        }
    }
}
