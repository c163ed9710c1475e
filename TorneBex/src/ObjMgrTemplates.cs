/*
 * Keeps an in-memory list of template objects built from the ZL_ZALNORENTemplate rows and ties each
 * object to its source row by index. The constructor loads all templates. Edits raised by a
 * template are written back into its row, AddTemplate appends both an object and a new row, and
 * DelTemplate removes both. WhichRow on each object is the only link between the list and the
 * DataTable, so list and table positions must stay in step.
 */
namespace TorneBex
{
    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Windows.Forms;

    class ObjMgrTemplates
    {
        private  List<classTemplate> _lstTemplate = new List<classTemplate>();
        private DataSet dsTemplate;
        private dasInstrItem dasInstrItem = new dasInstrItem();

        public List<classTemplate> lstTemplates
        {
            get { return _lstTemplate; }
            set { _lstTemplate = value; }
        }
         public ObjMgrTemplates()
        {
            FilllstTemplate();
        }

        private void FilllstTemplate()
        {
            dsTemplate = dasInstrItem.GetTemplate();
            // Rows arrive ordered by template name, so k is both the list position and the table
            // row index kept in WhichRow.
            for (int i = dsTemplate.Tables[0].Rows.Count, k = 0; k < i; k++)
            {
                DataRow Row = dsTemplate.Tables[0].Rows[k];

                classTemplate vItem = new classTemplate();

                String  strTemplateid;
                strTemplateid = Row["ZID"].ToString();

                vItem.FBoardID = strTemplateid;
                vItem.FName = Row["ZTemplateName"].ToString();
                vItem.FStatus = true;

                // Subscribes so that edits to this object are pushed into its DataSet row.
                vItem.OnEdited += new Edited(UpdateClassToDs);
                vItem.WhichRow = k;
                _lstTemplate.Add(vItem);
            }
        }

        /// <summary>
        /// Writes the sender's FName into ZTemplateName of the row at its WhichRow. The sender
        /// must be a classTemplate or the cast throws.
        /// </summary>
        public void UpdateClassToDs(object Sender, string ColumnName)
		{
			//控件的修改值类与数据集对应
			classTemplate Model = (classTemplate)Sender;
			int whichRow = Model.WhichRow;

            dsTemplate.Tables[0].Rows[whichRow]["ZTemplateName"] = Model.FName;
        }

        public void SaveToDB()
        {
            dasInstrItem.SaveTemplate();
        }

        public String AddTemplate(string Name,DataTable dtCurr)
        {
            //添加模板类
            classTemplate vItem = new classTemplate();

            String strTemplateid;
            // A new Guid in upper case with the hyphens removed, giving a 32-character hex id.
            strTemplateid = Guid.NewGuid().ToString().ToUpper().Replace("-", "");

            vItem.FBoardID = strTemplateid;


            vItem.FName = Name;
            vItem.FStatus = true;
            // The table's row count before adding (deleted rows stay in it until saved) is the index the new row gets.
            vItem.WhichRow = dsTemplate.Tables[0].Rows.Count;
            _lstTemplate.Add(vItem);
            //在模板表中新增一条记录
            DataRow newRow;
            newRow = dsTemplate.Tables[0].NewRow();
            newRow["ZID"] = vItem.FBoardID;
            newRow["ZTemplateName"] = vItem.FName;
            newRow["ZStatus"] = vItem.FStatus;
            dsTemplate.Tables[0].Rows.Add(newRow);
            vItem.OnEdited += new Edited(UpdateClassToDs);

            return strTemplateid;
        }

        public void DelTemplate(string strFBoardID)
        {
            // Only the first template with a matching id is removed. No match leaves both list and
            // table unchanged.
            classTemplate index = _lstTemplate.Find(delegate(classTemplate t) { return t.FBoardID == strFBoardID; });

            if (index != null)
            {
                _lstTemplate.Remove(index);
                DataRow row;

                row = dsTemplate.Tables[0].Rows[index.WhichRow];
                row.Delete();
            }
        }

    }
}
