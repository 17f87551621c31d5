/*
 * Models peripheral devices in three levels, each loading its state from its own database query
 * and guarding some property changes with a database check. Periphery, Communicator and CommCon
 * each have a constructor that reads every row its query returns for one ID and copies each
 * non-null column into the inherited fields. The underscored properties read those fields
 * directly, but their setters first send "ID, newValue" to a scalar SQL function and store the
 * value only when the function returns more than zero. Such a setter relies on db and ID, so the
 * object should be built with the loading constructor before one is used.
 */
using Ixtario.DataBase;

namespace Ixtario.Classes
{
    public class Periphery : Module
    {
        public Periphery() { }//конструктор
        /// <summary>
        /// Copies all matching rows into the fields, so the last row wins. If no row matches, every
        /// field keeps its default and db is still set.
        /// </summary>
        public Periphery(int id, SqlServerDatabase connectdb)
        { //создание объекта по ID
            db = connectdb;
            // The id is put straight into the query text, so it must be the integer key of a
            // record in qPeriphery.
            var table = db.SelectTableQuery("Select * from [qPeriphery] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                // The row is kept in the inherited row field, so the last row read stays available
                // after construction.
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                // Unboxing needs exact types: State must come back as a byte, Number as a short,
                // and the others as int or DateTime, or the cast throws InvalidCastException.
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
            }
        }

        #region Свойства объекта у которых есть проверка наложения объекта в одно место

        /// <summary>
        /// Номер устройства в родителе
        /// </summary>
        public override short _Number
        {
            get { return Number; }
            set
            {
                string paraml = ID + ", " + value;
                // With ID 12 and value 3, the query text is "Select
                // [dbo].[CheckPeripheryNumber](12, 3)". The function gets the current ID, so the
                // object must already be loaded.
                int result = db.ExecuteProcedure("Select [dbo].[CheckPeripheryNumber](" + paraml + ")");
                // A result of zero or less leaves Number unchanged without raising an error, so
                // callers must read the property back to see whether the change took effect.
                if (result > 0)
                    Number = value;
            }
        }

