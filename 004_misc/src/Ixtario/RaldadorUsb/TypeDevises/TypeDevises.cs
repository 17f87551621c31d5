namespace Ixtario.RaldadorUsb.TypeDevises
{
    /// <summary>
    /// Классы значков карты: радиоустройства (коды ТИП_ДАТЧИКА), прибор, раздел, зона (коды ТИП_ЭЛЕМЕНТА)
    /// </summary>
    public enum DeviceRele
    {
        /// <summary>
        /// Values are the stored class codes; Func's conversions switch on them, so changing one
        /// changes what is stored.
        /// </summary>
        Polus2 = 1,
        Prizma2 = 2,
        Rapid2 = 3,
        DIP2 = 4,
        Prizma2M = 5,
        Zona = 29,
        Razdel = 33,
        Pribor = 34,
        IPR2 = 36
    }
}
