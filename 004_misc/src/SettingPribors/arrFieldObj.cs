/*
 * Describes one parameter: field name, display name, edit flag, value type, limits with aliases,
 * step, size, query text, comment and class id.
 */
namespace SettingPribors
{
	public class arrFieldObj
	{
		private string nameField;

		private string name;

		public bool _isEdit { get; set; }

		public int _idParamm { get; set; }

		public string _name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string _nameField
		{
			get
			{
				return nameField;
			}
			set
			{
				nameField = value;
			}
		}

		public int _typeValue { get; set; }

		public int _minValue { get; set; }

		public string _minValueAlias { get; set; }

		public int _maxValue { get; set; }

		public string _maxValueAlias { get; set; }

		public int _stepValue { get; set; }

		public int _sizeValuel { get; set; }

		public string _query { get; set; }

		public string _comment { get; set; }

		public int _classId { get; set; }

		/// <summary>
		/// Only the two names are set here. The ints start at 0, the other strings at null and
		/// _isEdit at false.
		/// </summary>
		public arrFieldObj(string nameField, string Name)
		{
			this.nameField = nameField;
			name = Name;
		}
	}
}
