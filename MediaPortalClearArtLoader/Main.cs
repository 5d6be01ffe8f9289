/*
 * Reads series names and ids from the local_series table of a user-chosen SQLite file, then, on a
 * background thread, asks each ticked grabber for images of every series. It keeps the images of
 * the selected type and saves one or more of them to the output folder, named by the file-name
 * pattern. cmdDownload_Click starts m_processingThread with the database path, and that thread
 * reaches every control through Invoke, using Log, SetProgressBar, GetFileName and EndProcessing.
 * The pause and cancel handlers act on the same thread object. The constructor loads the last used
 * settings, and FormClosing stores them only when the save box is ticked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ClearArtLibrary;
using ClearArtLibrary.XbmcStuff;
using ClearArtLibrary.FanartTv;
using MediaPortalClearArtLoader.Properties;

namespace MediaPortalClearArtLoader
{
    public partial class Main : Form
    {
        /// <summary>
        /// Builds the form and then restores the last session's choices from the application
        /// settings.
        /// </summary>
        public Main()
        {
            InitializeComponent();

            cbMultipleImages.SelectedIndex = 0;

            // Lists the enum names in the order GetValues returns them. The worker later casts
            // SelectedIndex straight back to ImageType, so index and value agree only while the
            // enum values run 0, 1, 2… with no gaps.
            foreach (int _value in Enum.GetValues(typeof(ClearArtImage.ImageType)))
            {
                cbImageType.Items.Add(Enum.GetName(typeof(ClearArtImage.ImageType), _value));
            }

            cbUseXBMCStuff.Checked = Settings.Default.LastXbmcSelected;
            cbUseFanartTv.Checked = Settings.Default.LastFanarttvSelected;

            txtOutputDir.Text = Settings.Default.LastFolder;
            txtFileName.Text = Settings.Default.LastFilename;
            cbOverrideExisting.Checked = Settings.Default.LastOverwriteSettings;
            // A stored index outside the combo box's item range makes the SelectedIndex setter
            // throw, so saved values must match these item lists.
            cbMultipleImages.SelectedIndex = Settings.Default.LastMultipleImages;
            cbImageType.SelectedIndex = Settings.Default.LastImageTypeSettings;
            cbMissingReport.Checked = Settings.Default.LastCreateMissing;
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the box is unticked nothing is written, and the next start restores whatever
            // was saved last.
            if (cbSaveSettingsOnExit.Checked)
            {
                Settings.Default.LastFolder = txtOutputDir.Text;
                Settings.Default.LastFilename = txtFileName.Text;
                Settings.Default.LastImageTypeSettings = cbImageType.SelectedIndex;
                Settings.Default.LastOverwriteSettings = cbOverrideExisting.Checked;
                Settings.Default.LastMultipleImages = cbMultipleImages.SelectedIndex;
                Settings.Default.LastXbmcSelected = cbUseXBMCStuff.Checked;
                Settings.Default.LastFanarttvSelected = cbUseFanartTv.Checked;
                Settings.Default.LastCreateMissing = cbMissingReport.Checked;

                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Set anew for each run. The pause and cancel handlers read it, and their buttons are
        /// visible only while a run is active.
        /// </summary>
        private Thread m_processingThread;
        private ThreadState m_processingState = ThreadState.Unstarted;

        private string SQLiteConnStr(string dbName)
        {
            // The database path is inserted into the connection string as given.
            return "Data Source=" + dbName + ";Pooling=true;Read Only=false";
        }

        /// <summary>
        /// Returns "" both for NULL and for any read failure, such as a column that is not text.
        /// </summary>
        private string SafeStr(SQLiteDataReader reader, int idx)
        {
            try
            {
                if (reader.IsDBNull(idx)) return "";
                return reader.GetString(idx);
            }
            catch (Exception) { return ""; }
        }

        /// <summary>
        /// Returns 0 for NULL or a failed read, so rows with an unreadable id all fall under series
        /// id 0.
        /// </summary>
        private int SafeInt32(SQLiteDataReader reader, int idx)
        {
            try
            {
                if (reader.IsDBNull(idx)) return 0;
                return reader.GetInt32(idx);
            }
            catch (Exception) { return 0; }
        }

        private void cmdDownload_Click(object sender, EventArgs e)
        {
            // Index 3 is "Load all items", which saves several files per series. Without "%i"
            // every file would get the same name.
            if (cbMultipleImages.SelectedIndex == 3 && !txtFileName.Text.Contains("%i"))
            {
                MessageBox.Show("Please specify a \"%i\" placeholder when using the \"download all\" option");
                return;
            }

            // The output folder is checked before the database is chosen. The chosen file path
            // becomes the thread's start parameter.
            if (txtOutputDir.Text != "" && Directory.Exists(txtOutputDir.Text))
            {
                var _openDb = new OpenFileDialog();
                if (_openDb.ShowDialog() == DialogResult.OK)
                {
                    cmdPauseProcessing.Visible = true;
                    cmdCancel.Visible = true;
                    // Disabling the start button stops a second run from starting. EndProcessing
                    // or the cancel handler restores it.
                    cmdDownload.Enabled = false;

                    m_processingThread = new Thread(DoProcessing);
                    m_processingThread.Start(_openDb.FileName);
                }
            }
            else
            {
                MessageBox.Show("Please specify a valid directory first");
            }
        }

        /// <summary>
        /// Works in two phases: it first collects distinct series from the database, then after a
        /// confirmation downloads images per series, and it may finish with a missing-report file.
        /// </summary>
        private void DoProcessing(object _par)
        {
            try
            {
                var _items = new Dictionary<int, string>();
                var _itemsMissing = new List<int>();

                var _dbPath = (string)_par;
                try
                {
                    using (var _dbConnection = new SQLiteConnection(SQLiteConnStr(_dbPath)))
                    {
                        _dbConnection.Open();

                        var _cmd = _dbConnection.CreateCommand();

                        _cmd.CommandText = "Select count(*) from local_series";
                        // The row count comes from a separate query and serves only as the
                        // progress bar maximum.
                        long _length = (long)_cmd.ExecuteScalar();
                        _cmd.CommandText = "SELECT * FROM local_series";

                        var _reader = _cmd.ExecuteReader();

                        // Setup progress bar
                        SetProgressBar((int)_length, 0);

                        int _count = 0;
                        while (_reader.Read())
                        {
                            try
                            {
                                // Relies on column 0 holding the name and column 1 the id in
                                // local_series.
                                string _name = SafeStr(_reader, 0);
                                int _seriesId = SafeInt32(_reader, 1);

                                Log("Found " + _name + "(" + _seriesId + ")");

                                // For a duplicate id, the first name read is kept.
                                if (!_items.ContainsKey(_seriesId))
                                {
                                    _items.Add(_seriesId, _name);
                                }

                                // A row that throws skips this step, so the bar may stop short of
                                // the maximum.
                                _count++;
                                SetProgressBar((int)_length, _count);
                            }
                            catch (Exception) { }
                        }

                        _reader.Close();
                        _reader.Dispose();
                        _cmd.Dispose();
                        _dbConnection.Close();
                        _dbConnection.Dispose();
                    }
                }
                catch (Exception)
                {
                    // Any failure while opening or reading the database ends the run here, before
                    // any download.
                    MessageBox.Show("Error processing database!");
                    EndProcessing();
                    return;
                }

                // With no series found, the downloads are skipped and only the optional report and
                // finish message follow.
                if (_items.Count > 0)
                {
                    if (MessageBox.Show("Start Processing " + _items.Count + " series?", "Start Processing", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        SetProgressBar(_items.Count, 0);

                        //Load Sources
                        var _sources = new List<ClearArtDownloader>();
                        // Sources are queried in this order, so XBMCStuff images come before
                        // FanartTv images in the merged list. "Pick first item" therefore prefers
                        // them.
                        if (cbUseXBMCStuff.Checked)
                        {
                            _sources.Add(new XBMCStuffDownloader());
                        }
                        if (cbUseFanartTv.Checked)
                        {
                            _sources.Add(new FanartTvDownloader());
                        }

                        // One WebClient is reused for every download in the run.
                        var _client = new WebClient();
                        var _rand = new Random();

                        int _progress = 0;
                        foreach (var _item in _items)
                        {
                            int _seriesId = _item.Key;
                            string _seriesName = _item.Value;

                            int _selectedIndex = 0;
                            // The mode and overwrite flag are read again for each series, so a
                            // change during the run takes effect from the next series.
                            cbMultipleImages.Invoke(new MethodInvoker(() =>
                            {
                                _selectedIndex = cbMultipleImages.SelectedIndex;
                            }));

                            bool _overrideExisting = false;
                            cbOverrideExisting.Invoke(new MethodInvoker(() =>
                            {
                                _overrideExisting = cbOverrideExisting.Checked;
                            }));

                            // Only the name that index 0 would produce is checked. In "load all"
                            // mode the check is bypassed and every match is fetched again.
                            if (!_overrideExisting && _selectedIndex != 3 && File.Exists(GetFileName(_seriesId, _seriesName, 0)))
                            {
                                Log("Image is already loaded for " + _seriesName);
                            }
                            else
                            {
                                Log("Loading available images for " + _seriesName + "(" + _seriesId + ")");

                                //Get available images
                                var _images = new List<ClearArtImage>();
                                // With no grabber ticked the list stays empty, and the series is
                                // reported as missing.
                                foreach (var _source in _sources)
                                {
                                    _images.AddRange(_source.GetImages(_seriesId.ToString()));
                                }

                                // Starting from 0 just gives the variable a value before the UI
                                // thread assigns it.
                                ClearArtImage.ImageType _type = 0;
                                cbImageType.Invoke(new MethodInvoker(() =>
                                {
                                    _type = (ClearArtImage.ImageType)cbImageType.SelectedIndex;
                                }));

                                var _typeMatches = GetImageByType(_images, _type);
                                if (_typeMatches != null && _typeMatches.Count > 0)
                                {
                                    // A single match is downloaded whatever the multiple-image
                                    // mode says.
                                    if (_typeMatches.Count == 1)
                                    {
                                        DownloadImage(0, _typeMatches, _client, GetFileName(_seriesId, _seriesName, 0), _seriesName);
                                    }
                                    else
                                    {
                                        Log("More than one image available for " + _seriesName + "(" + _seriesId + ")");

                                        if (_selectedIndex == 0)
                                        {
                                            Log("Let user choose");

                                            var _selector =
                                                new ImageSelector(_typeMatches, _seriesName, "Select ClearArt for " + _seriesName);
                                            var _result = _selector.ShowDialog();
                                            // The selection is read before Dispose so it is still
                                            // available afterwards.
                                            int _selectedImage = _selector.SelectionIndex;
                                            _selector.Dispose();
                                            // Results other than OK, Cancel and Abort download
                                            // nothing and move on to the next series.
                                            if (_result == DialogResult.OK)
                                            {
                                                //Download selected image
                                                DownloadImage(_selectedImage, _typeMatches, _client, GetFileName(_seriesId, _seriesName, _selectedImage), _seriesName);
                                            }
                                            else if (_result == DialogResult.Cancel)
                                            {
                                                Log("Not downloading any clearart for  " + _seriesName + "(" + _seriesId + ")");
                                            }
                                            else if (_result == DialogResult.Abort)
                                            {
                                                // Returns before the missing report and the finish
                                                // message. EndProcessing restores the buttons.
                                                Log("Aborted processing");
                                                EndProcessing();
                                                return;
                                            }
                                        }
                                        else if (_selectedIndex == 1)
                                        {
                                            Log("Choose first available image");

                                            DownloadImage(0, _typeMatches, _client, GetFileName(_seriesId, _seriesName, 0), _seriesName);
                                        }
                                        else if (_selectedIndex == 2)
                                        {
                                            // Next(Count) yields 0 to Count-1. With 3 matches it
                                            // gives 0, 1 or 2, and the same index goes into the
                                            // file name.
                                            int _imageIndex = _rand.Next(_typeMatches.Count);
                                            Log("Choosing random imgage between 0 and " + (_typeMatches.Count - 1) + "-> " + _imageIndex);

                                            DownloadImage(_imageIndex, _typeMatches, _client, GetFileName(_seriesId, _seriesName, _imageIndex), _seriesName);
                                        }
                                        else if (_selectedIndex == 3)
                                        {
                                            // Each match is saved under its own index. For
                                            // example, 3 matches with pattern "%s_%i.png" give 3
                                            // files ending in _0, _1 and _2.
                                            for (int i = 0; i < _typeMatches.Count; i++)
                                            {
                                                string _filename = GetFileName(_seriesId, _seriesName, i);
                                                DownloadImage(i, _typeMatches, _client, _filename, _seriesName);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Log("No images available for series " + _seriesName);
                                    // A series counts as missing only when no image of the chosen
                                    // type was found. Skipped or user-cancelled series are not
                                    // listed.
                                    _itemsMissing.Add(_seriesId);
                                }
                            }

                            // Progress advances once per series, skipped ones included.
                            _progress++;
                            SetProgressBar(_items.Count, _progress);
                        }
                        _client.Dispose();
                    }
                }

                bool _createMissing = false;
                string _outputDir = "";
                // Invoking through any control of the form runs on the same UI thread. The values
                // read here are cbMissingReport and the output folder.
                cbMultipleImages.Invoke(new MethodInvoker(() =>
                {
                    _createMissing = cbMissingReport.Checked;
                    _outputDir = txtOutputDir.Text;
                }));

                if (_createMissing)
                {
                    var _missing = new StringBuilder();
                    foreach (int _element in _itemsMissing)
                    {
                        // Writes one "Name(id)" line per missing series. Each id comes from
                        // _items, so the lookup always finds it.
                        _missing.AppendLine(_items[_element] + "(" + _element + ")");
                    }

                    // The file is written even when nothing is missing, and any earlier report is
                    // replaced.
                    File.WriteAllText(_outputDir + "\\missing_banners.txt", _missing.ToString());
                }

                // The buttons are restored before the finish message, which blocks this thread
                // until the message is dismissed.
                EndProcessing();

                MessageBox.Show("Finished processing " + _items.Count + " items!", "Finished");
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any other error, including a failed download, ends the whole run here.
                MessageBox.Show("Uncaught error: " + ex);
                EndProcessing();
            }
        }

        private string GetFileName(int seriesId, string seriesName, int index)
        {
            string _filename = "";
            string _outputDir = "";
            // Called from the worker thread, so the text boxes are read on the UI thread.
            txtFileName.Invoke(new MethodInvoker(() =>
            {
                _filename = txtFileName.Text;
                _outputDir = txtOutputDir.Text;
            }));
            // Example: pattern "%s_%n_%i.png", id 12345, name "Foo", index 2 gives
            // "<dir>\12345_Foo_2.png". Characters that a file name cannot hold become "_" in the
            // name. The series name is inserted before "%i" is replaced, so a "%i" inside the name
            // is replaced too.
            _filename = _filename.Replace("%s", seriesId.ToString());
            _filename = _filename.Replace("%n", string.Join("_", seriesName.Split(Path.GetInvalidFileNameChars())));
            _filename = _filename.Replace("%i", index.ToString());

            // The folder and the expanded pattern are joined with a backslash. An empty pattern
            // gives the folder path with a trailing backslash.
            return _outputDir + "\\" + _filename;
        }

        /// <summary>
        /// Each control is updated through Invoke, so the worker can call this method, and so can
        /// the UI thread.
        /// </summary>
        private void EndProcessing()
        {
            cmdCancel.Invoke(new MethodInvoker(() =>
            {
                cmdCancel.Visible = false;
            }));

            cmdPauseProcessing.Invoke(new MethodInvoker(() =>
            {
                cmdPauseProcessing.Visible = false;
            }));

            cmdDownload.Invoke(new MethodInvoker(() =>
            {
                cmdDownload.Enabled = true;
            }));
        }

        private void SetProgressBar(int _range, int _value)
        {
            // Maximum is set before Value so that a new range applies first. Value must still lie
            // between 0 and Maximum.
            pbProcessingProgress.Invoke(new MethodInvoker(() =>
            {
                pbProcessingProgress.Maximum = _range;
                pbProcessingProgress.Value = _value;
            }));
        }

        private void DownloadImage(int _index, List<ClearArtImage> _images, WebClient _webClient, string _filename, string _seriesname)
        {
            // DownloadFile writes to the target path and replaces an existing file. Its exceptions
            // reach DoProcessing's outer catch.
            _webClient.DownloadFile(_images[_index].ImagePath, _filename);
            Log("Downloaded " + _images[_index].ImagePath + " for series " + _seriesname);
        }

        /// <summary>
        /// Returns a new list of the matches in their original order, which is empty when none
        /// match.
        /// </summary>
        private List<ClearArtImage> GetImageByType(List<ClearArtImage> _images, ClearArtImage.ImageType _type)
        {
            var _list = new List<ClearArtImage>();

            foreach (var _img in _images)
            {
                if (_img.Type == _type)
                {
                    _list.Add(_img);
                }
            }

            return _list;
        }

        private void Log(string _message)
        {
            lbLog.Invoke(new MethodInvoker(() =>
            {
                // Inserting at 0 keeps the newest message at the top of the list.
                lbLog.Items.Insert(0, _message);
            }));
        }

        private void cmdBrowseForOutputDir_Click(object sender, EventArgs e)
        {
            var _openDir = new FolderBrowserDialog();
            // The dialog result is not checked, so the box takes whatever SelectedPath holds when
            // the dialog closes.
            _openDir.ShowDialog();

            txtOutputDir.Text = _openDir.SelectedPath;
        }

        private void cmdPauseProcessing_Click(object sender, EventArgs e)
        {
            // Both flags count as paused, so a suspend still pending is not requested a second
            // time. The button text follows the state.
            if ((m_processingThread.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) == 0)
            {
                m_processingThread.Suspend();
                Log("Paused processing");
                cmdPauseProcessing.Text = "Resume";
            }
            else
            {
                m_processingThread.Resume();
                Log("Resumed processing");
                cmdPauseProcessing.Text = "Pause";
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Abort raises ThreadAbortException in DoProcessing, which is swallowed there without
            // calling EndProcessing. That is why this handler restores the buttons itself. A paused
            // worker is resumed first, since Abort does not end a suspended thread.
            if ((m_processingThread.ThreadState & (ThreadState.Suspended | ThreadState.SuspendRequested)) != 0)
            {
                m_processingThread.Resume();
                cmdPauseProcessing.Text = "Pause";
            }
            // Resetting the controls here covers the abort path, which ends the worker without
            // going through EndProcessing.
            m_processingThread.Abort();
            Log("Canceled Processing");

            cmdPauseProcessing.Visible = false;
            cmdCancel.Visible = false;
            cmdDownload.Enabled = true;
        }
    }
}
