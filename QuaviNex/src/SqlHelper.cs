/*
 * Runs SQLite statements, opening a new connection for each call from the host's ConnectionString
 * entry and closing it when the call ends. Both methods bind the values array by position to the
 * statement's ? placeholders.
 */
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace ZENRARENSystemDataDG.ZENRARENSqlHelper
{
    /// <summary>
    /// 执行Sql语句；数据库由宿主程序配置文件中名为ConnectionString的连接串指定(SQLite)
    /// </summary>
    public static class SqlHelper
    {
        private static string ConnectionString
        {
            // If the config has no such entry, the indexer returns null and this getter throws a
            // NullReferenceException.
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        /// <summary>
        /// 执行语句，返回影响的行数；values依次作为语句中?参数的值
        /// </summary>
        public static int ExecuteNonQuery(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection(ConnectionString))
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                // Parameters are unnamed, so order alone decides which placeholder each value
                // fills: the first value goes to the first ?, and so on.
                foreach (object value in values)
                {
                    cmd.Parameters.Add(new SqliteParameter { Value = value });
                }
                // The connection is opened only after all parameters are bound, and the using
                // block closes it even when the command throws.
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询，返回结果集；values依次作为语句中?参数的值
        /// </summary>
        public static DataTable ExecuteDataTable(string sql, params object[] values)
        {
            using (SqliteConnection conn = new SqliteConnection(ConnectionString))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(sql, conn))
            {
                foreach (object value in values)
                {
                    adapter.SelectCommand.Parameters.Add(new SqliteParameter { Value = value });
                }
                DataTable table = new DataTable();
                // Fill opens and closes the connection itself, so no explicit Open is needed.
                adapter.Fill(table);
                return table;
            }
        }
    }
}
