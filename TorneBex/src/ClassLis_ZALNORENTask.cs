/*
 * Builds task rows in memory and hands them to the cdasInstrItem data-access object for loading
 * and saving. Callers set the properties, then call AddZALNORENTask to copy them into a new row of
 * a private DataTable. SaveToDB later passes that whole table to cdasInstrItem. FillTask swaps the
 * table for the one cdasInstrItem returns, so whichever table is current at save time is the one
 * written. The parameter and result methods pass their arguments straight through to cdasInstrItem
 * and share no state with the task table.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace TorneBex
{
    class ClassLis_ZALNORENTask
    {
        /// <summary>
        /// Filled with rows by AddZALNORENTask and replaced outright by FillTask, so rows added
        /// before a FillTask call are dropped and never reach SaveToDB.
        /// </summary>
        DataTable dtLis_ZALNORENTask;

        public string FInstrID
        {
            // Read from ZymaseSetting at each access, so each added row takes whatever instrument
            // id is current at that moment.
            get { return ZymaseSetting.InstrID; ; }
        }

        private string _fName;

        public string FName
        {
            get { return _fName; }
            set { _fName = value; }
        }

        private string _fReagent;

        public string FReagent
        {
            get { return _fReagent; }
            set { _fReagent = value; }
        }

        private string _fItem;

        public string FItem
        {
            get { return _fItem; }
            set { _fItem = value; }
        }
        
        private string _fBC;

        public string FBC
        {
            get { return _fBC; }
            set { _fBC = value; }
        }

        private string _fNC;

        public string FNC
        {
            get { return _fNC; }
            set { _fNC = value; }
        }

        private string _fPC;

        public string FPC
        {
            get { return _fPC; }
            set { _fPC = value; }
        }

        private string _fCutoff;

        public string FCutoff
        {
            get { return _fCutoff; }
            set { _fCutoff = value; }
        }

        /// <summary>
        /// If never set, this keeps DateTime.MinValue, and AddZALNORENTask still writes that value
        /// into the string-typed FDateTime column.
        /// </summary>
        private DateTime _fDateTime;

        public DateTime FDateTime
        {
            get { return _fDateTime; }
            set { _fDateTime = value; }
        }
        
        private string _fRXD;

        public string FRXD
        {
            get { return _fRXD; }
            set { _fRXD = value; }
        }
        
        private string _fRemark;

        public string FRemark
        {
            get { return _fRemark; }
            set { _fRemark = value; }
        }

        /// <summary>
        /// Single data-access instance per object, used by every load and save method here.
        /// </summary>
        public dasInstrItem cdasInstrItem = new dasInstrItem();

        /// <summary>
        /// The create and update columns are defined but never set by AddZALNORENTask, so they stay
        /// DBNull in new rows. FDateTime is declared as a string column even though the property is
        /// a DateTime.
        /// </summary>
        public ClassLis_ZALNORENTask()
        {
            // Creat a DataTable
            dtLis_ZALNORENTask = new DataTable();
            dtLis_ZALNORENTask.TableName = "Lis_ZALNORENTask";
            // Define columns for DataTable
            dtLis_ZALNORENTask.Columns.Add("FTaskID", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FInstrID", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FName", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FReagent", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FItem", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FBC", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FNC", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FPC", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FCutoff", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FDateTime", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FRXD", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FCreateID", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FCreate", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FCreateTime", Type.GetType("System.DateTime"));
            dtLis_ZALNORENTask.Columns.Add("FUpdateID", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FUpdate", Type.GetType("System.String"));
            dtLis_ZALNORENTask.Columns.Add("FUpdateTime", Type.GetType("System.DateTime"));
            dtLis_ZALNORENTask.Columns.Add("FRemark", Type.GetType("System.String"));
        }

        // Add Row.
        public string AddZALNORENTask()
        {
            DataRow row = dtLis_ZALNORENTask.NewRow();
            // A GUID string is 36 characters, and removing its four hyphens leaves a 32-character
            // hex id.
            string newTaskID = System.Guid.NewGuid().ToString().Replace("-","");
            row["FTaskID"] = newTaskID;
            row["FInstrID"] = FInstrID;
            row["FName"] = FName;
            row["FReagent"] = _fReagent;
            row["FItem"] = _fItem;
            row["FBC"] = _fBC;
            row["FNC"] = _fNC;
            row["FPC"] = _fPC;
            row["FCutoff"] = _fCutoff;
            row["FDateTime"] = _fDateTime;
            row["FRXD"] = _fRXD;
            row["FRemark"] = _fRemark;
            // The row exists only in memory until SaveToDB is called.
            dtLis_ZALNORENTask.Rows.Add(row);
            // The id is returned before anything is saved, so the caller can keep a reference to
            // the pending row.
            return newTaskID;
        }
        
        public DataTable FillTask(string strStartDate, string strEndDate)
        {
            // Replaces the current table rather than merging into it, and the returned table is
            // the same object that SaveToDB will later pass on.
            dtLis_ZALNORENTask = cdasInstrItem.GetLis_ZALNORENTask(strStartDate, strEndDate);
            return dtLis_ZALNORENTask;
        }

        // Save to DB
        public int SaveToDB(out string strTaskID)
        {
            // Passes the whole current table, whether it was built by AddZALNORENTask or loaded by
            // FillTask. The task id handed back to the caller comes from cdasInstrItem, not from
            // the row's FTaskID.
            return cdasInstrItem.SaveLis_ZALNORENTask(dtLis_ZALNORENTask, out strTaskID);
        }

        internal DataSet FillParameter()
        {
            return cdasInstrItem.GetParmeter();
        }

        internal int SaveResultToZALNORENValue(DataTable dt)
        {
            return cdasInstrItem.SaveResult(dt);
        }

        internal int SaveTaskToZALNORENValue(DataTable dt)
        {
            return 0;
        }

        /// <summary>
        /// Forwards the id and both averages unchanged to cdasInstrItem and returns its count.
        /// </summary>
        internal int SaveTaskToZALNORENValuebyBH(string FCSBH, double douAverageBC, double douAverageCO)
        {
            return cdasInstrItem.SaveLis_ZALNORENTaskbyBH(FCSBH, douAverageBC, douAverageCO);
        }
        
    }

}
