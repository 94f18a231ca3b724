/*
 * Collects tags in listBox1 from text confirmed with Enter or from double-clicks in listBox2, and
 * removes one on a double-click in listBox1. OK and Cancel only set DialogResult.
 */
using System;
using System.Windows.Forms;

namespace tague {
    public partial class Form5 : Form {

        public Form5() {
            InitializeComponent();
        }

        private void addTag(string tagName) {
            // 空の入力と登録済みのタグは追加しない
            if (tagName == "" || listBox1.Items.Contains(tagName)) {
                return;
            }
            listBox1.Items.Add(tagName);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                addTag(textBox1.Text);
                // Cleared even when addTag rejected the text as empty or already present.
                textBox1.Text = "";
            }
        }

        private void listBox2_DoubleClick(object sender, EventArgs e) {
            if (listBox2.SelectedItem != null) {
                addTag(listBox2.SelectedItem.ToString());
            }
        }

        private void listBox1_DoubleClick(object sender, EventArgs e) {
            listBox1.Items.Remove(listBox1.SelectedItem);
        }
    }
}
