/*
 * Holds a template DataSet and its detail DataSet. LoadbyBoarID clears both to null, whatever
 * board id it is given.
 */
namespace TorneBex
{
    using System.Data;
    using System.Windows.Forms;

    using ZL_LIS_Main;

    public class dasTempLate
    {
        //DB
        public DataSet DsTemplate;
        public DataSet DsTemplateDetail;

        public dasTempLate()
        {
            //构造函数
        }

        /// <summary>
        /// 舍弃当前已加载的模板内容
        /// </summary>
        /// <param name="strBoardID"></param>
        public void LoadbyBoarID(string strBoardID)
        {
            DsTemplate = null;
            DsTemplateDetail = null;
        }
    }
}
