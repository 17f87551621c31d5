namespace Ixtario
{
    /// <summary>
    /// Выравнивание размеров элементов
    /// </summary>
    public enum enumEqualSize
    {
        /// <summary>
        /// EqualWidth is zero and the default. EqualSize covers both dimensions.
        /// </summary>
        EqualWidth,
        EqualHeight,
        EqualSize,
    }
}
