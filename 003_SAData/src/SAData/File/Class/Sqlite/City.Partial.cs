/*
 * Loads one row of qCity into the shared Entity fields, plus Name and Code strings, and saves it
 * back through InsertCity or UpdateCity. Unlike the check-guarded setters in the other classes,
 * _Name and _Code assign directly with no database call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class City : Entity
    {
        public    String      Name;
        public    String      Code;
    
        public City()
        {}
    
        public City(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
      
            // An unknown id yields no row, which leaves ID at 0, so WriteToDatabase would then
            // insert.
            DataTable table = this.db.SelectTableQuery("Select * from [qCity] where ID =" + id);
            foreach (DataRow r in table.Rows)
            {
                this.row = r;
                if (this.row["ID"] != DBNull.Value)
                {
                    this.ID = (Int32)this.row["ID"];
                }
                if (this.row["IDClass"] != DBNull.Value)
                {
                    this.IDClass = (Int32)this.row["IDClass"];
                }
                if (this.row["Caption"] != DBNull.Value)
                {
                    this.Caption = (String)this.row["Caption"];
                }
                if (this.row["State"] != DBNull.Value)
                {
                    this.State = (Byte)this.row["State"];
                }
                if (this.row["ChangeDate"] != DBNull.Value)
                {
                    this.ChangeDate = (DateTime)this.row["ChangeDate"];
                }
                if (this.row["CreateDate"] != DBNull.Value)
                {
                    this.CreateDate = (DateTime)this.row["CreateDate"];
                }
                if (this.row["Name"] != DBNull.Value)
                {
                    this.Name = (String)this.row["Name"];
                }
                if (this.row["Code"] != DBNull.Value)
                {
                    this.Code = (String)this.row["Code"];
                }
            }
        }

        
        public String _Name
        {
            get { return Name; }
            set { this.Name = value; }
        }
        
        public String _Code
        {
            get { return Code; }
            set { this.Code = value; }
        }
        
        public override int WriteToDatabase()
        {
            int result = 0;
            String StoreName = "City";
            // Name and Code pass through SqlString and the dates through Entity.SqlDate, so each
            // value is inlined into the batch as a T-SQL literal.
            String Parameters = "@ID = " + this.ID + ", @IDClass = " + this.IDClass + ", @State = " + this.State + ", @ChangeDate = " + SqlDate(this.ChangeDate) + ", @CreateDate = " + SqlDate(this.CreateDate) + ", @Name = " + SqlString(this.Name) + ", @Code = " + SqlString(this.Code);
            // An ID of 0 selects InsertCity; any other value selects UpdateCity.
            if (this.ID == 0)
            {
                StoreName = "Insert" + StoreName;
            }
            else
            {
                StoreName = "Update" + StoreName;
            }
            // The procedure's return code is captured in @id and selected as the batch's final
            // result.
            result = this.db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreName + "] " + Parameters + "; Select @id");
            return result;
        }

        /// <summary>
        /// Produces a Unicode string literal: null becomes the bare keyword NULL, and it's becomes
        /// N'it''s' because each single quote is doubled.
        /// </summary>
        private static String SqlString(String value)
        {
            return value == null ? "NULL" : "N'" + value.Replace("'", "''") + "'";
        }
    }
}
