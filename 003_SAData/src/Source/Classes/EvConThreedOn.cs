/*
 * Loads and saves an EvConThreedOn event, the same shape as EvConThreedOff but bound to the
 * qEvConThreedOn view and the InsertEvConThreedOn and UpdateEvConThreedOn procedures. The
 * constructor fills the inherited fields from the non-NULL columns of the row whose ID matches,
 * and WriteToDatabase sends those eight fields back.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class EvConThreedOn : EvCon
	{
		#region Поля


		#endregion
		
		#region Конструкторы

		public EvConThreedOn() {}

		public EvConThreedOn(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			DataTable table = db.SelectTableQuery("Select * from [qEvConThreedOn] where ID =" + id);
			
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

				// EventTime keeps its full precision here, but SqlDate drops fractional seconds
				// when it is written back.
				if (row["EventTime"] != DBNull.Value)
					EventTime = (DateTime)row["EventTime"];

				if (row["IDConcentrator"] != DBNull.Value)
					IDConcentrator = (int)row["IDConcentrator"];

				if (row["IDConComm"] != DBNull.Value)
					IDConCom = (int)row["IDConComm"];

				if (row["IDConChannel"] != DBNull.Value)
					IDConChannel = (int)row["IDConChannel"];
			}
		}
				#endregion

		#region Свойства


		#endregion

		#region Методы
				
		public override int WriteToDatabase()
		{			
			int result = 0;
			
			string procname = "EvConThreedOn";
			
			string fields = "@ID = "+ID+", @IDClass = "+IDClass+", @Caption = "+SqlString(Caption)+", @State = "+State+", @EventTime = "+SqlDate(EventTime)+", @IDConcentrator = "+IDConcentrator+", @IDConCom = "+IDConCom+", @IDConChannel = "+IDConChannel;
			
			// ID 0 selects InsertEvConThreedOn, any other value UpdateEvConThreedOn.
			if (ID == 0)
				procname = "Insert" + procname;
			else
				procname = "Update" + procname;
			
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+procname+"] "+fields+"; Select @id");
			
			return result;
		}
		
		#endregion
	}
}
