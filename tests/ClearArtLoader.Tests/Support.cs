using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share the process-wide proxy, the settings and the forms: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClearArtLoader.Tests
{
    /// <summary>
    /// The stand-in artwork server of stubs/, started once and used as the HTTP proxy.
    /// </summary>
    public sealed class ArtSites : IDisposable
    {
        private readonly Process m_server;

        public ArtSites()
        {
            var _start = new ProcessStartInfo("python3", "\"" + Project.File("stubs/artsites.py") + "\" 0")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            m_server = Process.Start(_start);
            Proxy = "http://127.0.0.1:" + int.Parse(m_server.StandardOutput.ReadLine());
            Use();
        }

        public string Proxy { get; }

        public void Use()
        {
            WebRequest.DefaultWebProxy = new WebProxy(Proxy);
        }

        public byte[] Image(string url)
        {
            using (var _client = new WebClient())
            {
                return _client.DownloadData(url);
            }
        }

        public void Dispose()
        {
            m_server.Kill();
        }
    }

    [CollectionDefinition("sites")]
    public class SitesCollection : ICollectionFixture<ArtSites>
    {
    }

    internal static class Project
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            var _dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(_dir, "stubs")))
            {
                _dir = Path.GetDirectoryName(_dir.TrimEnd('/'));
            }
            return _dir;
        }

        public static string File(string relative)
        {
            return Path.Combine(Root, relative);
        }

        public static string NewFolder()
        {
            var _folder = Path.Combine(Path.GetTempPath(), "clearart-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            return _folder;
        }

        /// <summary>A series database made from stubs/series.sql in a new folder.</summary>
        public static string Database()
        {
            var _path = Path.Combine(NewFolder(), "series.db");
            using (var _connection = new SQLiteConnection("Data Source=" + _path))
            {
                _connection.Open();
                var _cmd = _connection.CreateCommand();
                _cmd.CommandText = System.IO.File.ReadAllText(File("stubs/series.sql"));
                _cmd.ExecuteNonQuery();
            }
            return _path;
        }

        /// <summary>Gives a series of the database another name, and gives the database back.</summary>
        public static string Rename(string database, int id, string name)
        {
            using (var _connection = new SQLiteConnection("Data Source=" + database))
            {
                _connection.Open();
                var _cmd = _connection.CreateCommand();
                _cmd.CommandText = "UPDATE local_series SET name = @name WHERE id = @id";
                _cmd.Parameters.AddWithValue("@name", name);
                _cmd.Parameters.AddWithValue("@id", id);
                _cmd.ExecuteNonQuery();
            }
            return database;
        }

        /// <summary>A proxy that takes connections and never answers, so requests hang.</summary>
        public static TcpListener SilentProxy()
        {
            var _listener = new TcpListener(IPAddress.Loopback, 0);
            _listener.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port);
            return _listener;
        }
    }

    /// <summary>
    /// Runs a form of the program on a UI thread of its own and answers the dialogs it opens, as a
    /// user would.
    /// </summary>
    internal static class Window
    {
        public static T Open<T>(Func<T> create) where T : Form
        {
            T _form = null;
            var _shown = new ManualResetEventSlim();
            var _thread = new Thread(() =>
            {
                _form = create();
                _form.Shown += (s, e) => _shown.Set();
                Application.Run(_form);
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.IsBackground = true;
            _thread.Start();
            Assert.True(_shown.Wait(TimeSpan.FromSeconds(30)), typeof(T).Name + " did not open");
            return _form;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Do(Control control, Action action)
        {
            control.Invoke(action);
        }

        public static T Read<T>(Control control, Func<T> read)
        {
            return (T)control.Invoke(read);
        }

        /// <summary>Clicks a button without waiting, since it may open a modal dialog.</summary>
        public static void Click(Control control, string button)
        {
            var _form = control.FindForm();
            var _button = Controls(_form).OfType<Button>().Single(b => b.Text == button);
            _form.BeginInvoke(new Action(() => _button.PerformClick()));
        }

        /// <summary>Waits until a window matching the test is shown.</summary>
        public static Form Await(Func<Form, bool> match, int seconds = 30)
        {
            var _until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < _until)
            {
                try
                {
                    var _found = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                    if (_found != null) return _found;
                }
                catch (InvalidOperationException)
                {
                    // The list changed while it was read; read it again.
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No such window was shown; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " '" + f.Text + "' " + MessageText(f))));
        }

        public static Form Message(string text)
        {
            return Await(f => MessageText(f) == text);
        }

        /// <summary>The text of a message box: Mono's message box form keeps it in msgbox_text.</summary>
        public static string MessageText(Form form)
        {
            var _field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return _field == null ? null : (string)_field.GetValue(form);
        }

        /// <summary>Presses a dialog's button and waits until the dialog is gone.</summary>
        public static void Answer(Form dialog, string button)
        {
            Click(dialog, button);
            var _until = DateTime.Now.AddSeconds(30);
            while (dialog.Visible && !dialog.IsDisposed && DateTime.Now < _until)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>Types a path into the open file dialog and opens it.</summary>
        public static void OpenFile(string path)
        {
            var _dialog = Await(f => f.Text == "Open" && Controls(f).OfType<Button>().Any(b => b.Text == "Open"));
            var _name = Controls(_dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            Do(_dialog, () => _name.Text = path);
            Answer(_dialog, "Open");
        }

        public static Control[] Controls(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c))).ToArray();
        }
    }
}
