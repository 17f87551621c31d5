namespace Ixtario
{
    /// <summary>
    /// Действия по изменению положения элемента по вертикали
    /// </summary>
    public enum enumActionLevel
    {
        /// <summary>
        /// Values are implicit from zero. Append new actions to keep stored numbers stable.
        /// </summary>
        Up,
        Down,
        UpAll,
        DownAll,
    }
}
