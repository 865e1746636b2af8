/*
 * Opens files through a dialog or by drag-and-drop onto textBox1, sends each one either to the DXF
 * conversion or drawing path or into textBox1 as program text, and saves textBox1 as code page 932
 * text. Clicks, key presses and text edits run GetTextIfo_Text1, which updates the caret line
 * readout and a text snapshot in text1Copy, and then TextCheng, which may start backgroundWorker1.
 * The worker splits the full text at line breaks into chunks and passes each chunk to
 * NCpFanuc.CommentCut. When the worker finishes, ErrorMessage turns the shared static
 * errorMessageNum into a status message in label3 and resets it to 0, and the drawing is
 * refreshed. Control with keypad plus or minus, or Control with the mouse wheel, changes the
 * textBox1 font size in 0.5 point steps, kept between 1 and 100.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The menu command hands everything to FileOpen, so the menu and any other caller take the
        /// same path.
        /// </summary>
        private void 開くToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileOpen();
        }

        private void FileOpen()
        {
            // Blanking FileName stops the dialog from preselecting the previously opened file.
            this.openFileDialog1.FileName = "";
            try
            {
                // If the dialog is cancelled, the method returns before anything changes, so the
                // previous file name, title and buttonOLsD state all stay as they were.
                if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    this.sDXFfileName = this.openFileDialog1.FileName;
                    // The title shows only the file name part, so a path ending in part.dxf gives
                    // "LGrbl - part.dxf".
                    this.Text = "LGrbl - " + Path.GetFileName(this.sDXFfileName);
                }
                else
                    return;
            }
            catch
            {
                // The message says the file is in use by another process, and the name is then
                // blanked. Execution does not return here; it goes on to FileCheck with the empty
                // name.
                MessageBox.Show(this.sDXFfileName + " は、\n別のプロセスで使用されているため、アクセスできませんでした。");
                this.sDXFfileName = "";
            }
            // buttonOLsD is hidden for every file opened from the menu. Only the drag-and-drop
            // path can show it again.
            this.buttonOLsD.Visible = false;
            // FileCheck's result is kept in fileKind. A value of 2 takes the DXF branch; any other
            // value, including 0 for an unknown file, reads the file as program text. The
            // drag-and-drop handler instead needs exactly 1 before it reads text.
            this.fileKind = FileCheck(this.sDXFfileName);
            if (this.fileKind == 2)
            {
                // Asks yes or no whether to run the conversion on the DXF data. Answering No only
                // draws the DXF through Graphic_OpenTK_DXF.
                DialogResult convertReply = MessageBox.Show("DXFデータに対して、\r\n変換 を実行しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (convertReply == DialogResult.Yes)
                {
                    // bottan1ON is set before the scan so that the next TextChanged on textBox1
                    // takes the full-refresh branch: caret to the end, fresh analysis, then the
                    // flag is cleared.
                    this.bottan1ON = true;
                    // The selected tabs decide which scan runs. tabPage8 in tabControl1 wins
                    // first, then tabPage5 or tabPage6 in tabControl2. If none of them is
                    // selected, no scan runs and bottan1ON stays true until the next text change.
                    if (this.tabControl1.SelectedTab == this.tabPage8)
                        this.Scanning3(null);
                    else if (this.tabControl2.SelectedTab == this.tabPage5)
                        this.Scanning1(null);
                    else if (this.tabControl2.SelectedTab == this.tabPage6)
                        this.Scanning2(null);
                }
                else
                    this.Graphic_OpenTK_DXF();
            }
            else
                this.ReadProgramFile();
        }

        // NC やテキストのファイルを textBox1 に読み込む
        private void ReadProgramFile()
        {
            // The box is cleared before reading, so a failed read leaves it empty instead of
            // holding the previous file. Clearing also raises TextChanged.
            this.textBox1.Clear();
            try
            {
                // Code page 932 is used here and in both save handlers, so text read and saved by
                // this form keeps the same byte encoding.
                StreamReader streamReader = new StreamReader(this.sDXFfileName, Encoding.GetEncoding(932));
                // The whole file is read in one call. Assigning Text raises textBox1_TextChanged,
                // which starts the analysis of the new content.
                this.textBox1.Text = streamReader.ReadToEnd();
                streamReader.Close();
                // Overwrite save becomes available once a file loads. It writes to sSavefileName,
                // not to the file just read, so the first overwrite save still asks for a name
                // through the dialog.
                this.上書き保存ToolStripMenuItem.Enabled = true;
            }
            catch
            {
                // On any read failure the name is blanked and textBox1 stays empty from the Clear
                // above.
                MessageBox.Show(this.sDXFfileName + " は、\n別のプロセスで使用されているため、アクセスできませんでした。");
                this.sDXFfileName = "";
            }
        }

        private void 上書き保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // An empty editor makes overwrite save a silent no-op, while Save As shows a message
            // in the same case.
            if (this.textBox1.Text == "")
                return;
            // With no save target yet, overwrite save behaves like a first Save As. Cancelling the
            // dialog abandons the save.
            if (this.sSavefileName == "")
            {
                // Filter index 1 is .nc, index 2 is .txt and index 3 is all files. The dialog
                // starts on the first entry unless FilterIndex was set.
                this.saveFileDialog1.Filter = "NCファイル (*.nc)|*.nc|テキストファイル (*.txt)|*.txt|すべてのファイル (*.*)|*.*";
                if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
                    this.sSavefileName = this.saveFileDialog1.FileName;
                else
                    return;
            }
            // The try covers both the confirmation and the write, so any exception from opening or
            // writing the file lands in the single catch.
            try
            {
                // The overwrite is confirmed each time, even straight after a name was picked in
                // the dialog above. Choosing Cancel writes nothing.
                if (MessageBox.Show(Path.GetFileName(this.sSavefileName) + " に上書きします。", "上書き確認", MessageBoxButtons.OKCancel) != DialogResult.OK)
                    return;
                // Passing false for append truncates and replaces the file's existing content.
                StreamWriter streamWriter = new StreamWriter(this.sSavefileName, false, Encoding.GetEncoding(932));
                // The using block disposes the writer even if Write throws, so the file handle is
                // released before the catch shows its message.
                using (streamWriter)
                {
                    streamWriter.Write(this.textBox1.Text);
                    streamWriter.Close();
                }
            }
            catch
            {
                // The message suggests using Save As with another name, because the target could
                // not be written.
                MessageBox.Show(Path.GetFileName(this.sSavefileName) + " は、アクセス中のため、上書きに失敗しました。\n名前を付けて保存してください。");
            }
        }

        private void 名前を付けて保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save As reports an empty editor, while overwrite save silently ignores it.
            if (this.textBox1.Text == "")
            {
                MessageBox.Show("保存するデータがありません。");
            }
            else
            {
                this.saveFileDialog1.Filter = "NCファイル (*.nc)|*.nc|テキストファイル (*.txt)|*.txt|すべてのファイル (*.*)|*.*";
                if (this.saveFileDialog1.ShowDialog() != DialogResult.OK)
                    return;
                // The chosen path becomes the overwrite target, so later overwrite saves go to it
                // without showing the dialog again.
                this.sSavefileName = this.saveFileDialog1.FileName;
                // The condition is true when sDXFfileName is empty. With a source file the title
                // reads like "LGrbl - part.dxf->part.nc"; without one it reads "LGrbl - part.nc".
                this.Text = !(this.sDXFfileName != "") ? "LGrbl - " + Path.GetFileName(this.sSavefileName) : "LGrbl - " + Path.GetFileName(this.sDXFfileName) + "->" + Path.GetFileName(this.sSavefileName);
                // The title and the overwrite menu item are updated before the write, so they
                // change even when the write below fails.
                this.上書き保存ToolStripMenuItem.Enabled = true;
                try
                {
                    // Same encoding and truncating mode as overwrite save, so both commands
                    // produce identical bytes for the same text.
                    StreamWriter streamWriter = new StreamWriter(this.sSavefileName, false, Encoding.GetEncoding(932));
                    using (streamWriter)
                    {
                        streamWriter.Write(this.textBox1.Text);
                        streamWriter.Close();
                    }
                }
                catch
                {
                    // The failed name stays in sSavefileName, so a later overwrite save targets
                    // the same file again.
                    MessageBox.Show(Path.GetFileName(this.sSavefileName) + " は、アクセス中のため、保存に失敗しました。");
                }
            }
        }

        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the form goes through its normal closing events, like the window's close
            // button.
            this.Close();
        }

        private void textBox1_DragDrop(object sender, DragEventArgs e)
        {
            // The text is cleared before the drop is processed, which raises TextChanged on an
            // empty box, so the old content is gone even if the drop fails.
            this.textBox1.Text = "";
            try
            {
                // Only the first dropped path is used; any further files in the drop are ignored.
                // If the data holds no file list, the cast or the index throws and the catch runs.
                this.sDXFfileName = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            }
            catch
            {
                // The message shows the name held before the drop, because the assignment in the
                // try did not complete.
                MessageBox.Show(this.sDXFfileName + " は、\n別のプロセスで使用されているため、アクセスできませんでした。");
                this.sDXFfileName = "";
            }
            // The title is set even when the name was blanked. An empty name gives a title of just
            // "LGrbl - ".
            this.Text = "LGrbl - " + Path.GetFileName(this.sDXFfileName);
            // Unlike FileOpen, only a kind of 1 loads text here. Other values besides 2 leave
            // textBox1 empty.
            this.fileKind = FileCheck(this.sDXFfileName);
            if (this.fileKind == 2)
            {
                // Same DXF prompt and tab-based scan choice as in FileOpen. See the note there on
                // bottan1ON.
                DialogResult convertReply = MessageBox.Show("DXFデータに対して、\r\n変換 を実行しますか？", "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (convertReply == DialogResult.Yes)
                {
                    this.bottan1ON = true;
                    if (this.tabControl1.SelectedTab == this.tabPage8)
                        this.Scanning3(null);
                    else if (this.tabControl2.SelectedTab == this.tabPage5)
                        this.Scanning1(null);
                    else if (this.tabControl2.SelectedTab == this.tabPage6)
                        this.Scanning2(null);
                }
                else
                    this.Graphic_OpenTK_DXF();
            }
            else if (this.fileKind == 1)
                this.ReadProgramFile();
            // The two buttons are shown only when LdxfOffset is set. FileOpen, by contrast, always
            // hides buttonOLsD.
            if (this.LdxfOffset == null)
                return;
            this.buttonOLsD.Visible = true;
            this.buttonOLeD.Visible = true;
        }

        private void Form1_SizeChanged(object sender, EventArgs e)
        {
            // gl_first is raised on every resize of the form.
            this.gl_first = true;
        }

        private void textBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Only drags carrying a file list get the Copy effect. Other data gets None, so
            // dropping it does not raise DragDrop.
            e.Effect = e.Data.GetData(DataFormats.FileDrop) == null ? DragDropEffects.None : DragDropEffects.Copy;
        }

        private void textBox1_MouseEnter(object sender, EventArgs e)
        {
            // MouseEnt is one of the two conditions textBox1_MouseWheel checks before it zooms.
            this.MouseEnt = true;
        }

        private void textBox1_MouseLeave(object sender, EventArgs e)
        {
            this.MouseEnt = false;
        }

        private void TextBox1_Click(object sender, EventArgs e)
        {
            // A click can move the caret without changing text, so the line readout and snapshot
            // are recomputed here too.
            this.GetTextIfo_Text1();
            this.TextCheng();
        }

        private void TextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            this.GetTextIfo_Text1();
            // The key-up work is the same as for a click, so arrow-key caret moves also update the
            // readout and may start analysis.
            this.TextCheng();
            // Any key release clears the Control flag. Holding Control and pressing plus again
            // sets it anew in KeyDown, because e.Control is still true.
            this.ContrlButton = false;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // e.Control is true whenever Control is held during any key press, not only when
            // Control itself is pressed.
            if (e.Control)
                this.ContrlButton = true;
            // Keys.Add and Keys.Subtract are the numeric keypad plus and minus. Each press changes
            // the size by 0.5 points and clamps it to between 1 and 100, so 100 plus 0.5 stays at
            // 100 and 1 minus 0.5 stays at 1.
            if (this.ContrlButton && e.KeyCode == Keys.Add)
            {
                this.fTextSize += 0.5f;
                if (this.fTextSize > 100.0)
                    this.fTextSize = 100f;
                if (this.fTextSize < 1.0)
                    this.fTextSize = 1f;
                // A new Font is built each time with the same family and the new size, using the
                // Font constructor's default style and unit.
                this.textBox1.Font = new System.Drawing.Font(this.textBox1.Font.FontFamily, this.fTextSize);
            }
            else if (this.ContrlButton && e.KeyCode == Keys.Subtract)
            {
                this.fTextSize -= 0.5f;
                if (this.fTextSize > 100.0)
                    this.fTextSize = 100f;
                if (this.fTextSize < 1.0)
                    this.fTextSize = 1f;
                // The shrink branch applies the same clamps as the grow branch and then replaces
                // the font the same way.
                this.textBox1.Font = new System.Drawing.Font(this.textBox1.Font.FontFamily, this.fTextSize);
            }
            // The readout is refreshed on every key down, including auto-repeat, before KeyUp does
            // the fuller refresh.
            this.GetTextIfo_Text1();
        }

        private void label1_Click(object sender, EventArgs e)
        {
            // Clicking the line-count label jumps to the end of the text and forces a new
            // analysis.
            this.ShowAllLines();
        }

        public void ShowAllLines()
        {
            // Clearing text1CopyPre makes TextCheng treat the content as changed, so analysis
            // reruns even on identical text.
            this.text1CopyPre = "";
            // With the caret at the end, GetTextIfo_Text1 takes the whole text as its snapshot
            // instead of stopping at the caret's line.
            this.textBox1.SelectionStart = this.textBox1.Text.Length;
            this.textBox1.ScrollToCaret();
            this.GetTextIfo_Text1();
            this.TextCheng();
        }

        /// <summary>
        /// テキストエリア1のテキスト内容が変更された場合
        /// </summary>
        private void TextCheng()
        {
            // When ContainsG41G42OutsideComments returns true, the G41/G42 button and the
            // checkBoxE_Cr check box are enabled.
            if (ContainsG41G42OutsideComments())
            {
                this.buttonG4142.Enabled = true;
                this.buttonG4142.BackColor = System.Drawing.Color.GreenYellow;
                this.checkBoxE_Cr.Enabled = true;
                this.checkBoxE_Cr.Visible = true;
            }
            else
            {
                this.buttonG4142.Enabled = false;
                this.buttonG4142.BackColor = System.Drawing.Color.Transparent;
                // The else branch only disables the check box and leaves it visible, so once shown
                // it stays on screen.
                this.checkBoxE_Cr.Enabled = false;
            }
            // An empty snapshot resets the shared error code and clears the status text without
            // starting any analysis.
            if (this.text1Copy == "")
            {
                Form1.errorMessageNum = 0;
                this.label3.Text = "";
            }
            else if (!this.backgroundWorker1.IsBusy && this.text1CopyPre != this.text1Copy)
            {
                // The branch runs only when the worker is idle and the last text sent to it
                // differs from text1Copy as GetTextIfo_Text1 left it.
                this.label3.Text = "";
                // The worker gets the whole text, not the snapshot. Only M30 directly followed by
                // a carriage return becomes M02, so "M30\r\n" gives "M02\r\n" while "M30 \r\n" is
                // unchanged. textBox1 itself is not modified.
                this.text1Copy = this.textBox1.Text.Replace("M30\r", "M02\r");
                // A comment such as "( PASS-3 rough)", with a space after the opening parenthesis
                // and any text before the closing one, becomes "G00Z-3.". GetTextIfo_Text1 uses a
                // narrower pattern with no space and nothing after the digits.
                this.text1Copy = Regex.Replace(this.text1Copy, "\\( PASS-(\\d+)[^)]*\\)", match => "G00Z-" + match.Groups[1].Value + ".");
                // What is sent to the worker is remembered, so a later call with the same text
                // does not start the same analysis again.
                this.text1CopyPre = this.text1Copy;
                // The text is passed as the argument because DoWork reads e.Argument rather than
                // the field, which the UI thread keeps rewriting.
                this.backgroundWorker1.RunWorkerAsync(this.text1Copy);
            }
            else
            {
                // If the worker is idle and nothing has changed, there is nothing to do. If it is
                // busy, the edit is not queued; a later TextCheng call after the run ends decides
                // again.
                if (!this.backgroundWorker1.IsBusy)
                    return;
                this.label3.Text = "処理：解析中（ビジー状態）";
            }
        }

        /// <summary>
        /// テキストエリア1の状態
        /// </summary>
        private void GetTextIfo_Text1()
        {
            this.index_Now = this.textBox1.Text.Substring(0, this.textBox1.SelectionStart).Split('\n').Length;
            // Empty text has zero Lines, so the total is shown as one line. The caret index is
            // "".Split('\n').Length, which is also 1, giving "1 行目 / 1 行".
            this.label1.Text = this.textBox1.Lines.Length != 0 ? this.index_Now.ToString() + " 行目 / " + this.textBox1.Lines.Length.ToString() + " 行" : this.index_Now.ToString() + " 行目 / " + (this.textBox1.Lines.Length + 1).ToString() + " 行";
            // The snapshot runs from the start of the text up to, but not including, the first
            // newline at or after the caret, with leading whitespace trimmed. For "A\r\nB\r\nC"
            // with the caret at 4, the newline is at 5 and the snapshot is "A\r\nB\r".
            this.text1Copy = this.textBox1.Text.IndexOf('\n', this.textBox1.SelectionStart) != -1 ? this.textBox1.Text.Substring(0, this.textBox1.Text.IndexOf('\n', this.textBox1.SelectionStart)).TrimStart() : this.textBox1.Text.TrimStart();
            // The snapshot keeps the carriage return of the caret's line, so an M30 on that line
            // is also replaced.
            this.text1Copy = this.text1Copy.Replace("M30\r", "M02\r");
            // Only the bare "(PASS-n)" form is rewritten here, so "(PASS-12)" becomes "G00Z-12.".
            this.text1Copy = Regex.Replace(this.text1Copy, "\\(PASS-(\\d+)\\)", match => "G00Z-" + match.Groups[1].Value + ".");
        }

        /// <summary>
        /// Runs on the worker thread. The remaining text lives in the static sSecondPart, and each
        /// pass cuts a chunk that ends at a CRLF and hands it to CommentCut.
        /// </summary>
        private void BackgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Chunks hold about 10000 characters, or 15000 once the text passes 2000000
            // characters, which cuts the number of passes on very large programs.
            int length = 10000;
            if (this.text1Copy.Length > 2000000)
                length = 15000;
            // sSecondPart starts as text1Copy and is then replaced by the argument whenever the
            // argument is a string.
            Form1.sSecondPart = this.text1Copy;
            Form1.sSecondPart = e.Argument as string ?? Form1.sSecondPart;   // TextCheng が渡した全文 (text1Copy は UI 側で書き換わる)
            // The first chunk goes to CommentCut while bSplitText is false, and every later chunk
            // while it is true.
            Form1.bSplitText = false;
            // The loop runs at least once, even for an empty argument. It stops when no text
            // remains or when errorMessageNum reaches 9988, the code ErrorMessage shows as a
            // forced stop of the analysis.
            do
            {
                string input;
                if (Form1.sSecondPart.Length > length)
                {
                    // A first cut at the chunk size is searched for the last CRLF. If that CRLF
                    // starts at 9990 with a size of 10000, the chunk becomes the first 9992
                    // characters.
                    input = Form1.sSecondPart.Substring(0, length);
                    int num = input.LastIndexOf("\r\n");
                    if (num < 0)    // 区切りに改行が無い: 次の改行まで、無ければ残り全部を 1 片にする
                        num = Form1.sSecondPart.IndexOf("\r\n", length) < 0 ? Form1.sSecondPart.Length - 2 : Form1.sSecondPart.IndexOf("\r\n", length);
                    // Adding 2 keeps the CRLF at the end of the chunk, so every chunk except
                    // possibly the last ends with a line break, and the remainder starts on a
                    // fresh line.
                    input = Form1.sSecondPart.Substring(0, num + 2);
                    Form1.sSecondPart = Form1.sSecondPart.Substring(num + 2);
                }
                else
                {
                    // A remainder no longer than the chunk size becomes the last chunk, and
                    // emptying sSecondPart ends the loop.
                    input = Form1.sSecondPart;
                    Form1.sSecondPart = "";
                }
                // Each chunk reports 100, so the bar shows full during processing. ReportProgress
                // throws unless WorkerReportsProgress is enabled on the worker.
                this.backgroundWorker1.ReportProgress(100);
                // With the D_OSP setting the result of CommentCut is discarded. Otherwise each
                // chunk's result overwrites backgroundWorkText, so only the last chunk's result
                // remains.
                if (SOLBENEX.Properties.Settings.Default.D_OSP)
                    this.NCpFanuc.CommentCut(input);
                else
                    this.backgroundWorkText = this.NCpFanuc.CommentCut(input);
                Form1.bSplitText = true;
            }
            while (!(Form1.sSecondPart == "" || Form1.errorMessageNum == 9988));
        }

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Moving the splitter changes the drawing area, so the drawing is redone at once.
            this.Graphic_OpenTK_DXF();
        }

        private void F1labelMagentaXYZmax_Click(object sender, EventArgs e)
        {
            // Opacity is set to fully opaque before showing, and the first tab of F3tabControl is
            // selected.
            this.form3.Opacity = 1.0;
            this.form3.Show();
            this.form3.Activate();
            this.form3.F3tabControl.SelectedIndex = 0;
        }

        private void メモ帳ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts a separate Notepad process that this form does not track. Only a failure
                // to start is reported.
                Process.Start("notepad.exe");
            }
            catch
            {
                MessageBox.Show("Windows NotePad の 起動に失敗しました。");
            }
        }

        private void 置換ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void textBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Zoom needs both the pointer over textBox1 and the Control flag from KeyDown.
            // Otherwise the wheel does nothing here.
            if (!this.MouseEnt || !this.ContrlButton)
                return;
            // The size of Delta is ignored. Any positive value adds 0.5 and zero or negative
            // subtracts 0.5, so 120 and 360 both grow by 0.5.
            this.fTextSize = e.Delta <= 0 ? this.fTextSize - 0.5f : this.fTextSize + 0.5f;
            if (this.fTextSize > 100.0)
                this.fTextSize = 100f;
            if (this.fTextSize < 1.0)
                this.fTextSize = 1f;
            // wheelPrevious keeps the latest raw Delta after the size change.
            this.wheelPrevious = e.Delta;
            this.textBox1.Font = new System.Drawing.Font(this.textBox1.Font.FontFamily, this.fTextSize);
        }

        private void BackgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The value comes straight from ReportProgress, which DoWork only calls with 100.
            this.progressBar1.Value = e.ProgressPercentage;
        }

        private void BackgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the last chunk: it clears the bar, shows any error code,
            // then redraws the result.
            this.progressBar1.Value = 0;
            this.ErrorMessage();
            this.Graphic_OpenTK_DXF();
        }

        /// <summary>
        /// 表示
        /// </summary>
        private void ErrorMessage()
        {
            // D_OSP chooses between two separate tables, so one code can mean different things;
            // 6110, for example, differs between them.
            if (SOLBENEX.Properties.Settings.Default.D_OSP)
            {
                switch (errorMessageNum)
                {
                    case 1:
                        this.label3.Text = "構文エラー : ( ) の組み合わせ ？";
                        break;
                    case 2:
                        this.label3.Text = "構文エラー : O , N のアドレスに値を代入？";
                        break;
                    case 3:
                        this.label3.Text = "オフセット計算が失敗しました。<(＿ ＿)>";
                        break;
                    case 6010:
                        this.label3.Text = "未対応 : 領域加工（追加分）　PCIR";
                        break;
                    case 6011:
                        this.label3.Text = "未対応 : 領域加工（追加分）　RCIRO";
                        break;
                    case 6012:
                        this.label3.Text = "未対応 : 領域加工（追加分）　RCIRI";
                        break;
                    case 6013:
                        this.label3.Text = "未対応 : 領域加工（追加分）　RSQRO";
                        break;
                    case 6014:
                        this.label3.Text = "未対応 : 領域加工（追加分）　RSQRI";
                        break;
                    case 6015:
                        this.label3.Text = "未対応 : 領域加工（追加分）　RSQCO";
                        break;
                    case 6020:
                        this.label3.Text = "未対応 : 任意角度　AG";
                        break;
                    case 6021:
                        this.label3.Text = "COPY COPYE の 定義 に 誤り？";
                        break;
                    case 6022:
                        this.label3.Text = "G11 Q ？（ 繰り返しは COPY - COPYE ）";
                        break;
                    case 6023:
                        this.label3.Text = "G10 P ？（ 繰り返しは COPY - COPYE ）";
                        break;
                    case 6024:
                        this.label3.Text = "G11 または COPY が終わってない？";
                        break;
                    case 6025:
                        this.label3.Text = "COPY →　G11 または COPY は　処理不可能な手順";
                        break;
                    case 6026:
                        this.label3.Text = "G51 →　G11 または COPY は　処理不可能な手順";
                        break;
                    case 6031:
                        this.label3.Text = "未対応 : ミラーイメージ　M87　M88　M89";
                        break;
                    case 6110:
                        this.label3.Text = "G11-G10 or COPY-COPYE の数が合わない？";
                        break;
                    case 6111:
                        this.label3.Text = "G51 など が 呼ばれてない？";
                        break;
                    case 6112:
                        this.label3.Text = "G51 の 定義 に 誤り？（ 拡大、縮小の倍率 : 0.000001 ～ 99.999999）";
                        break;
                    case 6113:
                        this.label3.Text = "G62 の 定義 に 誤り？";
                        break;
                    case 6114:
                        this.label3.Text = "G50 の 定義 に 誤り？";
                        break;
                    case 6115:
                        this.label3.Text = "任意角度（AG=)：文法 が 不適切？";
                        break;
                    case 6116:
                        this.label3.Text = "任意角度（AG=)：平面内の移動指令が 2軸 ある？";
                        break;
                    case 6117:
                        this.label3.Text = "任意角度（AG=)：角度が±360を超える。または、X軸に平行？";
                        break;
                    case 6118:
                        this.label3.Text = "任意角度（AG=)：角度が±360を超える。または、Y軸に平行？";
                        break;
                    case 6119:
                        this.label3.Text = "任意角度（AG=)：角度が±360を超える。または、Z軸に平行？";
                        break;
                    case 6120:
                        this.label3.Text = "CHFR　コーナR　 L ≦ 0？";
                        break;
                    case 6121:
                        this.label3.Text = "CHFC　コーナ面取  L ≦ 0？";
                        break;
                    case 6122:
                        this.label3.Text = "CHFC の次の指令が、平面以外？";
                        break;
                    case 6123:
                        this.label3.Text = "CHFR CHFC の 次の移動量が無い ？";
                        break;
                    case 6124:
                        this.label3.Text = "CHFR CHFC に 円 は 非対応";
                        break;
                    case 6125:
                        this.label3.Text = "CHFR CHFC の G02、G03 IJKR なし ?";
                        break;
                    case 6126:
                        this.label3.Text = "CHFR 交点が出来ない ？";
                        break;
                    case 6127:
                        this.label3.Text = "CHFC の コーナに L 以上の長さが無い？";
                        break;
                    case 6128:
                        this.label3.Text = "CHFC の 計算が出来ませんでした。（コーナが無い？）";
                        break;
                    case 6129:
                        this.label3.Text = "CHFC の 計算が出来ませんでした。（鋭角すぎ？）";
                        break;
                    case 6130:
                        this.label3.Text = "CHFC の L の値 大きすぎる？";
                        break;
                    case 6131:
                        this.label3.Text = "CHFR CHFC に G00 は 非対応";
                        break;
                    case 6132:
                        this.label3.Text = "CHFR 平面以外の指令（G17 Z_, G18 Y_, G19 X_）？ ";
                        break;
                    case 6133:
                        this.label3.Text = "CHFC 平面以外の指令（G17 Z_, G18 Y_, G19 X_）？";
                        break;
                    case 6140:
                        this.label3.Text = "真円固定サイクル　G336 G337：文法 が 不適切？";
                        break;
                    case 6141:
                        this.label3.Text = "真円固定サイクル　G336 G337：真円半径 I > 0 ？";
                        break;
                    case 6142:
                        this.label3.Text = "真円固定サイクル　G336 G337：アプローチ半径 A > 0 ？";
                        break;
                    case 6143:
                        this.label3.Text = "真円固定サイクル　G336 G337：I > A (真円半径 > アプローチ半径)？";
                        break;
                    case 6144:
                        this.label3.Text = "真円固定サイクル　G336 G337：A > D (アプローチ半径 > 補正値)？";
                        break;
                    case 6145:
                        this.label3.Text = "真円固定サイクル　G336 G337：切削送り速度 F > 0 ？";
                        break;
                    case 6146:
                        this.label3.Text = "真円固定サイクル　G336 G337：G17以外？";
                        break;
                    case 6201:
                        this.label3.Text = "未対応 : Gコードマクロ機能 G100～G120";
                        break;
                    case 6202:
                        this.label3.Text = "未対応 : Mコードマクロ機能 M201～M210";
                        break;
                    case 6901:
                        this.label3.Text = "未対応 : MODIN 中 の CALL　<(＿ ＿)>";
                        break;
                    case 7001:
                        this.label3.Text = "構文エラー : 全角文字？";
                        break;
                    case 8001:
                        this.label3.Text = ".の位置の誤り";
                        break;
                    case 8002:
                        this.label3.Text = "VCn 変数　オーバー";
                        break;
                    case 8003:
                        this.label3.Text = "計算結果にエラーがあります。";
                        break;
                    case 8004:
                        this.label3.Text = "16進数のABCDEF表記になり、未対応です。";
                        break;
                    case 8005:
                        this.label3.Text = "] 左カッコ もしくは ＝ イコール が足りません ？";
                        break;
                    case 8006:
                        this.label3.Text = "領域加工で 工具径 0 エラー ？";
                        break;
                    case 8007:
                        this.label3.Text = "RMILI エラー： 2 * ( D + Q +  5) >= I、Jの短辺　は ダメ ";
                        break;
                    case 9000:
                        this.label3.Text = "G02、G03 の 指令に　I J K と R が混在している？";
                        break;
                    case 9970:
                        this.label3.Text = "LGrbl では CALL RTS 対応してません　<(＿ ＿)>";
                        break;
                    case 9971:
                        this.label3.Text = "LGrbl では 対応してない指令があります　<(＿ ＿)>";
                        break;
                    // 9988 is also the code that stops the chunk loop in BackgroundWorker1_DoWork
                    // early.
                    case 9988:
                        this.label3.Text = "処理：解析の強制終了";
                        break;
                    case 9991:
                        this.label3.Text = "構文エラー : N（シーケンス名）が見つからない ？";
                        break;
                    case 9992:
                        this.label3.Text = "構文エラー : CALL or MODIN 先が見つからない ？";
                        break;
                    case 9984:
                        this.label3.Text = "構文エラー : 予約語が行の先頭でない ？（ N名 予約語 の 順序 は 許可）";
                        break;
                    case 9993:
                        this.label3.Text = "構文エラー : ] の数が合わない？（スタック 空）";
                        break;
                    case 9994:
                        this.label3.Text = "構文エラー : （スタック オーバー）";
                        break;
                    case 9995:
                        this.label3.Text = "構文エラー : 演算子 +-*/=　の次がアドレス ？　もしくは　] の数が合わない　？";
                        break;
                    case 9996:
                        this.label3.Text = "構文エラー : 単体アドレス A-Z ？";
                        break;
                    case 9997:
                        this.label3.Text = "構文エラー : 演算子 +-*/= ？";
                        break;
                    case 9999:
                        this.label3.Text = "構文エラー : 不完全な文法 ？";
                        break;
                    // Code 0 and any unlisted code clear the status text.
                    default:
                        this.label3.Text = "";
                        break;
                }
            }
            else
            {
                // Table used when D_OSP is off.
                switch (errorMessageNum)
                {
                    case 1:
                        this.label3.Text = "構文エラー : ( ) [ ] の組み合わせ ？";
                        break;
                    case 3:
                        this.label3.Text = "構文エラー :　アドレス ＝　値　は不可 ？";
                        break;
                    case 4:
                        this.label3.Text = "構文エラー :　# + 文字　or 予約語以外 ？";
                        break;
                    case 5:
                        this.label3.Text = "構文エラー : [ ]の文が不成立 ？";
                        break;
                    case 6:
                        this.label3.Text = "構文エラー : [ , ]の文 ？";
                        break;
                    case 7:
                        this.label3.Text = "構文エラー :　EN + 文字 ？";
                        break;
                    case 8:
                        this.label3.Text = "構文エラー :　WHIL + 文字 ？";
                        break;
                    case 6000:
                        this.label3.Text = "未対応 : OR AND XOR";
                        break;
                    case 6100:
                        this.label3.Text = "G50. G51. G50.0 G51.0 などは Gコードとして扱えません ( G50 G51 G50.1 G51.1 )";
                        break;
                    case 6101:
                        this.label3.Text = "G51,G51.1,G68, →　G52 は　処理不可能な手順";
                        break;
                    case 6102:
                        this.label3.Text = "G52 の 定義 に 誤り？";
                        break;
                    case 6103:
                        this.label3.Text = "G68 → G51 または　G51.1 → G51　は 処理不可能な手順";
                        break;
                    case 6104:
                        this.label3.Text = "G51 の 定義 に 誤り？ 拡大、縮小の倍率（0.000001 ～ 99.999999倍）";
                        break;
                    case 6105:
                        this.label3.Text = "G51 が 呼ばれてない";
                        break;
                    case 6106:
                        this.label3.Text = "G51.1 →　G68 は　処理不可能な手順";
                        break;
                    case 6107:
                        this.label3.Text = "G68 の 定義 に 誤り？";
                        break;
                    case 6108:
                        this.label3.Text = "G68 が 呼ばれてない";
                        break;
                    case 6109:
                        this.label3.Text = "G51 または G68 → G51.1　は 処理不可能な手順";
                        break;
                    case 6110:
                        this.label3.Text = "G51.1 の 定義 に 誤り？ ";
                        break;
                    case 6111:
                        this.label3.Text = "G51.1　が 呼ばれてない";
                        break;
                    case 6112:
                        this.label3.Text = "G50.1 の 定義 に 誤り？ ";
                        break;
                    case 6113:
                        this.label3.Text = ",R　コーナR ≦ 0？ ";
                        break;
                    case 6114:
                        this.label3.Text = ",R ,C（コーナR、コーナ面取）　G02、G03 の IJKR 無い？";
                        break;
                    case 6115:
                        this.label3.Text = ",R　コーナR G02、G03 交点が出来ない";
                        break;
                    case 6116:
                        this.label3.Text = ",R　コーナR の コーナに R以上の長さが無い？";
                        break;
                    case 6117:
                        this.label3.Text = ",C　コーナ面取 ≦ 0？ ";
                        break;
                    case 6118:
                        this.label3.Text = ",C　コーナ面取 の コーナに C以上の長さが無い？";
                        break;
                    case 6119:
                        this.label3.Text = ",C　コーナ面取  Cの値 大きすぎる？";
                        break;
                    case 6120:
                        this.label3.Text = ",R ,C コーナR、面取 に 円 は 非対応";
                        break;
                    case 6121:
                        this.label3.Text = ",C コーナ面取 の 計算が出来ませんでした。（鋭角すぎ？）";
                        break;
                    case 6122:
                        this.label3.Text = ",C コーナ面取 の 計算が出来ませんでした。（接線？）";
                        break;
                    case 6123:
                        this.label3.Text = ",R  平面以外の指令（G17 Z_,R_, G18 Y_,R_, G19 X_,R_）？ ";
                        break;
                    case 6124:
                        this.label3.Text = ",C  平面以外の指令（G17 Z_,C_, G18 Y_,C_, G19 X_,C_）？ ";
                        break;
                    case 6125:
                        this.label3.Text = ",R ,C の 次の指令に 平面以外の移動（G17 → Z とか）？ ";
                        break;
                    case 6126:
                        this.label3.Text = ",R ,C コーナR、面取 に G00 は 非対応 ";
                        break;
                    case 6127:
                        this.label3.Text = ",R ,C コーナR、面取 の 次の移動量が無い ？";
                        break;
                    case 6128:
                        this.label3.Text = "G92 の 定義 に 誤り？";
                        break;
                    case 6129:
                        this.label3.Text = "G92 指令 単独 ？";
                        break;
                    case 6201:
                        this.label3.Text = "未対応 : Gコードマクロ機能 G100～G120";
                        break;
                    case 6202:
                        this.label3.Text = "未対応 : Mコードマクロ機能 M201～M210";
                        break;
                    case 6901:
                        this.label3.Text = "未対応 : G66、G66.1 中 の M98　<(＿ ＿)>";
                        break;
                    case 7001:
                        this.label3.Text = "構文エラー : 全角文字 ？";
                        break;
                    case 7002:
                        this.label3.Text = "構文エラー : IF[ ]GOTO n , IF[ ]THEN 式 ？";
                        break;
                    case 7003:
                        this.label3.Text = "構文エラー: DO 1～3 ？";
                        break;
                    case 7004:
                        this.label3.Text = "構文エラー: END 1～3 ？";
                        break;
                    case 7005:
                        this.label3.Text = "構文エラー: WHILE[ ]DO 1～3 ？";
                        break;
                    case 7006:
                        this.label3.Text = "構文エラー:  ,  （ ,R :コーナR  ,C :コーナ面取　 以外) ？";
                        break;
                    case 8001:
                        this.label3.Text = ". の位置の誤り ？";
                        break;
                    case 8002:
                        this.label3.Text = "#34 - #99 (定義不可) ？";
                        break;
                    case 8003:
                        this.label3.Text = "計算結果にエラーがあります。";
                        break;
                    case 8004:
                        this.label3.Text = "16進数のABCDEF表記になり、未対応です。";
                        break;
                    case 8005:
                        this.label3.Text = "左カッコが足りません ？";
                        break;
                    case 8006:
                        this.label3.Text = "径補正番号 D の値 が　少数 ？";
                        break;
                    case 9000:
                        this.label3.Text = "G02、G03 の 指令に　I J K と R が混在している？";
                        break;
                    case 9981:
                        this.label3.Text = "構文エラー : 「DO m（認識番号）」 or 「サブプロの構造」が分からない ？";
                        break;
                    case 9982:
                        this.label3.Text = "構文エラー : サブプロ名が 番号でない ？";
                        break;
                    case 9983:
                        this.label3.Text = "構文エラー : サブプロ名が 5 桁 以上 ？";
                        break;
                    case 9970:
                        this.label3.Text = "LGrbl では M98 M99 対応してません　<(＿ ＿)>";
                        break;
                    case 9971:
                        this.label3.Text = "LGrbl では G65 G66 G66.1 G67 対応してません　<(＿ ＿)>";
                        break;
                    case 9972:
                        this.label3.Text = "LGrbl では G52 G51 G68 G67 対応してません　<(＿ ＿)>";
                        break;
                    case 9973:
                        this.label3.Text = "LGrbl では G51.1 G50.1 G68 G69 対応してません　<(＿ ＿)>";
                        break;
                    case 9974:
                        this.label3.Text = "LGrbl では G51. G50. G51.0 G50.0 対応してません　<(＿ ＿)>";
                        break;
                    case 9975:
                        this.label3.Text = "LGrbl では ,R ,C 対応してません　<(＿ ＿)>";
                        break;
                    case 9976:
                        this.label3.Text = "LGrbl では GOTO IF 対応してません　<(＿ ＿)>";
                        break;
                    case 9977:
                        this.label3.Text = "LGrbl では IF 対応してません　<(＿ ＿)>";
                        break;
                    case 9978:
                        this.label3.Text = "LGrbl では DO END 対応してません　<(＿ ＿)>";
                        break;
                    case 9979:
                        this.label3.Text = "LGrbl では WHILE 対応してません　<(＿ ＿)>";
                        break;
                    // Same forced-stop code as in the first table, shown after the chunk loop has
                    // ended early.
                    case 9988:
                        this.label3.Text = "処理：解析の強制終了";
                        break;
                    case 9990:
                        this.label3.Text = "構文エラー:  ；（セミコロン）？";
                        break;
                    case 9991:
                        this.label3.Text = "構文エラー : N（シーケンス番号）が見つからない ？";
                        break;
                    case 9992:
                        this.label3.Text = "構文エラー : M98 G65 G66 G66.1 サブプロ が見つからない ？";
                        break;
                    case 9993:
                        this.label3.Text = "内部エラー : （スタック 空）";
                        break;
                    case 9994:
                        this.label3.Text = "内部エラー : （スタック オーバー）";
                        break;
                    case 9995:
                        this.label3.Text = "構文エラー : 演算子 +-*/=　の次がアドレス ？";
                        break;
                    case 9996:
                        this.label3.Text = "構文エラー : 単体アドレス A-Z ？";
                        break;
                    case 9997:
                        this.label3.Text = "構文エラー : 演算子 +-*/= ？";
                        break;
                    case 9999:
                        this.label3.Text = "内部 or 構文エラー : 不完全な文法かな ？";
                        break;
                    default:
                        this.label3.Text = "";
                        break;
                }
            }
            // The code is reset after display, so the next analysis starts from 0 and an old
            // message is not shown again.
            Form1.errorMessageNum = 0;
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // In the normal case an edit refreshes the readout and may start analysis, the same as
            // a click.
            if (!this.bottan1ON)
            {
                this.GetTextIfo_Text1();
                this.TextCheng();
            }
            else
            {
                // With bottan1ON set by a DXF conversion, the event behaves like ShowAllLines,
                // forcing a full analysis of the text.
                this.text1CopyPre = "";
                this.textBox1.SelectionStart = this.textBox1.Text.Length;
                this.textBox1.ScrollToCaret();
                this.GetTextIfo_Text1();
                this.TextCheng();
                // The flag is cleared after use, so only one TextChanged event takes the
                // full-refresh path.
                this.bottan1ON = false;
            }
        }
    }
}
