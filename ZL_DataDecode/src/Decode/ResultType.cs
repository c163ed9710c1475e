namespace Decode
{
    /// <summary>
    /// 结果类型类
    /// </summary>
    public class ResultType
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        private string typeID;
        /// <summary>
        /// 类型名称
        /// </summary>
        private string typeName;

        /// <summary>
        /// 类型ID
        /// </summary>
        public string TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }

        public ResultType(string cTypeID, string cTypeName)
        {
            TypeID = cTypeID;
            TypeName = cTypeName;
        }

    }
}
