/*
 * Base event record that loads one row from qEvent by ID into public fields. It also supplies SQL
 * literal helpers for subclasses that build command text. The ID and IDClass setters take a new
 * value only when a database check function returns a positive result. WriteToDatabase returns -1
 * here and is virtual so subclasses can do the real saving.
 */
using System;
using System.Data;
using System.Globalization;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class Event
	{
		/// <summary>
		/// The values 157 to 159 all fit in the byte State field.
		/// </summary>
		public enum State_Enum { New = 157, Processing = 158, Closed = 159}
		
		#region Поля

		public Ixtario.DataBase.SqlServerDatabase db;
		public System.Data.DataRow row;
		public int ID;
		public int IDClass;
		public String Caption;
		public byte State;
		public DateTime EventTime;

		#endregion

		#region Конструкторы

		public Event() {}

		public Event(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			DataTable table = db.SelectTableQuery("Select * from [qEvent] where ID =" + id);
			
			foreach (DataRow rowRow in table.Rows)
			{
				row = rowRow;
				
				if (row["ID"] != DBNull.Value)
					ID = (int)row["ID"];

				if (row["IDClass"] != DBNull.Value)
					IDClass = (int)row["IDClass"];

				if (row["Caption"] != DBNull.Value)
					Caption = (String)row["Caption"];

				if (row["State"] != DBNull.Value)
					State = (byte)row["State"];

				if (row["EventTime"] != DBNull.Value)
					EventTime = (DateTime)row["EventTime"];
			}
		}
				#endregion

		#region Свойства
		
		public int _ID
		{
			get { return ID; }
			set
			{
				// The current ID comes first and the proposed value second, so the check sees both
				// before ID is replaced.
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEventID]("+param+")");
				
				if (isChanged > 0) {
					ID = value;
				}
			}
		}
		
		public int _IDClass
		{
			get { return IDClass; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEventIDClass]("+param+")");
				
				if (isChanged > 0) {
					IDClass = value;
				}
			}
		}
		
		public String _Caption
		{
			get { return Caption; }
		}
		
		public byte _State
		{
			get { return State; }
			set { State = value; }
		}
		
		public DateTime _EventTime
		{
			get { return EventTime; }
			set { EventTime = value; }
		}

		#endregion

		#region Методы
		
		public virtual int WriteToDatabase()
		{			
			return -1;
		}
		
		protected static string SqlString(String value)
		{
			// null becomes the bare NULL keyword; otherwise apostrophes are doubled and the text
			// is wrapped as a Unicode literal, so O'Neil becomes N'O''Neil'.
			if (value == null)
				return "NULL";
			return "N'" + value.Replace("'", "''") + "'";
		}
		
		protected static string SqlDate(DateTime value)
		{
			// Invariant culture keeps the digits and separators fixed whatever the thread culture;
			// fractions of a second are dropped.
			return "'" + value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "'";
		}
		
		#endregion
	}
}
