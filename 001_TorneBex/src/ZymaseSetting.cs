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
    }
}
