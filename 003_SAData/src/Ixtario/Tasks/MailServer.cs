using System;
using System.Data.SqlClient;
using System.Net.Mail;
using Ixtario.DataBase;

namespace Ixtario.Tasks
{
    /// <summary>
    /// Класс-задача работы с Mail
    /// </summary>
    public class MailServer : Task, IDisposable
    {
        /// <summary>
        /// Выполняется освобождении управляемых и неуправляемых ресурсов
        /// </summary>
        private bool disposed;
        /// <summary>
        /// клиент с помощью которого будет отправлять письма
        /// </summary>
        private SmtpClient sender = new SmtpClient();

        public MailServer(SqlServerDatabase connection, int idTask) : base(connection, idTask)
        {
        }

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing, so Dispose() may safely run more than once.
            if (!disposed)
            {
                // The SmtpClient is released only from Dispose(); when called from the finalizer
                // it may already be finalized, so it is left alone.
                if (disposing)
                {
                    sender.Dispose();
                }

                // сообщаем, что Dispose() был вызван
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // гарантируем, что Finalize не будет вызван
            GC.SuppressFinalize(this);
        }
        #endregion

        ~MailServer()
        {
            Dispose(false);
        }

    }
}
