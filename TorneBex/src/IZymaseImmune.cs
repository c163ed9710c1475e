/*
 * The microplate reader's control DLL (ZALNOREN/<InstrControlDll>.dll): it sends its commands
 * through onSendcommand, takes the reader's answers through ReceiveData, reports errors through
 * onCommandError and ends a read with onTestEnd and the OD table (8 lines of 12 values).
 */
using System.Text;

namespace TorneBex
{
    public delegate void dlgtDataEventHandler(object Sender, int CommandIndex, string CommandTxt, string MsgTxt, int iOnDataReceivedSleepTime);
    public delegate void dlgtDataErrorEventHandler(object Sender, string MsgTxt);
    public delegate void dlgtTestEndEventHandler(object Sender, string MsgTxt, StringBuilder ODValues);

    public interface IZymaseImmune
    {
        event dlgtDataEventHandler onSendcommand;
        event dlgtDataErrorEventHandler onCommandError;
        event dlgtTestEndEventHandler onTestEnd;
        int CommandCount { get; }
        void Start();
        void ReceiveData(string Data);
        void CloseTestForm();
    }
}
