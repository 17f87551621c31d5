/*
 * Post record tied to a department, loaded from one qPost row with each non-null column copied
 * into inherited entity fields, IDDepartment and Name. _IDDepartment accepts a value only after a
 * positive database check result. _Parent_Department lazily loads and caches the Department for
 * the ID current at first read. WriteToDatabase turns the fields into a stored procedure call.
 */
using System;
using System.Data;
using System.Globalization;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class Post : Entity
	{
		#region Поля

		public int IDDepartment;
		public String Name;
		
		private Department Parent_Department = null;

		#endregion
		
		#region Конструкторы

		public Post() {}

		public Post(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			DataTable table = db.SelectTableQuery("Select * from [qPost] where ID =" + id);
			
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

				if (row["ChangeDate"] != DBNull.Value)
					ChangeDate = (DateTime)row["ChangeDate"];

				if (row["CreateDate"] != DBNull.Value)
					CreateDate = (DateTime)row["CreateDate"];

				if (row["IDDepartment"] != DBNull.Value)
					IDDepartment = (int)row["IDDepartment"];

				if (row["Name"] != DBNull.Value)
					Name = (String)row["Name"];
			}
		}
				#endregion

		#region Свойства
		
		public int _IDDepartment
		{
			get { return IDDepartment; }
			set
			{
				string param = ID + ", " + value;
				
				// For ID 4 and value 9 the query reads Select [dbo].[CheckPostIDDepartment](4, 9).
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckPostIDDepartment]("+param+")");
				
				if (isChanged > 0) {
					IDDepartment = value;
				}
			}
		}
		
		public Department _Parent_Department
		{
			get
			{
				if (Parent_Department == null)
				{
					Parent_Department = new Department(IDDepartment, db);
				}
				return Parent_Department;
			}
			set { }
		}
		
		public String _Name
		{
			get { return Name; }
			set { Name = value; }
		}

		#endregion

		#region Методы
		
		public override int WriteToDatabase()
		{			
			int result = 0;
			
			string procname = "Post";
			
			// Caption is not among the parameters sent; Name goes through SqlString and both dates
			// through SqlDate.
			string fields = "@ID = "+ID+", @IDClass = "+IDClass+", @State = "+State+", @ChangeDate = "+SqlDate(ChangeDate)+", @CreateDate = "+SqlDate(CreateDate)+", @IDDepartment = "+IDDepartment+", @Name = "+SqlString(Name);
			
			// ID 0 marks a record not yet stored and gives InsertPost; any other ID gives
			// UpdatePost.
			if (ID == 0)
				procname = "Insert" + procname;
			else
				procname = "Update" + procname;
			
			// The batch captures the procedure's return value in @id and selects it, so result is
			// whatever ExecuteProcedure reads back from that select.
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+procname+"] "+fields+"; Select @id");
			
			return result;
		}
		
		/// <summary>
		/// Same quoting as Event.SqlString: null gives NULL and apostrophes are doubled.
		/// </summary>
		private static string SqlString(String value)
		{
			if (value == null)
				return "NULL";
			return "N'" + value.Replace("'", "''") + "'";
		}
		
		private static string SqlDate(DateTime value)
		{
			return "'" + value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "'";
		}
		
		#endregion
	}
}
