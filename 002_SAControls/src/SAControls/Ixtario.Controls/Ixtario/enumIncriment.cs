namespace Ixtario
{
    /// <summary>
    /// Инкремент задержки
    /// </summary>
    public enum enumIncriment
    {
        /// <summary>
        /// Whole is zero and the default. Append new steps last.
        /// </summary>
        Whole,
        OneDecimal,
        OneHundredth,
        OneThousand
    }
}
