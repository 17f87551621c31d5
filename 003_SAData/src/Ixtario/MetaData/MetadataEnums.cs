namespace Ixtario.MetaData
{
	public enum MCLASSTYPES
	{
		ECTAbstract = 0				//Абстрактный класс
	}
	/// <summary>
	/// MemberDataType.Domain and Category are bound to these values.
	/// </summary>
	public enum MEMTYPES
	{
		ETColumn = 1,				//Реквизит-столбец
		ETRelationship = 2			//Реквизит-связь (ссылка на класс)
	}
	public enum MEMROLES
	{
		ERPublic = 0				//Общедоступный реквизит
	}
	public enum MQUANTITIES
	{
		EQSingle = 0				//Одно значение
	}
	public enum MFUNCTIONS
	{
		EFNoFunction = 0			//Без функции
	}
	/// <summary>
	/// DataFormatType takes Int, Char and DateTime from here, so renumbering changes both enums.
	/// </summary>
	public enum MDATAFORMATS
	{
		EDFInterval = 0,			//Интервал (значения нет)
		EDFIntNumber = 1,			//Целое число
		EDFText = 2,				//Текст
		EDFString = 3,				//Строка
		EDFDateTime = 4				//Дата и время
	}
	public enum MDUNIQUS
	{
		EDUNoConstraint = 0			//Без ограничения уникальности
	}
	public enum MTRECYPES
	{
		ETKeyField = 0				//Ключевое поле таблицы
	}
}
