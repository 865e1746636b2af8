using System.Windows.Forms;

namespace SOLBENEX
{
    // 未実装のクラス (issue 9 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public class Form2 : Form { }

    public class Form3 : Form
    {
        public TabControl F3tabControl;
        public CheckBox F3CB_MaxMin;
    }

    public class Form6 : Form
    {
        public TextBox F6textBox1;
    }

    public class Form7 : Form { }
}
