using System;
using System.Data;
namespace Ixtario.Classes
{
    /// <summary>Хранит значения Подключение – СКУД.</summary>
    public sealed class LineControl:LineInput
    {
        /// <summary>Инициализируют новый экземпляр класса <see cref="LineControl"/> с доступом к данным.<seealso cref="LineInput"/></summary>
        public LineControl():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="LineControl"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public LineControl(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qLineControl] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
            }
        }//Инициализирует новый экземпляр класса LineControl, используя идентификатор и объект базы данных
        /// <summary>Получает или задает идентификатор устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDModule
        {
            get{return IDModule;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLineControlIDModule]("+param+")");
                if(l_result>0) IDModule = value;
            }
        }
            
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "LineControl";
            string paramater = "@ID = "+ID+", @IDClass = "+IDClass+", @State = "+State+", @ChangeDate = "+SqlDate(ChangeDate)+", @CreateDate = "+SqlDate(CreateDate)+", @Condition = "+Condition+", @ConditionTime = "+SqlDate(ConditionTime)+", @Number = "+Number+", @IDModule = "+IDModule;
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
    }//Хранит значения Подключение – СКУД.
    
    /// <summary>Stub хранит реакцию Шлейфа - Пожарный датчик.</summary>
    public class Stub:LineInput
    {
        /// <summary>Входной шлейф. Ссылка соответсвующему полю в СУБД.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int IDPart;
        /// <summary>Выходная пцн. Ссылка соответсвующему полю в СУБД.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int IDOutput;
        /// <summary>Реакция шлейфа.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// </value>
        /// </summary>
        public int Tactics;
        /// <summary>Тип устройства.
        /// <value><para>Диапазон: целые беззнаковые.</para>
        /// </value>
        /// </summary>
        public byte Regime;
        public int Aria;
        /// <summary>Parent_Part хранит родительский Шлейф.</summary>
        Part Parent_Part;
        /// <summary>Parent_PCN хранит родительский Пцн.</summary>
        PCN Parent_PCN;
        /// <summary>Инициализирует новый экземпляр класса <see cref="Stub"/> с доступом к данным.</summary>
        public Stub():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="Stub"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public Stub(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qStub] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if(row["IDPart"] != DBNull.Value)
                    IDPart = (int)row["IDPart"];
                if(row["IDOutput"] != DBNull.Value)
                    IDOutput = (int)row["IDOutput"];
                if(row["Tactics"] != DBNull.Value)
                    Tactics = (int)row["Tactics"];
                if(row["Regime"] != DBNull.Value)
                    Regime = (byte)row["Regime"];
                if(row["Aria"] != DBNull.Value)
                    Aria = (int)row["Aria"];
            }
        }//Инициализирует новый экземпляр класса Stub

        /// <summary>Получает или задает тип устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDClass
        {
            get{return IDClass;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckStubIDClass]("+param+")");
                if(l_result>0) IDClass = value;
            }
        }//Получает или задает тип устройства-владельца.
        /// <summary>Получает или задает состояние линии.
        /// <value>
        /// <see cref="Condition_Enum"/>
        /// </value>
        /// </summary>
        public override int _Condition
        {
            get{return Condition;}
            set{Condition = value;}
        }//Получает или задает состояние линии.
        /// <summary>Получает или задает идентификатор устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDModule
        {
            get{return IDModule;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckStubIDModule]("+param+")");
                if(l_result>0) IDModule = value;
            }
        }//Получает или задает идентификатор устройства-владельца.
        /// <summary>Получает или задает входной шлейф.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int _IDPart
        {
            get{return IDPart;}
            set{
                string param = ID+", "+value+", "+IDModule;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckStubIDPart]("+param+")");
                if(l_result>0) IDPart = value;
            }
        }//Получает или задает входной шлейф.
        /// <value>Получает или задает входной шлейф.<seealso cref="Part"/></value>
        public Part _Parent_Part
        {
            get{
                if(Parent_Part==null)
                    Parent_Part = new Part(IDPart, db);
                return Parent_Part;}
            set{}
        }//Получает или задает входной шлейф.<seealso cref="Part"/>
        /// <summary>Получает или задает выходную пцн.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int _IDOutput
        {
            get{return IDOutput;}
            set{
                string param = ID+", "+value+", "+IDModule;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckStubIDOutput]("+param+")");
                if(l_result>0) IDOutput = value;
            }
        }//Получает или задает выходную пцн.
        /// <value>Получает или задает выходную пцн.<seealso cref="PCN"/></value>
        public PCN _Parent_PCN
        {
            get{
                if(Parent_PCN==null)
                    Parent_PCN = new PCN(IDOutput, db);
                return Parent_PCN;}
            set{}
        }//Получает или задает пцн.<seealso cref="PCN"/>

        /// <summary>Получает или задает реакцию шлейфа.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 171 (Выкл),
        /// 172 (Вкл),
        /// 173 (Внимание),
        /// 174 (Тревога).
        /// <see cref="Condition_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public virtual int _Tactics
        {
            get{return Tactics;}
            set{Tactics = value;}
        }//Получает или задает реакцию шлейфа
        /// <summary>Получает или задает тип устройства.
        /// <value><para>Диапазон: целые беззнаковые.</para>
        /// </value>
        /// </summary>
        public byte _Regime
        {
            get{return Regime;}
            set{Regime = value;}
        }//Получает или задает тип устройства
        /// <summary>_Aria.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// </value>
        /// </summary>
        public int _Aria
        {
            get{return Aria;}
            set{Aria = value;}
        }//_Aria.
        /// <summary>хранит реакцию Шлейф – Пожарный датчик.</summary>
        public enum Condition_Enum:int
        {
            /// <summary>Выкл = 171.</summary>
            Off=171,
            /// <summary>Вкл = 172.</summary>
            On=172,
            /// <summary>Внимание = 173.</summary>
            Attention=173,
            /// <summary>Тревога = 174.</summary>
            Alarm=174
        }
    }//хранит реакцию Шлейф – Пожарный датчик.
    
    /// <summary>StubFire хранит реакцию Шлейф – Пожарный датчик.</summary>
    public sealed class StubFire:Stub
    {
        /// <summary>Инициализируют новый экземпляр класса <see cref="StubFire"/> с доступом к данным.<seealso cref="Stub"/></summary>
        public StubFire():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="StubFire"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public StubFire(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qStubFire] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if(row["IDPart"] != DBNull.Value)
                    IDPart = (int)row["IDPart"];
                if(row["IDOutput"] != DBNull.Value)
                    IDOutput = (int)row["IDOutput"];
                if(row["Tactics"] != DBNull.Value)
                    Tactics = (int)row["Tactics"];
                if(row["Regime"] != DBNull.Value)
                    Regime = (byte)row["Regime"];
                if(row["Aria"] != DBNull.Value)
                    Aria = (int)row["Aria"];
            }
        }//Инициализирует новый экземпляр класса StubFire
        /// <summary>Получает или задает реакцию шлейфа.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 177 (Двойной датчик (Гранит)),
        /// 178 (Обзорный (Гранит)),
        /// 179 (Двойной шлейф (Портьер-Гранит)),
        /// 137 (Обзорный (Кварц)).
        /// <see cref="Tactics_DeviceGranit24"/> <see cref="Tactics_DeviceKarat24"/> <see cref="Tactics_DeviceKurs"/> <see cref="Tactics_DeviceKvarz"/>
        /// </para>
        /// </value>
        /// </summary>
        public override int _Tactics
        {
            get{return Tactics;}
            set{Tactics = value;}
        }//Получает или задает реакцию шлейфа.
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "StubFire";
            string paramater = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @IDPart = " + IDPart + ", @IDOutput = " + IDOutput + ", @Tactics = " + Tactics + ", @Regime = " + Regime + ", @Aria = " + Aria;
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
        /// <summary>Tactics_DeviceGranit24.</summary>
        public enum Tactics_DeviceGranit24:int
        {
            /// <summary>DoubleSensor = 177.</summary>
            DoubleSensor=177,
            /// <summary>Survey = 178.</summary>
            Survey=178,
            /// <summary>DoubleStub = 179.</summary>
            DoubleStub=179
        }
        /// <summary>Tactics_DeviceKarat24.</summary>
        public enum Tactics_DeviceKarat24:int
        {
            /// <summary>DoubleSensor = 133.</summary>
            DoubleSensor=133,
            /// <summary>Survey = 134.</summary>
            Survey=134,
            /// <summary>DoubleStub = 135.</summary>
            DoubleStub=135
        }
        /// <summary>Tactics_DeviceKurs.</summary>
        public enum Tactics_DeviceKurs:int
        {
            /// <summary>DoubleSensor = 130.</summary>
            DoubleSensor=130,
            /// <summary>Survey = 131.</summary>
            Survey=131,
        }
        /// <summary>Tactics_DeviceKvarz.</summary>
        public enum Tactics_DeviceKvarz:int
        {
            /// <summary>DoubleSensor = 136.</summary>
            DoubleSensor=136,
            /// <summary>Survey = 137.</summary>
            Survey=137,
        }
    }//Хранит информацию Шлейф – Пожарный датчик.
    
    /// <summary>StubSecurity хранит реакцию Шлейфа - Охранный датчик.</summary>
    public sealed class StubSecurity:Stub
    {
        /// <summary>SirenDelay.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 153 (Нет),
        /// 154 (Да),
        /// 155 (Нет),
        /// 156 (Да).
        /// <see cref="SirenDelay_DeviceKarat"/> <see cref="SirenDelay_DeviceKurs"/>
        /// </para>
        /// </value>
        /// </summary>
        public int SirenDelay;

        /// <summary>StillAlarm.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 149 (Нет),
        /// 150 (Да),
        /// 151 (Нет),
        /// 152 (Да).
        /// <see cref="StillAlarm_DeviceKarat"/> <see cref="StillAlarm_DeviceKurs"/>
        /// </para>
        /// </value>
        /// </summary>
        public int StillAlarm;

        /// <summary>Delay.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 143 (0,3 с),
        /// 144 (30 с),
        /// 145 (60 с),
        /// 146 (90 с),
        /// 147 (Нет),
        /// 148 (Да).
        /// <see cref="Delay_DeviceKarat"/> <see cref="Delay_DeviceKurs"/>
        /// </para>
        /// </value>
        /// </summary>
        public int Delay;
        /// <summary>Инициализируют новый экземпляр класса <see cref="StubSecurity"/> с доступом к данным.<seealso cref="LineInput"/></summary>
        public StubSecurity():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="StubSecurity"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public StubSecurity(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qStubSecurity] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if(row["IDPart"] != DBNull.Value)
                    IDPart = (int)row["IDPart"];
                if(row["IDOutput"] != DBNull.Value)
                    IDOutput = (int)row["IDOutput"];
                if(row["Tactics"] != DBNull.Value)
                    Tactics = (int)row["Tactics"];
                if(row["Regime"] != DBNull.Value)
                    Regime = (byte)row["Regime"];
                if(row["Aria"] != DBNull.Value)
                    Aria = (int)row["Aria"];
                if(row["SirenDelay"] != DBNull.Value)
                    SirenDelay = (int)row["SirenDelay"];
                if(row["StillAlarm"] != DBNull.Value)
                    StillAlarm = (int)row["StillAlarm"];
                if(row["Delay"] != DBNull.Value)
                    Delay = (int)row["Delay"];
            }
        }//Инициализирует новый экземпляр класса StubSecurity
        /// <summary>Получает или задает реакцию шлейфа.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>
        /// <see cref="Tactics_DeviceGranit24"/> <see cref="Tactics_DeviceKarat24"/> <see cref="Tactics_DeviceKurs"/> <see cref="Tactics_DeviceKvarz"/>
        /// </para>
        /// </value>
        /// </summary>
        public override int _Tactics
        {
            get{return Tactics;}
            set{Tactics = value;}
        }//Получает или задает реакцию шлейфа
        
        /// <summary>Получает или задает наличие/отсутствие задержки УО.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 154 (Да),
        /// 156 (Да),
        /// 153 (Нет),
        /// 155 (Нет).
        /// <see cref="SirenDelay_DeviceKurs"/> <see cref="SirenDelay_DeviceKarat"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _SirenDelay
        {
            get{return SirenDelay;}
            set{SirenDelay = value;}
        }
        /// <summary>Получает или задает StillAlarm.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 150 (Да),
        /// 152 (Да),
        /// 149 (Нет),
        /// 151 (Нет).
        /// <see cref="StillAlarm_DeviceKurs"/> <see cref="StillAlarm_DeviceKarat"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _StillAlarm
        {
            get{return StillAlarm;}
            set{StillAlarm = value;}
        }
        /// <summary>Получает или задает время задержки отключения УО.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 143 (0,3 с),
        /// 144 (30 с),
        /// 145 (60 с),
        /// 146 (90 с),
        /// 147 (Нет),
        /// 148 (Да) .
        /// <see cref="Delay_DeviceKarat"/> <see cref="Delay_DeviceKurs"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _Delay
        {
            get{return Delay;}
            set{Delay = value;}
        }
        /// <summary>Сохраняет данные в базе данных.
        /// <returns>Возвращает состояние записи.</returns>
        /// </summary>
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "StubSecurity";
            string paramater = "@ID = " + ID + ", @IDClass = " + IDClass + ", @State = " + State + ", @ChangeDate = " + SqlDate(ChangeDate) + ", @CreateDate = " + SqlDate(CreateDate) + ", @Condition = " + Condition + ", @ConditionTime = " + SqlDate(ConditionTime) + ", @Number = " + Number + ", @IDModule = " + IDModule + ", @IDPart = " + IDPart + ", @IDOutput = " + IDOutput + ", @Tactics = " + Tactics + ", @Regime = " + Regime + ", @Aria = " + Aria + ", @SirenDelay = " + SirenDelay + ", @StillAlarm = " + StillAlarm + ", @Delay = " + Delay;
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
        
        /// <summary>Delay_DeviceKarat.</summary>
        public enum Delay_DeviceKarat:int
        {
            /// <summary>0,3 с = 143.</summary>
            Sec3=143,
            /// <summary>30 с = 144.</summary>
            Sec30=144,
            /// <summary>60 с = 145.</summary>
            Sec60=145,
            /// <summary>90 с = 146.</summary>
            Sec90=146
        }
        /// <summary>Delay_DeviceKurs.</summary>
        public enum Delay_DeviceKurs:int
        {
            /// <summary>Нет = 147.</summary>
            No=147,
            /// <summary>Да = 148.</summary>
            Yes=148
        }
        /// <summary>SirenDelay_DeviceKarat.</summary>
        public enum SirenDelay_DeviceKarat:int
        {
            /// <summary>Нет = 155.</summary>
            No=155,
            /// <summary>Да = 156.</summary>
            Yes=156
        }
        /// <summary>SirenDelay_DeviceKurs.</summary>
        public enum SirenDelay_DeviceKurs:int
        {
            /// <summary>Нет = 153.</summary>
            No=153,
            /// <summary>Да = 154.</summary>
            Yes=154
        }
        /// <summary>StillAlarm_DeviceKarat.</summary>
        public enum StillAlarm_DeviceKarat:int
        {
            /// <summary>Нет = 151.</summary>
            No=151,
            /// <summary>Да = 152.</summary>
            Yes=152
        }
        /// <summary>StillAlarm_DeviceKurs.</summary>
        public enum StillAlarm_DeviceKurs:int
        {
            /// <summary>Нет = 149.</summary>
            No=149,
            /// <summary>Да = 150.</summary>
            Yes=150
        }
        /// <summary>Tactics_DeviceGranit24.</summary>
        public enum Tactics_DeviceGranit24:int
        {
            /// <summary>Открыта = 175.</summary>
            OpenDoor=175,
            /// <summary>Закрыта = 176.</summary>
            CloseDoor=176
        }
        /// <summary>Tactics_DeviceKarat24.</summary>
        public enum Tactics_DeviceKarat24:int
        {
            /// <summary>Открыта = 124.</summary>
            OpenDoor=124,
            /// <summary>Закрыта = 125.</summary>
            CloseDoor=125
        }
        /// <summary>Tactics_DeviceKurs.</summary>
        public enum Tactics_DeviceKurs:int
        {
            /// <summary>Открыта = 122.</summary>
            OpenDoor=122,
            /// <summary>Закрыта = 123.</summary>
            CloseDoor=123
        }
        /// <summary>Tactics_DeviceKvarz.</summary>
        public enum Tactics_DeviceKvarz:int
        {
            /// <summary>Закрыта = 129.</summary>
            CloseDoor=129
        }
    }//Хранит информацию Шлейф – Охранный датчик.
    
    /// <summary>LineOutput хранит информацию о выходных линиях.</summary>
    public class LineOutput:Line
    {
        /// <summary>Инициализируют новый экземпляр класса <see cref="LineOutput"/> с доступом к данным.</summary>
        public LineOutput():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="LineOutput"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public LineOutput(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qLineOutput] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
            }
        }
        /// <summary>Получает или задает тип устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDClass
        {
            get{return IDClass;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLineOutputIDClass]("+param+")");
                if(l_result>0) IDClass = value;
            }
        }//Получает или задает тип устройства-владельца.
        /// <summary>Получает или задает номер линии.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override short _Number
        {
            get{return Number;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckLineOutputNumber]("+param+")");
                if(l_result>0) Number = value;
            }
        }//Получает или задает номер линии.
    }//Хранит значения выходных линий.
    
    /// <summary>Indicator хранит Режим световой индикации.</summary>
    public class Indicator:LineOutput
    {
        /// <summary>Инициализируют новый экземпляр класса <see cref="Indicator"/> с доступом к данным.</summary>
        public Indicator():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="Indicator"/>, используя идентификатор и объект базы данных.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public Indicator(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qIndicator] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
            }
        }
    }//Хранит Режим световой индикации.
    
    /// <summary>PCN is Пороговый Считыватель Нормально-разомкнутый.</summary>
    public sealed class PCN:Indicator
    {
        /// <summary>Regime.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 192 (Замыкание выкл, при тревоге выкл),
        /// 193 (Замыкание выкл, при тревоге вкл),
        /// 194 (Замыкание вкл, при тревоге выкл).
        /// <see cref="Regime_DeviceKarat"/>
        /// </para>
        /// </value>
        /// </summary>
        public int Regime;
        /// <summary>Инициализируют новый экземпляр класса <see cref="PCN"/> с доступом к данным.</summary>
        public PCN():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="PCN"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public PCN(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qPCN] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if(row["Regime"] != DBNull.Value)
                    Regime = (int)row["Regime"];
            }
        }
        /// <summary>Получает или задает идентификатор устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDModule
        {
            get{return IDModule;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckPCNIDModule]("+param+")");
                if(l_result>0) IDModule = value;
            }
        }//Получает или задает идентификатор устройства-владельца.
        /// <summary>Получает или задает режим.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 192 (Замыкание выкл, при тревоге выкл),
        /// 193 (Замыкание выкл, при тревоге вкл),
        /// 194 (Замыкание вкл, при тревоге выкл).
        /// <see cref="Regime_DeviceKarat"/></para>
        /// </value>
        /// </summary>
        public int _Regime
        {
            get{return Regime;}
            set{Regime = value;}
        }//Получает или задает режим.
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "PCN";
            string paramater = "@ID = "+ID+", @IDClass = "+IDClass+", @State = "+State+", @ChangeDate = "+SqlDate(ChangeDate)+", @CreateDate = "+SqlDate(CreateDate)+", @Condition = "+Condition+", @ConditionTime = "+SqlDate(ConditionTime)+", @Number = "+Number+", @IDModule = "+IDModule+", @Regime = "+Regime;
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
        /// <summary>Regime_DeviceKarat.</summary>
        public enum Regime_DeviceKarat:int
        {
            /// <summary>Норма = 192.</summary>
            Normal = 192,
            /// <summary>Замыкания нет = 193.</summary>
            NotAlarm = 193,
            /// <summary>Есть замыкание = 194.</summary>
            IsAlarm = 194
        }
    }//Хранит информацию Пцн – Пороговый Считыватель Нормально-разомкнутый..
    
    /// <summary>Relay хранит значения Реле - Пцн.</summary>
    public sealed class Relay:LineOutput
    {
        /// <summary>Выходной пцн. Ссылка соответсвующему полю в СУБД.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int IDPart;
        /// <summary>Delay.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 197 (Без задержки).
        /// <see cref="Delay_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int Delay;

        /// <summary>Duration.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 196 (Нет длительности).
        /// <see cref="Duration_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int Duration;

        /// <summary>Реакция.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 195 (Норма).
        /// <see cref="Reaction_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int Reaction;

        /// <summary>Состояние линиии "Реле" допускает Управление пользователем.
        /// <value><para>Диапазон: целые беззнаковые.</para></value>
        /// </summary>
        public byte Controllability;

        /// <summary>Parent_PartStub. PartStub is Шлейф Пожарный/Охранный.
        /// <value>Хранит родительский PartStub.<seealso cref="PartStub"/>
        /// </value>
        /// </summary>
        PartStub Parent_PartStub;
        /// <summary>Инициализируют новый экземпляр класса <see cref="Relay"/> с доступом к данным.<seealso cref="LineOutput"/></summary>
        public Relay():base(){}
        /// <summary>Инициализирует новый экземпляр класса <see cref="Relay"/>, используя идентификатор и СУБД.
        /// <param name="id">Идентификатор записи.</param>
        /// <param name="connectdb">Объект для работы с СУБД.<seealso cref="Ixtario.DataBase.SqlServerDatabase"/></param>
        /// </summary>
        public Relay(int id, Ixtario.DataBase.SqlServerDatabase connectdb)
        {
            db = connectdb;
            DataTable data = db.SelectTableQuery("Select * from [qRelay] where ID =" + id);
            foreach (DataRow l_row in data.Rows)
            {
                row = l_row;
                if(row["ID"] != DBNull.Value)
                    ID = (int)row["ID"];
                if(row["IDClass"] != DBNull.Value)
                    IDClass = (int)row["IDClass"];
                if(row["Caption"] != DBNull.Value)
                    Caption = (string)row["Caption"];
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
                    Number = (short)row["Number"];
                if(row["IDModule"] != DBNull.Value)
                    IDModule = (int)row["IDModule"];
                if(row["IDPart"] != DBNull.Value)
                    IDPart = (int)row["IDPart"];
                if(row["Delay"] != DBNull.Value)
                    Delay = (int)row["Delay"];
                if(row["Duration"] != DBNull.Value)
                    Duration = (int)row["Duration"];
                if(row["Regime"] != DBNull.Value)
                    Reaction = (int)row["Regime"];
                if(row["Controllability"] != DBNull.Value)
                    Controllability = (byte)row["Controllability"];
            }
        }//Инициализирует новый экземпляр класса Relay
        /// <summary>Получает или задает идентификатор устройства-владельца.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public override int _IDModule
        {
            get{return IDModule;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckRelayIDModule]("+param+")");
                if(l_result>0) IDModule = value;
            }
        }
        /// <summary>Получает или задает входной шлейф.
        /// <value><para>Диапазон: целые со знаком.</para></value>
        /// </summary>
        public int _IDPart
        {
            get{return IDPart;}
            set{
                string param = ID+", "+value;
                int l_result = db.ExecuteProcedure("Select [dbo].[CheckRelayIDPart]("+param+")");
                if(l_result>0) IDPart = value;
            }
        }
        /// <summary>Parent_PartStub. PartStub is Шлейф Пожарный/Охранный.
        /// <value>Хранит родительский PartStub.<seealso cref="PartStub"/>
        /// </value>
        /// </summary>
        public PartStub _Parent_PartStub
        {
            get{
                if(Parent_PartStub==null)
                    Parent_PartStub = new PartStub(IDPart, db);
                return Parent_PartStub;}
            set{}
        }//Получает или задает родительский шлейф.<seealso cref="PartStub"/>
        /// <summary>Получает или задает наличие/отсутствие задержки.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 197 (Без задержки).
        /// <see cref="Delay_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _Delay
        {
            get{return Delay;}
            set{Delay = value;}
        }//Получает или задает наличие/отсутствие задержки.
        /// <summary>Получает или задает наличие/отсутствие длительности.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 196 (Нет длительности).
        /// <see cref="Duration_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _Duration
        {
            get{return Duration;}
            set{Duration = value;}
        }//Получает или задает наличие/отсутствие длительности.
        /// <summary>Получает или задает реакцию.
        /// <value><para>Диапазон: целые со знаком.</para>
        /// <para>Возможные значения: 195 (Норма).
        /// <see cref="Reaction_Enum"/>
        /// </para>
        /// </value>
        /// </summary>
        public int _Reaction
        {
            get{return Reaction;}
            set{Reaction = value;}
        }//Получает или задает реакцию.
        /// <summary>Получает или задает управляемость.
        /// <value><para>Диапазон: целые беззнаковые.</para></value>
        /// </summary>
        public byte _Controllability
        {
            get{return Controllability;}
            set{Controllability = value;}
        }//Получает или задает управляемость.
            
        public override int WriteToDatabase()
        {
            int l_result = 0;
            string proc = "Relay";
            string paramater = "@ID = "+ID+", @IDClass = "+IDClass+", @State = "+State+", @ChangeDate = "+SqlDate(ChangeDate)+", @CreateDate = "+SqlDate(CreateDate)+", @Condition = "+Condition+", @ConditionTime = "+SqlDate(ConditionTime)+", @Number = "+Number+", @IDModule = "+IDModule+", @IDPart = "+IDPart+", @Delay = "+Delay+", @Duration = "+Duration+", @Reaction = "+Reaction+", @Controllability = "+Controllability;
            if(ID==0)
                proc = "Insert"+proc;
            else
                proc = "Update"+proc;
            l_result = db.ExecuteProcedure("Declare @id int; Execute @id = [dbo].["+proc+"] "+paramater+"; Select @id");
            return l_result;
        }//Обновляет данные в базе данных
        /// <summary>Delay_Enum</summary>
        public enum Delay_Enum:int
        {
            /// <summary>Нет задержки = 197.</summary>
            NoDelay=197
        }
        /// <summary>Duration_Enum</summary>
        public enum Duration_Enum:int
        {
            /// <summary>Нет длительности = 196.</summary>
            NoDuration=196
        }
        /// <summary>Reaction_Enum</summary>
        public enum Reaction_Enum:int
        {
            /// <summary>Норма = 195.</summary>
            AllNorm=195
        }
    }//Хранит значения выхода реле.
}//Файл Ixtario/Classes/Line.cs
