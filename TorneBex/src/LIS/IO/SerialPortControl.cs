/*
 * The reader's serial port: settings (PortName, BaudRate, Parity, DataBits, StopBits) from
 * ZymaseSetting.txt. Received text is raised through OnReceivedData from a reading thread, since
 * Mono's SerialPort raises no DataReceived.
 */
using System;
using System.IO.Ports;
using System.Threading;
using TorneBex;

namespace LIS.IO
{
    /// <summary>
    /// The reading thread is started only by OpenPort, and ClosePort lets that thread end.
    /// </summary>
    public class SerialPortControl
    {
        public delegate void dlgtSerialPortReceiveDataEventHandler(object Sender, string Data);
        public event dlgtSerialPortReceiveDataEventHandler OnReceivedData;

        private SerialPort port;
        private Thread reader;

        /// <summary>
        /// Parity and StopBits are parsed as enum member names, such as "None" or "One". The other
        /// numbers use int.Parse, which throws on text that is not a number.
        /// </summary>
        public SerialPortControl(string strInstrID)
        {
            port = new SerialPort(ZymaseSetting.GetSetting("PortName"), int.Parse(ZymaseSetting.GetSetting("BaudRate")),
                (Parity)Enum.Parse(typeof(Parity), ZymaseSetting.GetSetting("Parity")), int.Parse(ZymaseSetting.GetSetting("DataBits")),
                (StopBits)Enum.Parse(typeof(StopBits), ZymaseSetting.GetSetting("StopBits")));
        }

        /// <summary>
        /// 打开串口, 失败时返回异常
        /// </summary>
        public Exception OpenPort()
        {
            try
            {
                // The 200 ms timeout makes Read return regularly, so the loop can see IsOpen
                // become false after ClosePort.
                port.ReadTimeout = 200;
                port.Open();
                reader = new Thread(ReadLoop) { IsBackground = true };
                reader.Start();
                return null;
            }
            catch (Exception ex)
            {
                // Errors are returned rather than thrown, and null means the port opened and the
                // reading thread started.
                return ex;
            }
        }

        private void ReadLoop()
        {
            byte[] buffer = new byte[4096];
            while (port.IsOpen)
            {
                try
                {
                    int n = port.Read(buffer, 0, buffer.Length);
                    // The handler runs on the reading thread. One chunk can hold only part of a
                    // reply, decoded with the port's Encoding.
                    if (n > 0) OnReceivedData?.Invoke(this, port.Encoding.GetString(buffer, 0, n));
                }
                catch (TimeoutException) { }
                catch (Exception) { break; }
            }
        }

        public void SendDataToPort(string strData, int iSleepTime)
        {
            port.Write(strData);
            // The sleep blocks the caller after each write to give the reader time to answer.
            if (iSleepTime > 0) Thread.Sleep(iSleepTime);
        }

        public void ClosePort()
        {
            if (port.IsOpen) port.Close();
        }
    }
}
