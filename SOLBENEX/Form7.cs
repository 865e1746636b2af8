/*
 * Shows a fixed, read-only list of NC and Grbl commands.
 */
using System.Windows.Forms;

namespace SOLBENEX
{
    /// <summary>
    /// NC・Grbl 指令の一覧（読取り専用）
    /// </summary>
    public partial class Form7 : Form
    {
        public Form7()
        {
            InitializeComponent();
        }
    }
}
