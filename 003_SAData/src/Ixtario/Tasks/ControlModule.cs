using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Базовый класс серверных задач
    /// </summary>
    public class ControlModule : Task
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="connection">Экземпляр класса соединения</param>
        /// <param name="idTask">Id задачи</param>
        public ControlModule(SqlServerDatabase connection, int idTask)
            : base(connection, idTask)
        {
        }
    }
}
