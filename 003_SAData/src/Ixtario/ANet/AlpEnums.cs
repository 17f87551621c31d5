namespace Ixtario.ANet
{
	/// <summary>
	/// Типы пакетов
	/// </summary>
	public enum TypeOfPocket
    {
        /// <summary>
        /// None is 0, so an uninitialized field of this type reads as None.
        /// </summary>
        None = 0,
        
		/// <summary>
		/// Подтверждение доставки предыдущего пакета
		/// </summary>
		Acknowledge = 2,

        /// <summary>
        /// Пакет приветствия
        /// </summary>
        Greeting = 1,

		/// <summary>
		/// Тестовый пакет
		/// </summary>
		Test = 3,

        /// <summary>
        /// Пакет команды
        /// </summary>
		Applied = 4,

        /// <summary>
        /// Пакет передачи открытого ключа
        /// </summary>
        RSAKey = 5,

        /// <summary>
        /// Пакет передачи ключа шифрования
        /// </summary>
        RijndaelKey = 6
    };

	/// <summary>
	/// Типы подтверждений
	/// </summary>
	public enum TypeOfAcknowledge
	{
		None = 0,

        /// <summary>
        /// неверный номер версии протокола
        /// </summary>
        NotValidProto = 1,

        /// <summary>
        /// неверный контрольные суммы пакета
        /// </summary>
        NotValidHash = 2,

        /// <summary>
        /// неверный ключ клиента
        /// </summary>
        NotValidKey = 3,

        /// <summary>
        /// неверный тип пакета
        /// </summary>
        NotValidType = 4,


        /// <summary>
        /// неверный идентификатор источника
        /// </summary>
        NotValidID = 5,

        /// <summary>
        /// неверный идентификатор сеанса
        /// </summary>
        NotValidIP = 6,

        /// <summary>
        /// подтверждается успешная отправка транспортом (физический канал связи)
        /// Это не финальное сообщение, всегда в пакете должно содержаться реальное подтверждение.
        /// </summary>
        TransportYes = 7,

        AppliedYes = 8,

        AppliedNo = 9,

        GreetingYes = 10
	};
	/// <summary>
	/// Типы хэширования
	/// </summary>
	public enum AlgoritmHash
	{
		/// <summary>
		/// Values are implicit, running from None = 0 to Asha512Managed = 15; inserting or
		/// reordering a member shifts every value after it.
		/// </summary>
		None,
        Amd5Cng,
        Amd5Crypto,
		Aripe160Managed,
        Asha1Cng,
        Asha1Crypto,
        Asha1Managed,
        Asha256Cng,
        Asha256Crypto,
        Asha256Managed,
        Asha384Cng,
        Asha384Crypto,
        Asha384Managed,
        Asha512Cng,
        Asha512Crypto,
		Asha512Managed,
	};
}
