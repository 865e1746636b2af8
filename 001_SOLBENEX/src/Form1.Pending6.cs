using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 6 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        private void Graphic_OpenTK_DXF() { throw new NotImplementedException(); }
    }

    public class NcAnalyzer
    {
        public string CommentCut(string input) { throw new NotImplementedException(); }
    }
}
