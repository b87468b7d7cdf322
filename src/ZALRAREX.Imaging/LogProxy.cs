/*
 * Appends one tab-separated error line, stamped with the local time, to error.log in the startup
 * folder, creating the file on first write.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace ZALRAREX.Imaging
{
    public static class LogProxy
    {
        /// <summary>
        /// 将错误写入程序目录下的 error.log：时间、位置、方法、标题或代码、异常信息
        /// </summary>
        public static void AddErrorLog(string source, string method, string caption, string message)
        {
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), source, method, caption, message);
            File.AppendAllText(Path.Combine(Application.StartupPath, "error.log"), line + Environment.NewLine);
        }
    }
}
