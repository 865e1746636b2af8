/*
 * Drives Form1 end to end against a grbl.py process, talking to it over its own serial port path.
 * Connected starts the script and waits for its first output line. It then opens Form1 on an STA
 * thread through Harness, selects that port, connects and waits for the connect replies before
 * running a test body. Afterwards it disconnects, closes the form and kills the process. Pump
 * polls BytesToRead and calls the form's private SerialPort_DataReceived, so each test clicks
 * handlers by reflection and then pumps replies until a label, text box or field shows the
 * expected state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SOLBENEX.Tests
{
    /// <summary>The Grbl side through Form1, connected to the stand-in stubs/grbl/grbl.py on a
    /// /dev/ttyUSB link of its own (the test run needs LD_PRELOAD=stubs/grbl/ptyshim.so, see README).</summary>
    public class GrblTests
    {
        [Fact]
        public void ConnectShowsTheLimitSettingOnTheLimitButtons()
        {
            // The body starts with the OFF button already green, so the homing-related button
            // buttonSH is expected disabled until the ON handler runs.
            Connected(form =>   // 接続時の $$ ($20=0) で「- OFF」が緑になるのを Connected が待った
            {
                Assert.False(Harness.Control<Button>(form, "buttonSH").Enabled);

                // After this click only the ON button turns GreenYellow, OFF returns to
                // SystemColors.Control, and buttonSH becomes enabled; the Pump waits for the reply
                // that flips the colour.
                Harness.Click(form, "bLimitON_Click");
                Pump(form, () => Harness.Control<Button>(form, "bLimitON").BackColor == Color.GreenYellow);
                Assert.Equal(SystemColors.Control, Harness.Control<Button>(form, "bLimitOFF").BackColor);
                Assert.True(Harness.Control<Button>(form, "buttonSH").Enabled);
            });
        }

        [Fact]
        public void JogMovesAndTheStatusUpdatesThePositionLabels()
        {
            Connected(form =>
            {
                Harness.Control<TextBox>(form, "textBoxMoveLength").Text = "5";
                Harness.Click(form, "buttonR_Click");
                // A 5 mm right jog from the origin is expected to read back as X 5.000, and the
                // following down jog as Y -5.000 with X unchanged.
                Pump(form, () => Harness.Control<Label>(form, "tGrblX").Text == "*X:5.000");
                Harness.Click(form, "buttonDown_Click");
                Pump(form, () => Harness.Control<Label>(form, "tGrblY").Text == "*Y:-5.000");
                Assert.Equal("*X:5.000", Harness.Control<Label>(form, "tGrblX").Text);
                // Z↑ は移動量に応じて遅らせた状態問い合わせ (GrblSendCheck(float)) で Z を読む
                Harness.Control<TextBox>(form, "textBoxMoveLengthZ").Text = "2";
                Harness.Click(form, "buttonUpZ_Click");
                Pump(form, () => Harness.Control<TextBox>(form, "textBoxGrblRe").Text.Contains("MPos:5.000,-5.000,2.000"));
            });
        }

        [Fact]
        public void AnEmptyJogFeedJogsAt500()
        {
            Connected(form =>
            {
                // With jog mode on, the sent command takes the $J=G91 form, and an empty feed box
                // is expected to become F500.
                Harness.Control<CheckBox>(form, "checkBoxJogON").Checked = true;
                Harness.Control<TextBox>(form, "textBoxMoveLength").Text = "5";
                var feed = Harness.Control<TextBox>(form, "textBoxJog");
                feed.Text = "";
                Harness.Click(form, "buttonR_Click");
                Assert.Equal("指令：$J=G91X5.0F500", Harness.Control<Label>(form, "labelSend").Text);
                // The first click writes 500 back into the box, so it is emptied again to check
                // that the Y jog also falls back to 500; the final assert shows the box keeps 500.
                feed.Text = "";
                Harness.Click(form, "buttonUp_Click");
                Assert.Equal("指令：$J=G91Y5.0F500", Harness.Control<Label>(form, "labelSend").Text);
                Assert.Equal("500", feed.Text);
            });
        }

        [Fact]
        public void CornersGiveTheCentreAndCentreGoMovesThere()
        {
            Connected(form =>
            {
                Func<string, Label> label = name => Harness.Control<Label>(form, name);
                // After the G92 click the position labels are expected without the leading
                // asterisk, which is why later waits compare against "X:5.000" rather than
                // "*X:5.000".
                Harness.Click(form, "buttonQ_Click");   // 座標読取の後、原点 (0,0) で G92
                Pump(form, () => label("tGrblX").Text == "*X:0.000");
                Harness.Click(form, "buttonG92_Click");
                Harness.Control<TextBox>(form, "textBoxMoveLength").Text = "5";
                Harness.Click(form, "buttonR_Click");
                Pump(form, () => label("tGrblX").Text == "X:5.000");
                Harness.Control<CheckBox>(form, "checkBoxDL").Checked = true;   // 左下 (5,0)
                Pump(form, () => label("labeGrblD").Text.StartsWith("5.00,0.00 /"));
                Harness.Click(form, "buttonUp_Click");
                Pump(form, () => label("tGrblY").Text == "Y:5.000");
                Harness.Click(form, "buttonR_Click");
                Pump(form, () => label("tGrblX").Text == "X:10.000");
                Harness.Control<CheckBox>(form, "checkBoxUR").Checked = true;   // 右上 (10,5)
                // Centre of the corners (5,0) and (10,5): ((5+10)/2, (0+5)/2) = (7.500, 2.500),
                // which is also where the CentreGo move must end.
                Pump(form, () => label("labelGrblCenter").Text == "7.500 , 2.500");
                Assert.True(Harness.Control<Button>(form, "buttonCenterGo").Enabled);

                Harness.Click(form, "buttonCenterGo_Click");
                System.Threading.Thread.Sleep(1000);   // 移動が終わってから位置を問い合わせる
                Harness.Click(form, "buttonQ_Click");
                Pump(form, () => label("tGrblX").Text == "*X:7.500");
                Assert.Equal("*Y:2.500", label("tGrblY").Text);
            });
        }

        [Fact]
        public void SendStreamsTheProgramToItsEndThenDisconnectIsAllowed()
        {
            Connected(form =>
            {
                // The program mixes a parenthesised comment line and a blank line with real
                // commands; the send must still reach M5 and leave the machine at X3 Y2 from the
                // G00 line.
                Harness.Control<TextBox>(form, "textBox1").Text = "G90 G01 X1 Y1 F600\r\n(角へ)\r\n\r\nG00 X3 Y2\r\nM5\r\n";
                // Answers the confirmation box that SendButton_Click shows, so the send actually
                // starts.
                Harness.Answer = DialogResult.Yes;
                Harness.Click(form, "SendButton_Click");
                Assert.True(Harness.Control<Button>(form, "StopButton").Visible);
                // SendButtonON going false marks the end of the stream; isSending, the StopButton
                // and buttonQ are then checked to be back in their idle state.
                Pump(form, () => !Harness.Get<bool>(form, "SendButtonON"));
                Assert.False(Harness.Get<bool>(form, "isSending"));
                Assert.False(Harness.Control<Button>(form, "StopButton").Visible);
                Assert.True(Harness.Control<Button>(form, "buttonQ").Enabled);
                Assert.Equal("指令：M5", Harness.Control<Label>(form, "labelSend").Text);

                Harness.Click(form, "buttonQ_Click");
                Pump(form, () => Harness.Control<Label>(form, "tGrblX").Text == "*X:3.000");
                Assert.Equal("*Y:2.000", Harness.Control<Label>(form, "tGrblY").Text);
            });
        }

        [Fact]
        public void ClearAfterSendEmptiesTheSentProgramAndReceiveClearSticks()
        {
            Connected(form =>
            {
                // With checkBox1 on, textBox1 must be empty once the send finishes.
                Harness.Control<CheckBox>(form, "checkBox1").Checked = true;   // 送信後 クリア
                Harness.Control<TextBox>(form, "textBox1").Text = "G90 G01 X1 Y1 F600\r\nM5\r\n";
                Harness.Answer = DialogResult.Yes;
                Harness.Click(form, "SendButton_Click");
                Pump(form, () => !Harness.Get<bool>(form, "SendButtonON"));
                Assert.Equal("", Harness.Control<TextBox>(form, "textBox1").Text);

                var received = Harness.Control<TextBox>(form, "textBoxGrblRe");
                Assert.Contains("$20=0", received.Text);   // 接続時の $$
                // Clearing the receive box and querying again must show only the new status; the
                // $20=0 reply from the connect must not reappear.
                Harness.Click(form, "buttonCr_Click");   // 受信クリアの後は前の応答が戻らない
                Harness.Click(form, "buttonQ_Click");
                Pump(form, () => received.Text.Contains("MPos:1.000,1.000"));
                Assert.DoesNotContain("$20=0", received.Text);
            });
        }

        [Fact]
        public void AnErrorReplyStopsTheSendWithItsMessageAndStopEndsIt()
        {
            Connected(form =>
            {
                // G01 without a feed rate makes the controller answer error:22, which the program
                // shows in a message box naming the feed rate.
                Harness.Control<TextBox>(form, "textBox1").Text = "G01 X1\r\nG00 Y5\r\n";
                Harness.Answer = DialogResult.Yes;
                Harness.Click(form, "SendButton_Click");
                Pump(form, () => Harness.Messages.Exists(m => m.StartsWith("error:22")));
                Assert.Contains("フィードレート", Harness.Messages.Find(m => m.StartsWith("error:22")));
                // An error does not end the send by itself; SendButtonON stays true until
                // StopButton_Click, whose M5 ends it.
                Assert.True(Harness.Get<bool>(form, "SendButtonON"));

                Harness.Click(form, "StopButton_Click");   // M5 の ok で送信終了
                Pump(form, () => !Harness.Get<bool>(form, "SendButtonON"));
                Assert.Equal("指令：M5", Harness.Control<Label>(form, "labelSend").Text);
            });
        }

        [Fact]
        public void AnAlarmDuringSendIsShownAndMarksTheUnlockButton()
        {
            Connected(form =>
            {
                // F60 makes the 10 mm move slow enough that buttonSTOP_Click lands while the
                // machine is still moving.
                Harness.Control<TextBox>(form, "textBox1").Text = "G01 X10 F60\r\nG00 Y1\r\n";
                Harness.Answer = DialogResult.Yes;
                Harness.Click(form, "SendButton_Click");
                Harness.Click(form, "buttonSTOP_Click");     // 移動中のリセットで ALARM:3
                Pump(form, () => Harness.Messages.Exists(m => m.StartsWith("ALARM:3")));
                Assert.Contains("$X を送信して復旧", Harness.Messages.Find(m => m.StartsWith("ALARM:3")));
                // The alarm shows labelAlarm and turns buttonSX's text red; the send then ends on
                // its own.
                Assert.True(Harness.Control<Label>(form, "labelAlarm").Visible);
                Assert.Equal(Color.Red, Harness.Control<Button>(form, "buttonSX").ForeColor);
                Pump(form, () => !Harness.Get<bool>(form, "SendButtonON"));
            });
        }

        /// <summary>Starts the stand-in, then Form1, picks the port as a user does and connects.</summary>
        static void Connected(Action<Form1> body)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs/grbl/grbl.py"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            // A port path per process, in the range /dev/ttyUSB900 to /dev/ttyUSB9899; for
            // example, process id 12345 gives 12345 % 9000 = 3345, so /dev/ttyUSB4245.
            string port = "/dev/ttyUSB" + (900 + Process.GetCurrentProcess().Id % 9000);
            var grbl = new Process { StartInfo = new ProcessStartInfo("python3", $"\"{root}/stubs/grbl/grbl.py\" {port}")
            { UseShellExecute = false, RedirectStandardOutput = true } };
            var ready = new System.Threading.ManualResetEventSlim();
            grbl.OutputDataReceived += (s, e) => ready.Set();   // 最初の行でリンクができている
            grbl.Start();
            grbl.BeginOutputReadLine();
            try
            {
                // Waits at most 5 s for the script's first output line before touching the form.
                Assert.True(ready.Wait(5000), "stand-in did not start");
                // Harness.Sta records and answers message boxes, and rethrows any assertion
                // failure from the body on this thread.
                Harness.Sta(() =>
                {
                    var form = Harness.Start();
                    try
                    {
                        var ports = Harness.Control<ComboBox>(form, "comboBoxSerialPorts");
                        // The port must be listed in the combo box as the program enumerated it;
                        // the selection then goes through the same handler a user click does.
                        Assert.Contains(port, ports.Items.Cast<object>());
                        ports.SelectedItem = port;
                        Harness.Click(form, "ConnectButton_Click");
                        // On failure, the message carries the message box texts collected so far,
                        // which show why the port did not open.
                        Assert.True(Harness.Get<SerialPort>(form, "serialPort")?.IsOpen == true, "LD_PRELOAD=stubs/grbl/ptyshim.so? " + string.Join("\n", Harness.Messages));
                        // Waits until the replies to the connect-time queries have been handled,
                        // so every body starts from the same state.
                        Pump(form, () => Harness.Control<Button>(form, "bLimitOFF").BackColor == Color.GreenYellow);   // $$ と $X の応答
                        body(form);
                        Harness.Click(form, "DisconnectButton_Click");
                        // A disconnect is expected to null the serialPort field, not just close
                        // it.
                        Assert.Null(Harness.Get<SerialPort>(form, "serialPort"));
                    }
                    finally { form.Close(); }
                });
            }
            finally
            {
                // Runs even when an assertion failed, so no script process or port path outlives
                // the test.
                grbl.Kill();
                grbl.WaitForExit();
                File.Delete(port);
            }
        }

        /// <summary>Mono never raises DataReceived: hands what the stand-in answered to the
        /// program's receive handler until the condition holds.</summary>
        static void Pump(Form1 form, Func<bool> until)
        {
            // Each wait gets a 10 s limit; on timeout the failure message lists the message boxes
            // shown.
            var watch = Stopwatch.StartNew();
            while (!until())
            {
                Assert.True(watch.ElapsedMilliseconds < 10000, "no answer in time; messages: " + string.Join(" / ", Harness.Messages));
                var serial = Harness.Get<SerialPort>(form, "serialPort");
                if (serial.BytesToRead > 0)
                {
                    // A short wait lets the rest of a multi-line reply arrive, so the handler gets
                    // it in one read.
                    System.Threading.Thread.Sleep(50);   // 応答の残りも届くまで
                    // The handler is called with the SerialPort as sender and null event
                    // arguments, the way the designer's wiring would pass the port.
                    Harness.Call(form, "SerialPort_DataReceived", serial, null);
                }
                else System.Threading.Thread.Sleep(20);
            }
        }
    }
}
