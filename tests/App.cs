/*
 * Runs each test body on one shared STA thread that pumps WinForms messages, inside a fresh
 * temporary directory made current so the relative DATA/ and tagueDB paths resolve there. Tests
 * seed config, tags, picture files and SQLite rows, then drive Form1 through reflection on its
 * private handlers and fields; each call ends with Wait. A 50 ms timer answers queued dialogs.
 * Failures are rethrown on the test's own thread after cleanup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tague.Tests {
    /// <summary>
    /// Drives Form1 as a user does: clicks on the drawn buttons of its bt list, keys through its
    /// KeyDown handler, and answers the dialogs it opens. Each test works in a new working
    /// directory.
    /// </summary>
    public class App {
        /// <summary>
        /// Reaches private members of Form1 and protected On* methods of Control as well as public
        /// ones.
        /// </summary>
        const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        public Form1 Main;
        public string Pics;
        /// <summary>
        /// First exception thrown by a dialog answer; later ones are dropped.
        /// </summary>
        ExceptionDispatchInfo failure;
        readonly Queue<Tuple<string, Action<Form>>> dialogs = new Queue<Tuple<string, Action<Form>>>();

        /// <summary>
        /// All tests share one UI thread: Mono's WindowsFormsSynchronizationContext posts to a
        /// control of the first thread that made one.
        /// </summary>
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        /// <summary>
        /// Background thread, so the endless consuming loop does not keep the test process alive;
        /// its synchronization context is set before any control is made on it.
        /// </summary>
        static App() {
            var thread = new Thread(() => {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in work.GetConsumingEnumerable()) action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Blocks the calling test thread while body runs on the UI thread. Cleanup follows the
        /// catch, so a failing test still disposes Form1 and deletes its directory.
        /// </summary>
        public static void Run(Action<App> body) {
            ExceptionDispatchInfo error = null;
            var done = new ManualResetEventSlim();
            work.Add(() => {
                string dir = Path.Combine(Path.GetTempPath(), "tague-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(dir, "pics"));
                Directory.SetCurrentDirectory(dir);
                var app = new App { Pics = Path.Combine(dir, "pics") };
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => app.Answer();
                timer.Start();
                try {
                    body(app);
                    // A passing body still fails if a dialog answer threw, or if a queued dialog
                    // never appeared.
                    if (app.failure != null) app.failure.Throw();
                    Assert.Empty(app.dialogs);
                } catch (Exception ex) {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
                timer.Dispose();
                if (app.Main != null) app.Main.Dispose();
                // The working directory is moved out of dir before dir is deleted.
                Directory.SetCurrentDirectory(Path.GetTempPath());
                Directory.Delete(dir, true);
                done.Set();
            });
            if (!done.Wait(TimeSpan.FromMinutes(2))) throw new TimeoutException("the UI thread hangs, a dialog left open?");
            if (error != null) error.Throw();
        }

        /// <summary>A later run's files: the picture folder, the tags and an empty DB.</summary>
        public void Prepare(params string[] tags) {
            Directory.CreateDirectory("DATA");
            // By the parsing in Form2_Load, the first line is a picture folder and the second sets
            // the thumbnail size to 100.
            File.WriteAllText("DATA/config.ini", Pics + "\r\n[CONF.THUMNAIL]:100\r\n", Encoding.UTF8);
            File.WriteAllLines("DATA/tags.txt", tags, Encoding.UTF8);
            Sql("create table pics (filePath string,pictureName string,artist string,tags string,otherData string)");
            Sql("create unique index filePathIndex on pics(filePath)");
        }

        public string Picture(string name, int width = 30, int height = 20) {
            string path = Path.Combine(Pics, name); // a rooted name stays as it is
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var bitmap = new Bitmap(width, height)) bitmap.Save(path, ImageFormat.Png);
            return path;
        }

        public void Row(string path, string tags, string artist = "", string title = "") {
            // Arguments come in path, tags, artist, title order but bind by column: @p0 filePath,
            // @p1 pictureName, @p2 artist, @p3 tags, with otherData empty.
            Sql("insert into pics values (@p0,@p1,@p2,@p3,'')", path, title, artist, tags);
        }

        public List<object[]> Sql(string sql, params object[] values) {
            var rows = new List<object[]>();
            using (var cnn = new SQLiteConnection("Data Source=tagueDB")) {
                cnn.Open();
                using (var cmd = new SQLiteCommand(sql, cnn)) {
                    for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    using (var reader = cmd.ExecuteReader()) {
                        while (reader.Read()) {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                    }
                }
            }
            return rows;
        }

        public void Start() {
            Main = new Form1();
            Main.Show();
            Wait();
        }

        public T Field<T>(string name) {
            return (T)typeof(Form1).GetField(name, Member).GetValue(Main);
        }

        /// <summary>
        /// Read through reflection on each access, so they show Form1's current field values.
        /// </summary>
        public List<Form1.BT> Buttons => Field<List<Form1.BT>>("bt");
        public List<string> Files => Field<List<string>>("fileList");
        public int Mode => Field<int>("vmode");

        public void Call(string method, params object[] args) {
            typeof(Form1).GetMethod(method, Member).Invoke(Main, args);
            Wait();
        }

        public void Click(int button) {
            var b = Buttons[button];
            // Aims at the button's centre with integer division; for example, bx 10 and bw 45 give
            // x 32.
            Click(b.bx + b.bw / 2, b.by + b.bh / 2);
        }

        /// <summary>A click as the mouse makes it: down, click, up.</summary>
        public void Click(int x, int y) {
            var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Call("pictureBox1_MouseDown", null, e);
            Call("pictureBox1_MouseClick", null, e);
            Call("pictureBox1_MouseUp", null, e);
        }

        public void Key(Keys key) {
            Call("Form1_KeyDown", Main, new KeyEventArgs(key));
        }

        /// <summary>Waits until the background worker has drawn its page.</summary>
        public void Wait() {
            // DoEvents lets the worker's completion and the dialog timer run on this thread. After
            // 20 seconds the loop just stops without failing, leaving the next assertion to catch
            // it.
            var worker = Field<BackgroundWorker>("backgroundWorker1");
            var mask = Field<Label>("mask");
            DateTime end = DateTime.Now.AddSeconds(20);
            do {
                Application.DoEvents();
                Thread.Sleep(10);
            } while ((worker.IsBusy || mask.Visible) && DateTime.Now < end);
        }

        /// <summary>Answers the next dialog, found by its Name or caption, when it shows.</summary>
        public void Dialog(string name, Action<Form> answer) {
            dialogs.Enqueue(Tuple.Create(name, answer));
        }

        void Answer() {
            // Only the head of the queue is matched, so dialogs are answered strictly in queue
            // order and a form matching a later entry waits.
            if (dialogs.Count == 0) return;
            Form form = Application.OpenForms.Cast<Form>()
                .FirstOrDefault(f => f.Visible && (f.Name == dialogs.Peek().Item1 || f.Text == dialogs.Peek().Item1));
            if (form == null) return;
            try {
                // Dequeued before the answer runs, so a throwing answer is not retried on the next
                // tick.
                dialogs.Dequeue().Item2(form);
            } catch (Exception ex) {
                // a failed check closes its dialog, so the test ends instead of hanging
                failure = failure ?? ExceptionDispatchInfo.Capture(ex);
                form.Close();
            }
        }

        public static T Control<T>(Form form, string name) where T : Control {
            // Searches nested containers too; the [0] throws when no control has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>Clicks the button with that caption, as on a message box.</summary>
        public static void Press(Form form, string text) {
            // Looks only at the form's direct child buttons.
            form.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>Raises a control's event as the user's mouse or key does (OnKeyUp, OnDoubleClick ...).</summary>
        public static void Raise(Control control, string on, EventArgs e) {
            // Invoking the base Control method still dispatches to an override, as the real event
            // would.
            typeof(Control).GetMethod(on, Member).Invoke(control, new object[] { e });
        }

        public static void Menu(Form form, string text) {
            var items = form.MainMenuStrip.Items.OfType<ToolStripMenuItem>();
            // Searches top-level menu items and their first level of drop-down items only.
            items.Concat(items.SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>())).First(i => i.Text == text).PerformClick();
        }

        public static void Type(Form form, string name, string text) {
            Control<TextBox>(form, name).Text = text;
        }
    }
}
