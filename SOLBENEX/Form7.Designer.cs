using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form7
    {
        #region ======================= コントロールの宣言 ============
        private TextBox F7textBox1;
        #endregion

        private void InitializeComponent()
        {
            F7textBox1 = new TextBox();
            SuspendLayout();
            //
            // F7textBox1
            //
            F7textBox1.Dock = DockStyle.Fill;
            F7textBox1.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F7textBox1.Location = new Point(0, 0);
            F7textBox1.Multiline = true;
            F7textBox1.Name = "F7textBox1";
            F7textBox1.ReadOnly = true;
            F7textBox1.ScrollBars = ScrollBars.Vertical;
            F7textBox1.Size = new Size(464, 521);
            F7textBox1.TabIndex = 0;
            F7textBox1.TabStop = false;
            F7textBox1.Text = "■ NC プログラム（解析・描画する指令）\r\n" +
                "( ... )         コメント\r\n" +
                "O  N            プログラム番号、シーケンス番号\r\n" +
                "G00             位置決め（早送り）\r\n" +
                "G01             直線切削\r\n" +
                "G02  G03        円弧切削 時計回り、反時計回り（I J K または R）\r\n" +
                "G04             ドウェル（一時停止）\r\n" +
                "G17  G18  G19   平面選択 XY、ZX、YZ\r\n" +
                "G90  G91        アブソリュート、インクリメンタル\r\n" +
                "G92             座標系設定\r\n" +
                "G41  G42        工具径補正（補正指令 → 座標指令 へ変換）\r\n" +
                "F               送り速度\r\n" +
                "S               主軸回転数、レーザ出力\r\n" +
                "M03  M05        主軸（レーザ）オン、オフ\r\n" +
                "M02  M30        プログラム終了\r\n" +
                "\r\n" +
                "■ Grbl へ送る指令\r\n" +
                "$$              Grbl 設定の表示（$20 の状態を読む）\r\n" +
                "$X              アンロック（アラーム解除）\r\n" +
                "$H              ホーミング\r\n" +
                "$G              現在の NC 設定値（モード）の表示\r\n" +
                "$20 $21 $22     ソフトリミット、ハードリミット、ホーミング 有効 / 無効\r\n" +
                "?               状態の問合せ（Idle Run Jog Hold、座標）\r\n" +
                "!               送り停止（フィードホールド）\r\n" +
                "0x85            ジョグの取消し\r\n" +
                "0x18 (Ctrl-X)   ソフトリセット\r\n" +
                "$J=G91X..Y..F.. ジョグ送り\r\n" +
                "G90G00X0Y0      原点へ移動\r\n" +
                "G91G00 / G01    移動ボタン（レーザ照射中は G01 F1000）\r\n" +
                "G92X0Y0         座標系設定\r\n" +
                "G38.2Z..F..     プローブ（Z 方向へ接触まで移動）\r\n" +
                "G10L20P1Z0      接触した高さをワーク座標 Z0 に設定\r\n" +
                "M3 S..  M5      レーザ照射、停止\r\n" +
                "\r\n" +
                "■ Grbl からの応答\r\n" +
                "ok  error:N  ALARM:N  <Idle|MPos:x,y,z|...>\r\n";
            //
            // Form7
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(464, 521);
            Controls.Add(F7textBox1);
            Name = "Form7";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Grbl指令";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
