/*
 * Parses config cell strings. It unescapes newline markers, strips wrapping quotes, treats empty
 * or "0" as no value, and splits delimited text into string, int or uint lists. The numeric
 * parsers build on ToStringList and return an empty list where it returns null.
 */
using System.Collections.Generic;

public static class ConfigParse
{
    public static string ReplaceNewLineSymbol(string str)
    {
        // Both a backslash-n pair and a slash-n pair become a real newline, e.g. "a/nb" becomes
        // two lines.
        return str.Replace("\\n", "\n").Replace("/n", "\n");
    }

    public static bool StringIsNull(string str)
    {
        // A lone "0" counts as empty, so a list cell of "0" parses to no items.
        return string.IsNullOrEmpty(str) || str == "0";
    }

    public static string DelQuotationMarks(string str)
    {
        // Only a quote at index 0 triggers stripping, and the last character is dropped whatever
        // it is, so "\"1,2\"" gives 1,2.
        if (str.IndexOf('"') == 0) 
        {
            str = str.Substring(1, str.Length - 2);
        }
        return str;
    }
    
    /// <summary>
    /// Returns null for empty or "0" input. Only one trailing empty piece is removed, so "1,2,"
    /// gives two items while "1,,2" keeps its empty middle.
    /// </summary>
    public static List<string> ToStringList(string str, char separator = ',')
    {
        if (StringIsNull(str))
        {
            return null;
        }

        List<string> list = new List<string>();
        string[] parts = str.Split(separator);

        list.AddRange(parts);

        if (string.IsNullOrEmpty(list[list.Count - 1]))
        {
            list.RemoveAt(list.Count - 1);
        }

        return list;
    }

    public static List<int> ToIntList(string str, char separator = ',')
    {
        List<int> list = new List<int>();
        var parts = ToStringList(str, separator);
       
        if (parts != null && parts.Count > 0)
        {
            int len = parts.Count;
            for (int i = 0; i < len; i++)
            {
                // Skips empty pieces left inside the list; a non-numeric piece makes int.Parse
                // throw.
                if (string.IsNullOrEmpty(parts[i]))
                {
                    continue;
                }
                int id = int.Parse(parts[i]);
                list.Add(id);
            }
        }
        return list;
    }

    public static List<uint> ToUintList(string str, char separator = ',')
    {
        List<uint> list = new List<uint>();
        var parts = ToStringList(str, separator);

        if (parts != null && parts.Count > 0)
        {
            int len = parts.Count;
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(parts[i]))
                {
                    continue;
                }
                // Unlike int.Parse, uint.Parse also throws on negative text such as "-1".
                uint id = uint.Parse(parts[i]);
                list.Add(id);
            }
        }
        return list;
    }
}
