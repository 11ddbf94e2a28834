/*
 * JSONObject helpers that escape string values or add a field only when it holds a non-default
 * value. Skipped fields are absent from the output rather than written as zero, false or empty.
 */
using SimpleJSON;
public static class JSONExtensions 
{
    public static void AddFieldEscaped(this JSONObject json, string name, string value)
    {
        // A null value is passed through without escaping.
        json.AddField(name, (value == null) ? value : JSONNode.Escape(value));
    }
    public static void AddFieldIfNotZero(this JSONObject json,string name, int value)
    {
        if(value != 0)
        {
            json.AddField(name, value);
        }
    }
    public static void AddFieldIfNotZero(this JSONObject json,string name, float value)
    {
        // The comparison is exact, so 0.0001 is added while 0 and -0 are skipped.
        if (value != 0)
        {
            json.AddField(name, value);
        }
    }
    public static void AddFieldIfTrue(this JSONObject json, string name, bool value)
    {
        if (value == true)
        {
            json.AddField(name, value);
        }
    }
    public static void AddFieldIfNotNullAndNotEmpty(this JSONObject json, string name, string value)
    {
        if (string.IsNullOrEmpty(value) == false)
        {
            json.AddField(name, value);
        }
    }
}
