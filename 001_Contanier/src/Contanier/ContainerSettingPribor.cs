/*
 * Holds the whole settings set of one device as a single serializable value: plain fields for
 * general options, plus lists of nested records for lines, relay devices, GSM and IP modems, keys,
 * partitions, users, name/value pairs and parameter descriptors. The value converts to and from an
 * XML string through XmlSerializer, and to and from a byte array through BinaryFormatter. Both
 * load methods overwrite the whole struct by assigning to this, so they must be called on a
 * variable, not on a temporary copy. The lists and arrays are reference types, so copying the
 * struct copies only the references, and both copies share the same lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Serialization;


namespace SettingPribors
{
    #region умные структуры

    /// <summary>
    /// BinaryFormatter needs this attribute on the outer struct and on every nested struct it
    /// reaches through the lists. XmlSerializer ignores the attribute, but it does need public
    /// fields and a parameterless constructor, which every struct has implicitly.
    /// </summary>
    [Serializable] // обязательно к объявлению. 
    public struct Container
    {
        /// <summary>
        /// Both serializers key on field names, so renaming a field stops older XML or binary data
        /// from filling it. XmlSerializer also writes elements in declaration order, so reordering
        /// fields changes the XML it produces.
        /// </summary>
        public int idPribor;
        public int idBlock;
        public int isDBRaldador;   
        public int nummObj;
        public int countZone;
        public int pcn1mode;
        public int pcn2mode;
        public int pcn3;
        public int numFaultPcn;
        public int fault220;
        public int faultSir;
        public int zv;
        public int fireZv;          
        public int autoSet;
        public int fireNoGet;
        public int identifPribor;
        public string komm1;
        public string typeControl;
        public string definition;
        public string komm2;
        public int countSim;
        public string nummSim1;
        public string nummSim2;
        public string typePribor;
        public bool kommRR;
        /// <summary>
        /// On a default Container every list field is null until a caller assigns it, so code that
        /// reads these lists must expect null.
        /// </summary>
        public List<sLinesIN> arrLineIn;        // Массив шлейфов
        public List<sRR> arrRR;                 // Массив РР
        public List<sModemGSM> arrModemGSM;     // Массив модемов GSM
        public List<sModemIP> arrModemIP;       // Массив модемов IP
        public List<sKey> arrKey;               // Массив ключей
        public List<sPartition> arrPartition;    // Массив разделов
        public List<sUsers> arrUsers;           // Массив пользователей
        public List<sNV> nv ;                    // Параметры, следует из конфигурации. 
        public List<sTypeDevice> arrTypeDevice; // Массив типов РР.
        /// <summary>
        /// All the arrField lists share the descriptor type sArrFieldObj, and each list is a
        /// separate group of parameters. Adding a new group means adding a new field here, which
        /// both serializers then pick up automatically.
        /// </summary>
        public List<sArrFieldObj> arrFieldGen;    // Параметры (были раньше в массиве объекты). 
        public List<sArrFieldObj> arrFieldLine;   // параметры (зоны). 
        public List<sArrFieldObj> arrFieldKey;
        public List<sArrFieldObj> arrFieldModemIP;
        public List<sArrFieldObj> arrFieldModemGen;
        public List<sArrFieldObj> arrFieldModemBalans;
        public List<sArrFieldObj> arrFieldModemTemper;
        public List<sArrFieldObj> arrFieldUsers;
        public List<sArrFieldObj> arrFieldStateLine;
        public List<sArrFieldObj> arrFieldStateKomm;
        public List<sArrFieldObj> arrFieldStateFailure;
        public List<sArrFieldObj> arrFieldStateDevice;

        /// <summary>
        /// Сериализация в xml.
        /// </summary>
        /// <returns>Возвращает xml-строку.</returns>
        public string XmlSerialize()
        {
            // StringWriter keeps its text after Close, so ToString below still returns the full
            // XML. Its encoding is UTF-16, so the XML declaration states utf-16.
            StringWriter xmlStream = new StringWriter();
            XmlSerializer xml = new XmlSerializer(typeof(Container));
            xml.Serialize(xmlStream, this);
            xmlStream.Close();
            return xmlStream.ToString();
        }

        /// <summary>  
        /// Десериализация Xml-строки.  
        /// </summary>  
        /// <param name="xml">Xml-строка.</param>  
        public void XmlDeserialize(string xml)
        {
            // The string is turned back into UTF-16 bytes so that the bytes agree with the utf-16
            // declaration written by XmlSerialize. A string from XmlSerialize therefore reads back
            // without an encoding mismatch.
            Stream xmlStream = new MemoryStream(Encoding.Unicode.GetBytes(xml));
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Container));
            // Assigning to this replaces every field at once: lists present before the call are
            // dropped, not merged. If the XML is malformed, Deserialize throws before this line
            // completes, and the struct keeps its previous values.
            this = (Container)xmlSerializer.Deserialize(xmlStream);
            xmlStream.Close();
        }

        /// <summary>
        /// Сериализация в Bin.
        /// </summary>
        /// <returns></returns>
        public Byte[] BinSerialize()
        {
            // The binary output embeds the assembly and type names of Container and its nested
            // structs, so BinDeserialize can only read bytes written with the same type
            // definitions.
            BinaryFormatter _bf = new BinaryFormatter();
            MemoryStream _ms = new MemoryStream();

            _bf.Serialize(_ms, this);
            // ToArray returns only the bytes actually written, not the stream's larger internal
            // buffer.
            Byte[] _source = _ms.ToArray();
            _ms.Close();
            return _source;
        }

        /// <summary>
        /// Десериализация из Bin.
        /// </summary>
        /// <param name="source"></param>
        public void BinDeserialize(Byte[] source)
        {
            MemoryStream _ms = new MemoryStream(source);
            BinaryFormatter _bf = new BinaryFormatter();
            // As in XmlDeserialize, the whole struct is replaced. A wrong or truncated array
            // throws here, and the old field values stay in place.
            this = (Container)_bf.Deserialize(_ms);
            _ms.Close();
        }

        /// <summary>
        /// One input line; each line carries its own nv list, separate from the top-level nv field.
        /// </summary>
        [Serializable]
        public struct sLinesIN  // структура - Лиинии
        {
            public List<sNV> nv;
            public int idLine;
            public int typeLine;
            public int delSet;
            public int delSir;
            public int silent;
            public int mode;
            public int numPcnFault;
            public int notm;
            public int delSiriZv;
            public int partition;
            public string nameZone;
            public string typeControl;

            /// <summary>
            /// A struct constructor must assign every field before it returns, so adding a field to
            /// this or any other nested struct also means adding its assignment to the constructor.
            /// The nv list is stored by reference, so the caller's list and this line share
            /// entries.
            /// </summary>
            public sLinesIN(List<sNV> nv, int idLine, int typeLine, int delSet, int delSir, int silent, int mode, int numPcnFault, int notm, int delSiriZv,
                int partition,string nameZone,string typeControl)
            {
                this.nv = nv;
                this.idLine = idLine;
                this.typeLine = typeLine;
                this.delSet = delSet;
                this.delSir = delSir;
                this.silent = silent;
                this.mode = mode;
                this.numPcnFault = numPcnFault;
                this.notm = notm;
                this.delSiriZv = delSiriZv;
                this.partition = partition;
                this.nameZone = nameZone;
                this.typeControl = typeControl;
            }
        }

        /// <summary>
        /// One device in the relay list. nummLine and addressDevice together place it on a line,
        /// and its typeDevice/subType pair has the same shape as the entries in arrTypeDevice.
        /// </summary>
        [Serializable]
        public struct sRR    // структура -  РР пульт 2000 с14
        {
            public int nummDevice;      // номер устройства
            public int typeDevice;      // тип устройства (Соль, ИШ-702...)
            public int nummLine;        // номер шлейфа (принадлежность к шлейфу)
            public int addressDevice;   // адрес устройства в шлейфе
            public string nameDevice;   // наименование устройства         
            public int subType;

            public sRR(int nummDevice, int typeDevice, int nummLine, int addressDevice, string nameDevice, int subType)
            {
                this.nummDevice = nummDevice;
                this.typeDevice = typeDevice;
                this.nummLine = nummLine;
                this.addressDevice = addressDevice;
                this.nameDevice = nameDevice;
                this.subType = subType;
            }
        }

        /// <summary>
        /// One GSM modem. The fields ending in 1 and 2 form fixed pairs, one value per SIM slot, so
        /// there is room for exactly two SIMs whatever CountSIM holds.
        /// </summary>
        [Serializable]
        public struct sModemGSM // структура - модем GSM-GPRS
        {
            public int typeModem;
            public int indexModem;
            public int dialNummGTS;           // номер модема для передачи на ГТС
            public int WaitAnswer;            // ожидание ответа на дозвоне
            public int CountSIM;              // количество сим карт
            public int TimeSwitchSIM;         // интервал переключения с одной сим карты на другую
            public int NummObject;            // нормер объекта
            public int QueryPass;             // вопрос пароля
            public int RemoutControl;         // Состояние объекта
            public int Mikr;                  // маскировка передачи
            public int ZaprosGTS;             // Запрос о мониторинге
            public int ZoneDisableGTS;        // Неисправности. 
            public int ZoneRemoutControl;
            public string NummBalans1;          // номер телефона баланса GSM
            public string NummBalans2;          // номер телефона баланса GSM
            public int LastLimitBalans1;      // Последний запрошенный лимит баланса Sim1
            public int LastLimitBalans2;      // Последний запрошенный лимит баланса Sim2
            public int TopTemperature1;
            public int TopTemperature2;
            public int BottomTemperature1;
            public int BottomTemperature2;
            public int KontrAfterFailure;
            public int TimeToLive;

	        /// <summary>
	        /// Parameters follow the field order one to one, so callers pass 23 positional values
	        /// in declaration order. Swapping two ints of the same type compiles without error, so
	        /// argument order matters.
	        /// </summary>
	        public sModemGSM(int typeModem, int indexModem, int dialNummGTS, int WaitAnswer, int CountSIM, int TimeSwitchSIM, 
                int NummObject, int QueryPass, int RemoutControl, int Mikr, int ZaprosGTS, int ZoneDisableGTS, 
                int ZoneRemoutControl, string NummBalans1, string NummBalans2, 
                int LastLimitBalans1, int LastLimitBalans2,
                int TopTemperature1, int TopTemperature2, int BottomTemperature1, int BottomTemperature2, 
                int KontrAfterFailure, int TimeToLive)
	        {
		            this.typeModem           = typeModem;
		            this.indexModem          = indexModem;
		            this.dialNummGTS         = dialNummGTS;
		            this.WaitAnswer          = WaitAnswer;
		            this.CountSIM            = CountSIM;
		            this.TimeSwitchSIM       = TimeSwitchSIM;
                    this.NummObject          = NummObject;
                    this.QueryPass           = QueryPass;
                    this.RemoutControl       = RemoutControl;
                    this.Mikr                = Mikr;
                    this.ZaprosGTS           = ZaprosGTS;
                    this.ZoneDisableGTS      = ZoneDisableGTS;
                    this.ZoneRemoutControl   = ZoneRemoutControl;
                    this.NummBalans1         = NummBalans1;
                    this.NummBalans2         = NummBalans2;
                    this.LastLimitBalans1    = LastLimitBalans1;
                    this.LastLimitBalans2    = LastLimitBalans2;
                    this.TopTemperature1     = TopTemperature1;
                    this.TopTemperature2     = TopTemperature2;
                    this.BottomTemperature1  = BottomTemperature1;
                    this.BottomTemperature2  = BottomTemperature2;
                    this.KontrAfterFailure   = KontrAfterFailure;
                    this.TimeToLive          = TimeToLive;
	        }
        }


        /// <summary>
        /// One IP modem. Addresses and the mask are kept as byte arrays whose length the code does
        /// not check. The constructor stores the caller's arrays themselves, so later changes to
        /// those arrays show up here.
        /// </summary>
        [Serializable]
        public struct sModemIP  // структура - модем IP
        {
            public int typeModem;
            public byte[] IPAddressLAN;
            public byte[] IPDestination;
            public byte[] maskNet;
            public byte[] gateway;
            public int UDPPort;
            public int modePribor;
            public int intervalTestMessage;            // Интервал передачи тестовых сообщений. 
            public int countRepeatMessage;              // Количество повторений при отсутствии подтверждения приема. 
            public byte[] IPAddressWAN;
            public int nummKeyCrypt;                  // Номер ключа шифрования
            public sModemIP(int _typeModem, byte[] IPAddressLAN, byte[] IPDestination, byte[] maskNet, byte[] gateway, int UDPPort, int modePribor,
                            int intervalTestMessage, int countRepeatMessage, byte[] IPAddressWAN, int nummKeyCrypt)
	        {
                // This parameter alone carries an underscore prefix, so the assignment needs no
                // this qualifier; every other field is shadowed by a same-named parameter.
                typeModem               = _typeModem;
                this.IPAddressLAN       = IPAddressLAN;
                this.IPDestination      = IPDestination;
                this.maskNet            = maskNet;
                this.gateway            = gateway;
                this.UDPPort            = UDPPort;
                this.modePribor         = modePribor;
                this.intervalTestMessage= intervalTestMessage;
                this.countRepeatMessage = countRepeatMessage;
                this.IPAddressWAN       = IPAddressWAN;
                this.nummKeyCrypt = nummKeyCrypt;

	        }
        }


        /// <summary>
        /// One key record. Its two int fields tma and tml and the string tmk are kept as declared,
        /// with no range checks.
        /// </summary>
        [Serializable]
        public struct sKey // структура - ключи
        {
            public int nummKey;
            public int tma;
            public int tml;
            public int partition;

            public string typeControl;
            public string tmk;
            public string def;

            /// <summary>
            /// The constructor order (nummKey, typeControl, tmk, tma, tml, partition, def) differs
            /// from the field order, so callers must follow this signature, not the declaration
            /// above.
            /// </summary>
            public sKey(int nummKey, string typeControl, string tmk, int tma, int tml, int partition, string def)
            {
                this.nummKey = nummKey;
                this.typeControl = typeControl;
                this.tmk = tmk;
                this.tma = tma;
                this.tml = tml;
                this.partition = partition;
                this.def = def;
            }
        }

        /// <summary>
        /// One partition: its number plus an int array stored by reference from the caller.
        /// </summary>
        [Serializable]
        public struct sPartition // структура - разделы
        {
            public int index;
            public int[] arrZone;

            public sPartition(int index, int[] arrZone)
            {
                this.index = index;
                this.arrZone = arrZone;
            }
        }

        /// <summary>
        /// One user record with contact number, channel, timing, event and per-line/per-key
        /// settings, plus a password kept as plain text in the struct.
        /// </summary>
        [Serializable]
        public struct sUsers
        {
            public int NumberUser;
            public string NumberPhone;
            public int Canal;
            public int TimeDialing;
            public int Event;
            public int IdLine;
            public int SettingSMS;
            public int IdKey;
            public int NotSendTM;
            public string Password;
            public int FailtGSM;
            /// <summary>
            /// Eleven positional arguments in field order; NumberPhone and Password are the only
            /// strings.
            /// </summary>
            public sUsers(int NumberUser, string NumberPhone, int Canal, int TimeDialing, int Event, int IdLine, int SettingSMS, int IdKey, int NotSendTM, string Password, int FailtGSM)
            {
                this.NumberUser = NumberUser;
                this.NumberPhone = NumberPhone;
                this.Canal = Canal;
                this.TimeDialing = TimeDialing;
                this.Event = Event;
                this.IdLine = IdLine;
                this.SettingSMS = SettingSMS;
                this.IdKey = IdKey;
                this.NotSendTM = NotSendTM;
                this.Password = Password;
                this.FailtGSM = FailtGSM;
            }
        }

        /// <summary>
        /// Name/value pair that also keeps which combobox position was chosen, so the value and the
        /// UI selection are saved together.
        /// </summary>
        [Serializable]
        public struct sNV // структура.
        {
            public int value;       // Значение из Configa
            public int select;      // Позиция выбора из combobox     
            public string name;
            
	        /// <summary>
	        /// The name comes first here, although it is declared last among the fields.
	        /// </summary>
	        public sNV(string name, int value, int select)
	        {
                this.name = name;
		        this.value = value;
		        this.select = select;
	        }
        }

        /// <summary>
        /// One device type entry; the same typeDevice/subType pair appears on each sRR device.
        /// </summary>
        [Serializable]
        public struct sTypeDevice // структура - тип устройства.
        {
            public int typeDevice;      
            public int subType;
            public string nameDevice;

            /// <summary>
            /// nameDevice is the second argument, between the two ints, unlike the field order.
            /// </summary>
            public sTypeDevice(int typeDevice, string nameDevice, int subType)
            {
                this.typeDevice = typeDevice;
                this.nameDevice = nameDevice;
                this.subType = subType;
            }
        }

        /// <summary>
        /// Describes one editable parameter: its type, numeric limits and step, display aliases for
        /// the limits, the control used to show it, a query string and a comment. The current value
        /// is held as a string in Value whatever TypeValue says.
        /// </summary>
        [Serializable]
        public struct sArrFieldObj // структура - параметры.
        {
            public bool isEdit;
            public int idParamm;
            public int TypeValue;
            public int MinValue;
            public int MaxValue;
            public int StepValue;
            public int SizeValuel;
            public int classId;
            public string nameField;
            public string Name;
            public string Value;
            public string TypeControl;
            public string MinValueAlias;
            public string MaxValueAlias;
            public string Query;
            public string Comment;

            /// <summary>
            /// The arguments come grouped as bool, then seven ints, then eight strings, in
            /// declaration order; the body assigns them in a different order but sets all 16
            /// fields.
            /// </summary>
            public sArrFieldObj(bool isEdit, int idParamm, int TypeValue, int MinValue, int MaxValue, int StepValue, int SizeValuel, 
                                int classId, string nameField, string Name, string Value, string TypeControl, string MinValueAlias, 
                                string MaxValueAlias, string Query, string Comment)
            {
                // Nothing here checks that MinValue is not greater than MaxValue, or that
                // StepValue is positive. For example, MinValue 10, MaxValue 0, StepValue 0 is
                // stored as given.
                this.idParamm = idParamm;
                this.isEdit = isEdit;
                this.nameField = nameField;
                this.Name = Name;
                this.Value = Value;
                this.TypeValue = TypeValue;
                this.TypeControl = TypeControl;
                this.MinValue = MinValue;
                this.MinValueAlias = MinValueAlias;
                this.MaxValue = MaxValue;
                this.MaxValueAlias = MaxValueAlias;
                this.StepValue = StepValue;
                this.SizeValuel = SizeValuel;
                this.Query = Query;
                this.Comment = Comment;
                this.classId = classId;
            }
        }
        
    }
    #endregion 
}
