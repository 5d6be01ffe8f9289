/*
 * Collects series ids and names from the local_series table of a SQLite database, then fetches
 * clear-art images for each series from three online sources and saves them, writing progress to
 * the console. StartConsoleDownloading works in two phases. A read pass fills an id-to-name
 * dictionary and drives the progress bar by row count. A download pass then resets the progress
 * bar to the series count. The folderPath field is set first so later file-name building can use
 * it, and the override flag and MultipleImagesOptions value decide which images are fetched.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Net;
using ClearArtLibrary;
using ClearArtLibrary.FanartTv;
using ClearArtLibrary.LockstockMods;
using ClearArtLibrary.XbmcStuff;

namespace MediaPortalClearArtLoader
{
  partial class ConsoleDownloader
  {
    #region enumerators
    /// <summary>
    /// Selects how a series with several images of the requested type is handled; the download loop
    /// has branches for PickFirst, PickRandom and LoadAll.
    /// </summary>
    internal enum MultipleImagesOptions
    {
      ManualSelect,
      PickFirst,
      PickRandom,
      LoadAll,
    }
    #endregion

    #region Methods
    internal void StartConsoleDownloading(string _folderPath, string _dbPath, MultipleImagesOptions _option,
                                          ClearArtImage.ImageType _imageType, Boolean _overrideExisting)
    {
      folderPath = _folderPath;
      try
      {
        var series =
          new Dictionary<int, String>();
        var lstNoImagesAvailable = new List<int>();
        var conn = new SQLiteConnection(SQLiteConnStr(_dbPath));
        try
        {
          conn.Open();
          SQLiteCommand cmd = conn.CreateCommand();
          cmd.CommandText = "Select count(*) from local_series";
          // The row count is read before the rows so the progress bar has a total from the start.
          var total = (long)cmd.ExecuteScalar();
          cmd.CommandText = "SELECT * FROM local_series";
          SQLiteDataReader result = cmd.ExecuteReader();
          SetProgressBar((int)total, 0);
          int loaded = 0;
          while (result.Read())
          {
            // A row that throws is skipped without advancing the loaded count.
            try
            {
              // Column 0 is taken as the name and column 1 as the id; a null or unreadable value
              // becomes an empty name or id 0.
              var serieName = SafeStr(result, 0);
              var serieId = SafeInt32(result, 1);
              Log("Found " + serieName + "(" + serieId + ")");
              // For duplicate ids the first name seen is kept, so the download pass handles each
              // series once.
              if (!series.ContainsKey(serieId))
              {
                series.Add(serieId, serieName);
              }

              loaded++;
              SetProgressBar((int)total, loaded);
            }
            catch (Exception)
            {
            }
          }
          result.Close();
          result.Dispose();
          cmd.Dispose();

          conn.Close();
          conn.Dispose();
        }
        catch (Exception)
        {
          conn.Dispose();
          Log("Error processing database!");
          EndProcessing();
          return;
        }

        if (series.Count > 0)
        {
          SetProgressBar(series.Count, 0);
          WebClient client = new WebClient();
          Random rand = new Random();
          List<ClearArtDownloader> clearartDownloaders = new List<ClearArtDownloader>
          {
            new XBMCStuffDownloader(), new FanartTvDownloader(), new LockstockModsDownloader()
          };
          int processed = 0;
          foreach (var serie in series)
          {
            var serieId = serie.Key;
            var serieName = serie.Value;

            // A series is skipped only when overriding is off, the option is not LoadAll and the
            // file for index 0 already exists; LoadAll always fetches again.
            if (_overrideExisting || _option == MultipleImagesOptions.LoadAll ||
                !File.Exists(GetFileName(serieId, serieName, 0)))
            {
              Log("Loading available images for " + serieName + "(" + serieId + ")");
              var onlineImages = new List<ClearArtImage>();
              foreach (var downloader in clearartDownloaders)
              {
                // Images from all three sources are pooled in list order before being filtered by
                // type.
                onlineImages.AddRange(downloader.GetImages(serieId.ToString()));
              }
              var localImages = GetImageByType(onlineImages, _imageType);
              if (localImages != null && localImages.Count > 0)
              {
                if (localImages.Count == 1)
                {
                  DownloadImage(0, localImages, client, GetFileName(serieId, serieName, 0), serieName);
                }
                else
                {
                  Log("More than one image available for " + serieName + "(" + serieId + ")");
                  if (_option == MultipleImagesOptions.PickFirst)
                  {
                    Log("Choose first available image");
                    DownloadImage(0, localImages, client, GetFileName(serieId, serieName, 0), serieName);
                  }
                  else if (_option == MultipleImagesOptions.PickRandom)
                  {
                    // Random.Next(n) returns 0 to n-1, so with 3 images r is 0, 1 or 2; that index
                    // is also passed to GetFileName.
                    int r = rand.Next(localImages.Count);
                    Log("Choosing random imgage between 0 and " + (localImages.Count - 1) + "-> " + r);
                    DownloadImage(r, localImages, client, GetFileName(serieId, serieName, r), serieName);
                  }
                  else if (_option == MultipleImagesOptions.LoadAll)
                  {
                    // Each image gets its own index in the file name, for example 0, 1 and 2 for
                    // three images.
                    for (int idx = 0; idx < localImages.Count; idx++)
                    {
                      string fileName = GetFileName(serieId, serieName, idx);
                      DownloadImage(idx, localImages, client, fileName, serieName);
                    }
                  }
                }
              }
              else
              {
                Log("No images available for series " + serieName);
                // Ids of series with no matching image are gathered here.
                lstNoImagesAvailable.Add(serieId);
              }
            }
            else
            {
              Log("Image is already loaded for " + serieName);
            }
            processed++;
            SetProgressBar(series.Count, processed);
          }
          client.Dispose();
        }
      }
      catch (Exception ex)
      {
        // Any other failure is logged with the full exception text before processing ends.
        Log("Uncaught error: " + ex);
        EndProcessing();
      }
    }

    private void Log(string _message)
    {
      Console.WriteLine(_message);
    }

    private string SQLiteConnStr(string dbName)
    {
      // Pooling is on and the database is opened read-write.
      return "Data Source=" + dbName + ";Pooling=true;Read Only=false";
    }

    /// <summary>
    /// Returns an empty string for a null column or any read error, so callers never get null.
    /// </summary>
    private string SafeStr(SQLiteDataReader reader, int idx)
    {
      try
      {
        if (!reader.IsDBNull(idx))
        {
          return reader.GetString(idx);
        }
        else
        {
          return "";
        }
      }
      catch (Exception)
      {
        return "";
      }
    }

    /// <summary>
    /// Returns 0 for a null column or a read error; all such rows share key 0 in the series
    /// dictionary.
    /// </summary>
    private int SafeInt32(SQLiteDataReader reader, int idx)
    {
      try
      {
        return !reader.IsDBNull(idx) ? reader.GetInt32(idx) : 0;
      }
      catch (Exception)
      {
        return 0;
      }
    }
    #endregion
  }
}
