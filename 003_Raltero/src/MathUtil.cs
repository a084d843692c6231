using UnityEngine;

/// <summary>
/// Small maths helpers shared by the machine movers, playbacks and meters.
/// </summary>
public static class MathUtil
{
	/// <summary>
	/// Wraps x into [0, n); negative values wrap from the top.
	/// </summary>
	public static float Wrap0N(float x, float n)
	{
		float r = x % n;
		return r < 0f ? r + n : r;
	}

	public static int Wrap0N(int x, int n)
	{
		int r = x % n;
		return r < 0 ? r + n : r;
	}

	/// <summary>
	/// Shortest distance between a and b on a cycle of length n.
	/// </summary>
	public static float DistWrapped0N(float a, float b, float n)
	{
		float d = Wrap0N(a - b, n);
		return Mathf.Min(d, n - d);
	}

	public static int Dist(int a, int b)
	{
		return a > b ? a - b : b - a;
	}

	/// <summary>
	/// Unclamped: t outside [0, 1] extrapolates.
	/// </summary>
	public static float Lerp(float a, float b, float t)
	{
		return a + (b - a) * t;
	}

	public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
	}

	public static float InverseLerpClamped(float a, float b, float value)
	{
		float t = (value - a) / (b - a);
		return t < 0f ? 0f : t > 1f ? 1f : t;
	}

	public static int Min(int a, int b)
	{
		return a < b ? a : b;
	}

	/// <summary>
	/// Shuffles in place with UnityEngine.Random, so a set Random.seed repeats the same order.
	/// </summary>
	public static void Shuffle<T>(T[] items)
	{
		Shuffle(items, items.Length);
	}

	/// <summary>
	/// Shuffles only the first count items.
	/// </summary>
	public static void Shuffle<T>(T[] items, int count)
	{
		for (int i = count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			T swap = items[i];
			items[i] = items[j];
			items[j] = swap;
		}
	}

	/// <summary>
	/// Short form with a K, M, B or T suffix and up to the given number of decimals, e.g. 12500000000 with 1 gives "12.5B".
	/// </summary>
	public static string AbbreviateNumber(long value, int decimals)
	{
		string[] suffixes = { "", "K", "M", "B", "T" };
		double number = value;
		int index = 0;
		while (System.Math.Abs(number) >= 1000d && index < suffixes.Length - 1)
		{
			number /= 1000d;
			index++;
		}
		string format = decimals > 0 ? "0." + new string('#', decimals) : "0";
		return number.ToString(format, System.Globalization.CultureInfo.InvariantCulture) + suffixes[index];
	}
}
