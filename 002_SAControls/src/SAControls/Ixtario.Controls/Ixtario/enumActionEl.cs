namespace Ixtario
{
    /// <summary>
    /// Действия с зерыми элементами
    /// </summary>
    public enum enumActionEl
    {
        /// <summary>
        /// Numbers are explicit because code compares against the withMapArea and SingleTS
        /// boundaries.
        /// </summary>
        None = 0,
        newLine = 1,
        newRectangle = 2,
        newEllipse = 3,
        newArc = 4,
        newPie = 5,
        newMultyLine = 6,
        newRegion = 7,
        newString = 8,
        newStringBD = 9,
        newPicture = 10,
        newPictureBD = 11,
        newIcon = 12,
        /// <summary>
        /// New element-creating actions must go before SingleTS, below 14.
        /// </summary>
        newActIcon = 13,
        /// <summary>
        /// граница: с newIcon элементы ставятся щелчком (рамка 20x20), до неё - рисуются рамкой
        /// </summary>
        withMapArea = newIcon,
        /// <summary>
        /// граница: за ней действия, не создающие элементов
        /// </summary>
        SingleTS = 14,
        Mark = 50,
        Select = 51,
        addCoverageArea = 63
    }
}
