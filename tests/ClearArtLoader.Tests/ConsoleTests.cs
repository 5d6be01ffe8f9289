/*
 * Runs the built program under mono as a separate process, pointing its http_proxy at the shared
 * test artwork server. Each test checks both the program's standard output and the files it
 * writes. One test covers full command-line runs over a generated series database; the other
 * passes a file that is not a database.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ClearArtLoader.Tests
{
    [Collection("sites")]
    public class ConsoleTests
    {
        private readonly ArtSites m_sites;

        public ConsoleTests(ArtSites sites)
        {
            m_sites = sites;
        }

        /// <summary>Runs the built program with arguments, as from a shell, and gives its output.</summary>
        private string Run(params string[] args)
        {
            var _program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MediaPortalClearArtLoader.exe");
            // Each argument is wrapped in double quotes, so a folder or pattern containing spaces
            // stays one argument.
            var _start = new ProcessStartInfo("mono", string.Join(" ", new[] { _program }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // The child process does not share this process's WebRequest.DefaultWebProxy, so the
            // proxy reaches it through the environment.
            _start.EnvironmentVariables["http_proxy"] = m_sites.Proxy;
            // MONO_IOMAP makes Mono map backslashes and letter case in paths, which the program's
            // backslash-joined file names need outside Windows.
            _start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var _process = Process.Start(_start))
            {
                // Output is read to the end before waiting, so a full pipe cannot stall the child;
                // the child then has 60 seconds to exit.
                var _output = _process.StandardOutput.ReadToEnd();
                Assert.True(_process.WaitForExit(60000));
                return _output;
            }
        }

        [Fact]
        public void TheCommandLineSavesImagesFromAllThreeSourcesUnderThePattern()
        {
            var _folder = Project.NewFolder();
            var _database = Project.Rename(Project.Database(), 80002, "Many/Arts");
            // With overwrite set to false, this existing file for series 80001 must survive the
            // run untouched.
            File.WriteAllText(Path.Combine(_folder, "80001_Single Show_0.png"), "already here");

            var _output = Run(_folder, _database, "%s_%n_%i.png", "PickFirst", "ClearArt", "false");

            Assert.Contains("Image is already loaded for Single Show", _output);
            Assert.Contains("Choose first available image", _output);
            Assert.Contains("No images available for series Nothing Here", _output);
            Assert.Equal("already here", File.ReadAllText(Path.Combine(_folder, "80001_Single Show_0.png")));
            Assert.Equal(m_sites.Image("http://xbmcstuff.com/art/80002/clearart-0.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_Many_Arts_0.png")));

            // The second run into the same folder expects 80002's index 0 to now hold fanart.tv's
            // logo and index 2 to hold lockstockmods' second logo.
            Run(_folder, _database, "%s_%n_%i.png", "LoadAll", "ClearLogo", "false");

            Assert.Equal(m_sites.Image("http://fanart.tv/art/80002/clearlogo-2.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_Many_Arts_0.png")));
            Assert.Equal(m_sites.Image("http://www.lockstockmods.net/art/80002/clearlogo-1.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_Many_Arts_2.png")));
            Assert.Equal(m_sites.Image("http://www.lockstockmods.net/art/80004/clearlogo-0.png"), File.ReadAllBytes(Path.Combine(_folder, "80004_Logo Show_0.png")));
        }

        [Fact]
        public void TheCommandLineReportsAFileThatIsNotASeriesDatabase()
        {
            // stubs/series.sql is SQL text rather than a built database, so the program must print
            // its error line.
            Assert.Contains("Error processing database!", Run(Project.NewFolder(), Project.File("stubs/series.sql"), "%s.png", "PickFirst", "ClearArt", "false"));
        }
    }
}
