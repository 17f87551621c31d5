namespace Ixtario.Controls
{
    /// <summary>
    /// Варианты подложек карты
    /// </summary>
    public enum TypeLayer
    {
        /// <summary>
        /// Codes are fixed and not contiguous. Null is zero, so it is the default.
        /// </summary>
        Null = 0x0000,
        MailMap = 0x0002,
        MailSat = 0x0004,
        YandexMap = 0x0006,
        YandexSat = 0x0008,
        YandexHibrid = 0x0009,
        Navitel = 0x000A,
        GoogleMap = 0x000C,
        GoogleSat = 0x000E,
        GoogleHibrid = 0x000F,

        /// <summary>
        /// OpenStreetMap
        /// </summary>
        OpenStreetMap = 0x0010,
        /// <summary>
        /// OpenStreetMap
        /// </summary>
        OpenStreetMapnik = 0x0012,

        /// <summary>
        /// 2ГИС
        /// </summary>
        DGis = 0x0016,

        /// <summary>
        /// Traffic is 100, well above the base layer codes.
        /// </summary>
        Traffic = 0x64

    }
}
