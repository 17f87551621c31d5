/*
 * Stores and reads INI values through the Win32 profile-string API. Each value is kept as Base64
 * of its UTF-16 bytes, so only WriteValue and ReadValue can read each other's entries.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace SettingPribors
{
	public static class Ini
	{
		[DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Auto)]
		private static extern int GetPrivateProfileString(string sSection, string sKey, string sDefault, StringBuilder sValue, int iSize, string sFile);

		[DllImport("Kernel32.dll", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Auto)]
		private static extern bool WritePrivateProfileString(string sSection, string sKey, string sValue, string sFile);

		public static void WriteValue(string sSection, string sKey, string sValue, string sFile)
		{
			// The value is trimmed before encoding, so leading and trailing spaces are lost, and a
			// null sValue throws.
			WritePrivateProfileString(sSection, sKey, Convert.ToBase64String(Encoding.Unicode.GetBytes(sValue.Trim())), sFile);
		}

		public static string ReadValue(string sSection, string sKey, string sFile)
		{
			StringBuilder stringBuilder = new StringBuilder(5000);
			// A missing key returns the empty default, which decodes to an empty string. The API
			// is told the buffer holds 500 characters.
			int length = GetPrivateProfileString(sSection, sKey, "", stringBuilder, 500, sFile);
			// Text that isn't valid Base64 makes FromBase64String throw a FormatException.
			return Encoding.Unicode.GetString(Convert.FromBase64String(stringBuilder.ToString(0, length).Trim()));
		}
	}
}
