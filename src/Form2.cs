/*
 * Loads DATA/config.ini into the form and writes it back. Lines without the "[CONF." prefix become
 * picture folders in textBox1, and three prefixed settings fill textBox2 to textBox4. Every other
 * prefixed line is held in otherConf. saveConfig rebuilds the file from the same parts, so
 * settings this form does not show survive an edit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace tague {
    public partial class Form2 : Form {

        /// <summary>
        /// この画面で編集しない設定行（ウィンドウの大きさなど）
        /// </summary>
        private List<string> otherConf = new List<string>();

        public Form2() {
            InitializeComponent();
        }

        private void Form2_Load(object sender, EventArgs e) {
            if (!File.Exists("DATA/config.ini")) {
                return;
            }
            List<string> folders = new List<string>();
            foreach (string str in File.ReadAllLines("DATA/config.ini", Encoding.UTF8)) {
                // Blank lines also land here and are written back as folder lines.
                if (!str.StartsWith("[CONF.")) {
                    folders.Add(str);
                } else if (str.StartsWith("[CONF.THUMNAIL]:")) {
                    // Each of the three prefixes is 16 characters long, so "[CONF.FONTSIZE]:20"
                    // yields "20".
                    textBox2.Text = str.Substring(16);
                } else if (str.StartsWith("[CONF.FONTNAME]:")) {
                    textBox3.Text = str.Substring(16);
                } else if (str.StartsWith("[CONF.FONTSIZE]:")) {
                    textBox4.Text = str.Substring(16);
                } else {
                    otherConf.Add(str);
                }
            }
            textBox1.Lines = folders.ToArray();
        }

        private void saveConfig() {
            StringBuilder sb = new StringBuilder();
            foreach (string folder in textBox1.Lines) {
                sb.Append(folder).Append(Environment.NewLine);
            }
            // A cleared box still writes its prefix with an empty value, which Form2_Load reads
            // back as empty text.
            sb.Append("[CONF.THUMNAIL]:").Append(textBox2.Text).Append(Environment.NewLine);
            sb.Append("[CONF.FONTNAME]:").Append(textBox3.Text).Append(Environment.NewLine);
            sb.Append("[CONF.FONTSIZE]:").Append(textBox4.Text).Append(Environment.NewLine);
            foreach (string conf in otherConf) {
                sb.Append(conf).Append(Environment.NewLine);
            }
            File.WriteAllText("DATA/config.ini", sb.ToString(), Encoding.UTF8);
        }

        private void button1_Click(object sender, EventArgs e) {
            saveConfig();
            Close();
        }

        /// <summary>
        /// Once button1_Click has saved, the file exists and this handler writes nothing more.
        /// </summary>
        private void Form2_FormClosing(object sender, FormClosingEventArgs e) {
            // 初回起動時は閉じ方によらず設定ファイルを作る
            if (!File.Exists("DATA/config.ini")) {
                saveConfig();
            }
        }
    }
}
