/*
 * Loads one row of qCryptokey into the shared Entity fields, plus a byte Number and a binary Data
 * blob, and saves it back through an Insert or Update stored procedure. The _Number setter and
 * WriteToDatabase both use the db handle that the loading constructor sets. An instance built with
 * the empty constructor therefore needs db assigned before either is used.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Cryptokey : Entity
    {
        public    Byte        Number;
        public    Byte[]      Data;
    
        public Cryptokey()
        {}
    
        /// <summary>
        /// If the query returns no row, every field keeps its default, so ID stays 0 and a later
        /// WriteToDatabase inserts; if it returns several rows, the last one read wins.
        /// </summary>
        public Cryptokey(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
      
            DataTable table = this.db.SelectTableQuery("Select * from [qCryptokey] where ID =" + id);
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
                if (this.row["Number"] != DBNull.Value)
                {
                    this.Number = (Byte)this.row["Number"];
                }
                if (this.row["Data"] != DBNull.Value)
                {
                    this.Data = (Byte[])this.row["Data"];
                }
            }
        }

        
        /// <summary>
        /// The setter calls CheckCryptokeyNumber with the current ID and the new value; for
        /// example, ID 5 and value 3 send Select [dbo].[CheckCryptokeyNumber](5, 3). The value is
        /// kept only when the result is above 0, and otherwise the assignment is silently dropped.
        /// </summary>
        public Byte _Number
        {
            get { return Number; }
            set
            {
                String chkquery = this.ID + ", " + value;
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckCryptokeyNumber](" + chkquery + ")");
                if (chkres > 0)
                {
                    this.Number = value;
                }
            }
        }
        
        /// <summary>
        /// Unlike _Number, this setter assigns without any database check.
        /// </summary>
        public Byte[] _Data
        {
            get { return this.Data; }
            set { this.Data = value; }
        }
        
        public override int WriteToDatabase()
        {
            int result = 0;
            String StoreName = "Cryptokey";
            // Data goes out as a hex literal: the bytes {0x1A, 0x2B} give "1A-2B" from
            // BitConverter and then 0x1A2B once the dashes are removed. A null array becomes NULL.
            String Parameters = "@ID = " + this.ID + ", @IDClass = " + this.IDClass + ", @State = " + this.State + ", @ChangeDate = " + SqlDate(this.ChangeDate) + ", @CreateDate = " + SqlDate(this.CreateDate) + ", @Number = " + this.Number + ", @Data = " + (this.Data == null ? "NULL" : "0x" + BitConverter.ToString(this.Data).Replace("-", ""));
            // An ID of 0 marks an unsaved object and chooses InsertCryptokey; any other ID chooses
            // UpdateCryptokey.
            if (this.ID == 0)
            {
                StoreName = "Insert" + StoreName;
            }
            else
            {
                StoreName = "Update" + StoreName;
            }
            // The batch stores the procedure's return code in @id and selects it as its last step.
            result = this.db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + StoreName + "] " + Parameters + "; Select @id");
            return result;
        }
    }
}
