/*
 * Loads every instrument item once, when the object is constructed, and serves lookups by ID
 * afterwards. The constructor reads the first table returned by dasInstrItem.GetInstrItems and
 * turns each row into a classInstrItem. A few fields come from columns, and many are set to empty
 * strings. Lookups scan the in-memory list, so database changes made after construction are not
 * seen.
 */
using System.Collections.Generic;
using System.Data;

namespace TorneBex
{
    class OBJmgrInstrItem
    {
        private dasInstrItem dasInstrItem = new dasInstrItem();
        /// <summary>
        /// The list is filled once by the constructor, and ruleObjMgrAll holds this same list
        /// reference.
        /// </summary>
        private List<classInstrItem> _lstInstrItem = new List<classInstrItem>();
        public OBJmgrInstrItem()
        {
            // Constructing this object queries the database right away.
            FillLstInstrItem();
        }
        /// <summary>
        /// The setter replaces the list that GetInstrItemByid searches; holders of the old
        /// reference keep the old list.
        /// </summary>
        public List<classInstrItem> lstInstrItems
        {
            get { return _lstInstrItem; }
            set { _lstInstrItem = value; }
        }
        private void FillLstInstrItem()
        {
            DataSet dsInstrItem = dasInstrItem.GetInstrItems();
            // Only Tables[0] is read, and any other tables in the DataSet are ignored.
            int iRow = dsInstrItem.Tables[0].Rows.Count;
            for (int i = 0; i < iRow; i++)
            {
                DataRow drItem = dsInstrItem.Tables[0].Rows[i];
                classInstrItem objInstrItem = new classInstrItem();
                // ZItemID and ZItemName are read without null checks; a DBNull value becomes an
                // empty string through ToString.
                objInstrItem.FID = drItem["ZItemID"].ToString();
                objInstrItem.FName = drItem["ZItemName"].ToString();
                objInstrItem.FTestWaveLength = "";
                objInstrItem.FRefWaveLength = "";
                // The formula and limit columns may be null; when they are, the matching property
                // is not assigned and keeps its initial value.
                if (!(drItem.IsNull("ZPosFormula")))
                {
                    objInstrItem.FPositiveFormula = drItem["ZPosFormula"].ToString();
                }
                if (!(drItem.IsNull("ZWeakPosFormula")))
                {
                    objInstrItem.FWeakPositiveFormula = drItem["ZWeakPosFormula"].ToString();
                }
                objInstrItem.FEffective = "";
                if (!(drItem.IsNull("ZCuttofFormula")))
                {
                    objInstrItem.FCutoffFormula = drItem["ZCuttofFormula"].ToString();
                }
                if (!(drItem.IsNull("ZPosLow")))
                {
                    objInstrItem.FPositiveLow = drItem["ZPosLow"].ToString();
                }
                if (!(drItem.IsNull("ZPosHigh")))
                {
                    objInstrItem.FPositiveHigh = drItem["ZPosHigh"].ToString();
                }
                if (!(drItem.IsNull("ZNegLow")))
                {
                    objInstrItem.FNegativeLow = drItem["ZNegLow"].ToString();
                }
                if (!(drItem.IsNull("ZNegHigh")))
                {
                    objInstrItem.FNegativeHigh = drItem["ZNegHigh"].ToString();
                }
                objInstrItem.FItemProperty = "";
                objInstrItem.FMoveType = "";
                objInstrItem.FTestType = "";
                objInstrItem.FZBFrequency = "";
                objInstrItem.FNullType = "";
                objInstrItem.FZBTime = "";
                objInstrItem.FTemplate = "";

                objInstrItem.FInType = "";
                objInstrItem.FReagent = "";
                // WhichRow keeps the source row index, so the third row read gets 2.
                objInstrItem.WhichRow = i;
                _lstInstrItem.Add(objInstrItem);
            }
        }
        /// <summary>
        /// Uses a linear, case-sensitive scan and returns the first item whose FID matches exactly;
        /// if none matches it returns null.
        /// </summary>
        public classInstrItem GetInstrItemByid(string FID)
        {
            classInstrItem objInstrItem = null;
            try
            {
                foreach (classInstrItem tem in _lstInstrItem)
                {
                    if (tem.FID == FID)
                    {
                        objInstrItem = tem;
                        break;
                    }
                }
            }
            catch
            {
            }
            return objInstrItem;
        }
    }
}
