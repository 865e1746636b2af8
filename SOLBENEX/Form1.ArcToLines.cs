/*
 * Converts NC program text so that each G02/G03 arc block becomes a run of G01 chord moves, and
 * rewrites the S and F values in the program on request. NC_G0203chengeG01 scans the text one
 * character at a time. It parses address words into running absolute coordinates and per-line
 * flags. At each line end it finds the arc center from I/J or R, divides the arc into steps whose
 * arc length is about Gen, and stores the line in an output array, keeping the original arc block
 * as a parenthesized comment. numerical_check formats the coordinate and G values written.
 * buttonSF_Click checks the S and F boxes and replaces the values in textBox1 with regular
 * expressions.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;
using netDxf;
using System.Drawing;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        // G0203（NCで作成した楕円のG02G03(共に円弧)をG01の直線に変換）
        private string NC_G0203chengeG01(string NCtext, float Gen)
        {
            // G28に入る改行の連続回数を減らす
            NCtext = NCtext.Replace("G28", "鰐");
            // Runs of newlines are collapsed longest first: seven, six, five, four, three, then
            // two each become one. A run of eight becomes two after the first step and one after
            // the last. Carriage returns are removed only afterwards, so in CRLF text no two
            // newlines touch yet, and its blank lines survive as single empty lines.
            NCtext = NCtext.Replace("\n\n\n\n\n\n\n", "\n");
            NCtext = NCtext.Replace("\n\n\n\n\n\n", "\n");
            NCtext = NCtext.Replace("\n\n\n\n\n", "\n");
            NCtext = NCtext.Replace("\n\n\n\n", "\n");
            NCtext = NCtext.Replace("\n\n\n", "\n");
            NCtext = NCtext.Replace("\n\n", "\n");
            NCtext = NCtext.Replace("\r", "");
            // The trailing newline makes every IndexOf('\n', k) during the scan find a line end.
            // The comment case, the G28 case and the line-end check below all depend on this.
            if (!NCtext.EndsWith("\n")) NCtext += "\n"; // 最終行に改行がなければ加える


            // 該当なしは行数をそのまま使用（MAX行数）
            int lineMax = NCtext.Length - NCtext.Replace("\n", "").Length;
            // i is the index of the output entry being built. It advances once per written line
            // and once per empty line met by the newline case.
            int i = 0;   // 行数
            // CC is 1 while the current number has a decimal point, or for axis words when it is
            // exactly "0". It is set for each word and cleared after it.
            int CC = 0;  // 小数点の有無
            // One entry per input line, counted as newlines. An entry can itself hold several
            // lines when an arc is expanded. The array grows only where an error message needs two
            // more slots.
            string[] NCout = new string[lineMax];        // MAX行数

            string nsNCout;
            string nam = "";
            // nextLF receives the index of the next newline after each token, to detect the end of
            // the line.
            int nextLF = 0;
            // 該当を検索し１バイト出力
            int k = 0, IEND = NCtext.Length, lext = 0;
            int decA1;
            string NCcomb = "";
            // X, Y, Z hold the current absolute position in mm; X1, Y1, Z1 hold the position at
            // the end of the previous line. Ival, Jval and Kval are the arc offsets of the current
            // line.
            float X = 0, Y = 0, Z = 0, Ival = 0, Jval = 0, Kval = 0, R = 0, Gnum = 0, X1 = 0, Y1 = 0, Z1 = 0;       // 座標
            string NCX = "", NCY = "", NCZ = "";
            string NCI = "", NCJ = "", NCK = "", NCR = "";
            string NCcomd = "";    // Gコード
            string NCetc = "";
            string NCrem = "";
            // Set by G92, G54–G59 or G15 and cleared only by a G00–G03 word, so it can stay set
            // over several lines.
            bool outAll = false;                               // 全軸出力（G92,G54～G59,G15）
            // When false, X, Y and Z words add to the current position instead of replacing it.
            bool pos90 = true;                                //G90絶対
            // Each pos flag means its word appeared on the current line. All of them are cleared
            // when a line is written.
            bool posX = false, posY = false, posZ = false;
            bool posI = false, posJ = false, posK = false, posR = false;
            // Modal motion code from 0 to 3. At line end, 2 or 3 selects arc expansion, and values
            // of 1 or less select a straight line.
            int G0 = 0;
            float chord, apothem, perpX, perpY;
            // Arc center (Gxx, Gyy) and radius Grr, filled in by either the I/J branch or the R
            // branch at line end.
            float Gxx = 0, Gyy = 0, Grr = 0;
            // NCend collects the generated G01 lines of one arc. Lines are separated by LF, and
            // the last line has no newline.
            string NCend = "";
            float degStart, degEnd, zStep, DIVGen;
            int divGeneration = 0;
            // kasa is the index of the division point being generated, counted from the arc start.
            int kasa;
            // Each dB flag stays true until its axis is first written. After that, the axis is
            // written only when its value changes.
            bool dBX = true, dBY = true, dBZ = true;

            // The bar stays full while converting. Only the newline case updates it, and it is
            // reset to 0 at the end.
            progressBar1.Value = progressBar1.Maximum;
            // Each pass consumes one token starting at k, then checks whether k now sits on the
            // line's newline. If it does, the accumulated line is resolved and written.
            while (k < IEND)
            {
                // lext is cleared on each pass and set by every case except the newline case.
                nsNCout = Mid_A(NCtext, k, 1); lext = 0;
                switch (nsNCout)
                {
                    // A comment runs to the next ')' on the same line, or to the end of the line
                    // when there is none. Only the last comment of a line is kept, because NCrem
                    // is reset here.
                    case "(":
                        {
                            decA1 = k;
                            NCrem = "";
                            // A ')' that is missing, or that lies past the next newline, belongs
                            // to another line, so the comment ends at this line's newline.
                            if ((NCtext.IndexOf(')', k) < 0) || NCtext.IndexOf(')', k) > NCtext.IndexOf('\n', k))
                            {
                                // For "(DRILL" with no ')' on the line, NCrem becomes "(DRILL)". k
                                // stays on the newline, so the line ends right after this case.
                                k = NCtext.IndexOf('\n', k);
                                NCrem = "(" + Mid_A(NCtext, decA1 + 1, k - decA1 - 1) + ")";
                            }
                            else
                            {
                                // For "(A)X1.", NCrem becomes "(A)" with its ')' included. k moves
                                // past the ')', and scanning of the line continues.
                                k = NCtext.IndexOf(')', k);
                                NCrem = "(" + Mid_A(NCtext, decA1 + 1, k - decA1);
                                k++;
                            }
                            lext = 1;
                            break;
                        }
                    // Everything after the G28 marker up to the newline is copied verbatim into
                    // NCrem. Its X, Y and Z words are not parsed and do not change the tracked
                    // position. k is left on the newline, so the line ends here.
                    case "鰐":
                        {
                            decA1 = k;
                            k = NCtext.IndexOf('\n', k);

                            NCrem = "G28" + Mid_A(NCtext, decA1 + 1, k - decA1 - 1);
                            lext = 1;
                            break;
                        }
                    // In G90 mode an X word sets the absolute X; in G91 mode it adds to it. A
                    // number without a decimal point is in thousandths: X1500 gives 1.5, while
                    // X1.5 gives 1.5 and X1500. gives 1500. A value that fails to parse shows a
                    // message with line i + 1 and leaves X unchanged, but posX is still set.
                    case "X":
                        {
                            // k moves to the index that moziNumberEnd_B returns. nam takes the
                            // text after the letter through that index, and k += 1 then moves on
                            // to the next character.
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (pos90 == true)
                                {
                                    if (CC == 0)
                                    {
                                        X = float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        X = float.Parse(nam);
                                    }
                                }
                                else
                                {
                                    if (CC == 0)
                                    {
                                        X = X + float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        X = X + float.Parse(nam);
                                    }
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　X　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posX = true;
                            break;
                        }
                    // U always adds to X, whatever the G90/G91 mode. It is an incremental X whose
                    // result is still held as absolute X.
                    case "U":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    X = X + float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    X = X + float.Parse(nam);
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　U　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posX = true;
                            break;
                        }
                    // Y follows the same unit and G90/G91 rules as X.
                    case "Y":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;

                            try
                            {
                                if (pos90 == true)
                                {
                                    if (CC == 0)
                                    {
                                        Y = float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        Y = float.Parse(nam);
                                    }
                                }
                                else
                                {
                                    if (CC == 0)
                                    {
                                        Y = Y + float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        Y = Y + float.Parse(nam);
                                    }
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　Y　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posY = true;
                            break;
                        }
                    // V always adds to Y, like U does for X.
                    case "V":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    Y = Y + float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    Y = Y + float.Parse(nam);
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　V　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posY = true;
                            break;
                        }
                    // Z follows the same unit and G90/G91 rules as X.
                    case "Z":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;

                            try
                            {
                                if (pos90 == true)
                                {
                                    if (CC == 0)
                                    {
                                        Z = float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        Z = float.Parse(nam);
                                    }
                                }
                                else
                                {
                                    if (CC == 0)
                                    {
                                        Z = Z + float.Parse(nam) * 0.001F;
                                    }
                                    else
                                    {
                                        Z = Z + float.Parse(nam);
                                    }
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　Z　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posZ = true;
                            break;
                        }
                    // W always adds to Z, like U does for X.
                    case "W":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    Z = Z + float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    Z = Z + float.Parse(nam);
                                }
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　W　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posZ = true;
                            break;
                        }
                    case "I":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;

                            try
                            {
                                if (CC == 0)
                                {
                                    Ival = float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    Ival = float.Parse(nam);
                                }
                                NCI = "I" + numerical_check(CC, Ival.ToString());
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　I　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posI = true;
                            posK = true;
                            break;
                        }
                    case "J":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    Jval = float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    Jval = float.Parse(nam);
                                }
                                NCJ = "J" + numerical_check(CC, Jval.ToString());
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　J　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posI = true;
                            posJ = true;
                            break;
                        }
                    case "K":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    Kval = float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    Kval = float.Parse(nam);
                                }
                                NCK = "K" + numerical_check(CC, Kval.ToString());
                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　K　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posJ = true;
                            posK = true;
                            break;
                        }
                    // R keeps its sign. A negative R selects the center on the other side of the
                    // chord at line end.
                    case "R":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if ((nam.IndexOf('.', 0) >= 0) || (nam == "0")) CC = 1;
                            k += 1;
                            try
                            {
                                if (CC == 0)
                                {
                                    R = float.Parse(nam) * 0.001F;
                                }
                                else
                                {
                                    R = float.Parse(nam);
                                }
                                NCR = "R" + numerical_check(CC, R.ToString());

                            }
                            catch
                            {
                                // 数値が正しくない場合は、無視
                                MessageBox.Show(Convert.ToString(i + 1) + "行目の" + "　R　" + "に数値がありません");
                            }
                            CC = 0;
                            lext = 1;
                            posR = true;
                            break;
                        }
                    // G words are appended to NCcomd in the order they are read. G00–G03 set the
                    // modal motion G0. G92, G54–G59 and G15 make this line write its axes without
                    // modal omission.
                    case "G":
                        {
                            decA1 = k; k = moziNumberEnd_B(k, NCtext); nam = Mid_A(NCtext, decA1 + 1, k - decA1);
                            // 数値に小数点がある場合、単位はmm
                            if (nam.IndexOf('.', 0) >= 0) CC = 1;
                            k += 1;

                            // float.Parse reads G1 and G01 alike. A decimal form such as G38.2 has
                            // CC = 1 and is written back as "G38.2" by numerical_check. A G number
                            // that does not parse is dropped without a message.
                            try
                            {
                                Gnum = float.Parse(nam);
                                if (Gnum == 0)
                                {
                                    NCcomd = NCcomd + "G00";
                                    G0 = 0;
                                    outAll = false;
                                }
                                else if (Gnum == 1)
                                {
                                    NCcomd = NCcomd + "G01";
                                    G0 = 1;
                                    outAll = false;
                                }
                                else if (Gnum == 2)
                                {
                                    NCcomd = NCcomd + "G02";
                                    G0 = 2;
                                    outAll = false;
                                }
                                else if (Gnum == 3)
                                {
                                    NCcomd = NCcomd + "G03";
                                    G0 = 3;
                                    outAll = false;
                                }
                                else if (Gnum == 92)
                                {
                                    NCcomd = NCcomd + "G92";
                                    outAll = true;
                                }
                                else if (Gnum >= 54 && Gnum <= 59)
                                {
                                    NCcomd = NCcomd + "G" + Gnum.ToString();
                                    outAll = true;
                                }
                                else if (Gnum == 15)
                                {
                                    NCcomd = NCcomd + "G15";
                                    outAll = true;
                                }
                                else
                                {
                                    // G91 is written out as G90 because every coordinate this
                                    // method writes is the accumulated absolute position. pos90 =
                                    // false still makes later X, Y and Z words add to that
                                    // position.
                                    if (Gnum == 90)
                                    {
                                        pos90 = true;
                                    }
                                    else if (Gnum == 91)
                                    {
                                        pos90 = false;
                                        Gnum = 90;
                                    }

                                    // With CC 0, numerical_check drops the decimal point, so G17
                                    // stays "G17".
                                    NCcomd = NCcomd + "G" + numerical_check(CC, Gnum.ToString());
                                }
                            }
                            catch
                            {
                            }
                            CC = 0;
                            lext = 1;
                            break;
                        }
                    // lext was cleared at the top of this pass, so this branch runs whenever a
                    // pass starts on a newline, for example a leading newline or a blank line kept
                    // from CRLF text. Each such newline becomes an empty output entry.
                    case "\n":
                        {
                            if (lext == 0)
                            {
                                NCout[i] = "";
                                k++;
                                // 行数
                                i++;
                                progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                nsNCout = Mid_A(NCtext, k, 1);

                                // Each further newline that directly follows adds one more empty
                                // entry, and k ends on the next non-newline character.
                                while (nsNCout == "\n")
                                {
                                    NCout[i] = "";
                                    i++;
                                    progressBar1.Value = Math.Min(i, progressBar1.Maximum);
                                    k++;
                                    nsNCout = Mid_A(NCtext, k, 1);
                                }
                                lext = 0;
                            }
                            break;
                        }
                    // Any other character, such as the letters and digits of N, M, S, F or T words
                    // or spaces, is copied one at a time into NCetc. At output, NCetc follows the
                    // coordinates, so "N10G01X5.F100" is written as "G01X5.N10F100".
                    default:
                        {
                            NCetc = NCetc + Mid_A(NCtext, k, 1);
                            k = k + 1;
                            lext = 1;
                            break;
                        }
                }

                // The line is complete when k sits on the next newline, which happens right after
                // its last token is consumed.
                nextLF = NCtext.IndexOf('\n', k);

                if (k == nextLF)
                {
                    // A line with no X, Y, Z, I, J or K word computes no arc and writes no axes.
                    // It is still written below with its G codes, other words and comment.
                    if (posX == false && posY == false && posZ == false && posI == false && posJ == false && posK == false)
                    {
                    }
                    else
                    {
                        // 円弧
                        if (G0 >= 2)
                        {
                            // I,J,Kが残っている場合、中心にしている。よって変更後の半径を計算し、移動前位置との差から中心座標を求め、IJKを中心座標に変換
                            if (X == X1 && Y == Y1 && posI == true)
                            {
                                // Start and end coincide and I/J is given, so this is a full
                                // circle. The center is the start plus (I, J) and the radius is
                                // their length: I5. J0 from (0,0) gives center (5,0) and radius 5.
                                Gxx = X1 + Ival;
                                Gyy = Y1 + Jval;
                                Grr = (float)Math.Pow((Math.Pow((X1 - Gxx), 2) + Math.Pow((Y1 - Gyy), 2)), 0.5);
                            }
                            else if (X == X1 && Y == Y1 && posI == false)
                            {
                                Array.Resize(ref NCout, Math.Max(NCout.Length, i + 2)); // メッセージ2行分の枠
                                NCout[i] = "(!!! ERROR !!!)";
                                i += 1;
                                NCout[i] = "(IJの値がないため計算出来ません。)";
                                i += 1;
                                IEND = k;
                            }
                            else if (posI == true)
                            {
                                // A normal I/J arc: the center is the start point plus the
                                // offsets, and the radius is the distance from the start to the
                                // center.
                                Gxx = X1 + Ival;
                                Gyy = Y1 + Jval;
                                Grr = (float)Math.Pow((Math.Pow((X1 - Gxx), 2) + Math.Pow((Y1 - Gyy), 2)), 0.5);
                            }
                            else if (posR == true)
                            {
                                // R is moved 0.0005 away from zero. The semicircle test below
                                // subtracts 0.001 from the doubled value, which gives back the
                                // plain diameter.
                                if (R < 0)
                                {
                                    R -= 0.0005f;
                                }
                                else
                                {
                                    R += 0.0005f;
                                }
                                Grr = R; // 半径値Rで計算
                                if (G0 == 2)
                                {
                                    // A half circle is detected when the diameter matches the
                                    // chord length to 0.01. The center is then the chord midpoint:
                                    // G02 from (0,0) to (10,0) with R5 gives 10.000 against 10.00
                                    // and a center of (5,0).
                                    if (((float)Math.Round(Math.Abs(R) * 2 - 0.001f, 3) == (float)Math.Round(Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5), 2)))
                                    {
                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1, 2);
                                    }
                                    else if (R > 0)
                                    {
                                        // A positive R on G02 puts the center to the right of the
                                        // direction of travel, at distance apothem from the chord
                                        // midpoint. From (0,0) to (8,0) with R5, the apothem is
                                        // sqrt(5.0005² − 16) ≈ 3.0008, so the center is (4, −3.00)
                                        // after rounding to 0.01.
                                        chord = (float)Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5); // 直線距離
                                        apothem = (float)Math.Pow((Math.Pow(R, 2) - Math.Pow((0.5f * chord), 2)), 0.5); // 中心から線分まで距離
                                        perpX = (X - X1) * (apothem / chord);
                                        perpY = (Y - Y1) * (apothem / chord);  // 中心から線分までの垂直線分

                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1 + perpY, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1 - perpX, 2);
                                    }
                                    else
                                    {
                                        // A negative R on G02 puts the center to the left of
                                        // travel: the same move gives (4, 3.00), and the arc then
                                        // runs the long way round.
                                        chord = (float)Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5); // 直線距離
                                        apothem = (float)Math.Pow((Math.Pow(R, 2) - Math.Pow((0.5f * chord), 2)), 0.5); // 中心から線分まで距離
                                        perpX = (X - X1) * (apothem / chord);
                                        perpY = (Y - Y1) * (apothem / chord);// 中心から線分までの垂直線分

                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1 - perpY, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1 + perpX, 2);
                                        Grr *= -1;
                                    }
                                }
                                else
                                {
                                    // For G03 the sides swap. A positive R puts the center to the
                                    // left of travel and a negative R puts it to the right.
                                    if (((float)Math.Round(Math.Abs(R) * 2 - 0.001f, 3) == (float)Math.Round(Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5), 2)))
                                    {
                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1, 2);
                                    }
                                    else if (R > 0)
                                    {
                                        chord = (float)Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5); // 直線距離
                                        apothem = (float)Math.Pow((Math.Pow(R, 2) - Math.Pow((0.5f * chord), 2)), 0.5); // 中心から線分まで距離
                                        perpX = (X - X1) * (apothem / chord);
                                        perpY = (Y - Y1) * (apothem / chord);// 中心から線分までの垂直線分

                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1 - perpY, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1 + perpX, 2);
                                    }
                                    else
                                    {
                                        chord = (float)Math.Pow((Math.Pow((X - X1), 2) + Math.Pow((Y - Y1), 2)), 0.5); // 直線距離
                                        apothem = (float)Math.Pow((Math.Pow(R, 2) - Math.Pow((0.5f * chord), 2)), 0.5); // 中心から線分まで距離
                                        perpX = (X - X1) * (apothem / chord);
                                        perpY = (Y - Y1) * (apothem / chord);  // 中心から線分までの垂直線分

                                        Gxx = (float)Math.Round(0.5f * (X - X1) + X1 + perpY, 2);
                                        Gyy = (float)Math.Round(0.5f * (Y - Y1) + Y1 - perpX, 2);
                                    }
                                }
                                Grr = Math.Abs(Grr); // 負のRでも半径は正

                                // When |R| is less than half the chord, the square root is NaN,
                                // for example R2 over a chord of 8. The scan then stops with an
                                // error, as in the full circle case.
                                if (double.IsNaN(Gxx) || double.IsNaN(Gyy))
                                {
                                    Array.Resize(ref NCout, Math.Max(NCout.Length, i + 2)); // メッセージ2行分の枠
                                    NCout[i] = "(!!! ERROR !!!)";
                                    i += 1;
                                    NCout[i] = "(R？ 円弧の中心が計算できません。)";
                                    i += 1;
                                    IEND = k;
                                }
                            }
                            else
                            {
                                // IJが抜けている（エラー）
                                Array.Resize(ref NCout, Math.Max(NCout.Length, i + 2)); // メッセージ2行分の枠
                                NCout[i] = "(!!! ERROR !!!)";
                                i += 1;
                                NCout[i] = "(RIJの値がないため計算できません。)";
                                i += 1;
                                IEND = k;
                            }

                            // 移動前位置の角度計算
                            degStart = (float)Math.Atan2((Y1 - Gyy), (X1 - Gxx)) * 180f / 3.1415925f;
                            // Both angles are measured at the center in degrees with atan2 and
                            // then moved into the range 0 to 360. A point straight below the
                            // center gives −90, which is stored as 270.
                            degEnd = (float)Math.Atan2((Y - Gyy), (X - Gxx)) * 180f / 3.1415925f;

                            if (degStart < 0)
                            {
                                degStart = 360 + degStart; // 移動前角度
                            }
                            if (degEnd < 0)
                            {
                                degEnd = 360 + degEnd; // 移動後角度
                            }
                            // The step angle in radians is Gen divided by the radius, so each
                            // chord spans an arc length of about Gen. Gen 0.5 on radius 10 gives
                            // 0.05 rad.
                            DIVGen = Gen / Grr;   // 分割角度
                            // For G02 the clockwise sweep runs from degStart down to degEnd,
                            // wrapping through 0 when degEnd is larger. Equal angles mean a full
                            // circle of 2π. The count is the sweep in radians divided by the step,
                            // truncated: start 90 and end 0 with a step of 0.05 gives 1.5708 /
                            // 0.05 = 31.4, so 31 segments.
                            if (G0 == 2)
                            {
                                // NaN angles come from a NaN center, and nine divisions are used
                                // for them.
                                if (float.IsNaN(degStart) || float.IsNaN(degEnd))
                                {
                                    divGeneration = 9;
                                }
                                else if (degStart == degEnd)
                                {
                                    divGeneration = (int)(6.28318F / DIVGen);
                                }
                                else if (degStart > degEnd)
                                {
                                    divGeneration = (int)((degStart - degEnd) * 3.14159F / 180 / DIVGen);
                                }
                                else
                                {
                                    divGeneration = (int)((360 - degEnd + degStart) * 3.14159F / 180 / DIVGen);
                                }
                                // Z changes by the same amount on each segment, giving a helical
                                // move. With divGeneration 0 the float division gives infinity or
                                // NaN, and neither equals 0, so the first branch writes one G01
                                // straight to the end point with Z.
                                zStep = (Z - Z1) / divGeneration;
                                if (zStep != 0)
                                {
                                    if (divGeneration != 0)
                                    {
                                        // Point n lies at angle degStart − n × DIVGen, going
                                        // clockwise. The first point opens the G01 block, and
                                        // later points carry axes only because G01 stays modal.
                                        // The loop covers points 2 to divGeneration − 1, and the
                                        // exact end point comes last, so 31 segments give 30
                                        // computed points plus the end.
                                        NCend = "G01X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 - DIVGen) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 - DIVGen) + Gyy).ToString()) + "Z" + numerical_check(1, (Z1 + zStep).ToString()) + "\n";
                                        kasa = 2;
                                        while (kasa < divGeneration)       // 残りの分割
                                        {
                                            NCend += "X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 - DIVGen * kasa) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 - DIVGen * kasa) + Gyy).ToString()) + "Z" + numerical_check(1, (Z1 + (zStep * kasa)).ToString()) + "\n";
                                            kasa = kasa + 1;
                                        }
                                        NCend += "X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString()) + "Z" + numerical_check(1, Z.ToString());   // 終点座標
                                    }
                                    else
                                    {
                                        NCend = "G01X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString()) + "Z" + numerical_check(1, Z.ToString());
                                    }
                                }
                                else
                                {
                                    // When Z does not change, the same points are written with X
                                    // and Y only.
                                    if (divGeneration != 0)
                                    {
                                        NCend = "G01X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 - DIVGen) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 - DIVGen) + Gyy).ToString()) + "\n";
                                        kasa = 2;
                                        while (kasa < divGeneration)       // 残りの分割
                                        {
                                            NCend += "X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 - DIVGen * kasa) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 - DIVGen * kasa) + Gyy).ToString()) + "\n";
                                            kasa = kasa + 1;
                                        }
                                        NCend += "X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString());   // 終点座標
                                    }
                                    else
                                    {
                                        NCend = "G01X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString());
                                    }
                                }
                            }
                            else　   // G03円弧補間
                            {
                                // For G03 the counterclockwise sweep runs from degStart up to
                                // degEnd, wrapping through 360. Start 350 and end 10 give 360 + 10
                                // − 350 = 20 degrees.
                                if (float.IsNaN(degStart) || float.IsNaN(degEnd))
                                {
                                    divGeneration = 9;
                                }
                                else if (degStart == degEnd)
                                {
                                    divGeneration = (int)(6.28318F / DIVGen);
                                }
                                else if (degStart < degEnd)
                                {
                                    divGeneration = (int)((degEnd - degStart) * 3.14159F / 180 / DIVGen);
                                }
                                else
                                {
                                    divGeneration = (int)((360 + degEnd - degStart) * 3.14159F / 180 / DIVGen);
                                }
                                zStep = (Z - Z1) / divGeneration;
                                if (zStep != 0)
                                {
                                    if (divGeneration != 0)
                                    {
                                        // Point n lies at angle degStart + n × DIVGen, going
                                        // counterclockwise. Otherwise the lines are built as in
                                        // the G02 case.
                                        NCend = "G01X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 + DIVGen) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 + DIVGen) + Gyy).ToString()) + "Z" + numerical_check(1, (Z1 + zStep).ToString()) + "\n";
                                        kasa = 2;
                                        while (kasa < divGeneration)       // 残りの分割
                                        {
                                            NCend += "X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 + DIVGen * kasa) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 + DIVGen * kasa) + Gyy).ToString()) + "Z" + numerical_check(1, (Z1 + (zStep * kasa)).ToString()) + "\n";
                                            kasa = kasa + 1;
                                        }
                                        NCend += "X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString()) + "Z" + numerical_check(1, Z.ToString());   // 終点座標
                                    }
                                    else
                                    {
                                        NCend = "G01X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString()) + "Z" + numerical_check(1, Z.ToString());
                                    }
                                }
                                else
                                {
                                    if (divGeneration != 0)
                                    {
                                        NCend = "G01X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 + DIVGen) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 + DIVGen) + Gyy).ToString()) + "\n";
                                        kasa = 2;
                                        while (kasa < divGeneration)       // 残りの分割
                                        {
                                            NCend += "X" + numerical_check(1, (Grr * (float)Math.Cos(degStart * 3.14159F / 180 + DIVGen * kasa) + Gxx).ToString()) + "Y" + numerical_check(1, (Grr * (float)Math.Sin(degStart * 3.14159F / 180 + DIVGen * kasa) + Gyy).ToString()) + "\n";
                                            kasa = kasa + 1;
                                        }
                                        NCend += "X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString());   // 終点座標
                                    }
                                    else
                                    {
                                        NCend = "G01X" + numerical_check(1, X.ToString()) + "Y" + numerical_check(1, Y.ToString());
                                    }
                                }
                            }
                        }
                        // モーダル省略
                        if (outAll == true)
                        {
                            // After G92, G54–G59 or G15, an axis is written when it appears on the
                            // line or when it differs from the previous line's value.
                            if (posX == true || X != X1) NCX = "X" + numerical_check(1, X.ToString());
                            if (posY == true || Y != Y1) NCY = "Y" + numerical_check(1, Y.ToString());
                            if (posZ == true || Z != Z1) NCZ = "Z" + numerical_check(1, Z.ToString());
                        }
                        else
                        {
                            // Otherwise each axis is written the first time it appears and, after
                            // that, only when its value differs from the previous line. A repeated
                            // X5. after X5. is dropped, while a changed X is written even if it
                            // came from a U word.
                            if (dBX == false)
                            {
                                if (X == X1)
                                {
                                }
                                else
                                {
                                    NCX = "X" + numerical_check(1, X.ToString());
                                }
                            }
                            else
                            {
                                if (posX == true)
                                {
                                    NCX = "X" + numerical_check(1, X.ToString());
                                    dBX = false;
                                }
                            }
                            if (dBY == false)
                            {
                                if (Y == Y1)
                                {
                                }
                                else
                                {
                                    NCY = "Y" + numerical_check(1, Y.ToString());
                                }
                            }
                            else
                            {
                                if (posY == true)
                                {
                                    NCY = "Y" + numerical_check(1, Y.ToString());
                                    dBY = false;
                                }
                            }
                            if (dBZ == false)
                            {
                                if (Z == Z1)
                                {
                                }
                                else
                                {
                                    NCZ = "Z" + numerical_check(1, Z.ToString());
                                }
                            }
                            else
                            {
                                if (posZ == true)
                                {
                                    NCZ = "Z" + numerical_check(1, Z.ToString());
                                    dBZ = false;
                                }
                            }
                        }
                    }
                    // After an error branch sets IEND to k, this test fails. The line that raised
                    // the error is not written, k is not advanced, and the while loop ends.
                    if (IEND != k)
                    {
                        if (G0 <= 1)       // G00,G01直線補間
                        {
                            // A straight move is written as its G codes, then its axes, then the
                            // other words and the comment.
                            NCout[i] = NCcomd + NCX + NCY + NCZ + NCetc + NCrem;
                        }
                        else          // G02,G03 円弧補間
                        {
                            // An arc line becomes its original block in parentheses, with the
                            // division count and Gen appended, followed by the generated G01
                            // lines. The other words and the comment are attached to the last
                            // line, after the end point.
                            NCout[i] = "(" + NCcomd + NCX + NCY + NCZ + NCI + NCJ + NCK + NCR + " -- " + "G01DIV" + divGeneration.ToString() + "X" + Gen.ToString() + ")\n" + NCend + NCetc + NCrem;
                            // NCend is cleared so the next arc starts empty.
                            NCend = "";   // 終了
                        }
                        // The per-line text is cleared. The position, G0, pos90, outAll and the dB
                        // flags carry over to the next line.
                        NCcomd = ""; NCX = ""; NCY = ""; NCZ = ""; NCI = ""; NCJ = ""; NCK = ""; NCR = ""; NCetc = ""; NCrem = "";

                        // k steps over the newline. The current position becomes the start point
                        // X1, Y1, Z1 for the next line's arc and modal checks.
                        k = k + 1;
                        i = i + 1;
                        X1 = X;
                        Y1 = Y;
                        Z1 = Z;

                        // フラグをクリア
                        posX = false;
                        posY = false;
                        posZ = false;
                        posI = false;
                        posJ = false;
                        posK = false;
                        posR = false;
                        // Offsets are zeroed so that a line with only J uses I = 0. R keeps its
                        // last value but is used only when a new R word sets posR again.
                        Ival = 0;
                        Jval = 0;
                        Kval = 0;
                    }

                }
            }
            // Entries are joined with LF, including the LFs inside expanded arcs, and all line
            // ends become CRLF on return. Null entries left after an early stop join as empty
            // strings.
            NCcomb = string.Join("\n", NCout);
            progressBar1.Value = 0;
            // 改行変換
            return NCcomb.Replace("\n", "\r\n");
        }

        /// <summary>
        /// Formats a number for NC output with at most three decimals and no trailing zeros. 12.345
        /// stays as it is, 12.340 gives 12.34, 12.500 gives 12.5, and 12.000 gives "12." with
        /// keepDot 1 (axis values) or "12" with keepDot 0.
        /// </summary>
        private string numerical_check(int keepDot, string numerical)
        {
            // This test uses the unrounded value, so it returns "0" without a point even for axes.
            // A value such as 0.0004 passes it and comes out as "0." when keepDot is 1.
            if (Math.Abs(float.Parse(numerical)) <= 0.0001)
            {
                return numerical = "0";
            }
            else
            {
                int decA1;

                numerical = String.Format("{0:f3}", float.Parse(numerical));
                // decA1 is the position of the decimal point, so decA1 + 3 is the third decimal
                // digit. When that digit is not 0, the three-decimal form is returned unchanged.
                decA1 = numerical.IndexOf('.', 0);

                if (Mid_A(numerical, decA1 + 3, 1) != "0")
                {
                    return numerical;
                }
                else
                {
                    if (Mid_A(numerical, decA1 + 1, 3) == "000")
                    {
                        if (keepDot == 1) numerical = String.Format("{0:f0}", float.Parse(numerical)) + "."; else  numerical = String.Format("{0:f0}", float.Parse(numerical));
                    }
                    else if (Mid_A(numerical, decA1 + 2, 2) == "00")
                    {
                        numerical = String.Format("{0:f1}", float.Parse(numerical));
                    }
                    else if (Mid_A(numerical, decA1 + 3, 1) == "0")
                    {
                        numerical = String.Format("{0:f2}", float.Parse(numerical));
                    }
                    return numerical;
                }
            }
        }

        /// <summary>
        /// Replaces the S and F values in textBox1 with the two boxes' values after checking them.
        /// A box that fails its check turns OrangeRed, and those colors then choose the error
        /// message.
        /// </summary>
        private void buttonSF_Click(object sender, EventArgs e)
        {
            textBoxSendS.BackColor = SystemColors.Window;
            textBoxSendF.BackColor = SystemColors.Window;

            // The text is left unchanged when it has no uppercase S and no F. The box colors were
            // reset just before, so earlier error marks are cleared in that case too.
            if ((!textBox1.Text.Contains("S")) && (!textBox1.Text.Contains("F")) )
            {
                return;
            }
            string NCtext = textBox1.Text;            
            string S = textBoxSendS.Text.Trim();
            string F = textBoxSendF.Text.Trim();

            double bufDbl;
            // S is accepted when it parses as a number from 2 to 1000 inclusive. A failed parse
            // leaves bufDbl at 0, which fails the first part of the test.
            if (!(double.TryParse(S,out bufDbl) && !(bufDbl < 2)) || bufDbl > 1000)
            {
                textBoxSendS.BackColor = Color.OrangeRed;               
            }


            // F is accepted when it parses and is greater than 0.
            if ((!double.TryParse(F, out bufDbl)) || bufDbl <= 0)
            {
                textBoxSendF.BackColor = Color.OrangeRed;
            }


            // The back colors act as the check results here, so each box's color must be set only
            // by the checks above.
            if ((textBoxSendS.BackColor == Color.OrangeRed) && (textBoxSendF.BackColor == Color.OrangeRed))
            {
                MessageBox.Show("1000 >= S > 2 , F > 0 の数値にしてください", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (textBoxSendS.BackColor == Color.OrangeRed)
            {
                MessageBox.Show("1000 >= S > 2 の数値にして下さい", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            else if (textBoxSendF.BackColor == Color.OrangeRed)
            {
                MessageBox.Show("F > 0 の数値にしてください", "入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // SとFの変更 (G38.2 の行の F はそのまま)
                NCtext = Regex.Replace(NCtext, @"S\d+(\.\d+)?", "S" + S);
                // The S replacement covers the whole text, G38.2 lines and comments included, and
                // inserts the box text as typed: "S1200" becomes "S800" for S = 800. F is then
                // replaced line by line so that G38.2 lines can be skipped. Lines are split on
                // CRLF or LF and rejoined with CRLF.
                string[] lines = NCtext.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.None);
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Contains("G38.2")) continue;
                    // Every F number on the line is replaced: "G01X5.F100" becomes "G01X5.F250"
                    // for F = 250.
                    lines[i] = Regex.Replace(lines[i], @"F\d+(\.\d+)?", $"F{F}");
                }
                textBox1.Text = string.Join("\r\n", lines);
            }
        }



    }
}
