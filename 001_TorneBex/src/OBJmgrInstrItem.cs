using System.Collections.Generic;
using System.Data;

namespace TorneBex
{
    class OBJmgrInstrItem
    {
        private dasInstrItem dasInstrItem = new dasInstrItem();
        private List<classInstrItem> _lstInstrItem = new List<classInstrItem>();
        public OBJmgrInstrItem()
        {
            FillLstInstrItem();
        }
        public List<classInstrItem> lstInstrItems
        {
            get { return _lstInstrItem; }
            set { _lstInstrItem = value; }
        }
        private void FillLstInstrItem()
        {
            DataSet dsInstrItem = dasInstrItem.GetInstrItems();
            int iRow = dsInstrItem.Tables[0].Rows.Count;
            for (int i = 0; i < iRow; i++)
            {
                DataRow draa = dsInstrItem.Tables[0].Rows[i];
                classInstrItem objInstrItem = new classInstrItem();
                objInstrItem.FID = draa["ZItemID"].ToString();
                objInstrItem.FName = draa["ZItemName"].ToString();
                objInstrItem.FTestWaveLength = "";
                objInstrItem.FRefWaveLength = "";
                if (!(draa.IsNull("ZPosFormula")))
                {
                    objInstrItem.FPositiveFormula = draa["ZPosFormula"].ToString();
                }
                if (!(draa.IsNull("ZWeakPosFormula")))
                {
                    objInstrItem.FWeakPositiveFormula = draa["ZWeakPosFormula"].ToString();
                }
                objInstrItem.FEffective = "";
                if (!(draa.IsNull("ZCuttofFormula")))
                {
                    objInstrItem.FCutoffFormula = draa["ZCuttofFormula"].ToString();
                }
                if (!(draa.IsNull("ZPosLow")))
                {
                    objInstrItem.FPositiveLow = draa["ZPosLow"].ToString();
                }
                if (!(draa.IsNull("ZPosHigh")))
                {
                    objInstrItem.FPositiveHigh = draa["ZPosHigh"].ToString();
                }
                if (!(draa.IsNull("ZNegLow")))
                {
                    objInstrItem.FFeminineLow = draa["ZNegLow"].ToString();
                }
                if (!(draa.IsNull("ZNegHigh")))
                {
                    objInstrItem.FFeminineHigh = draa["ZNegHigh"].ToString();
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
                objInstrItem.WhichRow = i;
                _lstInstrItem.Add(objInstrItem);
            }
        }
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
