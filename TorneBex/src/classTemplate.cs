/*
 * Holds one plate template: its board ID, name and status, plus a list of detail rows and a row
 * index. Setting FBoardID, FName or FStatus raises OnEdited with that property's name, so a
 * listener can tell which column changed. lstDetails and WhichRow change without raising the
 * event.
 */
using System.Collections.Generic;

namespace TorneBex {
    internal class classTemplate {
        private string _FBoardID;
        public string FBoardID {
            get { return _FBoardID; }
            set { 
                _FBoardID = value;
                RaiseEdited("FBoardID");
            }
        }

        private string _FName;
        public string FName {
            get { return _FName; }
            set { 
                _FName = value;
                RaiseEdited("FName");
            }
        }

        private bool _FStatus;
        public bool FStatus {
            get { return _FStatus; }
            set { 
                _FStatus = value;
                RaiseEdited("FStatus");
            }
        }


        private List<classTemplateDetail> _lstDetails;

        public List<classTemplateDetail> lstDetails {
            get { return _lstDetails; }
            set { _lstDetails = value; }
        }

        private int _WhichRow;
        public int WhichRow {
            get { return _WhichRow; }
            set { _WhichRow = value; }
        }
        public event Edited OnEdited;
        /// <summary>
        /// The null check avoids an exception when nothing has subscribed; the handler receives
        /// this template and the column name.
        /// </summary>
        protected void RaiseEdited(string ColumnName) {
            if (OnEdited != null)
                OnEdited(this, ColumnName);
        }
    }
}
