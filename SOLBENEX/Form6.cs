/*
 * Searches and replaces in its own copy of the program text, F6textBox1, and after each change
 * sends the whole text back with Form1.Form1Instance.SetText1. Searches are ordinal and
 * case-sensitive, and Undo restores the text stored in Settings.Default.D_F6textBox1First.
 */
using System;
using System.Windows.Forms;

namespace SOLBENEX
{
    /// <summary>
    /// 置換（メイン画面のプログラムを検索・置換して、結果をメイン画面へ戻す）
    /// </summary>
    public partial class Form6 : Form
    {
        public Form6()
        {
            InitializeComponent();
        }

        //次を検索（最後まで来たら先頭から）
        private void F6buttonFind_Click(object sender, EventArgs e)
        {
            FindNext();
        }

        //選択中の語を置換して次へ
        private void F6buttonReplace_Click(object sender, EventArgs e)
        {
            if (F6textBoxFind.Text == "") return;
            // Only a selection equal to the search word is replaced, so the first click just finds
            // the next match.
            if (F6textBox1.SelectedText == F6textBoxFind.Text)
            {
                F6textBox1.SelectedText = F6textBoxReplace.Text;
                Form1.Form1Instance.SetText1(F6textBox1.Text);
            }
            FindNext();
        }

        //すべて置換
        private void F6buttonReplaceAll_Click(object sender, EventArgs e)
        {
            if (F6textBoxFind.Text == "") return;
            F6textBox1.Text = F6textBox1.Text.Replace(F6textBoxFind.Text, F6textBoxReplace.Text);
            Form1.Form1Instance.SetText1(F6textBox1.Text);
        }

        //開いた時のテキストに戻す
        private void F6buttonUndo_Click(object sender, EventArgs e)
        {
            F6textBox1.Text = Properties.Settings.Default.D_F6textBox1First;
            Form1.Form1Instance.SetText1(F6textBox1.Text);
        }

        private void FindNext()
        {
            if (F6textBoxFind.Text == "") return;
            // Searching from the end of the selection moves past the current match. For example,
            // in "G01G01" with 0..3 selected, the search starts at 3 and finds 3; the next search
            // starts at 6, fails and wraps to 0.
            int i = F6textBox1.Text.IndexOf(F6textBoxFind.Text, F6textBox1.SelectionStart + F6textBox1.SelectionLength, StringComparison.Ordinal);
            if (i < 0) i = F6textBox1.Text.IndexOf(F6textBoxFind.Text, StringComparison.Ordinal);
            if (i < 0)
            {
                MessageBox.Show("「" + F6textBoxFind.Text + "」は見つかりません。");
                return;
            }
            F6textBox1.Select(i, F6textBoxFind.Text.Length);
            F6textBox1.ScrollToCaret();
        }
    }
}
