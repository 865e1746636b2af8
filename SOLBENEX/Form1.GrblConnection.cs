/*
 * Drives a Grbl-controlled laser machine over a serial port: it opens and closes the port, turns
 * each reply into screen updates and pop-up messages, starts and stops streaming of the program
 * text, and sends step or jog moves. Replies arrive on the serial port's own thread and are
 * handled in one of two modes chosen by SendButtonON. While a program is streaming, each complete
 * line is logged and passed on so an "ok" can release the next command. Otherwise the handler acts
 * as a live monitor that tracks the run state, limit settings, position and captured corner
 * points. receivedDataBuffer, the offset fields and iGrbl carry state from one receive event to
 * the next.
 */
using SOLBENEX;
using netDxf;
using netDxf.Blocks;
using netDxf.Entities;
using netDxf.Objects;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static netDxf.Entities.HatchBoundaryPath;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        //////////////
        //受信イベント
        //////////////
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            // Runs on the serial port's worker thread, so every control access goes through
            // this.Invoke. Invoke is synchronous, so the serial thread waits until the UI has run
            // each delegate. That is also why a lambda that captures completeData sees the value
            // it had at the time of the call. Text with no line ending stays in receivedDataBuffer
            // until a later event completes it.
            try
            {
                // Takes whatever bytes have arrived. A single Grbl reply may be split across
                // several events, or several replies may arrive together, so the text is first
                // added to the buffer and only complete lines are used.
                string grblReceivedData = serialPort.ReadExisting();
                string completeData="";
                receivedDataBuffer.Append(grblReceivedData);

                int newlineIndex;

                // Streaming mode (set by SendButton_Click) handles replies one line at a time,
                // because each "ok" has to be matched to one sent command.
                if (SendButtonON)
                {//リアルタイム監視はしない
                    while (receivedDataBuffer.ToString().Contains("\r\n"))
                    {
                        // Example: with a buffer of "ok\r\nok\r\n<Id", the first pass takes "ok"
                        // and leaves "ok\r\n<Id". The second pass takes "ok" and leaves "<Id", and
                        // the loop stops.
                        newlineIndex = receivedDataBuffer.ToString().IndexOf("\r\n");
                        completeData = receivedDataBuffer.ToString().Substring(0, newlineIndex);
                        // The + 2 also removes the "\r\n" pair itself, so the next search starts
                        // at the following reply.
                        receivedDataBuffer.Remove(0, newlineIndex + 2);

                        this.Invoke(new Action(() =>
                        {
                            // The history keeps at most MaxHistory entries and drops the oldest
                            // first. The text box is rebuilt from the whole queue each time, so it
                            // never grows past that limit.
                            receiveHistory.Enqueue(completeData + "\r\n");
                            while (receiveHistory.Count > MaxHistory) receiveHistory.Dequeue();
                            textBoxGrblRe.Text = string.Join("",receiveHistory);

                            //スクロール位置を最下部に移動
                            textBoxGrblRe.SelectionStart = textBoxGrblRe.Text.Length;
                            textBoxGrblRe.ScrollToCaret();
                        }));

                        // ► 処理開始
                        ProcessGrblResponse(completeData);

                        // ALARMの場合は詳細処理
                        if (completeData.StartsWith("ALARM"))
                        {
                            this.Invoke(new Action(() =>
                            {
                                // The alarm line is sent to ParseAlarmCode. A line such as
                                // "ALARM:1" gives code 1, and its text comes from
                                // GetGrblAlarmDescription.
                                int alarmCode = ParseAlarmCode(completeData);
                                string alarmDesc = GetGrblAlarmDescription(alarmCode);

                                MessageBox.Show(
                                    completeData + "\n" + alarmDesc + "\n\n$X を送信して復旧して下さい。",
                                    "ALARM 検出",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning
                                );
                                buttonSX.ForeColor = Color.Red;
                                buttonSX.Font = new Font(buttonSX.Font, FontStyle.Bold);
                                labelAlarm.Visible = true;
                            }));
                            // Returning here ends this event. Lines still in the buffer are
                            // handled when more data arrives.
                            return;
                        }
                        else if (completeData.StartsWith("error"))
                        {
                            this.Invoke(new Action(() =>
                            {
                                // An error line is decoded with the error table. For "error:20"
                                // the code is 20.
                                int alarmCode = ParseAlarmCode(completeData);
                                string alarmDesc = GetGrblErrorDescription(alarmCode);

                                MessageBox.Show(
                                    completeData + "\n" + alarmDesc +
                                    "\n\n",
                                    "error 検出",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning
                                );
                            }));
                            return;
                        }
                    }

                }
                else
                {//リアルタイム監視

                    // 完全なメッセージをUIに出力
                    if (receivedDataBuffer.ToString().Contains("\r\n"))
                    {
                        // Example: a buffer of "ok\r\n<Idle|MPos:1.000,2.000,0.000>\r\n<Ru"
                        // becomes a chunk ending at the last "\r\n", and "<Ru" stays in the
                        // buffer. If no line ending has arrived yet, completeData stays empty and
                        // none of the checks below match.
                        completeData = receivedDataBuffer.ToString();
                        receivedDataBuffer.Clear();
                        receivedDataBuffer.Append(completeData.Substring(completeData.LastIndexOf("\r\n") + 2));   // 続く応答の途中は次回へ残す
                        completeData = completeData.Substring(0, completeData.LastIndexOf("\r\n") + 2);

                        this.Invoke(new Action(() =>
                        {
                            receiveHistory.Enqueue(completeData);
                            while (receiveHistory.Count > MaxHistory) receiveHistory.Dequeue();
                            textBoxGrblRe.Text = string.Join("", receiveHistory);

                            //スクロール位置を最下部に移動
                            textBoxGrblRe.SelectionStart = textBoxGrblRe.Text.Length;
                            textBoxGrblRe.ScrollToCaret();
                        }));
                    }

                    // JogMode is set while a report says Jog, and cleared once a report says Hold
                    // or Idle. It is left unchanged for any other state.
                    if (completeData.Contains("Jog")) JogMode = true;
                    else if (completeData.Contains("Hold") || completeData.Contains("Idle")) JogMode = false;


                    // "$20=1" or "$20=0" appears when the settings list ($$) is printed. The two
                    // limit buttons are coloured to match, and buttonSH is enabled only while $20
                    // reports 1.
                    if (completeData.Contains("$20=1"))
                    {
                        this.Invoke(new Action(() =>
                        {
                            bLimitOFF.BackColor = SystemColors.Control;
                            bLimitON.BackColor = Color.GreenYellow;
                            buttonSH.Enabled = true;
                        }));
                    }
                    else if (completeData.Contains("$20=0"))
                    {
                        this.Invoke(new Action(() =>
                        {
                            bLimitON.BackColor = SystemColors.Control;
                            bLimitOFF.BackColor = Color.GreenYellow;
                            buttonSH.Enabled = false;
                        }));
                    }

                    // While the machine reports Run, each report triggers another "?" status
                    // query. This keeps position reports coming until the state changes. The
                    // return skips the rest of the checks for that chunk, including position
                    // parsing. WriteLine adds the port's NewLine, "\n".
                    if (completeData.Contains("Run"))
                    {
                        serialPort.WriteLine("?");
                        return;
                    }
                    //アラーム状態応答
                    if (completeData.StartsWith("ALARM"))
                    {
                        // In this mode an alarm is not shown to the user. "$X" is sent through
                        // GrblTextSend straight away. StartsWith only matches when the chunk
                        // itself begins with "ALARM".
                        GrblTextSend("$X");
                        return;
                    }
                    else if (completeData.StartsWith("error"))
                    {
                        this.Invoke(new Action(() =>
                        {
                            int alarmCode = ParseAlarmCode(completeData);
                            string alarmDesc = GetGrblErrorDescription(alarmCode);

                            MessageBox.Show(
                                completeData + "\n" + alarmDesc +
                                "\n\n",
                                "error 検出",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning
                            );
                        }));
                        return;
                    }



                    // ステータスレポート応答 (例: <Idle|WPos:0.000,0.000,0.000>)
                    //MPos:-223.343,-38.596,0.000|Bf:35,1023|FS:0,0|Ov:100,100,100|WCO:-223.343,-38.596,0.000

                    if (completeData.Contains("MPos:"))
                    {
                        // A status report such as "<Idle|MPos:-223.343,-38.596,0.000|FS:0,0>"
                        // splits on '|' so that the MPos field can be found wherever it sits in
                        // the report.
                        var parts = completeData.Split('|');
                        foreach (var part in parts)
                        {
                            if (part.StartsWith("MPos:"))
                            {
                                string posPart = part.Replace("MPos:", "");
                                string[] pos = posPart.Split(',');

                                // At least three comma fields are needed, but only X and Y are
                                // parsed. The Z field, and any trailing ">" or line break on it,
                                // is never read. A number that float.Parse cannot read throws and
                                // ends in the catch at the bottom.
                                if (pos.Length >= 3)
                                {
                                    fGrblMachineX = float.Parse(pos[0]);
                                    fGrblMachineY = float.Parse(pos[1]);

                                    //初回（フォーム起動直後かどうか）
                                    if (FormFirstCheck)
                                    {
                                        // The first report after start-up sets the offset to the
                                        // current machine position. The displayed X and Y
                                        // therefore start at 0.000. Example: offset X -223.343,
                                        // and a later MPos X of -213.343, shows "X:10.000".
                                        fGrblOffsetX = float.Parse(pos[0]);
                                        fGrblOffsetY = float.Parse(pos[1]);
                                        serialPort.WriteLine("?"); //オフセットで赤くなってしまうので…
                                        FormFirstCheck = false;
                                    }

                                    this.Invoke(new Action(() =>
                                    {
                                        // With G92checkON the display is relative to the stored
                                        // offset. Without it the raw machine value is shown with a
                                        // "*" prefix.
                                        if (G92checkON)
                                        {
                                            tGrblX.Text = $"X:{fGrblMachineX - fGrblOffsetX:F3}";
                                            tGrblY.Text = $"Y:{fGrblMachineY - fGrblOffsetY:F3}";
                                        }
                                        else
                                        {
                                            tGrblX.Text = $"*X:{fGrblMachineX:F3}";
                                            tGrblY.Text = $"*Y:{fGrblMachineY:F3}";
                                        }
                                    }));
                                }
                            }
                        }

                        // iGrbl chooses which corner pair receives the offset-adjusted position: 1
                        // fills fURX/fURY, 2 fills fULX/fULY, 3 fills fDLX/fDLY and 4 fills
                        // fDRX/fDRY. Any other value stores nothing.
                        if (iGrbl == 1)
                        {
                            fURX = fGrblMachineX - fGrblOffsetX;
                            fURY = fGrblMachineY - fGrblOffsetY;
                        }
                        else if (iGrbl == 2)
                        {
                            fULX = fGrblMachineX - fGrblOffsetX;
                            fULY = fGrblMachineY - fGrblOffsetY;
                        }
                        else if (iGrbl == 3)
                        {
                            fDLX = fGrblMachineX - fGrblOffsetX;
                            fDLY = fGrblMachineY - fGrblOffsetY;
                        }
                        else if (iGrbl == 4)
                        {
                            fDRX = fGrblMachineX - fGrblOffsetX;
                            fDRY = fGrblMachineY - fGrblOffsetY;
                        }
                        // ScaleCheck runs only when a corner was just stored.
                        if (iGrbl > 0)ScaleCheck();

                        // Resetting iGrbl to -1 means one request captures one corner. Later
                        // reports only refresh the display.
                        iGrbl = -1;
                        this.Invoke(new Action(() =>
                        {
                            // The upper pair (UL / UR) and lower pair (DL / DR) are shown with two
                            // decimals, including corners not yet captured.
                            labeGrblU.Text = $"{fULX:F2},{fULY:F2} / {fURX:F2},{fURY:F2}";
                            labeGrblD.Text = $"{fDLX:F2},{fDLY:F2} / {fDRX:F2},{fDRY:F2}";
                        }));
                    }
                    else if (completeData.Contains("WPos:"))  //WPosは現在位置そのまま
                    {


                        // The WPos branch is used only when the report has no "MPos:" field. It
                        // follows the same field split as the MPos branch.
                        var parts = completeData.Split('|');
                        foreach (var part in parts)
                        {
                            if (part.StartsWith("WPos:"))
                            {
                                string posPart = part.Replace("WPos:", "");
                                string[] pos = posPart.Split(',');

                                if (pos.Length >= 3)
                                {
                                    // These values are stored in the same machine-position fields,
                                    // but no offset is subtracted later, so the display and the
                                    // corners use the work position as reported.
                                    fGrblMachineX = float.Parse(pos[0]);
                                    fGrblMachineY = float.Parse(pos[1]);

                                    this.Invoke(new Action(() =>
                                    {
                                        if (G92checkON)
                                        {
                                            tGrblX.Text = $"X:{fGrblMachineX:F3}";
                                            tGrblY.Text = $"Y:{fGrblMachineY:F3}";
                                        }
                                        else
                                        {
                                            tGrblX.Text = $"*X:{fGrblMachineX:F3}";
                                            tGrblY.Text = $"*Y:{fGrblMachineY:F3}";
                                        }
                                    }));
                                }
                            }
                        }


                        // Same corner selection as the MPos branch, but the values are stored
                        // without subtracting fGrblOffsetX/fGrblOffsetY.
                        if (iGrbl == 1)
                        {
                            fURX = fGrblMachineX;
                            fURY = fGrblMachineY;
                        }
                        else if (iGrbl == 2)
                        {
                            fULX = fGrblMachineX;
                            fULY = fGrblMachineY;
                        }
                        else if (iGrbl == 3)
                        {
                            fDLX = fGrblMachineX;
                            fDLY = fGrblMachineY;
                        }
                        else if (iGrbl == 4)
                        {
                            fDRX = fGrblMachineX;
                            fDRY = fGrblMachineY;
                        }
                        if (iGrbl > 0) ScaleCheck();

                        iGrbl = -1;
                        this.Invoke(new Action(() =>
                        {
                            labeGrblU.Text = $"{fULX:F2},{fULY:F2} / {fURX:F2},{fURY:F2}";
                            labeGrblD.Text = $"{fDLX:F2},{fDLY:F2} / {fDRX:F2},{fDRY:F2}";
                        }));
                    }


                }//リアルタイム監視
            }
            catch (Exception ex)
            {
                // Any failure while reading or parsing, in either mode, is reported here. Text
                // read before the failure may remain in receivedDataBuffer.
                this.Invoke(new Action(() =>
                {
                    MessageBox.Show("受信エラー: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }));
            }
        }

        //アラームの詳細です。
        private int ParseAlarmCode(string data)
        {
            // ALARM:1 から 1 を取り出す
            string[] parts = data.Split(':');
            // Splits on ':', so "ALARM:1" gives ["ALARM", "1"] and returns 1, and "error:20"
            // returns 20. A line with no colon, or with text that is not a whole number after it,
            // returns -1. That value then falls to the default text in both description tables.
            if (parts.Length >= 2 && int.TryParse(parts[1], out int code))
            {
                return code;
            }
            return -1; // 不明
        }

        //alarm　詳細
        private string GetGrblAlarmDescription(int code)
        {
            // Maps alarm codes 1 to 9 to text. Any other value, including -1 from ParseAlarmCode,
            // gets the default message.
            switch (code)
            {
                case 1: return "ハードリミット：リミットスイッチに衝突";
                case 2: return "ソフトリミット：範囲を超える移動指令";
                case 3: return "ホーミング時、ホーミングスイッチが不明";
                case 4: return "ホーミング時に必要な軸が未設定（$23など）";
                case 5: return "ホーミングが中断";
                case 6: return "プローブが所定距離内で未反応";
                case 7: return "スピンドルがセーフティドアで停止されたままです。";
                case 8: return "機械がリセットされました。再起動または異常。";
                case 9: return "$Xで解除後、$Hでホーミングが必要です。";
                default: return "不明なアラームコードです。";
            }
        }

        //error　詳細
        private string GetGrblErrorDescription(int code)
        {
            // Maps error codes to text. Codes not listed, such as 18, 19 or 23, and -1, get the
            // default message.
            switch (code)
            {
                case 1: return "無効なGコード（存在しない命令など）。";
                case 2: return "数値形式が無効（例：X10.0.1などの誤記）。";
                case 3: return "Gコード構文が不正（必要な値が不足）。";
                case 4: return "不正なコマンドが検出されました（構文エラー）。";
                case 5: return "ホーミング機能が無効なのに $H を送信しました。";
                case 6: return "値が許容範囲を超えています。";
                case 7: return "現在の状態では実行できません（動作中など）。";
                case 8: return "受信バッファがオーバーフローしました。";
                // Code 9 also turns buttonSX red as a side effect. Both callers run this inside
                // this.Invoke, so the control is changed on the UI thread.
                case 9: 
                    buttonSX.ForeColor = Color.Red; 
                    return "ジョグコマンドの形式が不正です。\n(マシンロック中：$X必要？)";
                case 10: return "マシンはロックされています。$X でロック解除して下さい。";
                case 11: return "ステップパルス時間が短すぎます。";
                case 12: return "ステップパルス遅延が無効です。";
                case 13: return "制御ピンの設定に誤りがあります。";
                case 14: return "設定値が許容範囲外です。";
                case 15: return "EEPROMの読み書きに失敗しました。";
                case 16: return "円弧命令が長すぎてモーションバッファを超えました。";
                case 17: return "設定の保存に失敗しました（フラッシュ書き込みエラー）。";

                case 20: return "サポートされていないGコードです（例：G80など）。";
                case 21: return "必要な軸の値が不足しています。";
                case 22: return "フィードレート（F値）が設定されていません。";
                case 24: return "指定された円弧距離が短すぎます。";
                case 25: return "円弧半径が無効（計算上矛盾）。";
                case 26: return "直線補間で数値誤差が大きすぎます。";
                case 27: return "ホーミング前にマシンがロックされています。";
                case 30: return "無効な軸が指定されました（例：A,B,C軸などGRBL非対応軸）。";
                case 31: return "プローブが早すぎに反応しました（ノイズなど）。";
                case 33: return "G2/G3 円弧の I, J, R 指定が数学的に無効です。";
                case 34: return "無効なスピンドル速度（範囲外または未設定）。";
                case 36: return "プロービングに失敗（スイッチが反応しませんでした）。";
                default: return "未定義または不明なエラーコードです。";
            }
        }

        // StopButton の表示状態を安全に切り替えるヘルパー
        private void SetStopButtonVisible(bool visible)
        {
            // Can be called from any thread. Off the UI thread the change is marshalled through
            // StopButton.Invoke, and on the UI thread it is applied directly.
            if (StopButton.InvokeRequired)
            {
                StopButton.Invoke(new Action(() => StopButton.Visible = visible));
            }
            else
            {
                StopButton.Visible = visible;
            }
        }


        // "ok" 応答を受けたら次の行を送る
        private void ProcessGrblResponse(string response)
        {
            // Called for each complete line in streaming mode. A line containing "ok" triggers
            // SendNextCommand, so sending moves forward one reply at a time.
            if (response.Contains("ok"))
            {
                SendNextCommand();
            }
            else if (response.Contains("error"))
            {
                this.Invoke(new Action(() =>
                {
                }));
            }
        }


        //$22もセットにしました。
        private void bLimitON_Click(object sender, EventArgs e)
        {

            // The three settings go out in one call, separated by "\r\n". After 200 ms "$$" asks
            // for the settings list. In monitoring mode its "$20=1" line recolours the limit
            // buttons and enables buttonSH through the receive handler. The Sleep blocks the UI
            // thread.
            GrblTextSend("$22=1\r\n$21=1\r\n$20=1");
            System.Threading.Thread.Sleep(200);
            GrblTextSend("$$");

        }

        /// <summary>
        /// Empties the pending lines and commandQueue and clears isSending, so there are no more
        /// lines to send. It then sends "M5". Commands already received by Grbl still run, as the
        /// message says. buttonSG and buttonQ, disabled when sending started, are enabled again.
        /// </summary>
        private void StopButton_Click(object sender, EventArgs e)
        {
            lines = new string[0];
            commandQueue.Clear();
            isSending = false;
            SetStopButtonVisible(false);
            GrblTextSend("M5"); 
            MessageBox.Show(
                $"送信の中止を指令しました。\r\n" +
                $"Grbl内のデータが空になるまで\r\nお待ちください。<（＿ ＿）>",
                "情報",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );
            buttonSG.Enabled = true;
            buttonQ.Enabled = true;
        }

        //送信ボタン
        private void SendButton_Click(object sender, EventArgs e)
        {
            // Does nothing when the program text is empty or only whitespace.
            if (string.IsNullOrWhiteSpace(textBox1.Text)) return;

            DialogResult result;

            // A G41 or G42 outside comments can first be turned into plain coordinate moves by
            // OffsetNCProgram, using the amount in F1tOfset.
            if (ContainsG41G42OutsideComments())
            {

                // テキストボックスに径補正があったら変換するか確認
                DialogResult dialogResult = MessageBox.Show(
                    "テキストボックスの径補正（G41、G42）を\n座標指令に変換しますか？",
                    "確認",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // 径補正を座標指令に変換
                if (dialogResult == DialogResult.Yes)
                {
                    string ncText = textBox1.Text;
                    // TryParse checks the amount first, so the Parse on the next line reads the
                    // same text and does not throw.
                    if (!float.TryParse(F1tOfset.Text, out _)) { MessageBox.Show("レーザ照射の補正量には数値を入力してください。", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
                    float offsetAmount = float.Parse(F1tOfset.Text);
                    textBox1.Text = OffsetNCProgram(ncText, offsetAmount);
                }
                else MessageBox.Show("径補正 G41 G42は送信しても 無視されます。");
            }

            result = MessageBox.Show(
               "レーザ加工機にテキストボックスのデータを送信しますか？",
               "確認",
               MessageBoxButtons.YesNo,
               MessageBoxIcon.Question);
            // SendButtonON is set before SendTextData, so the receive handler is already in
            // line-by-line mode when the first "ok" comes back. buttonSG and buttonQ stay disabled
            // until StopButton_Click enables them again.
            if (result == DialogResult.Yes)
            {
                SendButtonON = true;
                buttonSG.Enabled = false;
                buttonQ.Enabled = false;
                SendTextData();
                LaserON = false;
                buttonM3.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Removes every "( ... )" comment, changes the text to upper case, and then looks for
        /// "G41" or "G42". Example: "G1X10(G41 test)" becomes "G1X10" and gives false, while "g41
        /// d1" gives true. An unclosed "(" is not removed, because the pattern needs a closing ")".
        /// </summary>
        private bool ContainsG41G42OutsideComments()
        {
            // テキストボックスの内容を文字列として取得
            string text = textBox1.Text;

            // コメント部分（( ... )で囲まれた部分）を取り除く正規表現
            string textWithoutComments = Regex.Replace(text, @"\([^)]*\)", "");

            // 取得した文字列を大文字に変換
            string upperText = textWithoutComments.ToUpper();

            // G41 または G42 が含まれていれば true を返す
            bool contains = upperText.Contains("G41") || upperText.Contains("G42");
            return contains;
        }

        //G92リセット
        private void buttonG92_Click(object sender, EventArgs e)
        {
            // The G92 work-offset handling is in G92set.
            G92set();
  
        }

        //接続
        private void ConnectButton_Click(object sender, EventArgs e)
        {
            // Returns at once when a port is already open, so a second click does not create a
            // second SerialPort.
            try
            {
                if (serialPort != null && serialPort.IsOpen)
                {
                    return;
                }

                // Uses 115200 baud, 8 data bits, no parity, one stop bit and no flow control, with
                // DTR raised. NewLine "\n" means WriteLine ends each command with a line feed.
                // Grbl replies end in "\r\n", which the receive handler splits on.
                serialPort = new SerialPort
                {
                    PortName = comboBoxSerialPorts.SelectedItem as string,
                    BaudRate = 115200,
                    Parity = Parity.None,
                    DataBits = 8,
                    StopBits = StopBits.One,
                    Handshake = Handshake.None,//明示的に「フロー制御なし」にする。
                    DtrEnable = true,
                    NewLine = "\n",    // Grblも\r\nで返すのでOK \r(Control-M)を「\n」(Control-J)に 　Arduino UNOとのやり取り
                    Encoding = System.Text.Encoding.ASCII
                };

                // Removing the handler before adding it keeps it attached exactly once on this new
                // instance.
                serialPort.DataReceived -= new SerialDataReceivedEventHandler(SerialPort_DataReceived); // ★ 二重登録防止。
                serialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);

                try
                {
                    serialPort.Open();
                    System.Threading.Thread.Sleep(500);
                    string initialData = serialPort.ReadExisting();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("このポートに接続できませんでした。\n" + ex.Message, "接続エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // If Open fails, the user sees the reason and no control is enabled.
                    return; // 接続に失敗したら、ボタンの状態はそのまま
                }

                // ボタンの切り替え
                DisconnectButton.Visible = true;
                connectButton.Visible = false;

                // コンボボックスの無効化
                comboBoxSerialPorts.Enabled = false;
                // These controls stay enabled only while a port is open. DisconnectButton_Click
                // disables them again.
                sendButton.Enabled = true; 
                tGrblX.Visible = true;
                tGrblY.Visible = true;
                checkBoxUL.Enabled = true;
                checkBoxUR.Enabled = true;
                checkBoxDL.Enabled = true;
                checkBoxDR.Enabled = true;
                // 他のコントロールの有効化

                buttonSG.Enabled = true;
                buttonQ.Enabled = true;
                textBoxGrblRe.Enabled = true;
                buttonCr.Enabled = true;
                buttonSS.Enabled = true;
                buttonSH.Enabled = true;
                buttonG92.Enabled = true;
                buttonUL.Enabled = true;
                buttonUp.Enabled = true;
                buttonL.Enabled = true;
                buttonDL.Enabled = true;
                buttonDown.Enabled = true;
                buttonDR.Enabled = true;
                buttonR.Enabled = true;
                buttonUR.Enabled = true;
                label14.Enabled = true;
                label15.Enabled = true;
                label24.Enabled = true;
                vScrollBar1.Enabled = true;
                textBoxMoveLength.Enabled = true;
                label7.Enabled = true;
                textBoxLaserOutput.Enabled = true;
                buttonM3.Enabled = true;
                buttonM5.Enabled = true;
                checkBox1.Enabled = true;

                // Lime marks the G92 and direction buttons as active. Disconnecting sets them back
                // to LightGray.
                buttonG92.BackColor = Color.Lime;
                buttonUL.BackColor = Color.Lime;
                buttonUp.BackColor = Color.Lime;
                buttonL.BackColor = Color.Lime;
                buttonDL.BackColor = Color.Lime;
                buttonDown.BackColor = Color.Lime;
                buttonDR.BackColor = Color.Lime;
                buttonR.BackColor = Color.Lime;
                buttonUR.BackColor = Color.Lime;
                labelSend.Enabled = true;
                buttonSX.Enabled = true;
                checkBoxJogON.Enabled = true;
                bLimitON.Enabled = true;
                bLimitOFF.Enabled = true;

                // Waits on the UI thread before talking to Grbl. "$$" then asks for settings,
                // which drives the limit-button colours, and "$X" clears any lock.
                System.Threading.Thread.Sleep(1800); //GRBLの起動&応答までちょっとかかる…
                GrblTextSend("$$");
                GrblTextSend("$X");
            }
            catch (UnauthorizedAccessException ex)
            {
                // The specific catches give a clearer message for access and I/O failures. The
                // last catch handles everything else.
                MessageBox.Show("ポートへのアクセス権がありません: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (IOException ex)
            {
                MessageBox.Show("ポートエラー: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("接続エラー: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //切断
        private void DisconnectButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Disconnecting is refused while SendButtonON is set, so a program being streamed
                // is not cut off.
                if (SendButtonON)
                {
                    MessageBox.Show($"送信を停止してから切断してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (serialPort != null && serialPort.IsOpen)
                {
                    // The handler is detached before the close, so no new receive events start
                    // during shutdown.
                    serialPort.DataReceived -= new SerialDataReceivedEventHandler(SerialPort_DataReceived);
                    // 受信処理が UI の Invoke で待っている間に UI スレッドで閉じると互いに待って止まるので、別スレッドで閉じ、その間も UI を回す
                    System.Threading.Tasks.Task closing = System.Threading.Tasks.Task.Run(() => serialPort.Close());
                    while (!((IAsyncResult)closing).AsyncWaitHandle.WaitOne(10)) Application.DoEvents();
                    closing.GetAwaiter().GetResult();   // 失敗はポート自身の例外のまま伝える
                    // Setting serialPort to null makes the next ConnectButton_Click build a fresh
                    // port.
                    serialPort.Dispose();
                    serialPort = null; // 解放後に null にセット

                    // ボタンの切り替え
                    DisconnectButton.Visible = false;
                    connectButton.Visible = true;

                    // コンボボックスの有効化
                    comboBoxSerialPorts.Enabled = true;
                    // 他のコントロールの無効化
                    sendButton.Enabled = false;

                    tGrblX.Visible = false;
                    tGrblY.Visible = false;
                    checkBoxUL.Enabled = false;
                    checkBoxUR.Enabled = false;
                    checkBoxDL.Enabled = false;
                    checkBoxDR.Enabled = false;
                    // The offsets go back to zero and G92checkON is cleared, so a later connection
                    // starts from raw coordinates.
                    fGrblOffsetX = 00;
                    fGrblOffsetY = 00;
                    G92checkON = false;
                    groupBox2.Enabled = false;
                    buttonG00X0Y0.Enabled = false;
                    buttonSG.Enabled = false;
                    buttonQ.Enabled = false;
                    textBoxGrblRe.Enabled = false;
                    buttonCr.Enabled = false;
                    buttonSS.Enabled = false;
                    buttonSH.Enabled = false;
                    buttonG92.Enabled = false;
                    buttonUL.Enabled = false;
                    buttonUp.Enabled = false;
                    buttonL.Enabled = false;
                    buttonDL.Enabled = false;
                    buttonDown.Enabled = false;
                    buttonDR.Enabled = false;
                    buttonR.Enabled = false;
                    buttonUR.Enabled = false;
                    label14.Enabled = false;
                    label15.Enabled = false;
                    label24.Enabled = false;
                    vScrollBar1.Enabled = false;
                    textBoxMoveLength.Enabled = false;
                    label7.Enabled = false;
                    textBoxLaserOutput.Enabled = false;
                    buttonM3.Enabled = false;
                    buttonM5.Enabled = false;
                    checkBox1.Enabled = false;
                    // Jog mode is switched off, and each direction and stop highlight is reset, so
                    // no jog state remains after disconnecting.
                    checkBoxJogON.Checked = false;
                    buttonSTOP.ForeColor = SystemColors.ControlText;
                    buttonUL.ForeColor = SystemColors.ControlText;
                    buttonUp.ForeColor = SystemColors.ControlText;
                    buttonUR.ForeColor = SystemColors.ControlText;
                    buttonL.ForeColor = SystemColors.ControlText;
                    buttonR.ForeColor = SystemColors.ControlText;
                    buttonDL.ForeColor = SystemColors.ControlText;
                    buttonDown.ForeColor = SystemColors.ControlText;
                    buttonDR.ForeColor = SystemColors.ControlText;
                    buttonG92.BackColor = Color.LightGray;
                    buttonUL.BackColor = Color.LightGray;
                    buttonUp.BackColor = Color.LightGray;
                    buttonL.BackColor = Color.LightGray;
                    buttonDL.BackColor = Color.LightGray;
                    buttonDown.BackColor = Color.LightGray;
                    buttonDR.BackColor = Color.LightGray;
                    buttonR.BackColor = Color.LightGray;
                    buttonUR.BackColor = Color.LightGray;
                    buttonG00X0Y0.BackColor = Color.LightGray;
                    buttonCenterGo.BackColor = Color.LightGray;
                    labelSend.Enabled = false;
                    buttonSX.Enabled = false;
                    buttonSTOP.BackColor = Color.LightGray;
                    buttonSX.ForeColor = SystemColors.ControlText;
                    checkBoxJogON.Enabled = false;
                    bLimitON.BackColor = SystemColors.Control;
                    bLimitOFF.BackColor = SystemColors.Control;

                }
                else
                {
                    MessageBox.Show("接続されていません。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("切断エラー: " + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //ジョグ移動左上
        private void buttonUL_Click(object sender, EventArgs e)
        {
            // Move length is read from textBoxMoveLength. Values above 50, below 0, or text that
            // cannot be parsed become 10, and the box is rewritten as "10.0". The format "0.0##"
            // keeps one to three decimals, so 2.5 shows as "2.5" and 0.1234 as "0.123".
            float mLengs;
            try
            {
                mLengs = float.Parse(textBoxMoveLength.Text);
                if (mLengs > 50 || mLengs < 0) { mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##"); }
            }
            catch
            {
                mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##");
            }

            // Step mode: G91 makes the move relative. The move uses G00 when the laser is off, or
            // G01 at F1000 when LaserON is set, so a move with the laser on runs at a set feed.
            if (!checkBoxJogON.Checked)
            {
                if (!LaserON) GrblTextSend("G91G00X-" + mLengs.ToString("0.0##") + "Y" + mLengs.ToString("0.0##") + "?");
                else GrblTextSend("G91G01X-" + mLengs.ToString("0.0##") + "Y" + mLengs.ToString("0.0##") + "F1000?");
                GrblSendCheck();
            }
            else
            {
                //ジョグ実験
                if (bJogON) GrblTextSend("!");

                // Jog mode: if a jog is already running, "!" (feed hold) is sent first. The feed
                // rate then comes from JogFeed.
                float fFeed = JogFeed();

                // bJogON marks a running jog. Laser controls and the jog checkbox are locked so
                // they cannot change while the jog runs.
                bJogON = true; 
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;

                // Only the pressed direction is highlighted. The other seven are set back to
                // normal text colour.
                buttonUL.ForeColor = Color.GreenYellow;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;

                // Up-left moves X negative and Y positive. Example: a length of 10 and a feed of
                // 500 give "$J=G91X-10.0Y10.0F500".
                GrblTextSend($"$J=G91X{-mLengs:0.0##}Y{mLengs:0.0##}F{fFeed:0.###}");//呼び出し元で?は必要
            }
        }

        //ジョグ移動上
        private void buttonUp_Click(object sender, EventArgs e)
        {
            // Uses the same length rule as the other direction buttons: 0 to 50 is accepted, and
            // anything else becomes 10.
            float mLengs;
            try
            {
                mLengs = float.Parse(textBoxMoveLength.Text);
                if (mLengs > 50 || mLengs < 0) { mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##"); }
            }
            catch
            {
                mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##");
            }

            // Step mode moves only Y, by the length in the positive direction. It uses G00, or G01
            // at F1000 when the laser is on.
            if (!checkBoxJogON.Checked)
            {
                if (!LaserON) GrblTextSend("G91G00Y" + mLengs.ToString("0.0##"));
                else GrblTextSend("G91G01Y" + mLengs.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else
            {
                //ジョグ実験
                if (bJogON) GrblTextSend("!");

                // A running jog is first held with "!", and the feed rate is then taken from
                // JogFeed.
                float fFeed = JogFeed();

                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;

                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = Color.GreenYellow;
                buttonUR.ForeColor = SystemColors.ControlText;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;

                // Up moves only Y, in the positive direction. Example: length 5 with feed 300
                // gives "$J=G91Y5.0F300".
                GrblTextSend($"$J=G91Y{mLengs:0.0##}F{fFeed:0.###}");//呼び出し元で?は必要
            }
        }

        //ジョグ移動右上
        private void buttonUR_Click(object sender, EventArgs e)
        {
            // Uses the same length rule: values from 0 to 50 are kept, and anything else becomes
            // 10.
            float mLengs;
            try
            {
                mLengs = float.Parse(textBoxMoveLength.Text);
                if (mLengs > 50 || mLengs < 0) { mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##"); }
            }
            catch
            {
                mLengs = 10; textBoxMoveLength.Text = mLengs.ToString("0.0##");
            }

            // Step mode moves X and Y both positive by the same length. It uses G00, or G01 at
            // F1000 when the laser is on.
            if (!checkBoxJogON.Checked)
            {
                if (!LaserON) GrblTextSend("G91G00X" + mLengs.ToString("0.0##") + "Y" + mLengs.ToString("0.0##"));
                else GrblTextSend("G91G01X" + mLengs.ToString("0.0##") + "Y" + mLengs.ToString("0.0##") + "F1000");
                GrblSendCheck();
            }
            else
            {
                //ジョグ実験
                if (bJogON) GrblTextSend("!");

                // As in the other jog buttons, any running jog is held with "!" first, and the
                // feed rate comes from JogFeed.
                float fFeed = JogFeed();

                bJogON = true;
                buttonSTOP.ForeColor = Color.GreenYellow;
                checkBoxJogON.Enabled = false;
                buttonM3.Enabled = false;
                buttonM5.Enabled = false;
                textBoxLaserOutput.Enabled = false;

                buttonUL.ForeColor = SystemColors.ControlText;
                buttonUp.ForeColor = SystemColors.ControlText;
                buttonUR.ForeColor = Color.GreenYellow;
                buttonL.ForeColor = SystemColors.ControlText;
                buttonR.ForeColor = SystemColors.ControlText;
                buttonDL.ForeColor = SystemColors.ControlText;
                buttonDown.ForeColor = SystemColors.ControlText;
                buttonDR.ForeColor = SystemColors.ControlText;

                // Up-right moves X and Y both positive. Example: length 10 with feed 500 gives
                // "$J=G91X10.0Y10.0F500".
                GrblTextSend($"$J=G91X{mLengs:0.0##}Y{mLengs:0.0##}F{fFeed:0.###}");//呼び出し元で?は必要
            }
        }
    }
}
