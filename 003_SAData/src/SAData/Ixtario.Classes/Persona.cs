/*
 * Maps a person record (login, department, post, name parts and password) onto fields loaded by ID
 * from a database view, with one view per class in this file. The setters for login, department
 * and post ask a database check function before accepting a value, while the name and password
 * setters assign directly. Department and post objects are fetched lazily from the stored IDs and
 * cached. Client, Administrator, Engineer and Operator save through an Insert or Update stored
 * procedure named after the class, chosen by whether ID is zero.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    /// <summary>
    /// Base for every person type in this file. It adds QuoteSql, which the subclasses use to put
    /// string fields into their SQL text.
    /// </summary>
    public class Persona : Entity
    {
        /// <summary>
        /// Through _Login this changes only after CheckPersonaLogin returns a positive count. A
        /// direct write to the field skips that check.
        /// </summary>
        public String Login;
        /// <summary>
        /// IDDepartment and IDPost are the keys for the objects returned by _Parent_Department and
        /// _Parent_Post, which read them only on first access.
        /// </summary>
        public int IDDepartment;
        public int IDPost;

        public String Lastname;
        public String Name;
        public String Patronymic;
        public String Password;

        /// <summary>
        /// Caches for the lazy parent getters. They stay null until first read.
        /// </summary>
        private Department Parent_Department = null;
        private Post Parent_Post = null;

        public Persona()
            : base() { }

        public Persona(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // The last returned row wins, an empty result leaves ID at 0, and a DBNull column
            // keeps its field's default. The unboxing casts need each column to hold exactly an
            // int, Byte, String or DateTime. row keeps a reference to the last DataRow read.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qPersona] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }

        /// <summary>
        /// Turns a string into an N-prefixed Unicode literal with each single quote doubled, so
        /// "it's" becomes N'it''s'. Null is written as the empty literal N''. The save methods pass
        /// login, names and password through it, while numbers are concatenated as they are.
        /// </summary>
        protected static String QuoteSql(String value)
        {
            return "N'" + (value ?? "").Replace("'", "''") + "'";
        }

        public String _Login
        {
            get { return Login; }
            set
            {
                // The login is quoted before it goes into the call, so ID 5 and login "ann" give
                // "Select [dbo].[CheckPersonaLogin](5, N'ann')". A zero or negative result leaves
                // Login unchanged and raises nothing.
                string strName = ID + ", " + QuoteSql(value);
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPersonaLogin](" + strName + ")");
                if (intCount > 0) Login = value;
            }
        }

        public int _IDDepartment
        {
            get { return IDDepartment; }
            set
            {
                // Numeric values go into the call unquoted. IDDepartment is assigned only when the
                // check returns more than zero.
                string strName = ID + ", " + value;
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPersonaIDDepartment](" + strName + ")");
                if (intCount > 0) IDDepartment = value;
            }
        }

        public Department _Parent_Department
        {
            get
            {
                // The Department is built from IDDepartment at first access and reused afterwards,
                // so a later change to IDDepartment does not reach it. Assigning to this property
                // has no effect.
                if (Parent_Department == null)
                    Parent_Department = new Department(IDDepartment, db);

                return Parent_Department;
            }
            set { }
        }

        public int _IDPost
        {
            get { return IDPost; }
            set
            {
                string strName = ID + ", " + value;
                // Same gate as department: IDPost keeps its old value unless CheckPersonaIDPost
                // returns a positive count.
                int intCount = db.ExecuteProcedure("Select [dbo].[CheckPersonaIDPost](" + strName + ")");
                if (intCount > 0) IDPost = value;
            }
        }

        public Post _Parent_Post
        {
            get
            {
                // The Post is cached the same way as the department. It is built once from IDPost,
                // and the empty setter ignores assignments.
                if (Parent_Post == null)
                    Parent_Post = new Post(IDPost, db);

                return Parent_Post;
            }
            set { }
        }

        /// <summary>
        /// Unlike login, department and post, the name and password properties store the value with
        /// no database check.
        /// </summary>
        public String _Lastname
        {
            get { return Lastname; }
            set { Lastname = value; }
        }

        public String _Name
        {
            get { return Name; }
            set { Name = value; }
        }

        public String _Patronymic
        {
            get { return Patronymic; }
            set { Patronymic = value; }
        }

        public String _Password
        {
            get { return Password; }
            set { Password = value; }
        }
    }

    /// <summary>
    /// Reads from qClient and saves through InsertClient or UpdateClient. Its fields, checks and
    /// parent lookups come from Persona.
    /// </summary>
    public class Client : Persona
    {
        public Client()
            : base() { }

        /// <summary>
        /// The parameterless Persona constructor runs first, then the qClient row is copied into
        /// the inherited fields under the same loading rules as Persona.
        /// </summary>
        public Client(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            DataTable tbl1 = db.SelectTableQuery("Select * from [qClient] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "Client";
            // Parameters are named after the stored procedure's arguments. Strings go through
            // QuoteSql and dates through SqlDate; Caption is not sent.
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Login = " + QuoteSql(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost
                        + ", @Lastname = " + QuoteSql(Lastname) + ", @Name = " + QuoteSql(Name) + ", @Patronymic = " + QuoteSql(Patronymic) + ", @Password = " + QuoteSql(Password)
                            ;
            // A zero ID means the record was never saved, so InsertClient is chosen; otherwise
            // UpdateClient is.
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            // The stored procedure's return code is captured into @id and selected as the single
            // result, and the method returns the value ExecuteProcedure gives back for it.
            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
    }

    /// <summary>
    /// Loads from qUser but declares no WriteToDatabase of its own. Administrator, Engineer and
    /// Operator derive from it and each declare one.
    /// </summary>
    public class User : Persona
    {
        public User()
            : base() { }

        public User(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // Same columns and loading rules as Persona, read from the qUser view.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qUser] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }
    }

    /// <summary>
    /// Loads from qAdministrator and saves through InsertAdministrator or UpdateAdministrator with
    /// the same parameter list as Client.
    /// </summary>
    public class Administrator : User
    {
        public Administrator()
            : base() { }

        public Administrator(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // The parameterless User constructor runs first, then the qAdministrator row is copied
            // in.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qAdministrator] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "Administrator";
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Login = " + QuoteSql(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost
                        + ", @Lastname = " + QuoteSql(Lastname) + ", @Name = " + QuoteSql(Name) + ", @Patronymic = " + QuoteSql(Patronymic) + ", @Password = " + QuoteSql(Password)
                            ;
            // The procedure name is built here: ID 0 gives InsertAdministrator, and ID 12 gives
            // UpdateAdministrator.
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
    }

    /// <summary>
    /// Loads from qEngineer and saves through InsertEngineer or UpdateEngineer. Its column list and
    /// parameter list match the other User subclasses.
    /// </summary>
    public class Engineer : User
    {
        public Engineer()
            : base() { }

        public Engineer(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            DataTable tbl1 = db.SelectTableQuery("Select * from [qEngineer] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "Engineer";
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Login = " + QuoteSql(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost
                        + ", @Lastname = " + QuoteSql(Lastname) + ", @Name = " + QuoteSql(Name) + ", @Patronymic = " + QuoteSql(Patronymic) + ", @Password = " + QuoteSql(Password)
                            ;
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            // Returns the stored procedure's return value, which the batch selects as @id.
            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
    }

    /// <summary>
    /// Loads from qOperator and saves through InsertOperator or UpdateOperator, with the same
    /// fields and checks inherited from Persona.
    /// </summary>
    public class Operator : User
    {
        public Operator()
            : base() { }

        public Operator(int id, SqlServerDatabase connectdb)
        {
            this.db = connectdb;
            // Reads the same columns as the other person views; an empty result leaves ID at 0.
            DataTable tbl1 = db.SelectTableQuery("Select * from [qOperator] where ID =" + id);

            foreach (DataRow row1 in tbl1.Rows)
            {
                this.row = row1;
                if (row["ID"] != DBNull.Value) this.ID = (int)row["ID"];
                if (row["IDClass"] != DBNull.Value) this.IDClass = (int)row["IDClass"];
                if (row["Caption"] != DBNull.Value) this.Caption = (String)row["Caption"];
                if (row["State"] != DBNull.Value) this.State = (Byte)row["State"];
                if (row["ChangeDate"] != DBNull.Value) this.ChangeDate = (DateTime)row["ChangeDate"];
                if (row["CreateDate"] != DBNull.Value) this.CreateDate = (DateTime)row["CreateDate"];
                if (row["Login"] != DBNull.Value) this.Login = (String)row["Login"];
                if (row["IDDepartment"] != DBNull.Value) this.IDDepartment = (int)row["IDDepartment"];
                if (row["IDPost"] != DBNull.Value) this.IDPost = (int)row["IDPost"];
                if (row["Lastname"] != DBNull.Value) this.Lastname = (String)row["Lastname"];
                if (row["Name"] != DBNull.Value) this.Name = (String)row["Name"];
                if (row["Patronymic"] != DBNull.Value) this.Patronymic = (String)row["Patronymic"];
                if (row["Password"] != DBNull.Value) this.Password = (String)row["Password"];
            }
        }

        public override int WriteToDatabase()
        {
            int intRes = 0;
            String strProcedure = "Operator";
            String strParam = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate)
                        + ", @CreateDate = " + SqlDate(CreateDate) + ", @Login = " + QuoteSql(Login) + ", @IDDepartment = " + IDDepartment + ", @IDPost = " + IDPost
                        + ", @Lastname = " + QuoteSql(Lastname) + ", @Name = " + QuoteSql(Name) + ", @Patronymic = " + QuoteSql(Patronymic) + ", @Password = " + QuoteSql(Password)
                            ;
            // ID 0 selects InsertOperator and any other value selects UpdateOperator.
            if (ID == 0)
                strProcedure = "Insert" + strProcedure;
            else
                strProcedure = "Update" + strProcedure;

            intRes = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].[" + strProcedure + "] " + strParam + "; Select @id");

            return intRes;
        }
    }
}
