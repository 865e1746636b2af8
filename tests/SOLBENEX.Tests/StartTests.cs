/*
 * Checks Form1's start-up and file handling. Settings must reach the controls. Opening, dropping
 * or saving a missing path must end in a recorded message. A long program with LF line ends must
 * be analysed completely by the background worker. Choose answers a modal file dialog from a
 * timer, because the menu handler does not return until the dialog closes.
 */
using System;
using System.ComponentModel;
using System.IO;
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

        // Answers the next file dialog the program shows with the given file, as a user picks it.
        static void Choose(Form1 form, string dialog, string file)
        {
            // A Forms timer ticks on the UI thread, so its handler still runs inside the modal
            // loop of the dialog opened by the next click. Choose must therefore be called before
            // that click.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Polls every 50 ms for an open form whose type is named DialogForm. The dialog
                // component to fill in is read from the named field of Form1.
                foreach (Form f in Application.OpenForms)
                    if (f.GetType().Name == "DialogForm")
                    {
                        var d = Harness.Get<FileDialog>(form, dialog);
                        d.FileName = file;
                        // as the Open/Save button does, so that closing is not taken as Cancel
                        typeof(FileDialog).GetField("disable_form_closed_event", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(d, true);
                        // Setting DialogResult on a modal form closes it with that result.
                        f.DialogResult = DialogResult.OK;
                        // Stopped after the first answer, so each Choose covers exactly one
                        // dialog.
                        timer.Stop();
                        break;
                    }
            };
            timer.Start();
        }

        [Fact]
        public void AProgramGoneBeforeItIsReadIsReportedWhenOpenedOrDropped()
        {
            // A GUID-named file in the temp folder that is never created, so it is missing when
            // the program tries to read it.
            string gone = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N") + ".nc");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Choose(form, "openFileDialog1", gone);
                    Harness.Click(form, "開くToolStripMenuItem_Click");
                    Assert.Contains(Harness.Messages, m => m.Contains("アクセスできませんでした"));

                    // Cleared so that the next assertion can be satisfied only by the drop.
                    Harness.Messages.Clear();
                    // The drop carries the same missing path as a one-item FileDrop array.
                    Harness.Call(form, "textBox1_DragDrop", form,
                        new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { gone }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                    Assert.Contains(Harness.Messages, m => m.Contains("アクセスできませんでした"));
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void SaveAsIntoAFolderThatIsGoneIsReported()
        {
            // The parent folder, named by a new GUID, is never created.
            string target = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"), "out.nc");
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    Harness.Control<TextBox>(form, "textBox1").Text = "G01X1.\r\n";
                    Choose(form, "saveFileDialog1", target);
                    Harness.Click(form, "名前を付けて保存ToolStripMenuItem_Click");
                    Assert.Contains(Harness.Messages, m => m.Contains("out.nc") && m.Contains("失敗"));
                }
                finally { form.Close(); }
            });
        }

        [Fact]
        public void ALongProgramWithLfLineEndsIsAnalysedWhole()
        {
            Harness.Sta(() =>
            {
                var form = Harness.Start();
                try
                {
                    var program = new System.Text.StringBuilder();
                    // 2000 lines ending in LF only, with X running from 1 to 2000.
                    for (int i = 1; i <= 2000; i++) program.Append("G01X" + i + ".Y2.\n");
                    Harness.Control<TextBox>(form, "textBox1").Text = program.ToString();
                    var worker = Harness.Get<BackgroundWorker>(form, "backgroundWorker1");
                    // Pumps messages for up to 20 seconds so the worker's completion can be
                    // handled on this thread.
                    for (DateTime end = DateTime.Now.AddSeconds(20); worker.IsBusy && DateTime.Now < end;) Application.DoEvents();
                    Assert.False(worker.IsBusy);
                    Assert.Equal(2000, Harness.Get<NcAnalyzer>(form, "NCpFanuc").Path.Count);
                    // The largest X seen is 2000, so the last line was parsed too.
                    Assert.Equal(2000f, Form1.MaxV.x);
                }
                finally { form.Close(); }
            });
        }
    }
}
