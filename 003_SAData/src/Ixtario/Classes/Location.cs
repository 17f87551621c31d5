/*
 * Address record read from the qLocation view, holding a city reference, street, house and
 * coordinates. _IDCity is checked in the database before it is stored, and _Parent_City loads and
 * caches the City. The street, house and coordinate setters store their value directly.
 * WriteToDatabase sends every field except Caption to InsertLocation when ID is 0, or to
 * UpdateLocation otherwise, and returns the id the procedure gives back.
 */
using System;
using System.Linq;
using Ixtario.DataBase;
using System.Data;


namespace Ixtario.Classes
{
    public class Location : Entity
    {
        public int IDCity;
        public string Street;
        public string House;
        public float Latitude;
        public float Longitude;

        City Parent_City;

        public Location()
        { }

        public Location(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;


            // No row leaves the defaults, several rows keep the last one's values, and DBNull is
            // skipped. Latitude and Longitude unbox as float, so those columns must yield a
            // System.Single.
            DataTable sqlquery = db.SelectTableQuery("Select * from [qLocation] where ID =" + id);
            foreach (DataRow dr in sqlquery.Rows)
            {
                row = dr;
                if (row["ID"] != DBNull.Value) { ID = (int)row["ID"]; };
                if (row["IDClass"] != DBNull.Value) { IDClass = (int)row["IDClass"]; };
                if (row["Caption"] != DBNull.Value) { Caption = (string)row["Caption"]; };
                if (row["State"] != DBNull.Value) { State = (byte)row["State"]; };
                if (row["ChangeDate"] != DBNull.Value) { ChangeDate = (DateTime)row["ChangeDate"]; };
                if (row["CreateDate"] != DBNull.Value) { CreateDate = (DateTime)row["CreateDate"]; };
                if (row["IDCity"] != DBNull.Value) { IDCity = (int)row["IDCity"]; };
                if (row["Street"] != DBNull.Value) { Street = (string)row["Street"]; };
                if (row["House"] != DBNull.Value) { House = (string)row["House"]; };
                if (row["Latitude"] != DBNull.Value) { Latitude = (float)row["Latitude"]; };
                if (row["Longitude"] != DBNull.Value) { Longitude = (float)row["Longitude"]; };
            }
        }

        public int _IDCity
        {
            get { return IDCity; }
            set
            {
                // Stores the city only when CheckLocationIDCity(ID, value) returns a positive
                // number; otherwise the old IDCity stays.
                string Variables = ID + ", " + value;
                int outid = db.ExecuteProcedure("Select [dbo].[CheckLocationIDCity](" + Variables + ")");
                if (outid > 0)
                    IDCity = value;
            }
        }
        public City _Parent_City
        {

            get
            {
                // Cached after the first read, so it keeps pointing to the first IDCity it saw.
                if (Parent_City == null)
                    Parent_City = new City(IDCity, db);
                return Parent_City;
            }
            set
            {; }
        }
        public string _Street
        {
            get { return Street; }
            // No database check here, unlike _IDCity; the text is only quoted when the record is
            // written.
            set { Street = value; }
        }
        public string _House
        {
            get { return House; }
            set { House = value; }
        }
        public float _Latitude
        {
            get { return Latitude; }
            set { Latitude = (float)value; }
        }
        public float _Longitude
        {
            get { return Longitude; }
            set { Longitude = (float)value; }
        }
        public override int WriteToDatabase()
        {
            int outid = 0;

            string query = "Location";
            // Strings become NULL or an N'...' literal with single quotes doubled, so O'Neil is
            // sent as N'O''Neil'. Coordinates use the invariant culture so the decimal separator
            // is always a dot; 55.75 is sent as 55.75 rather than 55,75 under a comma culture.
            string variables = "@ID = " + ID +
                                ", @IDClass = " + IDClass +
                                ", @State = " + State +
                                ", @ChangeDate = " + SqlDate(ChangeDate) +
                                ", @CreateDate = " + SqlDate(CreateDate) +
                                ", @IDCity = " + IDCity +
                                ", @Street = " + (Street == null ? "NULL" : "N'" + Street.Replace("'", "''") + "'") +
                                ", @House = " + (House == null ? "NULL" : "N'" + House.Replace("'", "''") + "'") +
                                ", @Latitude = " + Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                                ", @Longitude = " + Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            if (ID == 0)
                query = "Insert" + query;
            else
                query = "Update" + query;

            // Returns the value the procedure gives back through @id; ID itself is left as it was.
            outid = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + query + "] " + variables + "; Select @id");

            return outid;
        }
    }
}
