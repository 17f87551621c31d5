using System;

namespace Ixtario
{
    //Уровень включения, от которого зависят команды и ответы
    public enum enumEdit
    {
        None = 0,   //Ничего, и без этих значений ничего не работает 
        Add = 1,    //Добавить новую запись, пока не записанную в базу
        Edit = 2,   //Изменить значение у записи этого объекта
        Del = 3     //Удалить эту запись из базы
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
        AllAllow = 1
    }
	public enum enumTypeDay
	{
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
		OnDay = 11
	};
	public enum enumStatusAction
	{
		None = 0,
		Passiv = 1,
		HalfActiv = 2,
		Activ = 3
	};
	public enum enumStatusConnect
	{
		None = 0,
		Normal = 1,
		Alarm = 2
	};
	public enum enumStatusDevice
	{
		None = 0,
		Normal = 1,
		Alarm = 2
	};
	public enum enumStatusExist
	{
		Del = 0,
		Off = 1,
		On = 2
	};
	public enum enumStatusExpression
	{
		Normal = 0,
		Attention = 1,
		Alarm = 2
	};
	public enum enumStatusProcessing
	{
		Processed = 0,
		InTreatment = 1,
		StartProcessing = 2
	};
	public enum enumStatusTechnologists
	{
		None = 0,
		OnTesting = 1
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
