namespace Ixtario
{
    /// <summary>
    /// Выравнивание текста в габаритах элемента
    /// </summary>
    public enum enumAllignText
    {
        None,
        LeftTop,
        CenterTop,
        RightTop,
        LeftCenter,
        Center,
        RightCenter,
        LeftBottom,
        CenterBottom,
        RightBottom,
    }
}
