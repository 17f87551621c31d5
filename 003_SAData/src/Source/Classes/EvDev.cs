/*
 * Loads one device event from the qEvDev query by ID and links it to a device, communicator,
 * channel and object. The constructor copies each non-null column into the inherited event fields
 * and the four link IDs. Each link ID setter sends the record ID and the proposed value to a
 * database check function, and keeps the value only when that function returns a positive number.
 * Each parent property builds the linked object from its current ID on first read and caches it.
 * The cache is not cleared when that ID later changes.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
	public class EvDev : EvCon
	{
		#region Поля
		public int IDDevice;
		public int IDCommunicator;
		public int IDChannel;
		public int IDObject;
		
		/// <summary>
		/// Caches filled by the matching _Parent_ properties; null means not loaded yet.
		/// </summary>
		private Device Parent_Device = null;
		private CommObj Parent_CommObj = null;
		private Channel Parent_Channel = null;
		private Object Parent_Object = null;
		#endregion

		#region Конструкторы

		public EvDev() {}

		public EvDev(int id, SqlServerDatabase connectdb)
		{
			db = connectdb;
			
			// If no row matches, every field keeps its default (0 or null); if several match, the
			// last row's values win.
			DataTable table = db.SelectTableQuery("Select * from [qEvDev] where ID =" + id);
			
			foreach (DataRow rowRow in table.Rows)
			{
				row = rowRow;
				
				if (row["ID"] != DBNull.Value)
					ID = (int)row["ID"];

				if (row["IDClass"] != DBNull.Value)
					IDClass = (int)row["IDClass"];

				if (row["Caption"] != DBNull.Value)
					Caption = (String)row["Caption"];

				// Unboxing casts need the exact stored type, so State must come back as a byte and
				// the ID columns as int.
				if (row["State"] != DBNull.Value)
					State = (byte)row["State"];

				if (row["EventTime"] != DBNull.Value)
					EventTime = (DateTime)row["EventTime"];

				if (row["IDConcentrator"] != DBNull.Value)
					IDConcentrator = (int)row["IDConcentrator"];

				// The IDConComm column is stored in IDConCom.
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
		
		public int _IDDevice
		{
			get { return IDDevice; }
			set
			{
				// For ID 12 and value 5 this gives "12, 5", so the query reads Select
				// [dbo].[CheckEvDevIDDevice](12, 5).
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDDevice]("+param+")");
				
				// A zero or negative result leaves IDDevice unchanged and raises no error.
				if (isChanged > 0) {
					IDDevice = value;
				}
			}
		}
		
		public Device _Parent_Device
		{
			get
			{
				if (Parent_Device == null)
				{
					Parent_Device = new Device(IDDevice, db);
				}
				return Parent_Device;
			}
			// Assignments are ignored; the parent is only ever built from IDDevice.
			set { }
		}
		
		public int _IDCommunicator
		{
			get { return IDCommunicator; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDCommunicator]("+param+")");
				
				if (isChanged > 0) {
					IDCommunicator = value;
				}
			}
		}
		
		public CommObj _Parent_CommObj
		{
			get
			{
				if (Parent_CommObj == null)
				{
					Parent_CommObj = new CommObj(IDCommunicator, db);
				}
				return Parent_CommObj;
			}
			set { }
		}
		
		public int _IDChannel
		{
			get { return IDChannel; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDChannel]("+param+")");
				
				if (isChanged > 0) {
					IDChannel = value;
				}
			}
		}
		
		public Channel _Parent_Channel
		{
			get
			{
				if (Parent_Channel == null)
				{
					Parent_Channel = new Channel(IDChannel, db);
				}
				return Parent_Channel;
			}
			set { }
		}
		
		public int _IDObject
		{
			get { return IDObject; }
			set
			{
				string param = ID + ", " + value;
				
				Int32 isChanged = db.ExecuteProcedure("Select [dbo].[CheckEvDevIDObject]("+param+")");
				
				if (isChanged > 0) {
					IDObject = value;
				}
			}
		}
		
		public Object _Parent_Object
		{
			get
			{
				if (Parent_Object == null)
				{
					Parent_Object = new Object(IDObject, db);
				}
				return Parent_Object;
			}
			set { }
		}

		#endregion

		#region Методы
		#endregion
	}
}
