using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 8 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        private void SendTextData() { throw new NotImplementedException(); }
        private void SendNextCommand() { throw new NotImplementedException(); }
    }
}
