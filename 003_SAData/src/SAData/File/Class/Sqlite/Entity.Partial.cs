/*
 * Base for the table-backed classes; it holds the database handle, the last loaded DataRow and the
 * common columns ID, IDClass, Caption, State and the two timestamps. Subclass constructors fill
 * these same fields from their own views. The setters for ID and IDClass consult database check
 * functions before changing anything. WriteToDatabase is the overridable save hook, and overrides
 * build their parameter lists with SqlDate.
 */
using System;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Entity
    {
        /// <summary>
        /// Every query and check below goes through this handle; the empty constructors leave it
        /// null.
        /// </summary>
        public    SqlServerDatabase   db;
        /// <summary>
        /// Holds the DataRow last read by a loading constructor, and stays null when no row
        /// matched.
        /// </summary>
        public    DataRow             row;
   
        public    int                 ID;
        public    int                 IDClass;
        public    String              Caption;
        public    byte                State;
        public    DateTime            ChangeDate;
        public    DateTime            CreateDate;
    
    public Entity()
        {}
    
    public Entity(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
      
            // Each non-null column is unboxed with an exact cast, so its CLR type must match;
            // State, for example, must arrive as a Byte. A DBNull column leaves the field at its
            // default.
            DataTable table = this.db.SelectTableQuery("Select * from [qEntity] where ID =" + id);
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
            }
        }
        
        public int _ID
        {
            get { return ID; }
            set
            {
                // The check gets the old ID first and the proposed one second, and the new ID is
                // kept only if the function returns above 0.
                String chkquery = this.ID + ", " + value;
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckEntityID](" + chkquery + ")");
                if (chkres > 0)
                {
                    this.ID = value;
                }
            }
        }
        
        public virtual int _IDClass
        {
            get { return IDClass; }
            set
            {
                String chkquery = this.ID + ", " + value;
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckEntityIDClass](" + chkquery + ")");
                if (chkres > 0)
                {
                    this.IDClass = value;
                }
            }
        }
        
        /// <summary>
        /// This property has no setter, so Caption changes only through a loading constructor or
        /// the public field.
        /// </summary>
        public virtual String _Caption
        {
            get { return Caption; }
        }
        
        public virtual Byte _State
        {
            get { return State; }
            set { this.State = value; }
        }
        
        public DateTime _ChangeDate
        {
            get { return ChangeDate; }
        }
        
        public DateTime _CreateDate
        {
            get { return CreateDate; }
        }
        
        /// <summary>
        /// Any class that does not override this gets -1; the overrides shown return the result of
        /// their Insert or Update procedure call.
        /// </summary>
        public virtual int WriteToDatabase()            { return -1; }
        
        /// <summary>
        /// Formats the value with the invariant culture as yyyy-MM-ddTHH:mm:ss, dropping fractions
        /// of a second, and wraps it in single quotes so it can be inlined as a T-SQL literal.
        /// </summary>
        protected static string SqlDate(DateTime value)
        {
            return "'" + value.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
    }
}
