namespace Ixtario
{
    /// <summary>
    /// Типы графических элементов
    /// </summary>
    public enum enumTypeGrahpElement
    {
        /// <summary>
        /// Order matters: only members before ElProgres join groups, so insert new types before it.
        /// </summary>
        Groupe,
        Fone,
        Line,
        Rectangle,
        Ellipse,
        Arc,
        Pie,
        MultyLine,
        Region,
        TextHand,
        TextBD,
        PictureHand,
        PictureBD,
        Icon,
        IconAct,
        /// <summary>
        /// граница: элементы до неё входят в группу
        /// </summary>
        ElProgres
    }
}
