namespace Ixtario.Controls
{
    /// <summary>
    /// Условия подтверждения команд записи
    /// </summary>
    public enum enumBitsOne
    { 
        /// <summary>
        /// Без подтверждения
        /// </summary>
        None,
        /// <summary>
        /// Подтверждение при состоянии "0"
        /// </summary>
        Null,
        /// <summary>
        /// Подтверждение при одном единичном бите
        /// </summary>
        NoAll,
        /// <summary>
        /// Подтверждение при всех единичных битах
        /// </summary>
        All,
    }
}
