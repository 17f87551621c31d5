/*
 * Loads one row of qIdentificator into the shared Entity fields, plus a Descriptor string and two
 * keys, IDPersona and IDPost. The Descriptor setter and both key setters ask a database check
 * function before changing anything. The two _Parent_ properties turn the keys into Persona and
 * Post objects, loaded through the same db handle. No save method is declared here, so
 * WriteToDatabase resolves to the Entity version, which returns -1.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Identificator : Entity
    {
        public    String         Descriptor;
        public    Int32          IDPersona;
        public    Int32          IDPost;
    
        private   Persona        Parent_Persona;
        private   Post           Parent_Post;
    
    public Identificator()
        {}
    
    /// <summary>
    /// An id with no matching row leaves every field at its default; if several rows match, the
    /// last one read wins.
    /// </summary>
    public Identificator(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
      
            DataTable table = this.db.SelectTableQuery("Select * from [qIdentificator] where ID =" + id);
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
                if (this.row["Descriptor"] != DBNull.Value)
                {
                    this.Descriptor = (String)this.row["Descriptor"];
                }
                if (this.row["IDPersona"] != DBNull.Value)
                {
                    this.IDPersona = (Int32)this.row["IDPersona"];
                }
                if (this.row["IDPost"] != DBNull.Value)
                {
                    this.IDPost = (Int32)this.row["IDPost"];
                }
            }
        }

        
        public String _Descriptor
        {
            get { return Descriptor; }
            set
            {
                // The value is wrapped in single quotes with each inner quote doubled, so it's
                // becomes 'it''s'. A null value is sent to the check as '', yet if the check
                // accepts it, the field is set to null.
                String chkquery = this.ID + ", '" + (value ?? "").Replace("'", "''") + "'";
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckIdentificatorDescriptor](" + chkquery + ")");
                // Only a result above 0 accepts the value; otherwise the old Descriptor silently
                // stays.
                if (chkres > 0)
                {
                    this.Descriptor = value;
                }
            }
        }
        
        public Int32 _IDPersona
        {
            get { return IDPersona; }
            set
            {
                // The check receives the current ID first and then the candidate key, for example
                // 7, 12.
                String chkquery = this.ID + ", " + value;
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckIdentificatorIDPersona](" + chkquery + ")");
                if (chkres > 0)
                {
                    this.IDPersona = value;
                }
            }
        }
        
        public Persona _Parent_Persona
        {
            // The Persona is built on first read from the IDPersona of that moment and then
            // cached. Changing _IDPersona afterwards does not reload it.
            get { return this.Parent_Persona??(this.Parent_Persona = new Persona(this.IDPersona, this.db)); }
            set { }
        }

        
        public Int32 _IDPost
        {
            get { return IDPost; }
            set
            {
                String chkquery = this.ID + ", " + value;
                // Works like the IDPersona check, but against CheckIdentificatorIDPost.
                int chkres = this.db.ExecuteProcedure("Select [dbo].[CheckIdentificatorIDPost](" + chkquery + ")");
                if (chkres > 0)
                {
                    this.IDPost = value;
                }
            }
        }
        
        public Post _Parent_Post
        {
            // Uses the same lazy caching as _Parent_Persona, keyed by IDPost, so a later _IDPost
            // change is not reflected here.
            get { return this.Parent_Post??(this.Parent_Post = new Post(this.IDPost, this.db)); }
            set { }
        }
    }
}
