/*
 * Builds one result detail row and hands it to dasInstrItem for saving. The constructor ignores
 * both arguments and loads an empty table carrying the ZL_InsResult_Detailed columns. A caller
 * sets the properties, calls Add to replace the table contents with a single row, and then calls
 * SaveToDB. The saved row is linked to its header through FTaskID.
 */
using System;
using System.Data;
namespace TorneBex
{
    class ClassLis_Ins_Result_Detail
    {
        /// <summary>历史结果详细</summary>
        public DataTable dtLis_Ins_Result_Detail;
        private dasInstrItem cdasInstrItem = new dasInstrItem();
        private string _fID;
        private string _fTaskID;
        private string _fItem;
        private int _fNumber;
        private string _fValue;
        private int _fStatus;
        private DateTime _fTime;
        private string _fOD;
        private string _fCutoff;

        public string FID
        {
            get { return _fID; }
            set { _fID = value; }
        }
        public string FTaskID
        {
            get { return _fTaskID; }
            set { _fTaskID = value; }
        }
        public string FItem
        {
            get { return _fItem; }
            set { _fItem = value; }
        }
        public int FNumber
        {
            get { return _fNumber; }
            set { _fNumber = value; }
        }
        public string FValue
        {
            get { return _fValue; }
            set { _fValue = value; }
        }
        public int FStatus
        {
            get { return _fStatus; }
            set { _fStatus = value; }
        }
        public DateTime FTime
        {
            get { return _fTime; }
            set { _fTime = value; }
        }
        public string FOD
        {
            get { return _fOD; }
            set { _fOD = value; }
        }
        public string FCutoff
        {
            get { return _fCutoff; }
            set { _fCutoff = value; }
        }
        public ClassLis_Ins_Result_Detail(string FInstrID, string strDate)
        {
            dtLis_Ins_Result_Detail = new DataTable();
            dtLis_Ins_Result_Detail.TableName = "Lis_Ins_Result_Detail";
            string strSql = "SELECT * from ZL_InsResult_Detailed where 1=2";
            // Because 1=2 is never true, only the column layout is fetched, and the column names
            // used in Add must exist in it.
            LoadDTbySql(strSql);
        }

        public DataTable LoadDTbySql(string strSql)
        {
            dtLis_Ins_Result_Detail = cdasInstrItem.GetTableBySql(strSql);
            return dtLis_Ins_Result_Detail;
        }

        /// <summary>
        /// Returns FID when a row with that FID exists; quotes are doubled and null becomes an
        /// empty string first.
        /// </summary>
        public string FindFTaskResult(string FID)
        {
            string strSql = "select FID from Lis_Ins_Result_Detail where FID='" + (FID ?? "").Replace("'", "''") + "'";
            return cdasInstrItem.ExecuteScalar(strSql);
        }
        /// <summary>
        /// Returns the count reported by SaveLis_Ins_Result_Detail; ResultMag adds these counts
        /// together across wells.
        /// </summary>
        public int SaveToDB()
        {
           return cdasInstrItem.SaveLis_Ins_Result_Detail(dtLis_Ins_Result_Detail);
        }
        public void Add()
        {
            // Clearing keeps a single row, so a reused instance saves only its latest values.
            dtLis_Ins_Result_Detail.Clear();
            DataRow drNew =dtLis_Ins_Result_Detail.NewRow();
            // FID and FTime are not copied, and FCutoff goes into the column spelled ZCuttof.
            drNew["ZInsResultID"]=FTaskID;
            drNew["ZItemCode"]=FItem;
            drNew["ZNumber"]=FNumber;
            drNew["ZValue"]=FValue;
            drNew["ZStatus"]=FStatus;
            drNew["ZOD"]=FOD;
            drNew["ZCuttof"]=FCutoff;
            dtLis_Ins_Result_Detail.Rows.Add(drNew);
        }
    }
}
