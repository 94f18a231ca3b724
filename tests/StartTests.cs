/*
 * Covers start-up. A first run without prepared data shows the app settings and then the tag
 * settings before the six-button top menu, and leaves config.ini, tags.txt and the SQLite table
 * and index behind. A later run adds tags found in the database to tags.txt and removes the
 * placeholder from rows that have real tags. The window size and position are written on close and
 * restored on the next start, and a resize recentres the buttons.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class StartTests {
        /// <summary>
        /// Captions of the six top-menu buttons in button order; the button indexes the other tests
        /// click follow this order.
        /// </summary>
        static readonly string[] TopMenu = { "タグから検索して閲覧", "作者から検索して閲覧", "ランダムに閲覧", "アプリ設定", "タグ設定", "SQLコンソール" };

        [Fact]
        public void FirstRunCreatesTheDatabaseAndGoesThroughBothSettingsToTheTopMenu() {
            App.Run(app => {
                File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "はじめにお読みください.txt"), "はじめにお読みください.txt");
                var shown = new System.Collections.Generic.List<string>();
                // Both handlers are registered before Start, and shown records the order in which
                // the two windows appear.
                app.Dialog("Form2", f => { shown.Add(f.Text); App.Type(f, "textBox1", app.Pics); App.Press(f, "保存"); });
                app.Dialog("Form3", f => { shown.Add(f.Text); f.Close(); });
                app.Start();
                Assert.Equal(new[] { "アプリ設定", "タグ設定" }, shown);
                Assert.Equal(TopMenu, app.Buttons.Select(b => b.btName));
                Assert.StartsWith(app.Pics, File.ReadAllText("DATA/config.ini"));
                Assert.True(File.Exists("DATA/tags.txt"));
                // The names come back sorted, so the index precedes the table.
                Assert.Equal(new[] { "filePathIndex", "pics" }, app.Sql("select name from sqlite_master order by name").Select(r => (string)r[0]));
            });
        }

        [Fact]
        public void LaterRunReadsTheFilesAddsDatabaseTagsAndTidiesPlaceholders() {
            App.Run(app => {
                app.Prepare("犬", "猫");
                app.Row("/x/a.png", "＜未登録＞,鳥,");
                app.Row("/x/b.png", "＜未登録＞,");
                app.Start();
                Assert.Equal(TopMenu, app.Buttons.Select(b => b.btName));
                var tags = File.ReadAllLines("DATA/tags.txt", Encoding.UTF8);
                Assert.Equal(new[] { "犬", "猫" }, tags.Take(2));
                Assert.Contains("鳥", tags);
                // The placeholder is removed only where another tag remains; a row holding nothing
                // else keeps it.
                Assert.Equal(new[] { "鳥,", "＜未登録＞," }, app.Sql("select tags from pics").Select(r => (string)r[0]));
            });
        }
        [Fact]
        public void WindowSizeAndPlaceAreSavedOnCloseAndRestoredAndAResizeRedraws() {
            App.Run(app => {
                app.Prepare();
                app.Start();
                app.Main.Size = new Size(700, 500);
                var end = System.DateTime.Now.AddSeconds(3);
                while (System.DateTime.Now < end) app.Wait();
                // Button 0 is centred: half the picture box width minus half a button width of 26
                // × 20 + 40 = 560.
                Assert.Equal(app.Field<PictureBox>("pictureBox1").Width / 2 - (26 * 20 + 40) / 2, app.Buttons[0].bx);
                app.Main.Location = new Point(30, 40);
                app.Main.Close();
                var config = File.ReadAllLines("DATA/config.ini");
                Assert.Contains("[CONF.WINDOW]:700,500", config);
                Assert.Contains("[CONF.LOCATION]:30,40", config);
                // Starting again reads both lines back into the new main window.
                app.Start();
                Assert.Equal(new Size(700, 500), app.Main.Size);
                Assert.Equal(new Point(30, 40), app.Main.Location);
            });
        }
    }
}
