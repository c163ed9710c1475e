/*
 * The reader's serial port: settings (PortName, BaudRate, Parity, DataBits, StopBits) from
 * ZymaseSetting.txt. Received text is raised through OnReceivedData from a reading thread, since
 * Mono's SerialPort raises no DataReceived.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace LIS.IO
{
    public class SerialPortControl
    {
        public delegate void dlgtSerialPortReceiveDataEventHandler(object Sender, string Data);
        public event dlgtSerialPortReceiveDataEventHandler OnReceivedData;

        private SerialPort port;
        private Thread reader;

        public SerialPortControl(string strInstrID)
        {
            port = new SerialPort("", 9600, Parity.None, 8, StopBits.One);
            string strFile = Environment.CurrentDirectory + "\\ZymaseSetting.txt";
            if (!File.Exists(strFile)) return;
            foreach (string strRow in File.ReadAllLines(strFile))
            {
                string[] strValue = strRow.Split('=');
                if (strValue.Length != 2) continue;
                switch (strValue[0].Trim())
                {
                    case "PortName": port.PortName = strValue[1].Trim(); break;
                    case "BaudRate": port.BaudRate = int.Parse(strValue[1]); break;
                    case "Parity": port.Parity = (Parity)Enum.Parse(typeof(Parity), strValue[1].Trim()); break;
                    case "DataBits": port.DataBits = int.Parse(strValue[1]); break;
                    case "StopBits": port.StopBits = (StopBits)Enum.Parse(typeof(StopBits), strValue[1].Trim()); break;
                }
            }
        }

        /// <summary>
        /// 打开串口, 失败时返回异常
        /// </summary>
        public Exception OpenPort()
        {
            try
            {
                port.ReadTimeout = 200;
                port.Open();
                reader = new Thread(ReadLoop) { IsBackground = true };
                reader.Start();
                return null;
            }
            catch (Exception ex)
            {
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
                    if (n > 0) OnReceivedData?.Invoke(this, port.Encoding.GetString(buffer, 0, n));
                }
                catch (TimeoutException) { }
                catch (Exception) { break; }
            }
        }

        public void SendDataToPort(string strData, int iSleepTime)
        {
            port.Write(strData);
            if (iSleepTime > 0) Thread.Sleep(iSleepTime);
        }

        public void ClosePort()
        {
            if (port.IsOpen) port.Close();
        }
    }
}
