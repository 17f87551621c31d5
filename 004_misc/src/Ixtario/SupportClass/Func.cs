global using Func = Ixtario.SupportClass.Func;

using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Ixtario.Controls;
using Ixtario.RaldadorUsb.TypeDevises;

namespace Ixtario.SupportClass
{
	/// <summary>
	/// Работа с базами данных (OleDb) и преобразования байтов прибора
	/// </summary>
	public static class Func
	{
		#region База данных

		/// <summary>
		/// Builds a Jet 4.0 connection string; fileName goes in unquoted right after "Data
		/// Source=".
		/// </summary>
		public static string GetConnectionString(string fileName)
		{
			return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName;
		}

		// папка базы данных по её Data Source
		public static string getDirDB(string dataSource)
		{
			// Both separators are accepted, e.g. "C:\db\Integrity.sar" gives "C:\db"; with no
			// separator the whole string is returned.
			int i = dataSource.LastIndexOfAny(new char[] { '\\', '/' });
			return i < 0 ? dataSource : dataSource.Substring(0, i);
		}

		// выборка; null при ошибке запроса
		public static DataView getSelectDb(OleDbConnection conn, string sql)
		{
			// Any failure, including a bad connection or SQL, yields null, so callers that index
			// the result must expect it.
			try
			{
				DataTable table = new DataTable();
				new OleDbDataAdapter(sql, conn).Fill(table);
				return table.DefaultView;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Errors propagate to the caller unchanged.
		/// </summary>
		public static void getInsertDb(OleDbConnection conn, string sql)
		{
			try
			{
				new OleDbCommand(sql, conn).ExecuteNonQuery();
			}
			catch
			{
				throw;
			}
		}

		// добавление записи; возвращает код новой записи (-1 при ошибке)
		public static int getInsertDb(OleDbConnection conn, string sql, string table, string keyField)
		{
			try
			{
				new OleDbCommand(sql, conn).ExecuteNonQuery();
				// The new key is read as Max(keyField) in a second command; a failure in either
				// step returns -1.
				return Convert.ToInt32(new OleDbCommand("select Max(" + keyField + ") from " + table, conn).ExecuteScalar());
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Updates go through the same non-query path as inserts, so errors propagate.
		/// </summary>
		public static void getUpdatеDb(OleDbConnection conn, string sql)
		{
			getInsertDb(conn, sql);
		}

		#endregion

		#region Байты

		// контрольная сумма пакета: 255 - (сумма всех байтов кроме последнего & 0xFF)
		public static int calcCheckSumm(byte[] bt)
		{
			// The last byte is left out of the sum, e.g. {1,2,3,x} sums to 6 and gives 255 - 6 =
			// 249; a one-byte or empty array gives 255.
			int num = 0;
			for (int i = 0; i < bt.Length - 1; i++)
			{
				num += bt[i];
			}
			return 255 - (num & 0xFF);
		}

		// значение битов value начиная с бита position по маске mask
		public static int getIntFromByte(int value, int position, int mask)
		{
			// E.g. value 0xB4, position 4, mask 0x0F gives 0x0B.
			return (value >> position) & mask;
		}

		// устанавливает в байте b значение value начиная с бита position (отрицательное - не используется, битов не ставит)
		public static byte getByteFromInt(byte b, int value, int position)
		{
			// Bits are only ORed in, never cleared, and bits shifted past bit 7 are lost in the
			// cast; e.g. b 0x01, value 3, position 2 gives 0x0D.
			return value < 0 ? b : (byte)(b | (value << position));
		}

		/// <summary>
		/// Fills in place and returns the same array, so it can wrap a new array.
		/// </summary>
		public static byte[] fillArrayByte(byte[] arr, byte value)
		{
			for (int i = 0; i < arr.Length; i++)
			{
				arr[i] = value;
			}
			return arr;
		}

		public static bool comparArr(byte[] arr1, byte[] arr2)
		{
			// Element-wise, length-sensitive comparison; a null argument throws.
			return arr1.SequenceEqual(arr2);
		}

		public static bool comparArrInt(int[] arr1, int[] arr2)
		{
			return arr1.SequenceEqual(arr2);
		}

		#endregion

		#region Строки

		public static byte[] ToAsciiArray(string str)
		{
			return Encoding.ASCII.GetBytes(str);
		}

		public static string AsciiArrayToString(byte[] arr)
		{
			return Encoding.ASCII.GetString(arr);
		}

		// строка до первого 0 или 255 (конец строки в памяти прибора)
		public static string AsciiArrayToStringNo255And0(byte[] arr)
		{
			int length = 0;
			// Stops at the first 0 or 255; an array with neither is decoded whole, and bytes above
			// 127 decode as '?'.
			while (length < arr.Length && arr[length] != 0 && arr[length] != 255)
			{
				length++;
			}
			return Encoding.ASCII.GetString(arr, 0, length);
		}

		public static string convertIPArrByteToStrint(byte[] ip)
		{
			// Needs at least 4 bytes; any further bytes are ignored.
			return ip[0] + "." + ip[1] + "." + ip[2] + "." + ip[3];
		}

		public static byte[] convertIPStrintToArrByte(string ip)
		{
			byte[] arr = new byte[4];
			// NUL characters are removed before splitting.
			string[] parts = ip.Replace("\0", "").Trim().Split('.');
			for (int i = 0; i < parts.Length && i < 4; i++)
			{
				byte.TryParse(parts[i].Trim(), out arr[i]);
			}
			return arr;
		}

		// номер телефона в памяти прибора (15 байт: цифры 0-9, 251 = "+", 238 = "W", 255 - конец номера)
		// -> строка из 15 символов, после номера "\0"
		public static string getStringFromArrBytesPhone(byte[] arr)
		{
			// Positions after the 255 marker, and bytes with no mapping, stay '\0', so the result
			// is always 15 characters.
			char[] chars = new char[15];
			for (int i = 0; i < chars.Length && i < arr.Length && arr[i] != 255; i++)
			{
				if (arr[i] <= 9)
				{
					chars[i] = (char)('0' + arr[i]);
				}
				else if (arr[i] == 251)
				{
					chars[i] = '+';
				}
				else if (arr[i] == 238)
				{
					chars[i] = 'W';
				}
			}
			return new string(chars);
		}

		// строка телефона -> 17 байт памяти прибора, после номера 255
		public static byte[] getArrByteFromString(string str)
		{
			// All 17 bytes start as 255; at most 15 are overwritten, so the last two always stay
			// 255.
			byte[] arr = fillArrayByte(new byte[17], 255);
			for (int i = 0; i < str.Length && i < 15; i++)
			{
				if (str[i] == '+')
				{
					arr[i] = 251;
				}
				else if (str[i] == 'W' || str[i] == 'w')
				{
					arr[i] = 238;
				}
				else if (str[i] != '\0')
				{
					// Any other character is stored as its offset from '0', e.g. '7' gives 7; '\0'
					// keeps 255, so output of getStringFromArrBytesPhone converts back to the same
					// bytes.
					arr[i] = (byte)(str[i] - '0');
				}
			}
			return arr;
		}

		#endregion

		#region Коды Лавины

		// КОД_ТИПА_КАНАЛА Лавины (1 - ГТС, 2 - GSM, 3 - IP) -> тип канала конфигурации (0 - ТФОП, 255 - моб., 2 - цифровой ИП)
		public static int convertIdCanalRaldadorToConf(int idCanal)
		{
			// Unknown channel codes return -1.
			switch (idCanal)
			{
				case 1:
					return 0;
				case 2:
					return 255;
				case 3:
					return 2;
			}
			return -1;
		}

		// класс элемента карты -> IDClass таблицы ТИП_ЭЛЕМЕНТА (2 - прибор, 3 - раздел, 4 - зона, 28 - датчик)
		public static int getTypeTableOfEll(int idClass)
		{
			// Every class other than 29, 33 and 34 counts as a sensor.
			switch (idClass)
			{
				case 34:
					return 2;
				case 33:
					return 3;
				case 29:
					return 4;
			}
			return 28;
		}

		// класс элемента карты конфигурации (тип датчика или 29, 33, 34) -> КОД_ТИПА_ЭЛЕМЕНТА Лавины
		public static int convertTypeDeviceConfOfRaldador(int idClass)
		{
			// Only Prizma2M changes (5 gives 2); every other listed code maps to itself, and
			// unlisted codes pass through unchanged.
			switch ((DeviceRele)idClass)
			{
				case DeviceRele.Polus2:
					return 1;
				case DeviceRele.Prizma2:
				case DeviceRele.Prizma2M:
					return 2;
				case DeviceRele.Rapid2:
					return 3;
				case DeviceRele.DIP2:
					return 4;
				case DeviceRele.IPR2:
					return 36;
				case DeviceRele.Pribor:
					return 34;
				case DeviceRele.Razdel:
					return 33;
				case DeviceRele.Zona:
					return 29;
			}
			return idClass;
		}

		// КОД_ТИПА_ДАТЧИКА Лавины -> тип устройства конфигурации (прибор хранит код Лавины)
		public static int convertTypeDeviceRaldadorOfConf(int idTypeDevice)
		{
			// Identity conversion: the code is returned as given.
			return idTypeDevice;
		}

		#endregion

		#region Карты

		public static byte[] Serializ(GraphSchema shema)
		{
			MemoryStream ms = new MemoryStream();
			// BinaryFormatter requires GraphSchema and everything it references to be
			// serializable.
			new BinaryFormatter().Serialize(ms, shema);
			return ms.ToArray();
		}

		public static GraphSchema DeSerializ(byte[] arr)
		{
			// Throws if the bytes do not hold a serialized GraphSchema.
			return (GraphSchema)new BinaryFormatter().Deserialize(new MemoryStream(arr));
		}

		// пустая таблица связей элементов карты (столбцы, с которыми работает GraphPanel)
		public static DataTable fillTableRelay()
		{
			// Column names and types must match what GraphPanel reads; the names, "IdExamle"
			// included, are keys.
			DataTable table = new DataTable();
			table.Columns.Add("IdElement", typeof(int));
			table.Columns.Add("IdClassOfElement", typeof(int));
			table.Columns.Add("IdExamle", typeof(int));
			table.Columns.Add("IdClassOfExamle", typeof(int));
			table.Columns.Add("Status", typeof(int));
			table.Columns.Add("ToolTipText", typeof(string));
			table.Columns.Add("DescrTextRTF", typeof(string));
			table.Columns.Add("State", typeof(int));
			return table;
		}

		#endregion
	}
}
