/*
 * Prepares the registry setting and the database through two helpers before any window opens, then
 * runs Form1 as the main window on this STA thread.
 */
using System;
using System.IO;
using System.Windows.Forms;
using quadabex.Util;

namespace quadabex
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 浏览器模拟版本按本程序的exe名称写入
            SetRegister.SetReg(Path.GetFileName(Application.ExecutablePath));
            // 数据库放在程序旁的data文件夹
            SqlUtil.CheckDataBase(Path.Combine(Application.StartupPath, "data"));
            Application.EnableVisualStyles();
            // Must be called before any window is created, which is why both calls come before new
            // Form1.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
