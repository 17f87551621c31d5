namespace Ixtario
{
    /// <summary>
    /// undo-redo
    /// </summary>
    public enum enumNavigate
    {
        /// <summary>
        /// Forward is zero, so an unset value reads as Forward.
        /// </summary>
        Forward,
        Back,
    }
}
