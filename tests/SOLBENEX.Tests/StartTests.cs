using System.Windows.Forms;
using Xunit;

namespace SOLBENEX.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRestoresSettingsIntoTheControls()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start(s => s.D_textBoxCAM_L = "777");
                try
                {
                    Assert.Equal("777", Harness.Control<TextBox>(form, "textBoxCAM_L").Text);
                    Assert.NotEmpty(Harness.Control<ComboBox>(form, "comboBoxAlign").Items);
                }
                finally { form.Close(); }
            });
        }
    }
}
