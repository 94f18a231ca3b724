/*
 * Covers the thumbnail page and the picture view. The first test sizes the window, reads the
 * thumbnails per page from thumCount and fills exactly two pages. It then checks sorting, the
 * paging limits, the button count and opening a picture. The second test steps between two 60 × 30
 * pictures, rotates, zooms with the wheel, drags, switches mode and backs out to the thumbnail
 * list.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tague.Tests {
    public class ViewTests {
        [Fact]
        public void ThumbnailPageSortsPagesWithinItsBoundsAndOpensAPicture() {
            App.Run(app => {
                app.Prepare();
                string shown = app.Picture("a.png");
                app.Row(shown, "");
                string broken = System.IO.Path.Combine(app.Pics, "b.png");
                // b.png is an empty file, not a readable image, yet it has a row.
                System.IO.File.WriteAllText(broken, "");
                app.Row(broken, "");
                app.Start();
                // six rows of 100 fill the box above the buttons exactly
                app.Main.ClientSize = new Size(800, 650);
                var end = System.DateTime.Now.AddSeconds(2);
                while (System.DateTime.Now < end) app.Wait();
                app.Click(2);
                int perPage = app.Field<int>("thumCount");
                app.Click(0);
                // Rows 2 up to 2 × perPage − 1 join the two existing ones, filling exactly two
                // pages; D4 pads the names so ordinal and numeric order agree.
                for (int i = 2; i < 2 * perPage; i++) app.Row("/x/" + i.ToString("D4") + ".png", "");
                app.Click(2);
                app.Click(6);
                app.Click(6);
                // After two presses of button 6 the files are in ordinal order and the button's
                // label reads ランダム順.
                Assert.Equal(app.Files.OrderBy(f => f, System.StringComparer.Ordinal), app.Files);
                Assert.Equal("ランダム順", app.Buttons[6].btName);
                Assert.True(app.Buttons[8].by >= 0);
                Assert.Equal(-1, app.Buttons[9].by);
                // Eight fixed buttons come before one button per thumbnail slot.
                Assert.Equal(8 + perPage, app.Buttons.Count);

                // Over pages 0 and 1, button 3 gives 1 and then stays at 1, 4 stays at 1, 2 gives
                // 0 and then stays at 0, 4 gives 1 and 1 gives 0.
                int[] expected = { 1, 1, 1, 0, 0, 1, 0 };
                int[] pressed = { 3, 3, 4, 2, 2, 4, 1 };
                for (int i = 0; i < pressed.Length; i++) {
                    app.Click(pressed[i]);
                    Assert.Equal(expected[i], app.Field<int>("pageNum"));
                }

                app.Dialog("Form2", f => App.Press(f, "保存"));
                app.Click(5);
                app.Click(8);
                // Button 8 opens a picture in mode 1202, and the current index points at a.
                Assert.Equal(1202, app.Mode);
                Assert.Equal(shown, app.Files[app.Field<int>("count")]);
                app.Click(0);
                app.Click(0);
                // Two back presses return to the six-button top menu.
                Assert.Equal(6, app.Buttons.Count);
            });
        }

        [Fact]
        public void PictureViewStepsRotatesZoomsMovesHidesButtonsAndCloses() {
            App.Run(app => {
                app.Prepare();
                app.Row(app.Picture("a.png", 60, 30), "");
                app.Row(app.Picture("b.png", 60, 30), "");
                app.Start();
                app.Click(2);
                app.Click(8);
                app.Click(2);
                // Button 2 steps forward and button 3 back between the two files.
                Assert.Equal(1, app.Field<int>("count"));
                app.Click(3);
                Assert.Equal(0, app.Field<int>("count"));
                app.Click(4);
                // Button 4 turns the picture a quarter, swapping the drawn width and height.
                Assert.Equal(new[] { 30f, 60f }, new[] { app.Field<float>("bw"), app.Field<float>("bh") });
                app.Click(5);
                app.Click(5);
                Assert.Equal(new[] { 30f, 60f }, new[] { app.Field<float>("bw"), app.Field<float>("bh") });

                app.Call("pictureBox1_MouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
                // One wheel notch up scales both sides by a tenth: 30 becomes 33 and 60 becomes
                // 66.
                Assert.Equal(new[] { 33f, 66f }, new[] { app.Field<float>("bw"), app.Field<float>("bh") });
                for (int i = 0; i < 12; i++) app.Call("pictureBox1_MouseWheel", null, new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                // After twelve notches down the zoom rests at 10.
                Assert.Equal(10f, app.Field<float>("zoom"));
                float x = app.Field<float>("bx");
                app.Click(5, 5);
                Cursor.Position = new Point(100, 100);
                app.Call("pictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Cursor.Position = new Point(150, 120);
                app.Call("pictureBox1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 55, 25, 0));
                // Moving the cursor 50 pixels right between mouse down and up moves the picture's
                // x by the same 50.
                Assert.Equal(x + 50, app.Field<float>("bx"));

                app.Click(6);
                // Button 6 enters mode 1206, and button 0 then backs out one level at a time, to
                // 1202 and then 1201.
                Assert.Equal(1206, app.Mode);
                app.Click(0);
                Assert.Equal(1202, app.Mode);
                app.Click(0);
                Assert.Equal(1201, app.Mode);
            });
        }
    }
}
