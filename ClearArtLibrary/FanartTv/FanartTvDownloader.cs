/*
 * Fetches a show's fanart XML and turns each child of the tvthumbs, cleararts, clearlogos and
 * seasonthumbs groups into a typed image whose path is the child's url attribute. Every fanart
 * element is scanned, and within each one the groups are read in that order. Any failure,
 * including a fetch that yields no document, ends the scan and returns whatever was gathered up to
 * that point.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ClearArtLibrary.FanartTv
{
    public class FanartTvDownloader : ClearArtDownloader
    {

        public List<ClearArtImage> GetImages(string _tvdbId)
        {
            List<ClearArtImage> retVal = new List<ClearArtImage>();
            ClearArtImage temp;

            XmlNodeList nl;
            try
            {
                // Fetch returns null after two failed attempts, so calling GetElementsByTagName on
                // it throws, and the catch below turns that into an empty list.
                nl = Xml.XmlDownloader.Fetch("http://fanart.tv/api/fanart.php?id=" + _tvdbId).GetElementsByTagName("fanart");

                foreach (XmlNode xn in nl)
                {
                    if (xn["tvthumbs"] != null)
                    {
                        XmlNodeList n2 = xn["tvthumbs"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            temp = new ClearArtImage();
                            temp.TvdbId = _tvdbId;
                            // A child with no url attribute, or a non-element child such as a
                            // comment, throws here and ends the whole scan.
                            temp.ImagePath = xn2.Attributes["url"].Value;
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
                            temp.ImagePath = xn2.Attributes["url"].Value;
                            temp.Type = ClearArtImage.ImageType.ClearArt;
                            retVal.Add(temp);
                        }
                    }
                    if (xn["clearlogos"] != null)
                    {
                        XmlNodeList n2 = xn["clearlogos"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            temp = new ClearArtImage();
                            temp.TvdbId = _tvdbId;
                            temp.ImagePath = xn2.Attributes["url"].Value;
                            temp.Type = ClearArtImage.ImageType.ClearLogo;
                            retVal.Add(temp);
                        }
                    }
                    if (xn["seasonthumbs"] != null)
                    {
                        XmlNodeList n2 = xn["seasonthumbs"].ChildNodes;
                        foreach (XmlNode xn2 in n2)
                        {
                            temp = new ClearArtImage();
                            // SeasonNum is not set for this source, so every season thumb from it
                            // reports season 0.
                            temp.ImagePath = xn2.Attributes["url"].Value;
                            temp.TvdbId = _tvdbId;
                            temp.Type = ClearArtImage.ImageType.SeasonThumb;
                            retVal.Add(temp);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Returning the partly filled list lets callers use the images read before the
                // failure.
                return retVal;
            }

            return retVal;
        }
    }
}
