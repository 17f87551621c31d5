using System;

namespace Ixtario.Classes 
{
	//
	// Класс для устройства ОПС
	//
	public class Module: MonitoredEntity {
		//
		// ПЕРЕМЕННЫЕ
		//
		public   short  Number;
		public   int    IDDevice;
		public   int    Address;


		//
		// ФУНКЦИИ КЛАССА
		//
		public Module() {
		}
		public Module(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qModule] where ID =" + id);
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
			}
		}


		//
		// ОБРАБОТЧИКИ СВОЙСТВ
		//

		/// <summary>
		/// Системный номер модуля
		/// </summary>
		public virtual   short _Number {
			get { return Number;}
			set { 
				string strCheck = ID + ", " + value;
				int result = db.ExecuteProcedure("Select [dbo].[CheckModuleNumber](" + strCheck + ")");
				if (result > 0) Number = value; // все равно записать не получится
			}
		}
		/// <summary>
		/// Устройство, в составе которого модуль
		/// </summary>
		public virtual   int _IDDevice {
			get { return IDDevice;}
			set { }
		}
		/// <summary>
		/// Адрес модуля
		/// </summary>
		public virtual   int _Address {
			get { return Address;}
		}
	} // Module
} // Ixtario.Classes
