/*
 * A SQL console over the SQLite file "tagueDB": the user types a statement into textBox1, and
 * results or messages appear in textBox2. Running a statement sends it either to a reader path,
 * which prints each row as comma-separated values, or to a non-query path, which prints a success
 * message or the exception text. Every statement that runs is appended to sqllog, which the log
 * menu lists. Sample-SQL menu items only fill both boxes and run nothing. F-keys pressed in
 * textBox1 repeat the menu actions, and the two closing items end the form with OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;

namespace tague {
    public partial class Form4 : Form {

        /// <summary>
        /// Statements in the order they ran, failed ones and repeats included; nothing in this form
        /// clears it, so it lasts as long as the form instance.
        /// </summary>
        private List<string> sqllog = new List<string>();

        public Form4() {
            InitializeComponent();
        }

        private void sQL実行ToolStripMenuItem_Click(object sender, EventArgs e) {
            executeSql();

        }

        /// <summary>
        /// Only an exactly empty box is skipped; whitespace-only text takes the non-query path and
        /// is still logged.
        /// </summary>
        private void executeSql() {
            if (textBox1.Text == "") {
                return;
            }
            // A statement that starts with "select" or "with", in any case and after any leading
            // whitespace, takes the query path; anything else runs through ExecuteNonQuery.
            string head = textBox1.Text.TrimStart();
            if (head.StartsWith("select", StringComparison.OrdinalIgnoreCase) || head.StartsWith("with", StringComparison.OrdinalIgnoreCase)) {
                sqlSelect();
            } else {
                sqlInsUpd();
            }
            // Logged after running whether or not it succeeded, since both paths catch their own
            // exceptions.
            sqllog.Add(textBox1.Text);
        }

        /// <summary>
        /// Each cell's text is written bare if Int64.TryParse accepts it and quoted otherwise, so a
        /// row ("alice", 3) prints as "alice",3 and 1.5 prints as "1.5". A DBNull cell gives "" and
        /// prints as "". firstFlg suppresses the comma before the first cell and is reset after
        /// each row.
        /// </summary>
        private void sqlSelect() {

            try {
                StringBuilder sb = new StringBuilder();
                var connectionStringBuilder = new SQLiteConnectionStringBuilder();
                connectionStringBuilder.DataSource = "tagueDB";

                bool firstFlg = true;

                using (var connection = new SQLiteConnection(connectionStringBuilder.ToString())) {
                    connection.Open();
                    using (var command = new SQLiteCommand(connection)) {
                        command.CommandText = textBox1.Text;

                        // The reader is closed after the rows, and also when a read fails.
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        while (reader.Read()) {
                            for (int i = 0; i < reader.FieldCount; i++) {
                                // A cell that throws adds its exception text and a newline in
                                // place of the value, and the row goes on. firstFlg is left as it
                                // was, so the next cell is still formatted as if it came first.
                                try {

                                    string sVal = reader[i].ToString();
                                    long iVal = 0;
                                    bool isNumeric = Int64.TryParse(sVal, out iVal);


                                    if (firstFlg) {
                                        if (isNumeric) {
                                            sb.Append(reader[i]);
                                        } else {
                                            sb.Append("\"" + reader[i]?.ToString() + "\"");
                                        }
                                        firstFlg = false;
                                    } else {
                                        if (isNumeric) { 

                                            sb.Append("," + reader[i]?.ToString());
                                        } else {
                                            sb.Append(",\"" + reader[i]?.ToString() + "\"");
                                        }
                                    }

                                } catch (Exception e) {
                                    sb.Append(e.ToString() + Environment.NewLine);
                                }
                            }
                            sb.Append(Environment.NewLine);
                            firstFlg = true;
                        }
                    }
                }
                textBox2.Text = sb.ToString();
                // Only a query that returns no rows leaves the builder empty.
                if(textBox2.Text == "") {
                    textBox2.Text = "No data.";
                }
            } catch (Exception e2) {
                // Any failure while opening, preparing or reading replaces the whole output, so
                // rows already read are not shown.
                textBox2.Text = "SQL実行時エラー:" + e2.ToString();
            }
            
        }

        /// <summary>
        /// Uses the same relative DataSource as sqlSelect, which SQLite resolves against the
        /// process working directory.
        /// </summary>
        private void sqlInsUpd() {
            var connectionStringBuilder = new SQLiteConnectionStringBuilder();
            connectionStringBuilder.DataSource = "tagueDB";

            using (var connection = new SQLiteConnection(connectionStringBuilder.ToString())) {
                using (var command = new SQLiteCommand(connection)) {
                    try {
                        // A database that can't be opened shows its error like a failed statement.
                        connection.Open();
                        command.CommandText = textBox1.Text;
                        command.ExecuteNonQuery();
                        // The affected-row count is discarded, so an update that matches zero rows
                        // still reports success.
                        textBox2.Text = "正常終了";
                    } catch(Exception e) {
                        textBox2.Text = e.ToString();
                    }
                }
            }
        }

        private void Form4_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// The handler is attached to textBox1, so these keys act only while it has focus. The F2
        /// and F4 cases do nothing here.
        /// </summary>
        private void textBox1_KeyUp(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {

                case Keys.F1:
                    showDBInfo();
                    break;

                case Keys.F3:
                    clearConsole();
                    break;

                case Keys.F5:
                    executeSql();
                    break;

                case Keys.F11:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;

                case Keys.F2:
                    break;
                case Keys.F4:
                    break;
            }
        }

        /// <summary>
        /// A fixed description of the pics table and its columns, not read from the database.
        /// </summary>
        private void showDBInfo() {
            string infoDB = "【DB情報】" + Environment.NewLine;

            infoDB += "テーブル名:pics" + Environment.NewLine;
            infoDB += "項目" + Environment.NewLine;
            infoDB += "ファイルパス:filePath" + Environment.NewLine;
            infoDB += "タイトル：pictureName" + Environment.NewLine;
            infoDB += "作者：artist" + Environment.NewLine;
            infoDB += "タグ:tags" + Environment.NewLine;
            infoDB += "その他情報:otherData" + Environment.NewLine;
            textBox2.Text = infoDB;
        }
        /// <summary>
        /// The sqllog history is kept.
        /// </summary>
        private void clearConsole() {
            textBox1.Text = "";
            textBox2.Text = "";
        }

        private void 全消去ToolStripMenuItem_Click(object sender, EventArgs e) {
            clearConsole();
        }

        private void dBToolStripMenuItem_Click(object sender, EventArgs e) {
            showDBInfo();
        }

        /// <summary>
        /// Closes with OK, which the exit item and F11 never do; they use Cancel.
        /// </summary>
        private void sQLで画像検索ToolStripMenuItem_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void 終了F12ToolStripMenuItem_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The template replaces the whole tags value on every row of that artist. Each tag ends
        /// with a comma, as the hint asks, so several tags can be joined into one string.
        /// </summary>
        private void 特定の著作者ファイルを一括タグ付けToolStripMenuItem_Click(object sender, EventArgs e) {
            textBox1.Text = "update pics set tags='[タグ],' where artist='[著作者名]'";
            textBox2.Text = "表示された例文の[]内に適宜入力を行い、SQL実行を押してください。" + Environment.NewLine
                + "[]は消してから入力してください" + Environment.NewLine
                + "タグの末尾に「,」（カンマ）を付けるようにしてください。" + Environment.NewLine
                + "例： update pics set tags='サンプルタグ,' where artist='サンプル作者'";
        }

        private void タグの文面を変更ToolStripMenuItem_Click(object sender, EventArgs e) {
            // The where clause limits the update to rows whose tags contain the old tag with its
            // comma, and replace swaps every occurrence within that string.
            textBox1.Text = "update pics set tags=replace(tags,'[変更前タグ],','[変更後タグ],') where tags like '%[変更前タグ],%'";
            textBox2.Text = "表示された例文の[]内に適宜入力を行い、SQL実行を押してください。" + Environment.NewLine
                + "[]は消してから入力してください" + Environment.NewLine
                + "タグの末尾に「,」（カンマ）を付けるようにしてください。" + Environment.NewLine
                + "例： update pics set tags=replace(tags,'犬,','猫,') where tags like '%犬,%'";
        }

        private void 作者別件数ToolStripMenuItem_Click(object sender, EventArgs e) {
            textBox1.Text = "select artist,count(filepath) from pics group by artist order by artist";
            textBox2.Text = "SQL実行を押してください。";
        }

        /// <summary>
        /// Each entry is followed by a blank line, a --- line and another blank line. An empty log
        /// leaves the box empty.
        /// </summary>
        private void sQLログToolStripMenuItem_Click(object sender, EventArgs e) {
            textBox2.Text = "";
            foreach(string log in sqllog) {
                textBox2.Text += log + "\r\n\r\n---\r\n\r\n";
            }
        }

        private void タグ別ファイル数ToolStripMenuItem_Click(object sender, EventArgs e) {
            textBox1.Text = "select tags,count(filepath) from pics group by tags order by tags";
            textBox2.Text = "SQL実行を押してください。";
        }

        private void タグ未登録ファイル数ToolStripMenuItem_Click(object sender, EventArgs e) {
            // Counts files whose tags are empty or exactly the single entry '＜未登録＞,'.
            textBox1.Text = "select count(filepath) from pics where tags='' or tags='＜未登録＞,'";
            textBox2.Text = "SQL実行を押してください。";
        }
    }
}
