using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form6
    {
        #region ======================= コントロールの宣言 ============
        public TextBox F6textBox1;
        private Label F6labelFind;
        private TextBox F6textBoxFind;
        private Label F6labelReplace;
        private TextBox F6textBoxReplace;
        private Button F6buttonFind;
        private Button F6buttonReplace;
        private Button F6buttonReplaceAll;
        private Button F6buttonUndo;
        #endregion

        private void InitializeComponent()
        {
            F6textBox1 = new TextBox();
            F6labelFind = new Label();
            F6textBoxFind = new TextBox();
            F6labelReplace = new Label();
            F6textBoxReplace = new TextBox();
            F6buttonFind = new Button();
            F6buttonReplace = new Button();
            F6buttonReplaceAll = new Button();
            F6buttonUndo = new Button();
            SuspendLayout();
            //
            // F6labelFind
            //
            F6labelFind.AutoSize = true;
            F6labelFind.Location = new Point(12, 15);
            F6labelFind.Name = "F6labelFind";
            F6labelFind.Size = new Size(53, 12);
            F6labelFind.TabIndex = 0;
            F6labelFind.Text = "検索する語";
            //
            // F6textBoxFind
            //
            F6textBoxFind.CharacterCasing = CharacterCasing.Upper;
            F6textBoxFind.Location = new Point(80, 12);
            F6textBoxFind.Name = "F6textBoxFind";
            F6textBoxFind.Size = new Size(150, 19);
            F6textBoxFind.TabIndex = 1;
            //
            // F6labelReplace
            //
            F6labelReplace.AutoSize = true;
            F6labelReplace.Location = new Point(12, 42);
            F6labelReplace.Name = "F6labelReplace";
            F6labelReplace.Size = new Size(53, 12);
            F6labelReplace.TabIndex = 2;
            F6labelReplace.Text = "置換後の語";
            //
            // F6textBoxReplace
            //
            F6textBoxReplace.CharacterCasing = CharacterCasing.Upper;
            F6textBoxReplace.Location = new Point(80, 39);
            F6textBoxReplace.Name = "F6textBoxReplace";
            F6textBoxReplace.Size = new Size(150, 19);
            F6textBoxReplace.TabIndex = 3;
            //
            // F6buttonFind
            //
            F6buttonFind.Location = new Point(240, 10);
            F6buttonFind.Name = "F6buttonFind";
            F6buttonFind.Size = new Size(80, 23);
            F6buttonFind.TabIndex = 4;
            F6buttonFind.Text = "次を検索";
            F6buttonFind.UseVisualStyleBackColor = true;
            F6buttonFind.Click += new EventHandler(F6buttonFind_Click);
            //
            // F6buttonReplace
            //
            F6buttonReplace.Location = new Point(240, 37);
            F6buttonReplace.Name = "F6buttonReplace";
            F6buttonReplace.Size = new Size(80, 23);
            F6buttonReplace.TabIndex = 5;
            F6buttonReplace.Text = "置換";
            F6buttonReplace.UseVisualStyleBackColor = true;
            F6buttonReplace.Click += new EventHandler(F6buttonReplace_Click);
            //
            // F6buttonReplaceAll
            //
            F6buttonReplaceAll.Location = new Point(326, 37);
            F6buttonReplaceAll.Name = "F6buttonReplaceAll";
            F6buttonReplaceAll.Size = new Size(80, 23);
            F6buttonReplaceAll.TabIndex = 6;
            F6buttonReplaceAll.Text = "すべて置換";
            F6buttonReplaceAll.UseVisualStyleBackColor = true;
            F6buttonReplaceAll.Click += new EventHandler(F6buttonReplaceAll_Click);
            //
            // F6buttonUndo
            //
            F6buttonUndo.Location = new Point(326, 10);
            F6buttonUndo.Name = "F6buttonUndo";
            F6buttonUndo.Size = new Size(80, 23);
            F6buttonUndo.TabIndex = 7;
            F6buttonUndo.Text = "元に戻す";
            F6buttonUndo.UseVisualStyleBackColor = true;
            F6buttonUndo.Click += new EventHandler(F6buttonUndo_Click);
            //
            // F6textBox1
            //
            F6textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            F6textBox1.CharacterCasing = CharacterCasing.Upper;
            F6textBox1.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F6textBox1.HideSelection = false;
            F6textBox1.Location = new Point(12, 70);
            F6textBox1.MaxLength = 0;
            F6textBox1.Multiline = true;
            F6textBox1.Name = "F6textBox1";
            F6textBox1.ScrollBars = ScrollBars.Both;
            F6textBox1.Size = new Size(394, 380);
            F6textBox1.TabIndex = 8;
            F6textBox1.WordWrap = false;
            //
            // Form6
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(418, 462);
            Controls.Add(F6labelFind);
            Controls.Add(F6textBoxFind);
            Controls.Add(F6labelReplace);
            Controls.Add(F6textBoxReplace);
            Controls.Add(F6buttonFind);
            Controls.Add(F6buttonReplace);
            Controls.Add(F6buttonReplaceAll);
            Controls.Add(F6buttonUndo);
            Controls.Add(F6textBox1);
            Name = "Form6";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "置換";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
