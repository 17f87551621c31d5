/*
 * Loads and saves a battery-failure event tied to a device. The id constructor reads the matching
 * row of the qEvBatteryFail view, keeps it in the inherited row field and copies each non-NULL
 * column into the fields declared by Event, EvCon and EvDev. WriteToDatabase turns those fields
 * into named procedure arguments and calls InsertEvBatteryFail or UpdateEvBatteryFail depending on
 * ID, returning the integer the procedure returns.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class EvBatteryFail : EvDev
	{
		#region Поля


		#endregion
		
		#region Конструкторы

		public EvBatteryFail() {}

		public EvBatteryFail(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			// With no matching row the loop never runs: row stays null and every field keeps its
			// default, so ID is 0 and a later WriteToDatabase would insert.
			DataTable table = db.SelectTableQuery("Select * from [qEvBatteryFail] where ID =" + id);
			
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

				if (row["IDConcentrator"] != DBNull.Value)
					IDConcentrator = (int)row["IDConcentrator"];

				if (row["IDConComm"] != DBNull.Value)
					IDConCom = (int)row["IDConComm"];

				if (row["IDConChannel"] != DBNull.Value)
					IDConChannel = (int)row["IDConChannel"];

				if (row["IDDevice"] != DBNull.Value)
					IDDevice = (int)row["IDDevice"];

				if (row["IDCommunicator"] != DBNull.Value)
					IDCommunicator = (int)row["IDCommunicator"];

				if (row["IDChannel"] != DBNull.Value)
					IDChannel = (int)row["IDChannel"];

				if (row["IDObject"] != DBNull.Value)
					IDObject = (int)row["IDObject"];
			}
		}
				#endregion

		#region Свойства


		#endregion

		#region Методы
		
		public override int WriteToDatabase()
		{			
			int result = 0;
			
			string procname = "EvBatteryFail";
			
			string fields = "@ID = "+ID+", @IDClass = "+IDClass+", @Caption = "+SqlString(Caption)+", @State = "+State+", @EventTime = "+SqlDate(EventTime)+", @IDConcentrator = "+IDConcentrator+", @IDConCom = "+IDConCom+", @IDConChannel = "+IDConChannel+", @IDDevice = "+IDDevice+", @IDCommunicator = "+IDCommunicator+", @IDChannel = "+IDChannel+", @IDObject = "+IDObject;
			
			// For example, ID 0 gives InsertEvBatteryFail and ID 42 gives UpdateEvBatteryFail;
			// both receive the same argument list, including @ID.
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
