/*
 * Reads a target URL, a name, a camera flag and an optional window size from the query string. It
 * keeps the URL only when it has no scheme or an http or https scheme, then passes all five values
 * to the client function loadDashboard through the body's onload attribute.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace BingMap.Web
{
    public class windowDisplay : System.Web.UI.Page
    {

        string _url, _name; bool _isCameraSensitive;

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Body;

        public string Name { get { return _name; } set { _name = value; } }
        public string Url { get { return _url; } set { _url = value; } }
        public string WinWidth { get; set; }
        public string WinHeight { get; set; }

        public bool IsCameraSensitive
        {
            get
            {
                return _isCameraSensitive;
            }
            set
            {
                _isCameraSensitive = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The value is URL-decoded twice, and every "lookatfunction=" gets "parent." prefixed.
            Url = HttpUtility.UrlDecode(HttpUtility.UrlDecode(Request.QueryString["url"])).Replace("lookatfunction=", "lookatfunction=parent.");
            if (!IsHttpOrRelativeUrl(Url))
            {
                Url = string.Empty;
            }
            // If the Name key is absent, the indexer returns null and ToString throws.
            Name = Request.QueryString["Name"].ToString();

            if (Request.QueryString.AllKeys.Contains("isCameraSensitive"))
            {
                // Convert.ToBoolean accepts only "true" or "false", ignoring case, and throws
                // FormatException on any other text.
                IsCameraSensitive = Convert.ToBoolean(Request.QueryString["isCameraSensitive"].ToString());
            }
            else
            {
                IsCameraSensitive = false;
            }
            if (Request.QueryString.AllKeys.Contains("width"))
            {
                WinWidth = Request.QueryString["width"].ToString();
            }

            if (Request.QueryString.AllKeys.Contains("height"))
            {
                WinHeight = Request.QueryString["height"].ToString();
            }

            // IsCameraSensitive is written as True or False; a WinWidth or WinHeight that was
            // never set encodes to an empty string.
            Body.Attributes.Add("onload", "javascript:loadDashboard('" + HttpUtility.JavaScriptStringEncode(Url) + "','" + HttpUtility.JavaScriptStringEncode(Name) + "','" + IsCameraSensitive + "','" + HttpUtility.JavaScriptStringEncode(WinWidth) + "','" + HttpUtility.JavaScriptStringEncode(WinHeight) + "')");
        }

        private static bool IsHttpOrRelativeUrl(string url)
        {
            string s = new string(url.Where(c => c != '\t' && c != '\r' && c != '\n').ToArray());
            int start = 0;
            while (start < s.Length && s[start] <= ' ')
            {
                start++;
            }
            s = s.Substring(start);
            int colon = s.IndexOf(':');
            // With no colon there can be no scheme, so the URL is treated as relative.
            if (colon < 0)
            {
                return true;
            }
            // A delimiter before the first colon puts that colon in the path, query or fragment,
            // as in "/a?t=1:2", so the URL is relative.
            int delimiter = s.IndexOfAny(new[] { '/', '?', '#' });
            if (delimiter >= 0 && delimiter < colon)
            {
                return true;
            }
            string scheme = s.Substring(0, colon);
            return scheme.Equals(Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                || scheme.Equals(Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase);
        }
    }
}
