/*
 * Edits DATA/tags.txt as one tag per line: Form3_Load fills textBox1 from the file, saveTags
 * writes it back, and the save button saves and then closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace tague {
    public partial class Form3 : Form {

        public Form3() {
            InitializeComponent();
        }

        private void Form3_Load(object sender, EventArgs e) {
            if (File.Exists("DATA/tags.txt")) {
                textBox1.Lines = File.ReadAllLines("DATA/tags.txt", Encoding.UTF8);
            }
        }

        private void saveTags() {
            // Only lines exactly equal to "" are dropped, so a line of spaces is kept as a tag.
            File.WriteAllLines("DATA/tags.txt", textBox1.Lines.Where(s => s != ""), Encoding.UTF8);
        }

        private void button1_Click(object sender, EventArgs e) {
            saveTags();
            Close();
        }

        private void Form3_FormClosing(object sender, FormClosingEventArgs e) {
            // 初回起動時は閉じ方によらずタグファイルを作る
            if (!File.Exists("DATA/tags.txt")) {
                saveTags();
            }
        }
    }
}
