/*
 * Encrypts and decrypts strings with a 32-round block routine that works on pairs of 32-bit ints,
 * producing and reading lowercase hex. Text is split into chars and packed four per int in
 * little-endian order. It is then padded with NUL chars to an even number of ints. Decryption
 * reverses each stage and then trims trailing NULs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class EncryptionUtilXTea
{
	public const string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

	public static string Encryptstring(string src, string key)
	{
		// Example: a 3-char source gives ceil(3/4) = 1 int, rounded up to 2, so it is padded to 8
		// chars and encrypts to 16 hex digits.
		int[] v = charsToLongs(strToChars(ref src));
		// The packed key must hold at least four ints, which takes at least 9 chars; only the
		// first 16 chars affect the result.
		int[] k = charsToLongs(strToChars(ref key));

		for (int i = 0; i < v.Length; i += 2)
			encrypt(v, i, k);

		return charsToHex(longsToChars(v));
	}

	public static string Decryptstring(string src, string key)
	{
		int[] v = charsToLongs(hexToChars(ref src));
		int[] k = charsToLongs(strToChars(ref key));

		for (int i = 0; i < v.Length; i += 2)
			decrypt(v, i, k);

		List<char> chars = longsToChars(v);
		// Trailing NULs are trimmed, so any NUL at the end of the original text is lost too.
		return charsToStr(ref chars);
	}


	/// <summary>
	/// Each round mixes one half into the other using shifts, the running sum and a key word picked
	/// by bits of the sum. Int overflow wraps around, and the routine depends on that.
	/// </summary>
	static void encrypt(int[] v, int index, int[] key)
	{
		int v0 = v[index];
		int v1 = v[index + 1];
		int sum = 0;
		int i;
		int delta = unchecked((int)0x9e3779b9);

		for (i = 0; i < 32; i++)
		{
			v0 += ((v1 << 4 ^ v1 >> 5) + v1) ^ (sum + key[sum & 3]);
			sum += delta;
			v1 += ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + key[(int)(sum >> 11) & 3]);
		}

		v[index] = v0;
		v[index + 1] = v1;
	}

	static void decrypt(int[] v, int index, int[] k)
	{
		int v0 = v[index];
		int v1 = v[index + 1];
		int delta = unchecked((int)0x9e3779b9);
		// Starts from the sum that encrypt ends with after 32 additions and undoes the rounds in
		// reverse order.
		int sum = unchecked((int)(delta * 32));

		for (int i = 0; i < 32; i++)
		{
			v1 -= ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + k[(int)(sum >> 11) & 3]);
			sum -= delta;
			v0 -= ((v1 << 4 ^ v1 >> 5) + v1) ^ (sum + k[sum & 3]);
		}

		v[index] = v0;
		v[index + 1] = v1;
	}

	// ---------------------------------------------------------

	static long asLong(int delta)
	{
		if (delta < 0)
			return 4294967294L + delta + 2L;

		return delta;
	}

	static int[] charsToLongs(List<char> chars)
	{
		int n = (int)Math.Ceiling(chars.Count / 4f);

		// Blocks are processed in pairs, so the int count is rounded up to an even number.
		if (n % 2 == 1)
			n++;

		int len = n << 2;

		List<int> longs = new List<int>(n);

		for (int i = 0; i < n; i++)
			longs.Add(0);

		for (int i = chars.Count; i < len; i++)
			chars.Add('\0');

		for (int i = 0; i < longs.Count; i++)
		{
			int a = chars[i << 2];
			int b = chars[(i << 2) + 1] << 8;
			int c = chars[(i << 2) + 2] << 16;
			int d = chars[(i << 2) + 3] << 24;
			int val = a + b + c + d;

			longs[i] = val;
		}

		int[] values = new int[longs.Count];

		for (int i = 0; i < longs.Count; i++)
			values[i] = longs[i];

		return values;
	}

	static List<char> longsToChars(int[] longs)
	{
		int len = longs.Length;
		List<char> chars = new List<char>(len << 2);

		for (int i = 0; i < len; i++)
		{
			chars.Add((char)(longs[i] & 0xFF));
			chars.Add((char)((longs[i] >> 8) & 0xFF));
			chars.Add((char)((longs[i] >> 16) & 0xFF));
			chars.Add((char)((longs[i] >> 24) & 0xFF));
		}

		return chars;
	}

	static string charsToHex(List<char> chars)
	{
		StringBuilder sb = new StringBuilder(chars.Count << 1);
		string[] hexChars = {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f"};

		// Each char becomes two hex digits, high nibble first, so chars must be below 256.
		for (int i = 0; i < chars.Count; i++)
			sb.Append(hexChars[chars[i] >> 4] + hexChars[chars[i] & 15]);

		return sb.ToString();
	}

	static List<char> hexToChars(ref string hex)
	{
		int len = hex.Length;

		if ((len % 2) != 0)
			throw new Exception("hex string: " + hex + " must have even number of characters");

		List<char> chars = new List<char>(len / 2);

		// An optional 0x prefix is skipped.
		for (int i = hex.Substring(0, 2).Equals("0x") ? 2 : 0; i < len; i += 2)
		{
			string hexChar = hex.Substring(i, 2);
			chars.Add((char)Convert.ToInt32(hexChar, 16));
		}

		return chars;
	}

	static string charsToStr(ref List<char> codes)
	{
		int n = codes.Count;
		StringBuilder sbuf = new StringBuilder(n);

		for (int i = 0; i < n; i++)
			sbuf.Append(codes[i]);

		int lastIndex = n - 1;

		for (; lastIndex >= 0; lastIndex--)
		{
			if (sbuf[lastIndex] != '\0')
				break;
		}

		return sbuf.ToString().Substring(0, lastIndex + 1);
	}

	static List<char> strToChars(ref string str)
	{
		int len = str.Length;
		List<char> chars = new List<char>(len);

		for (int i = 0; i < len; i++)
			chars.Add(str[i]);

		return chars;
	}
}
