/*
 * Holds the configuration of one Granit device as a serializable object derived from Pribor, with
 * its general settings in private fields that the underscore-prefixed properties expose one for
 * one. The constructor stores the general settings and creates empty item collections. The create…
 * methods then fill them: zones, partitions, two modems, 64 keys, 32 RR entries, and device types
 * read from the ТИП_ДАТЧИКА table over an OleDb connection. getArrField builds the lists of field
 * keys and captions. controlField refills the shared nv list with the choices for one grid cell
 * and sets typeControl, and getTextParamm and getValueParamm read the matching entry back from nv,
 * so they give meaningful results only after controlField has run for the same cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Windows.Forms;

namespace SettingPribors
{
    [Serializable]
    public partial class Granit : Pribor
    {
        /// <summary>
        /// Every underscore-prefixed property below reads and writes its like-named private field
        /// directly, with no checks and no copying, so a list or array obtained through one is the
        /// object's own instance.
        /// </summary>
        public string _IDExternal
        {
            get { return IDExternal; }
            set { IDExternal = value; }
        }

        public int _IWorkDisarmed
        {
            get { return IWorkDisarmed; }
            set { IWorkDisarmed = value; }
        }

        public int _configState
        {
            get { return configState; }
            set { configState = value; }
        }
        public int _configCode
        {
            get { return configCode; }
            set { configCode = value; }
        }

        public int _permitCode
        {
            get { return permitCode; }
            set { permitCode = value; }
        }

        public int _idPribor
        {
            get { return idPribor; }
            set { idPribor = value; }
        }

        public bool _isDBRaldador
        {
            get { return isDBRaldador; }
            set { isDBRaldador = value; }
        }


        public bool _typeRRPribor
        {
            get { return typeRRPribor; }
            set { typeRRPribor = value; }
        } 

        /// <summary>
        /// The setter replaces the list object itself; createArrLine later clears and refills
        /// whichever list is assigned here.
        /// </summary>
        public List<LinesIN> _arrLineIN
        {
            get { return arrLineIn; }
            set { arrLineIn = value; }
        }

        public List<RR> _arrRR
        {
            get { return arrRR; }
            set { arrRR = value; }
        }

        public List<Modem> _arrModem
        {
            get { return arrModem; }
            set { arrModem = value; }
        }

        public List<Key> _arrKey
        {
            get { return arrKey; }
            set { arrKey = value; }
        }

        public List<TypeDevice> _arrTypeDevice
        {
            get { return arrTypeDevice; }
            set { arrTypeDevice = value; }
        }

        public List<Partition> _arrPartition
        {
            get { return arrPartition; }
            set { arrPartition = value; }
        }

        /// <summary>
        /// Returns null until getArrField has run, because the constructor does not create the
        /// caption lists.
        /// </summary>
        public List<arrFieldObj> _arrFieldGen
        {
            get { return arrFieldGen; }
            set { arrFieldGen = value; }
        }

        public List<arrFieldObj> _arrFieldLine
        {
            get { return arrFieldLine; }
            set { arrFieldLine = value; }
        }

        public List<arrFieldObj> _arrFieldModemGSM
        {
            get { return arrFieldModemGSM; }
            set { arrFieldModemGSM = value; }
        }

        public List<arrFieldObj> _arrFieldModemIP
        {
            get { return arrFieldModemIP; }
            set { arrFieldModemIP = value; }
        }

        public List<arrFieldObj> _arrFieldUsers
        {
            get { return arrFieldUsers; }
            set { arrFieldUsers = value; }
        }

        public List<arrFieldObj> _arrFieldStateLine
        {
            get { return arrFieldStateLine; }
            set { arrFieldStateLine = value; }
        }

        public List<arrFieldObj> _arrFieldStateKomm
        {
            get { return arrFieldStateKomm; }
            set { arrFieldStateKomm = value; }
        }

        public List<arrFieldObj> _arrFieldStateFailure
        {
            get { return arrFieldStateFailure; }
            set { arrFieldStateFailure = value; }
        }

        public List<arrFieldObj> _arrFieldStateDevice
        {
            get { return arrFieldStateDevice; }
            set { arrFieldStateDevice = value; }
        }

        /// <summary>
        /// Maps to nv, the same list that controlField clears and refills on every call, so a
        /// reference taken here changes under the caller.
        /// </summary>
        public List<NV> _arrNV
        {
            get { return nv; }
            set { nv = value; }
        }

        public List<GShema> _arrGraphShema
        {
            get { return arrGraphShema; }
            set { arrGraphShema = value; }
        }

        public int _idState
        {
            get { return idState; }
            set { idState = value; }
        }

        /// <summary>
        /// Hands out the field's own array, so changes a caller makes through the returned
        /// reference show up in this object.
        /// </summary>
        public byte[] _keyCrypt
        {
            get { return keyCrypt; }
            set { keyCrypt = value; }
        }

        public int _nummObj
        {
            get { return nummObj; }
            set { nummObj = value; }
        }

         public int _statePribor
         {
             get { return statePribor; }
             set { statePribor = value; }
         }

         public int _pcn1mode
         {
             get { return pcn1mode; }
             set { pcn1mode = value; }
         }

         public string _typeControl
         {
             get { return typeControl; }
             set { typeControl = value; }
         }

         public int _pcn2mode
         {
             get { return pcn2mode; }
             set { pcn2mode = value; }
         }

         public int _pcn3
         {
             get { return pcn3; }
             set { pcn3 = value; }
         }

         public int _numFaultPcn
         {
             get { return numFaultPcn; }
             set { numFaultPcn = value; }
         }

         public int _fault220
         {
             get { return fault220; }
             set { fault220 = value; }
         }

         public int _faultSir
         {
             get { return faultSir; }
             set { faultSir = value; }
         }

         public int _zv
         {
             get { return zv; }
             set { zv = value; }
         }

         public int _fireZv
         {
             get { return fireZv; }
             set { fireZv = value; }
         }

         public int _autoSet
         {
             get { return autoSet; }
             set { autoSet = value; }
         }

         public int _fireNoGet
         {
             get { return fireNoGet; }
             set { fireNoGet = value; }
         }

         public string _typePribor
         {
             get { return typePribor; }
             set { typePribor = value; }
         }

         public string _komm1
         {
             get { return komm1; }
             set { komm1 = value; }
         }

         public string _komm2
         {
             get { return komm2; }
             set { komm2 = value; }
         }

         public string _LA
         {
             get { return LA; }
             set { LA = value; }
         }

         public int _IWork
         {
             get { return IWork; }
             set { IWork = value; }
         }

         public int _MainNumKomm
         {
             get { return MainNumKomm; }
             set { MainNumKomm = value; }
         }

         public int _idProg
         {
             get { return idProg; }
             set { idProg = value; }
         }

         public int _TimeToReserve
         {
             get { return TimeToReserve; }
             set { TimeToReserve = value; }
         }

         public int _TimeToMain
         {
             get { return TimeToMain; }
             set { TimeToMain = value; }
         }

         public int _identifPribor
         {
             get { return identifPribor; }
             set { identifPribor = value; }
         }

        public int _countZone
        {
            get { return countZone; }
            set { countZone = value; }
        }

        //Общие настройки
        private string IDExternal = "";
        /// <summary>
        /// The default 31 here is the same number controlField case 16 falls back to for idCity
        /// when the ГОРОД table yields no default city.
        /// </summary>
        private int idState = 31;
        private string komm1 = "";
        private string komm2 = "";
        private string LA = "a";
        /// <summary>
        /// TimeToReserve 30 equals the code of the first choice in controlField case 11, and
        /// TimeToMain 60 equals the code of its '1час' choice in case 12, so a new object already
        /// has a matching entry for both.
        /// </summary>
        private int TimeToReserve = 30;
        private int TimeToMain = 60;
        /// <summary>
        /// 4 equals the code of the 'Снят с обслуживания' choice in controlField case 15.
        /// </summary>
        private int statePribor = 4;
        private int configState = 198;
        private int configCode = 128;

        //все поля для заполнения 
        List<arrFieldObj> arrFieldGen = null;
        /// <summary>
        /// These caption lists stay null until getArrField creates them; the constructor leaves
        /// them untouched.
        /// </summary>
        List<arrFieldObj> arrFieldLine = null;
        List<arrFieldObj> arrFieldKey = null;
        List<arrFieldObj> arrFieldModemGSM = null;
        List<arrFieldObj> arrFieldModemIP = null;
        List<arrFieldObj> arrFieldUsers = null;

        //для состояния прибора
        List<arrFieldObj> arrFieldStateLine = null;
        List<arrFieldObj> arrFieldStateKomm = null;
        List<arrFieldObj> arrFieldStateFailure = null;
        List<arrFieldObj> arrFieldStateDevice = null;
        //типы устройств
        List<TypeDevice> arrTypeDevice = null;


        /// <summary>
        /// Created empty by the constructor and refilled by the create… methods, which clear before
        /// adding, so calling one of them twice never doubles the entries.
        /// </summary>
        List<LinesIN> arrLineIn = null;
        List<RR> arrRR = null;
        List<Modem> arrModem = null;
        List<Key> arrKey = null;
        List<Partition> arrPartition = null;
        List<NV> nv;

        //графические оболочки
        List<GShema> arrGraphShema = null;

        private byte[] keyCrypt;

        //Признак работы с СУБД Лавина
        private bool isDBRaldador;

        private int identifPribor;

        private int idBlock;

        private string typeControl;
        private int countZone;
        private int pcn1mode;
        private int pcn2mode;
        private int pcn3;
        private int numFaultPcn;
        private int fault220;
        private int faultSir;
        private int zv;
        private int fireZv;
        private int autoSet;
        private int fireNoGet;
        private string typePribor;
        private int IWork;
        private int MainNumKomm;
        private int idProg;
        private int nummObj;
        private bool typeRRPribor;
        private int permitCode;
        private int IWorkDisarmed;

        /// <summary>
        /// Creates the item collections empty and stores the general settings; idPribor and
        /// definition go to the base constructor and are also written again to the fields below.
        /// Nothing is read from a database here, and nv is created last.
        /// </summary>
        public Granit(int identifPribor, int countZone, int idPribor, string definition,
                      int pcn1mode, int pcn2mode, int pcn3,
                      int numFaultPcn, int fault220,
                      int faultSir, int zv, int fireZv,
                      int autoSet, int fireNoGet)
            : base(idPribor, definition)
        {
            arrLineIn = new List<LinesIN>();
            arrKey = new List<Key>();
            arrPartition = new List<Partition>();
            arrModem = new List<Modem>();
            arrTypeDevice = new List<TypeDevice>();
            arrRR = new List<RR>();
            arrGraphShema = new List<GShema>();

            this.countZone = countZone;
            this.idPribor = idPribor;
            this.definition = definition;

            this.pcn1mode = pcn1mode;
            this.pcn2mode = pcn2mode;
            this.pcn3 = pcn3;
            this.numFaultPcn = numFaultPcn;
            this.fault220 = fault220;
            this.faultSir = faultSir;
            this.zv = zv;
            this.fireZv = fireZv;
            this.autoSet = autoSet;
            this.fireNoGet = fireNoGet;
            this.identifPribor = identifPribor;

            // nv starts empty, so getTextParamm returns "" and getValueParamm returns 0 until
            // controlField fills it.
            nv = new List<NV>();
        }

        /// <summary>
        /// Rebuilds every caption list on each call by assigning new list objects rather than
        /// clearing the old ones, so a caller still holding an earlier list keeps its old contents.
        /// Each arrFieldObj gets a key string and a caption; the two modem lists use empty keys.
        /// </summary>
        internal void getArrField(OleDbConnection connLocal)
        {
            //Основное
            arrFieldGen = new List<arrFieldObj>();
            // This list runs in the same order as the DGVGenParamm cases of controlField: index 0
            // is pcn1mode, 7 is IWork, 13 is nummObj, 14 is IDExternal and 17 is the last entry.
            // Inserting or moving an entry here without the matching case there breaks that
            // one-to-one order.
            arrFieldGen.Add(new arrFieldObj("pcn1mode", "Режим работы ПЦН 1"));
            arrFieldGen.Add(new arrFieldObj("pcn2mode", "Режим работы ПЦН 2"));
            arrFieldGen.Add(new arrFieldObj("pcn3", "Режим работы ПЦН 3"));
            arrFieldGen.Add(new arrFieldObj("fireZv", "Ограничение времени звучания сирены при 'Пожаре'"));
            arrFieldGen.Add(new arrFieldObj("autoSet", "Автовозврат для охранных ШС"));
            arrFieldGen.Add(new arrFieldObj("fireNoGet", "Разрешить выдачу сигнала 'Внимание' на ПЦН"));
            arrFieldGen.Add(new arrFieldObj("zv", "Подтверждение звуком постановки/снятия"));
            arrFieldGen.Add(new arrFieldObj("IWork", "Интервал тестовых сообщений, с"));//Интервал тестовых сообщений
            arrFieldGen.Add(new arrFieldObj("numFaultPcn", "Извещение о неисправности на реле ПЦН1"));
            arrFieldGen.Add(new arrFieldObj("fault220", "Извещение об отсутствии 220В на реле ПЦН1"));
            arrFieldGen.Add(new arrFieldObj("MainNumKomm", "Номер основного коммуникатора"));
            arrFieldGen.Add(new arrFieldObj("TimeToReserve", "Время переключения на резервный коммуникатор, мин."));
            arrFieldGen.Add(new arrFieldObj("TimeToMain", "Время переключения обратно на основной коммуникатор, час."));
            arrFieldGen.Add(new arrFieldObj("nummObj", "Номер объекта"));
            arrFieldGen.Add(new arrFieldObj("IDExternal", "Идентификатор прибора (IDExternal)"));
            arrFieldGen.Add(new arrFieldObj("statePribor", "Статус объекта"));
            arrFieldGen.Add(new arrFieldObj("statePribor", "Город"));
            arrFieldGen.Add(new arrFieldObj("statePribor", "Всегда отправлять тестовые извещения"));
            
            //Зоны
            arrFieldLine = new List<arrFieldObj>();
            arrFieldLine.Add(new arrFieldObj("TypeZone", "Тип зоны"));
            arrFieldLine.Add(new arrFieldObj("Partition", "Раздел"));
            arrFieldLine.Add(new arrFieldObj("Notm", "Раздел"));
            arrFieldLine.Add(new arrFieldObj("NumPcnFault", "Внимание на ПЦН при неисправности"));
            arrFieldLine.Add(new arrFieldObj("Mode", "Тактика"));
            arrFieldLine.Add(new arrFieldObj("DelSet", "Доп. тактике"));
            arrFieldLine.Add(new arrFieldObj("Silent", "Тихая тревога"));
            arrFieldLine.Add(new arrFieldObj("DelSir", "Задержка сирены на вход"));
            arrFieldLine.Add(new arrFieldObj("DelSirZv", "Задержка извещения по задержке сирены"));
            
            //КЛючи
            arrFieldKey = new List<arrFieldObj>();
            arrFieldKey.Add(new arrFieldObj("tmk", "Идентификатор"));
            arrFieldKey.Add(new arrFieldObj("tma", "Аттрибут"));
            arrFieldKey.Add(new arrFieldObj("tml", "Раздел"));
            arrFieldKey.Add(new arrFieldObj("person", "Держатель"));

            //Основные настройки GSM модема
            arrFieldModemGSM = new List<arrFieldObj>();
            arrFieldModemGSM.Add(new arrFieldObj("", "Количество SIM"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Номер телефона SIM1"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Номер телефона SIM2"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Наличие GPRS"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Время переключения между SIM"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Телефоны пульта"));
            arrFieldModemGSM.Add(new arrFieldObj("", "GPRS SIM1"));
            arrFieldModemGSM.Add(new arrFieldObj("", "GPRS SIM2"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Интервал тестовых сообщений"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Период повтора сообщений"));
            arrFieldModemGSM.Add(new arrFieldObj("", "UDP-порт локальный"));
            arrFieldModemGSM.Add(new arrFieldObj("", "UDP-порт удаленный"));
            arrFieldModemGSM.Add(new arrFieldObj("", "Номер ключа шифрования"));

            //Основные настройки IP модема
            arrFieldModemIP = new List<arrFieldObj>();
            arrFieldModemIP.Add(new arrFieldObj("", "IP-адрес модема (LAN)"));
            arrFieldModemIP.Add(new arrFieldObj("", "Маска сети"));
            arrFieldModemIP.Add(new arrFieldObj("", "IP-адрес шлюза"));
            arrFieldModemIP.Add(new arrFieldObj("", "Порт (UDP)"));
            arrFieldModemIP.Add(new arrFieldObj("", "Интервал тестовых сообщений, с"));
            arrFieldModemIP.Add(new arrFieldObj("", "Допустимое кол-во пропущенных подряд тестовых сообщ."));
            arrFieldModemIP.Add(new arrFieldObj("", "IP-адрес модема (WAN)"));
            arrFieldModemIP.Add(new arrFieldObj("", "Номер ключа шифрования"));
            arrFieldModemIP.Add(new arrFieldObj("", "IP-адрес пульта"));


            //Состояние Линий (ШС)
            arrFieldStateLine = new List<arrFieldObj>();
            arrFieldStateLine.Add(new arrFieldObj("NumberPhone","Номер линии"));
            arrFieldStateLine.Add(new arrFieldObj("Cana", "Тип"));
            arrFieldStateLine.Add(new arrFieldObj("TimeDialing", "Состояние"));
            arrFieldStateLine.Add(new arrFieldObj("Event", "Напряжение"));

            //Состояние коммуникатора
            arrFieldStateKomm = new List<arrFieldObj>();
            arrFieldStateKomm.Add(new arrFieldObj("NumberPhone","Аппаратная версия"));
            arrFieldStateKomm.Add(new arrFieldObj("Cana", "Программная версия"));
            arrFieldStateKomm.Add(new arrFieldObj("TimeDialing", "Температура 1"));
            arrFieldStateKomm.Add(new arrFieldObj("Event", "Оператор GSM 1"));
            arrFieldStateKomm.Add(new arrFieldObj("IdLine", "Баланс 1"));
            arrFieldStateKomm.Add(new arrFieldObj("SettingSMS", "Уровень GSM сигнала 1"));
            arrFieldStateKomm.Add(new arrFieldObj("IdKey", "Температура 2"));
            arrFieldStateKomm.Add(new arrFieldObj("NotSendTM", "Оператор GSM 2"));
            arrFieldStateKomm.Add(new arrFieldObj("Password", "Баланс 2"));
            arrFieldStateKomm.Add(new arrFieldObj("FailtGSM", "Уровень GSM сигнала 2"));

            //Неисправности
            arrFieldStateFailure = new List<arrFieldObj>();
            arrFieldStateFailure.Add(new arrFieldObj("NumberPhone", "Сирена"));
            arrFieldStateFailure.Add(new arrFieldObj("Cana", "Лампа"));
            arrFieldStateFailure.Add(new arrFieldObj("TimeDialing", "Реле ПЦН3 и выход ОК"));
            arrFieldStateFailure.Add(new arrFieldObj("Event", "Реле ПЦН1"));
            arrFieldStateFailure.Add(new arrFieldObj("IdLine", "Реле ПЦН2"));
            arrFieldStateFailure.Add(new arrFieldObj("SettingSMS", "Напряжение АБ"));
            arrFieldStateFailure.Add(new arrFieldObj("IdKey", "Сеть 220В."));
            arrFieldStateFailure.Add(new arrFieldObj("NotSendTM", "Резервное питание"));
            arrFieldStateFailure.Add(new arrFieldObj("Password", "Неисправность Призмы 200И"));
            arrFieldStateFailure.Add(new arrFieldObj("FailtGSM", "Соединительная линия ОК"));
            arrFieldStateFailure.Add(new arrFieldObj("Password", "Соединительная линия Сирена"));
            arrFieldStateFailure.Add(new arrFieldObj("FailtGSM", "Соединительная линия Лампа"));
            arrFieldStateFailure.Add(new arrFieldObj("FailtGSM", "Корпус"));
            

            // Unlike the other lists, the first argument here is a number string rather than a
            // field name.
            arrFieldStateDevice = new List<arrFieldObj>();
            arrFieldStateDevice.Add(new arrFieldObj("50", "Адрес"));
            arrFieldStateDevice.Add(new arrFieldObj("100", "Тип"));
            arrFieldStateDevice.Add(new arrFieldObj("40", "Зона"));
            arrFieldStateDevice.Add(new arrFieldObj("110", "Наличие связи"));
            arrFieldStateDevice.Add(new arrFieldObj("260", "Питание"));
            arrFieldStateDevice.Add(new arrFieldObj("110", "Неисправности"));
            arrFieldStateDevice.Add(new arrFieldObj("60", "Корпус"));
            arrFieldStateDevice.Add(new arrFieldObj("100", "Тревоги"));
        }

        /// <summary>
        /// Rebuilds the zone list with one LinesIN per zone, built from 1 up to countZone; with
        /// countZone 0 or less the list ends up empty. For countZone 8 it holds eight entries, and
        /// arrLineIn[i] is built from i + 1, the index that controlField uses for DGVSHParamm.
        /// </summary>
        public void createArrLine(OleDbConnection connLocal)
        {
            arrLineIn.Clear();
           
            for (int i = 1; i <= countZone; i++)
                arrLineIn.Add(new LinesIN(i));
        }

        /// <summary>
        /// Makes one Partition per zone, numbered 1 to countZone; EmptyPartition walks the first
        /// countZone entries, so it needs this to have run with the same countZone.
        /// </summary>
        public void createArrPartition(OleDbConnection connLocal)
        {
            //Создадим разделы
            arrPartition.Clear();
            
            for (int partition = 1; partition <= countZone; partition++)
                arrPartition.Add(new Partition(partition));
        }

        /// <summary>
        /// Always leaves exactly two modems, the first chosen by komm1 and the second by komm2.
        /// Only the exact, case-sensitive string "IP" gives a ModemIP, and any other value, null
        /// included, gives a ModemGSM. The parameters hide the komm1 and komm2 fields, which this
        /// method does not change.
        /// </summary>
        public void createArrModem(OleDbConnection connLocal, string komm1, string komm2)
        {
            arrModem.Clear();

            if (komm1 == "IP")
                arrModem.Add(new ModemIP(2));
            else
                arrModem.Add(new ModemGSM(1));

            if (komm2 == "IP")
                arrModem.Add(new ModemIP(2));
            else
                arrModem.Add(new ModemGSM(1));
            // ПРЕДПОЛАГАЕМ ЧТО - 2 модема
        }

        /// <summary>
        /// Always creates 64 keys numbered 1 to 64, whatever countZone is. Attribute and partition
        /// start at -1, a code no DGVKey choice in controlField uses. A new key therefore shows no
        /// matched attribute and no matched partition, and because -1 is not 5 it is offered the
        /// three non-fob attributes.
        /// </summary>
        public void createArrKey(OleDbConnection connLocal)
        {
            arrKey.Clear();

            //Формируем 64 ключей
            for (int i = 1; i <= 64; i++)
            {
                Key newKey = new Key(i);
                newKey._tma = -1;
                newKey._partition = -1;
                arrKey.Add(newKey);
            }
        }

        /// <summary>
        /// Always 32 RR entries numbered 1 to 32, independent of countZone.
        /// </summary>
        public void createArrRR(OleDbConnection connLocal)
        {
            arrRR.Clear();

            for (int i = 1; i <= 32; i++)
                arrRR.Add(new RR(i));
        }

        /// <summary>
        /// Replaces the list with one TypeDevice per ТИП_ДАТЧИКА row whose code is below 1000,
        /// taking code, name and subtype from each row. Convert.ToInt32 throws InvalidCastException
        /// if the code or subtype holds DBNull, which leaves the list holding only the rows read
        /// before that point.
        /// </summary>
        public void createArrTypeDevice(OleDbConnection connIntegr)
        {
            arrTypeDevice.Clear();
            DataView dv = Func.getSelectDb(connIntegr,
            " select КОД_ТИПА_ДАТЧИКА, НАИМЕНОВАНИЕ, ПОДТИП_ДАТЧИКА" +
            " from ТИП_ДАТЧИКА where КОД_ТИПА_ДАТЧИКА < 1000");

            foreach (DataRowView drv in dv)
            {
                arrTypeDevice.Add(new TypeDevice(Convert.ToInt32(drv["КОД_ТИПА_ДАТЧИКА"]),
                                                drv["НАИМЕНОВАНИЕ"].ToString(),
                                                Convert.ToInt32(drv["ПОДТИП_ДАТЧИКА"])));
            }

        }

        /// <summary>
        /// Gives each of the first countZone partitions a fresh zero-filled array of 12 ints,
        /// dropping the zones it held. It indexes arrPartition directly, so if the list has fewer
        /// than countZone entries, for example before createArrPartition has run, it throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void EmptyPartition()
        {
            for (int i = 0; i < countZone; i++)
                arrPartition[i]._arrZone = new int[12];
        }

        //выдает значение выбранного параметра
        public string getTextParamm()
        {
            // Returns the name of the first nv entry whose value equals its select. It returns ""
            // when nothing matches or when nv is empty, as after the TextBox case of controlField.
            string name = "";
            foreach (NV i in nv)
                if (i.value == i.select)
                {
                    name = i.name;
                    break;
                }
            return name;
        }

        /// <summary>
        /// Uses the same scan as getTextParamm but returns the value. A result of 0 can mean two
        /// things: no match, or a matched entry whose code is 0, such as 'Нет' for IWork or 'Не
        /// указан' for nummObj.
        /// </summary>
        public int getValueParamm()
        {
            int value = 0;
            foreach (NV i in nv)
                if (i.value == i.select)
                {
                    value = i.value;
                    break;
                }
            return value;
        }

        /// <summary>
        /// Builds a new list on every call, with event codes 1 to 15 and 0 as each entry's third
        /// argument. It leaves nv untouched, so callers may change the result freely.
        /// </summary>
        public List<NV> listEvents()
        {
            List<NV> arrNV = new List<NV>(){
                                                new NV("Постановка на охрану", 1, 0),
                                                new NV("Снятие с охраны", 2, 0),
                                                new NV("Тревога", 3, 0),
                                                new NV("Отбой тревоги (восстановление зоны из тревоги)", 4, 0),
                                                new NV("Неисправность зоны", 5, 0),
                                                new NV("Внимание", 6, 0),
                                                new NV("Пожар", 7, 0),
                                                new NV("Неисправность устройства", 8, 0),
                                                new NV("Восстановление исправности устройства", 9, 0),
                                                new NV("Тихая тревога", 10, 0),
                                                new NV("Сброс тревоги", 11, 0),
                                                new NV("Включен вых по команде", 12, 0),
                                                new NV("Выключен вых по команде", 13, 0),
                                                new NV("Критическое значение температуры", 14, 0),
                                                new NV("Низкий баланс SIM-карты", 15, 0)
                                            };
            return arrNV;
        }

        /// <summary>
        /// Prepares the editor for one grid cell. nameGrid picks the grid, indexSwitch picks the
        /// setting within it, and indexArr picks the zone or key entry in the per-item grids. Each
        /// choice is built with a caption, a code and the current setting, and typeControl is set
        /// to "ComboBox", "TextBox" or "ControlBox".
        /// </summary>
        public void controlField(int indexSwitch, int indexArr, string nameGrid, OleDbConnection connIntegr)
        {
            // Clearing first keeps the previous cell's choices out of this one; an unknown
            // nameGrid or indexSwitch leaves nv empty.
            nv.Clear();
            // Grid names are matched exactly and case-sensitively, and each one leads to its own
            // nested switch on indexSwitch.
            switch (nameGrid)
            {
                case "DGVGenParamm":
                    {
                        // Cases 0 to 17 each cover one general setting, passing that setting's
                        // current field value as the third argument. Only cases 13 and 16 query
                        // the database through connIntegr.
                        switch (indexSwitch)
                        {
                            case 0: // Работа ПЦН1
                                {
                                    nv.Add(new NV("Замкнут, если все в норме", 0, pcn1mode));
                                    nv.Add(new NV("Разомкнут если тревога", 1, pcn1mode));
                                    nv.Add(new NV("Замкнут, если тревога", 2, pcn1mode));
                                    nv.Add(new NV("Удаленное управление", 3, pcn1mode));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 1: // Работа ПЦН2
                                {
                                    nv.Add(new NV("Замкнут, если все в норме", 0, pcn2mode));
                                    nv.Add(new NV("Разомкнут если тревога", 1, pcn2mode));
                                    nv.Add(new NV("Замкнут, если тревога", 2, pcn2mode));
                                    nv.Add(new NV("Удаленное управление", 3, pcn2mode));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 2: // Работа ПЦН3
                                {
                                    nv.Add(new NV("Всегда разомкнут", 0, pcn3));
                                    nv.Add(new NV("Замкнут при пожаре", 1, pcn3));
                                    nv.Add(new NV("Замкнут при взятии", 2, pcn3));
                                    nv.Add(new NV("Удаленное управление", 3, pcn3));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 3: // Ограничение времени звучания сирены при Пожаре
                                {
                                    nv.Add(new NV("Да", 0, fireZv));
                                    nv.Add(new NV("Нет", 1, fireZv));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 4: // Автовозврат для охранных шс
                                {
                                    // Here 'Да' has code 1 and 'Нет' code 0, the reverse of cases
                                    // 3 and 5, so yes/no settings do not share one coding.
                                    nv.Add(new NV("Да", 1, autoSet));
                                    nv.Add(new NV("Нет", 0, autoSet));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 5: // Разрешение выдачи сигнала 'Внимание'
                                {
                                    nv.Add(new NV("Да", 0, fireNoGet));
                                    nv.Add(new NV("Нет", 1, fireNoGet));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 6: // Подтверждение звуком постановки/снятия
                                {
                                    nv.Add(new NV("Да", 1, zv));
                                    nv.Add(new NV("Нет", 0, zv));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 7://перодтестовых сообщений
                                {
                                    nv.Add(new NV("Нет", 0, IWork));
                                    // Captions run 12, 18, … 1434 with code i / 6: 12 gives 2, 18
                                    // gives 3 and 1434 gives 239. Together with 'Нет' at 0 and
                                    // 'Сутки' at 240, the list holds 240 entries.
                                    for (int i = 12; i <= 1434; i = i + 6)
                                        nv.Add(new NV((i).ToString(), i / 6, IWork));
                                    nv.Add(new NV("Сутки", 240, IWork));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 8: // Извещение о неисправности на реле ПЦН1
                                {
                                    nv.Add(new NV("Да", 1, numFaultPcn));
                                    nv.Add(new NV("Нет", 0, numFaultPcn));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 9://Извещение об отсутствии 220В на реле ПЦН1
                                {
                                    nv.Add(new NV("Да", 1, fault220));
                                    nv.Add(new NV("Нет", 0, fault220));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 10: //Номер основного коммуникатора
                                {
                                    nv.Add(new NV("1", 0, MainNumKomm));
                                    nv.Add(new NV("2", 1, MainNumKomm));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            // Offers eight choices, 30 to 240 in steps of 30, with caption and
                            // code equal; for i = 3 both are 90.
                            case 11: // Время переключения на резервный коммуникатор, мин
                                {
                                    // 30-240 с шагом 30
                                    for (int i = 1; i <= 8; i++)
                                        nv.Add(new NV((i * 30).ToString(),
                                                       i * 30, TimeToReserve));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 12: // Время переключения обратно на основной коммуникатор, час
                                {
                                    nv.Add(new NV("30 минут", 30, TimeToMain));
                                    nv.Add(new NV("1час", 60, TimeToMain));
                                    nv.Add(new NV("1час 30 минут", 90, TimeToMain));
                                    nv.Add(new NV("2часа", 120, TimeToMain));
                                    nv.Add(new NV("2часа 30 минут", 150, TimeToMain));
                                    nv.Add(new NV("3часа", 180, TimeToMain));
                                    nv.Add(new NV("3часа 30 минут", 210, TimeToMain));
                                    nv.Add(new NV("4часа", 240, TimeToMain));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            // Starts with 'Не указан' at code 0, then adds one choice per ОБЪЕКТ
                            // row that is not deleted and whose КОД_ПРЕДПРИЯТИЯ is not 0. Each
                            // choice uses the object number as caption and the object code as
                            // code.
                            case 13://номер объекта
                                {
                                    nv.Add(new NV("Не указан", 0, nummObj));
                                    DataView dvListObject = Func.getSelectDb(connIntegr,
                                        "select КОД_ОБЪЕКТА, НОМЕР_ОБЪЕКТА from ОБЪЕКТ " +
                                        "where КОД_ПРЕДПРИЯТИЯ <> 0 and УДАЛЕН = false");
                                    foreach (DataRowView drv in dvListObject)
                                    {
                                        nv.Add(new NV(drv["НОМЕР_ОБЪЕКТА"].ToString(),
                                              Convert.ToInt32(drv["КОД_ОБЪЕКТА"]), nummObj));
                                    }

                                    //проверяем есть ли в списке объект с номером, указанным в свойствах
                                    bool insert = false;
                                    // If no entry matches, the current nummObj is appended as its
                                    // own choice so the setting can still be shown. For nummObj 0
                                    // the 'Не указан' entry already matches and nothing is added.
                                    // For a nummObj of 57 that the query did not return, an entry
                                    // "57" with code 57 is added.
                                    for (int i = 0; i < nv.Count; i++)
                                        if (nv[i].value == nv[i].select)
                                            insert = true;
                                    if (!insert)
                                        nv.Add(new NV(nummObj.ToString(), nummObj, nummObj));

                                    typeControl = "ComboBox";
                                    break;
                                }
                            // Adds no choices, so nv stays empty and the cell is edited as free
                            // text.
                            case 14: // Идентификатор
                                typeControl = "TextBox";
                                break;

                            // Offers only codes 4 and 1; the field's default 4 matches the first.
                            case 15: // Состояние обьекта
                                {
                                    nv.Add(new NV("Снят с обслуживания", 4, statePribor));
                                    nv.Add(new NV("Поставить на обслуживание", 1, statePribor));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            // Every city choice is compared against the default city from ГОРОД,
                            // not against a stored value. When that query returns null or no rows,
                            // the code falls back to 31. Only the first column of the first row is
                            // read, so if several cities are marked default, the first one
                            // returned wins.
                            case 16: // Город обьекта
                                {
                                    DataView dvIndexCity = Func.getSelectDb(connIntegr,
                                    "select КОД_ГОРОДА from ГОРОД where Default = true");    
                                    int idCity = 31;
                                    if ((dvIndexCity != null) && (dvIndexCity.Count != 0))
                                        idCity = Convert.ToInt32(dvIndexCity[0][0]);

                                    DataView dvCMObject = Func.getSelectDb(connIntegr,
                                                                        "select КОД_ГОРОДА, НАИМЕНОВАНИЕ from ГОРОД");
                                    foreach (DataRowView drv in dvCMObject)
                                        nv.Add(new NV(drv["НАИМЕНОВАНИЕ"].ToString(),
                                                                  Convert.ToInt32(drv["КОД_ГОРОДА"]), idCity));

                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 17: // Всегда отправлять тестовые извещения
                                {
                                    nv.Add(new NV("Да", 1, IWorkDisarmed));
                                    nv.Add(new NV("Нет", 0, IWorkDisarmed));
                                    typeControl = "ComboBox";
                                    break;
                                }
                        }
                        break;
                    }
                // indexArr picks the arrLineIn entry, so it must lie between 0 and the zone count
                // minus one or the list indexer throws.
                case "DGVSHParamm":
                    {
                        switch (indexSwitch)
                        {
                            case 0: // Тип зоны:
                                {
                                    // Offers codes 0, 1 and 4; any other _typeLine value leaves no
                                    // choice matched.
                                    nv.Add(new NV("Пожарная", 0, arrLineIn[indexArr]._typeLine));
                                    nv.Add(new NV("Охранная", 1, arrLineIn[indexArr]._typeLine));
                                    nv.Add(new NV("Не используется", 4, arrLineIn[indexArr]._typeLine));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 1: // Раздел
                                break;
                            case 2: // Извещение на ПЦН при неисправности
                                typeControl = "TextBox";
                                break;
                        }
                        break;
                    }
                // indexArr picks the key in arrKey, 0 to 63 after createArrKey.
                case "DGVKey":
                    {
                        switch (indexSwitch)
                        {
                            case 2: // Атрибут
                                {
                                    // A key whose attribute is 5 is offered only that single
                                    // choice, so it cannot be switched to another attribute here.
                                    // Every other key, including a new one at -1, gets codes 1,
                                    // 126 and 2.
                                    if (arrKey[indexArr]._tma != 5)
                                    {
                                        nv.Add(new NV("Ключ охраны", 1, arrKey[indexArr]._tma));
                                        nv.Add(new NV("Ключ контроля наряда", 126, arrKey[indexArr]._tma));
                                        nv.Add(new NV("Ключ тревоги", 2, arrKey[indexArr]._tma));
                                    }
                                    else if (arrKey[indexArr]._tma == 5)
                                        nv.Add(new NV("Брелок БН-Р2", 5, arrKey[indexArr]._tma));
                                    typeControl = "ComboBox";
                                    break;
                                }
                            case 3: // Раздел
                                // Adds one choice per partition, 'Раздел 1' to 'Раздел N' with
                                // codes 1 to N, where N is countZone. With countZone 4 a key's
                                // partition can be 1 to 4, and a new key's -1 matches none of
                                // them.
                                for (int j = 1; j <= countZone; j++)
                                    nv.Add(new NV("Раздел " + j, j, arrKey[indexArr]._partition));

                                typeControl = "ComboBox";
                                break;
                            // Sets the kind to "ControlBox" and adds no choices, so nv stays
                            // empty.
                            case 4: // Держатель
                                typeControl = "ControlBox";
                                break;
                        }
                        break;
                    }
                // Both communicator grids go through parammKomm and are told apart only by the
                // third argument, 0 for the first and 1 for the second; indexSwitch, indexArr and
                // the connection pass through unchanged.
                case "DGVKomm1":
                    {
                        parammKomm(indexSwitch, indexArr, 0, connIntegr);
                        break;
                    }
                case "DGVKomm2":
                    {
                        parammKomm(indexSwitch, indexArr, 1, connIntegr);
                        break;
                    }
            }
        }
    }
}
