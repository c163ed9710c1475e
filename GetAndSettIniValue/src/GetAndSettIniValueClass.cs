/*
 * Reads and writes INI keys through the Win32 kernel32 private-profile functions. The constructor
 * stores the file path and creates an empty file if none exists, and WriteIni and GetIni then pass
 * that stored path to the native write and read calls.
 */
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;

namespace GetAndSettIniValue
{
    public class GetAndSettIniValueClass
    {
        /// <summary>
        /// Set only in the constructor; every read and write uses this path.
        /// </summary>
        private string IniFilePath;
       
        #region 写Ini文件,即对应PrivateProfile里四个参数，相当于一个通信协议
        /// <summary>  
        /// WritePrivateProfileString(BookConfig,ShelfID,inputShelfID,IniFile 

        /// 把目标资料写入指定档.getPath, 是目标档所在之路径.  
        /// lpApplicationName, 程式名称.  
        /// lpKeyName, 键名称.   
        /// lpString, 写入键名称的值.   
        /// lpFileName, 目标档名称.  
        /// </summary>  
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        /// <summary>
        ///  写ini档，传入小节名称，键名和对应值，以及Ini文件路径
        /// </summary>
        /// <param name="Section">具体的小节名称</param>
        /// <param name="Key">key值</param>
        /// <param name="KeyValue">value值</param>
        /// <returns>是否成功写入</returns>
        public int WriteIni(string Section, string Key, string KeyValue)
        {
            // Stays 0 unless the native write reports success.
            int Flag = 0;
            long temp = WritePrivateProfileString(Section, Key, KeyValue, this.IniFilePath);
            // A nonzero result from the native call means the write succeeded, so the method
            // returns 1, otherwise 0.
            if (temp != 0)
                Flag = 1;
            // Sends the raw native result to the trace listeners, whatever its value.
            Trace.WriteLine(temp.ToString());
            return Flag;
        }
        #endregion

        #region 读Ini文件，即对应PrivateProfile里四个参数，相当于一个通信协议
        /// <summary>  
        /// getString(BookConfig,ShelfID," ",allData,50,IniFile
        /// 到指定档读取资料.  
        /// lpApplicationName, 要读取值之键所属程式.  
        /// lpKeyName, 键名称.  
        /// lpDefault, 当找不到标的资料时设定一个预设值.  
        /// lpReturnedString, 储存读取结果之缓冲区.  
        /// nSize, lpReturnedString 最大可读取之字元数.  
        /// getPath, 目标档所在之路径. 
        /// </summary>  
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName,
           string lpDefault, StringBuilder lpReturnedString, int nSize, string getPath);

        /// <summary>
        /// 获取ini配置文件的内容，需要传入小节名称，键名
        /// </summary>
        /// <param name="section">具体的小节名称</param>
        /// <param name="key">键名</param>
        public string   GetIni(string section, string key)
        {
            // Holds at most 255 characters; the native call cuts longer values to fit, leaving
            // room for its terminating null.
            StringBuilder sb = new StringBuilder(255);
            // The empty default and the ignored return count mean a missing section, a missing key
            // and an empty value all come back as "".
            GetPrivateProfileString(section, key, "", sb, 255, this.IniFilePath);

            return sb.ToString();
        }
        #endregion

        #region 构造函数
         /// <summary>
         /// 构造方法，既用于给路径赋值，也用于判断文件是否存在，若不存在则新建文件
         /// </summary>
         /// <param name="IniFileName">路径名称</param>
        public GetAndSettIniValueClass(string IniFileName)
        {
            this.IniFilePath = IniFileName;
            if (!File.Exists(this.IniFilePath))
                {
                 // File.Create leaves its stream open, so it is disposed at once to close the new
                 // empty file before the native calls open it.
                 File.Create(IniFilePath).Dispose();
                }
        }
        #endregion
    }
}
