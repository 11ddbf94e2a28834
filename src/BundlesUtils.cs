/*
 * Removes variant and compression suffixes from bundle names.
 */
using System.Text.RegularExpressions;

public static class BundlesUtils
{
    private static Regex _regex = new Regex(@"~.+");
    private static Regex _regexAndroidCompression = new Regex(@"\^.+");

    public static string RemoveBundleVariant(string bundleName)
    {
        // Deletes everything from the first '~' onward, e.g. "ui~hd" becomes "ui", and then does
        // the same from the first '^'.
        string newBundleName = _regex.Replace(bundleName, string.Empty);
        return _regexAndroidCompression.Replace(newBundleName, string.Empty);
    }
}
