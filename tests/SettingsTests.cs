/*
 * Checks that the two settings dialogs take effect. Form2's folders, thumbnail size and font size
 * are written to config.ini and change the button layout and the picture list, while a size that
 * is not a number brings up a warning and the old size stays. Form3's tag list is saved in the
 * order typed, with tags still used in the database added after it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class SettingsTests {
        [Fact]
        public void AppSettingsSavesFoldersSizesAndFontThatTheThumbnailsAndSearchUse() {
            App.Run(app => {
                app.Prepare();
                // A window line written before the dialog opens must survive the dialog's save of
                // config.ini.
                File.AppendAllText("DATA/config.ini", "[CONF.WINDOW]:900,600\r\n");
                string more = Path.Combine(Path.GetDirectoryName(app.Pics), "more");
                string a = app.Picture("a.png"), b = app.Picture(Path.Combine(more, "b.png"));
                app.Start();
                string shownSize = null;
                app.Dialog("Form2", f => {
                    shownSize = App.Control<TextBox>(f, "textBox2").Text;
                    App.Type(f, "textBox1", app.Pics + "\r\n" + more);
                    App.Type(f, "textBox2", "150");
                    App.Type(f, "textBox4", "18");
                    App.Press(f, "保存");
                });
                app.Click(3);
                Assert.Equal("100", shownSize);
                Assert.Contains("[CONF.WINDOW]:900,600", File.ReadAllLines("DATA/config.ini"));
                // Button width follows the font size as 26 times it plus 40: 26 × 18 + 40 = 508.
                Assert.Equal(26 * 18 + 40, app.Buttons[0].bw);
                app.Click(0);
                app.Click(2);
                Assert.Equal(new[] { a, b }, app.Files);
                // Pictures from both folders are listed, and the second thumbnail's x equals the
                // new size, 150.
                Assert.Equal(150, app.Buttons[9].bx);

                // a wrong size is Form1's warning, and the size in use stays
                app.Click(0);
                app.Dialog("Form2", f => { App.Type(f, "textBox2", "abc"); App.Press(f, "保存"); });
                app.Dialog("警告", f => f.Close());
                app.Click(3);
                Assert.Equal(150, app.Field<int>("thumSize"));
            });
        }

        [Fact]
        public void TagSettingsSavesTheTagListInOrderAndKeepsDatabaseTags() {
            App.Run(app => {
                app.Prepare("鳥");
                app.Row("/x/a.png", "鳥,");
                app.Start();
                string shown = null;
                app.Dialog("Form3", f => {
                    shown = App.Control<TextBox>(f, "textBox1").Text;
                    App.Type(f, "textBox1", "犬\r\n猫\r\n");
                    App.Press(f, "保存");
                });
                app.Click(4);
                // The dialog opened with the list from the file; after saving, the trailing empty
                // line is dropped and 鳥, still used by a row, follows the typed tags.
                Assert.Equal("鳥", shown);
                Assert.Equal(new[] { "犬", "猫", "鳥" }, File.ReadAllLines("DATA/tags.txt"));
                app.Click(0);
                Assert.Equal(new[] { "犬", "猫", "鳥" }, app.Field<ListBox>("listBox1").Items.Cast<string>());
            });
        }
    }
}
