/*
 * String helpers for case conversion, enum parsing, rich-text color tags, blank checks and
 * non-breaking spaces.
 */
using UnityEngine;
using System;
using System.Linq;

public static class StringExtension
{
	/// <summary>
	/// キャメルケースのString型をスネークケースに変換する<br />
	/// 今後もセーブデータで使用する為、「C」と「c」の間に挿入されるのはアンダーバー
	/// </summary>
	public static string CamelToSnake(this string str)
	{
		// Each uppercase letter becomes an underscore plus its lowercase form, so "TextSpeed"
		// gives "_text_speed". Aggregate without a seed throws on an empty string.
		return str.Select(x => Char.IsUpper(x) ? "_" +  Char.ToLower(x) : x.ToString()).Aggregate((a, b) => a + b);
	}
	
	public static T ToEnum<T>(this string str) where T : struct, IComparable, IFormattable, IConvertible
	{
		return (T)Enum.Parse(typeof(T), str);
	}

	/// <summary>
	/// 文字列に赤色反映を分割して適用可能
	/// </summary>
	public static string ToRed(this string str, RedType type)
	{
		var lines = str.Split('\n');

		var start = 0;
		var goal = lines.Length;
		switch (type)
		{
			case RedType.OnlyFirst:
				goal = 1;
				break;
			case RedType.OnlyLast:
				start = goal - 1;
				break;
			case RedType.ExceptFirst:
				start += 1;
				break;
			case RedType.ExceptLast:
				goal -= 1;
				break;
		}
		for (var i = start; i < goal; i++)
		{
			lines[i] = lines[i].ToRed();
		}
		return String.Join("\n", lines);
	}

	public static string ToRed(this string str)
	{
        // Uses Unity rich-text color tags, so the text shows red only where rich text is enabled.
        return "<color=red>" + str + "</color>";
	}

    public static string ToPurple(this string str)
    {
        return "<color=purple>" + str + "</color>";
    }

    public static bool IsNullOrWhiteSpace(this string str)
    {
        return str == null || str.Trim() == String.Empty;
    }

    public static string ToNonBreakingSpace(this string str)
    {
        return str.Replace(" ", "\u00A0");
    }
}
