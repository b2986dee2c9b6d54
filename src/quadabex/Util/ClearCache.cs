using System.Diagnostics;

namespace quadabex.Util
{
    public class ClearCache
    {

        /// <summary>
        /// 清除临时文件
        /// </summary>
        public static void DelCache()
        {
            // Flag 2 clears only the browser's temporary files.
            RunCmd("RunDll32.exe InetCpl.cpl,ClearMyTracksByProcess 2");
        }
        /// <summary>
        /// 清除所有
        /// </summary>
        public static void DelCacheAll()
        {
            // Flag 255 clears all browsing data at once.
            RunCmd("RunDll32.exe InetCpl.cpl,ClearMyTracksByProcess 255");
        }
        /// <summary>
        /// 运行CMD命令
        /// </summary>
        /// <param name="cmd"> 命令 </param>
        private static void RunCmd(string cmd)
        {
            Process p = new Process();
            p.StartInfo.FileName = "cmd.exe";
            p.StartInfo.UseShellExecute = false;        //是否使用操作系统shell启动   
            p.StartInfo.RedirectStandardInput = true;   //接受来自调用程序的输入信息   
            p.StartInfo.RedirectStandardOutput = true;  //由调用程序获取输出信息   
            p.StartInfo.RedirectStandardError = true;   //重定向标准错误输出   
            p.StartInfo.CreateNoWindow = true;          //不显示程序窗口

            // The method returns right after sending the command; it does not wait for cmd to
            // finish. The process and its pipes are released once cmd has exited.
            p.EnableRaisingEvents = true;
            p.Exited += (sender, e) => p.Dispose();
            p.Start();//启动程序   

            //向cmd窗口发送输入信息
            p.StandardInput.WriteLine(cmd);
            // Sending exit lets cmd close once the command has run.
            p.StandardInput.WriteLine("exit");
        }
    }
}
