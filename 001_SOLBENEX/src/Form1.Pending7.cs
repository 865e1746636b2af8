using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 7 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        public void Scanning2(DxfDocument dxf = null) { throw new NotImplementedException(); }
        public void Scanning3(DxfDocument dxf) { throw new NotImplementedException(); }
    }
}
