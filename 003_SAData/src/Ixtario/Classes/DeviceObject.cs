using System;

namespace Ixtario.Classes 
{
	//
	// Класс для контролируемого объекта ОПС
	//
	public class DeviceObject: Device {
		//
		// СТРУКТУРЫ
		//
		public enum EventAuding_Enum
		{
			No = 114,
			Yes = 115
		}

		//
		// ПЕРЕМЕННЫЕ
		//
		public   byte   EventAuding;


		//
		// ФУНКЦИИ КЛАССА
		//
		public DeviceObject() {
		}
		public DeviceObject(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qDeviceObject] where ID =" + id);
			foreach (System.Data.DataRow r in dataTable.Rows) {
				row = r;
				// Читаем поле "ID"
				if (row["ID"] != System.DBNull.Value) {
					ID = (int)row["ID"];
				}
				// Читаем поле "IDClass"
				if (row["IDClass"] != System.DBNull.Value) {
					IDClass = (int)row["IDClass"];
				}
				// Читаем поле "Caption"
				if (row["Caption"] != System.DBNull.Value) {
					Caption = (string)row["Caption"];
				}
				// Читаем поле "State"
				if (row["State"] != System.DBNull.Value) {
					State = (byte)row["State"];
				}
				// Читаем поле "ChangeDate"
				if (row["ChangeDate"] != System.DBNull.Value) {
					ChangeDate = (System.DateTime)row["ChangeDate"];
				}
				// Читаем поле "CreateDate"
				if (row["CreateDate"] != System.DBNull.Value) {
					CreateDate = (System.DateTime)row["CreateDate"];
				}
				// Читаем поле "Condition"
				if (row["Condition"] != System.DBNull.Value) {
					Condition = (int)row["Condition"];
				}
				// Читаем поле "ConditionTime"
				if (row["ConditionTime"] != System.DBNull.Value) {
					ConditionTime = (System.DateTime)row["ConditionTime"];
				}
				// Читаем поле "Number"
				if (row["Number"] != System.DBNull.Value) {
					Number = (short)row["Number"];
				}
				// Читаем поле "IDDevice"
				if (row["IDDevice"] != System.DBNull.Value) {
					IDDevice = (int)row["IDDevice"];
				}
				// Читаем поле "Address"
				if (row["Address"] != System.DBNull.Value) {
					Address = (int)row["Address"];
				}
				// Читаем поле "DeviceNumber"
				if (row["DeviceNumber"] != System.DBNull.Value) {
					DeviceNumber = (short)row["DeviceNumber"];
				}
				// Читаем поле "CommCount"
				if (row[""] != System.DBNull.Value) {
					CommCount = (int)row[""];
				}
				// Читаем поле "DeviceDescription"
				if (row["DeviceDescription"] != System.DBNull.Value) {
					DeviceDescription = (string)row["DeviceDescription"];
				}
				// Читаем поле "SerialNumber"
				if (row["SerialNumber"] != System.DBNull.Value) {
					SerialNumber = (int)row["SerialNumber"];
				}
				// Читаем поле "ProductionDate"
				if (row["ProductionDate"] != System.DBNull.Value) {
					ProductionDate = (System.DateTime)row["ProductionDate"];
				}
				// Читаем поле "EventAuding"
				if (row["EventAuding"] != System.DBNull.Value) {
					EventAuding = (byte)row["EventAuding"];
				}
			}
		}


		//
		// ОБРАБОТЧИКИ СВОЙСТВ
		//

