/*
 * Rewrites an NC program line by line, rotating every XY position and arc centre about the origin
 * by a configured angle. It also builds vertical fill strokes from outline data and prunes
 * redundant DXF geometry. NC_Affine walks the text one character at a time and collects each word
 * of a line into its own output string. When it reaches the line's newline it computes the arc
 * centre, rotates, and writes the reassembled line; Mid_A, moziNumberEnd_B, numerical_check and
 * PointAffine_Zrote are its helpers. AScanIntersections pairs sorted crossing points into strokes,
 * and CleanDxfGeometry runs all removal passes on a copy and changes the loaded drawing only after
 * the user agrees.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Numerics;
using System.Xml.Linq;
using Microsoft.VisualBasic;
using System.Security.Policy;
using OpenTK.Graphics.OpenGL;
using netDxf;
using netDxf.Entities;
using DxfVector3 = netDxf.Vector3;
using Vector2 = System.Numerics.Vector2;
using System.Windows;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Returns one entry per newline of the input, joined with CRLF. A line is written only
        /// when its newline is reached; a last line without one is given one first. Position,
        /// G mode and absolute/relative mode carry over from line to line.
        /// </summary>
        private string NC_Affine(string NCtext)
        {
            // Normalising to LF lets every end-of-line test look for a single '\n'; LineCount is
            // then the number of '\n' characters.
            NCtext = NCtext.Replace("\r\n", "\n");
            if (!NCtext.EndsWith("\n")) NCtext += "\n"; //最終行に改行がなければ加える
            int LineCount = NCtext.Length - NCtext.Replace("\n", "").Length;

            int Cnt = 0;
            // One slot per newline; blank lines get "" so the output keeps the input's line count.
            string[] ArrayNCtext = new string[LineCount]; //要素数LineCount
            string Moji;
            string tmpNum = "";
            int kaiperiod = 0;
            int i = 0;
            int num = 0;
            int len = NCtext.Length;

            int dtNum; //エレメントの文字列位置
            string NC_Affine = "";
            // X, Y and R hold the current absolute, unrotated position (R carries the Z word);
            // oldX/oldY are the previous line's end and serve as the arc start point.
            float X = 0;
            float Y = 0;
            float R = 0;
            float oldX = 0;
            float oldY = 0;
            float oldR = 0;
            float preX = 0; //前回出力した座標（回転後）
            float preY = 0;
            float preR = 0;
            // rotX/Y/R are the rotated copy of the current position that is actually written
            // out.
            float rotX = 0;
            float rotY = 0;
            float rotR = 0;
            float iOff = 0;
            float jOff = 0;
            float RIJ = 0;
            float RI = 0;
            float RR = 0;
            float codeNum = 0;
            //出力用
            string tX = "";
            string tY = "";
            string tZ = "";
            string tI = "";
            string tJ = "";
            string tK = "";
            string tO = "";
            string tG = "";
            string tOther = "";
            string tE = "";
            //
            bool X_flag = false;
            bool Y_flag = false;
            bool Z_flag = false;

            bool I_flag = false;
            bool J_flag = false;
            bool K_flag = false;

            bool R_flag = false;
            bool XIJ_ON = true; //絶対:XIJ_ON,相対:!XIJ_ON
            bool gokan_flag = false; //行内で命令を処理したか

            bool forceXYZ = false; //G15 G92 G54-59ならTrue（XYZを必ず出力）

            int Gmode = 0; //トレースする軌跡のモードの判定
            float rotDeg = 0; //回転シマスタンス
            // The angle is in degrees: the setting plus 90. A setting of "0" rotates by 90°, and
            // "-90" gives 0, which skips rotation entirely. float.Parse throws if the setting is
            // not a number.
            rotDeg = float.Parse(SOLBENEX.Properties.Settings.Default.D_F1tSA) + 90;

            //計算できない円弧指定ELSEこの時点適応
            float Sx = 0;
            float Sy = 0;

            // Error handling sets len to i, which ends this loop.
            while (len - 1 >= i)
            {
                Moji = Mid_A(NCtext, i, 1);
                // Reset on every character, so the "\n" case always takes its blank-line branch. A
                // newline that ends a line with words is consumed by the end-of-line block below
                // and never reaches the switch.
                gokan_flag = false;
                switch (Moji)
                {
                    // If ')' comes before the newline, the comment is copied through ')' and i
                    // moves past it. Otherwise it is copied up to the newline and ')' is appended,
                    // so "(ABC" becomes "(ABC)".
                    case "(":
                        dtNum = i;
                        if (NCtext.IndexOf(')', i) >= 0 && NCtext.IndexOf(')', i) <= NCtext.IndexOf('\n', i))
                        {
                            i = NCtext.IndexOf(')', i);
                            tE = "(" + Mid_A(NCtext, dtNum + 1, i - dtNum);
                            i++;
                        }
                        else
                        {
                            i = NCtext.IndexOf('\n', i);
                            tE = "(" + Mid_A(NCtext, dtNum + 1, i - dtNum - 1) + ")"; //工夫必要.()～改行まで括弧がなければ加える。
                        }
                        gokan_flag = true;
                        break;
                    // The rest of the line is copied after "G28", and i is left on the newline so
                    // the line ends here.
                    case "鰐":
                        dtNum = i;
                        i = NCtext.IndexOf('\n', i);
                        tE = "G28" + Mid_A(NCtext, dtNum + 1, i - dtNum - 1);
                        gokan_flag = true;
                        break;
                    // A number without a point (other than "0") is read in thousandths: "X1500"
                    // gives 1.5, and so does "X1.5". An unparsable number leaves X as it was but
                    // still marks X as given.
                    case "X":
                        dtNum = i;
                        // moziNumberEnd_B returns the last index of the number, so Mid_A takes the
                        // characters from just after the letter up to i inclusive: "X1.5Y" yields
                        // "1.5".
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            // After G91 the value is added to X, so X always stays absolute.
                            if (XIJ_ON == true)
                            {
                                if (kaiperiod == 0)
                                {
                                    X = float.Parse(tmpNum) * 0.001f;
                                }
                                else
                                {
                                    X = float.Parse(tmpNum);
                                }
                            }
                            else
                            {
                                if (kaiperiod == 0)
                                {
                                    X = X + (float.Parse(tmpNum) * 0.001f);
                                }
                                else
                                {
                                    X = X + float.Parse(tmpNum);
                                }
                            }
                        }
                        catch { }
                        kaiperiod = 0;
                        gokan_flag = true;
                        X_flag = true;
                        break;
                    // U, V and W are always incremental on X, Y and Z, whatever the G90/G91 state.
                    case "U":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                X = X + (float.Parse(tmpNum) * 0.001f);
                            }
                            else
                            {
                                X = X + float.Parse(tmpNum);
                            }
                        }
                        catch
                        { }
                        kaiperiod = 0;
                        gokan_flag = true;
                        X_flag = true;
                        break;
                    case "Y":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (XIJ_ON == true)
                            {
                                if (kaiperiod == 0)
                                {
                                    Y = float.Parse(tmpNum) * 0.001f;
                                }
                                else
                                {
                                    Y = float.Parse(tmpNum);
                                }
                            }
                            else
                            {
                                if (kaiperiod == 0)
                                {
                                    Y = Y + (float.Parse(tmpNum) * 0.001f);
                                }
                                else
                                {
                                    Y = Y + float.Parse(tmpNum);
                                }
                            }
                        }
                        catch { }
                        kaiperiod = 0;
                        gokan_flag = true;
                        Y_flag = true;
                        break;
                    case "V":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                Y = Y + (float.Parse(tmpNum) * 0.001f);
                            }
                            else
                            {
                                Y = Y + float.Parse(tmpNum);
                            }
                        }
                        catch
                        { }
                        kaiperiod = 0;
                        gokan_flag = true;
                        Y_flag = true;
                        break;
                    // Z is kept in R, not in RR, so it never mixes with an arc radius.
                    case "Z":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (XIJ_ON == true)
                            {
                                if (kaiperiod == 0)
                                {
                                    R = float.Parse(tmpNum) * 0.001f;
                                }
                                else
                                {
                                    R = float.Parse(tmpNum);
                                }
                            }
                            else
                            {
                                if (kaiperiod == 0)
                                {
                                    R = R + (float.Parse(tmpNum) * 0.001f);
                                }
                                else
                                {
                                    R = R + float.Parse(tmpNum);
                                }
                            }
                        }
                        catch { }
                        kaiperiod = 0;
                        gokan_flag = true;
                        Z_flag = true;
                        break;
                    case "W":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                R = R + (float.Parse(tmpNum) * 0.001f);
                            }
                            else
                            {
                                R = R + float.Parse(tmpNum);
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        Z_flag = true;
                        break;
                    case "I":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                iOff = float.Parse(tmpNum) * 0.001f;
                            }
                            else
                            {
                                iOff = float.Parse(tmpNum);
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        I_flag = true;
                        K_flag = true;
                        break;
                    case "J":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                jOff = float.Parse(tmpNum) * 0.001f;
                            }
                            else
                            {
                                jOff = float.Parse(tmpNum);
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        I_flag = true;
                        J_flag = true;
                        break;
                    case "K":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                RIJ = float.Parse(tmpNum) * 0.001f;
                            }
                            else
                            {
                                RIJ = float.Parse(tmpNum);
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        K_flag = true;
                        J_flag = true;
                        break;
                    // RR's sign selects which of the two possible centres is used further down.
                    case "R":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0 || tmpNum == "0")
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            if (kaiperiod == 0)
                            {
                                RR = float.Parse(tmpNum) * 0.001f;
                            }
                            else
                            {
                                RR = float.Parse(tmpNum);
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        R_flag = true;
                        break;
                    // G0–G3 set Gmode, which stays in force on later lines. G92, G54–G59 and G15
                    // force XYZ output until the next G0–G3.
                    case "G":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        if (tmpNum.IndexOf('.', 0) >= 0)
                            kaiperiod = 1;
                        i++;
                        try
                        {
                            // The number is parsed as a float, so "G01" and "G1" both match 1.
                            codeNum = float.Parse(tmpNum);
                            if (codeNum == 0)
                            {
                                tG = tG + "G00";
                                Gmode = 0;
                                forceXYZ = false;
                            }
                            else if (codeNum == 1)
                            {
                                tG = tG + "G01";
                                Gmode = 1;
                                forceXYZ = false;
                            }
                            else if (codeNum == 2)
                            {
                                tG = tG + "G02";
                                Gmode = 2;
                                forceXYZ = false;

                            }
                            else if (codeNum == 3)
                            {
                                tG = tG + "G03";
                                Gmode = 3;
                                forceXYZ = false;
                            }
                            else if (codeNum == 92)
                            {
                                tG = tG + "G92";
                                forceXYZ = true;
                            }
                            else if (54 <= codeNum && codeNum <= 59)
                            {
                                tG = tG + "G" + codeNum.ToString();
                                forceXYZ = true;
                            }
                            else if (codeNum == 15)
                            {
                                tG = tG + "G15";
                                forceXYZ = true;
                            }
                            else
                            {
                                if (codeNum == 90)
                                {
                                    XIJ_ON = true;
                                }
                                else if (codeNum == 91)
                                {
                                    XIJ_ON = false;
                                    codeNum = 90;
                                }
                                // With forceDot false no point is appended, so "G17" stays "G17".
                                tG = tG + "G" + numerical_check(false, codeNum.ToString());
                            }
                        }
                        catch
                        {
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        break;
                    // The O word is copied as written; without a number, a message names line
                    // Cnt+1 and tG becomes "(O)".
                    case "O":
                        dtNum = i;
                        i = moziNumberEnd_B(i, NCtext);
                        tmpNum = Mid_A(NCtext, dtNum + 1, i - dtNum);
                        i++;
                        try
                        {
                            codeNum = float.Parse(tmpNum);
                            tO = "O" + tmpNum;
                        }
                        catch
                        {
                            System.Windows.Forms.MessageBox.Show(Convert.ToString(Cnt + 1) + "行目の　O　に数値がありません");
                            tG = "(O)";
                        }
                        kaiperiod = 0;
                        gokan_flag = true;
                        break;
                    // Reached only for empty lines; each consecutive newline stores "" and
                    // advances Cnt and progressBar1 together.
                    case "\n":
                        if (gokan_flag == false)
                        {
                            //命令のない行は空行として進める
                            ArrayNCtext[Cnt] = "";
                            i++;
                            Cnt++;
                            progressBar1.Value = Math.Min(Cnt, progressBar1.Maximum);
                            Moji = Mid_A(NCtext, i, 1);
                            while (Moji == "\n")
                            {
                                ArrayNCtext[Cnt] = "";
                                Cnt++;
                                progressBar1.Value = Math.Min(Cnt, progressBar1.Maximum);
                                i++;
                                Moji = Mid_A(NCtext, i, 1);
                            }
                            gokan_flag = false;
                        }
                        break;
                    // Every other character is appended in order, including spaces, letters such
                    // as F, M and S, and their digits. It is emitted after I/J: "G01 F200X5."
                    // comes out as "G01X5. F200" when X changes.
                    default:
                        tOther = tOther + Mid_A(NCtext, i, 1);
                        i++;
                        gokan_flag = true;
                        break;
                }

                // The line is finished when the step just taken left i on a newline.
                num = NCtext.IndexOf('\n', i);
                if (num == i)
                {
                    // Only coordinate or offset words trigger position work; a line with only a G
                    // code or a comment leaves all positions alone.
                    if (X_flag == true || Y_flag == true || Z_flag == true || I_flag == true || K_flag == true || J_flag == true) //絶対指定or相対指定
                    {
                        if (Gmode >= 2) //円弧ならば。迷う.
                        {
                            // End equal to start means a full circle, which is only possible when
                            // the centre is given by I/J.
                            if (X == oldX && Y == oldY && I_flag)
                            {
                                Sx = oldX + iOff;
                                Sy = oldY + jOff;
                            }
                            else if (X == oldX && Y == oldY && !I_flag)
                            {
                                // Two message lines are written, and setting len to i stops the
                                // loop and suppresses this line's output.
                                Array.Resize(ref ArrayNCtext, Math.Max(ArrayNCtext.Length, Cnt + 2)); //メッセージ2行分の枠
                                ArrayNCtext[Cnt] = "(!!! ERROR !!!)";
                                Cnt++;
                                ArrayNCtext[Cnt] = "(IJの値がないため計算出来ません。)";
                                Cnt++;
                                len = i;//強制break
                            }
                            else if (I_flag) //IJで円中心座標が取れる
                            {
                                Sx = oldX + iOff;
                                Sy = oldY + jOff;
                            }
                            else if (R_flag) //Ｒで部分座標が取れる
                            {
                                if (RR < 0)
                                {
                                    RR = RR - 0.0005f;
                                }
                                else
                                {
                                    RR = RR + 0.0005f;
                                } //四捨五入入測定誤差減少
                                // Example: "R5." becomes 5.0005 here, so the diameter test below
                                // takes 0.001 back off and compares 10 with the chord (2 decimals).
                                RI = RR;
                                if (Gmode == 2)
                                {
                                    // If the diameter equals the chord length (rounded to two
                                    // decimals), the arc is a half circle and its centre is the
                                    // chord midpoint.
                                    if ((float)Math.Round(Math.Abs(RR) * 2 - 0.001f, 3) == (float)Math.Round(Math.Pow(Math.Pow((X - oldX), 2) + Math.Pow((Y - oldY), 2), 0.5), 2))
                                    {   
                                        Sx = (float)Math.Round((0.5f * (X - oldX)) + oldX, 2);
                                        Sy = (float)Math.Round((0.5f * (Y - oldY)) + oldY, 2);
                                    }
                                    else if (RR > 0)
                                    {
                                        // A is the chord, and B is the distance from the chord
                                        // midpoint to the centre. (RIxx, -C) is (dy, -dx)·B/A,
                                        // pointing to the right of travel. Example: G2 from (0,0)
                                        // to (6,0) with R5. gives B≈4.0006 and a centre of (3,
                                        // -4.00).
                                        float A, B, C, RIxx;
                                        A = (float)Math.Pow(Math.Pow(X - oldX, 2) + Math.Pow(Y - oldY, 2), 0.5);
                                        B = (float)Math.Pow(Math.Pow(RR, 2) - Math.Pow(0.5f * A, 2), 0.5);
                                        C = (X - oldX) * (B / A);
                                        RIxx = (Y - oldY) * (B / A);
                                        Sx = (float)Math.Round((0.5f * (X - oldX)) + oldX + RIxx, 2);
                                        Sy = (float)Math.Round((0.5f * (Y - oldY)) + oldY - C, 2);
                                    }
                                    else
                                    {
                                        // For G2, a negative R puts the centre on the left of
                                        // travel, and RI changes sign with it.
                                        float A, B, C, RIxx;
                                        A = (float)Math.Pow(Math.Pow(X - oldX, 2) + Math.Pow(Y - oldY, 2), 0.5);
                                        B = (float)Math.Pow(Math.Pow(RR, 2) - Math.Pow(0.5f * A, 2), 0.5);
                                        C = (X - oldX) * (B / A);
                                        RIxx = (Y - oldY) * (B / A);
                                        Sx = (float)Math.Round((0.5f * (X - oldX)) + oldX - RIxx, 2);
                                        Sy = (float)Math.Round((0.5f * (Y - oldY)) + oldY + C, 2);
                                        RI = RI * (-1);
                                    }
                                }
                                else
                                {
                                    // G3 mirrors G2: a positive R puts the centre on the left, a
                                    // negative R on the right.
                                    if ((float)Math.Round(Math.Abs(RR) * 2 - 0.001f, 3) == (float)Math.Round(Math.Pow(Math.Pow(X - oldX, 2) + Math.Pow(Y - oldY, 2), 0.5), 2))
                                    {
                                        Sx = (float)Math.Round(0.5f * (X - oldX) + oldX, 2);
                                        Sy = (float)Math.Round(0.5f * (Y - oldY) + oldY, 2);

                                    }
                                    else if (RR > 0)
                                    {
                                        float A, B, C, RIxx;
                                        A = (float)Math.Pow(Math.Pow((X - oldX), 2) + Math.Pow((Y - oldY), 2), 0.5);
                                        B = (float)Math.Pow(Math.Pow(RR, 2) - Math.Pow(0.5f * A, 2), 0.5);
                                        C = (X - oldX) * (B / A);
                                        RIxx = (Y - oldY) * (B / A);
                                        Sx = (float)Math.Round((0.5f * (X - oldX)) + oldX - RIxx, 2);
                                        Sy = (float)(Math.Round(0.5f * (Y - oldY) + oldY + C, 2));
                                    }
                                    else
                                    { //RR<0
                                        float A, B, C, RIxx;
                                        A = (float)Math.Pow(Math.Pow((X - oldX), 2) + Math.Pow((Y - oldY), 2), 0.5);
                                        B = (float)Math.Pow(Math.Pow(RR, 2) - Math.Pow(0.5f * A, 2), 0.5);
                                        C = (X - oldX) * (B / A);
                                        RIxx = (Y - oldY) * (B / A);
                                        Sx = (float)Math.Round(0.5f * (X - oldX) + oldX + RIxx, 2);
                                        Sy = (float)Math.Round(0.5f * (Y - oldY) + oldY - C, 2);
                                    }
                                }

                                // NaN arises when |R| is less than half the chord, because B then
                                // takes the square root of a negative number.
                                if (double.IsNaN(Sx) || double.IsNaN(Sy))
                                {
                                    Array.Resize(ref ArrayNCtext, Math.Max(ArrayNCtext.Length, Cnt + 2)); //メッセージ2行分の枠
                                    ArrayNCtext[Cnt] = "(!!! ERROR !!!)";
                                    Cnt++;
                                    ArrayNCtext[Cnt] = "(R？ 円弧の中心が計算できません。)";
                                    Cnt++;
                                    len = i;
                                }
                            }
                            else
                            {
                                Array.Resize(ref ArrayNCtext, Math.Max(ArrayNCtext.Length, Cnt + 2)); //メッセージ2行分の枠
                                ArrayNCtext[Cnt] = "(!!! ERROR !!!)";
                                Cnt++;
                                ArrayNCtext[Cnt] = "(RIJの値がないため計算できません。)";
                                Cnt++;
                                len = i;
                            }
                        }
                        // Only the copies are rotated, so X, Y and R stay unrotated for
                        // incremental words and for the next arc's start point.
                        rotX = X;
                        rotY = Y;
                        rotR = R;

                        /*+++++++++++回転アフィンNCですの++++++++++++*/
                        if (rotDeg != 0) PointAffine_Zrote(ref rotX, ref rotY, ref rotR, rotDeg);
                        /*++++++++++++++++++++++++++++++++++++++++++++*/

                        if (Gmode >= 2)
                        {
                            // The centre is rotated the same way, so I/J become the rotated centre
                            // minus the previous rotated output point. Values within ±0.0005 are
                            // left out.
                            float OFFx = Sx;
                            float OFFy = Sy;
                            float OFFz = rotR;
                            if (rotDeg != 0) PointAffine_Zrote(ref OFFx, ref OFFy, ref OFFz, rotDeg);
                            if (OFFx - preX > 0.0005f || OFFx - preX < -0.0005f) tI = "I" + numerical_check(true, (OFFx - preX).ToString());
                            if (OFFy - preY > 0.0005f || OFFy - preY < -0.0005f) tJ = "J" + numerical_check(true, (OFFy - preY).ToString());
                        }

                        // Under G92, G54–G59 or G15 an axis is written whenever it was given, even
                        // if unchanged, so the coordinate setting keeps its operands.
                        if (forceXYZ == true) //G15 G92 G54-59
                        {
                            if (X_flag || !(rotX == preX)) tX = "X" + numerical_check(true, rotX.ToString());
                            if (Y_flag || !(rotY == preY)) tY = "Y" + numerical_check(true, rotY.ToString());
                            if (Z_flag || !(rotR == preR)) tZ = "Z" + numerical_check(true, rotR.ToString());
                        }
                        else //XYZd空白補間
                        {
                            // Otherwise an axis is written only when its rotated value changed
                            // since the last output line.
                            if (!(rotX == preX)) tX = "X" + numerical_check(true, rotX.ToString());
                            if (!(rotY == preY)) tY = "Y" + numerical_check(true, rotY.ToString());
                            if (!(rotR == preR)) tZ = "Z" + numerical_check(true, rotR.ToString());
                        }
                    }

                    if (len != i) //強制Break終了しそうなら出力しない
                    {
                        ArrayNCtext[Cnt] = (tO + tG + tX + tY + tZ + tI + tJ + tK + tOther + tE);
                        tO = "";
                        tG = "";
                        tX = "";
                        tY = "";
                        tZ = "";
                        tI = "";
                        tJ = "";
                        tK = "";
                        tOther = "";
                        tE = "";

                        ////////////////////////NC生成
                        i++;
                        Cnt++;
                        // old* keeps the unrotated end as the next arc's start, and pre* keeps the
                        // rotated end that I/J and the change tests compare against.
                        oldX = X;
                        oldY = Y;
                        oldR = R;
                        preX = rotX;
                        preY = rotY;
                        preR = rotR;
                        // Flags and offsets are cleared so they do not carry into the next line;
                        // the R radius only matters while R_flag is set.
                        X_flag = Y_flag = Z_flag = I_flag = J_flag = K_flag = R_flag = false;
                        iOff = jOff = RIJ = 0;
                        ////////////////////////NC生成初期化
                    }
                } //改行→位置合わせ
            }
            return NC_Affine = string.Join("\r\n", ArrayNCtext);
        }

        /// <summary>
        /// A value within ±0.0001 returns "0", with no point even when forceDot is set. Otherwise
        /// the three-decimal form is trimmed: 12.000 gives "12." with forceDot or "12" without,
        /// 12.500 gives "12.5", 12.340 gives "12.34", and 12.345 stays as it is.
        /// </summary>
        private string numerical_check(bool forceDot, string numerical)
        {

            /*値が0なら0を返す*****************************/
            if (Math.Abs(float.Parse(numerical)) <= 0.0001f)
                return "0";

            /*値が0以外ならば例えば"X01.000"を返します****/
            numerical = float.Parse(numerical).ToString("F3");//小数点以下3桁仮決め 表示
            // F3 always gives three digits after the point, so the tests below can read dcNum+1 to
            // dcNum+3.
            int dcNum = numerical.IndexOf('.');
            /*0削除****************************************
             * forceDotがtrueの場合、小数点以下が1桁または0桁でも、
             * 小数点(.)だけは残して出力します。
             * Gコードの解析ミスを防ぐための仕様です。
             ********************************************/
            if (numerical[dcNum + 2] == '0' &&
                numerical[dcNum + 3] == '0' &&
                numerical[dcNum + 1] == '0')
                numerical = forceDot
                    ? float.Parse(numerical).ToString("F0") + "."
                    : float.Parse(numerical).ToString("F0");
            else if (numerical[dcNum + 2] == '0' &&
                     numerical[dcNum + 3] == '0')
                numerical = float.Parse(numerical).ToString("F1");
            else if (numerical[dcNum + 3] == '0')
                numerical = float.Parse(numerical).ToString("F2");
            return numerical;
        }

        //ベーシック文字列関数
        private string Mid_A(string text, int start, int length)
        {
            // start is zero-based. A start at or past the end gives "", and a length running past
            // the end is cut back to the rest of the string.
            if (start >= text.Length)
            {
                return string.Empty;
            }
            return start + length <= text.Length
                   ? text.Substring(start, length)
                   : text.Substring(start);
        }


        //灼熱の計算式
        private void PointAffine_Zrote(ref float x, ref float y, ref float z, float rz)
        {
            // Rotates counterclockwise about the origin by rz degrees: (1,0) at 90° becomes about
            // (0,1). z is passed by ref but left untouched.
            float cosZ = (float)Math.Cos(rz * Math.PI / 180.0);
            float sinZ = (float)Math.Sin(rz * Math.PI / 180.0);

            float xNew = cosZ * x - sinZ * y;
            float yNew = sinZ * x + cosZ * y;
            //z（高さ方向）は無回転

            x = xNew;
            y = yNew;
        }


        /// <summary>
        /// Scans the digits, '.' and '-' after the letter at index and returns the index of the
        /// last one. For "X-12.5Y" it returns 5. If no number follows, it returns index itself,
        /// which makes the caller's substring empty.
        /// </summary>
        private int moziNumberEnd_B(int index, string text)
        {
            index++;
            while (index < text.Length)
            {
                char c = text[index];
                if (!Char.IsDigit(c) && c != '.' && c != '-') // マイナスも許容
                {
                    break;
                }
                index++;
            }
            return index - 1;
        }

        /// <summary>
        /// For each vertical line x = minX, minX+pitch, … up to maxX, collects its crossings with
        /// the outline and joins them in pairs into strokes. pitch must be positive, otherwise x
        /// never advances.
        /// </summary>
        public List<ScanningLdata> AScanIntersections(List<DXFdata> dxfDataList, float minX, float maxX, float minY, float maxY, float pitch)
        {
            List<ScanningLdata> lines = new List<ScanningLdata>();

            for (float x = minX; x <= maxX; x += pitch)
            {
                var points = new List<Vector2>();

                foreach (var data in dxfDataList)
                {
                    // Entries whose sx and ex differ by less than 1e-6 are skipped; for the others
                    // VerticalLineIntersection yields at most one point.
                    if (data.lac == 0)
                    {
                        // 垂直線ならスキップ
                        if (Math.Abs(data.sx - data.ex) < 1e-6)
                            continue;

                        Vector2? pt = VerticalLineIntersection(data, x);
                        if (pt.HasValue)
                            points.Add(pt.Value);
                    }
                    else if (data.lac == 2 || data.lac == 3)
                    {
                        // 円弧
                        var arcs = ArcIntersectionWithVerticalLine(data, x);
                        // Entries with lac 2 or 3 can give several crossings each; any other lac
                        // value adds nothing.
                        points.AddRange(arcs);
                    }
                }

                // Sorting by Y makes consecutive pairs alternate between entering and leaving the
                // outline.
                points.Sort((a, b) => a.Y.CompareTo(b.Y));
                // A shared endpoint of two touching segments would be found twice and upset the
                // pairing, so near-equal neighbours are collapsed into one.
                for (int i = 0; i < points.Count - 1; i++)
                {
                    if (Math.Abs(points[i].X - points[i + 1].X) < 1e-6 &&
                        Math.Abs(points[i].Y - points[i + 1].Y) < 1e-6)
                    {
                        points.RemoveAt(i + 1);
                        i--; // 重複削除のたびにiを1減らして再判定
                    }
                }

                // 交点が2つ以上ある場合のみ線を記録
                if (radioButtonMIN.Checked)
                {
                    // Points are paired (0,1), (2,3) and so on; with radioButtonMIN checked each
                    // stroke starts at the larger Y, otherwise at the smaller. A ring gives four
                    // points and two strokes.
                    for (int i = 0; i < points.Count - 1; i += 2)
                    {
                        if (points[i].Y != points[i + 1].Y)
                        {
                            ScanningLdata scanningLdata = new ScanningLdata(x, points[i + 1].Y, x, points[i].Y);
                            lines.Add(scanningLdata);
                        }
                        else
                        {
                            // With the loop's i += 2, this moves on by one point, so the first of
                            // two equal-Y points is dropped and the pairing shifts.
                            i--;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < points.Count - 1; i += 2)
                    {
                        if (points[i].Y != points[i + 1].Y)
                        {
                            ScanningLdata scanningLdata = new ScanningLdata(x, points[i].Y, x, points[i + 1].Y);
                            lines.Add(scanningLdata);
                        }
                        else
                        {
                            i--;
                        }
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// dupTol drives the duplicate keys, shortLen the minimum length and olTol the overlap
        /// tests. The drawing changes only if something would be removed and the user answers Yes.
        /// </summary>
        private static void CleanDxfGeometry(DxfDocument dxf, double dupTol, double shortLen, double olTol)
        {
            /*ここから重複・短線削除フロー*/
            // カウント確認用‥‥‥‥‥‥‥‥‥‥‥‥‥‥‥
            DxfDocument tmp = CloneDxfLight(dxf);
            // Counts are taken from the copy before pruning, and the differences afterwards become
            // the dialog figures.
            int linesCnt0 = tmp.Entities.Lines.Count();
            int arcsCnt0 = tmp.Entities.Arcs.Count();
            int circlesCnt0 = tmp.Entities.Circles.Count();
            // tmp上で削除
            RemoveShortLines(tmp, shortLen);//短線削除
            // Short lines go first, so they take no part in the duplicate and overlap checks.
            RemoveDuplicateLines(tmp, dupTol);//重複削除
            RemoveOverlappingLines(tmp, olTol);//重複削除
            RemoveShortArcs(tmp, shortLen);//短円弧削除
            RemoveDuplicateArcs(tmp, dupTol);//重複削除
            RemoveOverlappingArcs(tmp, olTol);//重複削除
            RemoveDuplicateCircles(tmp, dupTol);//重複削除
            // 増減数計算
            int delLines = linesCnt0 - tmp.Entities.Lines.Count();
            int delArcs = arcsCnt0 - tmp.Entities.Arcs.Count();
            int delCircles = circlesCnt0 - tmp.Entities.Circles.Count();

            // ダイアログ用文言を組む
            List<string> list = new List<string>();
            // Only kinds that lost entities are listed; an empty list means the dialog is skipped.
            if (delLines > 0) list.Add($"線分（Line） を {delLines} 個");
            if (delArcs > 0) list.Add($"円弧（Arc） を {delArcs} 個");
            if (delCircles > 0) list.Add($"円（Circle） を {delCircles} 個");
            // 不要エンティティ無しならダイアログ不要
            if (list.Count == 0) return;

            var res = System.Windows.Forms.MessageBox.Show(
                "不要（重複・極小）と思われる\n" +
                string.Join("、\n", list) +
                " を削除しますか？",
                "DXF（線分、円弧、円）の整理",
                MessageBoxButtons.YesNo, MessageBoxIcon.Information);

            if (res == DialogResult.Yes)
            {
                // 線分を消去→tmpから再作成
                if (delLines > 0)
                {
                    // Each affected kind is removed in full and rebuilt from clones of the copy's
                    // survivors. Kinds with no deletions, and every other entity type, are left
                    // untouched. ToList snapshots the collection before it is changed.
                    dxf.Entities.Remove(dxf.Entities.Lines.ToList());
                    foreach (var l in tmp.Entities.Lines)
                        dxf.Entities.Add((Line)l.Clone());
                }

                // 円弧を消去→tmpから再作成
                if (delArcs > 0)
                {
                    dxf.Entities.Remove(dxf.Entities.Arcs.ToList());
                    foreach (var a in tmp.Entities.Arcs)
                        dxf.Entities.Add((Arc)a.Clone());
                }

                // 円を消去→tmpから再作成
                if (delCircles > 0)
                {
                    dxf.Entities.Remove(dxf.Entities.Circles.ToList());
                    foreach (var c in tmp.Entities.Circles)
                        dxf.Entities.Add((Circle)c.Clone());
                }
            }
        }

        /// 読み込んだDXFをフラットにコピー
        private static DxfDocument CloneDxfLight(DxfDocument src)
        {
            // Only the entities are carried into a fresh document; each is cloned, so pruning the
            // copy leaves the source as it was.
            var copy = new DxfDocument();
            foreach (var ent in src.Entities.All)
                copy.Entities.Add((EntityObject)ent.Clone());
            return copy;
        }

        // 線分の重複削除
        private static void RemoveDuplicateLines(DxfDocument dxf, double tol)
        {
            // The first line with a given key is kept, and every later one is marked for removal.
            var seen = new HashSet<string>();
            var toRemove = new List<Line>();
            foreach (var l in dxf.Entities.Lines)
            {
                string key = LineKey(l, tol);
                if (!seen.Add(key))
                    toRemove.Add(l);
            }
            // Removal happens after enumeration, so the Lines collection is not changed while it
            // is being iterated.
            foreach (var line in toRemove)
                dxf.Entities.Remove(line);
        }

        /// <summary>
        /// Rounding uses enough digits for tol: 0.001 and 0.005 both give 3, and tol ≥ 1 gives 0.
        /// Points closer than tol can still round apart, for example 0.0004 and 0.0006 at 3 digits.
        /// </summary>
        private static string LineKey(Line l, double tol)
        {
            // 丸め基準を整数にして文字列に
            int digits = Math.Max(0, (int)Math.Ceiling(-Math.Log10(tol)));
            double x1 = Math.Round(l.StartPoint.X, digits);
            double y1 = Math.Round(l.StartPoint.Y, digits);
            double x2 = Math.Round(l.EndPoint.X, digits);
            double y2 = Math.Round(l.EndPoint.Y, digits);

            // 二重線でキー生成として等価に判定できるよう
            if (x1 > x2 || (x1 == x2 && y1 > y2))
            {
                // Endpoints are ordered by X, then Y, so (5,0)-(0,0) and (0,0)-(5,0) both yield
                // "L:0,0-5,0".
                var tmpx = x2; x2 = x1; x1 = tmpx;
                var tmpy = y2; y2 = y1; y1 = tmpy;
            }
            return $"L:{x1},{y1}-{x2},{y2}";
        }

        // 短い線分削除
        private static void RemoveShortLines(DxfDocument dxf, double minLen)
        {
            // Length includes Z; when minLen > 0, a zero-length line is always removed.
            var shorts = new List<Line>();
            foreach (var l in dxf.Entities.Lines)
            {
                double len = Distance(l.StartPoint, l.EndPoint);
                if (len < minLen) shorts.Add(l);
            }
            foreach (var l in shorts) dxf.Entities.Remove(l);
        }

        /// 他の線分に完全に含まれる共線の線分を除去
        private static void RemoveOverlappingLines(DxfDocument dxf, double tol)
        {
            // 念のためリスト化
            var lines = dxf.Entities.Lines.ToList();
            // A HashSet lets a line that lies inside several others be marked only once.
            var toRemove = new HashSet<Line>();
            for (int i = 0; i < lines.Count; i++)
            {
                // Each unordered pair is checked once; a line already marked still takes part in
                // later pairs.
                for (int j = i + 1; j < lines.Count; j++)
                {
                    Line l1 = lines[i], l2 = lines[j];

                    // 同一直線上かつ線分が重なっているか
                    if (!IsCollinearAndOverlapping(l1, l2, tol))
                        continue;
                    // ※ここからは完全包含のみ対象
                    if (IsLineFullyContained(l1, l2, tol))
                    {
                        // When both lines cover the same span, the earlier one is removed. With
                        // three equal lines A, B and C, A and B go and C remains. Partial overlaps
                        // are kept.
                        toRemove.Add(l1);
                    }
                    else if (IsLineFullyContained(l2, l1, tol))
                    {
                        toRemove.Add(l2);
                    }
                }
            }
            foreach (var l in toRemove)
                dxf.Entities.Remove(l);
        }

        /// <summary>
        /// small の全区間が large にぴったり含まれるか（片側が長く含んでいる場合のみ True）
        /// </summary>
        private static bool IsLineFullyContained(Line small, Line large, double tol)
        {
            // 1) large を (P0→P1) のローカル座標系に対応
            var P0 = large.StartPoint;
            // t = 0 at large's start and 1 at its end. If large is shorter than tol, the test
            // returns false.
            var P1 = large.EndPoint;
            double dx = P1.X - P0.X;
            double dy = P1.Y - P0.Y;
            double len2 = dx * dx + dy * dy;
            if (len2 < tol * tol)
                return false;

            // 2) small の始点／終点を同じローカル座標に写像
            Func<DxfVector3, double> toLocal = p =>
                ((p.X - P0.X) * dx + (p.Y - P0.Y) * dy) / len2;
            // Example: large (0,0)-(10,0) and small (2,0)-(5,0) give t 0.2 and 0.5, so small is
            // contained. (8,0)-(12,0) reaches 1.2, so it is not. Only the position along large is
            // tested, so the caller must already know the lines are collinear.
            double t1 = toLocal(small.StartPoint);
            double t2 = toLocal(small.EndPoint);
            double minT = Math.Min(t1, t2);
            double maxT = Math.Max(t1, t2);

            // 3) [minT,maxT] ⊂ [0,1] なら全区間が含まれている
            return (minT >= -tol && maxT <= 1.0 + tol);
        }

        /// ２本の線分が同一直線上かつ共通区間を持つか判定
        private static bool IsCollinearAndOverlapping(Line l1, Line l2, double tol)
        {
            // 始点終点の取得
            PointF p1 = ToPF(l1.StartPoint), p2 = ToPF(l1.EndPoint);
            // PointF keeps only X and Y as floats, so Z plays no part in these tests.
            PointF q1 = ToPF(l2.StartPoint), q2 = ToPF(l2.EndPoint);

            // 方向ベクトル
            PointF d1 = Sub(p2, p1), d2 = Sub(q2, q1);

            // 平行判定（クロス積が十分小さい）
            double cross = Cross(d1, d2);
            // The cross product over both lengths is |sin| of the angle between the lines, so
            // anything beyond tol counts as not parallel.
            if (Math.Abs(cross) > tol * Math.Sqrt(Dot(d1, d1)) * Math.Sqrt(Dot(d2, d2)))
                return false;  // 平行ではない

            // 共線判定（任意の端点を片方線上に投影してみる）
            double cross2 = Cross(Sub(q1, p1), d1);
            // cross2 is q1's perpendicular distance from l1's line times l1's length, so the
            // allowed offset shrinks as l1 gets longer.
            if (Math.Abs(cross2) > tol) return false; // 共線ではない

            // パラメータ化して区間重なりを判定
            double u2 = Dot(d1, d1); // l1長の2乗
            // q1, q2 を l1方向ベクトル(d1)射影
            double uq1 = Dot(Sub(q1, p1), d1);    // = Dot(d1, Sub(q1,p1))
            // Projections are scaled by |d1|², the same as u2. With l1 (0,0)-(10,0), u2 is 100; l2
            // (5,0)-(15,0) gives 50 and 150 and overlaps, while (12,0)-(15,0) starts at 120 and
            // does not.
            double uq2 = Dot(Sub(q2, p1), d1);

            // 順序ソート
            if (uq1 > uq2)
            {
                var tmp = uq1;
                uq1 = uq2;
                uq2 = tmp;
            }

            // 区間が [0, u2] と重なるかどうか
            return (uq2 >= 0 - tol && uq1 <= u2 + tol);
        }

        // ──座標変換────────────────────────
        private static PointF ToPF(DxfVector3 v)
            => new PointF((float)v.X, (float)v.Y);
        /// <summary>
        /// Component-wise difference a − b, used for direction vectors and for offsets from p1.
        /// </summary>
        private static PointF Sub(PointF a, PointF b)
            => new PointF(a.X - b.X, a.Y - b.Y);

        // ───ベクトル演算────
        private static double Cross(PointF a, PointF b) => a.X * b.Y - a.Y * b.X;
        /// <summary>
        /// Dot is |a||b|cos; together with Cross, which is positive when b turns counterclockwise
        /// from a, it drives the parallel, distance and projection tests.
        /// </summary>
        private static double Dot(PointF a, PointF b) => a.X * b.X + a.Y * b.Y;
    }
}
