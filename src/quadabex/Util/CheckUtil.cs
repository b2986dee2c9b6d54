/*
 * Form input checks: the phone, e-mail and pattern tests return false for null or empty input, and
 * CheckText also shows an error and focuses the box.
 */
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace quadabex.Util
{
    class CheckUtil
    {
        public static bool IsMobile(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return false;
            }
           // Requires eleven digits starting with 1 and a second digit of 3, 4, 5, 7 or 8; for
           // example, 13812345678 passes and 16012345678 fails.
           bool isOK=Regex.IsMatch(val, @"^1(3|4|5|7|8)\d{9}$");
           return isOK;
        }
        
        public static bool IsEmail(string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }
            // Return true if strIn is in valid e-mail format.
            return Regex.IsMatch(strIn, @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }

        /**
         * 验证正则表达式
         */ 
        public  static bool CheckRegular( string str, string reg)
        {
            // The pattern is not anchored here, so a match anywhere in str counts unless reg
            // itself uses ^ and $.
            return !string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(reg) && Regex.IsMatch(str, reg);
        }
        /**
         * 检测文本框
         */ 
        public  static bool CheckText(TextBox txt,string msg)
        {
            // Only an exactly empty Text fails; text made only of spaces passes.
            if (txt.Text == "")
            {
                FormUtil.ErrorMsg(msg+"不能为空");
                txt.Focus();
                return false;
            }
            return true;
        }
    }
}
