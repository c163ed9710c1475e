/*
 * A plain data holder for one well of a plate template, with the ids for the well and its
 * template, the sample code, the item, and the hole, row and column codes, all as strings.
 */
namespace TorneBex
{
    using System.Windows.Forms;

    class classTemplateDetail
    {
        /// <summary>
        /// ObjMgrTemplateDetails fills this from the ZID column, the board id from ZTemplateID and
        /// the bore code from ZHole.
        /// </summary>
        private string _FBoreID;//JY08102500001
        private string _FBoardID;//JY08102500001
        private string _FSampleCode;//S
        private string _FItemID;//0       

        private string _FBoreCode;//1
        private string _FRowsCode;//1
        private string _FColumnCode;//1
        private int _WhichRow;

        /// <summary>
        /// Index of this well's row in the detail DataTable that ObjMgrTemplateDetails keeps, used
        /// to find that row again for deletion.
        /// </summary>
        public int WhichRow
        {
            get { return _WhichRow; }
            set { _WhichRow = value; }
        }

        /// <summary>
        /// 波孔号
        /// </summary>
        public string FBoreID{ get { return _FBoreID; } set { _FBoreID = value; } }
        /// <summary>
        /// 模板号
        /// </summary>
        public string FBoardID { get { return _FBoardID; } set { _FBoardID = value; } }
        /// <summary>
        /// 样本编码号
        /// </summary>
        public string FSampleCode { get { return _FSampleCode; } set { _FSampleCode = value; } }
        /// <summary>
        /// 项目编码号
        /// </summary>
        public string FItemID { get { return _FItemID; } set { _FItemID = value; } }

        /// <summary>
        /// 孔位
        /// </summary>
        public string FBoreCode { get { return _FBoreCode; } set { _FBoreCode = value; } }
        /// <summary>
        /// 行位
        /// </summary>
        public string FRowsCode { get { return _FRowsCode; } set { _FRowsCode = value; } }
        /// <summary>
        /// 列位
        /// </summary>
        public string FColumnCode { get { return _FColumnCode; } set { _FColumnCode = value; } }


        public classTemplateDetail()
        {
        }

    }
}
