/*
 * Fetches a show's XML from a scraper service and collects each child of every tvshow element's
 * tvthumbs, cleararts and seasonthumbs groups, taking the image location from the child's text
 * rather than an attribute. Season thumbs also carry a season number parsed from the child's
 * element name. A failed fetch or parse ends the work and returns the images gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ClearArtLibrary.XbmcStuff
{
    public class XBMCStuffDownloader : ClearArtDownloader
    {
   
        public List<ClearArtImage> GetImages(string _tvdbId)
        {
            List<ClearArtImage> retVal = new List<ClearArtImage>();
            ClearArtImage temp;

            XmlNodeList nl;
            try
            {
                // A null from Fetch, after its two failed attempts, throws here and is caught
                // below, giving an empty list.
                nl = Xml.XmlDownloader.Fetch("http://xbmcstuff.com/tv_scraper.php?id_scraper=YOUR_SCRAPER_ID&thetvdb=" + _tvdbId).GetElementsByTagName("tvshow");

                foreach (XmlNode xn in nl)
                {
                    if (xn["tvthumbs"] != null)
                    {
                        XmlNodeList n2 = xn["tvthumbs"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            temp = new ClearArtImage();
                            temp.TvdbId = _tvdbId;
                            // InnerText joins all text under the child, so the path is whatever
                            // text the element holds.
                            temp.ImagePath = xn2.InnerText;
                            temp.Type = ClearArtImage.ImageType.TVThumb;
                            retVal.Add(temp);
                        }
                    }
                    if (xn["cleararts"] != null)
                    {
                        XmlNodeList n2 = xn["cleararts"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            temp = new ClearArtImage();
                            temp.TvdbId = _tvdbId;
                            temp.ImagePath = xn2.InnerText;
                            temp.Type = ClearArtImage.ImageType.ClearArt;
                            retVal.Add(temp);
                        }
                    }
                    if (xn["seasonthumbs"] != null)
                    {
                        XmlNodeList n2 = xn["seasonthumbs"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            // The season comes from the element name, e.g. "season3" gives 3; a
                            // name that does not parse gives season 0.
                            int seasonNum;
                            // Replace removes every occurrence of "season", e.g. "seasonall"
                            // becomes "all", which fails to parse.
                            int.TryParse(xn2.Name.Replace("season", ""), out seasonNum);
                            temp = new ClearArtImage();
                            temp.ImagePath = xn2.InnerText;
                            temp.SeasonNum = seasonNum;
                            temp.TvdbId = _tvdbId;
                            temp.Type = ClearArtImage.ImageType.SeasonThumb;
                            retVal.Add(temp);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The caller receives only the images added before the failure.
                return retVal;
            }

            return retVal;
        }
    }
}
