/*
 * Stores a fixed DWORD under the given executable name in the current user's browser-emulation
 * feature-control key and its Wow6432Node copy.
 */
using Microsoft.Win32;

//操作浏览器版本注册表
namespace quadabex.Util {
	/// <summary>
	/// 操作浏览器版本注册表
	/// </summary>  
	class SetRegister {
		public SetRegister() {
		}

		/// <summary>
		/// 写入浏览器模拟版本（固定为8000）
		/// </summary>
		/// <param name="exename">.exe文件名称，如果是Web浏览器是iexplore.exe</param>
		public static void SetReg(string exename) {
			// Any registry error is swallowed silently; if the first write fails, the second is
			// skipped.
			try {
				//高级浏览器模拟
				string strSubKey = "Software\\Microsoft\\Internet Explorer\\Main\\FeatureControl\\FEATURE_BROWSER_EMULATION";
				// CreateSubKey creates the key if absent; an existing entry for this name is
				// overwritten.
				using(Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKey)) {

					key1.SetValue(exename, 8000, Microsoft.Win32.RegistryValueKind.DWord);
                    key1.Close();
				}
				//Wow6432Node
				strSubKey = "Software\\Wow6432Node\\Microsoft\\Internet Explorer\\MAIN\\FeatureControl\\FEATURE_BROWSER_EMULATION";
				using(Microsoft.Win32.RegistryKey key1 = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubKey)) {

					key1.SetValue(exename, 8000, Microsoft.Win32.RegistryValueKind.DWord);
                    key1.Close();
				}
			} catch { }
		}
	}


}
