/*
 * Byte helpers for packets: read the error code and the offset, and compute the checksum.
 */
namespace SettingPribors.Objects
{
	internal class actionPocket
	{
		public static int codeError(byte[] arrByte)
		{
			return int.Parse(arrByte[2].ToString());
		}

		public static int markInArr(byte[] arrByte)
		{
			// A byte 3 value of 3 gives 3*16-16 = 32.
			return int.Parse(arrByte[3].ToString()) * 16 - 16;
		}

		public static int calcCheckSumm(byte[] bt)
		{
			int num = 0;
			for (int i = 0; i < bt.Length - 1; i++)
			{
				num += bt[i];
			}
			// Sums every byte except the last, which holds the checksum. For 7,255,61,0,0,1 the
			// sum is 324, its low byte is 68, and the result is 187.
			return 255 - (num & 0xFF);
		}

		public static byte[] testByte()
		{
			return new byte[4]
			{
				132,
				byte.MaxValue,
				100,
				24
			};
		}
	}
}
