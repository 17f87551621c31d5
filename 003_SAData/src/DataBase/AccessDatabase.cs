using System;
using System.Data;
using System.Data.OleDb;

namespace Ixtario.DataBase
{
    /// <summary>
    /// Связь с локальной базой данных Access (метаданные, мониторинг)
    /// </summary>
    public class AccessDatabase
    {
        /// <summary>
        /// Подключение к базе данных
        /// </summary>
        public OleDbConnection DBConnection { get; set; }

        public AccessDatabase(string connectionString)
        {
            DBConnection = new OleDbConnection(connectionString);
        }

        private OleDbCommand GetCommand(string sql)
        {
            if (DBConnection.State != ConnectionState.Open)
            {
                DBConnection.Open();
            }
            return new OleDbCommand(sql, DBConnection);
        }

        /// <summary>
        /// Выполняет запрос и возвращает таблицу с его результатом (пустую, если запрос не выполнен)
        /// </summary>
        public DataTable SelectTableQuery(string sql)
        {
            DataTable table = new DataTable();
            try
            {
                using (OleDbCommand cmd = GetCommand(sql))
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в SelectTableQuery:" + e.Message);
            }
            return table;
        }

        /// <summary>
        /// Первое значение первой строки как целое, -1 если строки (или значения) нет или запрос не выполнен
        /// </summary>
        public int SelectScalarValue(string sql)
        {
            try
            {
                using (OleDbCommand cmd = GetCommand(sql))
                {
                    object value = cmd.ExecuteScalar();
                    return value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в SelectScalarValue:" + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// Первое значение первой строки как строка, null если строки (или значения) нет или запрос не выполнен
        /// </summary>
        public string SelectStringValue(string sql)
        {
            try
            {
                using (OleDbCommand cmd = GetCommand(sql))
                {
                    object value = cmd.ExecuteScalar();
                    return value == null || value == DBNull.Value ? null : value.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Ошибка в SelectStringValue:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Выполняет вставку и возвращает ключ новой записи (наибольшее значение ключевого поля таблицы)
        /// </summary>
        public int ExecuteInsertCommand(string sql, string table, string idField)
        {
            ExecuteUpdateCommand(sql);
            return SelectScalarValue("Select Max(" + idField + ") from " + table);
        }

        /// <summary>
        /// Выполняет изменение и возвращает число затронутых строк
        /// </summary>
        public int ExecuteUpdateCommand(string sql)
        {
            using (OleDbCommand cmd = GetCommand(sql))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
