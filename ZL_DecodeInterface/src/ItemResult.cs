/*
 * Plain data holder pairing an item identifier with its result value as text, delivered in the
 * ItemResults list of the decode-end event; the properties do no checks.
 */
namespace ZL_DecodeInterface
{
    /// <summary>
    /// 项目结果
    /// </summary>
    public class ItemResult
    {
        private string _ItemID;
        /// <summary>
        /// 项目ID
        /// </summary>
        public string ItemID
        {
            set { _ItemID = value; }
            get { return _ItemID; }
        }
        private string _ItemValue;
        /// <summary>
        /// 项目结果值
        /// </summary>
        public string ItemValue
        {
            set { _ItemValue = value; }
            get { return _ItemValue; }
        }
    }
}
