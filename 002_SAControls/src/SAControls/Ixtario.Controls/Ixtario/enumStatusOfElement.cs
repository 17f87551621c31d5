namespace Ixtario
{
    /// <summary>
    /// Состояния элемента
    /// </summary>
    public enum enumStatusOfElement
    {
        /// <summary>
        /// None is zero and the default. Append new states after statusNewElement.
        /// </summary>
        None,
        Passive,
        Active,
        Alarm,
        statusNewElement
    }
}
