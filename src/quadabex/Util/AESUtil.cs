/*
 * Symmetric text encryption with a key derived from a password. Encrypt and Decrypt both pass the
 * password through generateKey, so the same password always yields the same 16-byte key, and the
 * ciphertext travels as Base64 text. Decrypt reverses Encrypt only when it is given the same
 * password.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace quadabex.Util{
		public class AESUtil
	{
		//加密文字
		public static string Encrypt(string toEncrypt, string strPassword)
		{
			strPassword = generateKey(strPassword);

			byte[] keyArray = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(strPassword);
			byte[] toEncryptArray = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(toEncrypt);
			RijndaelManaged rDel = new RijndaelManaged();
			rDel.Key = keyArray;
			rDel.Mode = CipherMode.ECB;
			rDel.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = rDel.CreateEncryptor();
			byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
			String result = Convert.ToBase64String(resultArray, 0, resultArray.Length);
			return result;
		}

		public static string Decrypt(string toDecrypt, string strPassword)
		{
			// A null input is handed back as null without decrypting.
			if (toDecrypt == null)
			{
				return toDecrypt;
			}
			strPassword = generateKey(strPassword);

			byte[] keyArray = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(strPassword);
			byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
			RijndaelManaged rDel = new RijndaelManaged();
			rDel.Key = keyArray;
			rDel.Mode = CipherMode.ECB;
			rDel.Padding = PaddingMode.PKCS7;

			ICryptoTransform cTransform = rDel.CreateDecryptor();
			byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
			return System.Text.Encoding.GetEncoding("UTF-8").GetString(resultArray);
		}

		/// <summary>
		/// Null and empty passwords are each replaced by a different fixed string, so the two cases
		/// produce different keys.
		/// </summary>
		private static string generateKey(string str)
		{
			if (str == null)
			{
				str = "defaultpassword";
			}
			else
			{
				if (str.Length < 1)
				{
					str = "emptypassword";
				}
			}
			MD5 mm = new MD5CryptoServiceProvider();
			byte[] data = System.Text.Encoding.GetEncoding("UTF-8").GetBytes(str);
			data = mm.ComputeHash(data);
			mm.Clear();

			string ret = Convert.ToBase64String(data);

			while (ret.Length < 16)
			{
				ret += "%";
			}

			if (ret.Length > 16)
			{
                // An MD5 hash is 16 bytes and its Base64 form is 24 characters, so index is
                // (24-16)/2 = 4 and the key is characters 4 to 19, which gives sixteen ASCII
                // bytes, an AES-128 key.
                int index = (ret.Length - 16) / 2;
                ret = ret.Substring(index, 16);
			}

			return ret;
		}
	}

}
