/*
 * Builds one result header row and hands it to dasInstrItem for saving. The constructor loads an
 * empty table carrying the ZL_InsResult columns. A caller then sets the properties, calls Add to
 * replace the table contents with a single row, and calls SaveToDB, which returns a count and the
 * saved row's task ID. FindFTaskID is a separate lookup that reads one value by instrument, result
 * ID and date.
 */
using System;
using System.Data;
namespace TorneBex
{
    class ClassLis_Ins_Result
    {
        /// <summary>历史结果</summary>
        public DataTable dtLis_Ins_Result;
        /// <summary>
        /// Each instance owns its own data-access object; every query and save in this class goes
        /// through it.
        /// </summary>
        private dasInstrItem cdasInstrItem = new dasInstrItem();
        private string _fInstrID;
        private string _fSample;
        private string _fResultID;
        private string _fNumber;
        private string _fDate;
        private string _fRemark;
        private bool _fValidity;
        private DateTime _fDateTime;
        private string _fSampleSort;
        private string _fType;
        private string _fOperator;
        private bool _fTransFlag;
        private string _fRXD;
        private float _fHeat;
        private float _fXYDepth;
        private int _fHaemoglobin;

        public string FInstrID
        {
            get { return _fInstrID; }
            set { _fInstrID = value; }
        }
        public string FSample
        {
            get { return _fSample; }
            set { _fSample = value; }
        }
        public string FResultID
        {
            get { return _fResultID; }
            set { _fResultID = value; }
        }
        public string FNumber
        {
            get { return _fNumber; }
            set { _fNumber = value; }
        }
        public string FDate
        {
            get { return _fDate; }
            set { _fDate = value; }
        }
        public string FRemark
        {
            get { return _fRemark; }
            set { _fRemark = value; }
        }
        public bool FValidity
        {
            get { return _fValidity; }
            set { _fValidity = value; }
        }
        public DateTime FDateTime
        {
            get { return _fDateTime; }
            set { _fDateTime = value; }
        }
        public string FSampleSort
        {
            get { return _fSampleSort; }
            set { _fSampleSort = value; }
        }
        public string FType
        {
            get { return _fType; }
            set { _fType = value; }
        }
        public string FOperator
        {
            get { return _fOperator; }
            set { _fOperator = value; }
        }
        public bool FTransFlag
        {
            get { return _fTransFlag; }
            set { _fTransFlag = value; }
        }
        public string FRXD
        {
            get { return _fRXD; }
            set { _fRXD = value; }
        }
        public float FHeat
        {
            get { return _fHeat; }
            set { _fHeat = value; }
        }
        public float FXYDepth
        {
            get { return _fXYDepth; }
            set { _fXYDepth = value; }
        }
        public int FHaemoglobin
        {
            get { return _fHaemoglobin; }
            set { _fHaemoglobin = value; }
        }
        /// <summary>
        /// FInstrID and strDate are stored but are not used by the schema query below.
        /// </summary>
        public ClassLis_Ins_Result(string FInstrID, string strDate)
        {
            dtLis_Ins_Result = new DataTable();
            dtLis_Ins_Result.TableName = "Lis_Ins_Result";
            _fInstrID = FInstrID;
            _fDate = strDate;
            // The condition 1=2 is never true, so the query returns no rows, only the column
            // layout that Add's column names depend on.
            string strSql = "SELECT * from ZL_InsResult where 1=2";
            LoadDTbySql(strSql);
        }

        /// <summary>
        /// The returned table replaces the field, so the TableName set in the constructor is only
        /// on the discarded table.
        /// </summary>
        public DataTable LoadDTbySql(string strSql)
        {
            dtLis_Ins_Result = cdasInstrItem.GetTableBySql(strSql);
            return dtLis_Ins_Result;
        }
        public string FindFTaskID(string FInstrID, string FSampleCode, string FDateTime)
        {
            // Nulls become empty strings and each single quote is doubled before being embedded,
            // so an ID of O'K is sent as O''K.
            string strSql = "select FTaskID from Lis_Ins_Result where FInstrID='" + (FInstrID ?? "").Replace("'", "''") + "' and FResultID='" + (FSampleCode ?? "").Replace("'", "''") + "' and FDate='" + (FDateTime ?? "").Replace("'", "''") + "'";
            return cdasInstrItem.ExecuteScalar(strSql);
        }
        /// <summary>
        /// The task ID comes back through the out parameter; ResultMag treats a return other than
        /// 1, or an empty ID, as failure.
        /// </summary>
        public int SaveToDB(out string strTaskID)
        {
            return cdasInstrItem.SaveLis_Ins_Result(dtLis_Ins_Result, out strTaskID);
        }
        public string Add()
        {
            // Clearing first keeps exactly one row in the table, so each SaveToDB writes only the
            // latest Add.
            dtLis_Ins_Result.Clear();
            DataRow drNew = dtLis_Ins_Result.NewRow();
            // Only six properties are copied; FSample, FDate, FRemark and the remaining values
            // never reach the row.
            drNew["ZInsID"] = FInstrID;
            drNew["ZResultID"] = FResultID;
            drNew["ZValidity"] = FValidity;
            drNew["ZDateTime"] = FDateTime;
            drNew["ZType"] = FType;
            drNew["ZFlag"] = FTransFlag;
            dtLis_Ins_Result.Rows.Add(drNew);
            return "";
        }
    }
}
