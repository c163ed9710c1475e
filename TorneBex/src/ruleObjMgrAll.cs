/*
 * Brings the template, template-detail, instrument-item and sample-number managers behind one
 * object. The constructor creates all four; creating OBJmgrInstrItem queries the database for
 * items. The item and template lists are exposed by reference, not copied. Template changes update
 * both managers in memory before either one saves, and sample-number calls pass through to
 * SampleSortMgr.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
namespace TorneBex
{
    /// <summary>
    /// 各种类型对象的管理类
    /// </summary>
    class ruleObjMgrAll
    {
        private ObjMgrTemplates cObjMgrTemplates = new ObjMgrTemplates();
        private ObjMgrTemplateDetails cObjMgrTemplateDetails = new ObjMgrTemplateDetails();
        private OBJmgrInstrItem cOBJmgrInstrItem = new OBJmgrInstrItem();
        private SampleSortMgr cSampleSortMgr = new SampleSortMgr();
        private string _CurrTextBox = "";
        private List<classTemplate> _lstobjTemplate = new List<classTemplate>();
        private List<classInstrItem> _lstInstrItem = new List<classInstrItem>();

        public string CurrTextBox
        {
            set { _CurrTextBox = value; }
            get { return _CurrTextBox; }
        }
        public List<classTemplate> lstobjTemplate
        {
            get { return _lstobjTemplate; }
            set { _lstobjTemplate = value; }
        }
        public List<classInstrItem> lstInstrItems
        {
            get { return _lstInstrItem; }
            set { _lstInstrItem = value; }
        }
        public ruleObjMgrAll()
        {
            // Holds the same list objects as the managers, so in-place edits are visible through
            // both until either setter swaps the reference.
            _lstInstrItem = cOBJmgrInstrItem.lstInstrItems;
            _lstobjTemplate = cObjMgrTemplates.lstTemplates;
        }

        #region==模板管理==

        /// <summary>
        /// 新增模板 先添加新模板=>根据模板ID添加子模板
        /// </summary>
        /// <param name="Name">模板名</param>
        /// <param name="dtCurr"> 当前工作表格(DataTable)</param>
        public void AddTemplate(string Name, DataTable dtCurr)
        {
            // The new template's board ID links the detail rows, so AddTemplate must run before
            // FilllstTemplateDetail. The header is saved before the details.
            string strBoardID = cObjMgrTemplates.AddTemplate(Name, dtCurr);
            cObjMgrTemplateDetails.FilllstTemplateDetail(dtCurr, strBoardID, 1);
            cObjMgrTemplates.SaveToDB();
            cObjMgrTemplateDetails.SaveToDB();
        }
        public List<classTemplateDetail> GetChildDetail(string BoardID)
        {
            return cObjMgrTemplateDetails.GetChildDetail(BoardID);
        }
        /// <summary>
        /// 根据模板ID删除模板,及其附属子表内容
        /// </summary>
        public void DelTemplate(string strFBoardID)
        {
            // Both in-memory deletes happen before either save, and the header save comes before
            // the detail save.
            cObjMgrTemplates.DelTemplate(strFBoardID);
            cObjMgrTemplateDetails.DelTemplateDetail(strFBoardID);
            cObjMgrTemplates.SaveToDB();
            cObjMgrTemplateDetails.SaveToDB();
        }

        #endregion

        #region==样本号管理==
        /// <summary>
        /// 设置当前样本号
        /// </summary>
        public void SetCurrSampleSort(string strSampleSort)
        {
            cSampleSortMgr.SetCurrSampleSort(strSampleSort);
        }
        /// <summary>
        /// 获取当前样本手标识
        /// </summary>
        public string GetCurrSample()
        {
            return cSampleSortMgr.CurrSampleSort.SampleSort;
        }
        public string GetCurrSampleNo()
        {
            // The number is advanced before it is read, so each call returns the next number
            // rather than the current one.
            cSampleSortMgr.StepAddCurrNo();
            return cSampleSortMgr.CurrSampleSort.CurrNo;
        }
        public void ReLoadSampleNo()
        {
            cSampleSortMgr.ReLoadSampleNo();
        }
        public void SetCurrSampleNo(string strCurrNo)
        {
            cSampleSortMgr.SetCurrSampleNo(strCurrNo);
        }
        #endregion

         /// <summary>
         /// Has the same effect as setting the CurrTextBox property directly.
         /// </summary>
         public void SetCurrTextBox(string pCurrTextBox)
        {
            CurrTextBox = pCurrTextBox;
        }
    }
}
