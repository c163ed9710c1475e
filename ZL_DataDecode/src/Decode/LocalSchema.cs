/*
 * Creates the four tables of the local decode cache: raw received data, and decode results with
 * their detail and image rows linked by ZTaskID.
 */
namespace Decode
{
    /// <summary>
    /// 本地缓存库 InstrDecode.db3 的表: 接收数据, 解码结果及其明细和图像; 不存在时建立
    /// </summary>
    public static class LocalSchema
    {
        public static void Apply(SqliteHelper OpSqlite)
        {
            // "if not exists" makes repeated calls harmless; tables that already exist keep their
            // current columns.
            OpSqlite.ExecuteNonQuery(
                "create table if not exists ZL_ReceiveData (ID integer primary key autoincrement, DateReceive text, DataReceive text);" +
                "create table if not exists ZL_DecodeResult (ZTaskID text primary key, ZInstrID text, ZResultID text, ZDateTime text, ZValidity integer, ZType text, ZStatus integer, ZCreatTime text, ZSendTime text);" +
                "create table if not exists ZL_Result_Detail (ZID text primary key, ZTaskID text, ZItem text, ZValue text, ZTime text, ZCreateTime text);" +
                "create table if not exists ZL_Result_Img (ZImgID text primary key, ZTaskID text, ZImgName text, ZImgOrder text, ZImgType text, ZImg blob);");
        }
    }
}
