// Stand-in for the outside ValvaRel_Libs library: turns exam text into HTML.
// RTF goes to the RtfPipe package; plain text comes back HTML-encoded.
using System.Net;

namespace ValvaRel_Libs
{
    public static class Rtf2Html
    {
        public static string ToHtml(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (text.TrimStart().StartsWith("{\\rtf"))
            {
                return RtfPipe.Rtf.ToHtml(text);
            }
            return WebUtility.HtmlEncode(text).Replace("\r\n", "\n").Replace("\n", "<br />");
        }
    }
}
