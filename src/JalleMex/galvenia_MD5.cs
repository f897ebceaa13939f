/*
 * Hashes a string's bytes, taken with Encoding.Default, to MD5 and returns 32 lowercase hex
 * characters; BitConverter gives pairs like "AB-01", so the dashes are stripped.
 */
using System;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;
using LitJson;

namespace JalleMex
{
    //  md5 加密
    public class galvenia_MD5
    {
        public galvenia_MD5()
        {
        }
        public static string MD5(string encryptString)
        {
            byte[] getByte = System.Text.Encoding.Default.GetBytes(encryptString);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(getByte);
            string getString = BitConverter.ToString(hash);
            getString = getString.Replace("-", string.Empty);
            return getString.ToLower();
        }
    }
}
