/*
 * Common contract for sources that list images for a TVDB id.
 */
using System.Collections.Generic;

namespace ClearArtLibrary
{
    public interface ClearArtDownloader
    {
        List<ClearArtImage> GetImages(string _tvdbId);
    }
}
