/*
 * 替身: 酶标仪控制库 (stand-in for the reader's control DLL, ZALNOREN/<InstrControlDll>.dll). It
 * sends one read command (ZymaseSetting.SendMsg and the wavelength, ending in CR), gathers the
 * reader's answer up to ETX (0x03) and hands its 8 lines of 12 OD values to onTestEnd.
 */
using System;
using System.Text;

namespace TorneBex
{
    public class ZymaseReader : IZymaseImmune
    {
        public event dlgtDataEventHandler onSendcommand;
        public event dlgtDataErrorEventHandler onCommandError;
        public event dlgtTestEndEventHandler onTestEnd;
        private StringBuilder sbData = new StringBuilder();

        public int CommandCount
        {
            get { return 1; }
        }

        public void Start()
        {
            sbData.Length = 0;
            onSendcommand(this, 1, ZymaseSetting.SendMsg + " " + ZymaseSetting.wavelengths + "\r", "正在读板...", 0);
        }

        public void ReceiveData(string Data)
        {
            sbData.Append(Data);
            string strData = sbData.ToString();
            int iEnd = strData.IndexOf('\x03');
            if (iEnd < 0) return;
            sbData.Length = 0;
            string[] strRows = strData.Substring(0, iEnd).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (strRows.Length != 8)
            {
                onCommandError(this, "酶标仪返回的数据不是8行");
                return;
            }
            for (int i = 0; i < strRows.Length; i++)
            {
                strRows[i] = string.Join(" ", strRows[i].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
            }
            onTestEnd(this, "读板完成", new StringBuilder(string.Join("\n", strRows)));
        }

        public void CloseTestForm()
        {
        }
    }
}
