/*
 * Deletes every file or subdirectory directly under the given log directory that was last written
 * more than seven whole days ago, showing an error dialog for each entry that fails and for any
 * failure outside the loop.
 */
namespace LIS
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    internal class DelLogFiles
    {
        public void DelFiles(string Logdir)
        {
            FileSystemInfo expression;
            DirectoryInfo info;
            DateTime time;
            TimeSpan span;
            FileSystemInfo info5;
            Exception exception;
            try
            {
                expression = new DirectoryInfo(Logdir);
                if (!expression.Exists)
                {
                    return;
                }
                info = expression as DirectoryInfo;
                if (info == null)
                {
                    return;
                }
                // Files and subdirectories come back together, without recursion; calling Delete()
                // with no arguments throws on a non-empty subdirectory, so that entry is reported
                // and kept.
                FileSystemInfo[] fileSystemInfos = info.GetFileSystemInfos();
                // The current time is read once, so every entry is compared against the same
                // moment.
                time = DateTime.Now;
                span = new TimeSpan();
                FileSystemInfo[] infoArray2 = fileSystemInfos;
                int index = 0;
                while (index < infoArray2.Length)
                {
                    info5 = infoArray2[index];
                    try
                    {
                        span = time - info5.LastWriteTime;
                        // Days counts whole days only: an entry last written 7 days 23 hours ago
                        // gives 7 and is kept, so deletion starts at 8 full days.
                        if (span.Days > 7)
                        {
                            info5.Delete();
                        }
                    }
                    catch (Exception exception1)
                    {
                        exception = exception1;
                        // Catching here reports the failing entry's name and lets the loop
                        // continue with the next entry.
                        MessageBox.Show("删除过期日志文件时出错" + info5.Name + "\r\n" + exception.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    index++;
                }
            }
            catch (Exception exception2)
            {
                exception = exception2;
                MessageBox.Show("删除过期日志文件时出错" + exception.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
