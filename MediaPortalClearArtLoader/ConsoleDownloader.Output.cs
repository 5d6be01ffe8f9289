/*
 * Provides the console side of the downloader: progress and the end of a run go to standard
 * output, file names are built from the pattern and the output folder, images are filtered by
 * type, and one chosen image is fetched with a given WebClient and logged. GetFileName reads
 * folderPath, so it must be set before any name is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using ClearArtLibrary;

namespace MediaPortalClearArtLoader
{
  partial class ConsoleDownloader
  {
    #region Fields
    // The pattern takes the window's placeholders: %s series id, %n series name, %i index.
    private readonly string fileNamePattern;
    private string folderPath;
    #endregion

    internal ConsoleDownloader(string _fileNamePattern)
    {
      fileNamePattern = _fileNamePattern;
    }

    #region Methods
    private void SetProgressBar(int _range, int _value)
    {
      Console.WriteLine("Progress: " + _value + "/" + _range);
    }

    private void EndProcessing()
    {
      Console.WriteLine("Processing ended");
    }

    private string GetFileName(int _serieId, string _serieName, int _index)
    {
      // Characters that a file name cannot hold become "_" in the series name.
      var fileName = fileNamePattern.Replace("%s", _serieId.ToString())
        .Replace("%n", string.Join("_", _serieName.Split(Path.GetInvalidFileNameChars())))
        .Replace("%i", _index.ToString());
      // The path is joined with a backslash, not Path.Combine. For example, folder "C:\art",
      // pattern "%s_%n_%i.png", id 80002, name "Many/Arts" and index 0 give
      // "C:\art\80002_Many_Arts_0.png".
      return folderPath + "\\" + fileName;
    }

    private List<ClearArtImage> GetImageByType(List<ClearArtImage> _images, ClearArtImage.ImageType _imageType)
    {
      return _images.Where(image => image.Type == _imageType).ToList();
    }

    private void DownloadImage(int _index, List<ClearArtImage> _images, WebClient _client, string _fileName, string _serieName)
    {
      // _index must lie within _images, and the log line is written only if the download returns
      // without throwing.
      _client.DownloadFile(_images[_index].ImagePath, _fileName);
      Log("Downloaded " + _images[_index].ImagePath + " for series " + _serieName);
    }
    #endregion
  }
}
