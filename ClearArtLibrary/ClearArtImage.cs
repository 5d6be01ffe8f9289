/*
 * Holds one downloadable image in plain settable fields: its location, its kind, the show's TVDB
 * id and name, and a season number that only matters for season thumbnails.
 */
using System;

namespace ClearArtLibrary
{
    public class ClearArtImage
    {
        public enum ImageType { ClearArt, ClearTitle, SeasonThumb, TVThumb, ClearLogo };

        private string m_imagePath;
        private int m_seasonNum;
        private ImageType m_type;
        private string m_tvdbId;
        private string m_showName;
        public string ShowName
        {
            get { return m_showName; }
            set { m_showName = value; }
        }
        public string TvdbId
        {
            get { return m_tvdbId; }
            set { m_tvdbId = value; }
        }

        /// <summary>
        /// Season thumbnails include their season, e.g. SeasonThumb with season 3 gives
        /// "SeasonThumb (3)"; every other kind gives just the enum name.
        /// </summary>
        public override string ToString()
        {
            if (m_type == ImageType.SeasonThumb)
                return m_type + " (" + m_seasonNum + ")";
            return m_type.ToString();
        }

        public string ImagePath
        {
            get { return m_imagePath; }
            set { m_imagePath = value; }
        }

        public int SeasonNum
        {
            get { return m_seasonNum; }
            set { m_seasonNum = value; }
        }

        public ImageType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
