namespace Ixtario.MetaData
{
	// Коды метаданных в именах редакторов (DBEditor)
	public enum MemberDataType			// [mMember].MemberType
	{
		Abstract = 0,				//Абстрактный реквизит
		/// <summary>
		/// Domain and Category take their values from MEMTYPES, so the two enums stay equal.
		/// </summary>
		Domain = (int)MEMTYPES.ETColumn,		//Реквизит-значение домена
		Category = (int)MEMTYPES.ETRelationship,	//Ссылка на экземпляр класса
		Classifier = 3,				//Классификатор
		Sign = 4,					//Признак
		Action = 5					//Метод класса (в список реквизитов не входит)
	}
	public enum DataFormatType			// [mDomaintype].DataFormat
	{
		Int = (int)MDATAFORMATS.EDFIntNumber,
		Real = 2,
		Char = (int)MDATAFORMATS.EDFString,
		DateTime = (int)MDATAFORMATS.EDFDateTime
	}
	public enum InitializationType		// [mContent].Initialization
	{
		Blank = 0,					//Без начального значения: обязателен к заполнению
		SqlConstraint = 1			//Значение из списка запроса (ExpressionType.Query)
	}
	public enum MemberRoleType			// [mMember].MemberRole (1-4: ключ, тип, наименование, статус)
	{
		/// <summary>
		/// Values 1 to 4 are the key, type, caption and status roles read by RequiredClassFields.
		/// </summary>
		Composition = 5				//Ссылка на составную часть
	}
}
