/*
 * Static helpers around one SQLite file holding the IMMsgRecord message table. GetDBFilePath must
 * run first: it fixes the shared connection string and creates the file and table if they are
 * absent. Every other helper opens its own connection from that string. Writes run inside a
 * transaction, and queries return a reader, a table, a scalar or the schema list.
 */
namespace EvneTra
{
    using System.Data;
    using System.Data.SQLite;
    using System.IO;

    public class SQLiteDBHelper
    {
        /// <summary>
        /// Shared by all callers; it stays empty until GetDBFilePath sets it.
        /// </summary>
        private static string m_connectionString = string.Empty;

        public static string ConnectionString
        {
            get
            {
                return m_connectionString;
            }

            set
            {
                m_connectionString = value;
            }
        }

        public static bool GetDBFilePath(string dbFilePath)
        {
            // The path is joined by plain concatenation, so the directory must end with a
            // separator: "db\" gives "db\IMMsgRecord.db".
            string dbFileName = dbFilePath + "IMMsgRecord.db";
            // Set before the try, so the string stays set even if creation fails.
            ConnectionString = "Data Source=" + dbFileName + ";Version=3;";
            try
            {
                if (!File.Exists(dbFileName))
                {
                    CreateDatabase(dbFileName);
                }

                if (!JudgeTableIsExist())
                {
                    CreateTable();
                }
            }
            catch
            {
                // Any exception from creating the file or table is reported as false.
                return false;
            }

            return true;
        }

        public static void CreateDatabase(string dbFileName)
        {
            SQLiteConnection.CreateFile(dbFileName);
        }

        public static bool JudgeTableIsExist()
        {           
            using (var tempConnection = new SQLiteConnection(ConnectionString))
            {
                tempConnection.Open();
                using (var command = new SQLiteCommand(tempConnection))
                {
                    // Counts the tables named IMMsgRecord in the schema; exactly one means the
                    // table exists.
                    command.CommandText = "SELECT COUNT(*) FROM sqlite_master where type='table' and name='IMMsgRecord';";
                    int num = System.Convert.ToInt32(command.ExecuteScalar());
                    if (num == 1)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public static void CreateTable()
        {
            string sql = "create table IMMsgRecord (id bigint,szsenddevid varchar(32),szsenduserid varchar(32),szconfid varchar(32),szrecvdevid varchar(32),szrecvuserid varchar(32),szsendtime datetime,imsgtype int,stmsgcontent varchar(512),icombmsgorder int)";
            using (SQLiteConnection tempConnection = new SQLiteConnection(ConnectionString))
            {
                tempConnection.Open();
                using (SQLiteCommand command = new SQLiteCommand(tempConnection))
                {
                    command.CommandText = sql;
                    command.ExecuteNonQuery();                   
                }   
            }
        }

        /// <summary>
        /// 操作数据库中的数据
        /// </summary>
        /// <param name="sql">T-SQL语句</param>
        /// <param name="parameters">T-SQL语法中使用的参数</param>
        /// <returns>执行命令所影响的行数</returns>
        public static int ExecuteNonQuery(string sql, params SQLiteParameter[] parameters)
        {
            int result = 0;            
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                // The statement runs in its own transaction and is committed only after it
                // completes; if it throws, disposing the uncommitted transaction rolls it back.
                using (var transaction = connection.BeginTransaction())
                {
                    using (SQLiteCommand command = new SQLiteCommand(connection))
                    {
                        command.CommandText = sql;
                        // A null parameter array is allowed and adds nothing.
                        if (parameters != null)
                        {
                            command.Parameters.AddRange(parameters);
                        }

                        result = command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
            }
            
            return result;
        }

        /// <summary>
        /// 读取相关数据
        /// </summary>
        /// <param name="sql">T-SQL语句</param>
        /// <param name="parameters">T-SQL语法中使用的参数</param>
        /// <returns>返回一个SQLiteDataReader对象</returns>
        public static SQLiteDataReader ExecuteReader(string sql, params SQLiteParameter[] parameters)
        {
            // The connection is not disposed here: CloseConnection ties it to the returned reader,
            // so the caller must close or dispose the reader to release it.
            SQLiteConnection connection = new SQLiteConnection(ConnectionString);
            SQLiteCommand cmd = new SQLiteCommand(sql, connection);
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }

            connection.Open();
            return cmd.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
        }

        /// <summary>
        /// 从数据源查询数据并保存到DataTable
        /// </summary>
        /// <param name="sql">Query sql</param>
        /// <param name="parameters">sql parameters</param>  
        /// <returns>返回DataTable对象</returns>
        public static DataTable ExecuteDataTable(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    if (parameters != null)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    // Fill opens and closes the connection itself, which is why it is never opened
                    // here.
                    SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
                    DataTable result = new DataTable();
                    adapter.Fill(result); 

                    return result;
                }
            }
        }

        /// <summary>
        /// 执行一个查询并返回查询结果
        /// </summary>
        /// <param name="sql">Query sql</param>
        /// <param name="parameters">sql parameters</param> 
        /// <returns>返回查询结果第一行第一列的值</returns>
        public static object ExecuteScalar(string sql, params SQLiteParameter[] parameters)
        {
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                using (SQLiteCommand command = new SQLiteCommand(sql, connection))
                {
                    if (parameters != null)
                    {
                        command.Parameters.AddRange(parameters);
                    }
                    connection.Open();
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    return command.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// 获取数据库中的表信息
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public static DataTable GetSchema()
        {
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                // Lists the database's tables; the table stays usable after the connection closes.
                DataTable dt = connection.GetSchema("TABLES");
                connection.Close();                

                return dt;
            }
        }
    }
}
