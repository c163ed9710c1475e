/*
 * Turns the input method editor on for the given form.
 */
using System.Windows.Forms;

namespace ClsIme
{
    /// <summary>
    /// 窗体输入法设置
    /// </summary>
    public class clsIme
    {
        public static void SetIme(Form frm)
        {
            frm.ImeMode = ImeMode.On;
        }
    }
}
