using System.Collections.Generic;

public static class ConfigParse
{
    public static string ReplaceNewLineSymbol(string str)
    {
        return str.Replace("\\n", "\n").Replace("/n", "\n");
    }

    public static bool StringIsNull(string str)
    {
        return string.IsNullOrEmpty(str) || str == "0";
    }

    public static string DelQuotationMarks(string str)
    {
        if (str.IndexOf('"') == 0) 
        {
            str = str.Substring(1, str.Length - 2);
        }
        return str;
    }
    
    public static List<string> ToStringList(string str, char factor = ',')
    {
        if (StringIsNull(str))
        {
            return null;
        }

        List<string> mails = new List<string>();
        string[] tempStr = str.Split(factor);

        mails.AddRange(tempStr);

        if (string.IsNullOrEmpty(mails[mails.Count - 1]))
        {
            mails.RemoveAt(mails.Count - 1);
        }

        return mails;
    }

    public static List<int> ToIntList(string str, char factor = ',')
    {
        List<int> mails = new List<int>();
        var tempStr = ToStringList(str, factor);
       
        if (tempStr != null && tempStr.Count > 0)
        {
            int len = tempStr.Count;
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(tempStr[i]))
                {
                    continue;
                }
                int id = int.Parse(tempStr[i]);
                mails.Add(id);
            }
        }
        return mails;
    }

    public static List<uint> ToUintList(string str, char factor = ',')
    {
        List<uint> mails = new List<uint>();
        var tempStr = ToStringList(str, factor);

        if (tempStr != null && tempStr.Count > 0)
        {
            int len = tempStr.Count;
            for (int i = 0; i < len; i++)
            {
                if (string.IsNullOrEmpty(tempStr[i]))
                {
                    continue;
                }
                uint id = uint.Parse(tempStr[i]);
                mails.Add(id);
            }
        }
        return mails;
    }
}
