// Stand-in for the SimpleJSON library: a JSON object built field by field; string values are written as given.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace SimpleJSON
{
    public class JSONNode
    {
        /// <summary>The text with JSON's escapes applied, without the surrounding quotes.</summary>
        public static string Escape(string text)
        {
            string quoted = JsonConvert.ToString(text);
            return quoted.Substring(1, quoted.Length - 2);
        }
    }

    public class JSONObject : JSONNode
    {
        private readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string name, string value)
        {
            // A string value is put between quotes without being escaped, while SimpleJSON escapes
            // string values when it writes them.
            _fields.Add(new KeyValuePair<string, string>(name, value == null ? "null" : "\"" + value + "\""));
        }

        public void AddField(string name, int value)
        {
            _fields.Add(new KeyValuePair<string, string>(name, value.ToString(CultureInfo.InvariantCulture)));
        }

        public void AddField(string name, float value)
        {
            _fields.Add(new KeyValuePair<string, string>(name, value.ToString("R", CultureInfo.InvariantCulture)));
        }

        public void AddField(string name, bool value)
        {
            _fields.Add(new KeyValuePair<string, string>(name, value ? "true" : "false"));
        }

        public override string ToString()
        {
            return "{" + string.Join(",", _fields.Select(f => "\"" + Escape(f.Key) + "\":" + f.Value)) + "}";
        }
    }
}
