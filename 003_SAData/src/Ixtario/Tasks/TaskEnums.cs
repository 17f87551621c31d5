namespace Ixtario.Tasks
{
	public enum TypeOfTasks
	{
		ControlModule		= 0,		//Тип задачи программа управления модулем разграничения прав доступа
		LinkModule			= 1,		//Тип задачи BR-Tool
		WebServer			= 2,		//Тип задачи Сокет-сервер
		MailServer			= 3			//Тип задачи Почта
	};
	/// <summary>
	/// None means no receipt is sent back.
	/// </summary>
	public enum TypeOfReceipt
	{
		None		= 0,		//Квитанция не нужна
		Positive	= 1,		//Посылка принята
		Negative	= 2,		//Посылка отвергнута
		ChangeIDK	= 3			//Смена идентификатора посылки (IDK)
	};
	/// <summary>
	/// Compared with pocket[4], the type byte of a received packet in TelLinkModule.
	/// </summary>
	public enum PacketType : byte
	{
		ReceiptData			= 1,	//Квитанция (состояние каналов модуля)
		NoInformation		= 2,	//Посылка без информации
		PacketAcceptedTels	= 3,	//Посылка принята телефонным модулем
		PacketAcceptedComp	= 4		//Посылка принята компьютером
	};
}
