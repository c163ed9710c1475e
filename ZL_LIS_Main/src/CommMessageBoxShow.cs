/*
 * Static helpers that show a modal message box with the given text and caption. Errors and
 * information get an OK button only, and questions get Yes and No, whose DialogResult is returned
 * so the caller can branch on it.
 */
using System.Windows.Forms;

namespace ZL_LIS_Main
{
    /// <summary>
    /// 通用提示框
    /// </summary>
    public class CommMessageBoxShow
    {
        public static void ShowErrorMessage(string strText, string strCaption)
        {
            MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowQuestionMessage(string strText, string strCaption)
        {
            return MessageBox.Show(strText, strCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public static void ShowCommonMessage(string strText, string strCaption)
        {
            MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
