/*
 * Checks through SqlClient how the SQL Server at Server handles the statement shapes the LIS code
 * sends. These are begin/end batches that return @@IDENTITY, several inserts in one command with
 * and without semicolons, image parameters, datetime literals and convert style 112, errors for a
 * missing table, and top with order by. Each run creates its own randomly named table, so repeated
 * runs do not collide.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace LIS.Tests
{
    /// <summary>SQL Server 替身 (tests/run.sh 启动于 127.0.0.1,1433) 经 SqlClient 的行为</summary>
    public class SqlServerStandInTests
    {
        /// <summary>
        /// Db.Open uses the same address, so these checks and the test data go to one server.
        /// </summary>
        public const string Server = "127.0.0.1,1433";

        private static SqlConnection Open(string db)
        {
            var c = new SqlConnection("User ID=sa;Password=lis;Initial Catalog=" + db + ";Data Source=" + Server);
            c.Open();
            return c;
        }

        private static object Scalar(SqlConnection c, string sql, params SqlParameter[] ps)
        {
            using (var cmd = new SqlCommand(sql, c)) { cmd.Parameters.AddRange(ps); return cmd.ExecuteScalar(); }
        }

        private static int NonQuery(SqlConnection c, string sql, params SqlParameter[] ps)
        {
            using (var cmd = new SqlCommand(sql, c)) { cmd.Parameters.AddRange(ps); return cmd.ExecuteNonQuery(); }
        }

        [Fact]
        public void Batches_Identity_RowCounts_Bytes_Dates_Errors()
        {
            // "T" plus eight hex characters from a GUID gives a valid table name that is distinct
            // for each run.
            string t = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var c = Open("LIS_StandInTest"))
            {
                NonQuery(c, "create table " + t + " (ZID int IDENTITY(1,1) NOT NULL, ZName varchar(50), ZTime datetime, ZImg image, ZNum int)");
                // The first batch uses semicolons and the second does not. Both must return the
                // new identity as the scalar, which is 1 and then 2 because the table is fresh and
                // declared IDENTITY(1,1).
                object id1 = Scalar(c, "begin insert into " + t + "(ZName) values ('a'); select ZID from " + t + " where ZID=@@IDENTITY ; end ;");
                object id2 = Scalar(c, "begin insert into " + t + "(ZName) values ('b') select ZID from " + t + " where ZID=@@IDENTITY end");
                Assert.Equal(1, id1);
                Assert.Equal(2, id2);

                // ExecuteNonQuery sums the rows affected across all three inserts in the command:
                // 1 + 1 + 1 = 3.
                Assert.Equal(3, NonQuery(c, "insert into " + t + "(ZName,ZNum) values ('c',1) insert into " + t + "(ZName,ZNum) values ('d',2); insert into " + t + "(ZName,ZNum) values ('e',3)"));

                // Random(1) produces the same 10000 bytes every run. They go through an Image
                // parameter and must come back byte for byte.
                byte[] img = new byte[10000];
                new Random(1).NextBytes(img);
                var p = new SqlParameter("@img_data", SqlDbType.Image) { Value = img };
                Assert.Equal(1, NonQuery(c, "insert into " + t + "(ZName,ZImg) values (@name,@img_data)", p, new SqlParameter("@name", "img")));
                Assert.Equal(img, (byte[])Scalar(c, "select ZImg from " + t + " where ZName='img'"));

                // DateTime.Now.ToString() uses the current culture's format, so the server must
                // parse that literal. The range query from today to tomorrow then finds only the
                // 'now' row, because the other row is older and rows with no ZTime never match.
                NonQuery(c, "insert into " + t + "(ZName,ZTime) values ('now','" + DateTime.Now.ToString() + "')");
                NonQuery(c, "insert into " + t + "(ZName,ZTime) values ('old','2001-01-01')");
                var ds = new DataSet();
                new SqlDataAdapter("select ZName,ZTime from " + t + " where ZTime >= '" + DateTime.Now.ToString("yyyy-MM-dd") + "' and ZTime < '" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "'", c).Fill(ds);
                Assert.Single(ds.Tables[0].Rows);
                Assert.Equal("now", ds.Tables[0].Rows[0]["ZName"]);
                Assert.IsType<DateTime>(ds.Tables[0].Rows[0]["ZTime"]);
                // Style 112 of convert gives yyyyMMdd, which must equal the client's date for the
                // row just written.
                Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), Scalar(c, "select convert(varchar(8),ZTime,112) from " + t + " where ZName='now'"));

                // A missing table must surface as SqlException. The following query on the same
                // connection still has to work: ZNum values greater than 1 are 2 and 3, so top 1
                // ordered ascending gives 2.
                Assert.Throws<SqlException>(() => NonQuery(c, "insert into NoSuchTable(a) values (1)"));
                Assert.Equal(2, Scalar(c, "select top 1 ZNum from " + t + " where ZNum>1 order by ZNum"));
            }
        }
    }
}
