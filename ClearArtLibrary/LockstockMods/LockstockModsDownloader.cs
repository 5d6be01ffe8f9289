/*
 * Fetches a show's logo XML and returns one ClearLogo image per logo element, each tagged with the
 * TVDB id and the show name from the root logos element. Any failure returns the images gathered
 * before it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ClearArtLibrary.LockstockMods
{
    public class LockstockModsDownloader : ClearArtDownloader
    {

        #region Public Methods

        public List<ClearArtImage> GetImages(string _tvdbId)
        {
            List<ClearArtImage> retVal = new List<ClearArtImage>();
            ClearArtImage temp;

            XmlDocument doc;
            try
            {
                doc = Xml.XmlDownloader.Fetch("http://www.lockstockmods.net/logos/getlogo.php?id=" + _tvdbId);

                // The name is the first attribute of the first logos element, whatever it is
                // called; a missing element or attribute throws, giving an empty list.
                string showName = doc.GetElementsByTagName("logos")[0].Attributes[0].Value;


                XmlNodeList nl = doc.GetElementsByTagName("logo");
                foreach (XmlNode xn in nl)
                {
                    temp = new ClearArtImage();
                    temp.TvdbId = _tvdbId;
                    temp.ImagePath = xn.Attributes["url"].Value;
                    temp.ShowName = showName;
                    temp.Type = ClearArtImage.ImageType.ClearLogo;
                    retVal.Add(temp);
                }
            }
            catch (Exception)
            {
                return retVal;
            }
            return retVal;
        }


        #endregion Public Methods
    }
}
