/*
 * Holds a task's id and database connection, opening the connection when the task is built, and
 * supplies Start, Shutdown and Pause as overridable hooks that report success.
 */
using System;
using System.Data;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    public class Task
    {
        public Task(SqlServerDatabase connection, int idTask)
        {
            this.IDTask = idTask;
            this.Connection = connection;
            try
            {
                // Any state other than Open, including Broken or Connecting, leads to an Open
                // call; an exception there is caught below.
                if (Connection.DBConnection.State != ConnectionState.Open)
                {
                    Connection.DBConnection.Open();
                }
            }
            catch (Exception err)
            {
                // A failure is only written to the console and construction still completes, so
                // code that needs an open connection must check its state itself.
                Console.WriteLine("Ошибка в Task:" + err.Message);
            }
        }
        /// <summary>
        /// Подключение
        /// </summary>
        public SqlServerDatabase Connection { get; set; }
        /// <summary>
        /// ID Задачи
        /// </summary>
        public int IDTask { get; set; }

        /// <summary>
        /// Запуск задачи
        /// </summary>
        /// <returns></returns>
        public virtual bool Start()
        {
            // The base Start, Shutdown and Pause do nothing and return true; subclasses override
            // them to act.
            return true;
        }
        /// <summary>
        /// Остановка задачи
        /// </summary>
        /// <returns></returns>
        public virtual bool Shutdown()
        {
            return true;
        }
        /// <summary>
        /// Пауза задачи
        /// </summary>
        /// <returns></returns>
        public virtual bool Pause()
        {
            return true;
        }
    }
}
