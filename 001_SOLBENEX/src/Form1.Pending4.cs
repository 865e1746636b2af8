using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 4 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        public void TextOutline() { throw new NotImplementedException(); }
        public void TextOutlineR() { throw new NotImplementedException(); }
        public void DxfOpenPinkG18(string sFileName) { throw new NotImplementedException(); } // owned by issue 4
    }
}
