/*
 * Describes one input line by its id, with a list of NV entries and numeric settings. _delSir,
 * _delSirZv and _silent start at -1 and _nameZone starts empty.
 */
using System.Collections.Generic;

namespace SettingPribors
{
	public class LinesIN
	{
		/// <summary>
		/// The constructor creates this list empty, but the setter can replace it with any list,
		/// null included.
		/// </summary>
		private List<NV> nv;

		private int delSir = -1;

		private int delSirZv = -1;

		private int silent = -1;

		private string nameZone = "";

		public List<NV> _arrNV
		{
			get
			{
				return nv;
			}
			set
			{
				nv = value;
			}
		}

		public string _typeControl { get; set; }

		public int _idLine { get; set; }

		public int _typeLine { get; set; }

		public string _nameZone
		{
			get
			{
				return nameZone;
			}
			set
			{
				nameZone = value;
			}
		}

		public int _delSir
		{
			get
			{
				return delSir;
			}
			set
			{
				delSir = value;
			}
		}

		public int _delSirZv
		{
			get
			{
				return delSirZv;
			}
			set
			{
				delSirZv = value;
			}
		}

		public int _delSet { get; set; }

		public int _silent
		{
			get
			{
				return silent;
			}
			set
			{
				silent = value;
			}
		}

		public int _mode { get; set; }

		public int _numPcnFault { get; set; }

		public int _notm { get; set; }

		public int _partition { get; set; }

		/// <summary>
		/// Only _arrNV and _idLine are set here. The auto-properties keep their default of 0.
		/// </summary>
		public LinesIN(int idLine)
		{
			nv = new List<NV>();
			_idLine = idLine;
		}
	}
}
