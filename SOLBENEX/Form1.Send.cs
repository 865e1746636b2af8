/*
 * Streams the program in textBox1 one command at a time: SendTextData fills commandQueue with
 * comment-stripped, non-empty lines and sends the first, and each later SendNextCommand call sends
 * the next one until the queue empties or isSending is cleared. At that point it resets the queue,
 * the flags and the buttons. GrblSendCheck writes a status query after a delay.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        //テキストボックスのプログラムを送信 (ok を受けるたびに次の行)
        private void SendTextData()
        {
            lines = textBox1.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            commandQueue.Clear();
            foreach (string line in lines)
            {
                //コメント ( ... ) を除き、空行は送らない
                string code = Regex.Replace(line, @"\([^)]*\)", "").Trim();
                // A line such as "G1 X10 (move)" is queued as "G1 X10", and a line holding only a
                // comment becomes empty and is dropped.
                if (code.Length > 0) commandQueue.Enqueue(code);
            }
            isSending = true;
            SetStopButtonVisible(true);
            SendNextCommand();
        }

        //次の行を送る。残りが無ければ (停止後も) 送信終了
        private void SendNextCommand()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => SendNextCommand()));
                return;
            }
            if (isSending && commandQueue.Count > 0)
            {
                GrblTextSend(commandQueue.Dequeue());
                return;
            }
            if (isSending && checkBox1.Checked) textBox1.Text = "";   //送信後 クリア (停止で終えた時は残す)
            lines = new string[0];
            commandQueue.Clear();
            isSending = false;
            SendButtonON = false;
            SetStopButtonVisible(false);
            buttonSG.Enabled = true;
            buttonQ.Enabled = true;
        }

        private void GrblSendCheck(float fLength)   // 移動量に応じて遅らせて座標取得
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                Task.Run(async () =>
                {
                    // A move of 2.5 waits 200 + 250 = 450 ms before the query.
                    await Task.Delay(200 + (int)(Math.Abs(fLength) * 100));
                    serialPort.WriteLine("?");
                });
            }
        }
    }
}
