using System;
using System.Windows.Forms;

namespace SOLBENEX
{
    // 第二部が呼ぶ、他の issue が持つメンバー (統合担当が移す)
    public partial class Form1 : Form
    {
        private void GrblSendCheck(float z) { throw new NotImplementedException(); } // owned by issue 8
    }
}
