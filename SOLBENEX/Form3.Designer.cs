using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form3
    {
        #region ======================= コントロールの宣言 ============
        public TabControl F3tabControl;
        private TabPage F3tabPage0;
        private TabPage F3tabPage1;
        private TabPage F3tabPage2;
        private TabPage F3tabPage3;
        private TabPage F3tabPage4;
        public CheckBox F3CB_MaxMin;
        private GroupBox F3groupBoxDxf;
        private Label F3labelDxfX;
        private Label F3labelDxfY;
        private Label F3labelDxfZ;
        private NumericUpDown F3numericDxfX;
        private NumericUpDown F3numericDxfY;
        private NumericUpDown F3numericDxfZ;
        private Label F3labelPlay;
        private HScrollBar F3hScrollBar;
        private Label F3labelInterval;
        private GroupBox F3groupBoxOSP;
        private RadioButton F3RB_Fanuc;
        private RadioButton F3RB_OSP;
        private CheckBox F3CB_Origin;
        private TextBox F3textBoxHelp;
        #endregion

        private void InitializeComponent()
        {
            F3tabControl = new TabControl();
            F3tabPage0 = new TabPage();
            F3tabPage1 = new TabPage();
            F3tabPage2 = new TabPage();
            F3tabPage3 = new TabPage();
            F3tabPage4 = new TabPage();
            F3CB_MaxMin = new CheckBox();
            F3groupBoxDxf = new GroupBox();
            F3labelDxfX = new Label();
            F3labelDxfY = new Label();
            F3labelDxfZ = new Label();
            F3numericDxfX = new NumericUpDown();
            F3numericDxfY = new NumericUpDown();
            F3numericDxfZ = new NumericUpDown();
            F3labelPlay = new Label();
            F3hScrollBar = new HScrollBar();
            F3labelInterval = new Label();
            F3groupBoxOSP = new GroupBox();
            F3RB_Fanuc = new RadioButton();
            F3RB_OSP = new RadioButton();
            F3CB_Origin = new CheckBox();
            F3textBoxHelp = new TextBox();
            F3tabControl.SuspendLayout();
            F3tabPage0.SuspendLayout();
            F3tabPage1.SuspendLayout();
            F3tabPage2.SuspendLayout();
            F3tabPage3.SuspendLayout();
            F3tabPage4.SuspendLayout();
            F3groupBoxDxf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfX).BeginInit();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfY).BeginInit();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfZ).BeginInit();
            F3groupBoxOSP.SuspendLayout();
            SuspendLayout();
            //
            // F3tabControl
            //
            F3tabControl.Controls.Add(F3tabPage0);
            F3tabControl.Controls.Add(F3tabPage1);
            F3tabControl.Controls.Add(F3tabPage2);
            F3tabControl.Controls.Add(F3tabPage3);
            F3tabControl.Controls.Add(F3tabPage4);
            F3tabControl.Dock = DockStyle.Fill;
            F3tabControl.Location = new Point(0, 0);
            F3tabControl.Name = "F3tabControl";
            F3tabControl.SelectedIndex = 0;
            F3tabControl.Size = new Size(384, 261);
            F3tabControl.TabIndex = 0;
            //
            // F3tabPage0
            //
            F3tabPage0.Controls.Add(F3CB_MaxMin);
            F3tabPage0.Controls.Add(F3groupBoxDxf);
            F3tabPage0.Location = new Point(4, 22);
            F3tabPage0.Name = "F3tabPage0";
            F3tabPage0.Padding = new Padding(3);
            F3tabPage0.Size = new Size(376, 235);
            F3tabPage0.TabIndex = 0;
            F3tabPage0.Text = "描画";
            F3tabPage0.UseVisualStyleBackColor = true;
            //
            // F3CB_MaxMin
            //
            F3CB_MaxMin.AutoSize = true;
            F3CB_MaxMin.Location = new Point(12, 14);
            F3CB_MaxMin.Name = "F3CB_MaxMin";
            F3CB_MaxMin.Size = new Size(220, 16);
            F3CB_MaxMin.TabIndex = 0;
            F3CB_MaxMin.Text = "範囲の中央に表示（右ダブルクリック）";
            F3CB_MaxMin.UseVisualStyleBackColor = true;
            //
            // F3groupBoxDxf
            //
            F3groupBoxDxf.Controls.Add(F3labelDxfX);
            F3groupBoxDxf.Controls.Add(F3numericDxfX);
            F3groupBoxDxf.Controls.Add(F3labelDxfY);
            F3groupBoxDxf.Controls.Add(F3numericDxfY);
            F3groupBoxDxf.Controls.Add(F3labelDxfZ);
            F3groupBoxDxf.Controls.Add(F3numericDxfZ);
            F3groupBoxDxf.Location = new Point(12, 44);
            F3groupBoxDxf.Name = "F3groupBoxDxf";
            F3groupBoxDxf.Size = new Size(200, 112);
            F3groupBoxDxf.TabIndex = 1;
            F3groupBoxDxf.TabStop = false;
            F3groupBoxDxf.Text = "DXF の表示位置（オフセット）";
            //
            // F3labelDxfX
            //
            F3labelDxfX.AutoSize = true;
            F3labelDxfX.Location = new Point(16, 26);
            F3labelDxfX.Name = "F3labelDxfX";
            F3labelDxfX.Size = new Size(13, 12);
            F3labelDxfX.TabIndex = 0;
            F3labelDxfX.Text = "X";
            //
            // F3numericDxfX
            //
            F3numericDxfX.DecimalPlaces = 3;
            F3numericDxfX.Location = new Point(40, 22);
            F3numericDxfX.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            F3numericDxfX.Minimum = new decimal(new int[] { 99999, 0, 0, int.MinValue });
            F3numericDxfX.Name = "F3numericDxfX";
            F3numericDxfX.Size = new Size(120, 19);
            F3numericDxfX.TabIndex = 1;
            F3numericDxfX.ValueChanged += new EventHandler(F3numericDxf_ValueChanged);
            //
            // F3labelDxfY
            //
            F3labelDxfY.AutoSize = true;
            F3labelDxfY.Location = new Point(16, 54);
            F3labelDxfY.Name = "F3labelDxfY";
            F3labelDxfY.Size = new Size(13, 12);
            F3labelDxfY.TabIndex = 2;
            F3labelDxfY.Text = "Y";
            //
            // F3numericDxfY
            //
            F3numericDxfY.DecimalPlaces = 3;
            F3numericDxfY.Location = new Point(40, 50);
            F3numericDxfY.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            F3numericDxfY.Minimum = new decimal(new int[] { 99999, 0, 0, int.MinValue });
            F3numericDxfY.Name = "F3numericDxfY";
            F3numericDxfY.Size = new Size(120, 19);
            F3numericDxfY.TabIndex = 3;
            F3numericDxfY.ValueChanged += new EventHandler(F3numericDxf_ValueChanged);
            //
            // F3labelDxfZ
            //
            F3labelDxfZ.AutoSize = true;
            F3labelDxfZ.Location = new Point(16, 82);
            F3labelDxfZ.Name = "F3labelDxfZ";
            F3labelDxfZ.Size = new Size(13, 12);
            F3labelDxfZ.TabIndex = 4;
            F3labelDxfZ.Text = "Z";
            //
            // F3numericDxfZ
            //
            F3numericDxfZ.DecimalPlaces = 3;
            F3numericDxfZ.Location = new Point(40, 78);
            F3numericDxfZ.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            F3numericDxfZ.Minimum = new decimal(new int[] { 99999, 0, 0, int.MinValue });
            F3numericDxfZ.Name = "F3numericDxfZ";
            F3numericDxfZ.Size = new Size(120, 19);
            F3numericDxfZ.TabIndex = 5;
            F3numericDxfZ.ValueChanged += new EventHandler(F3numericDxf_ValueChanged);
            //
            // F3tabPage1
            //
            F3tabPage1.Controls.Add(F3labelPlay);
            F3tabPage1.Controls.Add(F3hScrollBar);
            F3tabPage1.Controls.Add(F3labelInterval);
            F3tabPage1.Location = new Point(4, 22);
            F3tabPage1.Name = "F3tabPage1";
            F3tabPage1.Padding = new Padding(3);
            F3tabPage1.Size = new Size(376, 235);
            F3tabPage1.TabIndex = 1;
            F3tabPage1.Text = "再生";
            F3tabPage1.UseVisualStyleBackColor = true;
            //
            // F3labelPlay
            //
            F3labelPlay.AutoSize = true;
            F3labelPlay.Location = new Point(12, 16);
            F3labelPlay.Name = "F3labelPlay";
            F3labelPlay.Size = new Size(200, 12);
            F3labelPlay.TabIndex = 0;
            F3labelPlay.Text = "再生の間隔（1 行ごと、左ほど速い）";
            //
            // F3hScrollBar
            //
            F3hScrollBar.LargeChange = 10;
            F3hScrollBar.Location = new Point(12, 40);
            F3hScrollBar.Maximum = 1009;
            F3hScrollBar.Minimum = 1;
            F3hScrollBar.Name = "F3hScrollBar";
            F3hScrollBar.Size = new Size(260, 17);
            F3hScrollBar.TabIndex = 1;
            F3hScrollBar.Value = 100;
            F3hScrollBar.ValueChanged += new EventHandler(F3hScrollBar_ValueChanged);
            //
            // F3labelInterval
            //
            F3labelInterval.AutoSize = true;
            F3labelInterval.Location = new Point(284, 42);
            F3labelInterval.Name = "F3labelInterval";
            F3labelInterval.Size = new Size(47, 12);
            F3labelInterval.TabIndex = 2;
            F3labelInterval.Text = "100 ms";
            //
            // F3tabPage2
            //
            F3tabPage2.Controls.Add(F3groupBoxOSP);
            F3tabPage2.Location = new Point(4, 22);
            F3tabPage2.Name = "F3tabPage2";
            F3tabPage2.Padding = new Padding(3);
            F3tabPage2.Size = new Size(376, 235);
            F3tabPage2.TabIndex = 2;
            F3tabPage2.Text = "NC 解析";
            F3tabPage2.UseVisualStyleBackColor = true;
            //
            // F3groupBoxOSP
            //
            F3groupBoxOSP.Controls.Add(F3RB_Fanuc);
            F3groupBoxOSP.Controls.Add(F3RB_OSP);
            F3groupBoxOSP.Location = new Point(12, 12);
            F3groupBoxOSP.Name = "F3groupBoxOSP";
            F3groupBoxOSP.Size = new Size(240, 76);
            F3groupBoxOSP.TabIndex = 0;
            F3groupBoxOSP.TabStop = false;
            F3groupBoxOSP.Text = "解析メッセージの NC 形式";
            //
            // F3RB_Fanuc
            //
            F3RB_Fanuc.AutoSize = true;
            F3RB_Fanuc.Location = new Point(16, 22);
            F3RB_Fanuc.Name = "F3RB_Fanuc";
            F3RB_Fanuc.Size = new Size(180, 16);
            F3RB_Fanuc.TabIndex = 0;
            F3RB_Fanuc.Text = "FANUC 系（#変数、WHILE）";
            F3RB_Fanuc.UseVisualStyleBackColor = true;
            //
            // F3RB_OSP
            //
            F3RB_OSP.AutoSize = true;
            F3RB_OSP.Location = new Point(16, 46);
            F3RB_OSP.Name = "F3RB_OSP";
            F3RB_OSP.Size = new Size(180, 16);
            F3RB_OSP.TabIndex = 1;
            F3RB_OSP.Text = "OSP 系（COPY、CHFR）";
            F3RB_OSP.UseVisualStyleBackColor = true;
            F3RB_OSP.CheckedChanged += new EventHandler(F3RB_OSP_CheckedChanged);
            //
            // F3tabPage3
            //
            F3tabPage3.Controls.Add(F3CB_Origin);
            F3tabPage3.Location = new Point(4, 22);
            F3tabPage3.Name = "F3tabPage3";
            F3tabPage3.Padding = new Padding(3);
            F3tabPage3.Size = new Size(376, 235);
            F3tabPage3.TabIndex = 3;
            F3tabPage3.Text = "DXF 原点";
            F3tabPage3.UseVisualStyleBackColor = true;
            //
            // F3CB_Origin
            //
            F3CB_Origin.AutoSize = true;
            F3CB_Origin.Location = new Point(12, 14);
            F3CB_Origin.Name = "F3CB_Origin";
            F3CB_Origin.Size = new Size(200, 16);
            F3CB_Origin.TabIndex = 0;
            F3CB_Origin.Text = "原点レイヤの円を赤で表示";
            F3CB_Origin.UseVisualStyleBackColor = true;
            F3CB_Origin.CheckedChanged += new EventHandler(F3CB_Origin_CheckedChanged);
            //
            // F3tabPage4
            //
            F3tabPage4.Controls.Add(F3textBoxHelp);
            F3tabPage4.Location = new Point(4, 22);
            F3tabPage4.Name = "F3tabPage4";
            F3tabPage4.Padding = new Padding(3);
            F3tabPage4.Size = new Size(376, 235);
            F3tabPage4.TabIndex = 4;
            F3tabPage4.Text = "描画操作";
            F3tabPage4.UseVisualStyleBackColor = true;
            //
            // F3textBoxHelp
            //
            F3textBoxHelp.Dock = DockStyle.Fill;
            F3textBoxHelp.Location = new Point(3, 3);
            F3textBoxHelp.Multiline = true;
            F3textBoxHelp.Name = "F3textBoxHelp";
            F3textBoxHelp.ReadOnly = true;
            F3textBoxHelp.ScrollBars = ScrollBars.Vertical;
            F3textBoxHelp.Size = new Size(370, 229);
            F3textBoxHelp.TabIndex = 0;
            F3textBoxHelp.Text = "ビューワ（描画画面）の操作\r\n" +
                "\r\n" +
                "左ドラッグ　　　　：回転\r\n" +
                "右ドラッグ　　　　：移動\r\n" +
                "ホイール　　　　　：拡大・縮小\r\n" +
                "中ボタンを押す間　：カーソル行から再生（離すと停止）\r\n" +
                "\r\n" +
                "左ダブルクリック　：視点を戻す\r\n" +
                "　　　　　　　　　　XY 平面（上から）\r\n" +
                "　　Shift を押して　XZ 平面\r\n" +
                "　　Ctrl を押して　 YZ 平面\r\n" +
                "　　Alt を押して　　斜めから\r\n" +
                "右ダブルクリック　：同じ視点で、範囲に合わせて中央に表示\r\n" +
                "\r\n" +
                "カーソル位置の X Y は、平面を真正面から見ている時に表示\r\n" +
                "\r\n" +
                "テキスト：Ctrl + ホイール、Ctrl + テンキーの + - で文字の大きさ";
            //
            // Form3
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(384, 261);
            Controls.Add(F3tabControl);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "Form3";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "描画の設定";
            FormClosing += new FormClosingEventHandler(Form3_FormClosing);
            F3tabControl.ResumeLayout(false);
            F3tabPage0.ResumeLayout(false);
            F3tabPage0.PerformLayout();
            F3tabPage1.ResumeLayout(false);
            F3tabPage1.PerformLayout();
            F3tabPage2.ResumeLayout(false);
            F3tabPage3.ResumeLayout(false);
            F3tabPage3.PerformLayout();
            F3tabPage4.ResumeLayout(false);
            F3tabPage4.PerformLayout();
            F3groupBoxDxf.ResumeLayout(false);
            F3groupBoxDxf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfX).EndInit();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfY).EndInit();
            ((System.ComponentModel.ISupportInitialize)F3numericDxfZ).EndInit();
            F3groupBoxOSP.ResumeLayout(false);
            F3groupBoxOSP.PerformLayout();
            ResumeLayout(false);
        }
    }
}
