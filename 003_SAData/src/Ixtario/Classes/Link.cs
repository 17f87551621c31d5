using System;
using System.Data;
namespace Ixtario.Classes
{
    /// <summary>Link хранит значения абонента СПИ.</summary>
    public class Link : MonitoredEntity
    {
        /// <summary>Number
        /// <value><para>Диапазон: целые беззнаковые.</para></value>
        /// </summary>
        public byte Number;
        /// <summary>IDCommunicator. Ссылка на запись в Communicator.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int IDCommunicator;
        /// <summary>Parent_Communicator хранит родительский Communicator.<seealso cref="Ixtario.Classes.Communicator"/></summary>
        Communicator Parent_Communicator;

        /// <summary>IDReceiver
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int IDReceiver;
        /// <summary>Parent_Channel хранит родительский Channel.<seealso cref="Ixtario.Classes.Channel"/></summary>
        Channel Parent_Channel;
        /// <summary>Инициализируют новый экземпляр класса <see cref="Link"/> с доступом к данным.</summary>
        public Link():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="Link"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public Link(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            // db is assigned before the query because the checked setters and the lazy parent
            // getters below also use it.
            db = connectdb;
            // If no row has this ID the loop never runs, every field keeps its default and ID
            // stays 0, so a later WriteToDatabase calls InsertLink instead of UpdateLink.
            DataTable data = db.SelectTableQuery("Select * from [qLink] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                // row keeps the last DataRow read. Each column is copied only when it is not
                // DBNull, so a NULL leaves the field at its default (0, null or
                // DateTime.MinValue).
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
                // The casts unbox, so the column type must match exactly: State must arrive as
                // tinyint for (byte), or an InvalidCastException is thrown.
                if(row["State"] != DBNull.Value)
                    State = (byte)row["State"];
                if(row["ChangeDate"] != DBNull.Value)
                    ChangeDate = (DateTime)row["ChangeDate"];
                if(row["CreateDate"] != DBNull.Value)
                    CreateDate = (DateTime)row["CreateDate"];
                if(row["Condition"] != DBNull.Value)
                    Condition = (int)row["Condition"];
                if(row["ConditionTime"] != DBNull.Value)
                    ConditionTime = (DateTime)row["ConditionTime"];
                if(row["Number"] != DBNull.Value)
                    Number = (byte)row["Number"];
                if(row["IDCommunicator"] != DBNull.Value)
                    IDCommunicator = (int)row["IDCommunicator"];
                if(row["IDReceiver"] != DBNull.Value)
                    IDReceiver = (int)row["IDReceiver"];
            }
        }//Инициализирует новый экземпляр класса Link
        /// <summary>Получает или задает Number.
        /// <value><para>Диапазон: целые беззнаковые.</para></value>
        /// </summary>
        public byte _Number
        {
            get{return Number;}
            set{
                // The check function gets "ID, value". For example, ID 12 and value 3 run "Select
                // [dbo].[CheckLinkNumber](12, 3)".
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLinkNumber]("+param+")");
                // A result of 0 or less keeps the old Number without any exception. Only the field
                // changes here; nothing is stored until WriteToDatabase.
                if(l_result>0) Number = value;
            }
        }//Получает или задает Number.
        /// <summary>Получает или задает идентификатор связи. Ссылка на запись в Communicator.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public virtual int _IDCommunicator
        {
            get{return IDCommunicator;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLinkIDCommunicator]("+param+")");
                if(l_result>0) IDCommunicator = value;
            }
        }//Получает или задает идентификатор связи. Ссылка на запись в Communicator.
        /// <value>Получает или задает идентификатор устройства-абонента.<seealso cref="Ixtario.Classes.Communicator"/></value>
        public Communicator _Parent_Communicator
        {
            get{
                // The parent is built once, from IDCommunicator as it is on first access. Later
                // changes to IDCommunicator do not rebuild it.
                if(Parent_Communicator==null)
                    Parent_Communicator = new Communicator(IDCommunicator, db);
                return Parent_Communicator;}
            // Assignments are ignored, so the parent comes only from IDCommunicator.
            set{}
        }//Получает или задает идентификатор устройства-абонента.<seealso cref="IDCommunicator"/>
        /// <summary>Получает или задает идентификатор устройства-линии приема.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int _IDReceiver
        {
            get{return IDReceiver;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLinkIDReceiver]("+param+")");
                if(l_result>0) IDReceiver = value;
            }
        }//Получает или задает идентификатор устройства-линии приема.
        /// <value>Получает или задает идентификатор устройства-линии приема.<seealso cref="Ixtario.Classes.Channel"/></value>
        public Channel _Parent_Channel
        {
            get{
                // The channel is loaded once from IDReceiver as it is on first access, and is not
                // reloaded when IDReceiver changes.
                if(Parent_Channel==null)
                    Parent_Channel = new Channel(IDReceiver, db);
                return Parent_Channel;}
            set{}
        }//Получает или задает идентификатор устройства-линии приема.<seealso cref="IDReceiver"/>
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "Link";
            string paramater = "@ID = "+ID+", @IDClass = "+IDClass+", @State = "+State+", @ChangeDate = "+SqlDate(ChangeDate)+", @CreateDate = "+SqlDate(CreateDate)+", @Condition = "+Condition+", @ConditionTime = "+SqlDate(ConditionTime)+", @Number = "+Number+", @IDCommunicator = "+IDCommunicator+", @IDReceiver = "+IDReceiver;
            // ID 0 marks a record that has not been stored yet: ID 0 runs InsertLink, any other ID
            // runs UpdateLink.
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            // The procedure's return value comes back through Select @id and is returned
            // unchanged. The ID field of this object is not changed here.
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
    }//Класс, хранит значения абонента.
}//Файл Ixtario/Classes/LineInput.cs
