/*
 * Keeps an in-memory list of template well objects built from ZL_ZALNORENTemplate_Detail. Callers can
 * add wells, list the wells of one template, and delete them. Each object records its row index in
 * the loaded detail table in WhichRow, which is how deletion finds the row to mark. The
 * constructor loads everything, and adding with mode 1 also appends matching rows to that table.
 */
namespace TorneBex
{
    using System.Data;
    using System.Collections.Generic;
    using System.Windows.Forms;

    class ObjMgrTemplateDetails
    {
         private List<classTemplateDetail> _lstTemplateDetail = new List<classTemplateDetail>();//保存数据类（即待测项目集合）
        private DataSet dsTemplateDetail;
        private dasInstrItem dasInstrItem=new dasInstrItem();

        public List<classTemplateDetail> lstTemplateDetail
        {
            get { return _lstTemplateDetail; }
            set { _lstTemplateDetail = value; }
        }
         public ObjMgrTemplateDetails()
        {
            FilllstTemplateDetail();
        }

        /// <summary>
        /// 从数据集中取得模板明细,在构造函数中被调用
        /// </summary>
        private void FilllstTemplateDetail()
        {
            dsTemplateDetail = this.dasInstrItem.GetTemplateDetail();
            DataTable dt=dsTemplateDetail.Tables[0];

            // Mode 0 with no board id builds objects only, each with WhichRow equal to its row
            // index.
            FilllstTemplateDetail(dt, "", 0);
        }

        /// <summary>
        /// 从数据集中取得模板明细
        /// </summary>
        public void FilllstTemplateDetail(DataTable dtCurr, string strFBoardID, int iAddMode)
        {
            // Any exception stops the loop with a message, and the objects and rows already
            // added stay.
            try
            {
                int i = dtCurr.Rows.Count;
                int vCnt;
                // In mode 1 the new rows go after the existing ones, so numbering starts at the
                // current row count. For example, with 10 rows loaded, three new wells get
                // WhichRow 10, 11 and 12, matching the rows appended below.
                if (iAddMode == 1) vCnt = dsTemplateDetail.Tables[0].Rows.Count;
                else vCnt = 0;

                for (int k = 0; k < i; k++)
                {
                    DataRow Row = dtCurr.Rows[k];

                    // A row with no ZTemplateID gets the board id written into the caller's
                    // table, and that value then becomes the object's FBoardID.
                    if (Row.IsNull("ZTemplateID"))
                    {
                        Row["ZTemplateID"] = strFBoardID;
                    }
                    

                    classTemplateDetail vItem = new classTemplateDetail();

                    vItem.FBoreID = Row["ZID"].ToString();
                    vItem.FBoardID = Row["ZTemplateID"].ToString();
                    vItem.FSampleCode = Row["ZSampleCode"].ToString();
                    vItem.FItemID = "";
                    vItem.FBoreCode = Row["ZHole"].ToString();
                    vItem.FRowsCode = Row["ZRow"].ToString();
                    vItem.FColumnCode = Row["ZColumn"].ToString();
                    vItem.WhichRow = vCnt + k;

                    _lstTemplateDetail.Add(vItem);

                    if (iAddMode == 1)
                    {
                        DataRow newRow;
                        newRow = dsTemplateDetail.Tables[0].NewRow();
                        newRow["ZID"] = vItem.FBoreID;
                        newRow["ZTemplateID"] = vItem.FBoardID;
                        newRow["ZSampleCode"] = vItem.FSampleCode;
                        newRow["FItemID"] = "";
                        newRow["ZHole"] = vItem.FBoreCode;
                        newRow["ZRow"] = vItem.FRowsCode;
                        newRow["ZColumn"] = vItem.FColumnCode;
                        dsTemplateDetail.Tables[0].Rows.Add(newRow);
                    }
                }
                this.dasInstrItem.SaveTemplateDetail();
            }
            catch (System.Exception ex)
            { 
                MessageBox.Show("模板明细保存失败" + "\r\n" + ex.Message, "提示");
            }
        }

        public List<classTemplateDetail> GetChildDetail(string BoardID)
        {
            List<classTemplateDetail> lstTemplateDetail = new List<classTemplateDetail>();

            // An empty list triggers a full reload from the database first.
            if (_lstTemplateDetail.Count == 0)
            {
                FilllstTemplateDetail();
            }

            // Returns the same objects held in the main list, in load order. No match gives an
            // empty list.
            foreach (classTemplateDetail s in _lstTemplateDetail)
            {
                if (s.FBoardID == BoardID)
                {
                    lstTemplateDetail.Add(s);
                }
            }

            return lstTemplateDetail;
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveToDB()
        {
            dasInstrItem.SaveTemplateDetail();
        }

        public void DelTemplateDetail(string strFBoardID)
        {
            List<classTemplateDetail> ListClassTemplateDetail = GetChildDetail(strFBoardID);

            DataRow row;
            foreach (classTemplateDetail TempateDetail in ListClassTemplateDetail)
            {
                _lstTemplateDetail.Remove(TempateDetail);
                // Uses the row index stored when the object was created. Delete marks a loaded row
                // as deleted and leaves it in the table at that position.
                row = dsTemplateDetail.Tables[0].Rows[TempateDetail.WhichRow];
                row.Delete();
            }
        }

    }
}
