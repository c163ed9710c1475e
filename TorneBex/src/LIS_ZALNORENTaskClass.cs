/*
 * Holds a plain set of values: ten strings and one DateTime, each behind a get/set property with
 * no checks or logic. Nothing in the class reads, validates or persists the values. Any meaning or
 * formatting rules for them belong to whatever code fills and reads the object.
 */
using System;
namespace TorneBex
{
    class LIS_ZALNORENTaskClass
    {
        private string _fInstrID;
        private string _fName;
        private string _fReagent;
        private string _fItem;
        private string _fBC;
        private string _fNC;
        private string _fPC;
        private string _fCutoff;
        private DateTime _fDateTime;
        private string _fRXD;
        private string _fRemark;

        #region==属性==
        public string FInstrID
        {
            get { return _fInstrID; }
            set { _fInstrID = value; }
        }
        public string FName
        {
            get { return _fName; }
            set { _fName = value; }
        }
        public string FReagent
        {
            get { return _fReagent; }
            set { _fReagent = value; }
        }
        public string FItem
        {
            get { return _fItem; }
            set { _fItem = value; }
        }
        public string FBC
        {
            get { return _fBC; }
            set { _fBC = value; }
        }
        public string FNC
        {
            get { return _fNC; }
            set { _fNC = value; }
        }
        public string FPC
        {
            get { return _fPC; }
            set { _fPC = value; }
        }
        public string FCutoff
        {
            get { return _fCutoff; }
            set { _fCutoff = value; }
        }
        public DateTime FDateTime
        {
            get { return _fDateTime; }
            set { _fDateTime = value; }
        }
        public string FRXD
        {
            get { return _fRXD; }
            set { _fRXD = value; }
        }
        public string FRemark
        {
            get { return _fRemark; }
            set { _fRemark = value; }
        }
        #endregion
       /// <summary>
       /// After construction every string is null and FDateTime is DateTime.MinValue until a caller
       /// sets them.
       /// </summary>
       public LIS_ZALNORENTaskClass() { }

        
    }
}
