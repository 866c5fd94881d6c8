using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Assets.Config
{
    // One row of a config table.
    [Serializable]
    public abstract class ConfigDataBase
    {
        public abstract uint Key();

        // Computes the derived fields once the row's fields are filled.
        public virtual void DeserializeMember()
        {
        }
    }

    // A config table: rows by key. The text is tab-separated, its first line the names of the row's fields
    // (private ones too); an empty cell leaves a number at its default and gives a string "".
    [Serializable]
    public class ConfigBase<T> where T : ConfigDataBase
    {
        private SortedDictionary<uint, T> _datas = new SortedDictionary<uint, T>();

        public T GetData(uint key)
        {
            T data;
            _datas.TryGetValue(key, out data);
            return data;
        }

        // A new list in key order each call (callers remove items from it).
        public List<T> GetDataList()
        {
            return new List<T>(_datas.Values);
        }

        // Reads Resources/Config/<name>.
        public void Load(string name)
        {
            Parse(ResourceManager.Instance.LoadBytes(name).text);
        }

        public void Parse(string text)
        {
            _datas.Clear();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            string[] lines = text.Replace("\r", "").Split('\n');
            string[] names = lines[0].TrimStart('\uFEFF').Split('\t');
            FieldInfo[] fields = new FieldInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                fields[i] = typeof(T).GetField(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (fields[i] == null)
                {
                    throw new Exception(typeof(T).Name + " has no field '" + names[i] + "'");
                }
            }

            for (int l = 1; l < lines.Length; l++)
            {
                if (lines[l].Length == 0)
                {
                    continue;
                }
                string[] cells = lines[l].Split('\t');
                T row = (T)Activator.CreateInstance(typeof(T), true);
                for (int i = 0; i < fields.Length && i < cells.Length; i++)
                {
                    SetField(row, fields[i], cells[i]);
                }
                row.DeserializeMember();
                _datas[row.Key()] = row;
            }
        }

        private static void SetField(T row, FieldInfo field, string cell)
        {
            Type type = field.FieldType;
            if (type == typeof(string))
            {
                field.SetValue(row, cell);
            }
            else if (cell.Length == 0)
            {
                return;
            }
            else
            {
                field.SetValue(row, Convert.ChangeType(cell, type, CultureInfo.InvariantCulture));
            }
        }
    }
}
