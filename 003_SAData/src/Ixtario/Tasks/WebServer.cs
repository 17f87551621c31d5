/*
 * Runs an HttpListener as a server task. Start restarts a listener that is already running, and
 * Shutdown stops and closes it, then puts a fresh instance in its place so that a later Start can
 * succeed. Pause only stops it and keeps the same instance. Errors are written to the console, and
 * each method's result is read back from IsListening.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Класс-задача работы с web
    /// </summary>
    public class WebServer : Task, IDisposable
    {
        private bool disposed;
        private System.Net.HttpListener listener = new HttpListener();
        /// <summary>
        /// Конструктор с 2 параметрами
        /// </summary>
        /// <param name="connection">Экземпляр класса соединения</param>
        /// <param name="idTask">Id задачи</param>
        public WebServer(SqlServerDatabase connection, int idTask) : base(connection, idTask)
        {
        }

        /// <summary>
        /// Запустить выполнение задачи
        /// </summary>
        /// <returns>Признак успешного запуска выполнения задачи</returns>
        public override bool Start()
        {
            try
            {
                // A closed HttpListener cannot be started again, so a new instance replaces it.
                if (listener.IsListening)
                {
                    listener.Stop();
                    listener.Close();
                    listener = new HttpListener();
                }

                listener.Start();
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Start:" + e.Message);
                
            }
             return listener.IsListening;
        }

        /// <summary>
        /// Остановка выполнения задачи
        /// </summary>
        /// <returns>Признак успешного останова задачи</returns>
        public override bool Shutdown()
        {
            try
            {
                listener.Stop();
                listener.Close();
                // Replacing the closed listener keeps the task restartable by Start.
                listener = new HttpListener();
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Shutdown:" + e.Message);
                
            }
            return !listener.IsListening;
        }

        public override bool Pause()
        {
            try
            {
                // Stop, unlike Close, leaves the listener reusable, so Start can resume it.
                listener.Stop();
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в Pause:" + e.Message);

            }
            return !listener.IsListening;
        }

        #region IDisposable Members

        /// <summary>
        /// The field is set to null after disposal, so the task must not be started, paused or
        /// stopped afterwards.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                        if (listener.IsListening)
                        {
                            listener.Close();
                        }

                    listener = null;
                }
                disposed = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);

            // гарантируем, что Finalize не будет запущен
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// The finalizer passes false and leaves the listener untouched.
        /// </summary>
        ~WebServer()
        {
            Dispose(false);
        }

    }
}
