/*
 * Plain data holder for one image belonging to a decoded sample, delivered in the ItemImgResults
 * list of the decode-end event; each property just reads or writes its backing field with no
 * checks.
 */
namespace ZL_DecodeInterface
{
    /// <summary>
    /// 项目图片结果
    /// </summary>
    public class ItemImgResult
    {
        private string _FImgType;
        /// <summary>
        /// 图片类型
        /// </summary>
        public string FImgType
        {
            set { _FImgType = value; }
            get { return _FImgType; }
        }
        private string _FImgNmae;
        /// <summary>
        /// 图片名称
        /// </summary>
        public string FImgNmae
        {
            set { _FImgNmae = value; }
            get { return _FImgNmae; }
        }
        private int _FOrder;
        /// <summary>
        /// 图片排序
        /// </summary>
        public int FOrder
        {
            set { _FOrder = value; }
            get { return _FOrder; }
        }
        /// <summary>
        /// The raw image bytes; the array is stored and returned by reference, so later changes to
        /// it are visible to every holder.
        /// </summary>
        private byte[] _FImg;
        /// <summary>
        /// 图片
        /// </summary>
        public byte[] FImg
        {
            set { _FImg = value; }
            get { return _FImg; }
        }
        private string _FRemark;
        /// <summary>
        /// 图片备注
        /// </summary>
        public string FRemark
        {
            set { _FRemark = value; }
            get { return _FRemark; }
        }
    }
}
