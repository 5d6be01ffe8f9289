/*
 * Calls each of the three artwork sources directly against the test artwork server, with the proxy
 * set process-wide by ArtSites.Use. Each test compares the images a source lists by type, season,
 * series id and address. The last test checks that an unknown series and an unreachable proxy each
 * give an empty list rather than an exception.
 */
using System.Linq;
using ClearArtLibrary;
using ClearArtLibrary.FanartTv;
using ClearArtLibrary.LockstockMods;
using ClearArtLibrary.XbmcStuff;
using Xunit;

namespace ClearArtLoader.Tests
{
    [Collection("sites")]
    public class LibraryTests
    {
        private readonly ArtSites m_sites;

        public LibraryTests(ArtSites sites)
        {
            m_sites = sites;
            // The default proxy is reset for each test, since an earlier test may have left a
            // silent proxy in place.
            m_sites.Use();
        }

        private static string[] Describe(ClearArtDownloader downloader, string id)
        {
            return downloader.GetImages(id).Select(i => i.Type + " " + i.SeasonNum + " " + i.TvdbId + " " + i.ImagePath).ToArray();
        }

        [Fact]
        public void FanartTvListsThumbsArtsLogosAndSeasonThumbs()
        {
            Assert.Equal(new[]
            {
                "TVThumb 0 80002 http://fanart.tv/art/80002/tvthumb-4.png",
                "ClearArt 0 80002 http://fanart.tv/art/80002/clearart-0.png",
                "ClearArt 0 80002 http://fanart.tv/art/80002/clearart-1.png",
                "ClearLogo 0 80002 http://fanart.tv/art/80002/clearlogo-2.png",
                "SeasonThumb 0 80002 http://fanart.tv/art/80002/seasonthumb-3.png"
            }, Describe(new FanartTvDownloader(), "80002"));
        }

        [Fact]
        public void XbmcStuffListsThumbsArtsAndSeasonThumbsWithTheirSeason()
        {
            Assert.Equal(new[]
            {
                "TVThumb 0 80002 http://xbmcstuff.com/art/80002/tvthumb-1.png",
                "ClearArt 0 80002 http://xbmcstuff.com/art/80002/clearart-0.png",
                "SeasonThumb 1 80002 http://xbmcstuff.com/art/80002/seasonthumb-2.png",
                "SeasonThumb 2 80002 http://xbmcstuff.com/art/80002/seasonthumb-3.png"
            }, Describe(new XBMCStuffDownloader(), "80002"));
        }

        [Fact]
        public void LockstockModsListsLogosWithTheShowName()
        {
            var _logos = new LockstockModsDownloader().GetImages("80002");

            Assert.Equal(new[] { "http://www.lockstockmods.net/art/80002/clearlogo-0.png", "http://www.lockstockmods.net/art/80002/clearlogo-1.png" },
                _logos.Select(i => i.ImagePath));
            Assert.All(_logos, i => Assert.Equal(ClearArtImage.ImageType.ClearLogo, i.Type));
            Assert.All(_logos, i => Assert.Equal("Many Arts", i.ShowName));
        }

        [Fact]
        public void EachSourceGivesAnEmptyListWhenTheSiteHasNothingOrCannotBeReached()
        {
            var _sources = new ClearArtDownloader[] { new FanartTvDownloader(), new XBMCStuffDownloader(), new LockstockModsDownloader() };
            Assert.All(_sources, s => Assert.Empty(s.GetImages("80003")));

            // Nothing listens at the proxy's port once it is stopped.
            Project.SilentProxy().Stop();
            try
            {
                // Each source must turn the connection failure into an empty list.
                Assert.All(_sources, s => Assert.Empty(s.GetImages("80002")));
            }
            finally
            {
                // The test artwork server is restored as the proxy even when an assertion fails,
                // so later tests do not inherit the closed port.
                m_sites.Use();
            }
        }
    }
}
