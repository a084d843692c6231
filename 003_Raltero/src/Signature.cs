using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using Facebook.MiniJSON;

public class Signature
{
	/// <summary>
	/// Returns the parsed json cast to T only when the signature over the raw string checks out,
	/// else failedValue. T must match the type Json.Deserialize gives for the top-level value, or
	/// the cast throws.
	/// </summary>
	public static T Verify<T>(string json, string signature, T failedValue, string publicKeyXml)
	{
		return VerifyInternal (json, signature, failedValue, publicKeyXml);
	}
	static T VerifyInternal<T> (string json, string signature, T failedValue, string publicKeyXml)
	{
		// Parsing comes first, so malformed JSON logs and fails even with a valid signature.
		var arg = Json.Deserialize(json);
		
		if (arg == null) {
			UnityEngine.Debug.LogError ("Invalid data");
			return failedValue;
		}
		
		if (signature == null || signature.Length == 0) {
			return failedValue;
		}
		
		if (publicKeyXml == null || publicKeyXml.Length == 0) {
			return failedValue;
		}
		RSACryptoServiceProvider rsaCsp = new RSACryptoServiceProvider();
		rsaCsp.FromXmlString(publicKeyXml);

		RSAPKCS1SignatureDeformatter formatter = new RSAPKCS1SignatureDeformatter(rsaCsp);
		formatter.SetHashAlgorithm("SHA1");
		
		// The signature covers these exact UTF-8 bytes, so any change in whitespace or key order
		// fails verification.
		byte[] dataBlock = Encoding.UTF8.GetBytes(json);
		// A signature that is not Base64 throws FormatException here instead of returning
		// failedValue.
		byte[] signatureBlock = System.Convert.FromBase64String(signature);
		
		System.Security.Cryptography.SHA1 sha = new SHA1CryptoServiceProvider();
		if (sha == null) {
			UnityEngine.Debug.LogError ("kenta, this should not happen!!!");
			return failedValue;
		}
		
		byte[] hash = sha.ComputeHash(dataBlock);
		var result = formatter.VerifySignature(hash, signatureBlock);
		
		if (!result)
		{
			return failedValue;
		}
		return (T)arg;
	}

	/// <summary>
	/// Shifts each printable ASCII char (space to '~', 95 codes) back by its index plus the total
	/// length, wrapping within that range; other chars are kept. Example: "AB" has length 2,
	/// 'A'(65)-2 = 63 and 'B'(66)-3 = 63, giving "??".
	/// </summary>
	public static string DecompressData(string compressedData)
	{
		if (compressedData == null) {
			return null;
		}
		
		int length = compressedData.Length;
		if (length == 0) {
			return compressedData;
		}
		
		char[] data = compressedData.ToCharArray();
		for (int i = 0; i < length; i++) {
			int d = (int)data[i];
			if (d >= (int) ' ' && d < (int)'~' + 1) {
				data[i] = (char) Wrap(d - (i + length), (int)' ', (int)'~' + 1);
			}
		}
		return new string(data);
	}
		
	/// <summary>
	/// Moves x into [minInclusive, maxExclusive) through a zero-based span; for space and '~'+1 the
	/// span is 95.
	/// </summary>
	private static int Wrap (int x, int minInclusive, int maxExclusive)
	{
		return MathUtil.Wrap0N(x - minInclusive, maxExclusive - minInclusive) + minInclusive;
	}

	static public T LegacyVerify<T> (string json, T failedValue, string signatureName = "signature", string dataName = "content")
	{
		var signature = "";
		return LegacyVerify (json, failedValue, out signature, signatureName, dataName);
	}
	
	/// <summary>
	/// The signature covers the inner dataName string, which is parsed again on success. It is
	/// checked with the built-in PUBLIC_KEY, not a caller key.
	/// </summary>
	static public T LegacyVerify<T>(string json, T failedValue, out string outSignature, string signatureName = "signature", string dataName = "content")
	{
		outSignature = "";
		
		var arg = Json.Deserialize(json) as Dictionary<string, object>;
		
		if (arg == null) {
			UnityEngine.Debug.LogError ("Invalid data");
			return failedValue;
		}
		
		// A missing key throws KeyNotFoundException; the null check below only catches values that
		// are not strings.
		var signature = arg[signatureName] as string;
		var data = arg[dataName] as string;
		
		if (signature == null || data == null) {
			UnityEngine.Debug.LogError ("Invalid data");
			return failedValue;
		}
		
		RSACryptoServiceProvider rsaCsp = new RSACryptoServiceProvider();
		rsaCsp.FromXmlString(PUBLIC_KEY);

		RSAPKCS1SignatureDeformatter formatter = new RSAPKCS1SignatureDeformatter(rsaCsp);
		formatter.SetHashAlgorithm("SHA1");
		
		byte[] dataBlock = Encoding.UTF8.GetBytes(data);
		byte[] signatureBlock = System.Convert.FromBase64String(signature);
		
		System.Security.Cryptography.SHA1 sha = new SHA1CryptoServiceProvider();
		if (sha == null) {
			UnityEngine.Debug.LogError ("kenta, this should not happen!!!");
			return failedValue;
		}
		
		byte[] hash = sha.ComputeHash(dataBlock);
		
		var result = formatter.VerifySignature(hash, signatureBlock);
		
		if (!result)
		{
			return failedValue;
		}
		
		// outSignature stays "" on every failure path.
		outSignature = signature;
		return (T)Json.Deserialize(data);
	}
	
	
	// This literal (frankly, should be obfuscated) contains the public key (corresponding to the private key on the server).
	// Keypair can be generated using 'openssl', for example:
	//
	//	openssl genrsa -out private.der 512
	//	openssl rsa -in private.der -out private.pem
	//	openssl rsa -in private.pem -out public.pem -outform PEM -pubout
	//
	// The private key is then required to be converted into MSBLOB/XML format using a suitable tool, that can be found on the web;
	//
	// It doesn't matter which key-size you use here as long as it is sufficiently large enough to sign the data
	// and the one on the server is the same. An exception will be thrown on verification failure, if not.
	private static string PUBLIC_KEY = @"<RSAKeyValue><Modulus>vmGCTvDfuAE/25O0hZAqQJQ+KpmGy5h6SNhPKwJooYM25XjQVOZA0pbQgjspvsQUgpTu8NiNg6E0e9gts6UhvIADX/EvzmGnO2jWs9+Znvs2QPgIGBWvjQMsoKXvU/vLgEmF4xEnHK7fDrHOBI4kKacGaGmPeRI5WwUQg3N8Gz8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
}
