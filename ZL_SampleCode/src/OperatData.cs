using System.Data;
using ZL_LIS_Main;

namespace ZL_SampleCode
{
    /// <summary>
    /// 检验申请的数据操作
    /// </summary>
    public class OperatData
    {
        private ConnSQL CSQL;

        public OperatData(ConnSQL csql)
        {
            CSQL = csql;
        }

        /// <summary>
        /// 申请组合的工作表 (ZL_AppGroup 的列, 无行)
        /// </summary>
        public DataSet LoadItemGroupSearch()
        {
            return CSQL.query("select * from ZL_AppGroup where 1=2");
        }

        /// <summary>
        /// 申请项目的工作表 (ZL_AppItem 的列, 无行)
        /// </summary>
        public DataSet loadItemSearch()
        {
            return CSQL.query("select * from ZL_AppItem where 1=2");
        }

        /// <summary>
        /// 第一个值的文本, 失败时为 "ERROR"
        /// </summary>
        public string exeSQLScalar(string sql)
        {
            string strValue = CSQL.exeSqlreturnValue(sql);
            return strValue == "" ? "ERROR" : strValue;
        }

        /// <summary>
        /// 影响的行数
        /// </summary>
        public int exeSQL(string sql)
        {
            return CSQL.exeSql(sql);
        }
    }
}
