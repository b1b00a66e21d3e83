// Stand-in for I2 Localization's LocalizedString: a term whose text is its English value in Resources/I2Languages (CSV: Term,English); a missing term shows the term.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    [Serializable]
    public struct LocalizedString
    {
        public string mTerm;

        static Dictionary<string, string> texts;

        static LocalizedString()
        {
            Engine.OnReset += () => texts = null;
        }

        public static implicit operator string(LocalizedString localized)
        {
            return localized.ToString();
        }

        public static implicit operator LocalizedString(string term)
        {
            LocalizedString localized = new LocalizedString();
            localized.mTerm = term;
            return localized;
        }

        public override string ToString()
        {
            if (texts == null)
            {
                texts = Load();
            }
            string term = mTerm ?? string.Empty;
            string text;
            return texts.TryGetValue(term, out text) ? text : term;
        }

        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            TextAsset file = Resources.Load<TextAsset>("I2Languages");
            if (file == null)
            {
                return table;
            }
            List<List<string>> rows = ParseCsv(file.text);
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count >= 2)
                {
                    // Only the second column is read, so a term always gives that column's text
                    // whatever the language, unlike I2, which translates into the current
                    // language; the CSV comes from a Resources text asset, not from I2's language
                    // source.
                    table[rows[i][0]] = rows[i][1];
                }
            }
            return table;
        }

        // Records of comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a quote.
        static List<List<string>> ParseCsv(string csv)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n')
                {
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else if (c != '\r')
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
