/*
 * Drives the main window on its own UI thread through the Window helpers, setting and reading its
 * private controls by field name. The tests answer the message boxes, file dialog and image
 * selector as a user would, then check the saved files, the missing report and the log. Every run
 * goes through Process Database, the file dialog, the four-series prompt and the finish message,
 * and these dialogs must be answered in that order. Settings persistence, folder browsing, each
 * multiple-image mode, refused input, failed saves and pause, resume and cancel are covered.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MediaPortalClearArtLoader;
using MediaPortalClearArtLoader.Properties;
using Xunit;

namespace ClearArtLoader.Tests
{
    [Collection("sites")]
    public class WindowTests
    {
        /// <summary>
        /// These are the indexes of the multiple-images combo box items, in the order the first
        /// test asserts: Choose manually, Pick first, Pick random, Load all.
        /// </summary>
        private const int ChooseManually = 0, PickFirst = 1, PickRandom = 2, LoadAll = 3;

        private readonly ArtSites m_sites;

        public WindowTests(ArtSites sites)
        {
            m_sites = sites;
            // The test artwork server is set again in case an earlier test left a silent proxy as
            // the default.
            m_sites.Use();
        }

        private static T Get<T>(Main main, string name)
        {
            // Main's controls are private fields, so they are looked up by name; renaming a
            // control breaks these lookups.
            return Window.Field<T>(main, name);
        }

        /// <summary>The window, set up for a run into the folder with both grabbers.</summary>
        private static Main Open(string folder, string fileName, int mode, string imageType)
        {
            var _main = Window.Open(() => new Main());
            // Every control change goes through Invoke so that it runs on the window's own thread.
            Window.Do(_main, () =>
            {
                Get<TextBox>(_main, "txtOutputDir").Text = folder;
                Get<TextBox>(_main, "txtFileName").Text = fileName;
                // The mode is set by index constant, but the image type is chosen by its item
                // text.
                Get<ComboBox>(_main, "cbMultipleImages").SelectedIndex = mode;
                Get<ComboBox>(_main, "cbImageType").SelectedItem = imageType;
                Get<CheckBox>(_main, "cbUseXBMCStuff").Checked = true;
                Get<CheckBox>(_main, "cbUseFanartTv").Checked = true;
                Get<CheckBox>(_main, "cbMissingReport").Checked = true;
                Get<CheckBox>(_main, "cbOverrideExisting").Checked = false;
            });
            return _main;
        }

        /// <summary>Presses Process Database, picks the database and starts the run.</summary>
        private static void Start(Main main, string database)
        {
            // Click posts the press without waiting, because the press opens the modal file dialog
            // that OpenFile then fills in.
            Window.Click(main, "Process Database");
            Window.OpenFile(database);
            // The prompt names four series, which is how many the generated database holds.
            Window.Answer(Window.Message("Start Processing 4 series?"), "Yes");
        }

        private static void Finish()
        {
            Window.Answer(Window.Message("Finished processing 4 items!"), "OK");
        }

        private static bool Ready(Main main)
        {
            // A run counts as over once Download is enabled again and Cancel is hidden; callers
            // poll this because the worker ends on its own thread.
            return Window.Read(main, () => Get<Button>(main, "cmdDownload").Enabled && !Get<Button>(main, "cmdCancel").Visible);
        }

        [Fact]
        public void TheWindowShowsTheSavedSettingsAndSavesThemOnExitOnlyWhenAsked()
        {
            // The settings are written to disk before the window opens, so the window must load
            // them from storage.
            Settings.Default.LastFolder = "/tmp/saved";
            Settings.Default.LastFilename = "%s.png";
            // Image type 3 is the fourth item, TVThumb, as asserted below, and multiple-images 2
            // is Pick random.
            Settings.Default.LastImageTypeSettings = 3;
            Settings.Default.LastMultipleImages = 2;
            Settings.Default.LastOverwriteSettings = true;
            Settings.Default.LastXbmcSelected = true;
            Settings.Default.LastFanarttvSelected = false;
            Settings.Default.LastCreateMissing = false;
            Settings.Default.Save();

            var _main = Window.Open(() => new Main());
            Window.Do(_main, () =>
            {
                Assert.Equal("ClearArt Loader", _main.Text);
                Assert.Equal(new[] { "Choose manually", "Pick first item", "Pick random item", "Load all items" },
                    Get<ComboBox>(_main, "cbMultipleImages").Items.Cast<string>());
                Assert.Equal(new[] { "ClearArt", "ClearTitle", "SeasonThumb", "TVThumb", "ClearLogo" },
                    Get<ComboBox>(_main, "cbImageType").Items.Cast<string>());
                Assert.Equal("/tmp/saved", Get<TextBox>(_main, "txtOutputDir").Text);
                Assert.Equal("%s.png", Get<TextBox>(_main, "txtFileName").Text);
                Assert.Equal("TVThumb", Get<ComboBox>(_main, "cbImageType").SelectedItem);
                Assert.Equal(2, Get<ComboBox>(_main, "cbMultipleImages").SelectedIndex);
                Assert.True(Get<CheckBox>(_main, "cbOverrideExisting").Checked);
                Assert.True(Get<CheckBox>(_main, "cbUseXBMCStuff").Checked);
                Assert.False(Get<CheckBox>(_main, "cbUseFanartTv").Checked);
                Assert.False(Get<CheckBox>(_main, "cbMissingReport").Checked);

                Get<TextBox>(_main, "txtOutputDir").Text = "/tmp/changed";
                Get<ComboBox>(_main, "cbImageType").SelectedIndex = 4;
                Get<CheckBox>(_main, "cbUseFanartTv").Checked = true;
                // Closing stores the settings only with this box ticked; LastFilename is left
                // unchanged, so it must stay "%s.png".
                Get<CheckBox>(_main, "cbSaveSettingsOnExit").Checked = true;
                _main.Close();
            });
            // Reload reads the stored values, so these assertions see what Close wrote rather than
            // values held in memory.
            Settings.Default.Reload();
            Assert.Equal("/tmp/changed", Settings.Default.LastFolder);
            Assert.Equal(4, Settings.Default.LastImageTypeSettings);
            Assert.True(Settings.Default.LastFanarttvSelected);
            Assert.Equal("%s.png", Settings.Default.LastFilename);

            _main = Window.Open(() => new Main());
            Window.Do(_main, () =>
            {
                Assert.Equal("/tmp/changed", Get<TextBox>(_main, "txtOutputDir").Text);
                // In this second window the save box is left as the window sets it, so this folder
                // change must not be stored.
                Get<TextBox>(_main, "txtOutputDir").Text = "/tmp/not-saved";
                _main.Close();
            });
            Settings.Default.Reload();
            Assert.Equal("/tmp/changed", Settings.Default.LastFolder);
        }

        [Fact]
        public void BrowsePutsTheChosenFolderIntoTheOutputFolder()
        {
            var _main = Window.Open(() => new Main());
            Window.Click(_main, "Browse");
            var _dialog = Window.Await(f => f.Text == "Browse For Folder");
            Window.Do(_dialog, () =>
            {
                var _tree = Window.Controls(_dialog).OfType<TreeView>().Single();
                // The Personal node under the tree's first root is picked, so the text box must
                // then hold the Personal special folder's path.
                _tree.SelectedNode = _tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Personal");
            });
            Window.Answer(_dialog, "OK");

            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                Window.Read(_main, () => Get<TextBox>(_main, "txtOutputDir").Text));
            Window.Do(_main, _main.Close);
        }

        [Fact]
        public void ProcessDatabaseSavesTheFirstMatchSkipsLoadedSeriesAndReportsTheMissing()
        {
            var _folder = Project.NewFolder();
            // With overwrite off, this existing file must be kept, and the series logged as
            // already loaded.
            File.WriteAllText(Path.Combine(_folder, "80001_Single Show_0.png"), "already here");
            var _main = Open(_folder, "%s_%n_%i.png", PickFirst, "ClearArt");

            // Renaming 80002 to "Many/Arts" checks that the slash becomes an underscore in the
            // file name.
            Start(_main, Project.Rename(Project.Database(), 80002, "Many/Arts"));
            Finish();

            Assert.Equal("already here", File.ReadAllText(Path.Combine(_folder, "80001_Single Show_0.png")));
            // XBMCStuff is asked before FanartTv, so its clear art comes first. The slash cannot
            // stand in a file name.
            Assert.Equal(m_sites.Image("http://xbmcstuff.com/art/80002/clearart-0.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_Many_Arts_0.png")));
            // The folder should hold one file per series that has clear art, plus the report;
            // ordinal sorting makes the check independent of the file system's listing order.
            Assert.Equal(new[] { "80001_Single Show_0.png", "80002_Many_Arts_0.png", "missing_banners.txt" },
                Directory.GetFiles(_folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // Series without the requested type are written as name(id), one per line.
            Assert.Equal(new[] { "Nothing Here(80003)", "Logo Show(80004)" }, File.ReadAllLines(Path.Combine(_folder, "missing_banners.txt")));

            var _log = Window.Read(_main, () => Get<ListBox>(_main, "lbLog").Items.Cast<string>().ToArray());
            // The test expects the newest log entry at the top, so the last missing series, Logo
            // Show, appears at index 0.
            Assert.Equal("No images available for series Logo Show", _log[0]);
            Assert.Contains("Image is already loaded for Single Show", _log);
            Window.Do(_main, _main.Close);
        }

        [Fact]
        public void LoadAllSavesEveryMatchUnderItsIndexAndRandomSavesOne()
        {
            var _folder = Project.NewFolder();
            // Overwrite is off, yet LoadAll is still expected to replace this "old" file with
            // XBMCStuff's clear art.
            File.WriteAllText(Path.Combine(_folder, "80002_0.png"), "old");
            var _main = Open(_folder, "%s_%i.png", LoadAll, "ClearArt");
            Start(_main, Project.Database());
            Finish();
            Window.Do(_main, _main.Close);

            // The indexes follow the combined list: XBMCStuff's one clear art first, then
            // fanart.tv's two.
            Assert.Equal(m_sites.Image("http://xbmcstuff.com/art/80002/clearart-0.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_0.png")));
            Assert.Equal(m_sites.Image("http://fanart.tv/art/80002/clearart-0.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_1.png")));
            Assert.Equal(m_sites.Image("http://fanart.tv/art/80002/clearart-1.png"), File.ReadAllBytes(Path.Combine(_folder, "80002_2.png")));

            _folder = Project.NewFolder();
            _main = Open(_folder, "%s_%i.png", PickRandom, "ClearArt");
            Start(_main, Project.Database());
            Finish();
            Window.Do(_main, _main.Close);

            // PickRandom must save exactly one of 80002's three clear arts; which one it saves is
            // not checked.
            Assert.Single(Directory.GetFiles(_folder, "80002_*.png"));
        }

        [Fact]
        public void ChooseManuallySavesTheChosenImageSkipsOnCancelAndEndsOnAbort()
        {
            var _folder = Project.NewFolder();
            // The selector's title is expected to read "Select ClearArt for" plus the series name,
            // even for TVThumb.
            var _main = Open(_folder, "%s_%i.png", ChooseManually, "TVThumb");
            Start(_main, Project.Database());

            var _selector = Window.Await(f => f is ImageSelector && f.Text == "Select ClearArt for Single Show");
            var _list = Window.Controls(_selector).OfType<ListBox>().Single();
            // Choosing the second item saves fanart.tv's tvthumb-1 under index 1, giving
            // 80001_1.png.
            Window.Do(_selector, () => _list.SelectedIndex = 1);
            Window.Answer(_selector, "OK");
            // Skip series closes the dialog with Cancel, so nothing is saved for 80002 and the run
            // continues to the finish message.
            Window.Answer(Window.Await(f => f is ImageSelector && f.Text == "Select ClearArt for Many Arts"), "Skip series");
            Finish();
            Window.Do(_main, _main.Close);

            Assert.Equal(m_sites.Image("http://fanart.tv/art/80001/tvthumb-1.png"), File.ReadAllBytes(Path.Combine(_folder, "80001_1.png")));
            Assert.Empty(Directory.GetFiles(_folder, "80002_*"));
            // The skipped series is not listed as missing; only series with no images are.
            Assert.Equal(new[] { "Nothing Here(80003)", "Logo Show(80004)" }, File.ReadAllLines(Path.Combine(_folder, "missing_banners.txt")));

            _folder = Project.NewFolder();
            _main = Open(_folder, "%s_%i.png", ChooseManually, "SeasonThumb");
            Start(_main, Project.Database());
            _selector = Window.Await(f => f is ImageSelector);
            _list = Window.Controls(_selector).OfType<ListBox>().Single();
            // Season thumbs show their season number, with XBMCStuff's seasons 1 and 2 listed
            // before fanart.tv's season 0.
            Assert.Equal(new[] { "SeasonThumb (1)", "SeasonThumb (2)", "SeasonThumb (0)" },
                Window.Read(_selector, () => _list.Items.Cast<object>().Select(i => i.ToString()).ToArray()));
            // Abort ends the whole run with no finish message, "Aborted processing" logged and no
            // files written.
            Window.Answer(_selector, "Abort");

            Assert.True(SpinWait.SpinUntil(() => Ready(_main), 10000));
            Assert.Equal("Aborted processing", Window.Read(_main, () => Get<ListBox>(_main, "lbLog").Items[0]));
            Assert.Empty(Directory.GetFiles(_folder));
            Window.Do(_main, _main.Close);
        }

        [Fact]
        public void ProcessDatabaseRefusesABadFolderOrPatternAndReportsABadDatabaseOrAFailedSave()
        {
            // The checks come in order: the folder first, then the %i rule for Load all, then the
            // database.
            var _main = Open("/no/such/folder", "%s.png", PickFirst, "ClearArt");
            Window.Click(_main, "Process Database");
            Window.Answer(Window.Message("Please specify a valid directory first"), "OK");

            Window.Do(_main, () =>
            {
                Get<TextBox>(_main, "txtOutputDir").Text = Project.NewFolder();
                Get<ComboBox>(_main, "cbMultipleImages").SelectedIndex = LoadAll;
            });
            Window.Click(_main, "Process Database");
            // The pattern "%s.png" has no %i, so Load all is refused.
            Window.Answer(Window.Message("Please specify a \"%i\" placeholder when using the \"download all\" option"), "OK");

            Window.Do(_main, () => Get<ComboBox>(_main, "cbMultipleImages").SelectedIndex = PickFirst);
            Window.Click(_main, "Process Database");
            // The SQL text file cannot be opened as a database, so the run must report an error
            // and leave the window ready.
            Window.OpenFile(Project.File("stubs/series.sql"));
            Window.Answer(Window.Message("Error processing database!"), "OK");
            Assert.True(SpinWait.SpinUntil(() => Ready(_main), 10000));

            // A folder where the second series' file should go: its save fails.
            var _folder = Project.NewFolder();
            Directory.CreateDirectory(Path.Combine(_folder, "80002.png"));
            Window.Do(_main, () => Get<TextBox>(_main, "txtOutputDir").Text = _folder);
            Start(_main, Project.Database());
            // The failure is expected as a message starting "Uncaught error: "; MessageText gives
            // null for forms that are not message boxes, hence the empty-string fallback.
            Window.Answer(Window.Await(f => (Window.MessageText(f) ?? "").StartsWith("Uncaught error: ")), "OK");
            Assert.True(SpinWait.SpinUntil(() => Ready(_main), 10000));
            // 80001.png, saved before the failing series, must remain.
            Assert.True(File.Exists(Path.Combine(_folder, "80001.png")));
            Window.Do(_main, _main.Close);
        }

        [Fact]
        public void PauseSuspendsTheRunResumeGoesOnAndCancelEndsIt()
        {
            // With the silent proxy every request hangs, which keeps the run busy long enough to
            // pause and cancel it.
            var _proxy = Project.SilentProxy();
            try
            {
                var _main = Open(Project.NewFolder(), "%s.png", PickFirst, "ClearArt");
                Start(_main, Project.Database());
                // The worker thread is read from its private field so that its suspend state can
                // be checked directly.
                var _worker = Get<Thread>(_main, "m_processingThread");
                // This waits until the top log line starts with "Loading", meaning the worker has
                // begun a series.
                Assert.True(SpinWait.SpinUntil(() => Window.Read(_main, () => (string)Get<ListBox>(_main, "lbLog").Items[0]).StartsWith("Loading"), 10000));

                Window.Click(_main, "Pause");
                Assert.True(SpinWait.SpinUntil(() => Window.Read(_main, () => Get<Button>(_main, "cmdPauseProcessing").Text) == "Resume", 10000));
                // Pause must leave the worker suspended or with a suspend requested.
                Assert.NotEqual(0, (int)(_worker.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)));

                Window.Click(_main, "Resume");
                Assert.True(SpinWait.SpinUntil(() => Window.Read(_main, () => Get<Button>(_main, "cmdPauseProcessing").Text) == "Pause", 10000));
                Assert.Equal(0, (int)(_worker.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)));

                // Cancel while paused.
                Window.Click(_main, "Pause");
                Assert.True(SpinWait.SpinUntil(() => Window.Read(_main, () => Get<Button>(_main, "cmdPauseProcessing").Text) == "Resume", 10000));
                Window.Click(_main, "Cancel");
                Assert.True(SpinWait.SpinUntil(() => Ready(_main), 10000));
                // Cancelling while paused must also reset the button text to Pause.
                Assert.Equal("Pause", Window.Read(_main, () => Get<Button>(_main, "cmdPauseProcessing").Text));
                // Under Mono the abort of a worker that was suspended lands when its request times out.
                Assert.True(_worker.Join(30000));
                Window.Do(_main, _main.Close);
            }
            finally
            {
                // The silent listener is stopped and the test artwork server restored as the proxy
                // whether or not the test passed.
                _proxy.Stop();
                m_sites.Use();
            }
        }
    }
}
