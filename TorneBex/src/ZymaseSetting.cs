/*
 * Holds static settings for grading enzyme immunoassays: whether results may be edited, the three
 * result labels the grader returns and compares against, and some instrument strings.
 */
namespace TorneBex
{
    /// <summary>
    /// 酶免配置项
    /// </summary>
    public class ZymaseSetting
    {
        public static bool CanModifyResult = false;
        public static string NegResult = "(-)阴性";
        public static string PosResult = "(+)阳性";
        public static string WeakResult = "(±)弱阳性";

        public static string SendMsg;
        public static string InstrID;
        public static string InstrControlDll;
        public static string wavelengths;

        /// <summary>
        /// 读取程序目录下 ZymaseSetting.txt 的一项 (键=值), 没有时为空
        /// </summary>
        public static string GetSetting(string strKey)
        {
            string strFile = System.Environment.CurrentDirectory + "\\ZymaseSetting.txt";
            if (!System.IO.File.Exists(strFile)) return "";
            foreach (string strRow in System.IO.File.ReadAllLines(strFile))
            {
                string[] strValue = strRow.Split('=');
                if (strValue.Length == 2 && strValue[0].Trim() == strKey) return strValue[1].Trim();
            }
            return "";
        }
    }
}
