/*
 * Parses CSV text into rows of string fields, character by character. Quotes switch quoted mode on
 * and off, and commas and newlines split fields and rows only outside quotes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuateRel.AssetLoading
{
  public static class CSVImporter
  {
    public static List<List<string>> Import(string text)
    {
      // Removing every carriage return lets "\n" alone mark row ends.
      string str = text.Replace("\r", "");
      // There is always at least one row with one empty field, so empty input returns [[""]] and a
      // trailing newline adds a final [""] row.
      List<List<StringBuilder>> stringBuilderListList = new List<List<StringBuilder>>()
      {
        new List<StringBuilder>() { new StringBuilder() }
      };
      bool flag = false;
      for (int index = 0; index < str.Length; ++index)
      {
        char ch = str[index];
        if (ch == 34)
        {
          // Inside quotes, a doubled quote skips the second one and appends one literal quote. For
          // example, a,"b,""c""" gives ["a", "b,\"c\""].
          if (flag && index < str.Length - 1 && str[index + 1] == 34)
            ++index;
          else
          {
            flag = !flag;
            continue;
          }
        }
        if (!flag)
        {
          switch (ch)
          {
            case '\n':
              stringBuilderListList.Add(new List<StringBuilder>()
              {
                new StringBuilder()
              });
              continue;
            case ',':
              stringBuilderListList[stringBuilderListList.Count - 1].Add(new StringBuilder());
              continue;
          }
        }
        List<StringBuilder> stringBuilderList = stringBuilderListList[stringBuilderListList.Count - 1];
        stringBuilderList[stringBuilderList.Count - 1].Append(ch);
      }
      return stringBuilderListList.Select<List<StringBuilder>, List<string>>((Func<List<StringBuilder>, List<string>>) (x => x.Select<StringBuilder, string>((Func<StringBuilder, string>) (y => y.ToString())).ToList<string>())).ToList<List<string>>();
    }
  }
}