		/// <summary>
		/// Тип оборудования
		/// </summary>
		public override   int _IDClass {
			get { return IDClass;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckDeviceObjectIDClass](" + strCheck + ")");
				if (result > 0) IDClass = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// Системный адрес устройства
		/// </summary>
		public override   short _DeviceNumber {
			get { return DeviceNumber;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckDeviceObjectDeviceNumber](" + strCheck + ")");
				if (result > 0) DeviceNumber = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// Оповещать о событиях
		/// </summary>
		public   byte _EventAuding {
			get { return EventAuding;}
			set { EventAuding = (byte)value; }
		}
	} // DeviceObject
	//
	// Класс для контролируемого объекта (Пожар)
	//
	public class DeviceFire: DeviceObject {
		//
		// ПЕРЕМЕННЫЕ
		//
		public   short  TestInterval;
		public   int    ProgramSession;


		//
		// ФУНКЦИИ КЛАССА
		//
		public DeviceFire() {
		}
		public DeviceFire(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qDeviceFire] where ID =" + id);
			foreach (System.Data.DataRow r in dataTable.Rows) {
				row = r;
				// Читаем поле "ID"
				if (row["ID"] != System.DBNull.Value) {
					ID = (int)row["ID"];
				}
				// Читаем поле "IDClass"
				if (row["IDClass"] != System.DBNull.Value) {
					IDClass = (int)row["IDClass"];
				}
				// Читаем поле "Caption"
				if (row["Caption"] != System.DBNull.Value) {
					Caption = (string)row["Caption"];
				}
				// Читаем поле "State"
				if (row["State"] != System.DBNull.Value) {
					State = (byte)row["State"];
				}
				// Читаем поле "ChangeDate"
				if (row["ChangeDate"] != System.DBNull.Value) {
					ChangeDate = (System.DateTime)row["ChangeDate"];
				}
				// Читаем поле "CreateDate"
				if (row["CreateDate"] != System.DBNull.Value) {
					CreateDate = (System.DateTime)row["CreateDate"];
				}
				// Читаем поле "Condition"
				if (row["Condition"] != System.DBNull.Value) {
					Condition = (int)row["Condition"];
				}
				// Читаем поле "ConditionTime"
				if (row["ConditionTime"] != System.DBNull.Value) {
					ConditionTime = (System.DateTime)row["ConditionTime"];
				}
				// Читаем поле "Number"
				if (row["Number"] != System.DBNull.Value) {
					Number = (short)row["Number"];
				}
				// Читаем поле "IDDevice"
				if (row["IDDevice"] != System.DBNull.Value) {
					IDDevice = (int)row["IDDevice"];
				}
				// Читаем поле "Address"
				if (row["Address"] != System.DBNull.Value) {
					Address = (int)row["Address"];
				}
				// Читаем поле "DeviceNumber"
				if (row["DeviceNumber"] != System.DBNull.Value) {
					DeviceNumber = (short)row["DeviceNumber"];
				}
				// Читаем поле "CommCount"
				if (row[""] != System.DBNull.Value) {
					CommCount = (int)row[""];
				}
				// Читаем поле "DeviceDescription"
				if (row["DeviceDescription"] != System.DBNull.Value) {
					DeviceDescription = (string)row["DeviceDescription"];
				}
				// Читаем поле "SerialNumber"
				if (row["SerialNumber"] != System.DBNull.Value) {
					SerialNumber = (int)row["SerialNumber"];
				}
				// Читаем поле "ProductionDate"
				if (row["ProductionDate"] != System.DBNull.Value) {
					ProductionDate = (System.DateTime)row["ProductionDate"];
				}
				// Читаем поле "EventAuding"
				if (row["EventAuding"] != System.DBNull.Value) {
					EventAuding = (byte)row["EventAuding"];
				}
				// Читаем поле "TestInterval"
				if (row["TestInterval"] != System.DBNull.Value) {
					TestInterval = (short)row["TestInterval"];
				}
				// Читаем поле "ProgramSession"
				if (row["ProgramSession"] != System.DBNull.Value) {
					ProgramSession = (int)row["ProgramSession"];
				}
			}
		}


		//
		// ОБРАБОТЧИКИ СВОЙСТВ
		//

		public   short _TestInterval {
			get { return TestInterval;}
			set { TestInterval = value; }
		}
		/// <summary>
		/// SessionCurrent
		/// </summary>
		public   int _ProgramSession {
			get { return ProgramSession;}
			set { ProgramSession = value; }
		}
	} // DeviceFire
} // Ixtario.Classes
