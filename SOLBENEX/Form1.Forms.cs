namespace SOLBENEX
{
    public partial class Form1
    {
        //他のフォームから: Form3 の設定変更で再描画、Form6 の置換結果を textBox1 へ
        public void Redraw() { Graphic_OpenTK_DXF(); }

        public void SetText1(string text) { textBox1.Text = text; }
    }
}
