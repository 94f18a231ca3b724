/*
 * Drives the SQL console window (Form4) through the App test helper. The first test types
 * statements into textBox1, presses keys and menu items and reads textBox2, then checks that an
 * update made there is still in the table after the window closes. The second runs a select from
 * the console as a picture search and checks the resulting file list and mode.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class ConsoleTests {
        [Fact]
        public void SqlConsolePrintsRowsNoDataSuccessOrTheError() {
            App.Run(app => {
                app.Prepare();
                app.Row("/x/a.png", "＜未登録＞,", "A");
                app.Start();
                // The handler is registered before Click(5), which presses SQLコンソール, the sixth
                // top-menu button that brings up Form4.
                app.Dialog("Form4", f => {
                    var input = App.Control<TextBox>(f, "textBox1");
                    var output = App.Control<TextBox>(f, "textBox2");
                    // Each key goes in as a KeyUp on the input box, and the helper hands back
                    // whatever the output box holds afterwards.
                    Func<Keys, string> press = key => { App.Raise(input, "OnKeyUp", new KeyEventArgs(key)); return output.Text; };
                    Func<string, string> run = sql => { input.Text = sql; return press(Keys.F5); };
                    // Numbers come out bare, text in double quotes and null as an empty quoted
                    // field, and each row ends with a newline.
                    Assert.Equal("3,\"a\"," + "\"\"" + Environment.NewLine, run("select 3, 'a', null"));
                    Assert.Equal("No data.", run("select * from pics where 1=0"));
                    Assert.Equal("正常終了", run("update pics set artist='B'"));
                    Assert.Contains("no such table: missing", run("update missing set x=1"));
                    Assert.Contains("テーブル名:pics", press(Keys.F1));
                    App.Menu(f, "タグ未登録ファイル数");
                    // The menu item only fills the input; running it counts the single row whose
                    // tags hold the placeholder.
                    Assert.Equal("1", run(input.Text).Trim());
                    App.Menu(f, "SQLログ(F4)");
                    // The log lists the failed statement as well as the successful ones.
                    Assert.Contains("update missing set x=1", output.Text);
                    // F3 clears both boxes, so the output and the input joined give the empty
                    // string.
                    Assert.Equal("", press(Keys.F3) + input.Text);
                    press(Keys.F11);
                });
                app.Click(5);
                Assert.Equal(0, app.Mode);
                // The update typed in the console is still in the table after the window closes.
                Assert.Equal("B", app.Sql("select artist from pics").Single()[0]);
            });
        }

        [Fact]
        public void SqlSearchShowsThePicturesOfTheSelect() {
            App.Run(app => {
                app.Prepare();
                app.Row("/x/a.png", "", "A");
                app.Row("/x/b.png", "", "B");
                app.Start();
                app.Dialog("Form4", f => {
                    App.Type(f, "textBox1", "select filePath from pics where artist='B'");
                    App.Menu(f, "SQLで画像検索(F7)");
                });
                app.Click(5);
                Assert.Equal(new[] { "/x/b.png" }, app.Files);
                Assert.Equal(1201, app.Mode);
            });
        }
    }
}
