using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Timers;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Ixtario.ANet
{
    /// <summary>
    /// Абстрактный класс с реализацией низкоуровневой части TCP-протокола
    /// </summary>
    /// <remarks>Используется в модуле. 
    /// Является базовым для классов ATCPClient и ATCPServer.</remarks>
    public class ATCPSocket : IDisposable
    {
        /// <summary>
        /// Контелнер для хранения пересылаемых данных
        /// </summary>
        /// <remarks>Используется на низком уровне протокола. 
        /// UI-приложение не должно обращаться к объекту напрямую</remarks>
        protected struct TransData
        {
            //Внутренее поле id. Содержит идентификатор передачи посылки.
            // -- внутренние переменные и их методы доступа
            private Guid id; //для установки уиката пакета - заполняется только для пакетов с командой передачи данных, если пришло, то мы знаем что не надо его повторно посылать            

            /// <summary>
            /// Метод доступа для id. Для чтения/записи
            /// </summary>
            /// <remarks>Используется всеми методами управления протоколом. 
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public Guid ID
            {
                get { return id; }
                set { id = value; }
            }

            //Внутренее поле buf. Содержит передаваемый массив данных.
            // -- внутренние переменные и их методы доступа
            private byte[] buf; //для приема/посылки данных

            /// <summary>
            /// Метод доступа для buf. Для чтения/записи
            /// </summary>
            /// <remarks>Используется всеми методами управления протоколом. 
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public byte[] Buf
            {
                get { return buf; }
                //для заполнения при передаче данных
                set { buf = value; }
            }

            //Внутренее поле command. Содержит константу типа данных посылки.
            // -- внутренние переменные и их методы доступа
            private TypeOfPocket command;   //тип посылки

            /// <summary>
            /// Метод доступа для command. Для чтения/записи
            /// </summary>
            /// <remarks>Используется всеми методами управления протоколом. 
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public TypeOfPocket Command
            {
                set { command = value; }
                get { return command; }
            }        

        }//TransData

        //-- внутренние переменные и их методы доступа
        #region внутренние переменные

        /// <summary>
        /// Внутренее поле remoteSock. Содержит текущее состояние подключения.
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected TcpClient remoteSock = null;

        /// <summary>
        /// Внутренее поле WorkingStream. Содержит объект ссылки на входной/выходной стрим
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected NetworkStream WorkingStream = null;

        /// <summary>
        /// Внутренее поле RSAOwner. Хранит ключ для асимметричного шифрования собственный
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        private RSACryptoServiceProvider RSAOwner = null;

        /// <summary>
        /// Внутренее поле RSARemote. Хранит ключ для асимметричного шифрования удаленный
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        private RSACryptoServiceProvider RSARemote = null;

        /// <summary>
        /// Внутренее поле RMOwner. Хранит ключи для симметричного шифрования собственные
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        private RijndaelManaged RMOwner = null;

        /// <summary>
        /// Внутренее поле RMRemote. Хранит ключи для симметричного шифрования удаленные
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        private RijndaelManaged RMRemote = null;

        /// <summary>
        /// Внутренее поле timeOutTimer. Таймер сброа неподтвержденного запроса
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected System.Timers.Timer timeOutTimer = null;     //таймер сброса неподтвержденного запроса

        /// <summary>
        /// Внутренее поле myType. Тип объекта-владельца протокола (сервер или клиент)
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected string myType;

        /// <summary>
        /// Внутренее поле localIP. Список доступных IP-адресов о интерфейсах с альтернативными подключениями
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected List<IPEndPoint> localIP = new List<IPEndPoint>();    //список доступных IP-адресов о интерфейсах с альтернативными подключениями

        /// <summary>
        /// Внутренее поле remoteIP. Список доступных IP-адресов удаленной точки
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected List<IPAddress> remoteIP = new List<IPAddress>();

        /// <summary>
        /// Внутренее поле isNeedStop. Признак необходимости остановки работы объекта
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected bool isNeedStop = false;

        /// <summary>
        /// Внутренее поле repeatCount. Количество повторных отправок одного пакета
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected byte repeatCount = 3;

        /// <summary>
        /// Внутренее поле repeatTotal. Количество уже выполненных отправок текущего пакета
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        private byte repeatTotal = 0;

        /// <summary>
        /// Внутренее поле isZip. Признак предварительного сжатия данных отправки
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected bool isZip = false;

        /// <summary>
        /// Внутренее поле isCrypto. Признак предварительного шифрования данных отправки
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected bool isCrypto = false;

        /// <summary>
        /// Внутренее поле hash. Устанавливается алгоритм проверки целостности данных
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected AHash.HashAlgoritm hash = AHash.HashAlgoritm.Not;

        /// <summary>
        /// Внутренее поле protoVer. Используемая версия протокола
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected byte protoVer = 7; //используемая версия протокола

        /// <summary>
        /// Внутренее поле localHost. Локальный хоста
        /// </summary>
        protected string localHost;

        /// <summary>
        /// Внутренее поле remoteHost. Удаленный хост
        /// </summary>
        protected string remoteHost;

        /// <summary>
        /// Внутренее поле localPort. Локальный порт
        /// </summary>
        protected int localPort;

        /// <summary>
        /// Внутренее поле remoteport. Удаленный порт
        /// </summary>
        protected int remoteport;

        /// <summary>
        /// Внутренее поле suid. Собственный идентификатор
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected int suid;
        
        /// <summary>
        /// Внутренее поле cuid. Удаленый идентификатор
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected int cuid;

        /// <summary>
        /// Внутренее поле lostTestCount. Число неполученных ответов на тестовый пакет
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected byte lostTestCount = 0; //число неполученных тестовых пакетов (только для клиента)

        /// <summary>
        /// Внутренее поле listOfTransData. Список обработки отправок
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected List<TransData> listOfTransData = null; //список обработки отправок

        /// <summary>
        /// Внутренее поле lastPocketTime. Время приема последнего байта в посылке
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected DateTime lastPocketTime = new DateTime();//время приема последнего байта в посылке

        /// <summary>
        /// Внутренее поле pocketLength. Длина пришедшей посылки
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected int pocketLength = 0;   //длина принимаемой посылки
     
        /// <summary>
        /// Внутренее поле pocketSeek. Текущий номер байта пришедшей посылки
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected int pocketSeek = 0; //Указатель текущего элемента в принимаемой посылке

        /// <summary>
        /// Внутренее поле pockets. Массив пришедших посылок
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected List<byte[]> pockets = new List<byte[]>();    //массив пришедших посылок

        /// <summary>
        /// Внутренее поле pocket. Текущая собираемая посылка из входного потока
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected byte[] pocket = null; //Буфер принимаемой посылки

        /// <summary>
        /// Внутренее поле ReadBuffer. Буфер текущего прочитанного блока данных
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected byte[] ReadBuffer = null;//Буфер блока данных принимаемой последовательности данных

        /// <summary>
        /// Внутренее поле tempState. Состояние асинхронного чтения\записи
        /// </summary>
        /// <remarks>Используется только в модуле. 
        /// UI-приложение не должно обращаться к данному полю напрямую!</remarks>
        protected ReadWriteState tempState; //Состояние чтения данных

        #endregion

        /// <summary>
        /// Конструктор объекта ATCPSocket
        /// </summary>
        public ATCPSocket()
        {//конструктор Сокета
            listOfTransData = new List<TransData>();
            timeOutTimer = new System.Timers.Timer(3000);
            timeOutTimer.AutoReset = false;
            timeOutTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.timeOutTimer_Elapsed);
            myType = this.GetType().Name;
        }//~конструктор ATCPSocket

        /// <summary>
        /// Дезтруктор
        /// </summary>
        ~ATCPSocket()
        {
            Dispose(false);
        }

        /// <summary>
        /// Событие для вызова клиентом на прием данных
        /// </summary>
        /// <remarks>UI-приложение должно подписаться на данное событие перед любой отправкой данных!</remarks>
        public event EventHandler<DataReceivedEventArgs> OnDataReceived;
        /// <summary>
        /// Событие для вызова сервером на отработку запроса на подключение
        /// </summary>
        /// <remarks>UI-приложение должно подписаться на данное событие перед любой отправкой данных!</remarks>
        public event EventHandler<ConnectionRequestEventArgs> OnConnectionRequest;

        /// <summary>
        /// Метод доступа свойства IsConnected. Только для чтения
        /// </summary
        /// <remarks>Используется UI-приложением для проверки состояния подключения
        /// возвращает TRUE - подключение установлено/есть, FALSE иначе</remarks>
        public bool IsConnected
        {
            get 
            {                
                if (remoteSock != null)
                {
                    try
                    {
                        return remoteSock.Connected;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Ошибка в IsConnected:" + ex.Message);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
                
            }
        }

        /// <summary>
        /// Метод доступа свойства IsZip. Возвращает/устанавливает состояние переменной isZip
        /// </summary
        /// <remarks>Используется UI-приложением для проверки состояния и установки состояния 
        /// предварительного сжатия информации в низкоуровневой части протокола - 
        /// возвращает TRUE/устанавливает - сжатие производится, FALSE/устанавливает - сжатие не производится</remarks>
        public bool IsZip
        {
            get { return isZip; }
            set { isZip = value; }
        }

        /// <summary>
        /// Метод доступа свойства IsCrypto. Возвращает/устанавливает состояние переменной isCrypto
        /// </summary
        /// <remarks>Используется UI-приложением для проверки состояния и установки состояния 
        /// предварительного шифрования информации в низкоуровневой части протокола -
        /// возвращает TRUE/устанавливает - шифрование производится, FALSE/устанавливает - шифрование не производится</remarks>
        public bool IsCrypto
        {
            get { return isCrypto; }
            set { isCrypto = value; }
        }

        /// <summary>
        /// Метод доступа свойства Hash. Возвращает/устанавливает хэшфункцию для проверки целостности передаваемой информации
        /// </summary
        /// <remarks>Используется UI-приложением для установки алгоритма тестирования целостности 
        /// передаваемой информации в низкоуровневой части протокола</remarks>
        public AlgoritmHash Hash
        {
            set { hash = (AHash.HashAlgoritm)value; }
            get { return (AlgoritmHash)hash; }
        }

        /// <summary>
        /// Метод доступа свойства LocalHost. Возвращает/устанавливает имя либо IP-адрес локального хоста
        /// </summary
        /// <remarks>Используется UI-приложением для установки значения хоста на локальной машине.
        /// Используется с LocalPort для указания локальной точки подключения.
        /// Параметр обязателен для заполнения для TCPServer'ов. Для TCPClient'ов не обязательно.
        /// При запуске TCPListener'а (для серверов) будет использоваться совместно с портом для указания локальной точки</remarks>
        virtual public string LocalHost
        {
            set {
                List<IPAddress> localAddr = GetIPAddressList(value);
                if (localAddr.Count > 0)
                {
                    foreach (IPAddress currentAddr in localAddr)
                    {
                        localIP.Add(new IPEndPoint(currentAddr, this.localPort));
                    }
                    localHost = value;
                }
            }
            get { return localHost; }
        }

        /// <summary>
        /// Метод доступа свойства RemoteHost. Возвращает/устанавливает имя либо IP-адрес удаленного хоста
        /// </summary
        /// <remarks>Используется UI-приложением для указания удаленной точки подключения. Параметр обязателен для заполнения.</remarks>
        public string RemoteHost
        {
            get { return remoteHost; }
            set
            {
                remoteIP = GetIPAddressList(value);
                if (remoteIP.Count > 0)
                {
                    remoteHost = value;
                }
            }
        }

        /// <summary>
        /// Метод доступа свойства RemotePort. Возвращает/устанавливает значение порта, по которому подключаемся к\подключили клиент
        /// </summary
        /// <remarks>Используется UI-приложением для установки порта для подключения к удаленной точке. Используется с RemoteHost</remarks>
        public int RemotePort
        {
            get { return remoteport; }
            set
            {
                if (remoteport != value && value > 0 && value < 65536)
                    remoteport = value;
            }
        }

        /// <summary>
        /// Метод доступа свойства SUID. Возвращает/устанавливает значение локального идентификатора подключения
        /// </summary
        /// <remarks>Используется при рукопожатии низкоуровневого TCP-протокола между клиентом и сервером - 
        /// у удаленной точки это значение называется CUID</remarks>
        public int SUID
        {
            get { return suid; }
            set { suid = value; }
        }

        /// <summary>
        /// Метод доступа свойства CUID. Возвращает/устанавливает значение удаленного идентификатора подключения
        /// </summary
        /// <remarks>Используется при рукопожатии низкоуровневого TCP-протокола между клиентом и сервером - 
        /// у удаленной точки это значение называется SUID</remarks>
        public int CUID
        {
            get { return cuid; }
            set { cuid = value; }
        }

        /// <summary>
        /// Метод доступа свойства RepeatCount. Возвращает/устанавливает значение кол-ва повторных отправок
        /// </summary
        /// <remarks>Используется если необходимо отправить данные более одного раза, для того чтобы была уверенность, что 
        /// данные доставлены</remarks>
        public byte RepeatCount
        {
            get { return repeatCount; }
            set { repeatCount = value; }
        }


        /// <summary>
        /// Метод доступа свойства LastPocketTime. Возвращает время приема последнего байта данных
        /// </summary
        /// <remarks>Используется для контроля не потерялась ли труба</remarks>
        public DateTime LastPocketTime
        {
            get { return lastPocketTime; }
        }

        #region Методы только для класса ATCPSocket

        /// <summary>
        /// Класс хранения информации при асинхронном вводе-выводе
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно работать с данным объектом!</remarks>
        public class ReadWriteState
        {
            //Внутренее поле workingStream. Содержит объект ссылки на входной/выходной стрим
            // -- внутренние переменные и их методы доступа
            private NetworkStream workingStream;//содержит объект ссылки на входной/выходной стрим

            /// <summary>
            /// Метод доступа для workingStream. Только для чтения
            /// </summary>
            /// <remarks>Используется всеми методами управления протоколом. 
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public NetworkStream WorkingStream
            {
                get { return workingStream; }
            }

            //Внутренее поле readBuffer. Содержит ссылку на передаваемые данные.
            // -- внутренние переменные и их методы доступа
            private byte[] readBuffer; //буфер чтения
            private byte[] writeBuffer = new byte[] { }; //буфер записи

            /// <summary>
            /// Метод доступа для readBuffer. Для чтения/записи.
            /// </summary>
            /// <remarks>Используется для доступа к принятым данным знутри асинхронного метода чтения и 
            /// доступа к пересылаемым данным внутри асинхронного метода записи
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public byte[] ReadBuffer
            {
                get { return readBuffer; }
                set { readBuffer = value; }
            }

            /// <summary>
            /// Метод доступа для countReadBytes. Только для записи.
            /// </summary>
            /// <remarks>Используется только в методе чтения для указания
            /// количества реально принятых байт.
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public int CountReadBytes
            {
                set
                {
                    countReadBytes = value;
                    if (countReadBytes > 0)
                    {
                        Array.Resize(ref this.readBuffer, countReadBytes);
                    }
                    else
                    {
                        readBuffer = new byte[] { };
                    }
                }
            }

            /// <summary>
            /// Метод доступа для WriteBuffer. Только для чтения.
            /// </summary>
            /// <remarks>Используется для доступа к передаваемым данным внутри метода записи.
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public byte[] WriteBuffer
            {
                get { return writeBuffer; }
            }

            /// <summary>
            /// Метод доступа для countWriteBytes. Только для записи.
            /// </summary>
            /// <remarks>Используется только в методе записи для указания 
            /// количества байт отправляемых данных.
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public int CountWriteBytes 
            {
                set
                {
                    countWriteBytes = value;
                    Array.Resize(ref this.writeBuffer, countWriteBytes);
                }
            }

            //Внутренее поле remoteSock. Содержит ссылку на удаленный сокет.
            // -- внутренние переменные и их методы доступа
            private TcpClient remoteSock;

            /// <summary>
            /// Метод доступа для remoteSock. Только для чтения
            /// </summary>
            /// <remarks>Используется для обращения к удаленной точке подключения
            /// UI-приложение не должно обращаться к данному методу!</remarks>
            public TcpClient RemoteSock
            {
                get { return remoteSock; }
            }

            //Внутренее поле countReadBytes. Содержит значение реального количества байт в принятом массиве данных.
            // -- внутренние переменные и их методы доступа
            private Int32 countReadBytes = 0; //кол-во считанных байт

            //Внутренее поле countWriteBytes. Содержит значение реального количества байт в передаваемом массиве данных.
            // -- внутренние переменные и их методы доступа
            private Int32 countWriteBytes = 0; //реальное кол-во байт пересылаемых данных

            /// <summary>
            /// Конструктор класса ReadState
            /// </summary>
            /// <param name="workingStream" type="NetworkStream">Сетевой стрим для чтения\записи</param>
            /// <param name="Buffer" type="Byte[]">Буфер пересылаемых\принимаемых данных</param>
            /// <param name="remoteSock" type="TcpClient">Удаленное подключение</param>
            /// <param name="forRead" type="bool">Для чтения(TRUE), либо для записи(FALSE)</param>
            public ReadWriteState(NetworkStream workingStream, byte[] Buffer, TcpClient remoteSock, bool forRead)
            {
                this.workingStream = workingStream;
                if (forRead)
                {
                    this.readBuffer = Buffer;
                }
                else
                {
                    this.writeBuffer = Buffer;
                }
                this.remoteSock = remoteSock;
            }//~конструктор ReadState
        }//ReadState

        /// <summary>
        /// Метод асинхронного чтения
        /// </summary>
        /// <param name="ar" type="IAsyncResult">Данные о выполнении ReadCallBack</param>
        protected virtual void ReadCallBack(IAsyncResult ar)
        {//Метод ассинхронного чтения
            timeOutTimer.Enabled = false;
            bool isLost = false;
            tempState = (ReadWriteState)ar.AsyncState;
            int bytesRead = 0;
            try
            {
                bytesRead = tempState.WorkingStream.EndRead(ar);//длина входящей посылки
                if (bytesRead == 0)
                {
                    isLost = true;
                }
                //страховка
                if (pockets.Count > 30)
                {
                    this.pocketSeek = 0;
                    this.pocketLength = 0;
                    this.pockets.Clear();
                    this.pockets.TrimExcess();                    
                }
            }
            catch
            {
                isLost = true;
            }
            //Заполнение сформированной посылки
            if (bytesRead != 0 && !isLost)
            {
                lastPocketTime = DateTime.Now;
                tempState.CountReadBytes = bytesRead;
                pockets.Add(tempState.ReadBuffer);
                bytesRead = 0;
                while(true)
                {//пока есть посылки
                    if (pockets.Count == 0)//если посылок не осталось, то выходим
                        break;
                    if (pocketLength == 0) //для новой посылки (длина определяется в GetPocket при заполнении первыми 4-я байтами)                
                        pocket = GetPocket();//Получение посылки
                    if (pocket.Length > 0)
                    {//заполняем посылки - пока не закончatся данные в последовательности
                        FillPocket(pocket);//заполнение посылки
                        if (pocketLength == pocketSeek && pocketLength != 0 && pocketSeek != 0)//если посылка заполнена
                        {//отработка посылки
                            DataProcessing(pocket);//обработка посылки
                            this.pocketSeek = 0;
                            this.pocketLength = 0;
                            this.pocket = null;
                        }//~отработка посылки
                        else
                        {//если посылка не заполнена (пришла только часть посылки) - ждем продолжения
                            break;
                        }
                    }
                    else
                    {//пакетов не осталось..
                        break;
                    }
                }//пока есть посылки 
                this.pockets.TrimExcess();
            }
            
            if (!isLost)
            {
                //Если посылка не закончилась, продолжить читать
                try
                {
                    if (pocketLength - pocketSeek <= 65535 && pocketLength - pocketSeek > 0)
                    {
                        tempState.RemoteSock.ReceiveBufferSize = pocketLength - pocketSeek;
                    }
                    else
                    {
                        tempState.RemoteSock.ReceiveBufferSize = 65535;
                    }

                    tempState.ReadBuffer = new byte[tempState.RemoteSock.ReceiveBufferSize];//Буфер блока данных принимаемой последовательности данных
                    tempState.WorkingStream.BeginRead(tempState.ReadBuffer, 0, tempState.ReadBuffer.Length, new AsyncCallback(ReadCallBack), tempState);
                }
                catch
                {
                    isLost = true;
                }
            }
            
            if (isLost)
            {
                Restart();
            }
        }//~Метод ассинхронного чтения

        /// <summary>
        /// Метод переинициализации слушателя входного канала коммуникации
        /// </summary>
        protected void Restart()
        {
            if (myType == "ATCPClient")
            {
                if (!isNeedStop)
                {
                    Thread.Sleep(5000);
                    Start();
                }
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Метод заполнения массива пересылаемой посылки
        /// </summary>
        /// <param name="pocket" type="byte[]">Ссылка на массив посылки</param>
        protected void FillPocket(byte[] pocket)
        {
            lock (pockets)//защита от бедствия!
            {
                while (pocketSeek < pocketLength)
                {//пока номер текущей считываемой позиции д.п.мен. длины

                    //страховка
                    if (pockets.Count == 0)
                    {//если не осталось принятых данных, то выйти
                        break;
                    }
                    //~страховка

                    int rest = pocketLength - pocketSeek;//остаток посылки
                    if (rest < pockets[0].Length)
                    {//если длина массива больше длины данных в принятой посылки,
                        //то взять из базы только ту часть данных, которая нужна
                        System.Array.Copy(pockets[0], 0, pocket, pocketSeek, rest);//копируем часть послыки в очередь передачи
                        pocketSeek = pocketSeek + rest;//сдвигаем указатель

                        #region изменение посылки в очереди
                        //далее подрезаем очередь на взятое
                        byte[] temp = new byte[pockets[0].Length - rest];//массив для сохранения остатка в очереди
                        System.Array.Copy(pockets[0], rest, temp, 0, temp.Length);//копируем часть очереди не вошедшую в посылку в отдельный массив temp
                        pockets.RemoveAt(0);//удаляем этот кусок посылки из списка
                        pockets.Insert(0, temp);//Добавляем в начало списка заполненный только что кусок
                        #endregion
                    }
                    else if (rest >= pockets[0].Length)
                    {//если длина массива меньше или равна длине данных в посылке, 
                        //то беру все данные из очереди
                        System.Array.Copy(pockets[0], 0, pocket, pocketSeek, pockets[0].Length);//копируем пришедшую в пакет
                        pocketSeek += pockets[0].Length;//сдвиг считаного

                        //заполняем список принятых пакетов
                        pockets.RemoveAt(0);//удаляем из списка
                    }
                }//пока не заполним длину посылки
            }//~защита от бедствия
        }

        /// <summary>
        /// Метод получения посылки
        /// </summary>
        /// <remarks>Предназначен для возврата массива следующей принятой посылки
        /// если? номера последовательностей совпадают, то все хорошо..
        /// если? они не совпадают, то возможно потеря/порча данных в пути</remarks>
        /// <returns type="byte[]">Массив(посылка) полностью, если не хватает элементов, 
        /// то просто все что есть приписывает в конец</returns>
        protected byte[] GetPocket()
        {

            byte[] pocket = new byte[] { };
            if (pocketLength == 0 && pockets.Count != 0)
            {
                //Определение длины посылки
                if (pockets[0].Length > 3)
                {//1. нормальная ситуация - заголовок весь в первом пакете
                    pocketLength = BitConverter.ToInt32(pockets[0], 0); //длина посылки					
                }
                else
                {
                    if (pockets.Count > 1)
                    {//2. слипшиеся пакеты..
                        int bytesInList = 0;
                        for (int i = 0; i < pockets.Count; i++)
                        {//цикл пока не наберем 4 байта длины
                            bytesInList += pockets[i].Length;
                            if (bytesInList > 3)
                            {//собираем первые 4 байта
                                byte[] x = new byte[4];
                                int count = 0;
                                for (int j = 0; j <= i; j++)
                                {
                                    if (j != i)
                                    {
                                        pockets[j].CopyTo(x, count);
                                    }
                                    else
                                    {
                                        System.Array.Copy(pockets[j], 0, x, count, 4 - count);
                                    }
                                    count += pockets[j].Length;
                                }
                                pocketLength = BitConverter.ToInt32(x, 0); //длина посылки	
                                break;
                            }
                        }
                    }
                }
                //выделяем память под посылку
                if (pocketLength > 0)
                {
                    try
                    {
                        pocket = new byte[pocketLength];
                    }
                    catch (OutOfMemoryException)
                    {//длина больше, чем может быть у посылки
                        pocketLength = -1;
                    }
                    pocketSeek = 0;
                }
                if (pocketLength < 0)
                {//не длина посылки - принятое сбрасывается, как в страховке
                    pocketLength = 0;
                    pockets.Clear();
                }
            }
            return pocket;
        }//~Метод получения посылки

        /// <summary>
        /// Метод обработки посылки
        /// </summary>
        /// <remarks>Адаптирован версия идет через глобальные переменные
        /// В проверке регистра символы последовательности первых 16-ти байтов могут заменятся.</remarks>
        /// <param name="pocket">Массив принятой посылки</param>
        protected void DataProcessing(byte[] pocket)
        {           
            DataProcessing(pocket, remoteSock, WorkingStream);
        }
        /// <summary>
        /// Метод обработки посылки
        /// </summary>
        /// <remarks>Адаптирован версия идет через аргументы. Что было сделано для асинхронных скриптов</remarks>
        /// <param name="pocket">Массив принятой посылки</param>
        /// <param name="remoteSock">Сокет удаленного клиента</param>
        /// <param name="workingStream">Поток чтения/записи для данного клиента</param>
        protected void DataProcessing(byte[] pocket, TcpClient remoteSock, NetworkStream workingStream)
        {
            timeOutTimer.Enabled = false;//выключаем таймер сброса                                            

            #region разбор пакета
            //1) версия протокола потом проверка целостности принятой информации ---все в самом вверху
            short lHash;
            Guid g = Guid.Empty;
            byte[] GuidBytes = new byte[16];
            Array.Copy(pocket, 9, GuidBytes, 0, GuidBytes.Length);
            g = new Guid(GuidBytes);
            byte ProtoVer = pocket[4];
            switch (ProtoVer)
            {
                case 7:
                    hash = (AHash.HashAlgoritm)pocket[5];
                    if (CheckHashSumm(pocket, out lHash))
                    {//если все хорошо
                        byte[] unEncryptedBuf = UnZipIfNeed(DecryptIfNeed(pocket, lHash), BitConverter.ToBoolean(pocket, 7));
                        int Cuid = BitConverter.ToInt32(unEncryptedBuf, 4);
                        int Suid = BitConverter.ToInt32(unEncryptedBuf, 0);
                        //страховочка - проверяем, пришел ли Хеллоу только что и надо бы записать себе - мы не знаем чей мы клиент
                        if (myType == "ATCPServer" && cuid == 0)
                        {
                            cuid = Cuid;
                        }

                        #region Проверку идентификаторов сессии - внутрь кода конкретного типа события
                        if (((suid == Suid) && (cuid == Cuid) && (Suid != 0) && (Cuid != 0)) || (pocket[8] == (int)TypeOfPocket.Greeting) || (unEncryptedBuf[8] == (int)TypeOfPocket.RijndaelKey) || (unEncryptedBuf[8] == (int)TypeOfPocket.RSAKey))
                        {//не надо ли отвечать?
                            if (myType == "ATCPClient")
                            {
                                this.lostTestCount = 0;
                            }
                            TransData temp = new TransData();
                            #region удаление пакета из очереди отправки - подтвержден
                            if (g != Guid.Empty)
                            {
                                Monitor.Enter(this.listOfTransData);
                                try
                                {
                                    temp = this.listOfTransData.Find(bk => bk.ID == g);
                                }
                                finally
                                {
                                    Monitor.Exit(this.listOfTransData);
                                }
                            }
                            if (temp.Buf != null)
                            {
                                Monitor.Enter(this.listOfTransData);
                                try
                                {
                                    listOfTransData.Remove(temp);
                                    if (listOfTransData.Count != 0)
                                    {
                                        this.listOfTransData.TrimExcess();
                                    }
                                }
                                finally
                                {
                                    Monitor.Exit(this.listOfTransData);
                                }
                                repeatTotal = 0;
                            }
                            #endregion
                            //2) тип посылки
                            switch ((TypeOfPocket)pocket[8])
                            {
                                case TypeOfPocket.Greeting://пакет-рукопожатие                                    
                                    #region Создание сессии - вызов события - Подключение запрошено
                                    if (OnConnectionRequest != null)
                                    {
                                        OnConnectionRequest(this, new ConnectionRequestEventArgs(Suid, Cuid, remoteSock, workingStream));
                                    }
                                    #endregion
                                    
                                    break;
                                case TypeOfPocket.Acknowledge://пакет-подтверждение
                                    #region Подтверждение
                                    switch ((TypeOfAcknowledge)unEncryptedBuf[8])
                                    {
                                        case TypeOfAcknowledge.GreetingYes://рукопожатие подтверждено
                                            //нам пора присылать информацию...
                                            #region Посылка информации - присылаем ести что
                                            //удаляем данные подключения..
                                            Monitor.Enter(this.listOfTransData);
                                            try
                                            {
                                                listOfTransData.Clear();
                                                listOfTransData.TrimExcess();
                                            }
                                            finally
                                            {
                                                Monitor.Exit(this.listOfTransData);
                                            }

                                            //посылаем запрос на обмен асимметричными ключами
                                            SendData(CreatePocket(TypeOfPocket.RSAKey, ExportRSAKey()));
                                            #endregion
                                            break;
                                        case TypeOfAcknowledge.NotValidID://сервер нас не признал - фатально
                                            Finish();
                                            MessageBox.Show("Неверный идентификатор подключения! Подключение будет разорвано!");
                                            break;
                                        case TypeOfAcknowledge.NotValidProto://отличается версия
                                            Finish();
                                            MessageBox.Show("Неподдерживаемая версия протокола! Подключение будет разорвано!");
                                            break;
                                        case TypeOfAcknowledge.NotValidHash://нарушена целостность передачи данных
                                            if (temp.Buf != null)
                                            {
                                                SendData(temp);
                                            }
                                            break;
                                        case TypeOfAcknowledge.TransportYes://транспортный запрос
                                            #region Продолжение работы - присылаем если что
                                            if (listOfTransData.Count > 0)
                                            {
                                                SendData(listOfTransData[0]);
                                            }
                                            #endregion
                                            break;
                                        case TypeOfAcknowledge.NotValidIP://подключения с нашего IP-адреса запрещены
                                            Finish();
                                            MessageBox.Show("Подключения с Вашего IP-адреса запрещены! Подключение будет разорвано!");                                            
                                            break;
                                        default: break;
                                    }
                                    #endregion
                                    break;
                                case TypeOfPocket.Applied://пакет транспортировки данных
                                    #region Все что передается - передается через эту послыку данных
                                    byte[] applyBuf = new byte[unEncryptedBuf.Length - 8];
                                    Array.Copy(unEncryptedBuf, 8, applyBuf, 0, applyBuf.Length);
                                    //макем посылку-подтверждения об успешной транспортировке
                                    SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.TransportYes, g));
                                    //вызываем событие отдачи обработчику
                                    if (OnDataReceived != null)
                                    {
                                        OnDataReceived(this, new DataReceivedEventArgs(g, applyBuf));
                                    }
                                    #endregion
                                    break;
                                case TypeOfPocket.Test://тестовый пакет - не подтвержден
                                    #region Тестовый - проверяет что физически связь присутствует
                                    if (myType == "ATCPClient")
                                    {//транспортный запрос (нам могли прислать комманду на Повтор или номер сеанса, поэтому передаем новую, проверенную копию
                                        if (listOfTransData.Count > 0)
                                        {//если есть что передавать
                                            SendData(listOfTransData[0]);
                                        }
                                    }
                                    else
                                    {//в этом случае мы не можем использовать промежуточный случай - таможню - поэтому кидаем напрямую отправку
                                        int x = new Random().Next(0, 255);
                                        SendData(CreatePocket(TypeOfPocket.Test, new byte[] { Convert.ToByte(x) }, g));
                                    }
                                    repeatTotal = 0;//чтобы получить повтор отправки как-будто только что начали отправлять тестовый пакет
                                    #endregion
                                    break;
                                case TypeOfPocket.RSAKey:
                                    #region Обмен симметричными\ассиметричными ключами (через таможню - для шифрования транспортируются через асимметричный ключ)
                                    ImportRSAKey(unEncryptedBuf, 8, unEncryptedBuf.Length - 8);
                                    if (myType == "ATCPClient")
                                    {
                                        //отдаем запрос симметричными ключами
                                        SendData(CreatePocket(TypeOfPocket.RijndaelKey, ExportRijndaelKeys(), g));
                                    }
                                    else
                                    {
                                        //отдаем свой открытый асимметричный ключ
                                        SendData(CreatePocket(TypeOfPocket.RSAKey, ExportRSAKey(), g));
                                    }
                                    #endregion
                                    break;
                                case TypeOfPocket.RijndaelKey:
                                    #region Обмен симметричными\ассиметричными ключами (их шифруем асимметричным)
                                    ImportRijndaelKeys(unEncryptedBuf, 8);
                                    if (myType == "ATCPClient")
                                    {
                                        //открываем шлюзы                                        
                                        SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.TransportYes, g));
                                    }
                                    else
                                    {
                                        //отдаем запрос симметричными ключами
                                        SendData(CreatePocket(TypeOfPocket.RijndaelKey, ExportRijndaelKeys(), g));
                                    }
                                    #endregion
                                    break;
                            }//switch Тип пакета
                        }
                        else
                        {//у нас неправильные ID, шлем отрицательную квитанцию
                            SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidID, g));
                        }
                        #endregion
                    }
                    else
                    {//если не хорошо - шлем квитанцию неверного хэшсуммирования                        
                        SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidHash, g));
                    }
                    break;
                default:
                    SendData(CreatePocket(TypeOfPocket.Acknowledge, TypeOfAcknowledge.NotValidProto, g));
                    break;
            }//версия протокола
            #endregion            
        }

        /// <summary>
        /// Метод формирования транспортного пакета
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="command" type="TypeOfPocket">Константа типа посылаемого транспортного пакета</param>
        /// <param name="buf" type="byte[]">Массив блока данных транспортного пакета</param>
        /// <param name="id" type="Guid">Уникальный идентификатор транспортного пакета</param>
        /// <returns type="TransData">Посылка, составленная из элементов</returns>
        protected static TransData CreatePocket(TypeOfPocket command, byte[] buf, Guid id)
        {
            TransData data = new TransData();
            data.Buf = buf;
            data.Command = command;
            data.ID = id;
            return data;
        }

        /// <summary>
        /// Метод формирования пакета подтверждения транспортного пакета
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="command" type="TypeOfPocket">Константа типа посылаемого транспортного пакета</param>
        /// <param name="ack" type="TypeOfAcknowledge">Константа для типа подтверждения или отрицания</param>
        /// <param name="id" type="Guid">Уникальный идентификатор транспортного пакета</param>
        /// <returns type="TransData">Посылка, составленная из элементов</returns>
        protected static TransData CreatePocket(TypeOfPocket command, TypeOfAcknowledge ack, Guid id)
        {
            return CreatePocket(command, new byte[] { (byte)ack }, id);
        }

        /// <summary>
        /// Метод формирования транспортного подтверждения
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="command" type="TypeOfPocket">Константа типа посылаемого транспортного пакета</param>
        /// <param name="ack" type="TypeOfAcknowledge">Константа для типа подтверждения или отрицания</param>
        /// <returns type="TransData">Посылка, составленная из элементов</returns>
        protected static TransData CreatePocket(TypeOfPocket command, TypeOfAcknowledge ack)
        {
            return CreatePocket(command, new byte[] { (byte)ack });
        }

        /// <summary>
        /// Метод формирования транспортного пакета
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="command" type="TypeOfPocket">Константа типа посылаемого транспортного пакета</param>        
        /// <param name="buf" type="byte[]">Массив блока данных транспортного пакета</param>        
        /// <returns type="TransData">Посылка, составленная из элементов</returns>
        protected static TransData CreatePocket(TypeOfPocket command, byte[] buf)
        {
            return CreatePocket(command, buf, Guid.Empty);//Если гуид нулевой, то метод, в котором предназначен параметр ID транспортного пакета, сам сгенерирует гуид
        }

        /// <summary>
        /// Метод приема решения на отправку если не получен положительный ответ на транспортный пакет
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>        
        /// <param name="buf" type="byte[]">Массив посылки принятой транспортным пакетом</param>
        protected void SendPocket(byte[] buf)
        {//отправка транспортного пакета
            if (buf.Length > 0)
            {
                timeOutTimer.Enabled = false;
                if ((repeatTotal++) < repeatCount)
                {
                    try
                    {//пробуем писать данные в выходной поток                    
                        if (remoteSock.SendBufferSize < buf.Length)
                        {
                            remoteSock.SendBufferSize = buf.Length;
                        }
                        if (remoteSock.Client.Blocking)
                        {
                            remoteSock.Client.Blocking = false;
                        }
                        //размер буфера всегда правильный, так как задается в SendData
                        WorkingStream.Write(buf, 0, buf.Length);
                    }
                    catch
                    {
                        Restart();//Третий метод отработки критической ситуации:
                        //связь с удаленным сервером\клиентом порвалась - закрываем соединение
                        //и перезапускаем сервер
                    }
                    if (buf[4] != 7)
                    {
                        return;
                    }
                    //проверка на то что не запускается таймер от ослабления неуверенности об о доставке                
                    if (buf[8] != (byte)TypeOfPocket.Acknowledge && buf[8] != (byte)TypeOfPocket.Applied)
                    {
                        timeOutTimer.Enabled = true;//После каждой отправки, которая требует ответа - создаем таймер       
                    }
                }
                else
                {//вышли за время попыток транспортировки                    
                    repeatTotal = 0;
                    //удаляем неисполненную посылку из списка и берем другую-след жиды
                    if (listOfTransData.Count > 0)
                    {
                        Monitor.Enter(this.listOfTransData);
                        try
                        {
                            listOfTransData.RemoveAt(0);//убираем текущую выдачу                            
                        }
                        finally
                        {
                            Monitor.Exit(this.listOfTransData);
                        }
                        if (listOfTransData.Count > 0)
                        {
                            SendData(listOfTransData[0]);
                        }
                        else
                        {
                            this.listOfTransData.TrimExcess();
                        }
                    }
                }//вышли за число попыток - сбросили пакет
            }//длина больше 0
        }//~отправка транспортного пакета

        /// <summary>
        /// Метод транспортировки данных UI-пприложение -> низкоуровневая часть протокола
        /// </summary>
        /// <remarks>Используется для посылки данных от приложения к низкоуровневой части протокола</remarks>
        /// <param name="buf">Блок данных для транспортировки</param>
        /// <param name="id">Краткий идентификатор транспортировки, по которому отработается события на оповещение
        /// об успешной\неуспешной транспортировке</param>
        public void TransferData(byte[] buf, Guid id)
        {
            SendData(CreatePocket(TypeOfPocket.Applied, buf, id));
        }
        /// <summary>
        /// Метод транспортировки данных UI-пприложение -> низкоуровневая часть протокола
        /// </summary>
        /// <remarks>Используется для посылки данных от приложения к низкоуровневой части протокола</remarks>
        /// <param name="buf">Блок данных для транспортировки</param>
        public void TransferData(byte[] buf)
        {
            SendData(CreatePocket(TypeOfPocket.Applied, buf, Guid.Empty));
        }

        /// <summary>
        /// Метод формирования транспортного подтверждения
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="data">Структура, содержащая значения полей: command(тип посылки), id(Идентификатор посылки), Buf(массив данных для транспортировки)</param>
        protected void SendData(TransData data)
        {
            //проверка версио протокола
            if (protoVer != 7)
            {//error протокола
                return;
            }

            if (!listOfTransData.Contains(data))
            {
                Monitor.Enter(this.listOfTransData);
                try
                {
                    listOfTransData.Add(data);
                }
                finally
                {
                    Monitor.Exit(this.listOfTransData);
                }
            }
            if (listOfTransData.Count > 0)
            {
                data.Buf = new byte[listOfTransData[0].Buf.Length];
                data = listOfTransData[0]; //если ничего по фиг
                byte lengthOfHeader = 8; //длина заголовка (двух int по сорок и сорок первому байту)
                byte[] pocket = new byte[data.Buf.Length + lengthOfHeader]; //выделили память под заголовок и под само передоваемый блок данных

                #region формирование заголовка
                if (data.ID == Guid.Empty) //если идентификатор нулевой, то задаем его здесь (для пакетов, которые ответ не требуют
                {
                    data.ID = Guid.NewGuid();
                    Monitor.Enter(this.listOfTransData);
                    try
                    {
                        listOfTransData[0] = data;
                    }
                    finally
                    {
                        Monitor.Exit(this.listOfTransData);
                    }
                }
                var bytes = BitConverter.GetBytes(suid);
                bytes.CopyTo(pocket, lengthOfHeader - 8);//опрация постановки идентификатора подключения сервера в заголовок - для иенговой проверки
                bytes = BitConverter.GetBytes(cuid);
                bytes.CopyTo(pocket, lengthOfHeader - 4);//опрация постановки идентификатора подключения клиента в заголовок - для иенговой проверки
                #endregion

                //заполнение самого заголовка
                if (data.Buf.Length > 0)
                    System.Array.Copy(data.Buf, 0, pocket, lengthOfHeader, data.Buf.Length);

                #region Дозакачка - предварительная упаковка и шифрование
                byte[] buf = new byte[] { };
                bool isZiped = false;
                if (isZip && data.Command != TypeOfPocket.RijndaelKey) //если нужно сжимать - сжимаем - ключи должны быть переданы обязательно без сжатия (так как упаковщик еще не проинициализирован)
                {
                    buf = AZip.Ziper.Zip(pocket);
                    isZiped = true;
                }
                else
                {
                    buf = new byte[pocket.Length];
                    Array.Copy(pocket, buf, pocket.Length);
                }


                byte[] cryptedBuf = new byte[] { };
                bool isCrypted = false;
                //необходимо шифрование
                if (data.Command == TypeOfPocket.RijndaelKey && RSARemote != null)
                {//необходимо шифрование асимметричным ключом для обьміна ключами Rijndael
                    cryptedBuf = ACrypto.Crypter.RSAEncrypt(buf, RSARemote, false);//шифруем                            
                    isCrypted = true;
                }
                else
                {
                    if (isCrypto && data.Command != TypeOfPocket.RSAKey && data.Command != TypeOfPocket.Greeting && data.Buf[0] != 6 && RMRemote != null) //если шифруем, кроме обмена открытыми ключами и приветствия
                    {//остальные послыки шифруем симметричным шифрованием -- кроме команд обмена ключами - они и так достаточно надежны
                        cryptedBuf = ACrypto.Crypter.RijndaelEncrypt(buf, RMRemote);//шифруем                        
                        isCrypted = true;
                    }
                    else
                    {
                        cryptedBuf = new byte[buf.Length];
                        Array.Copy(buf, cryptedBuf, buf.Length);
                    }
                }
                #endregion
                #region Добавление данных в шапку - контрольная сумма если хэширование\длина заголовка\причадлежность к зашифрованности
                //растим посылку - на размер шапки
                byte[] lastBuf = new byte[cryptedBuf.Length + 25 + AHash.AHasher.HashLength(hash)];
                //вставляем зашифрованное тело
                Array.Copy(cryptedBuf, 0, lastBuf, 25, cryptedBuf.Length);//копируем подготовленные данные с полным заголовком
                lastBuf[4] = protoVer;//версия протокола
                lastBuf[5] = (byte)hash;//хэшфункция
                lastBuf[6] = Convert.ToByte(isCrypted);//признак шифрования
                lastBuf[7] = Convert.ToByte(isZiped);//признак сжатия
                lastBuf[8] = (byte)data.Command;//тип пакета
                byte[] guidBuf = data.ID.ToByteArray();
                Array.Copy(guidBuf, 0, lastBuf, 9, guidBuf.Length);//идентификатор запроса
                BitConverter.GetBytes(lastBuf.Length).CopyTo(lastBuf, 0);//длина до хеширования: получатель считает хэш по посылке с длиной
                //делаем хеширование
                byte[] hashBytes = AHash.AHasher.GetHash(lastBuf, 0, lastBuf.Length - AHash.AHasher.HashLength(hash), hash);
                if (hashBytes.Length == 0)
                {//надо сбросить бит использования хэширования                        
                    lastBuf[5] = 0;
                    Array.Resize(ref lastBuf, lastBuf.Length - AHash.AHasher.HashLength(hash));
                }
                else
                {
                    Array.Copy(hashBytes, 0, lastBuf, lastBuf.Length - hashBytes.Length, hashBytes.Length);
                }

                //ставим длину в начало                        
                bytes = BitConverter.GetBytes(lastBuf.Length);
                bytes.CopyTo(lastBuf, 0);
                #endregion
                #region формирование массива из Телоса и заголовка и отправка на клиент
                SendPocket(lastBuf);//заполняем массив c_header    
                #endregion
                #region Удаление базовой посылки, только что отправленной
                if (listOfTransData.Count > 0)//на случай клиентской посылки Close - там очередь сразу перезаписывается
                {
                    if (data.Command == TypeOfPocket.Acknowledge ||
                        (data.Command == TypeOfPocket.Test && myType == "ATCPServer"))
                    {//единоразовые посылки - удаляем и не ожидаем ответа - тестовые посылки сервера также - они для гоняния туда-сюда мячика проверяя не потеряно ли соединение   
                        Monitor.Enter(this.listOfTransData);
                        try
                        {
                            listOfTransData.Remove(data);
                            listOfTransData.TrimExcess();
                        }
                        finally
                        {
                            Monitor.Exit(this.listOfTransData);
                        }
                    }
                }
                #endregion
            }
        }//~формирование транспортного подтверждения        

        /// <summary>
        /// Обработчик срабатывания таймера отработки ожидания подтверждения
        /// </summary>
        /// <remarks>Используется в модуле. 
        /// UI-приложение не должно обращаться к данному методу!</remarks>
        /// <param name="sender">Ссылка на объект, отославший событие. Для XP должен быть NULL</param>
        /// <param name="e">Ссылка на объект, содежращий данные о аргументах события. Для данного типа события - NULL</param>
        private void timeOutTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timeOutTimer.Enabled = false;
            if (listOfTransData.Count > 0)
            {
                SendData(listOfTransData[0]);
            }
        }

        #endregion

        #region Методы для переопределения

        /// <summary>
        /// Метод инициализации объекта для работы с TCP-сервисами
        /// </summary>
        /// <remarks>Используется только в данном модуле.
        /// UI-приложение этот метод НЕ ВЫЗЫВАЕТ!
        /// В этом методе должна проходить инициализация ссылок на 
        /// используемые сокеты и адреса удаленных точек для постоянного доступа
        /// в низкоуровневую часть протокола.
        /// UI-приложение для начала работы должно вызывать метод Start и проверить значение возвращаемого результата
        /// Для закрытия объекта - Finish + проверить результат
        /// Ни при каких подозрениях не запускать бедственные методы типа Restart</remarks>
        protected virtual bool InitSocket()
        {
            //сообщили что все нормально
            return true;
        }

        /// <summary>
        /// Метод деинициализации объекта для работы с TCP-сервисами
        /// </summary>
        /// <remarks>Используется только в данном модуле.
        /// UI-приложение этот метод НЕ ВЫЗЫВАЕТ!
        /// UI-приложение для начала работы должно вызывать метод Start и проверить значение возвращаемого результата
        /// Для закрытия объекта - Finish + проверить результат
        /// Ни при каких подозрениях не запускать бедственные методы типа Restart</remarks>
        protected virtual bool DeInitSocket()
        {
            //сообщили что все нормально
            return true;
        }

        /// <summary>
        /// Метод запуска объекта в работу
        /// </summary>
        /// <returns>
        /// TRUE - объект запущен и готов к работе
        /// FALSE - при запуске объекта произошла серьезная ошибка. Объект не готов к работе
        /// </returns>
        /// <remarks>Используется всеми конкретными модулями для инициализации и запуска объекта
        /// UI-приложение должно вызывать метод Start и проверить значение возвращаемого результата
        /// Для закрытия объекта - Finish + проверить результат
        /// Ни при каких подозрениях не запускать бедственные методы типа Restart</remarks>
        public virtual bool Start()
        {
            return true;
        }

        /// <summary>
        /// Метод останова объекта
        /// </summary>
        /// <returns>
        /// TRUE - объект остановлен и освободил все ресурсы
        /// FALSE - при остановке объекта произошла серьезная ошибка. Объект не готов к новой работе
        /// </returns>
        /// <remarks>Используется всеми конкретными модулями для останова и освобождения ресурсов объекта
        /// UI-приложение должно вызывать метод Finish и проверить значение возвращаемого результата
        /// Для включения - Start + проверить результат
        /// Ни при каких подозрениях не запускать бедственные методы типа Restart</remarks>
        public virtual bool Finish()
        {
            return true;
        }

        #endregion

        #region Методы отработки соединения - Хоста и адресов

        /// <summary>
        /// Метод проверки CRC
        /// </summary>
        /// <remarks>Используется только в данном модуле.
        /// UI-приложение этот метод НЕ ВЫЗЫВАЕТ!
        /// UI-приложение для проверки хэша у отсылаемого пакета вызовет метод SendData
        /// перехватит событие о несовпадении хассуммы и процедура с отсылкой с паузой выполнится, ни чего усложнять не нужно</remarks>
        /// <param name="pocket">Массив посылки для анализа</param>
        /// <param name="lHash">Длина хэш-суммы</param>
        protected bool CheckHashSumm(byte[] pocket, out short lHash) //проверка CRC
        {
            if (hash != AHash.HashAlgoritm.Not)
            {
                //1. определяем длину CRC в зависимоти от вида алгоритма
                lHash = AHash.AHasher.HashLength(hash);

                //2. вычисляем CRC
                byte[] CRCTestCalculated = AHash.AHasher.GetHash(pocket, 0, pocket.Length - lHash, hash);//вычисленная хэссумма (вычисление всегда по старому алгоритму)

                //3. проверяем CRC
                if (CRCTestCalculated.Length == lHash)
                {//если длина вычисленой crc == длине crc в используемом алгоритме
                 //получаем рассчетную хэш-сумму
                    byte[] CRCTest = new byte[lHash];
                    System.Array.Copy(pocket, pocket.Length - lHash, CRCTest, 0, lHash); //полученная хэссумма, все что было до неё - было посланно..    
                    for (int i = 0; i < lHash; i++)
                    {//идем по массиву сверяем заранее, пока не нашли последний байт - мы опасны - нужно забыть этот пакет                    
                        if (CRCTestCalculated[i] != CRCTest[i])
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return true; //чтобы из-за дыр в правилах хэшфункции мы не обрывали соединение
                }
            }
            else
            {
                lHash = 0;
            }

            return true;
        }


        /// <summary>
        /// Метод получения списка IP-адресов от имени хоста для RemoteHost и LocalHost
        /// </summary>
        /// <remarks>Используется для установки значения свойств 
        /// TCPSocket.LocalHost (для клиはンтов), TCPServer.LocalHost(для сервера), TCPClient.RemoteHost(для клиента, сервера)</remarks>
        /// <param name="host">Строка, содержащая хост для установки табличного значения списка IP-адресов</param>
        /// <returns type="List<IPAddress>">Список IP-адресов от имени хоста для RemoteHost или LocalHost, возвращает либо заполненный, либо пустой</returns>
        protected static List<IPAddress> GetIPAddressList(string host)
        {
            string sMessage = "";
            IPAddress[] ipAddress = { };
            List<IPAddress> ipAdressTable = new List<IPAddress>();
            if (NetworkInterface.GetIsNetworkAvailable())
            {//если есть сеть (?)

                try
                { //пробуем получить IP-адрес                            

                    ipAddress = Dns.GetHostAddresses(host);//массив IP-адресов                    
                    
                }
                catch (System.Exception ex)
                {//если не получается - выдаем ошибку                                                
                    switch (Marshal.GetHRForException(ex).ToString("X"))
                    {
                        case "80004005": //неверный IP
                            sMessage = "Имя или IP-адрес компьютера неизвестны или имеют недопустимый формат!";
                            break;
                        case "80131502": //неверная длина хоста
                            sMessage = "Имя или IP-адрес компьютера имеет недопустимую длину!";
                            break;
                    }
                }
            }
            else
            {
                sMessage = "Сетевое подключение недоступно!";
            }

            if (sMessage.Length != 0)
            {
                MessageBox.Show(sMessage);
            }

            if (ipAddress.Length != 0)
            {
                ipAdressTable = new List<IPAddress>(ipAddress.Length);
                for (int i = 0; i < ipAddress.Length; i++)
                {
                    ipAdressTable.Add(ipAddress[i]);
                }
                
            }
            
            return ipAdressTable;
        }

        /// <summary>
        /// Метод распаковки если это необходимо
        /// </summary>
        /// <remarks>Используется для возвращения распакованных данных если они были пакованными</remarks>
        /// <param name="uncryptedbuf">Массив раcшифрованных данных</param>
        /// <param name="isZiped">Признак запакованности исходного пакета, если FALSE то TCP-протокол посчитает что послылка не пакованна</param>
        protected static byte[] UnZipIfNeed(byte[] uncryptedbuf, bool isZiped)
        {
            byte[] bufZiped;
            if (isZiped)
            {//если упаковка есть - распаковываем
                bufZiped = AZip.Ziper.UnZip(uncryptedbuf, 0, uncryptedbuf.Length);
            }
            else
            {//если нет, то обьявляем массив, равный нашему массиву
                bufZiped = new byte[uncryptedbuf.Length];
                Array.Copy(uncryptedbuf, 0, bufZiped, 0, uncryptedbuf.Length);
            }
            return bufZiped;
        }

        /// <summary>
        /// Метод расшифровки если это необходимо
        /// </summary>
        /// <remarks>Используется для возвращения расшифрованных данных если они были шифрованными</remarks>
        /// <param name="pocket">Массив посылки</param>
        /// <param name="lHash">длина Хеша - вырезание из посылки</param>
        protected byte[] DecryptIfNeed(byte[] pocket, short lHash)
        {
            byte[] uncryptedbuf;
            //расшифровка - проверка на шифрование
            if (pocket[6] != 0 && pocket[8] == (byte)TypeOfPocket.RijndaelKey && RSARemote != null)
            {//расшифровка асимметричного шифрования ключей Rijndael                                
                byte[] cryptedBuf = new byte[pocket.Length - 25 - lHash];//блок зашифрованных данных - наш массив плюс длина заголовка + длина хэшсуммы
                Array.Copy(pocket, 25, cryptedBuf, 0, cryptedBuf.Length);
                uncryptedbuf = ACrypto.Crypter.RSADecrypt(cryptedBuf, RSAOwner, false);//расшифровываем прямоугольник//2                  
            }
            else
            {
                if (pocket[6] != 0 && //проверка на обмен открытыми ключами
                    pocket[8] != (byte)TypeOfPocket.RSAKey)
                {
                    byte[] cryptedBuf = new byte[pocket.Length - 25 - lHash];//блок зашифрованных данных - наш массив плюс длина заголовка + длина хэшсуммы
                    Array.Copy(pocket, 25, cryptedBuf, 0, cryptedBuf.Length);
                    //Restore the RijndaelProtection-related keys,IVs
                    //если ключи защищены в памяти - раскрыть
                    ProtectedMemory.Unprotect(RMOwner.Key, // encrypted data 
                        MemoryProtectionScope.SameProcess);//расшифрование ключей шифрования
                    ProtectedMemory.Unprotect(RMOwner.IV, // encrypted data 
                            MemoryProtectionScope.SameProcess);//расшифрование ключей шифрования
                    uncryptedbuf = ACrypto.Crypter.RijndaelDecrypt(cryptedBuf, RMOwner);//расшифровываем прямоугольник//2   
                    ProtectedMemory.Protect(RMOwner.Key, // encrypted data 
                        MemoryProtectionScope.SameProcess);//защита ключей шифрования
                    ProtectedMemory.Protect(RMOwner.IV, // encrypted data 
                            MemoryProtectionScope.SameProcess);//защита ключей шифрования
                }
                else
                {
                    uncryptedbuf = new byte[pocket.Length - 25 - lHash];//блок зашифрованных данных - наш массив плюс длина заголовка + длина хэшсуммы
                    Array.Copy(pocket, 25, uncryptedbuf, 0, uncryptedbuf.Length);
                }
            }
            return uncryptedbuf;
        }

        #endregion

        #region Методы отработки новых разновидностей алгоритма

        /// <summary>
        /// Метод для экспорта RSA-параметров
        /// </summary>
        /// <returns>Массив байт - сериализованный параметр</returns>
        protected byte[] ExportRSAKey()
        {
            MemoryStream remoteMemStream = new MemoryStream();
            CspParameters cspp = new CspParameters();
            cspp.KeyContainerName = myType + suid + " " + cuid;//с именем врядли одновременно будут два сервера с одинаковыми именами
            cspp.ProviderType = 1;
            cspp.KeyNumber = 1;
            this.RSAOwner = new RSACryptoServiceProvider(cspp);//создает мимо контейнера
            KeySizes[] keySizes = this.RSAOwner.LegalKeySizes;
            int max = 0;
            foreach (KeySizes currentKeySize in keySizes)
            {
                if (currentKeySize.MaxSize > max)
                    max = currentKeySize.MaxSize;
            }
            this.RSAOwner.Dispose();
            this.RSAOwner = new RSACryptoServiceProvider(max, cspp);//создает мимо контейнера
            byte[] remoteBytes = new byte[] { };
            try
            {
                string RSAexchange = this.RSAOwner.ToXmlString(false);
                byte[] xmlBytes = Encoding.UTF8.GetBytes(RSAexchange);
                remoteMemStream.Write(xmlBytes, 0, xmlBytes.Length);
                remoteBytes = remoteMemStream.ToArray();
                remoteMemStream.Close();
                remoteMemStream.Dispose();
            }
            catch (CryptographicException e)
            {
                string help = e.HelpLink;
                string gen = e.InnerException != null ? e.InnerException.ToString() : "";
                string message = e.Message;
                string source = e.Source;
                string stackTrace = e.StackTrace;
                System.Reflection.MethodBase site = e.TargetSite;
                string tSite = site.Name;
                string toStringdescription = e.ToString();
                string baseException = e.GetBaseException() != null ? e.GetBaseException().Message : "";

                Console.WriteLine("Caught an expected exception:");
                Console.WriteLine(toStringdescription);
                Console.WriteLine("\n");
                Console.WriteLine("Properties of the exception are as follows:");
                Console.WriteLine("Message: " + message);
                Console.WriteLine("Source: " + source);
                Console.WriteLine("Stack trace: " + stackTrace);
                Console.WriteLine("Help link: " + help);
                Console.WriteLine("Target site's name: " + tSite);
                Console.WriteLine("Base exception message: " + baseException);
                Console.WriteLine("Inner exception message: " + gen);
            }
            return remoteBytes;
        }

        /// <summary>
        /// Метод для загрузки объекта RSA-параметров
        /// </summary>
        /// <param name="buf" type="byte[]">Ссылка на массив укладки RSA-параметров</param>
        /// <param name="sourceIndex" type="int">Начало RSA-параметров в массиве</param>
        /// <param name="length" type="int">Длина укладки объекта</param>
        private void ImportRSAKey(byte[] buf, int sourceIndex, int length)
        {
            string RSARemoteParameters = Encoding.UTF8.GetString(buf, sourceIndex, length);
            this.RSARemote = new RSACryptoServiceProvider();
            this.RSARemote.FromXmlString(RSARemoteParameters);
        }

        /// <summary>
        /// Метод для упаковки Ringelyami-параметров для канала передачи
        /// </summary>
        /// <returns>Массив байт с упакованными в него ключами Rijndael</returns>
        private byte[] ExportRijndaelKeys()
        {
            this.RMOwner = new RijndaelManaged();
            //упаковка
            byte[] buf = new byte[this.RMOwner.Key.Length + this.RMOwner.IV.Length + (2 * 4)];
            int startPosition = 0;
            var bytes = BitConverter.GetBytes(this.RMOwner.Key.Length);
            System.Array.Copy(bytes, 0, buf, startPosition, bytes.Length);
            startPosition += bytes.Length;
            System.Array.Copy(this.RMOwner.Key, 0, buf, startPosition, this.RMOwner.Key.Length);
            startPosition += this.RMOwner.Key.Length;
            ProtectedMemory.Protect(this.RMOwner.Key, // encrypted data 
                MemoryProtectionScope.SameProcess);//защита ключей шифрования
            bytes = BitConverter.GetBytes(this.RMOwner.IV.Length);
            System.Array.Copy(bytes, 0, buf, startPosition, bytes.Length);
            startPosition += bytes.Length;
            System.Array.Copy(this.RMOwner.IV, 0, buf, startPosition, this.RMOwner.IV.Length);
            startPosition += this.RMOwner.IV.Length;
            ProtectedMemory.Protect(this.RMOwner.IV, // encrypted data 
                MemoryProtectionScope.SameProcess);//защита ключей шифрования
            return buf;
        }

        /// <summary>
        /// Метод для распаковки ключей Rijndael
        /// </summary>
        /// <param name="key">Массив с ключами Rijndael</param>
        /// <param name="sourceIndex">Позиция укладки объекта в массиве</param>
        private void ImportRijndaelKeys(byte[] key, int sourceIndex)
        {
            this.RMRemote = new RijndaelManaged();
            int curentIndex = sourceIndex;
            int length = BitConverter.ToInt32(key, curentIndex);
            curentIndex += 4;
            this.RMRemote.KeySize = length * 8;
            byte[] temp = new byte[length];
            System.Array.Copy(key, curentIndex, temp, 0, length);
            curentIndex += length;
            this.RMRemote.Key = temp;
            ProtectedMemory.Protect(this.RMRemote.Key, // encrypted data 
                MemoryProtectionScope.SameProcess);//защита ключей шифрования
            temp = null;
            length = BitConverter.ToInt32(key, curentIndex);
            curentIndex += 4;
            temp = new byte[length];
            System.Array.Copy(key, curentIndex, temp, 0, length);
            curentIndex += length;
            this.RMRemote.IV = temp;
            ProtectedMemory.Protect(this.RMRemote.IV, // encrypted data 
                MemoryProtectionScope.SameProcess);//защита ключей шифрования
            temp = null;
        }
        #endregion
        #region интерфейс IDisposable

        /// <summary>
        /// Метод зачистки объекта при его сбросе
        /// </summary>
        protected virtual void DeInitAll()
        {
            repeatTotal = 0;
            Monitor.Enter(this.listOfTransData);
            try
            {
                listOfTransData.Clear();
                listOfTransData.TrimExcess();
            }
            finally
            {
                Monitor.Exit(this.listOfTransData);
            }
            timeOutTimer.Enabled = false;
            if (WorkingStream != null)
            {
                WorkingStream.Close();
                WorkingStream.Dispose();
                WorkingStream = null;
            }
            if (remoteSock != null)
            {
                remoteSock.Close();
                remoteSock = null;
            }
            if (RSAOwner != null)
            {
                RSAOwner.Clear();
                RSAOwner.Dispose();
                RSAOwner = null;
            }
            if (RSARemote != null)
            {
                RSARemote.Clear();
                RSARemote.Dispose();
                RSARemote = null;
            }
            tempState = null;
        }

        /// <summary>
        /// Метод для высвобождения ресурсов. Реализует интерфейс IDisposable
        /// </summary>
        /// <type name="Событие">Событие интерфейса IDisposable</type>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected bool disposed = false;
        /// <summary>
        /// Вспомогательный метод для высвобождения ресурсов. Закрывает вложенные объекты сокетов, ключей
        /// таймеров и т.п.
        /// </summary>
        /// <param name="disposing">
        /// TRUE - высвобождить используемые не неуправляемые объекты
        /// FALSE - объекты высвобождать не требуется тк высвобождены еще в деструкторе</param>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    timeOutTimer.Dispose();
                    if (RSAOwner != null)
                        RSAOwner.Dispose();
                    RSAOwner = null;
                    if (RSARemote != null)
                        RSARemote.Dispose();
                    RSARemote = null;
                    if (RMOwner != null)
                        RMOwner.Dispose();
                    RSARemote = null;
                    if (RMRemote != null)
                        RMRemote.Dispose();
                    RMRemote = null;
                    if (remoteSock != null)
                        remoteSock.Close();
                    remoteSock = null;
                    if (WorkingStream != null)
                    {
                        WorkingStream.Close();
                        WorkingStream.Dispose();
                    }
                    WorkingStream = null;

                }

                disposed = true;
            }
        }

        #endregion

    }//TCP-Socket
}
