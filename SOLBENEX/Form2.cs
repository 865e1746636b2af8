/*
 * Builds an empty settings window, sized, titled and centered only by InitializeComponent.
 */
using System.Windows.Forms;

namespace SOLBENEX
{
    /// <summary>
    /// NCデータサーベイランス 設定
    /// </summary>
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }
    }
}
