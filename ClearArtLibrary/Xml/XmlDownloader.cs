using System;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;

namespace ClearArtLibrary.Xml
{
    class XmlDownloader
    {
        internal static XmlDocument Fetch(string url)
        {
            // A failed attempt is made once more.
            for (int i = 0; i < 2;i++ )
            {
                try
                {
                    var req = (HttpWebRequest)WebRequest.Create(url);
                    req.Timeout = 10000;
                    var resp = req.GetResponse();
                    try
                    {
                        using (var stream = resp.GetResponseStream())
                        {
                            var reader = new StreamReader(stream, Encoding.UTF8);
                            var str = reader.ReadToEnd();
                            var doc = new XmlDocument();
                            // With no resolver, LoadXml does not fetch external DTDs or entities
                            // referenced by the response.
                            doc.XmlResolver = null;
                            // Strips a leading space before the XML declaration, which LoadXml
                            // would reject, and turns double-escaped apostrophe and Œ entities
                            // into their characters.
                            str = str.Replace(" <?xml", "<?xml").Replace("&amp;#39;", "'").Replace("&amp;#338;", "Œ");
                            doc.LoadXml(str);
                            resp.Close();
                            stream.Close();
                            return doc;
                        }
                    }
                    finally
                    {
                        resp.Close();
                    }
                }
                catch
                {
                    // Any network, timeout or parse failure in both attempts yields null rather
                    // than an exception, so callers must check for null.
                }
            }
            return null;
        }
    }
}
