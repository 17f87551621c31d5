namespace Ixtario
{
    /// <summary>
    /// Варианты представления картинки
    /// </summary>
    public enum enumViewPict
    {
        /// <summary>
        /// по габаритам картинки
        /// </summary>
        Rectangle,
        /// <summary>
        /// по габаритам элипса в прямоугольнике элемента
        /// </summary>
        Ellips,
    }
}
