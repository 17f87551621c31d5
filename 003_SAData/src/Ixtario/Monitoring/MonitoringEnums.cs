namespace Ixtario.Monitoring
{
	public enum DataViewType
    {
        /// <summary>
        /// None is 0, the default of an unset DataViewType.
        /// </summary>
        None = 0,
        Html = 1, //текст из переменной RemoteJournal
        Map = 2, //Без ввода точки на карте через карту
        Object = 3, //through map
        Table	= 4, //таблица событий
        Persona = 5,	//идентификатор
        Device = 6	//устройство
	}
}
