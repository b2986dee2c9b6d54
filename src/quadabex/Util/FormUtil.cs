using System.Windows.Forms;

namespace quadabex.Util
{
    /// <summary>
    /// 窗体工具类
    /// </summary>
    class FormUtil
    {
        /// <summary>
        /// 信息
        /// </summary>
        /// <param name="msg"></param>
        public static void InfoMsg(string msg)
        {
            MessageBox.Show(msg, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }


        /// <summary>
        /// 错误信息
        /// </summary>
        /// <param name="msg"></param>
        public static void ErrorMsg(string msg)
        {
            MessageBox.Show(msg, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }


        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="msg"></param>
        public static bool Confirm(string msg)
        {
            // True only when the user clicks OK; Cancel or closing the dialog gives false.
            return DialogResult.OK == MessageBox.Show(msg, "系统提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
