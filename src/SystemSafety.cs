/*
 * Encrypts and decrypts strings with DES (CBC mode and PKCS7 padding by default) and carries the
 * ciphertext as Base64. The key and IV are the UTF-8 bytes of the given strings, and each must
 * come to exactly 8 bytes or creating the transform throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// DES 加解密（ModulePrefs 存档用），密文为 Base64
/// </summary>
public static class SystemSafety
{
    public static string StringEncryptByDES(string text, string key, string iv)
    {
        using (DES des = DES.Create())
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] result = des.CreateEncryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)).TransformFinalBlock(data, 0, data.Length);
            return Convert.ToBase64String(result);
        }
    }

    public static string StringDecryptByDES(string text, string key, string iv)
    {
        using (DES des = DES.Create())
        {
            byte[] data = Convert.FromBase64String(text);
            // Decryption needs the same key and IV pair; text that is not Base64 or does not
            // decrypt with them throws here.
            byte[] result = des.CreateDecryptor(Encoding.UTF8.GetBytes(key), Encoding.UTF8.GetBytes(iv)).TransformFinalBlock(data, 0, data.Length);
            return Encoding.UTF8.GetString(result);
        }
    }
}
