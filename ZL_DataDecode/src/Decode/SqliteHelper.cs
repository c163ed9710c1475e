/*
 * Runs SQL against the SQLite file InstrDecode.db3 in the application base directory using
 * System.Data.SQLite. The overloads that take only SQL text or a connection string create a
 * connection and set the password before PrepareCommand opens it. They then run the statement and
 * dispose the connection on return. Overloads that take a connection or transaction use the
 * caller's and leave closing it to the caller. ExecuteReader hands its connection to the reader it
 * returns, and ExecuteAdapter fills a DataSet from a query.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace Decode
{
    /// <summary>
    /// SQLite数据库操作类
    /// </summary>
    public class SqliteHelper
    {
        /// <summary>
        /// 密码
        /// </summary>
        private string pwd = "<SQLITE_PASSWORD>";
        /// <summary>
        /// 数据库路径
        /// </summary>
        private string path = AppDomain.CurrentDomain.BaseDirectory + "InstrDecode.db3";
        /// <summary>
        /// 构造函数
        /// </summary>
        public SqliteHelper()
        {

        }
        /// <summary>
        /// 连接串
        /// </summary>
        public string ConnString
        {
            // Pooling=true lets closed connections be reused from the pool, and
            // FailIfMissing=false lets Open create the file when it does not exist, so a first run
            // starts with an empty database.
            get
            {
                return "Data Source=" + path + ";Pooling=true;FailIfMissing=false";
            }
        }
        /// <summary>
        /// 执行增、删、改操作
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>受影响的行数</returns>
        public int ExecuteNonQuery(string cmdText)
        {

            // Text-only form: it uses ConnString with no parameters, so the statement runs in its
            // own connection and its own transaction.
            return ExecuteNonQuery(ConnString, cmdText);
        }

        /// <summary>
        /// 执行增、删、改操作
        /// </summary>
        /// <param name="cmd">SQLiteCommand 对象</param>
        public int ExecuteNonQuery(SQLiteCommand cmd)
        {
            // Runs a command the caller has already filled in, keeping its text and parameters;
            // the connection is disposed on return, while the caller still owns and disposes cmd.
            int result = 0;
            using (SQLiteConnection conn = new SQLiteConnection(ConnString))
            {
                conn.SetPassword(this.pwd);
                PrepareCommand(cmd, conn, null, cmd.CommandText, null);
                result = cmd.ExecuteNonQuery();
            }
            return result;
        }


        /// <summary>
        /// 执行增、删、改操作
        /// </summary>
        /// <param name="trans">事务</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        public int ExecuteNonQuery(SQLiteTransaction trans, string cmdText, params SQLiteParameter[] parameters)
        {
            int result = 0;
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                // Runs on the transaction's connection and attaches the command to that
                // transaction; committing or rolling back is left to the caller.
                PrepareCommand(cmd, trans.Connection, trans, cmdText, parameters);
                result = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
            }
            return result;

        }


        /// <summary>
        /// 执行增、删、改操作
        /// </summary>
        /// <param name="connString">连接字符串</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        public int ExecuteNonQuery(string connString, string cmdText, params SQLiteParameter[] parameters)
        {

            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                conn.SetPassword(this.pwd);
                // The connection-taking overload below opens the connection and wraps the
                // statement in a transaction; disposing conn here closes it once that overload
                // returns.
                return ExecuteNonQuery(conn, cmdText, parameters);
            }
        }


        /// <summary>
        /// 执行增、删、改操作
        /// </summary>
        /// <param name="connection">连接</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        public int ExecuteNonQuery(SQLiteConnection connection, string cmdText, params SQLiteParameter[] parameters)
        {
            int result = 0;
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                PrepareCommand(cmd, connection, null, cmdText, parameters);
                // BeginTransaction needs an open connection, which is why it comes after
                // PrepareCommand.
                using (DbTransaction trans = connection.BeginTransaction()) //出错时未提交的事务随释放回滚
                {
                    result = cmd.ExecuteNonQuery();
                    trans.Commit();
                }
                cmd.Parameters.Clear();
            }

            return result;

        }
        /// <summary>
        /// 执行查询，并返回查询所返回的结果集合中第一行第一列,忽略其他列或行。
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <returns>object</returns>
        public object ExecuteScalar(string cmdText)
        {
            return ExecuteScalar(ConnString, cmdText);
        }

        /// <summary>
        /// 执行查询，并返回查询所返回的结果集合中第一行第一列,忽略其他列或行。
        /// </summary>
        /// <param name="connString">连接字符串</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public object ExecuteScalar(string connString, string cmdText)
        {

            using (SQLiteConnection conn = new SQLiteConnection(connString))
            {
                conn.SetPassword(this.pwd);
                return ExecuteScalar(conn, cmdText);
            }
        }

        /// <summary>
        /// 执行查询，并返回查询所返回的结果集合中第一行第一列,忽略其他列或行。
        /// </summary>
        /// <param name="connection">连接</param>
        /// <param name="cmdText">SQL语句</param>
        /// <returns></returns>
        public object ExecuteScalar(SQLiteConnection connection, string cmdText)
        {
            object result;
            using (SQLiteCommand cmd = new SQLiteCommand())
            {
                // ExecuteScalar returns null when the query yields no rows, so callers must allow
                // for null as well as DBNull.
                PrepareCommand(cmd, connection, null, cmdText);
                result = cmd.ExecuteScalar();
            }
            return result;
        }

        /// <summary>
        /// 查询SQL,主要用于条件查询
        /// </summary>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        /// <returns></returns>
        public SQLiteDataReader ExecuteReader(string cmdText, params SQLiteParameter[] parameters)
        {

            return ExecuteReader(ConnString, cmdText, parameters);
        }

        /// <summary>
        /// 执行查询，并返回一个可读的DataReader
        /// </summary>
        /// <remarks>
        /// 使用完毕后必须关闭datareader
        /// </remarks>
        /// <param name="connString">连接字符串</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        public SQLiteDataReader ExecuteReader(string connString, string cmdText, params SQLiteParameter[] parameters)
        { 
            // The connection is not disposed here: CommandBehavior.CloseConnection closes it when
            // the returned reader is closed, so the caller must close the reader; if preparing or
            // executing throws, the catch closes the connection and rethrows.
            SQLiteConnection conn = new SQLiteConnection(connString);
            conn.SetPassword(this.pwd);
            SQLiteCommand cmd = new SQLiteCommand();
            try
            {
                PrepareCommand(cmd, conn, null, cmdText, parameters);
                SQLiteDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return reader;

            }
            catch
            {
                conn.Close();
                throw;
            }
        }


        /// <summary>
        /// 准备执行命令 
        /// </summary>
        /// <param name="cmd">DbCommand 对象</param>
        /// <param name="conn">DbConnection 对象</param>
        /// <param name="trans">DbTransaction 对象</param>
        /// <param name="cmdText">SQL语句</param>
        /// <param name="parameters">参数列表</param>
        private void PrepareCommand(SQLiteCommand cmd, SQLiteConnection conn, SQLiteTransaction trans, string cmdText, params SQLiteParameter[] parameters)
        {
            // Opening only a connection that is not already open lets caller-opened connections
            // and their transactions be used as they are.
            if (conn.State != ConnectionState.Open) conn.Open();

            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            if (trans != null) cmd.Transaction = trans;
            // A null or empty parameter array adds nothing, which the text-only overloads rely on.
            if (parameters != null && parameters.Length > 0)
            {
                cmd.Parameters.AddRange(parameters);
            }

        }

        /// <summary>
        /// The adapter opens and closes the connection during Fill; the returned DataSet holds one
        /// table per result set, which is why callers read Tables[0].
        /// </summary>
        internal DataSet ExecuteAdapter(string strGetNoTransSql)
        {

            DataSet ds = new DataSet();

            using (SQLiteConnection conn = new SQLiteConnection(this.ConnString))
            {
                conn.SetPassword(this.pwd);
                using (SQLiteDataAdapter da = new SQLiteDataAdapter(strGetNoTransSql, conn))
                {
                    da.Fill(ds);
                }
            }
            return ds;
        }


    }
}
