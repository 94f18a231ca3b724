/*
 * Exercises tag editing on a shown picture. Number keys toggle tags from the tag list, F6, Home
 * and End move between tag pages, F3 followed by Divide empties the tags, and Enter saves them.
 * Delete removes the file and its row after two dialogs are answered. The second test edits tags,
 * title and artist in the Form5 detail dialog and checks that OK writes them to the row and the
 * tag file while Cancel changes neither. Tags reads the private tagData field, the shown picture's
 * comma-terminated tag string.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class EditTests {
        static string Tags(App app) => app.Field<string>("tagData");

        [Fact]
        public void TagEditingTogglesPagesClearsSavesAndDeletes() {
            App.Run(app => {
                app.Prepare(Enumerable.Range(0, 11).Select(i => "t" + i).ToArray());
                string a = app.Picture("a.png"), b = app.Picture("b.png"), c = app.Picture("c.png");
                app.Row(c, "t3,");
                app.Start();
                app.Click(0);
                app.Click(2);
                // an unsaved tag of b is not shown for a
                app.Click(8 + app.Files.IndexOf(b));
                app.Click(1);
                app.Key(Keys.D1);
                app.Key(Keys.F12);
                app.Click(0);
                app.Click(8 + app.Files.IndexOf(a));
                app.Click(1);
                // Button 1 on a shown picture leads to mode 1203, where the keys below act on its
                // tags.
                Assert.Equal(1203, app.Mode);

                // With a showing no tags, D1 adds t1; a second press removes the only tag and the
                // placeholder takes its place; a third puts t1 back.
                string[] toggled = { "t1,", "＜未登録＞,", "t1," };
                foreach (string tags in toggled) {
                    app.Key(Keys.D1);
                    Assert.Equal(tags, Tags(app));
                }
                // F6 moves to the next tag page, where D0 is the eleventh tag, t10, appended after
                // t1.
                app.Key(Keys.F6);
                app.Key(Keys.D0);
                Assert.Equal("t1,t10,", Tags(app));
                app.Key(Keys.F6);
                app.Key(Keys.Home);
                app.Key(Keys.End);
                // With eleven tags, End reaches the page that begins with t10, and the field holds
                // that first index, 10.
                Assert.Equal(10, app.Field<int>("tagPageCount"));
                app.Key(Keys.F3);
                app.Key(Keys.Divide);
                Assert.Equal("", Tags(app));
                app.Key(Keys.F3);
                app.Key(Keys.Multiply);
                // Enter writes a's tags to its row and moves on to the next file, b.
                app.Key(Keys.Enter);
                Assert.Equal("other,", app.Sql("select tags from pics where filePath=@p0", a).Single()[0]);
                Assert.Equal(b, app.Files[app.Field<int>("count")]);

                // nineteen tags and "other" from the DB: the last tag page starts at 10
                app.Dialog("Form3", f => { App.Type(f, "textBox1", string.Join("\r\n", Enumerable.Range(0, 19).Select(i => "t" + i))); App.Press(f, "保存"); });
                app.Key(Keys.F2);
                app.Click(5, 5);
                app.Key(Keys.End);
                // On the last page D9 is index 10 + 9 = 19: t0 to t18 fill 0 to 18, so it is
                // other, taken from a's saved row.
                app.Key(Keys.D9);
                Assert.Equal("other,", Tags(app));
                app.Key(Keys.D8);

                // Both handlers are set before Delete, whose confirmation and completion boxes
                // they answer.
                app.Dialog("確認", f => App.Press(f, "Yes"));
                app.Dialog("", f => App.Press(f, "OK")); // 削除完了, a message box without caption
                app.Key(Keys.Delete);
                Assert.False(File.Exists(b));
                Assert.Empty(app.Sql("select * from pics where filePath=@p0", b));
                // After the deletion the view falls back to a and shows its saved other tag.
                Assert.Equal(a, app.Files[app.Field<int>("count")]);
                Assert.Equal("other,", Tags(app));

                // another list's picture at the same index shows its own tags
                app.Key(Keys.F12);
                app.Click(0);
                app.Click(7);
                // Item 3 of the tag list is t3, which only c carries, so the search yields c
                // alone.
                app.Field<ListBox>("listBox1").SetSelected(3, true);
                app.Click(1);
                app.Click(8);
                app.Click(1);
                Assert.Equal("t3,", Tags(app));
            });
        }

        [Fact]
        public void DetailEditSavesTagsTitleAndArtistOnOkAndNothingOnCancel() {
            App.Run(app => {
                app.Prepare("犬");
                string a = app.Picture("a.png");
                app.Start();
                app.Click(0);
                app.Click(2);
                app.Click(8);
                app.Click(1);
                string path = null;
                app.Dialog("Form5", f => {
                    var form = (Form5)f;
                    path = form.label4.Text;
                    form.listBox2.SelectedItem = "犬";
                    App.Raise(form.listBox2, "OnDoubleClick", EventArgs.Empty);
                    // The repeated 白 is kept once and the empty entry adds nothing; 黒 is added
                    // here and then removed by the double-click on listBox1.
                    foreach (string typed in new[] { "白", "白", "", "黒" }) {
                        form.textBox1.Text = typed;
                        App.Raise(form.textBox1, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                    }
                    form.listBox1.SelectedItem = "黒";
                    App.Raise(form.listBox1, "OnDoubleClick", EventArgs.Empty);
                    form.textBox2.Text = "題";
                    form.textBox3.Text = "作者";
                    App.Press(f, "OK");
                });
                app.Key(Keys.F1);
                Assert.Equal(a, path);
                // Path, title, artist and tags in column order, with the fifth column left empty.
                object[] saved = { a, "題", "作者", "犬,白,", "" };
                Assert.Equal(saved, app.Sql("select * from pics").Single());
                Assert.Equal("犬,白,", app.Field<string>("tagData"));
                // A tag typed in the dialog is also appended to the tag file.
                Assert.Contains("白", File.ReadAllLines("DATA/tags.txt", Encoding.UTF8));

                app.Dialog("Form5", f => { ((Form5)f).textBox2.Text = "別"; App.Press(f, "キャンセル"); });
                // Button 10 reopens the dialog; after Cancel both the row and titleData still hold
                // the values saved with OK.
                app.Click(10);
                Assert.Equal(saved, app.Sql("select * from pics").Single());
                Assert.Equal("題", app.Field<string>("titleData"));
            });
        }
    }
}
