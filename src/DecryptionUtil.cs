/*
 * Encrypts strings with DES into uppercase hex text and decrypts such text back, using the key
 * string both as key and IV. The two methods are inverses only while both sides use the same
 * Encoding.Default.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 加解密工具类
/// </summary>
public class DecryptionUtil
{
    /// <summary>
    /// 私钥
    /// </summary>
    private static string skey="CHANGEME";


    /// <summary>
    /// 获取私钥
    /// </summary>
    /// <returns></returns>
    public static string GetKey()
    {
        return skey;
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="pToDecrypt">解密字符</param>
    /// <returns>解密之后的字符</returns>
    public static string Decryption(string pToDecrypt)
    {
        var des = new DESCryptoServiceProvider();

        // Each pair of hex digits becomes one byte, so "0AFF" gives 0x0A, 0xFF. An odd final digit
        // is dropped, and a non-hex pair throws FormatException.
        var inputByteArray = new byte[pToDecrypt.Length/2];
        for (var x = 0; x < pToDecrypt.Length/2; x++)
        {
            var i = (System.Convert.ToInt32(pToDecrypt.Substring(x*2, 2), 16));
            inputByteArray[x] = (byte) i;
        }

        // DES needs the ASCII bytes of skey to be 8 long.
        des.Key = ASCIIEncoding.ASCII.GetBytes(skey);
        des.IV = ASCIIEncoding.ASCII.GetBytes(skey);
        var ms = new MemoryStream();


        var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);


        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // Strips the padding from the last block; input that is not whole blocks or has bad
        // padding throws CryptographicException here.
        cs.FlushFinalBlock();


        return Encoding.Default.GetString(ms.ToArray());
    }

    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="pToEncrypt"></param>
    /// <returns></returns>
    public static string Encryption(string pToEncrypt)
    {
        var des = new DESCryptoServiceProvider();
        //把字符串放到byte数组中
        var inputByteArray = Encoding.Default.GetBytes(pToEncrypt);
        //建立加密对象的密钥和偏移量 
        des.Key = ASCIIEncoding.ASCII.GetBytes(skey);
        des.IV = ASCIIEncoding.ASCII.GetBytes(skey);
        var ms = new MemoryStream();
        var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        cs.FlushFinalBlock();
        var stringBuilder = new StringBuilder();
        foreach (var b in ms.ToArray())
        {
            // Two hex digits per byte: with the default PKCS7 padding, a 5-byte input fills one
            // 8-byte block and yields 16 characters.
            stringBuilder.AppendFormat("{0:X2}", b);
        }
        //返回加密后的字符串
        return stringBuilder.ToString();
    }
}
