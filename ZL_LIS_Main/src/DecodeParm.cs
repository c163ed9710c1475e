namespace ZL_LIS_Main
{
    /// <summary>
    /// 数据库连接与解码参数
    /// </summary>
    public class DecodeParm
    {
        public string strUseID;
        public string strPassword;
        public string strDatabaseName;
        public string strDataSource;
        /// <summary>仪器ID</summary>
        public string strInstrID;
        /// <summary>急诊样本号偏移</summary>
        public int intStatSamplenosub;
        /// <summary>样本号补零长度</summary>
        public int Nolen;
    }
}
