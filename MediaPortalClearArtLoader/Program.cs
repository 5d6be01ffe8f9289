/*
 * Serves as the entry point: with any arguments it runs one download from the command line and
 * exits, and with none it opens the main window.
 */
using System;
using System.Windows.Forms;
using ClearArtLibrary;

namespace MediaPortalClearArtLoader
{
    static class Program
    {
        /// <summary>
        /// The Windows Forms window and the dialogs it opens need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Without the window: folder, database, file name pattern, mode, image type and
                // overwrite, the two enums given by name.
                if (args.Length != 6)
                {
                    Console.WriteLine("Usage: MediaPortalClearArtLoader.exe <output folder> <series database> <file name pattern> <ManualSelect|PickFirst|PickRandom|LoadAll> <ClearArt|ClearTitle|SeasonThumb|TVThumb|ClearLogo> <true|false>");
                    return;
                }
                // This Enum.Parse overload matches names case-sensitively and throws on an unknown
                // one, while bool.Parse accepts "true" or "false" in any case and throws on
                // anything else.
                var _option = (ConsoleDownloader.MultipleImagesOptions)Enum.Parse(typeof(ConsoleDownloader.MultipleImagesOptions), args[3]);
                var _type = (ClearArtImage.ImageType)Enum.Parse(typeof(ClearArtImage.ImageType), args[4]);
                // The file name pattern goes to the constructor; the folder, database, mode, type
                // and overwrite flag go to the run.
                new ConsoleDownloader(args[2]).StartConsoleDownloading(args[0], args[1], _option, _type, bool.Parse(args[5]));
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
