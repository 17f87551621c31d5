using System;

namespace Ixtario
{
    //Уровень включения, от которого зависят команды и ответы
    public enum enumEdit
    {
        None = 0,   //Ничего, и без этих значений ничего не работает 
        Add = 1,    //Добавить новую запись, пока не записанную в базу
        Edit = 2,   //Изменить значение у записи этого объекта
        Del = 3,    //Удалить эту запись из базы
        // имена редакторов расписания (IntEditor, TableShed)
        Nothing = None,
        New = Add,
        Modify = Edit,
        Delete = Del,
        /// <summary>
        /// Old has no counterpart among the first four names.
        /// </summary>
        Old = 4     //Запись, прочитанная из базы и не изменённая
     };
    public enum enumDataType
    {
        Binary = 0,
        Byte = 1,
        Short = 2,
        Int = 3,
        Long = 4,
        Float = 5,
        Double = 6,
        Bool = 7,
        Char = 8,
        DateTime = 9
    };
	public enum enumClassType
	{
		Abstract = 0,
		Specific = 1,
		Completed = 2
	};
	public enum enumInitialPosition
	{
		Right = 0,
		Left = 1,
		Top = 2,
		Bottom = 3
	};
	public enum enumViewControl
	{
		Vertical = 0,
		Horizontal = 1
	};
    public enum enumInterface
    {
        hidden = 0,      //объект из сценария
        label = 1,
        textbox = 2,
        combobox = 3,
        updown = 4,
        datapicker = 5,
    };
    public enum enumLogicSheduler
    {
        AllDeny = 0,
        AllAllow = 1,
        // имена IntEditor
        Forbidden = AllDeny,
        Allowed = AllAllow
    }
	public enum enumTypeDay
	{
		/// <summary>
		/// Numbering starts at 1, so 0 is not a valid day type. A list index maps to index + 1.
		/// </summary>
		WorkDays = 1,
		SatSun = 2,
		Holiday = 3,
		Mondey = 4,
		Tuesday = 5,
		Wednesday = 6,
		Thursday = 7,
		Friday = 8,
		Saturday = 9,
		Sunday = 10,
		OnDay = 11,
		// имена TableShed и BlocIntervals (номер дня = индекс в списке + 1)
		WorkDay = WorkDays,
		Weekend = SatSun,
		Monday = Mondey,
		Date = OnDay
	};
	public enum enumStatusAction
	{
		None = 0,
		Passiv = 1,
		HalfActiv = 2,
		Activ = 3,
		// имена Pict
		NotActive = None,
		ArchActive = Passiv,
		RTActive = HalfActiv,
		Active = Activ,
		// имена GuardUnit: снят, частично, под охраной
		Resolved = Passiv,
		Reg = HalfActiv,
		Provided = Activ
	};
	public enum enumStatusConnect
	{
		None = 0,
		Normal = 1,
		Alarm = 2,
		// имена Pict
		NotConnect = None,
		Connect = Normal,
		LostConnect = Alarm,
		// имена GuardUnit и MapsUC
		Disabled = None,
		LowQuality = Alarm,
		OK = Normal,
		/// <summary>
		/// LowQuality and Bad both equal Alarm and cannot be told apart.
		/// </summary>
		Bad = Alarm
	};
	public enum enumStatusDevice
	{
		None = 0,
		Normal = 1,
		Alarm = 2,
		// имена Pict
		NotDevice = None,
		Working = Normal,
		NotWorking = Alarm,
		// имена GuardUnit и MapsUC
		Disabled = None,
		OK = Normal,
		Bad = Alarm
	};
	public enum enumStatusExist
	{
		Del = 0,
		Off = 1,
		On = 2,
		// имена Pict
		Deny = Del,
		NotExist = Off,
		Exist = On,
		// имена GuardUnit
		Unknown = Del,
		NoExisted = Off,
		Existed = On
	};
	public enum enumStatusExpression
	{
		Normal = 0,
		Attention = 1,
		Alarm = 2,
		// имена Pict
		Correct = Normal,
		Defferent = Attention,
		NotDefined = Alarm,
		// имена GuardUnit и MapsUC
		None = Normal,
		Motion = Attention
	};
	public enum enumStatusProcessing
	{
		Processed = 0,
		InTreatment = 1,
		StartProcessing = 2,
		// имена Pict
		NotProcessing = Processed,
		Processing = InTreatment,
		Damage = StartProcessing,
		// имена GuardUnit, MapsUC (рамка: Received_ красная, ToResponse жёлтая) и PanelPict (Аварийное красная, Внимание жёлтая)
		None = Processed,
		W_New = StartProcessing,
		Received_ = StartProcessing,
		ToResponse = InTreatment,
		/// <summary>
		/// These member names are Cyrillic identifiers and must be spelled exactly when referenced.
		/// </summary>
		Неопределено = Processed,
		Аварийное = StartProcessing,
		Внимание = InTreatment
	};
	public enum enumStatusTechnologists
	{
		None = 0,
		OnTesting = 1,
		// имена Pict и GuardUnit
		NotIncludes = None,
		Included = OnTesting,
		One = OnTesting
	};
	public enum enumTypeStatus
	{
		Exist = 0,
		Action = 1,
		Expression = 2,
		Device = 3,
		Connect = 4,
		Processing = 5,
		Technologists = 6
	};
}