        /// <summary>
        /// ID родителя
        /// </summary>
        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string paraml = ID + ", " + value;
                // Works like _Number: IDDevice changes only if CheckPeripheryIDDevice returns a
                // positive result for this ID and the new parent.
                int result = db.ExecuteProcedure("Select [dbo].[CheckPeripheryIDDevice](" + paraml + ")");
                if (result > 0)
                    IDDevice = value;
            }
        }
        #endregion
    }

    public class Communicator : Periphery
    {
        #region Поля объекта
        /// <summary>
        /// Public field backing _Identificator. Writing to it directly skips the database check in
        /// that property's setter.
        /// </summary>
        public int Identificator;

        #endregion

        public Communicator() { }//конструктор
        /// <summary>
        /// The implicit call to the empty Periphery() constructor runs no query, so only
        /// qCommunicator is read. It loads the same columns as Periphery plus Identificator.
        /// </summary>
        public Communicator(int id, SqlServerDatabase connectdb)
        { //создание объекта по ID
            db = connectdb;
            var table = db.SelectTableQuery("Select * from [qCommunicator] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["Identificator"] != System.DBNull.Value) Identificator = (int)row["Identificator"];
            }
        }

        #region Свойства объекта у которых есть проверка наложения объекта в одно место

        /// <summary>
        /// ID класса по списку
        /// </summary>
        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                string paraml = ID + ", " + value;
                // Overrides the inherited IDClass check with CheckCommunicatorIDClass. A
                // non-positive result leaves IDClass as it was.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorIDClass](" + paraml + ")");
                if (result > 0)
                    IDClass = value;
            }
        }

        /// <summary>
        /// Состояние устройства
        /// </summary>
        public override int _Condition
        {
            get { return Condition; }
            set
            {
                // Unlike the checked setters, this one stores any value and makes no database
                // call.
                Condition = value;
            }
        }

        /// <summary>
        /// Номер устройства в родителе
        /// </summary>
        public override short _Number
        {
            get { return Number; }
            set
            {
                string paraml = ID + ", " + value;
                // Uses CheckCommunicatorNumber rather than the Periphery check. CommCon does not
                // override _Number, so CommCon objects also use this function.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorNumber](" + paraml + ")");
                if (result > 0)
                    Number = value;
            }
        }

        /// <summary>
        /// Ключ этого коммуникатора для всех устройств на этой линии
        /// </summary>
        public virtual int _Identificator
        {
            get { return Identificator; }
            set
            {
                string paraml = ID + ", " + value;
                // Declared virtual so CommCon can switch to its own check. The value is stored
                // only if CheckCommunicatorIdentificator returns a positive result.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommunicatorIdentificator](" + paraml + ")");
                if (result > 0)
                    Identificator = value;
            }
        }
        #endregion

        #region Enums объекта
        /// <summary>
        /// Named values with fixed numbers, such as Norm = 185. The shown code reads and writes
        /// Condition as a plain int and never converts it to this enum.
        /// </summary>
        public enum Condition_Enum
        {
            NoData = 184,
            Norm = 185,
            Fail = 186
        }
        #endregion
    }

    public class CommCon : Communicator
    {
        #region Конструкторы и создание объекта

        public CommCon() { }//конструктор
        /// <summary>
        /// Runs Communicator() and then Periphery(), and neither queries anything, so all values
        /// come from qCommCon alone.
        /// </summary>
        public CommCon(int id, SqlServerDatabase connectdb)
        { //создание объекта по ID
            db = connectdb;
            var table = db.SelectTableQuery("Select * from [qCommCon] where ID =" + id);
            foreach (System.Data.DataRow dataRow in table.Rows)
            {
                row = dataRow;
                if (row["ID"] != System.DBNull.Value) ID = (int)row["ID"];
                if (row["IDClass"] != System.DBNull.Value) IDClass = (int)row["IDClass"];
                if (row["Caption"] != System.DBNull.Value) Caption = (string)row["Caption"];
                if (row["State"] != System.DBNull.Value) State = (byte)row["State"];
                if (row["ChangeDate"] != System.DBNull.Value) ChangeDate = (System.DateTime)row["ChangeDate"];
                if (row["CreateDate"] != System.DBNull.Value) CreateDate = (System.DateTime)row["CreateDate"];
                if (row["Condition"] != System.DBNull.Value) Condition = (int)row["Condition"];
                if (row["ConditionTime"] != System.DBNull.Value) ConditionTime = (System.DateTime)row["ConditionTime"];
                if (row["Number"] != System.DBNull.Value) Number = (short)row["Number"];
                if (row["IDDevice"] != System.DBNull.Value) IDDevice = (int)row["IDDevice"];
                if (row["Address"] != System.DBNull.Value) Address = (int)row["Address"];
                if (row["Identificator"] != System.DBNull.Value) Identificator = (int)row["Identificator"];
            }
        }
        #endregion

        #region Свойства объекта у которых есть проверка наложения объекта в одно место

        /// <summary>
        /// ID класса по списку
        /// </summary>
        public override int _IDClass
        {
            get { return IDClass; }
            set
            {
                string paraml = ID + ", " + value;
                // The CommCon check takes the place of Communicator's check for IDClass.
                // _Condition and _Number are still inherited from Communicator.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommConIDClass](" + paraml + ")");
                if (result > 0)
                    IDClass = value;
            }
        }

        /// <summary>
        /// ID родителя
        /// </summary>
        public override int _IDDevice
        {
            get { return IDDevice; }
            set
            {
                string paraml = ID + ", " + value;
                // Overrides Periphery's parent check with CheckCommConIDDevice, using the same
                // rule: assign only on a positive result.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommConIDDevice](" + paraml + ")");
                if (result > 0)
                    IDDevice = value;
            }
        }

        /// <summary>
        /// Ключ этого коммуникатора для всех устройств на этой линии
        /// </summary>
        public override int _Identificator
        {
            get { return Identificator; }
            set
            {
                string paraml = ID + ", " + value;
                // Overrides the virtual Communicator setter, so code holding a Communicator
                // reference to a CommCon runs this check instead.
                int result = db.ExecuteProcedure("Select [dbo].[CheckCommConIdentificator](" + paraml + ")");
                if (result > 0)
                    Identificator = value;
            }
        }
        #endregion
    }

}
