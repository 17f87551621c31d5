/*
 * Holds one location event: the constructor that takes a connection reads a row from qEvLocation
 * by ID, filling the inherited Event fields and the mobile ID and coordinates, and keeps that
 * connection in db. The IDMobile setter, the lazy mobile getter and WriteToDatabase all go through
 * db, so they need that constructor to have run first. WriteToDatabase sends every field back by
 * calling an Insert or Update procedure.
 */
using System;
using System.Data;
using System.Globalization;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    // Класс определяет тип записи в таблице Event. Наследуется от класса Event.
    public class EvLocation : Ixtario.Classes.Event
    {
        public int IDMobile;
        public float Longitude;
        public float Latitude;
        private Mobile Parent_Mobile;

        public EvLocation()
        {

        }
        /// <summary>
        /// Конструктор объекта EvLocation
        /// </summary>
        /// <param name="id">ID объекта в БД</param>
        /// <param name="connectdb">Подключение к БД</param>
        public EvLocation(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // If no row matches, every field keeps its default, including ID 0, so a later
            // WriteToDatabase inserts a new record.
            DataTable tab = db.SelectTableQuery("Select * from [qEvLocation] where ID =" + id);
            foreach (DataRow dr in tab.Rows)
            {
                this.row = dr;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (string)row["Caption"];
                // These casts unbox, so each column must hold exactly that type (tinyint for
                // State, real for the coordinates), or the cast throws.
                if (row["State"] != DBNull.Value) this.State = (byte)row["State"];
                if (row["EventTime"] != DBNull.Value) this.EventTime = (DateTime)row["EventTime"];
                if (row["IDMobile"] != DBNull.Value) this.IDMobile = (int)row["IDMobile"];
                if (row["Longitude"] != DBNull.Value) this.Longitude = (float)row["Longitude"];
                if (row["Latitude"] != DBNull.Value) this.Latitude = (float)row["Latitude"];
            }
        }       /// <summary>
        /// Ключ мобильного устройства
        /// </summary>
        public int _IDMobile
        {
            get { return IDMobile; }
            set
            {
                string sqlParams = this.ID + ", " + value;
                // The database function decides the change; only a positive result stores the
                // value, otherwise IDMobile stays as it was without an error.
                int res = db.ExecuteProcedure("Select [dbo].[CheckEvLocationIDMobile](" + sqlParams + ")");
                if (res > 0)
                {
                    this.IDMobile = value;
                }
            }
        }
        /// <summary>
        /// Ссылка на мобильное устройство
        /// </summary>
        public Mobile _Parent_Mobile
        {
            get
            {
                // Loaded once from the current IDMobile and then cached.
                if (Parent_Mobile == null) this.Parent_Mobile = new Mobile(IDMobile, db);
                return Parent_Mobile;
            }
            set { Parent_Mobile = value; }
        }
        /// <summary>
        /// Долгота данного события
        /// </summary>
        public float _Longitude
        {
            get { return Longitude; }
            set { Longitude  = (float)value; }
        }

        /// <summary>
        /// Широта данного события
        /// </summary>
        public float _Latitude
        {
            get { return Latitude; }
            set { Latitude = (float)value; }
        }
        #region Public Methods

        public override int WriteToDatabase()
        {
            int result = 0;
            string procName = "EvLocation";
            // Caption quotes are doubled for the N'' literal. Invariant culture keeps a dot as the
            // decimal separator, so 55.75 is written as 55.75 and not 55,75 under a Russian
            // culture.
            string usedParameters = "@ID = " + this.ID + ", @IDClass = " + this.IDClass + ", @Caption = N'" + (this.Caption ?? "").Replace("'", "''") + "', @State = " + this.State + ", @EventTime = '" + this.EventTime.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "', @IDMobile = " + this.IDMobile + ", @Longitude = " + this.Longitude.ToString("R", CultureInfo.InvariantCulture) + ", @Latitude = " + this.Latitude.ToString("R", CultureInfo.InvariantCulture) + "";
            // ID 0 marks a record not yet stored, so InsertEvLocation is called; any other ID
            // calls UpdateEvLocation.
            if (this.ID == 0)
            {
                procName = "Insert" + procName;
            }
            else
            {
                procName = "Update" + procName;
            }
            // The batch selects the procedure's return value. That value is returned as is, and ID
            // is not updated here.
            result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + procName + "] " + usedParameters + "; Select @id");
            return result;
        }
        #endregion
    }
}
