using System;

namespace Ixtario.Classes 
{
	//
	// Класс для мобильного устройства
	//
	public class Mobile: MonitoredEntity {
		//
		// СТРУКТУРЫ
		//
		public enum SenderType_Enum
		{
			GlobalSat = 187
		}

		//
		// ПЕРЕМЕННЫЕ
		//
		public int      SenderType;
		public string   IMEI;
		public float    Longitude;
		public float    Latitude;


		//
		// ФУНКЦИИ КЛАССА
		//
		public Mobile() {
		}
		public Mobile(int id, Ixtario.DataBase.SqlServerDatabase connectdb) {
			db = connectdb;
			// With no matching row the fields stay at their defaults and ID stays 0, so
			// WriteToDatabase would insert.
			System.Data.DataTable dataTable = db.SelectTableQuery("Select * from [qMobile] where ID =" + id);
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
				// Читаем поле "SenderType"
				if (row["SenderType"] != System.DBNull.Value) {
					SenderType = (int)row["SenderType"];
				}
				// Читаем поле "IMEI"
				if (row["IMEI"] != System.DBNull.Value) {
					IMEI = (string)row["IMEI"];
				}
				// Читаем поле "Longitude"
				if (row["Longitude"] != System.DBNull.Value) {
					// Unboxing to float needs an SQL real column. A float(53) column arrives as
					// double and this cast throws.
					Longitude = (float)row["Longitude"];
				}
				// Читаем поле "Latitude"
				if (row["Latitude"] != System.DBNull.Value) {
					Latitude = (float)row["Latitude"];
				}
			}
		}


		//
		// ОБРАБОТЧИКИ СВОЙСТВ
		//

		/// <summary>
		/// Тип оборудования
		/// </summary>
		public   int _SenderType {
			get { return SenderType;}
			set { SenderType = value; }
		}
		/// <summary>
		/// ID устройства в Глобал-Сат
		/// </summary>
		public   string _IMEI {
			get { return IMEI;}
			set { IMEI = value; }
		}
		/// <summary>
		/// Координаты объекта
		/// </summary>
		public   float _Longitude {
			get { return Longitude;}
			set { Longitude = (float)value; }
		}
		/// <summary>
		/// Координаты объекта
		/// </summary>
		public   float _Latitude {
			get { return Latitude;}
			set { Latitude = (float)value; }
		}


		//
		// СОХРАНЕНИЕ ОБЪЕКТА В БАЗЕ ДАННЫХ
		//
		public override int WriteToDatabase() {
			int result = 0;
			// Запись в таблицу "Mobile"
			string strProcName = "Mobile";
			// A null IMEI is sent as NULL. Otherwise single quotes are doubled, so O'1 becomes
			// N'O''1'. The coordinates use InvariantCulture so 37.5 is written with a dot, not
			// "37,5", whose comma would split the argument list.
			string strArg = 
				"@ID = " + ID + 
				", @IDClass = " + IDClass + 
				", @State = " + State + 
				", @ChangeDate = " + SqlDate(ChangeDate) +
				", @CreateDate = " + SqlDate(CreateDate) + 
				", @Condition = " + Condition +
				", @ConditionTime = " + SqlDate(ConditionTime) +
				", @SenderType = " + SenderType +
				", @IMEI = " + (IMEI == null ? "NULL" : "N'" + IMEI.Replace("'", "''") + "'") +
				", @Longitude = " + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture) +
				", @Latitude = " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// ID 0 runs InsertMobile, any other ID runs UpdateMobile.
			if (ID == 0) 
				 strProcName = "Insert" + strProcName;
			else strProcName = "Update" + strProcName;
			result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcName + "] " + strArg + "; Select @id");
			return result;
		}
	} // Mobile
} // Ixtario.Classes
