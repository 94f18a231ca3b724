/*
 * Drives Form1's browsing end to end inside App.Run: each test seeds tags and DB rows, clicks
 * drawn buttons by their index in bt, and checks the resulting fileList, vmode or stored rows.
 * From the main page the tests use button 0 for tags, 1 for artists and 2 for random order. Inside
 * a list, button 1 shows the selection, 2 shows pictures without a tag or artist, and 7 goes back.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class BrowseTests {
        [Fact]
        public void BrowseByTagShowsThePicturesOfAnySelectedTag() {
            App.Run(app => {
                app.Prepare("犬", "猫", "鳥");
                app.Row("/x/a.png", "犬,");
                app.Row("/x/b.png", "猫,鳥,");
                app.Row("/x/c.png", "鳥,");
                app.Start();
                app.Click(0);
                var list = app.Field<ListBox>("listBox1");
                list.SetSelected(0, true);
                list.SetSelected(1, true);
                app.Click(1);
                // Any-of match: a has 犬 and b has 猫, while c, tagged only 鳥, is left out.
                Assert.Equal(new[] { "/x/a.png", "/x/b.png" }, app.Files);
                Assert.Equal(1201, app.Mode);
                app.Click(7);
                Assert.True(list.Visible);
                app.Click(0);
                Assert.Equal(6, app.Buttons.Count);
            });
        }

        [Fact]
        public void TagSearchTakesPercentUnderscoreAndBackslashLiterally() {
            App.Run(app => {
                // Each tag holds a LIKE wildcard or escape; read as a pattern, 100% would also
                // match 1000, a_b would match axb and c\d would match cd, so each search must
                // return its one hit.
                app.Prepare("100%", "a_b", "c\\d");
                string[] hits = { "/x/1.png", "/x/3.png", "/x/5.png" };
                app.Row(hits[0], "100%,");
                app.Row("/x/2.png", "1000,");
                app.Row(hits[1], "a_b,");
                app.Row("/x/4.png", "axb,");
                app.Row(hits[2], "c\\d,");
                app.Row("/x/6.png", "cd,");
                app.Start();
                // The loop relies on listBox1 listing tags in tags.txt order, so index i selects
                // the i-th tag and expects hits[i].
                for (int i = 0; i < 3; i++) {
                    app.Click(0);
                    app.Field<ListBox>("listBox1").SetSelected(i, true);
                    app.Click(1);
                    Assert.Equal(new[] { hits[i] }, app.Files);
                    app.Click(0);
                }
            });
        }

        [Fact]
        public void UntaggedSearchListsPicturesWithoutRealTagsAlsoOnceSaved() {
            App.Run(app => {
                app.Prepare("犬");
                string p1 = app.Picture("p1.png"), p2 = app.Picture("p2.png"), p3 = app.Picture("p3.png");
                string p4 = app.Picture("sub/p4.png");
                File.WriteAllText(Path.Combine(app.Pics, "note.txt"), "");
                app.Row(p3, "犬,");
                app.Start();
                app.Click(0);
                app.Click(2);
                // p3 drops out because it has a real tag and note.txt because it is no picture,
                // while p4 in a subfolder is found.
                Assert.Equal(new[] { p1, p2, p4 }, app.Files.OrderBy(f => f));

                // Thumbnails start at button 8, so this opens p1 by its position in fileList.
                app.Click(8 + app.Files.IndexOf(p1));
                app.Click(1);
                app.Key(Keys.Enter);
                Assert.Equal(p2, app.Files[app.Field<int>("count")]);
                app.Key(Keys.D0);
                app.Key(Keys.D0);
                app.Key(Keys.F3);
                // Both pictures are now saved with the placeholder tag, yet the search at the end
                // still lists them as untagged.
                Assert.Equal(new[] { "＜未登録＞,", "＜未登録＞," }, app.Sql("select tags from pics where filePath in (@p0,@p1)", p1, p2).Select(r => r[0]));
                app.Key(Keys.F12);
                app.Click(0);
                app.Click(7);
                app.Click(2);
                Assert.Equal(new[] { p1, p2, p4 }, app.Files.OrderBy(f => f));
            });
        }

        [Fact]
        public void BrowseByArtistShowsTheirPicturesAndThoseWithoutArtist() {
            App.Run(app => {
                app.Prepare();
                app.Row("/x/a.png", "", "A");
                app.Row("/x/b.png", "", "B");
                app.Row("/x/c.png", "", "A");
                app.Row("/x/d.png", "", "");
                app.Start();
                app.Click(1);
                var list = app.Field<ListBox>("listBox1");
                // Artists are listed once each, with the empty artist first.
                Assert.Equal(new[] { "", "A", "B" }, list.Items.Cast<string>());
                list.SetSelected(1, true);
                app.Click(1);
                Assert.Equal(new[] { "/x/a.png", "/x/c.png" }, app.Files.OrderBy(f => f));
                app.Click(7);
                Assert.Equal(3, app.Mode);
                app.Click(2);
                Assert.Equal(new[] { "/x/d.png" }, app.Files);
            });
        }

        [Fact]
        public void RandomBrowseShowsEveryPictureOfTheDatabaseOnce() {
            App.Run(app => {
                app.Prepare();
                var all = Enumerable.Range(0, 6).Select(i => "/x/" + i + ".png").ToArray();
                foreach (string path in all) app.Row(path, "");
                app.Start();
                app.Click(2);
                // Sorting makes the check order-free, so it proves each path appears exactly once
                // whatever the random order.
                Assert.Equal(all, app.Files.OrderBy(f => f));
                Assert.Equal(1201, app.Mode);
            });
        }
    }
}
