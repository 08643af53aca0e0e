/*
 * Wraps one open SQLite connection: the constructor opens it right away, ExecuteQuery and
 * ReadFullTable run SQL on it and hand back a reader, and CloseSqlConnection or Dispose closes it
 * once.
 */
using System;
using Mono.Data.Sqlite;

namespace XPlugin.Data.SQLite
{
    // SQLite 数据库访问：打开数据库文件，执行 SQL，读整张表
    public class DbAccess : IDisposable
    {
        private SqliteConnection connection;

        public string Path { get; private set; }

        // path: 数据库文件路径（不存在时新建）
        public DbAccess(string path)
        {
            Path = path;
            // Version=3 selects the SQLite 3 file format; the path is spliced into the connection
            // string as is.
            connection = new SqliteConnection("Data Source=" + path + ";Version=3;");
            connection.Open();
        }

        public SqliteConnection Connection
        {
            get { return connection; }
        }

        // 执行 SQL（可含多条语句），返回最后结果的读取器
        public SqliteDataReader ExecuteQuery(string sql)
        {
            SqliteCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            return cmd.ExecuteReader();
        }

        public SqliteDataReader ReadFullTable(string tableName)
        {
            // Double quotes in the name are doubled so it stays one quoted identifier: my"t
            // becomes "my""t".
            return ExecuteQuery("SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"");
        }

        public void CloseSqlConnection()
        {
            // The null check makes repeated closes harmless; after closing, Connection returns
            // null.
            if (connection != null)
            {
                connection.Close();
                connection.Dispose();
                connection = null;
            }
        }

        public void Dispose()
        {
            CloseSqlConnection();
        }
    }
}
