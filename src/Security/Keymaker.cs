/*
 * Checks a license key by treating the base64 string as an RSA PKCS#1 signature, with SHA-512,
 * over the UTF-8 bytes of this device's unique identifier, verified against the static key
 * parameters.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace QuateRel.Security
{
public static class Keymaker
{
  public const string Quote = "I've been waiting for you. ";
  /// <summary>
  /// A public mutable field that is imported fresh on every CheckLicenseKey call.
  /// </summary>
  public static RSAParameters RSAParams = new RSAParameters()
  {
    Modulus = new byte[128 /*0x80*/ ],
    Exponent = new byte[3]{ (byte) 1, (byte) 0, (byte) 1 }
  };

  public static string GetDeviceId() => SystemInfo.deviceUniqueIdentifier;

  public static bool CheckLicenseKey(string base64Key)
  {
    using (RSACryptoServiceProvider cryptoServiceProvider = new RSACryptoServiceProvider())
    {
      ((RSA) cryptoServiceProvider).ImportParameters(Keymaker.RSAParams);
      // Only decoding and verification are inside the try, so malformed base64 or a verification
      // error yields false, while errors from ImportParameters still propagate.
      try
      {
        return ((RSA) cryptoServiceProvider).VerifyData(Encoding.UTF8.GetBytes(Keymaker.GetDeviceId()), Convert.FromBase64String(base64Key), HashAlgorithmName.SHA512, RSASignaturePadding.Pkcs1);
      }
      catch
      {
        return false;
      }
    }
  }
}
}
