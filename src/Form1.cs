/*
 * Browses and tags image files, keeping one row per file in the SQLite table pics inside the file
 * tagueDB, with settings in DATA\config.ini and the tag list in DATA\tags.txt. Screens are drawn
 * onto a Bitmap canvas that replaces pictureBox1.Image, and their clickable areas are rectangles
 * in the bt list that checkClick tests against the last click point p. The integer vmode selects
 * the active screen: menuAction routes clicks by it, showView redraws by it, and backgroundWorker1
 * builds file lists and thumbnail pages by it, with RunWorkerCompleted finishing the display.
 * fileList and count pick the current picture. Its editable fields tagData, artistData, titleData
 * and otherData are filled by showInfo and written back by savePicInfo. A picture's tags are kept
 * as one comma-ended string such as "a,b,".
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace tague
{
    /// <summary>
    /// The screen methods share their state through the fields below. A method that changes vmode,
    /// count, fileList, bt, canvas or g changes what the next click, key press or background run
    /// acts on.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// The SQL console dialog is kept in a field. After an OK close, its textBox1 text is
        /// copied into sqlData for searchBySql.
        /// </summary>
        private Form4 f4;
        /// <summary>
        /// ビューモード
        /// </summary>
        int vmode = 0;
        /// <summary>
        /// クリック座標
        /// </summary>
        Point p;
        /// <summary>
        /// ボタン構造体
        /// </summary>
        List<BT> bt;
        /// <summary>
        /// タグリスト
        /// </summary>
        List<string> tag;
        /// <summary>
        /// ファイルリスト
        /// </summary>
        List<string> fileList;
        /// <summary>
        /// 描画用画像
        /// </summary>
        Bitmap canvas;
        /// <summary>
        /// PictureBoxG
        /// </summary>
        Graphics g;
        /// <summary>
        /// 描画用のペン
        /// </summary>
        Pen pen;
        /// <summary>
        /// 描画用のフォント
        /// </summary>
        Font font;
        /// <summary>
        /// 現在表示中のファイルカウント（ファイルリスト）
        /// </summary>
        int count = 0;

        /// <summary>
        /// タグの最初に表示している番号
        /// </summary>
        int tagPageCount = 0;
        /// <summary>
        /// 表示しているページ番号
        /// </summary>
        int pageNum;
        /// <summary>
        /// 一度に表示するサムネイル数
        /// </summary>
        int thumCount = 0;
        int pageLim = 0;

        /// <summary>
        /// サムネイル表示でタグ編集ボタンを表示するかどうか
        /// </summary>
        bool visibleTagMenu;
        /// <summary>
        /// サムネイル作成中状態
        /// </summary>
        bool onThread;
        /// <summary>
        /// ズーム率
        /// </summary>
        float zoom;
        /// <summary>
        /// ズーム状態
        /// 0：大きさ調整なし
        /// 1：表示用に縮小した最初の大きさなど
        /// 2：ズーム時
        /// 3：ドラッグ中
        /// 4：ボタンクリック
        /// </summary>
        int zmode;

        /// <summary>
        /// 画像編集ボタンの回転状態
        /// </summary>
        int rotate = 0;
        /// <summary>
        /// 画像の左上x座標
        /// </summary>
        float bx;
        /// <summary>
        /// 画像の左上y座標
        /// </summary>
        float by;
        /// <summary>
        /// 画像の表示幅
        /// </summary>
        float bw;
        /// <summary>
        /// 画像の表示高さ
        /// </summary>
        float bh;
        /// <summary>
        /// 画像移動基点x座標
        /// </summary>
        float moveX;

        /// <summary>
        /// 画像移動基点y座標
        /// </summary>
        float moveY;
        /// <summary>
        /// 画像をドラッグ中かどうか
        /// </summary>
        bool isDrag;
        /// <summary>
        /// 右クリックから左クリックに連続して左クリックとみなすのを防止するため
        /// </summary>
        bool clickBreak;
        /// <summary>
        /// 次ページ以降の並び変え状態を記憶
        /// </summary>
        bool isRandom;
        /// <summary>
        /// 詳細編集画面
        /// </summary>
        private Form5 f5;
        /// <summary>
        /// サイズ変更中のウィンドウサイズ
        /// </summary>
        private Size bSize;

        /// <summary>
        /// 画像の操作を受け付けるビューモード
        /// </summary>
        List<int> uiMode = new List<int>() { 1101, 1102, 1202, 1203 };
        /// <summary>
        /// 使用可能な画像拡張子
        /// </summary>
        List<string> allowExt = new List<string> { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tiff", ".jfif" };
        /// <summary>
        /// 使用する画像フォルダ
        /// </summary>
        List<string> picFolders = new List<string>();
        /// <summary>
        /// サムネイルのサイズ
        /// </summary>
        int thumSize = 100;
        /// <summary>
        /// 画像のタグ
        /// </summary>
        string tagData = "";
        /// <summary>
        /// 画像の作者
        /// </summary>
        string artistData = "";
        /// <summary>
        /// 画像のタイトル
        /// </summary>
        string titleData = "";
        /// <summary>
        /// 画像のその他情報
        /// </summary>
        string otherData = "";
        /// <summary>
        /// 階層数指定？
        /// </summary>
        List<int> folderTag = new List<int>() { 0, 0, 0 };


        /// <summary>
        /// 描画フォント
        /// </summary>
        string fontName = "MS　ゴシック";
        /// <summary>
        /// 描画フォントサイズ
        /// </summary>
        int fontSize = 20;
        /// <summary>
        /// SQLコンソールのクエリ
        /// </summary>
        string sqlData = "";

        /// <summary>
        /// 画像ズーム率%数値
        /// </summary>
        float zParam = 10f;
        /// <summary>
        /// 情報編集画面を開いているかどうか
        /// </summary>
        bool visibleOptionMenu = true;
        /// <summary>
        /// 画像情報を更新するためのカウント値
        /// </summary>
        int bCount = -1;
        /// <summary>
        /// ページネーションの動作(-1はモード変更なしで開いた場合)
        /// </summary>
        private int searchMode = -1;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Multi-select list of tags or artists, laid under the button strip of the search screens.
        /// searchByTag and searchByArtist build their queries from its SelectedItems, in
        /// selection-list order.
        /// </summary>
        private System.Windows.Forms.ListBox listBox1;
        /// <summary>
        /// Grey label laid over the picture box while background work runs. RunWorkerCompleted
        /// hides it again.
        /// </summary>
        private System.Windows.Forms.Label mask;
        /// <summary>
        /// Ticks every 1000 ms once a resize starts. It is used to wait until the window size has
        /// stopped changing before the screen is redrawn.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// Only the designer setup runs here. Reading settings, creating the database and drawing
        /// the first screen wait for the Load event.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// ウィンドウがロードされたときの動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Runs once when the form loads, after InitializeComponent has created the picture box
            // that every drawing method sizes its canvas from.
            initialize();
        }
        /// <summary>
        /// 初期化処理
        /// </summary>
        private void initialize()
        {
            //DATAフォルダがない場合は作成する
            if (!Directory.Exists("DATA")) Directory.CreateDirectory("DATA");
            
            // A missing config.ini is treated as a first start: the database file and table are
            // created, and both settings dialogs run before anything is drawn. Otherwise settings
            // and tags are only read from the files. The DATA folder is created first because
            // loadConfig, autoTagAdd and FormClosing all read or write inside it.
            if (File.Exists("DATA/config.ini"))
            {
                //設定ファイルの読み込み
                loadConfig();
                //タグ設定
                loadTagData();

            }
            else
            {
                //チュートリアルファイルを開く
                System.Diagnostics.Process.Start("はじめにお読みください.txt");
                //初期設定
                initConfig();
            }
            //ファーストメニュー表示
            showView();
            //未登録のタグをタグ一覧に追加しておく
            autoTagAdd();

            //２行以上書かれているタグを１つにまとめる
            organizeTags();
        }

        /// <summary>
        /// 初回起動時に直に設定画面に移行する
        /// </summary>
        private void initConfig()
        {
            //DB初期化
            initDB();

            //タグ設定画面
            Form2 f2 = new Form2();
            // Each dialog opens at this form's corner. ShowDialog blocks, so loadConfig runs only
            // after Form2 is closed, and loadTagData only after Form3 is closed.
            f2.Location = new Point(this.Location.X, this.Location.Y);
            f2.ShowDialog();

            //設定ファイルの読み込み
            loadConfig();

            //タグ設定画面
            Form3 f3 = new Form3();
            f3.Location = new Point(this.Location.X, this.Location.Y);
            f3.ShowDialog();

            //タグの読み込み
            loadTagData();
        }

        /// <summary>
        /// DB初期化
        /// </summary>
        private void initDB()
        {
            // データベースファイルを作成
            SQLiteConnection.CreateFile("tagueDB");

            //テーブル作成
            string sql = "create table pics (filePath string,pictureName string,artist string,tags string,otherData string)";

            // The connection string names a file "tagueDB" relative to the working directory. Each
            // statement here opens and closes its own connection on the same builder.
            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }

            //インデックス作成
            sql = "create unique index filePathIndex on pics(filePath)";
            // The unique index allows one row per filePath. savePicInfo relies on this when it
            // looks up a path to choose between insert and update, and the Dictionary.Add calls in
            // the untagged searches would throw on a repeated path.
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 設定ファイルの読み込み
        /// </summary>
        private void loadConfig()
        {
            //設定ファイルの読み込み
            StreamReader sr = new StreamReader("DATA\\config.ini", Encoding.UTF8);

            //読み直すたびにフォルダが重複しないようにする
            picFolders.Clear();

            // Each line is either a "[CONF.NAME]:value" setting or a picture folder path. For
            // example, "[CONF.WINDOW]:800,600" sets the size. A line such as "D:\pics" does not
            // start with "[CONF." and is added whole to picFolders, colon included.
            while (sr.Peek() > -1)
            {
                string str = sr.ReadLine();
                if (str.StartsWith("[CONF."))
                {
                    // Only the text between the first and second colon is used as the value.
                    string[] split = str.Split(':');
                    switch (split[0])
                    {
                        //サムネイルの画像サイズ
                        case "[CONF.THUMNAIL]":
                            // Only the thumbnail size is guarded: a bad number shows a warning and
                            // keeps the previous size, 100 at start. A bad number in the other
                            // int.Parse calls throws a FormatException out of loadConfig.
                            try
                            {
                                thumSize = int.Parse(split[1]);
                            }
                            catch
                            {
                                MessageBox.Show("サムネイルのサイズ指定に不正な文字が混入しています。設定画面で修正してください。", "警告");
                            }
                            break;
                        case "[CONF.FOLDER1]":
                            //1階層目のフォルダの数
                            folderTag[0] = int.Parse(split[1]);
                            break;
                        case "[CONF.FOLDER2]":
                            //2階層目のフォルダの数
                            folderTag[1] = int.Parse(split[1]);
                            break;
                        case "[CONF.FOLDER3]":
                            //3階層目のフォルダの数
                            folderTag[2] = int.Parse(split[1]);
                            break;
                        case "[CONF.FONTSIZE]":
                            //フォントサイズ
                            fontSize = int.Parse(split[1]);
                            break;
                        case "[CONF.FONTNAME]":
                            //フォント名
                            fontName = split[1];
                            break;
                        // Size and location are stored as "W,H" and "X,Y" by FormClosing and are
                        // applied straight to the form, so the window reopens where it was closed.
                        case "[CONF.WINDOW]":
                            string[] size = split[1].Split(',');
                            this.Size = new System.Drawing.Size(int.Parse(size[0]), int.Parse(size[1]));
                            break;
                        case "[CONF.LOCATION]":
                            string[] location = split[1].Split(',');
                            this.Location = new Point(int.Parse(location[0]), int.Parse(location[1]));
                            break;
                    }
                }
                else
                {
                    //設定項目以外の行は画像フォルダ
                    picFolders.Add(str);
                }
            }

            sr.Close();
        }

        /// <summary>
        /// タグ設定ファイルの読み込み
        /// </summary>
        private void loadTagData()
        {
            // Returns without touching tag when the file is absent, so the list read earlier stays
            // in use.
            if (!File.Exists("DATA/tags.txt")) return;
            // テキストファイルから１行ずつ読み込む
            tag = new List<string>();
            // Every line, blank ones included, becomes one entry of tag, in file order. A tag's
            // position sets its button number in the tagging screen.
            var sr = new System.IO.StreamReader("DATA\\tags.txt", System.Text.Encoding.UTF8);
            while (sr.Peek() > -1)
            {
                string str = sr.ReadLine();
                tag.Add(str);
            }
            sr.Close();
        }

        /// <summary>
        /// 未登録のタグをタグリストに追加します
        /// </summary>
        private void autoTagAdd()
        {
            // Merges the tag names found in the database into tag and then rewrites tags.txt from
            // the merged list. For example, rows "a,b," and "b,c," with tag = [a] give [a,b,c].
            // The file keeps the list's order, with new names at the end.
            List<string> newTag = new List<string>();
            // 重複する値を取り除いてデータベースからタグを取り出す
            string sql = "select distinct tags from pics";
            var sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = "tagueDB";
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        newTag.Add((string)reader["tags"]);
                    }
                }
            }
            // Each stored tags string is split on commas. The empty piece after the closing comma
            // is skipped, and a name already in the list is not added twice.
            foreach(string str in newTag)
            {
                foreach(string str2 in str.Split(','))
                {
                    if (str2 != "" && tag.IndexOf(str2) == -1) tag.Add(str2);
                }
            }
            // StringBuilder = sb2で「DATA\tags.txt」に書き込み
            StringBuilder sb2 = new StringBuilder();
            // setFlg puts a newline between entries but not before the first. WriteLine then ends
            // the file with one newline, so loadTagData reads back the same entries without an
            // extra blank one.
            Boolean setFlg = false;
            foreach (string str in tag)
            {
                if (!setFlg)
                {
                    setFlg = true;
                    sb2.Append(str);
                }
                else
                {
                    sb2.Append(System.Environment.NewLine + str);
                }
            }
            // false means overwrite: the file holds exactly the current list.
            var sw = new System.IO.StreamWriter("DATA\\tags.txt", false, System.Text.Encoding.UTF8);
            sw.WriteLine(sb2.ToString());
            sw.Close();
        }

        /// <summary>
        /// ２行以上書かれているタグを１つにまとめる
        /// </summary>
        private void organizeTags()
        {
            // Four updates on one connection, run in this order. The placeholder is removed first,
            // so the doubled commas it leaves behind can then be collapsed. For example,
            // "a,＜未登録＞,," becomes "a,," and then "a,". A row whose tags are exactly a placeholder
            // is skipped by the where clauses and keeps its marker.
            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();

                //tagsの未登録タグを削除
                string sql = "update pics set tags=replace(tags,'未登録,','') where tags <> '未登録,'";
                // Example: "未登録,x," becomes "x,", while a row holding just "未登録," stays as it is.
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }

                //tagsの＜未登録＞タグを削除
                sql = "update pics set tags=replace(tags,'＜未登録＞,','') where tags <> '＜未登録＞,'";
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }

                //,,を,に変更
                sql = "update pics set tags=replace(tags,',,',',')";
                // SQLite replace() works left to right without overlap, so ",," becomes ",", and
                // three commas in a row become two.
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }

                //,＜未登録＞（もともと＜未登録＞,,と書かれている）を,に変更
                sql = "update pics set tags=replace(tags,',＜未登録＞',',')";
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }        
            }
        }
        /// <summary>
        /// 表示するUIを場合わけ
        /// </summary>
        private void showView()
        {
            // Redraws the screen that belongs to the current vmode. It is used at start, after a
            // settled resize, on double click and after the settings dialogs. Modes not listed,
            // such as 2 or 3, draw nothing here.
            switch (vmode)
            {//0:ファーストメニューの表示
                case 0:
                    showFirstMenu();
                    break;

                //タグ受付
                case 1101:
                    setTagMain();
                    break;

                //サムネイルを表示
                case 1200:
                case 1201:
                    // Modes 1200 and 1201 rebuild the thumbnail page on the worker. RunWorkerAsync
                    // throws if the worker is still busy, and menuAction checks onThread before
                    // starting anything.
                    mask.Visible = true;
                    backgroundWorker1.RunWorkerAsync();
                    break;

                //画像を表示
                case 1202:
                case 1203:
                case 1204:
                case 1205:
                case 1206:
                    showPicture();
                    break;

            }
        }

        /// <summary>
        /// トップメニューを表示する
        /// </summary>
        private void showFirstMenu()
        {
            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            // g, pen and font are fields. createButton draws through g and font, so both must
            // exist before the first button is made and may be disposed only after the last.
            g = Graphics.FromImage(canvas);

            // ペン
            pen = new Pen(Color.Black, 1);

            //フォント
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);

            // 背景を黒で塗りつぶす
            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            //引数１：ラベル
            //引数２：x座標
            //引数３：y座標
            //引数４：ボタン幅
            //引数５：ボタン高さ
            string[] btname = { "タグから検索して閲覧", "作者から検索して閲覧", "ランダムに閲覧", "アプリ設定", "タグ設定", "SQLコンソール" };

            //ボタン幅
            int len = 26 * fontSize + 40;

            //ボタン情報リスト
            bt = new List<BT>();

            //ボタン作成
            for (int i = 0; i < btname.Length; i++)
            {
                // With fontSize 20, each button is 26*20+40 = 560 wide and centred, and rows sit
                // at y = 60, 120, ... 360. createButton raises the height of 10 to 20+fontSize =
                // 40. Index i in bt equals i in btname, and menuAction's case numbers rely on
                // that.
                createButton(btname[i], pictureBox1.Width / 2 - len / 2, (i + 1) * fontSize * 3, len, 10);
            }

            //ファイルリストを空にする
            fileList = new List<string>();
            // Leaving with an empty list and count 0 means a later screen cannot act on the
            // previous search's files.
            count = 0;

            // 使い捨てのものを解放
            pen.Dispose();
            font.Dispose();
            g.Dispose();

            // PictureBoxにPictureを表示
            pictureBox1.Image = canvas;

        }

        /// <summary>
        /// ボタン情報リストにボタン情報を登録する
        /// </summary>
        /// <param name="ibtName"></param>
        /// <param name="ibx"></param>
        /// <param name="iby"></param>
        /// <param name="ibw"></param>
        /// <param name="ibh"></param>
        private void createButton(string ibtName, int ibx, int iby, int ibw, int ibh)
        {
            //既存タグボタン番号の２行目以降が-1になった時に入る
            if (iby < 0)
            {
                // A negative y registers a button that is neither drawn nor hit: checkClick
                // compares against the click point, which is never negative. It still takes an
                // index, so the buttons after it keep their fixed numbers.
                bt.Add(new BT(ibtName, ibx, iby, ibw, ibh));
                return;
            }

            // 文字列の中央をボタンの中央にする
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // ボタンの背景色。192はα値
            var brush = new SolidBrush(Color.FromArgb(192, Color.White));

            //フォントサイズとボタンの高さで不一致が出ないようにする
            int len = 20 + fontSize;
            // The stored height is the raised one, so the hit area matches the drawn box. For
            // example, a requested height of 10 with fontSize 20 becomes 40.
            if(len > ibh) ibh = len;

            // ボタンの背景色を描画
            g.FillRectangle(brush, ibx, iby, ibw, ibh);
            brush.Dispose();

            // ボタンの文字をボタンの中央に描画
            g.DrawString(ibtName, font, Brushes.Black, ibx + ibw / 2, iby + ibh / 2, format);


            // Buttons are numbered in the order they are created. Each screen's click handler
            // switches on these indices, so reordering the calls changes which action a box
            // triggers.
            bt.Add(new BT(ibtName, ibx, iby, ibw, ibh));
        }


        /// <summary>
        /// ボタン情報リストにボタン情報を登録する
        /// </summary>
        /// <param name="ibx"></param>
        /// <param name="iby"></param>
        /// <param name="ibw"></param>
        /// <param name="ibh"></param>
        private void createButton2(int ibx, int iby, int ibw, int ibh)
        {
            //既存タグボタン番号の２行目以降が空欄のボタンになった時に入る
            if (iby < 0)
            {
                // A skipped thumbnail gets an empty, unclickable entry, so the index of each later
                // thumbnail still equals 8 plus its position on the page.
                bt.Add(new BT("", ibx, iby, ibw, ibh));
                return;
            }

            //ペン
            Pen p = new Pen(Color.White);
            //フォントサイズとボタンの高さで不一致が出ないようにする
            int len = 20 + fontSize;
            if (len > ibh) ibh = len;

            // Only a white outline is drawn around the thumbnail. The entry's height is at least
            // 20+fontSize, so a flat image gets a taller hit box than its picture.
            g.DrawRectangle(p, ibx, iby, ibw, ibh);

            bt.Add(new BT("", ibx, iby, ibw, ibh));
        }

        /// <summary>
        /// 複数のSQLをトランザクション内で実行する
        /// </summary>
        public void ExecuteNoneQueryWithTransaction(string connectString, string[] sqls)
        {
            // Runs all the given statements on one connection inside one transaction. They are
            // committed together only if every statement succeeds.
            using (SQLiteConnection connection = new
                SQLiteConnection(connectString))
            {
                connection.Open();
                SQLiteTransaction tr = connection.BeginTransaction();
                try
                {
                    foreach (var sql in sqls)
                    {
                        using (SQLiteCommand command = connection.CreateCommand())
                        {
                            command.Transaction = tr;
                            command.CommandText = sql;
                            command.ExecuteNonQuery();
                        }
                    }
                    tr.Commit();
                }
                catch
                {
                    // On any failure the whole batch is rolled back and the exception is rethrown
                    // to the caller, so no statement of the batch stays applied.
                    tr.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Screens are shown by assigning a new Bitmap to pictureBox1.Image, so this Paint handler
        /// draws nothing itself.
        /// </summary>
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// どのボタンを押したか判定
        /// </summary>
        /// <returns></returns>
        private int checkClick()
        {
            // The result is -1 when no rectangle holds p. Edges are excluded by the strict
            // comparisons. When rectangles overlap, the loop keeps the last match, so the button
            // created later wins.
            int ret = -1;
            for (int i = 0; i < bt.Count; i++)
            {
                if (p.X > bt[i].bx && p.X < bt[i].bx + bt[i].bw &&
                    p.Y > bt[i].by && p.Y < bt[i].by + bt[i].bh)
                {
                    ret = i;
                }
            }
            return ret;
        }

        /// <summary>
        /// クリックしたボタンに対応させた動作
        /// </summary>
        private void menuAction()
        {
            // Clicks are dropped while a background job runs, which stops a second RunWorkerAsync
            // and edits to fileList in the middle of a job.
            if (onThread == true) return;

            int btn = checkClick();
            System.Console.WriteLine("vmode:" + vmode + " btn:" + btn);
            switch (vmode)
            {
                //ファーストメニュー
                case 0:
                    if (btn > -1)
                    {
                        switch (btn)
                        {
                            //タグから検索して閲覧
                            case 0:
                                // searchMode records which list the thumbnail page's "検索に戻る"
                                // button reopens: 0 for tags, 1 for artists. Random browsing and
                                // the SQL console leave it as it was.
                                vmode = 2;
                                searchMode = 0;
                                initTagMenu();
                                break;

                            //作者から検索して閲覧
                            case 1:
                                searchMode = 1;
                                initArtistMenu();
                                break;
                            case 2:
                                initRandomList();
                                break;
                            //アプリ設定
                            case 3:
                                showConfig();
                                break;

                            //タグ設定
                            case 4:
                                showTagConfig();
                                break;
                            //SQLコンソール
                            case 5:
                                // A cancelled console closes with nothing changed. Otherwise the
                                // query runs on the worker in mode 1401, and the completion
                                // handler turns its filePath rows into a thumbnail page.
                                f4 = new Form4();
                                f4.Location = new Point(this.Location.X, this.Location.Y);
                                f4.ShowDialog();

                                if (f4.DialogResult == DialogResult.Cancel) return;
                                sqlData = f4.textBox1.Text;
                                vmode = 1401;
                                backgroundWorker1.RunWorkerAsync();
                                break;
                        }
                    }
                    break;

                case 1:
                    if (btn > -1)
                    {
                        switch (btn)
                        {
                            //タグ編集
                            case 0:
                                // Worker mode 1001 runs getTargetList_blank, which ends by setting
                                // vmode to 1101. The completion handler then calls setTagMain for
                                // the first file.
                                vmode = 1001;
                                showMessage("読込中");
                                backgroundWorker1.RunWorkerAsync();
                                break;
                            //戻る
                            case 2:
                                vmode = 0;
                                showFirstMenu();
                                break;
                        }
                    }
                    break;

                //タグ一覧
                case 2:
                    //ボタン番号が正の数（ボタンを指定したとき）
                    if (btn > -1) showTagMenu(btn);
                    break;

                //作者一覧
                case 3:
                    //ボタン番号が正の数（ボタンを指定したとき）
                    if (btn > -1) showArtistMenu(btn);
                    break;

                //タグ編集画面
                case 1101:
                    if (btn > -1) setTagMain2(btn);
                    break;

                //タグ編集から詳細編集を閉じるときのみここに入る
                case 1200:
                    // vmode 1200 is set by showPicture when a file fails to load. The next click
                    // anywhere rebuilds the thumbnail page on the worker.
                    vmode = 1201;
                    mask.Visible = true;
                    backgroundWorker1.RunWorkerAsync();
                    break;

                //サムネイルのページ移動
                case 1201:
                    showThumnail2(btn);
                    break;

                //タグ編集
                case 1202:
                    showPictureOptionMenu2(btn);
                    break;

                //タグ編集ボタンのページ移動
                case 1203:
                    showTagEditButton2(btn);
                    break;


                //サムネイルリストからタグ編集の呼び出し
                case 1204:
                    // 1204 is set before the tag settings dialog is opened from the tagging
                    // screen. The first click afterwards switches back to 1203 and is handled as a
                    // tagging button.
                    vmode = 1203;
                    showTagEditButton2(btn);
                    break;

                //画像編集ボタンからタグ編集を呼び出す
                case 1205:
                    // 1205 is set when the tag buttons are closed. The next click returns to 1202
                    // and is handled as a picture option button.
                    vmode = 1202;
                    showPictureOptionMenu2(btn);
                    break;

                //非表示状態から再表示するときのためのもの
                case 1206:
                    // In 1206 the buttons are hidden, and a click anywhere brings them back. The
                    // button index is ignored.
                    vmode = 1202;
                    visibleOptionMenu = true;
                    showPicture();
                    break;
            }
        }
        /// <summary>
        /// PictureBoxをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {
            // The click point is stored in the field p, which checkClick reads.
            p = e.Location;
            menuAction();
        }


        /// <summary>
        /// PictureBoxをダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-click reruns showView for the current mode. On a thumbnail page this starts
            // the worker again and redraws the same page.
            showView();
        }

        /// <summary>
        /// 画像のタグを指定するときのタグ一覧
        /// </summary>
        private void initTagMenu()
        {
            // The list fills the area below an 80-pixel strip that holds the three buttons. Their
            // creation order, 0 back, 1 confirm and 2 untagged search, matches the cases in
            // showTagMenu.
            listBox1.Items.Clear();
            listBox1.Location = new Point(0, 80);
            listBox1.Size = new Size(pictureBox1.Width, pictureBox1.Height - 80);
            for (int i = 0; i < tag.Count; i++)
            {
                listBox1.Items.Add(tag[i]);
            }
            listBox1.Visible = true;

            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            g = Graphics.FromImage(canvas);
            pen = new Pen(Color.Black, 1);
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            bt = new List<BT>();

            createButton("戻る", 10, 10, 200, 10);
            createButton("確定", pictureBox1.Width - 220, 10, 200, 10);
            // The middle button is 12*fontSize+20 wide and starts at width/2 - 6*fontSize. With
            // fontSize 20 it is 260 wide and its centre sits 10 pixels right of the middle.
            createButton("タグ未登録の画像を検索", pictureBox1.Width / 2 - 6 * fontSize, 10, 12 * fontSize + 20, 10);

            // 使い捨てのものを解放
            pen.Dispose();
            font.Dispose();
            g.Dispose();

            // PictureBoxにCanvasを表示
            pictureBox1.Image = canvas;

            // Mode 2 sends later clicks to showTagMenu.
            vmode = 2;
        }
        /// <summary>
        /// タグ一覧でボタンを押した時の処理
        /// </summary>
        /// <param name="btn"></param>
        private void showTagMenu(int btn)
        {
            switch (btn)
            {
                //戻る
                case 0:
                    listBox1.Visible = false;
                    listBox1.Items.Clear();
                    vmode = 0;
                    showFirstMenu();
                    break;
                //確定
                case 1:
                    // Confirm does nothing until at least one tag is selected.
                    if (listBox1.SelectedItems.Count == 0) return;
                    listBox1.Visible = false;
                    searchByTag();
                    break;
                case 2:
                    // onThread is set before the worker starts, so clicks made before DoWork
                    // begins are also ignored. Mode 1301 runs searchBlankTag, and the completion
                    // handler then shows its files as thumbnails.
                    onThread = true;
                    listBox1.Visible = false;
                    vmode = 1301;
                    mask.Location = new Point(0, 0);
                    mask.Size = new Size(pictureBox1.Width, pictureBox1.Height);
                    mask.Visible = true;
                    backgroundWorker1.RunWorkerAsync();
                    break;


            }
        }

        /// <summary>
        /// タグからSQLを生成してサムネイル画面へ移行
        /// </summary>
        private void searchByTag()
        {
            visibleTagMenu = false;
            // tags always ends with a comma, so with a comma put in front, the pattern "%,name,%"
            // matches whole entries only. Several selected tags are combined with OR.
            string sql = "select filePath from pics where ','||tags";
            // Each extra selected tag adds an OR clause. With cat and dog selected, the query
            // becomes "... where ','||tags like @tag0 escape '\' or ','||tags like @tag1 escape
            // '\' order by tags", with @tag0 = "%,cat,%".
            if (listBox1.SelectedItems.Count == 1)
            {
                //部分一致の場合はescapeNgChar
                sql = sql + " like @tag0 escape '\\'";
            }
            else
            {
                //部分一致の場合はescapeNgChar
                sql = sql + " like @tag0 escape '\\'";

                for (int i = 1; i < listBox1.SelectedItems.Count; i++)
                {
                    //部分一致の場合はescapeNgChar
                    sql = sql + " or ','||tags like @tag" + i + " escape '\\'";
                }
            }
            sql = sql + " order by tags";

            //ファイルリストを作成する
            fileList = new List<string>();

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < listBox1.SelectedItems.Count; i++)
                    {
                        // The tag name is escaped before the wildcards are added, so % or _ inside
                        // a name match literally. For example, "50%" becomes "%,50\%,%".
                        cmd.Parameters.AddWithValue("@tag" + i, "%," + escapeNgChar(listBox1.SelectedItems[i].ToString()) + ",%");
                    }
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        fileList.Add((string)reader["filePath"]);
                    }
                }
            }
            // The new list starts at its first file, and initThumnail works out the page size and
            // starts the worker for page 0.
            count = 0;
            vmode = 1201;
            initThumnail();
        }
        /// <summary>
        /// タグが登録されてない画像をSQLで検索したい時に使う
        /// </summary>
        private void searchBlankTag()
        {
            //タグ登録済みの画像のファイルパスを取得
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            var sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = "tagueDB";
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    // Rows whose tags are neither empty nor exactly the placeholder "＜未登録＞," count
                    // as tagged. A row with tags "" is treated like a file that has no row.
                    cmd.CommandText = "select * from pics where tags<>'' and tags<>'＜未登録＞,'";
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    //タグ登録済みのファイルを記録します
                    while (reader.Read())
                    {
                        dictionary.Add((string)reader["filePath"], "1");
                    }
                }
            }

            //ファイルリストを作成する
            fileList = new List<string>();

            foreach (string str in picFolders)
            {
                // Empty folder lines are skipped. They appear in picFolders when config.ini holds
                // blank lines.
                if (str == "") continue;
                //存在するフォルダのみ列挙する
                if (Directory.Exists(str))
                {
                    // Subfolders are searched at every depth.
                    foreach (string f in System.IO.Directory.GetFiles(str, "*", System.IO.SearchOption.AllDirectories))
                    {
                        string extention = System.IO.Path.GetExtension(f);
                        // The extension must equal one of allowExt exactly. List.IndexOf compares
                        // case-sensitively, so ".JPG" is not listed.
                        if (allowExt.IndexOf(extention) != -1)
                        {
                            // A path missing from the dictionary throws KeyNotFoundException,
                            // which is swallowed and leaves "0", so the file is listed as
                            // untagged. Matching is by the exact path string stored in filePath.
                            var dictionaryCheckValue = "0";
                            try
                            {
                                dictionaryCheckValue = dictionary[f];
                            }
                            catch
                            {
                            }
                            if (dictionaryCheckValue == "0")
                            {
                                fileList.Add(f);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// クエリコンソールから呼び出し
        /// </summary>
        private void searchBySql()
        {
            visibleTagMenu = false;
            //ファイルリストを作成する
            fileList = new List<string>();

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    // The console text is run unchanged. Each row it returns must have a text
                    // column named filePath, or reading the row throws on the worker.
                    cmd.CommandText = sqlData;
                    // The reader is closed after the rows, and also when a row throws.
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        fileList.Add((string)reader["filePath"]);
                    }
                }
            }
            // vmode stays 1401 here. The completion handler calls initThumnail, which switches to
            // 1201.
            count = 0;
        }

        /// <summary>
        /// 作者リスト呼び出し
        /// </summary>
        private void initArtistMenu()
        {
            listBox1.Items.Clear();
            listBox1.Location = new Point(0, 80);
            listBox1.Size = new Size(pictureBox1.Width, pictureBox1.Height - 80);
            var sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = "tagueDB";
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                List<string> artistList = new List<string>();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    // Artists come back sorted by SQLite and are then sorted again with List.Sort,
                    // so the list follows .NET string comparison. An empty artist appears as a
                    // blank entry.
                    cmd.CommandText = "select distinct artist from pics order by artist";
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    //登録されている作者名を取得します
                    while (reader.Read())
                    {
                        artistList.Add((string)reader["artist"]);
                    }
                }
                artistList.Sort();
                for (int i = 0; i < artistList.Count; i++)
                {
                    listBox1.Items.Add(artistList[i]);
                }
 
            }
            listBox1.Visible = true;

            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            g = Graphics.FromImage(canvas);
            pen = new Pen(Color.Black, 1);
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            bt = new List<BT>();

            createButton("戻る", 10, 10, 200, 10);
            createButton("確定", pictureBox1.Width - 220, 10, 200, 10);
            createButton("作者未登録の画像を検索", pictureBox1.Width / 2 - 6 * fontSize, 10, 12 * fontSize + 20, 10);

            // 使い捨てのものを解放
            pen.Dispose();
            font.Dispose();
            g.Dispose();

            // PictureBoxにCanvasを表示
            pictureBox1.Image = canvas;

            // Mode 3 sends later clicks to showArtistMenu, with the same button order as the tag
            // list.
            vmode = 3;
        }

        /// <summary>
        /// 作者検索
        /// </summary>
        /// <param name="btn"></param>
        private void showArtistMenu(int btn)
        {
            switch (btn)
            {
                //戻る
                case 0:
                    listBox1.Visible = false;
                    listBox1.Items.Clear();
                    vmode = 0;
                    showFirstMenu();
                    break;
                //確定
                case 1:
                    if (listBox1.SelectedItems.Count == 0) return;
                    listBox1.Visible = false;
                    searchByArtist();
                    break;

                //作者未登録の画像を検索
                case 2:
                    listBox1.Visible = false;
                    searchBlankArtist();
                    break;
            }
        }

        /// <summary>
        /// 作者リストからのSQLによる検索画面遷移
        /// </summary>
        private void searchByArtist()
        {
            visibleTagMenu = false;
            string sql = "select filePath from pics where";
            // One artist is matched with "=", several with an IN list. With three selected, the
            // clause is "artist in (@artist0,@artist1,@artist2)". Names are matched exactly, so no
            // escaping is needed.
            if (listBox1.SelectedItems.Count == 1)
            {
                sql = sql + " artist = @artist0";
            }
            else
            {
                sql = sql + " artist in (@artist0";
                for (int i = 1; i < listBox1.SelectedItems.Count; i++)
                {
                    sql = sql + ",@artist" + i;
                }
                sql = sql + ")";
            }
            sql = sql + " order by artist";
            //ファイルリストを作成する
            fileList = new List<string>();

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < listBox1.SelectedItems.Count; i++)
                    {
                        // Parameter i takes the i-th selected item, in the same numbering the SQL
                        // text was built with.
                        cmd.Parameters.AddWithValue("@artist" + i, listBox1.SelectedItems[i].ToString());
                    }
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        fileList.Add((string)reader["filePath"]);
                    }
                }
            }
            count = 0;
            vmode = 1201;
            initThumnail();
        }

        /// <summary>
        /// 作者未登録の画像を検索
        /// </summary>
        private void searchBlankArtist()
        {
            visibleTagMenu = false;
            // Only files that have a row with an empty artist are found. Files with no row at all
            // are not listed here.
            string sql = "select filePath from pics where artist=''";

            //ファイルリストを作成する
            fileList = new List<string>();

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        fileList.Add((string)reader["filePath"]);
                    }
                }
            }
            count = 0;
            vmode = 1201;
            initThumnail();
        }

        /// <summary>
        /// ランダム画像リスト作成
        /// </summary>
        private void initRandomList()
        {
            // Every path gets a random number stored as text in the rnd column. Sorting the view
            // by that column shuffles the list.
            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            visibleTagMenu = false;

            // 保存用のDataTable を作成
            DataTable listTable = new DataTable();

            // listTable のカラム定義
            DataColumn colStr = new DataColumn();
            DataColumn colRnd = new DataColumn();
            colStr.DataType = System.Type.GetType("System.String");
            colRnd.DataType = System.Type.GetType("System.String");

            colStr.ColumnName = "fp";
            colRnd.ColumnName = "rnd";

            listTable.Columns.Add(colStr);
            listTable.Columns.Add(colRnd);

            //取得したデータを格納
            DataRow tblRow;

            string sql = "select filePath from pics";
            //ファイルリストを作成する
            fileList = new List<string>();
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    //リストをランダムにする仕組み
                    System.Random rnd = new System.Random();
                    while (reader.Read())
                    {
                        tblRow = listTable.NewRow();

                        tblRow["fp"] = (string)reader["filePath"];
                        // The random double is stored as a string, so the rows are ordered by text
                        // comparison of these numbers.
                        tblRow["rnd"] = rnd.NextDouble().ToString();

                        listTable.Rows.Add(tblRow);
                    }
                }
            }


            // rnd値でソートする
            listTable.DefaultView.Sort = "rnd asc";
            // ToTable(true) keeps distinct rows across both columns, so a row is dropped only when
            // its path and random text both match another row.
            listTable = listTable.DefaultView.ToTable(true);

            foreach (System.Data.DataRow dr in listTable.Rows)
            {
                fileList.Add(dr[0].ToString());
            }

            count = 0;
            vmode = 1201;
            initThumnail();
        }

        /// <summary>
        /// 設定画面の呼び出し
        /// </summary>
        private void showConfig()
        {
            // After the dialog closes, the config is read again and the first menu is redrawn, so
            // a new font, font size or folder list takes effect.
            Form2 f2 = new Form2();
            f2.Location = new Point(this.Location.X, this.Location.Y);
            f2.ShowDialog();

            //設定ファイルの読み込みをして反映させる
            loadConfig();

            //初期値に戻す
            vmode = 0;

            // showView with vmode 0 redraws the first menu with the reloaded font settings.
            showView();
        }

        /// <summary>
        /// タグ設定の呼び出し
        /// </summary>
        private void showTagConfig()
        {
            // The tag file is reread after the dialog and merged again with the tags found in the
            // database. The current mode's screen is then redrawn, which from the tagging screen
            // is mode 1204 and goes through showPicture.
            Form3 f3 = new Form3();
            f3.Location = new Point(this.Location.X, this.Location.Y);
            f3.ShowDialog();

            //設定ファイルの読み込みをして反映させる
            loadTagData();

            //空欄のタグを書き込む
            autoTagAdd();

            //現在のモードに戻す
            showView();
        }

        /// <summary>
        /// タグ設定を押した時に最初に表示されるメニュー
        /// </summary>
        private void setTagMenu()
        {
            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            g = Graphics.FromImage(canvas);
            pen = new Pen(Color.Black, 1);
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);
            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            //引数１：ラベル
            //引数２：x座標
            //引数３：y座標
            //引数４：ボタン幅
            //引数５：ボタン高さ
            string[] btname = { "まだタグがないものを編集", "既存タグを指定して編集", "戻る" };

            //ボタン幅
            int len = 26 * fontSize + 40;

            //ボタン情報リスト
            bt = new List<BT>();

            //ボタン作成
            for (int i = 0; i < btname.Length; i++)
            {
                // Rows are 4*fontSize apart here, against 3*fontSize on the first menu. Indices 0
                // to 2 are what menuAction's vmode 1 case switches on.
                createButton(btname[i], pictureBox1.Width / 2 - len / 2, (i + 1) * fontSize * 4, len, 10);
            }

            // 使い捨てのものを解放
            pen.Dispose();
            font.Dispose();
            g.Dispose();

            // PictureBoxにPictureを表示
            pictureBox1.Image = canvas;
        }

        /// <summary>
        /// タグなしファイルを抜き出してリストを作る
        /// </summary>
        private void getTargetList_blank()
        {
            //タグ登録済みの画像のファイルパスを取得
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            var sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = "tagueDB";
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    // Tagged paths are collected first, so the folder scan below can skip them
                    // with one dictionary lookup per file.
                    cmd.CommandText = "select * from pics where tags<>'' and tags<>'＜未登録＞'";
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    //タグ登録済みのファイルを記録します
                    while (reader.Read())
                    {
                        dictionary.Add((string)reader["filePath"], "1");
                    }
                }
            }

            //ファイルリストを作成する
            fileList = new List<string>();

            foreach (string str in picFolders)
            {
                if (str == "") continue;
                foreach (string f in System.IO.Directory.GetFiles(str, "*", System.IO.SearchOption.AllDirectories))
                {
                    string extention = System.IO.Path.GetExtension(f);
                    if (allowExt.IndexOf(extention) != -1)
                    {
                        var dictionaryCheckValue = "0";
                        try
                        {
                            dictionaryCheckValue = dictionary[f];
                        }
                        catch
                        {
                        }
                        if (dictionaryCheckValue == "0") fileList.Add(f);
                    }
                }
            }
            // Setting 1101 here makes the completion handler call setTagMain for the first
            // untagged file.
            count = 0;
            vmode = 1101;
        }

        private void getTargetList_exists()
        {

        }

        private void getTargetList_exists2()
        {
            fileList = new List<string>();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            var sb = new SQLiteConnectionStringBuilder();
            sb.DataSource = "tagueDB";
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = "select * from pics where tags<>'' and tags<>'＜未登録＞'";
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        dictionary.Add((string)reader["filePath"], "1");
                    }
                }
            }

            count = 0;
            vmode = 1101;
        }

        /// <summary>
        /// タグなしの配列を作ってからタグ付け開始
        /// </summary>
        private void setTagMain()
        {
            // An empty list ends tagging with a message and returns to the first menu.
            if (fileList.Count == 0)
            {
                MessageBox.Show("対象となるファイルがありません");
                vmode = 0;
                showFirstMenu();
                return;
            }
            System.Console.WriteLine("setTagMain");
            //サイズ調整
            zoom = 100;
            // zoom 100 and zmode 1 make showPicture fit the new picture to the window instead of
            // keeping the last picture's zoom and position.
            zmode = 1;
            tagData = "";
            artistData = "";
            titleData = "";

            showPicture();
        }

        /// <summary>
        /// タグ編集のボタン処理
        /// </summary>
        /// <param name="btn"></param>
        private void setTagMain2(int btn)
        {
            //常に２箇所以上クリックした状態になってしまう
            //そこで場所に関係なく、どれかをクリックしたらとりあえずボタンクリック状態に入り
            //動作を確定する
            zmode = 4;
            //既存タグボタンの処理
            if (btn < 10)
            {
                // Indices 0 to 9 are tag buttons, and each toggles tag[btn] on the current
                // picture.
                checkTagExists(tag[btn]);
                return;
            }
            switch (btn)
            {
                //入力
                case 10:
                    inputTag();
                    break;
                //タグ一覧表示
                case 11:
                    //フォーム最大時にswitchを抜けられなくなるので
                    //zmodeが1じゃない(①画像呼び出し時のみ1にする)
                    //ときにshowPictureをするとフォームがバグる。
                    //この対策→showPictureを呼ぶ前にzmod=1を実行する
                    zmode = 1;
                    vmode = 1204;
                    showTagConfig();
                    break;
                case 12:
                    savePicInfo();
                    break;
                case 13:
                    // Closing the tag buttons sets 1205 and redraws without them. The next click
                    // is then handled by the picture option buttons.
                    vmode = 1205;
                    visibleTagMenu = false;
                    showPicture();
                    break;
                //次
                case 14:
                    // Next saves the current picture and then moves on. On the last picture
                    // nothing happens, and nothing is saved either.
                    if (count + 1 < fileList.Count)
                    {
                        savePicInfo();
                        count++;
                        setTagMain();
                    }
                    break;
                //前
                case 15:
                    if (count - 1 > -1)
                    {
                        savePicInfo();
                        count--;
                        setTagMain();
                    }
                    break;
            }
        }
        /// <summary>
        /// 画像情報を保存する
        /// </summary>
        private void savePicInfo()
        {
            //いままで情報が登録されてない画像はinsert、登録されていればupdateを実行

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            string tags = null;
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                // A file without a row leaves tags null and is inserted. A row is updated, even
                // one whose tags were cleared to "".
                using (var cmd = new SQLiteCommand(cnn))
                {
                    // The row is looked up only to decide between insert and update.
                    cmd.CommandText = "select * from pics where filePath=@filePath";
                    cmd.Parameters.AddWithValue("@filePath", fileList[count]);
                    SQLiteDataReader reader = cmd.ExecuteReader();

                    while (reader.Read())
                    {
                        tags = (string)reader["tags"];
                    }
                }
            }
            string sql = "";
            // A null tags value means no row was found.
            if (tags == null)
            {
                // A new row never gets empty tags: it gets the comma-ended placeholder that the
                // untagged searches look for.
                if (tagData == "") tagData = "＜未登録＞,";
                sql = "insert into pics (filePath,pictureName,artist,tags,otherData) values (@filePath,@pictureName,@artist,@tags,@otherData)";

            }
            else
            {
                sql = "update pics set pictureName=@pictureName,artist=@artist,tags =@tags,otherData = @otherData  where filePath=@filePath";
            }


            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    // Both statements take the same five parameters. Insert uses them all, and
                    // update uses filePath only in its where clause.
                    cmd.Parameters.AddWithValue("@filePath", fileList[count]);
                    cmd.Parameters.AddWithValue("@pictureName", titleData);
                    cmd.Parameters.AddWithValue("@artist", artistData);
                    cmd.Parameters.AddWithValue("@tags", tagData);
                    cmd.Parameters.AddWithValue("@otherData", otherData);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 既存タグを持っているかどうかチェックする
        /// </summary>
        /// <param name="tagName"></param>
        private void checkTagExists(string tagName)
        {
            // The placeholder is stripped before toggling, so the first real tag replaces it. For
            // example, toggling "b" on "a,b," removes it and gives "a,", and toggling "c" gives
            // "a,b,c,".
            tagData = tagData.Replace("＜未登録＞,", "");
            if (tagData == "")
            {
                addTag(tagName);
            }
            else
            {
                // ,で区切った文字列の配列にする
                List<string> split = new List<string>(tagData.Split(','));
                // Matching is on whole pieces of the comma split, so "ab" does not count as "a".
                if (split.IndexOf(tagName) == -1)
                {
                    addTag(tagName);
                }
                else
                {
                    removeTag(tagName);
                }
            }
            showPicture();
        }

        /// <summary>
        /// 対象の画像にタグを追加する
        /// </summary>
        /// <param name="tagName"></param>
        private void addTag(string tagName)
        {
            string[] tagSplits = tagData.Split(',');

            if (tagSplits.Length == 0)
            {
                tagData = tagName + ",";
                return;
            }
            else
            {
                tagData = "";
                foreach (string str in tagSplits)
                {
                    // Rebuilding drops empty pieces and the placeholder, and the result always
                    // ends with a comma. For example, "a,b," plus "c" gives "a,b,c,", and a tag
                    // already there is not added again.
                    if (str != "" && str != "＜未登録＞") tagData = tagData + str + ",";
                }
                if (Array.IndexOf(tagSplits, tagName) == -1) tagData = tagData + tagName + ",";
            }
        }

        /// <summary>
        /// タグを削除する
        /// </summary>
        /// <param name="tagName"></param>
        private void removeTag(string tagName)
        {

            // An empty list stays empty, and the placeholder is not added in that case.
            if (tagData == "") return;
            var tagSplits = tagData.Split(',');
            // The list is rebuilt without the removed name and without empty pieces. For example,
            // removing "a" from "a,b," gives "b,".
            tagData = "";
            foreach (string str in tagSplits)
            {
                if (str != tagName && str != "")
                {
                    tagData = tagData + str + ",";
                }
            }
            // When the last tag is removed, the comma-ended placeholder takes its place.
            if (tagData == "") tagData = "＜未登録＞,";
        }

        /// <summary>
        /// 画像を見ているときにタグ編集ボタンを表示する
        /// </summary>
        private void showTagEditButton()
        {
            //描画フォント
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);

            //ボタン幅
            int btw = 12 * fontSize;

            //ボタン位置
            int btOffset = (fontSize * 2) - (fontSize / 2);

            // Always makes 21 entries, in index order 0 to 20, and showTagEditButton2 switches on
            // these indices. Row n of either column sits at n*fontSize*5/2 + btOffset. With
            // fontSize 20, btOffset is 30, so rows sit at 80, 130, 180 and so on.
            bt = new List<BT>();
            for (int i = 0; i < 21; i++)
            {
                if (i < 10)
                {
                    //現在表示しているタグのボタン定義
                    if (i + tagPageCount < tag.Count)
                    {
                        string tagStr = tag[i + tagPageCount];
                        // Tag names longer than 9 characters are cut to 9 plus an ellipsis. The
                        // digit in brackets is the key that toggles that tag.
                        if (tagStr.Length > 9)
                        {
                            tagStr = tagStr.Substring(0, 9) + "…";
                        }
                        tagStr = tagStr + "(" + i + ")";
                        createButton(tagStr, 0, (i + 1) * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else
                    {
                        // When the tag page is not full, the missing slots are registered off
                        // screen at y = -50, so the indices of buttons 10 to 20 do not move.
                        createButton("", 0, -50, btw, 10);
                    }

                }
                else
                {
                    // The right column's vertical order differs from its index order. Detail edit,
                    // tag settings and save are rows 1 to 3, delete is row 4, close row 5, clear
                    // row 6, previous and next tag page rows 7 and 8, other row 10, and previous
                    // and next picture rows 11 and 12.
                    if (i == 10)
                    {
                        //入力
                        createButton("詳細編集(F1)", pictureBox1.Width - btw, (i - 9) * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 11)
                    {
                        //既存タグ指定
                        createButton("タグ設定(F2)", pictureBox1.Width - btw, (i - 9) * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 12)
                    {
                        //保存
                        createButton("保存(F3)", pictureBox1.Width - btw, (i - 9) * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 13)
                    {
                        //閉じる
                        createButton("閉じる(F12)", pictureBox1.Width - btw, 5 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 14)
                    {
                        //次
                        createButton("次へ(Enter)", pictureBox1.Width - btw, 12 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 15)
                    {
                        //前
                        createButton("前へ(Back)", pictureBox1.Width - btw, 11 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 16)
                    {
                        //次
                        createButton("次のタグ(F6)(+)", pictureBox1.Width - btw, 8 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 17)
                    {
                        //前
                        createButton("前のタグ(F5)(-)", pictureBox1.Width - btw, 7 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 18)
                    {
                        //削除
                        createButton("削除(Delete)", pictureBox1.Width - btw, 4 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 19)
                    {
                        //タグをクリアする
                        createButton("タグクリア(/)", pictureBox1.Width - btw, 6 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                    else if (i == 20)
                    {
                        //その他のタグをつける
                        createButton("その他にする(*)", pictureBox1.Width - btw, 10 * fontSize * 5 / 2 + btOffset, btw, 10);
                    }
                }

            }
        }

        /// <summary>
        /// タグ付けの画像にファイルパス、作者名、タグを書く枠を出す
        /// </summary>
        private void showInfo()
        {
            //現在表示中の画像から検索で引っ張ってきたタイトルとかをアップデート
            if (bCount != count)
            {
                // The row is read from the database only when the shown picture changed. Edits not
                // yet saved for the same picture survive redraws. A picture without a row starts
                // blank.
                bCount = count;
                tagData = "";
                artistData = "";
                titleData = "";
                otherData = "";
                var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
                using (var cnn = new SQLiteConnection(sb.ToString()))
                {
                    cnn.Open();
                    using (var cmd = new SQLiteCommand(cnn))
                    {
                        cmd.CommandText = "select * from pics where filePath=@filePath";
                        cmd.Parameters.AddWithValue("@filePath", fileList[count]);
                        SQLiteDataReader reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            tagData = (string)reader["tags"];
                            artistData = (string)reader["artist"];
                            titleData = (string)reader["pictureName"];
                            otherData = (string)reader["otherData"];

                        }
                    }
                }
            }


            // A half-transparent white band 3*fontSize high covers the top of the picture. The two
            // text lines are centred on y = fontSize and y = 2*fontSize. font must have been set
            // by showTagEditButton before this runs.
            Brush wb = new SolidBrush(Color.FromArgb(128, Color.White));
            g.FillRectangle(wb, 0, 0, pictureBox1.Width, fontSize * 3);


            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            // The full path is drawn on one line without wrapping, so a long path runs past the
            // window edge.
            g.DrawString("ファイルパス:" + fileList[count], font, Brushes.Black, 0, fontSize, format);
            g.DrawString("タイトル：" + titleData + "　著作者：" + artistData + "　タグ：" + tagData, font, Brushes.Black, 0, fontSize * 2, format);

            wb.Dispose();

        }

        /// <summary>
        /// 画像ファイル一覧から一定個数のサムネイルを生成する
        /// </summary>
        private void initThumnail()
        {
            //横と縦に収まる数を計算する
            int countWidth = (int)Math.Floor((decimal)pictureBox1.Width / thumSize);
            // The bottom 50 pixels are kept for the page buttons. With a 1298x664 box and thumSize
            // 100, that gives 12 across and 6 down, so 72 per page.
            int countHeight = (int)Math.Floor((decimal)(pictureBox1.Height - 50) / thumSize);
            // thumCount is recomputed only here. Page buttons reuse it, so a new window size or
            // thumbnail size counts only after the next initThumnail.
            thumCount = countWidth * countHeight;
            pageNum = 0;

            mask.Location = new Point(0, 0);
            mask.Size = new Size(pictureBox1.Width, pictureBox1.Height);
            mask.Visible = true;
            vmode = 1201;
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// １ページに表示する枚数のサムネイル描画
        /// </summary>
        private void showThumnail()
        {
            // Runs on the worker thread. It leaves canvas and g to RunWorkerCompleted, which
            // disposes g and shows the canvas.
            float maxw = thumSize;
            float maxh = thumSize;
            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            g = Graphics.FromImage(canvas);

            int px = 0;
            int py = 0;

            //描画フォント
            font = new Font(fontName, fontSize, GraphicsUnit.Pixel);

            // 背景を黒で塗りつぶす
            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            //ボタン幅
            int btw = 10 * fontSize;

            // Indices 0 to 7 are the bottom buttons. Thumbnails follow from index 8 in file order,
            // which showThumnail2 undoes by subtracting 8.
            bt = new List<BT>();

            //ページ切り替えボタン
            createButton("ホーム", 0, pictureBox1.Height - 50, btw, 10);
            // With fontSize 20, btw is 200, and the buttons start at x = 0, 210, 320, 430, 540,
            // 650, 860 and 1070.
            createButton("先頭", btw + 10, pictureBox1.Height - 50, btw/2, 10);
            createButton("前へ", btw * 3/2 + 20, pictureBox1.Height - 50, btw/2, 10);
            createButton("次へ", btw * 2 + 30, pictureBox1.Height - 50, btw/2, 10);
            createButton("末尾", btw * 5/2 + 40, pictureBox1.Height - 50, btw/2, 10);
            createButton("アプリ設定・ツール", btw * 3 + 50, pictureBox1.Height - 50, btw, 10);
            // The label names the order the button will switch to, not the current one.
            if (isRandom)
            {
                createButton("ファイル名順", btw * 4 + 60, pictureBox1.Height - 50, btw, 10);
            }
            else
            {
                createButton("ランダム順", btw * 4 + 60, pictureBox1.Height - 50, btw, 10);
            }
            createButton("検索に戻る", btw * 5 + 70, pictureBox1.Height - 50, btw, 10);

            // Any failure while drawing the page is swallowed, so the worker completes and the
            // part drawn so far is shown.
            try
            {
                // The loop starts at the page's first file and ends at the end of the list or when
                // the grid is full.
                for (int i = pageNum * thumCount; i < fileList.Count; i++)
                {
                    float thumX;//サムネイルの描画位置
                    float thumY;
                    float wid;//サムネイルの幅
                    float hei;//サムネイルの高さ
                    float scaleW = 1f;
                    Image img;
                    float w;//画像の幅
                    float h;//画像の高さ

                    //ファイル存在しないときの処理
                    if (!System.IO.File.Exists(fileList[i]))
                    {
                        // 文字列の中央を四角形の中央にする
                        StringFormat format = new StringFormat();
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        // Cell positions come from grid coordinates px and py times thumSize, both
                        // for missing files and for loaded ones.
                        thumX = px * thumSize;
                        thumY = py * thumSize;

                        g.DrawString("ファイルなし", font, Brushes.White, thumX + thumSize / 2, thumY + thumSize / 2, format);
                        //クリックできない枠を登録してボタン番号をファイル順に合わせる
                        createButton2((int)thumX, -1, 0, 0);

                        //横に収まらなければ次の行へ
                        if ((px + 2) * thumSize > pictureBox1.Width)
                        {
                            // The row wraps when the next cell would not fit. With width 1298 and
                            // size 100, (11+2)*100 = 1300 > 1298 ends a row after 12 cells. The
                            // page stops at py = 5, since 700 > 614, which gives 72 cells, the
                            // same as thumCount in this case.
                            if ((py + 2) * thumSize > pictureBox1.Height - 50) break;
                            py++;
                            px = 0;
                        }
                        else
                        {
                            px++;
                        }
                    }
                    else
                    {
                        thumX = px * thumSize;
                        thumY = py * thumSize;

                        // A file that can't be read as an image takes the 読込失敗 branch, and
                        // the page goes on with the next file.
                        try
                        {
                            img = CreateImage(fileList[i]);
                            w = img.Width;
                            h = img.Height;
                            System.Console.WriteLine("load:" + fileList[i]);

                            // Landscape images are scaled to thumSize wide, and small ones are
                            // enlarged too: 400x200 and 50x30 become 100x50 and 100x60. Portrait
                            // or square images under thumSize high keep their size, and taller
                            // ones are scaled to thumSize high, so 300x600 becomes 50x100.
                            if (w > h)
                            {
                                scaleW = maxw / w;
                                wid = thumSize;//描画時の最大幅
                                hei = h * scaleW;
                            }
                            else if (h < thumSize)
                            {
                                hei = h;
                                wid = w;
                            }
                            else
                            {
                                scaleW = maxh / h;
                                hei = thumSize;//描画時の最大高さ
                                wid = w * scaleW;
                            }

                            g.DrawImage(img, thumX, thumY, wid, hei);
                            img.Dispose();
                            // The hit box uses the drawn width and height, so clicking the empty
                            // part of a cell selects nothing.
                            createButton2((int)thumX, (int)thumY, (int)wid, (int)hei);
                        }
                        catch
                        {
                            StringFormat format = new StringFormat();
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            g.DrawString("読込失敗", font, Brushes.White, thumX + thumSize / 2, thumY + thumSize / 2, format);
                            //クリックできない枠を登録してボタン番号をファイル順に合わせる
                            createButton2((int)thumX, -1, 0, 0);
                        }

                        //横に収まらなければ次の行へ
                        if ((px + 2) * thumSize > pictureBox1.Width)
                        {
                            if ((py + 2) * thumSize > pictureBox1.Height - 50) break;
                            py++;
                            px = 0;
                        }
                        else
                        {
                            px++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// サムネイル画面のボタン処理
        /// </summary>
        /// <param name="btn"></param>
        private void showThumnail2(int btn)
        {
            switch (btn)
            {
                // A click outside every button is ignored.
                case -1:
                    return;
                //ホーム
                case 0:
                    vmode = 0;
                    showFirstMenu();
                    break;
                //先頭ページ
                case 1:
                    // Jumping to the first page only resets pageNum and redraws. The list and its
                    // order are unchanged.
                    pageNum = 0;
                    mask.Visible = true;
                    backgroundWorker1.RunWorkerAsync();
                    break;
                //前へ
                case 2:
                    if (pageNum > 0)
                    {
                        pageNum--;
                        mask.Visible = true;
                        backgroundWorker1.RunWorkerAsync();
                    }
                    break;
                //次へ
                case 3:
                    // The page moves forward while the next page's first index is inside the
                    // list. For example, 144 files at 72 per page allow pageNum 1 but not 2.
                    if ((pageNum + 1) * thumCount < fileList.Count)
                    {
                        pageNum++;
                        mask.Visible = true;
                        backgroundWorker1.RunWorkerAsync();
                    }
                    break;

                //最終ページ
                case 4:
                    // Integer division of the last index gives the last page. For example, 150
                    // files at 72 per page give page 2, starting at file 144, and 144 files page 1.
                    pageNum = (fileList.Count - 1) / thumCount;
                    mask.Visible = true;
                    backgroundWorker1.RunWorkerAsync();
                    break;
                //アプリ設定
                case 5:
                    // Settings are reread after the dialog, but the page is not redrawn. A new
                    // thumbnail size shows up at the next initThumnail.
                    Form2 f2 = new Form2();
                    f2.Location = new Point(this.Location.X, this.Location.Y);
                    f2.ShowDialog();
                    loadConfig();
                    break;
                //ランダム並び替え
                case 6:
                    if (isRandom)
                    {
                        isRandom = false;
                    }
                    else
                    {
                        isRandom = true;
                    }
                    // changeFileList rebuilds the list in the new order and restarts at page 0.
                    changeFileList();
                    break;
                //検索に戻る
                case 7:
                    // searchMode 0 reopens the tag list and 1 the artist list. Any other value
                    // leaves the thumbnail page as it is.
                    if (searchMode == 0)
                    {
                        vmode = 2;
                        initTagMenu();
                    }
                    else if (searchMode == 1)
                    {
                        vmode = 0;
                        initArtistMenu();
                    }
                    break;
                //サムネイルボタン
                default:
                    // The clicked thumbnail's list position is the page start plus the index after
                    // the 8 fixed buttons. For example, page 1 with 72 per page and button 10
                    // gives count 74.
                    btn = btn - 8;
                    count = thumCount * pageNum + btn;
                    // A picture opened from a list is read anew, even at the last one's index.
                    bCount = -1;
                    zmode = 1;
                    showPicture();
                    // MouseUp comes after MouseClick in WinForms. The flag makes
                    // pictureBox1_MouseUp skip the release of this same click, so it is not taken
                    // as the end of a drag.
                    clickBreak = true;
                    vmode = 1202;
                    break;
            }
        }

        /// <summary>
        /// ファイルリストをランダムに作り変える
        /// </summary>
        private void changeFileList()
        {

            // 保存用のDataTable を作成
            DataTable listTable = new DataTable();

            // listTable のカラム定義
            DataColumn colStr = new DataColumn();
            DataColumn colRnd = new DataColumn();
            colStr.DataType = System.Type.GetType("System.String");
            colRnd.DataType = System.Type.GetType("System.String");

            colStr.ColumnName = "fp";
            colRnd.ColumnName = "rnd";

            listTable.Columns.Add(colStr);
            listTable.Columns.Add(colRnd);

            //取得したデータを格納
            DataRow tblRow;

            //リストをランダムにする仕組み
            System.Random rnd = new System.Random();
            // In random order each path gets a random key. In name order the key is the path
            // itself, so sorting by key orders files by full path, folder names included.
            foreach (string temp in fileList)
            {
                if (isRandom)
                {
                    tblRow = listTable.NewRow();

                    tblRow["fp"] = temp;
                    tblRow["rnd"] = rnd.NextDouble().ToString();

                    listTable.Rows.Add(tblRow);

                }
                else
                {
                    tblRow = listTable.NewRow();

                    tblRow["fp"] = temp;
                    tblRow["rnd"] = temp;

                    listTable.Rows.Add(tblRow);

                }

            }

            fileList = new List<string>();

            // rnd値でソートする
            listTable.DefaultView.Sort = "rnd asc";
            // ToTable(true) keeps distinct rows across both columns, so each path with a unique
            // key remains.
            listTable = listTable.DefaultView.ToTable(true);

            foreach (System.Data.DataRow dr in listTable.Rows)
            {
                fileList.Add(dr[0].ToString());
            }

            // The new order is shown from its first file and first page.
            count = 0;
            vmode = 1201;
            pageNum = 0;
            mask.Location = new Point(0, 0);
            mask.Size = new Size(pictureBox1.Width, pictureBox1.Height);
            mask.Visible = true;
            initThumnail();
        }

        /// <summary>
        /// ファイルパスを指定して画像を生成する
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Image CreateImage(string filename)
        {
            // Opened read-only and copied to memory, so the file is closed at once while the image
            // keeps the stream it needs for its whole life.
            System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            var ms = new System.IO.MemoryStream();
            fs.CopyTo(ms);
            fs.Close();
            return Image.FromStream(ms);
        }

        /// <summary>
        /// エラーログを書く
        /// </summary>
        /// <param name="err">エラーメッセージ</param>
        private void errorHandler(string err)
        {
            // Appends the message to log.txt without a line break, so several errors run together
            // in the file.
            var sw = new System.IO.StreamWriter("log.txt", true, System.Text.Encoding.UTF8);
            sw.Write(err);
            sw.Close();
        }

        /// <summary>
        /// フォームのキー入力で各機能を呼び出す
        /// </summary>
        /// <param name="e"></param>
        private void keyControl(KeyEventArgs e)
        {
            //タグ付けのときのみ処理を実行させる
            if (vmode != 1203) return;

            // Keys work only in mode 1203, the tagging screen with its buttons shown.
            switch (e.KeyCode)
            {
                // Enter saves the current picture even when it is the last one, then moves on if a
                // next picture exists.
                case Keys.Return:
                    savePicInfo();
                    if (count + 1 < fileList.Count)
                    {
                        count++;
                        setTagMain();
                    }
                    break;
                case Keys.Back:
                    savePicInfo();
                    if (count - 1 > -1)
                    {
                        count--;
                        setTagMain();
                    }
                    break;
                // Each digit toggles the tag at that offset in the current tag page. An index past
                // the end of tag throws, and Form1_KeyDown writes the exception to log.txt.
                case Keys.D0:
                case Keys.NumPad0:
                    keyControlTag(tagPageCount);
                    break;
                case Keys.D1:
                case Keys.NumPad1:
                    keyControlTag(1 + tagPageCount);
                    break;
                case Keys.D2:
                case Keys.NumPad2:
                    keyControlTag(2 + tagPageCount);
                    break;
                case Keys.D3:
                case Keys.NumPad3:
                    keyControlTag(3 + tagPageCount);
                    break;
                case Keys.D4:
                case Keys.NumPad4:
                    keyControlTag(4 + tagPageCount);
                    break;
                case Keys.D5:
                case Keys.NumPad5:
                    keyControlTag(5 + tagPageCount);
                    break;
                case Keys.D6:
                case Keys.NumPad6:
                    keyControlTag(6 + tagPageCount);
                    break;
                case Keys.D7:
                case Keys.NumPad7:
                    keyControlTag(7 + tagPageCount);
                    break;
                case Keys.D8:
                case Keys.NumPad8:
                    keyControlTag(8 + tagPageCount);
                    break;
                case Keys.D9:
                case Keys.NumPad9:
                    keyControlTag(9 + tagPageCount);
                    break;

                //入力
                case Keys.F1:
                    inputTag();
                    break;
                //既存タグ指定
                case Keys.F2:
                    //フォーム最大時にswitchを抜けられなくなるので
                    //zmodeが1じゃない(①画像呼び出し時のみ1にする)
                    //ときにshowPictureをするとフォームがバグる。
                    //この対策→showPictureを呼ぶ前にzmod=1を実行する
                    zmode = 1;
                    vmode = 1204;
                    showTagConfig();
                    break;
                case Keys.F3:
                    savePicInfo();
                    break;
                // F12 hides the tag buttons, like button 13.
                case Keys.F12:
                    vmode = 1205;
                    visibleTagMenu = false;
                    showPicture();
                    break;
                case Keys.F6:
                case Keys.Add:
                    // The next page opens only while it starts inside the tag list. For example,
                    // 21 tags allow pages at 10 and 20, 20 tags not one at 20.
                    if (tagPageCount + 10 < tag.Count)
                    {
                        tagPageCount = tagPageCount + 10;
                        showPicture();
                    }
                    break;
                case Keys.F5:
                case Keys.Subtract:
                    // Moving back needs at least 10 tags before the current page start, so the
                    // start never goes below 0.
                    if (tagPageCount - 10 >= 0)
                    {
                        tagPageCount = tagPageCount - 10;
                        showPicture();
                    }
                    break;
                case Keys.Divide:
                    clearTag();
                    break;
                case Keys.Delete:
                    deletePicture();
                    break;
                case Keys.Multiply:
                    // The tag "other" is added, or kept if already present, and the picture is
                    // redrawn. Nothing is saved until a save or a move.
                    addTag("other");
                    showPicture();
                    break;
                //先頭のページ
                case Keys.Home:
                    tagPageCount = 0;
                    showPicture();
                    break;
                //末尾のページ
                case Keys.End:
                    //最後のタグ番号から１０で割った余りを引くと最終ページの先頭になる
                    int tagMod = (tag.Count - 1) % 10;
                    tagPageCount = (tag.Count - 1) - tagMod;
                    showPicture();
                    break;
            }
        }
        /// <summary>
        /// キー入力でタグ付けするとき
        /// </summary>
        /// <param name="btn"></param>
        private void keyControlTag(int btn)
        {

            // The index is not checked here, so a digit past the last tag throws an
            // ArgumentOutOfRangeException to the key handler.
            checkTagExists(tag[btn]);
        }

        /// <summary>
        /// タグをクリアする
        /// </summary>
        private void clearTag()
        {
            // Only the value in memory is cleared and redrawn. On an existing row a later save
            // stores "", because savePicInfo puts in the placeholder only on insert.
            tagData = "";
            showPicture();
        }

        /// <summary>
        /// 現在表示している画像をDELETEキーでゴミ箱に転送する
        /// </summary>
        private void deletePicture()
        {
            // Any answer other than No goes on. The dialog shows only Yes and No.
            if (MessageBox.Show("表示している画像をゴミ箱に移動します。よろしいですか？", "確認", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return;
            }

            var sb = new SQLiteConnectionStringBuilder { DataSource = "tagueDB" };
            using (var cnn = new SQLiteConnection(sb.ToString()))
            {
                cnn.Open();
                string sql = "delete from pics where filePath = @filePath";


                using (var cmd = new SQLiteCommand(cnn))
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@filePath", fileList[count]);
                    cmd.ExecuteNonQuery();
                }
            }
            try
            {
                // The database row is deleted before the file, so if moving the file fails, the
                // row is already gone and the list is unchanged. The file goes to the recycle bin
                // through the VisualBasic FileSystem helper, which shows only error dialogs.
                FileSystem.DeleteFile(fileList[count], UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                fileList.RemoveAt(count);
                // After a removal the previous picture is shown. Deleting index 3 of 5 shows index
                // 2, and deleting index 0 shows the file that moved into index 0. An emptied list
                // sends setTagMain back to the first menu.
                count = count - 1;
                if (count < 0) count = 0;
                MessageBox.Show("削除完了");
                // The picture now at count is shown with its own data.
                bCount = -1;
                setTagMain();
            }
            catch (Exception ex)
            {
                //削除に失敗したら内容を表示させて確認できるようにする
                MessageBox.Show("削除に失敗しました：\r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// タグを入力画面の表示
        /// </summary>
        private void inputTag()
        {

            // Form5 gets the picture's tags in listBox1 and all known tags in listBox2, without
            // empty names and without the placeholder.
            string[] pArray = tagData.Split(',');

            f5 = new Form5();
            //画像に登録済みのタグ
            foreach (string s in pArray)
            {
                if (s != "" && s != "＜未登録＞") f5.listBox1.Items.Add(s);
            }


            //タグ一覧
            foreach (string s in tag)
            {
                if (s != "" && s != "＜未登録＞") f5.listBox2.Items.Add(s);
            }


            f5.Location = new Point(this.Location.X, this.Location.Y);
            f5.label4.Text = fileList[count];
            f5.textBox2.Text = titleData;
            f5.textBox3.Text = artistData;
            f5.textBox4.Text = otherData;
            //タグ入力欄にフォーカスを移す
            f5.textBox1.Focus();
            // Cancel leaves every field and the database as they were.
            if (f5.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }
            // The tags are rebuilt from the dialog's first list in its order, each followed by a
            // comma. An empty list gives "", which savePicInfo turns into the placeholder only for
            // a new row.
            tagData = "";
            foreach (string ar in f5.listBox1.Items)
            {
                tagData = tagData + ar + ",";
            }
            titleData = f5.textBox2.Text;
            artistData = f5.textBox3.Text;
            otherData = f5.textBox4.Text;
            // The edit is saved at once, and autoTagAdd adds any new tag name to tag and to
            // tags.txt.
            savePicInfo();
            autoTagAdd();

            showPicture();
        }

        /// <summary>
        /// 画像を表示
        /// </summary>
        private void showPicture()
        {
            System.Console.WriteLine("ShowPicture zmode:" + zmode + " bx,by:" + bx + "," + by);

            //最大表示幅
            float pw = pictureBox1.Width;

            //最大表示高さ
            float ph = pictureBox1.Height;

            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            // A fresh canvas is made on every redraw. Zoom, drag and button clicks all reload the
            // file from disk through CreateImage.
            g = Graphics.FromImage(canvas);

            try
            {
                Image img = CreateImage(fileList[count]);
                // rotate is a field and is not reset between pictures, so the turn also applies to
                // the next picture shown.
                switch (rotate)
                {
                    case 1:
                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                        break;
                    case 2:
                        img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                        break;
                    case 3:
                        img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                        break;
                    default:
                        break;
                }
                //画像のサイズ
                float imgW = img.Width;
                float imgH = img.Height;

                //画面サイズ比
                float pSize = pw / ph;

                //画像のサイズ比
                float imgSize = imgW / imgH;

                //サイズ変更後の画像の大きさ
                float dw;
                float dh;

                //キャンバスの読み込む座標
                float cw;
                float ch;

                //ドラッグで動かした距離
                float mx;
                float my;

                //①タグ画面立ち上げ時に画像に引き寄せて、必要に応じて縮小するためのもの。
                //対象の画像を枠いっぱいに表示できるようにする
                if (zmode == 1)
                {
                    // The fit only shrinks, never enlarges. The window's aspect ratio against the
                    // image's chooses which side limits. With a 1298x664 box, a 2000x1000 image
                    // (ratio 2.0 > 1.955) is limited by width: 1298x649, placed at x 0 and y 7.5.
                    if (pSize >= imgSize)
                    {
                        //画像を引き伸ばす比率

                        if (imgH <= ph)
                        {
                            dh = imgH;
                            dw = imgW;
                        }
                        else
                        {
                            // The height fills the box and the width keeps the image's proportion.
                            dh = ph;
                            dw = ph / imgH * imgW;
                        }

                        //足りない長さの半分を引いて画像の真ん中が枠の中央にくるようにする。
                        cw = pw / 2 - dw / 2;
                        ch = ph / 2 - dh / 2;
                    }
                    else
                    {
                        //画像を引き伸ばす比率
                        if (imgW <= pw)
                        {
                            dw = imgW;
                            dh = imgH;
                        }
                        else
                        {
                            // The width fills the box and the height keeps the image's proportion.
                            dw = pw;

                            dh = imgH * pw / imgW;
                        }
                        cw = pw / 2 - dw / 2;
                        ch = ph / 2 - dh / 2;
                    }

                    //表示サイズからズーム率を求める
                    if (dw < pw && dh < ph)
                    {
                        // zoom becomes 100 when the picture fits inside both sides. Otherwise it
                        // becomes the displayed width as a percent of the box width.
                        zoom = 100;
                    }
                    else
                    {
                        zoom = dw / pw * 100;
                    }
                }
                else if (zmode == 2)
                {
                    // Zoom mode sizes the image to zoom percent of its pixel size and keeps the
                    // centre of the last drawn rectangle. For example, bx 100 and bw 400 with a
                    // new width of 440 give x = 100 + (400-440)/2 = 80, so the centre stays at
                    // 300.
                    dw = imgW * zoom / 100;
                    dh = imgH * zoom / 100;
                    cw = bx + (bw - dw) / 2;
                    ch = by + (bh - dh) / 2;
                }
                else if (zmode == 3)
                {
                    // Drag mode moves the last rectangle by the cursor's screen movement since
                    // MouseDown. Both points are screen coordinates, so the offset does not depend
                    // on the form's position.
                    mx = Cursor.Position.X - moveX;
                    my = Cursor.Position.Y - moveY;

                    dw = bw;
                    dh = bh;
                    cw = bx + mx;
                    ch = by + my;
                }
                else
                {
                    // Modes 0 and 4, used for button clicks, redraw at the last rectangle, so
                    // clicking a button does not move the picture.
                    dw = bw;
                    dh = bh;
                    cw = bx;
                    ch = by;
                }

                g.DrawImage(img, cw, ch, dw, dh);
                img.Dispose();

                // The drawn rectangle becomes the base for the next zoom or drag.
                bx = cw;
                by = ch;
                bw = dw;
                bh = dh;

                // The tag buttons take precedence. The option buttons are drawn only when the tag
                // buttons are off and the option menu has not been hidden.
                if (visibleTagMenu)
                {
                    showTagEditButton();
                    showInfo();
                }
                else if (visibleOptionMenu)
                {
                    showPictureOptionMenu();
                }

                g.Dispose();

                // PictureBoxにPictureを表示
                pictureBox1.Image = canvas;

                // The title bar shows the current zoom value.
                this.Text = "tague zoom x" + zoom.ToString();
                onThread = false;
            }
            catch
            {
                // A failed load replaces the screen with a message. Mode 1200 then makes the next
                // click rebuild the thumbnail page from page 0.
                showMessage("ファイル読込失敗：" + fileList[count]);

                pageNum = 0;
                vmode = 1200;
                g.Dispose();

            }
        }
        private void showPictureOptionMenu()
        {
            // Seven buttons, indices 0 to 6, are stacked down the right edge 44 pixels apart.
            // Their height is raised to 20+fontSize, so at fontSize 30 they are 50 high and
            // overlap, and a click in the overlap picks the lower button.
            int btw = fontSize * 6 + 20;

            bt = new List<BT>();

            createButton("閉じる", pictureBox1.Width - btw, 0, btw, 20);
            createButton("情報編集", pictureBox1.Width - btw, 44, btw, 20);
            createButton("次へ", pictureBox1.Width - btw, 88, btw, 20);
            createButton("前へ", pictureBox1.Width - btw, 132, btw, 20);
            createButton("右回転", pictureBox1.Width - btw, 176, btw, 20);
            createButton("左回転", pictureBox1.Width - btw, 220, btw, 20);
            createButton("ボタン非表示", pictureBox1.Width - btw, 264, btw, 20);

        }
        private void showPictureOptionMenu2(int btn)
        {
            if (btn == -1) return;

            switch (btn)
            {
                //閉じる
                case 0:
                    // Closing returns to the thumbnail page that holds the current picture.
                    vmode = 1201;
                    zmode = 1;
                    mask.Visible = true;
                    // The page is count divided by the page size. For example, count 74 with 72
                    // per page gives page 1.
                    pageNum = (int)Math.Floor((decimal)count / thumCount);
                    backgroundWorker1.RunWorkerAsync();
                    break;
                //情報編集
                case 1:
                    vmode = 1203;
                    visibleTagMenu = true;
                    showPicture();
                    break;
                //次へ
                case 2:
                    if (count + 1 < fileList.Count)
                    {
                        count++;
                        showPicture();
                    }
                    break;
                //前へ
                case 3:
                    if (count - 1 > -1)
                    {
                        count--;
                        showPicture();
                    }
                    break;
                //右回転
                case 4:
                    // rotate cycles 0 to 3, and each step turns the picture 90 degrees clockwise.
                    // Left rotation steps the same cycle backwards, so 0 wraps to 3.
                    rotate++;
                    if (rotate > 3)
                    {
                        rotate = 0;
                    }
                    showPicture();
                    break;
                //左回転
                case 5:
                    rotate--;
                    if (rotate < 0)
                    {
                        rotate = 3;
                    }
                    showPicture();
                    break;
                //ボタンを隠す
                case 6:
                    // Hiding sets mode 1206, in which the next click anywhere shows the buttons
                    // again.
                    this.visibleOptionMenu = false;
                    vmode = 1206;
                    showPicture();
                    break;
            }
        }
        private void showTagEditButton2(int btn)
        {
            if (btn == -1) return;

            //既存タグボタンの処理
            if (btn < 10)
            {
                // Tag button i toggles the tag at i plus the current page start, so the same
                // button picks a different tag on each tag page.
                checkTagExists(tag[btn + tagPageCount]);
                return;
            }
            switch (btn)
            {
                //入力
                case 10:
                    inputTag();
                    break;
                //タグ一覧表示
                case 11:
                    //フォーム最大時にswitchを抜けられなくなるので
                    //zmodeが1じゃない(①画像呼び出し時のみ1にする)
                    //ときにshowPictureをするとフォームがバグる。
                    //この対策→showPictureを呼ぶ前にzmod=1を実行する
                    zmode = 1;
                    vmode = 1204;
                    showTagConfig();
                    break;
                case 12:
                    savePicInfo();
                    break;
                case 13:
                    vmode = 1205;
                    visibleTagMenu = false;
                    showPicture();
                    break;
                //次
                case 14:
                    if (count + 1 < fileList.Count)
                    {
                        savePicInfo();
                        count++;
                        setTagMain();
                    }
                    break;
                //前
                case 15:
                    if (count - 1 > -1)
                    {
                        savePicInfo();
                        count--;
                        setTagMain();
                    }
                    break;
                //次のタグ
                case 16:
                    // Same paging rule as the F6 key: the next page opens only while its first
                    // index is inside tag.
                    if (tagPageCount + 10 < tag.Count)
                    {
                        tagPageCount = tagPageCount + 10;
                        showPicture();
                    }
                    break;
                case 17:
                    if (tagPageCount - 10 >= 0)
                    {
                        tagPageCount = tagPageCount - 10;
                        showPicture();
                    }
                    break;
                case 18:
                    deletePicture();
                    break;
                case 19:
                    clearTag();
                    break;
                case 20:
                    //その他タグを追加する
                    addTag("other");
                    showPicture();
                    break;
            }
        }

        /// <summary>
        /// ログ書く系の関数
        /// </summary>
        /// <param name="str"></param>
        private void log(string str)
        {
            // Appends one line per call to a file named "log", which is separate from
            // errorHandler's log.txt.
            var sw = new System.IO.StreamWriter("log", true, System.Text.Encoding.UTF8);
            sw.WriteLine(str);
            sw.Close();
        }

        /// <summary>
        /// メッセージを画面に表示
        /// </summary>
        /// <param name="errorMessage"></param>
        private void showMessage(string errorMessage)
        {
            // 文字列の中央を四角形の中央にする
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // Image、Graphicsを作る
            canvas = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            // Messages always use a 20-pixel font, whatever fontSize is set to.
            font = new Font(fontName, 20, GraphicsUnit.Pixel);
            g = Graphics.FromImage(canvas);

            g.FillRectangle(Brushes.Black, 0, 0, pictureBox1.Width, pictureBox1.Height);

            // ペン
            pen = new Pen(Color.White, 1);


            g.DrawString(errorMessage, font, Brushes.White, pictureBox1.Width / 2, pictureBox1.Height / 2, format);

            // 使い捨てのものを解放
            pen.Dispose();
            font.Dispose();
            g.Dispose();

            // PictureBoxにPictureを表示
            pictureBox1.Image = canvas;

        }

        /// <summary>
        /// マウスボタンを押したとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {

            // Drags start only in the picture modes listed in uiMode, and not when the press lands
            // on a button.
            if (uiMode.IndexOf(vmode) == -1) return;

            if (checkClick() > -1) return;
            //ドラッグ状態へ
            isDrag = true;
            //動いた距離を取る座標の初期値
            moveX = Cursor.Position.X;
            // The start point is taken in screen coordinates, the same ones showPicture uses for
            // drag mode.
            moveY = Cursor.Position.Y;

        }

        /// <summary>
        /// マウスボタンを離したとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            //サムネイルのクリックと拡大画面のクリックが重なるのを防ぐため、
            //この関数が有効になるのは１回限りにします。
            if (clickBreak)
            {
                //クリックブレイクフラグを初期化
                clickBreak = false;
                return;
            }
            // Without a drag started in a picture mode, a release does nothing.
            if (uiMode.IndexOf(vmode) == -1) return;
            if (!isDrag) return;
            isDrag = false;

            //動かした後の座標
            float mouseX = Cursor.Position.X;
            // A release within 5 pixels of the start on both axes counts as a click and does not
            // move the picture. For example, a movement of 3 and 4 pixels is ignored.
            float mouseY = Cursor.Position.Y;

            //最初の座標からほとんど動かしていなかった時は画像を動かさない
            if (Math.Abs(moveX - mouseX) < 5 && Math.Abs(moveY - mouseY) < 5) return;

            //ドラッグ状態にして画像表示を更新
            zmode = 3;

            // zmode stays 3 after this redraw until something else sets it. showPicture stores the
            // moved rectangle in bx and by, so a later redraw starts from the new place.
            System.Console.WriteLine("zmode changed:" + zmode + " " + vmode);
            showPicture();
        }

        /// <summary>
        /// マウスホイールの上下動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            if (uiMode.IndexOf(vmode) == -1) return;
            //ズーム状態にして画像表示の更新
            zmode = 2;

            // Zoom changes in steps of zParam (10 percentage points). A step down is taken only
            // while zoom stays positive after it, so the picture never gets a zero or negative
            // size. Scroll direction comes from the sign of Delta times the system scroll-lines
            // setting.
            if (zoom + zParam > 0)
            {
                if (e.Delta * SystemInformation.MouseWheelScrollLines > 0)
                {
                    // 上へスクロール
                    zoom = zoom + zParam;
                }
                else if (zoom - zParam > 0)
                {
                    // 下へスクロール
                    zoom = zoom - zParam;
                }
            }
            // The picture is redrawn even when zoom did not change.
            showPicture();
        }

        /// <summary>
        /// バックグラウンド処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // onThread blocks clicks and resize redraws until the completion handler clears it.
            // Results go back through shared fields such as fileList and canvas rather than
            // through e.Result.
            onThread = true;
            // Only these modes do work on the worker. For any other vmode the worker finishes at
            // once.
            switch (vmode)
            {
                //空のタグ付けリスト表示
                case 1001:
                    getTargetList_blank();
                    break;

                //タグ付きのものを表示
                case 1002:
                    getTargetList_exists();
                    break;
                //タグ受付
                case 1101:
                    setTagMain();
                    break;
                //サムネイル表示
                case 1201:
                    showThumnail();
                    break;

                //未登録タグ検索
                case 1301:
                    searchBlankTag();
                    break;
                //クエリコンソールのコマンド実行
                case 1401:
                    searchBySql();
                    break;
            }
        }
        /// <summary>
        /// バックグラウンド処理が終わった後の表示処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A failed job, such as a console query without filePath, is reported before its
            // partial list is shown.
            if (e.Error != null) MessageBox.Show("処理に失敗しました：\r\n" + e.Error.Message);
            // Runs on the UI thread and continues from the mode the job left in vmode.
            switch (vmode)
            {
                //初期処理を終えて実行する
                case 1101:
                    setTagMain();
                    break;

                //サムネイルの生成が終わると表示処理に移る
                case 1201:
                    // The graphics object that showThumnail drew with is disposed, and the
                    // finished canvas is shown.
                    g.Dispose();
                    pictureBox1.Image = canvas;

                    break;

                case 1202:
                    g.Dispose();
                    pictureBox1.Image = canvas;

                    break;

                //未登録画像確認 → サムネイル表示へ移る
                case 1301:
                    // After the untagged search, the new list is shown from its first file.
                    count = 0;
                    vmode = 1201;
                    initThumnail();
                    break;

                //クエリコンソールの検索結果 → サムネイル表示へ移る
                case 1401:
                    // initThumnail sets mode 1201 and starts the worker again for the first page
                    // of the query results.
                    initThumnail();
                    break;
            }
            mask.Visible = false;
            onThread = false;
            
        }

        /// <summary>
        /// フォームのキー入力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            System.Console.WriteLine("key:" + e.KeyCode.ToString() + " vmode:" + vmode);
            // KeyPreview is on, so the form receives keys before the focused control.
            System.Windows.Forms.Control c = this.ActiveControl;
            try
            {
                // Keys typed while a control whose name starts with "textBox" has focus are left
                // alone. Other keys go to keyControl.
                if (c != null)
                {
                    //テキストボックスを操作している場合は関知しない
                    if (c.Name.Substring(0, 7) == "textBox")
                    {
                        return;
                    }
                    System.Console.WriteLine("key:" + e.KeyCode.ToString());
                    keyControl(e);
                }
                else
                {
                    System.Console.WriteLine("key:" + e.KeyCode.ToString());
                    keyControl(e);
                }
            }
            catch (Exception ex)
            {
                // Any exception from key handling, such as a tag index past the list, is appended
                // to log.txt instead of being shown.
                errorHandler(ex.ToString());
            }
        }
        /// <summary>
        /// LIKE検索で使用する制御文字のエスケープ（エスケープ文字は\）
        /// </summary>
        /// <param name="str">検索用の文字列</param>
        /// <returns></returns>
        private string escapeNgChar(string str)
        {
            // Backslashes are doubled first, so the backslashes added for % and _ are not doubled
            // again. For example, "a_b%\" becomes "a\_b\%\\", matching the escape '\' clause in
            // searchByTag.
            str = str.Replace("\\", "\\\\");
            str = str.Replace("%", "\\%");
            str = str.Replace("_", "\\_");
            return str;
        }
        /// <summary>
        /// サイズ変更が落ち着いたら再描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // While a background job runs, the tick is skipped and the timer stays on, so the
            // check is repeated a second later.
            if (onThread) return;
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                timer1.Enabled = false;
                return;
            }
            // A minimized window or a picture box under 10 pixels wide stops the timer without a
            // redraw.
            if (pictureBox1.Width < 10)
            {
                timer1.Enabled = false;
                return;
            }

            // Resize settling: SizeChanged records the size and starts the timer. A tick that
            // finds the same size a second later redraws once and stops, and a different size is
            // recorded for the next tick.
            System.Drawing.Size v = new System.Drawing.Size(this.Width, this.Height);

            // The mask is set to the form's outer size before the current screen is redrawn at the
            // new size.
            if (bSize.Width == v.Width && bSize.Height == v.Height)
            {
                timer1.Enabled = false;
                mask.Size = new Size(this.Width, this.Height);
                showView();
                return;
            }
            bSize = new System.Drawing.Size(this.Width, this.Height);

        }

        /// <summary>
        /// サイズが変更された時の前処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            // Each size change records the new size and restarts the timer, so the redraw waits
            // until the size stays the same for a full tick.
            bSize = new System.Drawing.Size(this.Width, this.Height);
            timer1.Enabled = true;
        }

        /// <summary>
        /// アプリが閉じられる時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //設定ファイルに現在の画面大きさを記憶する
            var sr = new StreamReader("DATA\\config.ini", Encoding.UTF8);
            StringBuilder sb = new StringBuilder();
            //設定ファイルの読み込み
            while (sr.Peek() > -1)
            {
                string data = sr.ReadLine();
                // Blank lines and the old window size and place are dropped, and the current
                // values are appended.
                if (data == "") continue;
                if (data.StartsWith("[CONF.WINDOW]")) continue;
                if (data.StartsWith("[CONF.LOCATION]")) continue;
                sb.Append(data).Append(Environment.NewLine);
            }
            sr.Close();

            //現在のサイズを記録する
            //戻し処理はロード時に行う
            sb.Append("[CONF.WINDOW]:").Append(Width.ToString()).Append(",").Append(Height.ToString()).Append(Environment.NewLine);
            // Left and Top are written as the "X,Y" value that loadConfig reads back into
            // Location.
            sb.Append("[CONF.LOCATION]:").Append(Left.ToString()).Append(",").Append(Top.ToString()).Append(Environment.NewLine);

            // WriteLine after text that already ends in a newline leaves a blank last line. The
            // next close drops it, and loadConfig adds it to picFolders as "", which the folder
            // scan skips.
            var sw = new System.IO.StreamWriter("DATA\\config.ini", false, System.Text.Encoding.UTF8);
            sw.WriteLine(sb.ToString());
            sw.Close();
        }

        /// <summary>
        /// Disposes the designer's component container, which holds timer1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the picture box fills the form and carries the mouse handlers. The list
        /// allows toggling several items by single clicks. The mask label is hidden at first, and
        /// the timer ticks once a second. KeyPreview routes keys to Form1_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.mask = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(1298, 664);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
            this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseWheel);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 18;
            this.listBox1.Location = new System.Drawing.Point(77, 96);
            this.listBox1.MultiColumn = true;
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBox1.Size = new System.Drawing.Size(120, 94);
            this.listBox1.TabIndex = 1;
            this.listBox1.Visible = false;
            // 
            // mask
            // 
            this.mask.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.mask.Location = new System.Drawing.Point(222, 96);
            this.mask.Name = "mask";
            this.mask.Size = new System.Drawing.Size(127, 94);
            this.mask.TabIndex = 3;
            this.mask.Text = "読込中...";
            this.mask.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1298, 664);
            this.Controls.Add(this.mask);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "Form1";
            this.Text = "tague";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// A clickable rectangle with its label. Entries with a negative y or zero size are
        /// placeholders that checkClick never matches.
        /// </summary>
        public class BT
        {
            /// <summary>
            /// Stores the rectangle as given. createButton passes in the height it has already
            /// raised.
            /// </summary>
            public BT(string ibtName, int ibx, int iby, int ibw, int ibh)
            {
                btName = ibtName;
                bx = ibx;
                by = iby;
                bw = ibw;
                bh = ibh;
            }

            public string btName { get; set; }
            public int bx { get; set; }
            public int by { get; set; }

            public int bw { get; set; }

            public int bh { get; set; }
        }
    }

}
