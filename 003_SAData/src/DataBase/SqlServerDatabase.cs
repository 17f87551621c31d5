using System;
using System.Data;
using System.Data.SqlClient;

namespace Ixtario.DataBase
{
    /// <summary>
    /// Связь с базой данных SQL Server (сущности, события, процедуры Insert/Update/Check)
    /// </summary>
    public class SqlServerDatabase
    {
        /// <summary>
        /// Подключение к базе данных
        /// </summary>
        public SqlConnection DBConnection { get; set; }

        public SqlServerDatabase(string connectionString)
        {
            DBConnection = new SqlConnection(connectionString);
        }

        /// <summary>
        /// Opens the shared connection on first use and leaves it open; every command runs on that
        /// one connection.
        /// </summary>
        private SqlCommand GetCommand(string sql)
        {
            if (DBConnection.State != ConnectionState.Open)
            {
                DBConnection.Open();
            }
            return new SqlCommand(sql, DBConnection);
        }

        /// <summary>
        /// Выполняет запрос и возвращает таблицу с его результатом (пустую, если запрос не выполнен)
        /// </summary>
        public virtual DataTable SelectTableQuery(string sql)
        {
            DataTable table = new DataTable();
            try
            {
                using (SqlCommand cmd = GetCommand(sql))
                using (SqlDataReader reader = cmd.ExecuteReader())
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
        /// Выполняет пакет (Execute @id = [dbo].[InsertX] ...; Select @id) и возвращает первое значение первой строки, -1 если его нет
        /// </summary>
        public virtual int ExecuteProcedure(string sql)
        {
            return SelectScalarValue(sql);
        }

        /// <summary>
        /// Первое значение первой строки как целое, -1 если строки (или значения) нет или запрос не выполнен
        /// </summary>
        public virtual int SelectScalarValue(string sql)
        {
            try
            {
                using (SqlCommand cmd = GetCommand(sql))
                {
                    object value = cmd.ExecuteScalar();
                    // Values that do not convert to int throw into the catch and also give -1, so
                    // a real result of -1 cannot be told apart.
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
        public virtual string SelectStringValue(string sql)
        {
            try
            {
                using (SqlCommand cmd = GetCommand(sql))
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
        /// Выполняет вставку и возвращает ключ новой записи (значение identity, созданное этой вставкой; если его нет — наибольшее значение ключевого поля таблицы)
        /// </summary>
        public virtual int ExecuteInsertCommand(string sql, string table, string idField)
        {
            // The appended Select runs in the same batch, so Scope_Identity sees only an identity
            // value produced by sql. Max is used when sql inserted no identity value.
            using (SqlCommand cmd = GetCommand(sql + "\nSelect IsNull(Scope_Identity(), (Select Max(" + idField + ") from " + table + "))"))
            {
                // Unlike the Select methods, Insert and Update let exceptions reach the caller.
                object value = cmd.ExecuteScalar();
                return value == null || value == DBNull.Value ? -1 : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Выполняет изменение и возвращает число затронутых строк
        /// </summary>
        public virtual int ExecuteUpdateCommand(string sql)
        {
            using (SqlCommand cmd = GetCommand(sql))
            {
                // ExecuteNonQuery counts rows changed by INSERT, UPDATE and DELETE; other
                // statements give -1.
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
