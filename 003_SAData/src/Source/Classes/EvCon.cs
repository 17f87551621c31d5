/*
 * Base for events that carry a concentrator, a CommCon link and a channel, adding three ID fields
 * to Event. The id constructor fills them from the qEvCon view. Each _ID property setter asks a
 * database check function, passing the event ID and the proposed value, and stores the value
 * locally only when the function returns a positive number. Each _Parent property builds the
 * related object from its ID on first read and caches it.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class EvCon : Event
	{
		#region Поля

		public int IDConcentrator;
		public int IDConCom;
		public int IDConChannel;
		
		/// <summary>
		/// These caches are filled once by the _Parent getters and are never cleared, so changing
		/// an ID afterwards still returns the previously built object.
		/// </summary>
		private Concentrator Parent_Concentrator = null;
		private CommCon Parent_CommCon = null;
		private Channel Parent_Channel = null;

		#endregion
		
		#region Конструкторы

		public EvCon() {}

		public EvCon(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			DataTable table = db.SelectTableQuery("Select * from [qEvCon] where ID =" + id);
			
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
			}
		}
				#endregion

		#region Свойства
		
		public int _IDConcentrator
		{
			get { return IDConcentrator; }
			set
			{
				// For ID 12 and value 5 the query is Select [dbo].[CheckEvConIDConcentrator](12,
				// 5); a result of 0 or less leaves the field unchanged, and nothing is written to
				// the database here.
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConcentrator]("+param+")");
				
				if (isChanged > 0) {
					IDConcentrator = value;
				}
			}
		}
		
		public Concentrator _Parent_Concentrator
		{
			get
			{
				if (Parent_Concentrator == null)
				{
					Parent_Concentrator = new Concentrator(IDConcentrator, db);
				}
				return Parent_Concentrator;
			}
			// The empty setter discards assignments; the parent is only ever derived from
			// IDConcentrator.
			set { }
		}
		
		public int _IDConCom
		{
			get { return IDConCom; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConCom]("+param+")");
				
				if (isChanged > 0) {
					IDConCom = value;
				}
			}
		}
		
		public CommCon _Parent_CommCon
		{
			get
			{
				if (Parent_CommCon == null)
				{
					Parent_CommCon = new CommCon(IDConCom, db);
				}
				return Parent_CommCon;
			}
			set { }
		}
		
		public int _IDConChannel
		{
			get { return IDConChannel; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvConIDConChannel]("+param+")");
				
				if (isChanged > 0) {
					IDConChannel = value;
				}
			}
		}
		
		public Channel _Parent_Channel
		{
			get
			{
				if (Parent_Channel == null)
				{
					Parent_Channel = new Channel(IDConChannel, db);
				}
				return Parent_Channel;
			}
			set { }
		}

		#endregion

		#region Методы
		
		#endregion
	}
}
