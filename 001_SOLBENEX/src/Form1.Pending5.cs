using System;
using System.Windows.Forms;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 5 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) { throw new NotImplementedException(); }
        private void buttonErase_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxOffset_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxE_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void buttonOLe_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxEA_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
