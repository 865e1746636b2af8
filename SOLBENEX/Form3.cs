/*
 * Shows the drawing settings and keeps them in Settings.Default. The constructor copies the stored
 * DXF offset, playback interval, origin-circle flag and NC format into the controls, and each
 * handler writes its control back at once. Handlers that change the picture then call Redraw,
 * which redraws every open Form1. Closing by the user only hides the window, so the same instance
 * and its state are reused.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SOLBENEX.Properties;

namespace SOLBENEX
{
    /// <summary>
    /// 描画の設定（Form1 のコンストラクタで一度だけ作成、閉じても隠すだけ）
    /// </summary>
    public partial class Form3 : Form
    {
        public Form3()
        {
            InitializeComponent();

            //前回の設定を表示 (X の ValueChanged が三つとも書くので、先に三つとも読む)
            float dxfX = Settings.Default.D_DxfX, dxfY = Settings.Default.D_DxfY, dxfZ = Settings.Default.D_DxfZ;
            F3numericDxfX.Value = (decimal)dxfX;
            F3numericDxfY.Value = (decimal)dxfY;
            F3numericDxfZ.Value = (decimal)dxfZ;
            // HScrollBar.Value and NumericUpDown.Value throw ArgumentOutOfRangeException when a
            // stored value lies outside the control's Minimum..Maximum.
            F3hScrollBar.Value = Settings.Default.D_F3hScrollBarV;
            F3labelInterval.Text = F3hScrollBar.Value + " ms";
            F3CB_Origin.Checked = Settings.Default.D_F2OriginCheck;
            F3RB_OSP.Checked = Settings.Default.D_OSP;
            F3RB_Fanuc.Checked = !Settings.Default.D_OSP;
        }

        //閉じるボタンでは隠すだけ（次に開く時も同じ画面）
        private void Form3_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as application exit, are not cancelled, so the form can
            // still close when the program ends.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        //DXF 表示位置（オフセット）
        private void F3numericDxf_ValueChanged(object sender, EventArgs e)
        {
            // All three axes are written whichever box changed, so one handler serves X, Y and Z.
            Settings.Default.D_DxfX = (float)F3numericDxfX.Value;
            Settings.Default.D_DxfY = (float)F3numericDxfY.Value;
            Settings.Default.D_DxfZ = (float)F3numericDxfZ.Value;
            Redraw();
        }

        //再生間隔 (ms)
        private void F3hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            Settings.Default.D_F3hScrollBarV = F3hScrollBar.Value;
            F3labelInterval.Text = F3hScrollBar.Value + " ms";
        }

        //DXF 原点レイヤの円を表示
        private void F3CB_Origin_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.D_F2OriginCheck = F3CB_Origin.Checked;
            Redraw();
        }

        //解析メッセージの NC 形式
        private void F3RB_OSP_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.D_OSP = F3RB_OSP.Checked;
            Redraw();
        }

        //メイン画面の再描画
        private void Redraw()
        {
            // ToList copies the list first, so the loop is not broken if Redraw opens or closes
            // forms while it runs.
            foreach (Form1 f in Application.OpenForms.OfType<Form1>().ToList()) f.Redraw();
        }
    }
}
