/*
 * Encrypts strings with DES and stores them in PlayerPrefs under hashed key names. Encrypt derives
 * an 8-byte key from the password with Rfc2898DeriveBytes, using a fresh random IV as the salt. It
 * returns Base64 of the IV followed by the ciphertext. TryDecrypt reads that IV back to rebuild
 * the same key. SecurePlayerPrefs hashes each key with MD5 to form the PlayerPrefs name and passes
 * values through this cipher.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DESEncryption : IEncryption
{
    /// <summary>
    /// Encrypt and TryDecrypt must use the same count, or the derived keys differ.
    /// </summary>
    private const int Iterations = 1000;
    public string Encrypt(string plainText, string password)
    {
        if (plainText == null)
        {
            throw new ArgumentNullException("plainText");
        }
        if (string.IsNullOrEmpty(password))
        {
            throw new ArgumentNullException("password");
        }

        var des = new DESCryptoServiceProvider();
        // The random IV also serves as the derivation salt, so the same text and password give
        // different output each call.
        des.GenerateIV();
        var rfcDeriveBytes = new Rfc2898DeriveBytes(password, des.IV, Iterations);
        byte[] key = rfcDeriveBytes.GetBytes(8);

        using(var ms = new MemoryStream())
        {
            using(var cs = new CryptoStream(ms, des.CreateEncryptor(key, des.IV) , CryptoStreamMode.Write))
            {
                // Written straight into the memory stream before any cipher bytes, which puts the
                // IV in the first 8 bytes where TryDecrypt expects it.
                ms.Write(des.IV, 0, des.IV.Length);
                byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
                cs.Write(plainTextBytes, 0, plainTextBytes.Length);

                // Pads and writes the last block. Without it, ms.ToArray would miss the end of the
                // ciphertext.
                cs.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }

    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
        {
            plainText = string.Empty;
            return false;
        }
        try
        {
            var cipherBytes = Convert.FromBase64String(cipherText);
            using (var ms = new MemoryStream(cipherBytes))
            {
                var des = new DESCryptoServiceProvider();
                var iv = new byte[8];
                // The first 8 bytes are the IV. Reading them moves the stream to the ciphertext
                // that the CryptoStream decrypts next.
                ms.Read(iv, 0, iv.Length);
                var rfcDeriveBytes = new Rfc2898DeriveBytes(password, iv, Iterations);
                byte[] key = rfcDeriveBytes.GetBytes(8);
                using (var cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (var sr = new StreamReader(cs))
                    {
                        plainText = sr.ReadToEnd();
                        return true;
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Bad Base64, a wrong password or damaged data all end up here, giving false and an
            // empty string.
            Console.WriteLine(e);
            plainText = string.Empty;
            return false;
        }
    }
}


public static class SecurePlayerPrefs
{
    public static void SetString(string key, string value, string password)
    {
        var encryption = new DESEncryption();
        // Only the MD5 hex of the key is used as the PlayerPrefs name, so lookups must hash the
        // same key the same way.
        var md5 = GenerateMD5(key);
        var cipher = encryption.Encrypt(value, password);

        PlayerPrefs.SetString(md5, cipher);


    }

    public static string GetString(string key, string password)
    {

        var md5 = GenerateMD5(key);
        if (PlayerPrefs.HasKey(md5))
        {
            var encryption = new DESEncryption();
            var cipher = PlayerPrefs.GetString(md5);
            string value;
            // The result of TryDecrypt is ignored, so a failed decrypt returns an empty string.
            encryption.TryDecrypt(cipher, password, out value);
            return value;
        }
        return string.Empty;

    }


    public static void SetInt(string key, int value_int, string password)
    {
        // Stored as decimal text, which GetInt parses back.
        string value = value_int.ToString();
        var encryption = new DESEncryption();
        var md5 = GenerateMD5(key);
        var cipher = encryption.Encrypt(value, password);

        PlayerPrefs.SetString(md5, cipher);
    }

    public static int GetInt(string key, string password)
    {
        var md5 = GenerateMD5(key);
        if (PlayerPrefs.HasKey(md5))
        {
            var encryption = new DESEncryption();
            var cipher = PlayerPrefs.GetString(md5);
            string value;
            encryption.TryDecrypt(cipher, password, out value);
            return int.Parse(value);

        }
        // Returns 0 when the key is missing.
        return 0;
    }

    
    public static string GetString(string key, string defaultValue, string password)
    {
        // HasKey hashes the key the same way as GetString, so this check matches the stored entry.
        if (SecurePlayerPrefs.HasKey(key))
        {
            return SecurePlayerPrefs.GetString(key, password);
        }
        return defaultValue;
    }

    public static bool HasKey(string key)
    {
        var md5 = GenerateMD5(key);
        return PlayerPrefs.HasKey(md5);
    }

    private static string GenerateMD5(string text)
    {

        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(text);
        byte[] hash = md5.ComputeHash(inputBytes);
        // convert byte array to hex string
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < hash.Length; i++)
        {

            // "X2" writes each byte as two uppercase hex digits, for example 0x0A as "0A". The 16
            // MD5 bytes give 32 characters.
            sb.Append(hash[i].ToString("X2"));
        }
        return sb.ToString();

    }


}
