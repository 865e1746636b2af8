using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form2
    {
        private void InitializeComponent()
        {
            SuspendLayout();
            //
            // Form2
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(300, 200);
            Name = "Form2";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "NCデータサーベイランス 設定";
            ResumeLayout(false);
        }
    }
}
