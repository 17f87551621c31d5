namespace Ixtario
{
    /// <summary>
    /// Углы точек привязки пиктограмм
    /// согласно положению на пиктограмме
    /// </summary>
    public enum enumAngle
    {
        /// <summary>
        /// There are eight anchors on the corners and edge midpoints, with no centre member.
        /// </summary>
        LeftTop,
        CenterTop,
        RightTop,
        LeftCenter,
        RightCenter,
        LeftBottom,
        CenterBottom,
        RightBottom,
    }
}
