using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using ClearArtLibrary;

namespace MediaPortalClearArtLoader
{
    public partial class ImageSelector : Form
    {
        public ImageSelector(List<ClearArtImage> _images, string _seriesName, string _title)
        {
            InitializeComponent();

            Text = _title;
            lblSeriesName.Text = _seriesName;

            // Items show their own ToString, so season thumbs read e.g. "SeasonThumb (3)".
            foreach (var _image in _images)
            {
                lbImages.Items.Add(_image);
            }
            lbImages.SelectedIndex = 0;
        }

        /// <summary>
        /// Index of the taken image in the list passed to the constructor.
        /// </summary>
        public int SelectionIndex
        {
            get { return lbImages.SelectedIndex; }
        }

        private void lbImages_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Fetched on a pool thread, so a slow site does not hold up the dialog. Only the picture
            // of the image still selected is shown; one that cannot be fetched shows the error image.
            var _image = (ClearArtImage)lbImages.SelectedItem;
            ThreadPool.QueueUserWorkItem(_state =>
            {
                Image _picture = null;
                try
                {
                    using (var _client = new WebClient())
                    {
                        _picture = Image.FromStream(new MemoryStream(_client.DownloadData(_image.ImagePath)));
                    }
                }
                catch (Exception) { }

                // Once the dialog is gone there is nothing left to show the picture in.
                try
                {
                    BeginInvoke(new MethodInvoker(() =>
                    {
                        if (lbImages.SelectedItem == _image) pbPreview.Image = _picture ?? pbPreview.ErrorImage;
                    }));
                }
                catch (InvalidOperationException) { }
            });
        }
    }
}
