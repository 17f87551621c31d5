/*
 * Zone membership for one partition, held as twelve ints that maskPart packs into four bytes.
 */
using System;

namespace SettingPribors
{
	public class Partition
	{
		public int _index { get; set; }

		public int[] _arrZone { get; set; }

		public byte[] maskPart()
		{
			byte[] array = new byte[4];
			int num = -1;
			for (int i = 0; i < 12; i++)
			{
				if (i % 8 == 0)
				{
					num++;
				}
				// Zones 0-7 go to byte 0 at positions 0-7 and zones 8-11 go to byte 1 at positions
				// 0-3. Bytes 2 and 3 stay zero.
				array[num] = Func.getByteFromInt(array[num], _arrZone[i], i - num * 8);
			}
			return array;
		}

		public Partition(int index)
		{
			_index = index;
			_arrZone = new int[12];
			// Partition 1 starts with all zones at 1; every other partition starts with all zones
			// at 0.
			if (index == 1)
			{
				for (int i = 0; i < _arrZone.Length; i++)
				{
					_arrZone[i] = 1;
				}
			}
		}
	}
}
