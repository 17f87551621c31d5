using System;

namespace Ixtario.Classes 
{
	//
	// Класс для устройства ОПС
	//
	public class Device: Module {
		//
		// СТРУКТУРЫ
		//
		public enum Condition_Enum
		{
			Norm = 166,
			Fault = 167,
			Offline = 170
		}

		//
		// ПЕРЕМЕННЫЕ
		//
		public   short  DeviceNumber;
		public   int    CommCount;
		public   string DeviceDescription;
		public   int    SerialNumber;
		public   DateTime ProductionDate;


		//
		// ФУНКЦИИ КЛАССА
		//
		public Device() {
		}
		public Device(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qDevice] where ID =" + id);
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

		/// <summary>
		/// Состояние устройства
		/// </summary>
		public override int _Condition {
			get { return Condition;}
			set { Condition = value; }
		}
		/// <summary>
		/// Системный номер устройства
		/// </summary>
		public override   short _Number {
			get { return Number;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckDeviceNumber](" + strCheck + ")");
				if (result > 0) Number = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// Системный адрес устройства
		/// </summary>
		public virtual   short _DeviceNumber {
			get { return DeviceNumber;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckDeviceDeviceNumber](" + strCheck + ")");
				if (result > 0) DeviceNumber = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// Счетчик связи с объектом
		/// </summary>
		public   int _CommCount {
			get { return (int)row[""];}
		}
		/// <summary>
		/// Описание оборудования
		/// </summary>
		public   string _DeviceDescription {
			get { return DeviceDescription;}
			set { DeviceDescription = value; }
		}
		/// <summary>
		/// Серийный номер
		/// </summary>
		public   int _SerialNumber {
			get { return SerialNumber;}
			set { SerialNumber = value; }
		}
		/// <summary>
		/// Дата изготовления
		/// </summary>
		public   DateTime _ProductionDate {
			get { return ProductionDate;}
			set { ProductionDate = value; }
		}
	} // Device
	//
	// Класс для ConComputer (Конц)
	//
	public sealed class ConComputer: Concentrator {
		//
		// ФУНКЦИИ КЛАССА
		//
		public ConComputer() {
		}
		public ConComputer(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qConComputer] where ID =" + id);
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
		// СОХРАНЕНИЕ ОБЪЕКТА В БАЗЕ ДАННЫХ
		//
		public override int WriteToDatabase() {
			int result = 0;
			// Запись в таблицу "ConComputer"
			string strProcName = "ConComputer";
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
				", @ProductionDate = " + SqlDate(ProductionDate);
			if (ID == 0) 
				 strProcName = "Insert" + strProcName;
			else strProcName = "Update" + strProcName;
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcName + "] " + strArg + "; Select @id");
			return result;
		}
	} // ConComputer
} // Ixtario.Classes
