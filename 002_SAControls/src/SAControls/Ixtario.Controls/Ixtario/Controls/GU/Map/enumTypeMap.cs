/*
 * Map kinds numbered from 1, not matching the TypeLayer codes.
 */
namespace Ixtario.Controls
{
    /// <summary>
    /// Варианты карт
    /// </summary>
    public enum TypeMap
    {
        MailMap = 1,
        MailSat = 2,
        YandexMap = 3,
        YandexSat = 4,
        Navitel = 5,
        GoogleMap = 6,
        GoogleSat = 7,
        OpenStreetMap = 8,
        OpenStreetMapnik = 9,
        /// <summary>
        /// Value 10 is unused, so DGis is 11.
        /// </summary>
        DGis = 11
    }
}
