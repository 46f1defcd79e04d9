/*
 * String helpers for UI text: rich-text bold and colour tags, BBCode conversion, formatting of
 * counts, fractions, time spans and file sizes, casing changes, sanitising, truncation and line
 * cleanup. Several of them chain: PascalCaseToUnderscore runs Humanize then Sanitize,
 * RemoveWhitespaceLines runs SplitToLines, SkipWhitespaceLines and JoinToString, and the fraction
 * helpers pass numbers through Nicify and colour through Colorify. Localised words come from S.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel
{
  public static class StringHelper
  {
    /// <summary>
    /// U+00A0 keeps the text on either side of it on one line when text wraps.
    /// </summary>
    public const string NonBreakingSpace = "\u00A0";

		public static string Boldify(this string s)
		{
			return $"<b>{s}</b>";
		}

    public static string Colorify(this string s, Color color)
		{
			// The colour is converted to Color32 first, so each channel is a 0–255 byte before it
			// becomes the hex in the tag.
			return $"<color=#{((Color32)color).ToHexString()}>{s}</color>";
    }

    public static string ConvertBBCodesToRichText(string s)
    {
      if (s == null)
      {
        throw new ArgumentNullException(nameof(s));
      }
      // Images are dropped along with their content. The patterns use . without Singleline, so a
      // tag pair that spans lines is left as it is, and the \s* around the headings and bold text
      // trims the spaces inside.
      s = Regex.Replace(s, @"\[img\].*?\[\/img\]", string.Empty);
      s = Regex.Replace(s, @"\[h1\]\s*(.*?)\s*\[\/h1\]", "<size=20><color=#444>$1</color></size>");
      s = Regex.Replace(s, @"\[h2\]\s*(.*?)\s*\[\/h2\]", "<size=16><color=#444>$1</color></size>");
      s = Regex.Replace(s, @"\[b\]\s*(.*?)\s*\[\/b\]", "<b><color=#222>$1</color></b>");
      s = Regex.Replace(s, @"\[i\]\s*(.*?)\s*\[\/i\]", "<i>$1</i>");
      s = s.Replace("[list]", string.Empty).Replace("[/list]", string.Empty);
      s = s.Replace("[*]", "•");
      // Links keep only their label: [url=x]Docs[/url] becomes Docs.
      return Regex.Replace(s, @"\[url=.*?\](.*?)\[\/url\]", "$1");
    }

		public static string Format(this string s, object arg0)
		{
			return string.Format(s, arg0);
		}

    public static string Format(this string s, object arg0, object arg1)
		{
			return string.Format(s, arg0, arg1);
    }

    public static string Format(this string s, object arg0, object arg1, object arg2)
    {
      return string.Format(s, arg0, arg1, arg2);
    }

    public static string FormatCountString(string name, int count)
    {
      return FormatCountString(name, count.ToString());
    }

    public static string FormatCountString(string name, string count)
    {
      // Gives "Wood (5)", with the parenthesised count in the popup subtle-text colour.
      return $"{name} <color=#{((Color32)UIColors.Popup.SubtleText).ToHexString()}>({count})</color>";
    }

    public static string FormatCountString(string name, int count, int capacity)
    {
      return $"{name} {string.Format("({0}/{1})", count, capacity).Colorify(UIColors.Popup.SubtleText)}";
    }

    public static string FormatFractionString(string name, int numerator, int denominator)
    {
      return $"{name} {FormatFractionString(numerator, denominator, UIColors.Popup.SubtleText)}";
    }

    public static string FormatFractionString(int numerator, int denominator, Color color)
    {
      // Both numbers go through Nicify, so 12345 over 20000 shows as 12,345/20,000 in the
      // invariant culture, and only "/20,000" is coloured.
      return FormatFractionString(Nicify(numerator), Nicify(denominator), color);
    }

    public static string FormatFractionString(string numerator, string denominator, Color color)
    {
      return $"{numerator}{$"/{denominator}".Colorify(color)}";
    }

    public static string FormatRefitableStorageString(IRefitableStorageIndicatorTarget target)
    {
      return target.Storage.Item.DisplayName;
    }

    /// <summary>
    /// Calendar difference that borrows a month when days go negative. Start day 31 in a 31-day
    /// start month, end day 1: -30 + 31 gives 1 day, and a month is taken from months.
    /// </summary>
    public static string FormatTimeSpan(DateTime startDate, DateTime endDate, int maxUnits)
    {
      if (startDate > endDate)
      {
        throw new ArgumentException("Start date must be earlier than end date.");
      }
      var years = endDate.Year - startDate.Year;
      var months = endDate.Month - startDate.Month;
      var days = endDate.Day - startDate.Day;
      if (days < 0)
      {
        months--;
        days += DateTime.DaysInMonth(startDate.Year, startDate.Month);
      }
      // Borrows a year: November to the following February gives years 1 and months -9, which
      // becomes 0 years and 3 months.
      if (months < 0)
      {
        years--;
        months += 12;
      }
      return FormatTimeSpan(years, months, days, maxUnits);
    }

    public static string FormatTimeSpan(int years, int months, int days, int maxUnits)
    {
      if (maxUnits <= 0)
      {
        throw new ArgumentException("Unit count must be positive", nameof(maxUnits));
      }
      var sb = new StringBuilder();
      var units = 0;
      // Units are filled largest first, and a zero unit takes no slot: 2 years, 0 months and 5
      // days with maxUnits 2 prints years and days, while maxUnits 1 prints only years.
      if (years > 0)
      {
        sb.AppendFormat("{0} {1}", years, S.YearsShort);
        units++;
      }
      if (months > 0 && units < maxUnits)
      {
        if (sb.Length > 0)
        {
          sb.Append(" ");
        }
        sb.AppendFormat("{0} {1}", months, S.MonthsShort);
        units++;
      }
      if (days > 0 && units < maxUnits)
      {
        if (sb.Length > 0)
        {
          sb.Append(" ");
        }
        sb.AppendFormat("{0} {1}", days, S.DaysShort);
      }
      // When there is nothing positive to show, as with equal dates, the result is "0" followed by
      // the short days word.
      if (sb.Length == 0)
      {
        return string.Format("0 {0}", S.DaysShort);
      }
      return sb.ToString();
    }

    public static string FormatWithHotkeyString(this string tooltip, Hotkey hotkey)
    {
      // A default Hotkey means none is bound, so the tooltip comes back unchanged.
      if (hotkey == default(Hotkey))
      {
        return tooltip;
      }
      // The hotkey goes on a new line, with the key name in bold and the whole line in the subtle
      // colour.
      return tooltip + $"\n{S.Hotkey}: {hotkey.ToString().Boldify()}".Colorify(UIColors.Popup.SubtleText);
    }

    public static string GetRandomString(string chars, int length)
    {
      // Each position picks an index with UnityEngine.Random.Range, whose integer upper bound is
      // exclusive, so this advances Unity's shared random state.
      return new string(Enumerable.Repeat(chars, length)
        .Select(s => s[UnityEngine.Random.Range(0, s.Length)]).ToArray());
    }

    /// <summary>
    /// A string hash that is the same on every run (FNV-1a over the characters), unlike
    /// string.GetHashCode, which .NET randomises per process; ids written to saves use it.
    /// </summary>
    public static int GetStableHashCode(this string s)
    {
      // unchecked lets the multiply wrap around in uint instead of throwing under checked
      // arithmetic; the final cast keeps the bits, so the result can be negative.
      unchecked
      {
        uint hash = 2166136261;
        foreach (char c in s)
        {
          hash = (hash ^ c) * 16777619;
        }
        return (int)hash;
      }
    }

    public static float GetStringWidth(string text, int size, Font font, FontStyle style = FontStyle.Normal)
    {
      var width = 0;
      // Glyphs must be requested at this size and style before GetCharacterInfo can report them;
      // the width is the sum of each character's integer advance.
      font.RequestCharactersInTexture(text, size, style);
      for (var i = 0; i < text.Length; i++)
      {
        font.GetCharacterInfo(text[i], out CharacterInfo info, size);
        width += info.advance;
      }
      return width;
    }

    public static float GetStringWidth(Text text)
    {
      return GetStringWidth(text.text, text.fontSize, text.font, text.fontStyle);
    }

    /// <summary>
    /// Inserts a space before each run of digits and before an uppercase letter that follows a
    /// non-uppercase one or starts a word inside an acronym run. With Sentence casing,
    /// "HTTPServer2Go" gives "Http server 2 go" and "MaxSpeed" gives "Max speed". AsIs throws.
    /// </summary>
    public static string Humanize(this string s, LetterCasing casing = LetterCasing.Sentence)
    {
      if (casing == LetterCasing.AsIs)
      {
        throw new NotSupportedException();
      }
      var sb = new StringBuilder(s.Length * 2);
      for (var i = 0; i < s.Length; ++i)
      {
        char c = s[i];
        if (i == 0)
        {
          if (casing == LetterCasing.LowerCase)
          {
            sb.Append(char.ToLower(c));
          }
          else
          {
            sb.Append(char.ToUpper(c));
          }
        }
        else if (char.IsDigit(c))
        {
          if (!char.IsDigit(s[i - 1]))
          {
            sb.Append(" ");
          }
          sb.Append(c);
        }
        else if (char.IsUpper(c))
        {
          // In "HTTPServer" only the S gets a space, because the T and P both sit between
          // uppercase letters.
          if (!char.IsUpper(s[i - 1]) || (s.Length > i + 1 && char.IsLower(s[i + 1])))
          {
            sb.Append(" ");
          }
          if (casing == LetterCasing.LowerCase || casing == LetterCasing.Sentence)
          {
            sb.Append(char.ToLower(c));
          }
          else
          {
            sb.Append(char.ToUpper(c));
          }
        }
        else if (casing == LetterCasing.AllCaps)
        {
          sb.Append(char.ToUpper(c));
        }
        else if (casing == LetterCasing.LowerCase)
        {
          sb.Append(char.ToLower(c));
        }
        else
        {
          sb.Append(c);
        }
      }
      return sb.ToString();
    }

    public static string JoinToString<T>(this IEnumerable<T> lines, string separator = "\n")
    {
      if (lines == null)
      {
        throw new ArgumentNullException(nameof(lines));
      }
      return string.Join(separator, lines.ToArray());
    }

    public static string Nicify(this float value)
    {
      // The editor always uses the invariant culture, and builds use the active locale's culture;
      // "N0" adds group separators and rounds away decimals, so 1234.6 gives "1,235" in the
      // invariant culture.
      var culture = Application.isEditor ? CultureInfo.InvariantCulture : LazyManager<LocaleManager>.Current.Locale.CultureInfo;
      return value.ToString("N0", culture);
		}

    public static string Nicify(this int value)
    {
      return Nicify((float)value);
    }

    public static string PascalCaseToUnderscore(string s)
    {
      // "MaxSpeed" becomes "max speed" and then "max_speed".
      return s.Humanize(LetterCasing.LowerCase).Sanitize();
    }

    public static string RemoveWhitespaceLines(this string value, int tolerance = 0)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }
      // tolerance is how many blank lines in a row may stay; 0 removes them all.
      return SkipWhitespaceLines(value.Trim().SplitToLines(), tolerance).JoinToString();
    }

    /// <summary>
    /// Each occurrence of any of the characters becomes the replacement string.
    /// </summary>
    public static string Replace(this string s, char[] chars, string replacement)
    {
      var sb = new StringBuilder(s.Length);
      foreach (var c in s)
      {
        // Each matching character is replaced separately, so two in a row give two replacements.
        if (Array.IndexOf(chars, c) >= 0)
        {
          sb.Append(replacement);
        }
        else
        {
          sb.Append(c);
        }
      }
      return sb.ToString();
    }

    private static readonly char[] _sanitizeChars =
    {
      ' ', '-', '_', '(', ')', '.', '[', ']', ',', '{', '}'
    };

    public static string Sanitize(this string s, string replacement = "_")
		{
      // Trimming first makes edge characters disappear rather than become underscores: "(Max
      // Speed)" gives "Max_Speed", while "a - b" gives "a___b".
      return s.Trim(_sanitizeChars).Replace(_sanitizeChars, replacement);
    }

    public static string SanitizeFilename(this string s)
    {
      // Splitting with RemoveEmptyEntries turns each run of invalid characters into a single
      // underscore and drops any at the ends, and trailing dots are removed afterwards. The
      // invalid set is whatever Path.GetInvalidFileNameChars reports on the running platform.
      return string.Join("_", s.Split(Path.GetInvalidFileNameChars(), StringSplitOptions.RemoveEmptyEntries)).TrimEnd('.');
    }

    public static string Simplify(this double value)
    {
      // Keeps one truncated decimal below 10 and none from 10 up. Flooring is applied to the
      // absolute value, so negatives truncate toward zero and get their sign back afterwards.
      string SimplifyInternal(double e, string smallFormat, string bigFormat)
      {
        var sign = Math.Sign(e);
        var a = Math.Abs(e);
        var small = a < 10;
        a = small ? Math.Floor(a * 10) / 10 : Math.Floor(a);
        var final = a * sign;
        return final.ToString(small ? smallFormat : bigFormat);
      }
      string result;
      var absValue = Math.Abs(value);
      // 1234 gives "1.2K", 1999 gives "1.9K" (truncated, not rounded), 56789 gives "56K" and -2500
      // gives "-2.5K"; "#" digits are optional, so 2000 gives "2K".
      if (absValue >= 1000000)
      {
        if (absValue >= 1000000000)
        {
          result = SimplifyInternal(value / 1000000000, "#.#B", "###B");
        }
        else
        {
          result = SimplifyInternal(value / 1000000, "#.#M", "###M");
        }
      }
      else if (absValue >= 1000)
      {
        result = SimplifyInternal(value / 1000, "#.#K", "###K");
      }
      else
      {
        // Below 1000, "0.#" keeps a leading zero, so 0.55 gives "0.5".
        result = SimplifyInternal(value, "0.#", "###");
      }
      return result;
    }

    public static string Simplify(this float value)
    {
      return Simplify((double)value);
    }

    public static string Simplify(this int value)
    {
      return Simplify((double)value);
    }

    public static IEnumerable<string> SkipWhitespaceLines(List<string> lines, int tolerance)
    {
      var toleranceCounter = 0;
      foreach (var line in lines)
      {
        if (string.IsNullOrWhiteSpace(line))
        {
          // The counter counts the blank lines in the current run and resets on any non-blank
          // line, and blank lines past the tolerance are skipped; tolerance 1 turns a, blank,
          // blank, b into a, blank, b.
          toleranceCounter++;
        }
        else
        {
          toleranceCounter = 0;
        }
        if (toleranceCounter > tolerance)
        {
          continue;
        }
        yield return line;
      }
    }

    public static List<string> SplitToLines(this string value)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }
      // CRLF is turned into LF first, so Windows line endings leave no carriage returns in the
      // lines.
      return value.Replace("\r\n", "\n").Split('\n').ToList();
    }

    public static string Subtlify(this string s)
    {
      return s.Colorify(UIColors.Popup.SubtleText);
    }

    /// <summary>
    /// 0 gives "A", 1 gives "B", and so on, for naming connections and recipe items.
    /// </summary>
    public static string ToCapitalLetter(this int index)
    {
      return ((char)('A' + index)).ToString();
    }

    public static string ToDaysAgoString(int daysAgo)
    {
      return ToPluralString(daysAgo, S.DayAgo, S.DaysAgo);
    }

    public static string ToFileSizeString(this long size)
    {
      return ToFileSizeString(size, S.SizeShortByte, S.SizeShortKilobyte, S.SizeShortMegabyte, S.SizeShortGigabyte);
    }

    public static string ToFileSizeString(long size, params string[] names)
    {
      var index = 0;
      var value = (float)size;
      // Divides by 1024 while the value is at least 1024 and a larger name remains: 1536 gives 1.5
      // with the second name, and anything beyond the last name stays in that unit.
      for (; value >= 1024 && index < names.Length - 1; index++, value /= 1024)
      {
      }
      return value.ToString("0.##", CultureInfo.InvariantCulture) + names[index];
    }

    public static string ToFloorPercentString(this float value)
    {
      // Floors rather than rounds: 0.999 gives "99%", where ToPercentString gives "100%".
      return string.Format("{0}%", Mathf.FloorToInt(value * 100));
    }

    public static string ToHoursMinutesString(this float time)
    {
      var hours = Mathf.FloorToInt(time / 60 / 60);
      // time is in seconds: 3725 gives 1 hour and 2 minutes, and the leftover seconds are dropped.
      var minutes = Mathf.FloorToInt(time / 60 % 60);
      return string.Format("{0}{1} {2}{3}", hours, S.HoursShort, minutes, S.MinutesShort);
    }

    public static string ToPercentString(this float value)
    {
      return string.Format("{0}%", Mathf.RoundToInt(value * 100));
    }

    public static string ToPluralString(int value, string single, string plural)
    {
      // 0, 1 and -1 all take the single form. A plural with no brace is returned as it is;
      // otherwise the value fills it, so 5 with "{0} days ago" gives "5 days ago".
      if (Math.Abs(value) <= 1)
      {
        return single;
      }
      if (!plural.Contains('{'))
      {
        return plural;
      }
      return string.Format(plural, value);
    }

    public static string ToShortestString(this float value, int precision = 2)
    {
      // Trailing zeros are dropped: precision 2 makes "0.##", so 1.50 gives "1.5" and 2 gives "2".
      return value.ToString("0." + new string('#', precision), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A clone is needed because InvariantInfo is read-only; ToShortString sets the decimal digit
    /// count on this one shared instance at every call.
    /// </summary>
    private static readonly NumberFormatInfo _numberFormatInfo =
      (NumberFormatInfo)NumberFormatInfo.InvariantInfo.Clone();

    public static string ToShortString(this float value, int precision = 2)
    {
      _numberFormatInfo.NumberDecimalDigits = precision;
      // "F" with no digit count uses NumberDecimalDigits, so zeros are kept: 1.5 with precision 2
      // gives "1.50".
      return string.Format(_numberFormatInfo, "{0:F}", value);
    }

    public static string ToTimeAgoString(float secondsAgo)
    {
      if (secondsAgo < 60)
      {
        return S.JustNow;
      }
      // Minutes are floored: 60 to 119 seconds give 1 and the single form, and 150 seconds give 2.
      return ToPluralString(Mathf.FloorToInt(secondsAgo / 60), S.MinuteAgo, S.MinutesAgo);
    }

    public static string Transform(DisplayString s, LetterCasing letterCasing)
    {
      if (letterCasing == LetterCasing.AsIs)
      {
        // AsIs and AllCaps are handled on the DisplayString itself; the other casings go through
        // the string overload.
        return s;
      }
      if (letterCasing == LetterCasing.AllCaps)
      {
        return s.ToUpper();
      }
      return Transform(s.ToString(), letterCasing);
    }

    public static string Transform(string s, LetterCasing letterCasing)
    {
      switch (letterCasing)
      {
        case LetterCasing.Sentence:
          // s must be non-empty; only the first character changes, so "max Speed" gives "Max
          // Speed".
          return char.ToUpper(s[0]) + s.Substring(1);
        case LetterCasing.Title:
          return string.Join(" ", s.Split(' ').Select(x => Transform(x, LetterCasing.Sentence)));
        case LetterCasing.LowerCase:
          return s.ToLower();
        case LetterCasing.AllCaps:
          return s.ToUpper();
        default:
          return s;
      }
    }

    public static string TrimMultiline(this string value)
    {
      if (value == null)
      {
        throw new ArgumentNullException(nameof(value));
      }
      return value.Trim().SplitToLines().Select(x => x.Trim()).JoinToString();
    }

    public static string Truncate(this string value, int maxLength, bool fromEnd = false)
    {
      if (maxLength < 1)
      {
        throw new ArgumentOutOfRangeException("Max length can't be less than 1.");
      }
      if (string.IsNullOrEmpty(value))
      {
        return value;
      }
      if (value.Length <= maxLength)
      {
        return value;
      }
      if (fromEnd)
      {
        // A cut result is exactly maxLength characters, ellipsis included: "Hello world" at 5
        // gives "Hell…", or "…orld" when cut from the end.
        return "…" + value.Substring(value.Length - maxLength + 1, maxLength - 1);
      }
      return value.Substring(0, maxLength - 1) + "…";
    }

    private static readonly HashSet<string> _acronyms = new HashSet<string>{ "ui", "ao" };

    public static string UnderScoreToPascalCase(string s)
    {
      if (string.IsNullOrEmpty(s))
      {
        return s;
      }
      // RemoveEmptyEntries drops the empty parts left by doubled or edge underscores, so x[0]
      // always exists. Parts found in _acronyms, matched case-sensitively, become fully upper:
      // "ui_max_speed" gives "UIMaxSpeed".
      return string.Concat(s.Split(new [] { '_' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(x => _acronyms.Contains(x) ? x.ToUpper() : char.ToUpper(x[0]) + x.Substring(1, x.Length - 1)));
    }
  }
}
