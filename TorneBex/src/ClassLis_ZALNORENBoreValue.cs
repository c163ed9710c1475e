/*
 * Collects per-well results from a plate read and persists them in one batch. A caller sets the
 * properties for one well, then calls AddBoreValue, which copies them into a new row of an
 * in-memory table. The caller repeats this for each well and finally calls SaveToDB, which passes
 * the whole table to dasInstrItem. Properties must be set before each AddBoreValue call, because a
 * row takes whatever values the properties hold at that moment.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TorneBex {
    class ClassLis_ZALNORENBoreValue {
        /// <summary>
        /// Named Lis_ZALNORENBoreValue, with one string column per property; rows build up here between
        /// AddBoreValue calls and are never removed in this class.
        /// </summary>
        DataTable dtLis_ZALNORENBoreValue;

        private string _fboreid;
        /// <summary>
        /// 孔ID
        /// </summary>
        public string FBoreID {
            get { return _fboreid; }
            set { _fboreid = value; }
        }
        private string _ftaskid;
        /// <summary>
        /// 任务ID
        /// </summary>
        public string FTaskID {
            get { return _ftaskid; }
            set { _ftaskid = value; }
        }
        private string _fborecode;
        /// <summary>
        /// 每个测试项目上传时发送端的唯一ID
        /// </summary>
        public string FBoreCode {
            get { return _fborecode; }
            set { _fborecode = value; }
        }
        private string _frowscode;
        /// <summary>
        /// 条孔编码
        /// </summary>
        public string FRowsCode {
            get { return _frowscode; }
            set { _frowscode = value; }
        }
        private string _fcolumncode;
        /// <summary>
        /// 条中孔数
        /// </summary>
        public string FColumnCode {
            get { return _fcolumncode; }
            set { _fcolumncode = value; }
        }
        private string _fResult;
        /// <summary>
        /// 检测结果
        /// </summary>
        public string FResult {
            get { return _fResult; }
            set { _fResult = value; }
        }
        private string _fod;
        /// <summary>
        /// 期间采集的光密度值
        /// </summary>
        public string FOD {
            get { return _fod; }
            set { _fod = value; }
        }
        private string _fcutoff;
        /// <summary>
        /// 实际临界值
        /// </summary>
        public string FCutoff {
            get { return _fcutoff; }
            set { _fcutoff = value; }
        }
        private string _fsamplecode;
        /// <summary>
        /// 测试项目标准序列号
        /// </summary>
        public string FSampleCode {
            get { return _fsamplecode; }
            set { _fsamplecode = value; }
        }
        private string _ftype;
        /// <summary>
        /// 测试项目类型
        /// </summary>
        public string FType {
            get { return _ftype; }
            set { _ftype = value; }
        }
        /// <summary>
        /// Used only by SaveToDB, to persist the buffered table.
        /// </summary>
        dasInstrItem cdasInstrItem = new dasInstrItem();
        public ClassLis_ZALNORENBoreValue() {
            dtLis_ZALNORENBoreValue = new DataTable();
            dtLis_ZALNORENBoreValue.TableName = "Lis_ZALNORENBoreValue";
            // All columns are strings, so OD and cutoff are stored exactly as the text the caller
            // set, with no numeric parsing here.
            dtLis_ZALNORENBoreValue.Columns.Add("FBoreID", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FTaskID", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FBoreCode", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FRowsCode", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FColumnCode", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FResult", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FOD", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FCutoff", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FSampleCode", System.Type.GetType("System.String"));
            dtLis_ZALNORENBoreValue.Columns.Add("FType", System.Type.GetType("System.String"));
        }

        public void AddBoreValue() {
            DataRow drNew = dtLis_ZALNORENBoreValue.NewRow();
            // Each row gets a fresh GUID with its hyphens removed (32 hex characters) as its key,
            // so any value set through FBoreID is never written.
            string strNewGuid = Guid.NewGuid().ToString().Replace("-", "");
            drNew["FBoreID"] = strNewGuid;
            // The remaining fields copy the current property values. These persist across calls,
            // so a field that is not reassigned before the next AddBoreValue repeats in the next
            // row.
            drNew["FTaskID"] = this._ftaskid;

            drNew["FBoreCode"] = this._fborecode;
            drNew["FRowsCode"] = this._frowscode;
            drNew["FColumnCode"] = this._fcolumncode;
            drNew["FResult"] = this._fResult;
            drNew["FOD"] = this._fod;
            drNew["FCutoff"] = this._fcutoff;
            drNew["FSampleCode"] = this._fsamplecode;
            drNew["FType"] = this._ftype;

            dtLis_ZALNORENBoreValue.Rows.Add(drNew);
        }

        public int SaveToDB() {
            // Returns the integer from SaveLis_ZALNORENBoreValue unchanged. The table is not cleared,
            // so each call passes every row added since construction.
            return cdasInstrItem.SaveLis_ZALNORENBoreValue(this.dtLis_ZALNORENBoreValue);
        }
    }
}
