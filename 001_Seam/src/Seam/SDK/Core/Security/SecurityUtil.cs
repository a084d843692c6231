/*
 * Builds HMAC request signatures and the matching Authorization header value. Sign joins the
 * method, the optional body MD5 and content type, the path and the date with newlines. It then
 * returns the HMAC-SHA256 of that string as lowercase hex, keyed by the secret's UTF-8 bytes.
 * BuildAuthHeader wraps the signature together with the app id, the optional session token and the
 * same date.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace Seam.SDK.Core.Security {
    
public static class SecurityUtil {
    public const string AUTH = "Authorization";
    public const string HMAC_SHA1_ALGORITHM = "HmacSHA1";
    public const string HMAC_SHA256_ALGORITHM = "HmacSHA256";

    /// <summary>
    /// For example, a POST with a body signs "POST\n&lt;md5
    /// hex&gt;\napplication/json\n/path\n&lt;date&gt;". A null body falls back to the bodiless form
    /// and drops the content type.
    /// </summary>
    public static String Sign(string appId, string secret, string data, string contentType, string requestMethod, string path, string date)
    {   
        if(data == null) {
            return Sign(appId, secret, requestMethod, path, date);
        }
         
        string md5 = Md5(data);
        
        string plain = requestMethod + "\n" + md5 + "\n" + contentType + "\n" + path + "\n" + date;
       
        
        return HMACSHA256(secret, plain);
    }

    /// <summary>
    /// In the bodiless form, the method, path and date are joined by newlines, for example
    /// "GET\n/path\n&lt;date&gt;".
    /// </summary>
    public static String Sign(string appId, string secret, string requestMethod, string path, string date)
    {   
        string plain = requestMethod+"\n" + path +"\n"+date;
      
        return HMACSHA256(secret, plain);
    }

    /// <summary>
    /// Produces "RALTERO1-HMAC-SHA256 Credentials:&lt;appId&gt;|session|&lt;token&gt;|&lt;date&gt;
    /// Signature:&lt;sig&gt;", or "appId" in place of "session|&lt;token&gt;" when there is no
    /// token.
    /// </summary>
    public static string BuildAuthHeader(string tokenType, string algorithm, string appId,  string sessionToken,string date ,string signature) {
        StringBuilder buffer = new StringBuilder(tokenType);
        
        buffer.Append("-").Append(algorithm)
                .Append(" ")
                .Append("Credentials:")
                .Append(appId)
                .Append("|");
        
        // if user logged in adding session token else adding appId
        if(!String.IsNullOrEmpty(sessionToken)) {
            buffer.Append("session")
                .Append("|")
                .Append(sessionToken);
        }else {
             buffer.Append("appId");
        }    
        // The date here must be the exact string that was signed.
        buffer.Append("|")
                .Append(date);

        buffer.Append(" ")
                .Append("Signature:")
                .Append(signature);

        return buffer.ToString();
    }

    /// <summary>
    /// Encodes the text's UTF-8 bytes; a null argument makes GetBytes throw ArgumentNullException.
    /// </summary>
    public static String Base64Encode(String plainText) 
    {
        var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
        return System.Convert.ToBase64String(plainTextBytes);
    }

    /// <summary>
    /// Returns the 16-byte digest as 32 lowercase hex characters; "x2" pads each byte to two
    /// digits, so 0x0A becomes "0a".
    /// </summary>
    static String Md5(String input)
    {
        // Use input string to calculate MD5 hash
        MD5 md5 = System.Security.Cryptography.MD5.Create();
        byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
        byte[] hashBytes = md5.ComputeHash(inputBytes);

     
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < hashBytes.Length; i++)
        {
            sb.Append(hashBytes[i].ToString("x2"));
        }
        return sb.ToString();
    } 


    /// <summary>
    /// Uses the same hex encoding as Md5, giving 40 characters for the 20-byte HMAC-SHA1 result.
    /// </summary>
    public static string HMACSHA1(string secret, string data)
    {
      var hash = new HMACSHA1(Encoding.UTF8.GetBytes(secret));
      var bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(data));
       
        // No dashes
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("x2"));
            }

        return sb.ToString();
    }

    /// <summary>
    /// The key is the secret's UTF-8 bytes, and the output is 64 lowercase hex characters for the
    /// 32-byte result; this is the value Sign returns.
    /// </summary>
    public static string HMACSHA256(string secret, string data)
    {
      var hash = new HMACSHA256(Encoding.UTF8.GetBytes(secret));
      var bytes = hash.ComputeHash(Encoding.UTF8.GetBytes(data));
      // No dashes
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
            {
                sb.Append(bytes[i].ToString("x2"));
            }

        return sb.ToString();
    }


}
}
