using System;

namespace Ixtario.Classes 
{
	//
	// Класс для Concentrator
	//
	public class Concentrator: Device {
		//
		// ФУНКЦИИ КЛАССА
		//
		public Concentrator() {
		}
		public Concentrator(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qConcentrator] where ID =" + id);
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
			}
		}


		//
		// ОБРАБОТЧИКИ СВОЙСТВ
		//
		public override   int _IDClass {
			get { return IDClass;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckConcentratorIDClass](" + strCheck + ")");
				if (result > 0) IDClass = value; // все равно записать не получится
			}
		}
		public override   short _DeviceNumber {
			get { return DeviceNumber;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckConcentratorDeviceNumber](" + strCheck + ")");
				if (result > 0) DeviceNumber = value; // все равно записать не получится
			}
		}
	} // Concentrator
	//
	// Класс для ConGranitL1 (ConGranitL20)
	//
	public class ConGranitL1: Concentrator {
		//
		// ПЕРЕМЕННЫЕ
		//
		public   byte   ComPort;


		//
		// ФУНКЦИИ КЛАССА
		//
		public ConGranitL1() {
		}
		public ConGranitL1(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qConGranitL1] where ID =" + id);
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
				// Читаем поле "ComPort"
				if (row["ComPort"] != System.DBNull.Value) {
					ComPort = (byte)row["ComPort"];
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
				int result = db.ExecuteProcedure("Select [dbo].[CheckConGranitL1IDClass](" + strCheck + ")");
				if (result > 0) IDClass = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// ID порта
		/// </summary>
		public   byte _ComPort {
			get { return ComPort;}
			set { ComPort = (byte)value; }
		}

		//
		// СОХРАНЕНИЕ ОБЪЕКТА В БАЗЕ ДАННЫХ
		//
		public override int WriteToDatabase() {
			int result = 0;
			// Запись в таблицу "ConGranitL1"
			string strProcName = "ConGranitL1";
			string strArg = 
				"@ID = " + ID + 
				", @IDClass = " + IDClass + 
				", @State = " + State + 
				", @ChangeDate = " + SqlDate(ChangeDate) +
				", @CreateDate = " + SqlDate(CreateDate) + 
				", @Condition = " + Condition +
				", @ConditionTime = " + SqlDate(ConditionTime) +
				", @Number = " + Number +
				", @IDDevice = " + IDDevice +
				", @Address = " + Address +
				", @DeviceNumber = " + DeviceNumber +
				", @CommCount = " + CommCount +
				", @DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") +
				", @SerialNumber = " + SerialNumber +
				", @ProductionDate = " + SqlDate(ProductionDate) +
				", @ComPort = " + ComPort;
			if (ID == 0) 
				 strProcName = "Insert" + strProcName;
			else strProcName = "Update" + strProcName;
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcName + "] " + strArg + "; Select @id");
			return result;
		}
	} // ConGranitL1
	//
	// Класс для ConGranitL2
	//
	public sealed class ConGranitL2: ConGranitL1 {
		//
		// ФУНКЦИИ КЛАССА
		//
		public ConGranitL2() {
		}
		public ConGranitL2(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qConGranitL2] where ID =" + id);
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
				// Читаем поле "ComPort"
				if (row["ComPort"] != System.DBNull.Value) {
					ComPort = (byte)row["ComPort"];
				}
			}
		}


		//
		// СОХРАНЕНИЕ ОБЪЕКТА В БАЗЕ ДАННЫХ
		//
		public override int WriteToDatabase() {
			int result = 0;
			// Запись в таблицу "ConGranitL2"
			string strProcName = "ConGranitL2";
			string strArg = 
				"@ID = " + ID + 
				", @IDClass = " + IDClass + 
				", @State = " + State + 
				", @ChangeDate = " + SqlDate(ChangeDate) +
				", @CreateDate = " + SqlDate(CreateDate) + 
				", @Condition = " + Condition +
				", @ConditionTime = " + SqlDate(ConditionTime) +
				", @Number = " + Number +
				", @IDDevice = " + IDDevice +
				", @Address = " + Address +
				", @DeviceNumber = " + DeviceNumber +
				", @CommCount = " + CommCount +
				", @DeviceDescription = " + (DeviceDescription == null ? "NULL" : "N'" + DeviceDescription.Replace("'", "''") + "'") +
				", @SerialNumber = " + SerialNumber +
				", @ProductionDate = " + SqlDate(ProductionDate) +
				", @ComPort = " + ComPort;
			if (ID == 0) 
				 strProcName = "Insert" + strProcName;
			else strProcName = "Update" + strProcName;
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcName + "] " + strArg + "; Select @id");
			return result;
		}
	} // ConGranitL2
} // Ixtario.Classes
