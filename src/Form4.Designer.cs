namespace tague {
    partial class Form4 {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form4));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.dBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sQLサンプルToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.タグの文面を変更ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全消去ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sQL実行ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sQLで画像検索ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.終了F12ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.作者別件数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.タグ別ファイル数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sQLログToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.タグ未登録ファイル数ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.textBox1);
            this.splitContainer1.Panel1.Controls.Add(this.menuStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.textBox2);
            this.splitContainer1.Size = new System.Drawing.Size(998, 789);
            this.splitContainer1.SplitterDistance = 332;
            this.splitContainer1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 33);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(998, 299);
            this.textBox1.TabIndex = 0;
            this.textBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyUp);
            // 
            // menuStrip1
            // 
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(2, 2, 0, 2);
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dBToolStripMenuItem,
            this.sQLサンプルToolStripMenuItem,
            this.全消去ToolStripMenuItem,
            this.sQLログToolStripMenuItem,
            this.sQL実行ToolStripMenuItem,
            this.sQLで画像検索ToolStripMenuItem,
            this.終了F12ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(998, 33);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // dBToolStripMenuItem
            // 
            this.dBToolStripMenuItem.Name = "dBToolStripMenuItem";
            this.dBToolStripMenuItem.Size = new System.Drawing.Size(116, 29);
            this.dBToolStripMenuItem.Text = "DB情報(F1)";
            this.dBToolStripMenuItem.Click += new System.EventHandler(this.dBToolStripMenuItem_Click);
            // 
            // sQLサンプルToolStripMenuItem
            // 
            this.sQLサンプルToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem,
            this.タグの文面を変更ToolStripMenuItem,
            this.作者別件数ToolStripMenuItem,
            this.タグ別ファイル数ToolStripMenuItem,
            this.タグ未登録ファイル数ToolStripMenuItem});
            this.sQLサンプルToolStripMenuItem.Name = "sQLサンプルToolStripMenuItem";
            this.sQLサンプルToolStripMenuItem.Size = new System.Drawing.Size(146, 29);
            this.sQLサンプルToolStripMenuItem.Text = "SQLサンプル(F2)";
            // 
            // 特定の著作者ファイルを一括タグ付けToolStripMenuItem
            // 
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem.Name = "特定の著作者ファイルを一括タグ付けToolStripMenuItem";
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem.Size = new System.Drawing.Size(380, 34);
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem.Text = "特定の著作者ファイルを一括タグ付け";
            this.特定の著作者ファイルを一括タグ付けToolStripMenuItem.Click += new System.EventHandler(this.特定の著作者ファイルを一括タグ付けToolStripMenuItem_Click);
            // 
            // タグの文面を変更ToolStripMenuItem
            // 
            this.タグの文面を変更ToolStripMenuItem.Name = "タグの文面を変更ToolStripMenuItem";
            this.タグの文面を変更ToolStripMenuItem.Size = new System.Drawing.Size(380, 34);
            this.タグの文面を変更ToolStripMenuItem.Text = "タグの文面を変更";
            this.タグの文面を変更ToolStripMenuItem.Click += new System.EventHandler(this.タグの文面を変更ToolStripMenuItem_Click);
            // 
            // 全消去ToolStripMenuItem
            // 
            this.全消去ToolStripMenuItem.Name = "全消去ToolStripMenuItem";
            this.全消去ToolStripMenuItem.Size = new System.Drawing.Size(111, 29);
            this.全消去ToolStripMenuItem.Text = "全消去(F3)";
            this.全消去ToolStripMenuItem.Click += new System.EventHandler(this.全消去ToolStripMenuItem_Click);
            // 
            // sQL実行ToolStripMenuItem
            // 
            this.sQL実行ToolStripMenuItem.Name = "sQL実行ToolStripMenuItem";
            this.sQL実行ToolStripMenuItem.Size = new System.Drawing.Size(125, 29);
            this.sQL実行ToolStripMenuItem.Text = "SQL実行(F5)";
            this.sQL実行ToolStripMenuItem.Click += new System.EventHandler(this.sQL実行ToolStripMenuItem_Click);
            // 
            // sQLで画像検索ToolStripMenuItem
            // 
            this.sQLで画像検索ToolStripMenuItem.Name = "sQLで画像検索ToolStripMenuItem";
            this.sQLで画像検索ToolStripMenuItem.Size = new System.Drawing.Size(175, 29);
            this.sQLで画像検索ToolStripMenuItem.Text = "SQLで画像検索(F7)";
            this.sQLで画像検索ToolStripMenuItem.Click += new System.EventHandler(this.sQLで画像検索ToolStripMenuItem_Click);
            // 
            // 終了F12ToolStripMenuItem
            // 
            this.終了F12ToolStripMenuItem.Name = "終了F12ToolStripMenuItem";
            this.終了F12ToolStripMenuItem.Size = new System.Drawing.Size(103, 29);
            this.終了F12ToolStripMenuItem.Text = "終了(F11)";
            this.終了F12ToolStripMenuItem.Click += new System.EventHandler(this.終了F12ToolStripMenuItem_Click);
            // 
            // textBox2
            // 
            this.textBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox2.Location = new System.Drawing.Point(0, 0);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size(998, 453);
            this.textBox2.TabIndex = 1;
            // 
            // 作者別件数ToolStripMenuItem
            // 
            this.作者別件数ToolStripMenuItem.Name = "作者別件数ToolStripMenuItem";
            this.作者別件数ToolStripMenuItem.Size = new System.Drawing.Size(380, 34);
            this.作者別件数ToolStripMenuItem.Text = "著作者別ファイル数";
            this.作者別件数ToolStripMenuItem.Click += new System.EventHandler(this.作者別件数ToolStripMenuItem_Click);
            // 
            // タグ別ファイル数ToolStripMenuItem
            // 
            this.タグ別ファイル数ToolStripMenuItem.Name = "タグ別ファイル数ToolStripMenuItem";
            this.タグ別ファイル数ToolStripMenuItem.Size = new System.Drawing.Size(380, 34);
            this.タグ別ファイル数ToolStripMenuItem.Text = "タグ別ファイル数";
            this.タグ別ファイル数ToolStripMenuItem.Click += new System.EventHandler(this.タグ別ファイル数ToolStripMenuItem_Click);
            // 
            // sQLログToolStripMenuItem
            // 
            this.sQLログToolStripMenuItem.Name = "sQLログToolStripMenuItem";
            this.sQLログToolStripMenuItem.Size = new System.Drawing.Size(116, 29);
            this.sQLログToolStripMenuItem.Text = "SQLログ(F4)";
            this.sQLログToolStripMenuItem.Click += new System.EventHandler(this.sQLログToolStripMenuItem_Click);
            // 
            // タグ未登録ファイル数ToolStripMenuItem
            // 
            this.タグ未登録ファイル数ToolStripMenuItem.Name = "タグ未登録ファイル数ToolStripMenuItem";
            this.タグ未登録ファイル数ToolStripMenuItem.Size = new System.Drawing.Size(380, 34);
            this.タグ未登録ファイル数ToolStripMenuItem.Text = "タグ未登録ファイル数";
            this.タグ未登録ファイル数ToolStripMenuItem.Click += new System.EventHandler(this.タグ未登録ファイル数ToolStripMenuItem_Click);
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(998, 789);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form4";
            this.Text = "SQLConsole";
            this.Load += new System.EventHandler(this.Form4_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem sQL実行ToolStripMenuItem;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.ToolStripMenuItem 終了F12ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 全消去ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sQLで画像検索ToolStripMenuItem;
        public System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ToolStripMenuItem sQLサンプルToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 特定の著作者ファイルを一括タグ付けToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem タグの文面を変更ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 作者別件数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem タグ別ファイル数ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sQLログToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem タグ未登録ファイル数ToolStripMenuItem;
    }
}
