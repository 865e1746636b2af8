/*
 * Converts a G-code program that uses G41/G42 tool-radius compensation into one whose coordinates
 * are already offset, and also handles the editor's menu, font, colour and run/stop events.
 * OffsetNCProgram walks the program line by line. It splits each block into motion words, other
 * words and comments, and tracks the mode, compensation side and the last three path points.
 * Because a block's compensated end point depends on the direction of the following segment, each
 * motion block is held in output2/holdBuffer and written only when the next motion block arrives.
 * The static helpers supply the geometry the converter calls: normals, line/line, line/circle and
 * circle/circle intersections, and arc-centre reconstruction.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MATH = System.Math;
using System.Numerics;
using System.Text;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns the whole converted program as one string, with lines joined by AppendLine.
        /// offset is the cutter radius distance, and the side comes from the last G41 (+1) or G42
        /// (-1).
        /// </summary>
        private string OffsetNCProgram(string ncText, float offset)
        {
            // Accepts CRLF, CR or LF endings, and keeps empty entries so blank lines are carried
            // through to the output.
            string[] lines = ncText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            var output = new StringBuilder();

            // 状態
            bool inOffsetMode = false;       // G41／G42 中かどうか
            // Once set, the next motion block in offset mode is treated as a corner to resolve.
            // Clearing it after G40 makes later lines pass through unchanged.
            bool isG41 = false;           // オフセット開始ブロックを処理済みかどうか

            // 幾何学的な状態
            int offsetType = 0;           // 0: なし / G41=+1 / G42=-1
            // Holds the side of the previous block, because corners are computed for the previous
            // segment after offsetType may already have changed (for example to 0 on the G40
            // block).
            int offsetTypepre = 0;        //１つ前
            int motionMode = 0;            // 現在の G0–G4 モードを保持
            int motionModepre = 0;         //１つ前

            // prePosition2, prePosition and curPosition form the sliding A2 → B → A1 window that
            // every corner calculation reads. They advance together only in the state update at
            // the end of the loop.
            PointF prePosition = new PointF(0, 0);                // 直前のブロック終了位置 (\"B\")
            PointF prePosition2 = new PointF(0, 0);               // 直前のブロック開始位置 (\"A2\"、\"A1\" の前)
            PointF curPosition = new PointF(0, 0);                // 現在のブロック終了位置 (\"A1\")
            PointF arcCenter = new PointF(0, 0);                  // 計算された円弧中心 (\"P\"\")
            PointF arcCenterpre = new PointF(0, 0);               // 前の円弧中心
            // Set to each emitted corner point and then used as the start of the next offset arc,
            // so the I/J written for an arc are arcCenterpre minus this point.
            PointF arcEnd = new PointF(0, 0);                     // 直前ブロックの交点
            PointF intersection = new PointF(0, 0);               // 計算した交点

            // zBuffer keeps only G, X, Y, I, J and R words, xBuffer keeps all other words (F, M, S
            // and so on), and textBuffer keeps the bracketed comments. holdBuffer carries the text
            // that must trail the pending block when it is finally written.
            string zBuffer = null, xBuffer = null, textBuffer = null, holdBuffer = null;
            // R is the current arc radius. R2 keeps the previous arc's radius, because R is
            // overwritten while parsing the next block. R0p and Rp are those radii after adding or
            // subtracting the offset.
            float R = 0f, R2 = 0f, R0p = 0f, Rp = 0f;
            // output1 is this block's normalised G words, and output2 is the G words of the block
            // still waiting to be written.
            string output1 = "", output2 = "";
            // Set to false by the branches that write nothing for a motion, so the position
            // history is not advanced by non-motion lines.
            bool G41OutputFlag;

            foreach (string origLine in lines)
            {
                G41OutputFlag = true;
                output1 = "";              // そして、ブロックごとに定数をリセットする
                string line = origLine.Trim();
                // All pattern matching uses the uppercased copy. line keeps the original case for
                // lines that are copied through verbatim.
                string upLine = line.ToUpper();       // 大文字小文字を区別しないパターン処理のための作業ライン

                // ステップ1: そのままにしておく括弧の中のコメントを抽出
                var commentMatches = Regex.Matches(upLine, @"\([^\)]+\)");
                // The pattern needs at least one character between the brackets, so only non-empty
                // comments are collected and removed.
                var comments = commentMatches

                                           .Cast<Match>()

                                           .Select(m => m.Value)

                                           .ToList();

                // ステップ2: ブロック文字列からコメントを削除
                string upLineNoComments = Regex.Replace(upLine, @"\([^\)]+\)", "").Trim();

                // ステップ3: 記録語句を分離して残りを分類する
                // 文字列から条件に適合する部分文字列のコレクションを抽出する
                var pieces = Regex.Matches(upLineNoComments, @"[A-Z][-0-9.+]*").Cast<Match>().Select(m => m.Value);

                // GXYIJR の語句と、その他（M、Sなど）に分ける
                List<string> pieces_list = pieces.ToList();

                // Each piece starts with a letter, so code[0] always exists. For example,
                // "G01X10.Y5.F100M3" gives zBuffer "G01X10.Y5." and xBuffer "F100M3".
                zBuffer = string.Join("", pieces_list.Where(code => "GXYIJR".Contains(code[0])));
                xBuffer = string.Join("", pieces_list.Where(code => !"GXYIJR".Contains(code[0])));
                // Comments come from the uppercased line, so they are written out in capitals.
                textBuffer = string.Join(" ", comments);

                // ステップ2: G-コード命令/オフセットモード開始 (G41/G42)/終了 (G40)
                if (zBuffer != "" | inOffsetMode)
                {
                    // Every G word in the block is examined, so a block such as "G1G41X5." changes
                    // both the motion mode and the compensation state.
                    var G01234 = Regex.Matches(zBuffer, @"G\d+");

                    foreach (Match gm in G01234)
                    {
                        string code = gm.Value;
                        if (code == "G40")
                        {
                            inOffsetMode = false;
                            offsetType = 0;
                            // The compensation codes are removed from the text that may later be
                            // copied through or held. Their effect is shown instead by the
                            // "(G40)", "(G41)" and "(G42)" tags on the computed blocks.
                            line = line.Replace("G40", "");
                        }
                        else if (code == "G41")
                        {
                            inOffsetMode = true;
                            offsetType = 1;
                            line = line.Replace("G41", "");
                        }
                        else if (code == "G42")
                        {
                            inOffsetMode = true;
                            offsetType = -1;
                            line = line.Replace("G42", "");
                        }
                        else
                        {
                            // G0～G4はモードとして記録します
                            if (System.Text.RegularExpressions.Regex.IsMatch(code, @"^G0?[0-4]$"))
                            {
                                // "G01" and "G1" both become 1. G04 also matches, so a dwell sets
                                // motionMode to 4.
                                motionMode = int.Parse(code.Substring(1)); // G01→1などに正規化
                            }
                            if ((int.Parse(code.Substring(1)) < MaxHistory)) // 1桁のGコードは0を付けて出力
                                output1 += "G0" + int.Parse(gm.Value.Substring(1));
                            else
                                output1 += "G" + int.Parse(gm.Value.Substring(1));
                        }
                    }

                    // 座標を抽出する（見つからない場合は直前の位置）
                    float x = ExtractValue(zBuffer, 'X', prePosition.X);
                    // A missing axis keeps the previous value, so "Y5." after ending at (10,0)
                    // gives curPosition (10,5).
                    float y = ExtractValue(zBuffer, 'Y', prePosition.Y);
                    //次のポイントの抽出
                    curPosition = new PointF(x, y);

                    // 記録情報処理（円弧）
                    if (motionMode == 2 || motionMode == 3)
                    {
                        // ExtractValue applies its integer scaling here too, so "R5." means 5
                        // while "R5" means 0.005.
                        R = ExtractValue(zBuffer, 'R', 0f);
                        // In R form, the centre is rebuilt from the chord between the previous end
                        // point and this end point.
                        if (zBuffer.Contains("R"))
                        {
                            // 半径と方向から中心を計算
                            arcCenter = CalculateArcCenterFromRadius(prePosition, curPosition, R, motionMode == 2);
                        }
                        else
                        {
                            // In I/J form, the values are offsets from the arc start
                            // (prePosition), not absolute coordinates.
                            float i = ExtractValue(zBuffer, 'I', 0f);
                            float j = ExtractValue(zBuffer, 'J', 0f);
                            //相対距離
                            arcCenter = new PointF(prePosition.X + i, prePosition.Y + j);
                            // The radius is the length of the I/J vector. For example, I3. J4.
                            // gives R = 5.
                            R = (float)Math.Sqrt(i * i + j * j);
                        }
                    }

                    // No compensation is active. Either the line is copied through, or this is the
                    // G40 block, which must first write the held block with its final corner.
                    if (offsetType == 0 && !inOffsetMode)
                    {
                        // オフセットモードの外側のブロック、オフセットなしでデフォルト処理

                        if (!isG41)
                        {
                            // No compensated block is pending, so the text (minus any G40) is
                            // written unchanged.
                            output.AppendLine(line);
                        }
                        else
                        {
                            // The G40 block moves the tool. The held block is written with its
                            // corner against this cancel move, and then the move itself is written
                            // to its programmed, unoffset point.
                            if (prePosition != curPosition)
                            {
                                // B1（A2 優先）直線と円弧（プログラム開始は直線確認を除く）
                                if (motionModepre <= 1 && !(motionMode > 1))
                                {
                                    // Line-to-line corner at B, between the held segment A2→B and
                                    // the cancel move B→A1.
                                    Vector2 dirAB = new Vector2(prePosition.X - prePosition2.X, prePosition.Y - prePosition2.Y);
                                    Vector2 dirBC = new Vector2(curPosition.X - prePosition.X, curPosition.Y - prePosition.Y);

                                    Vector2 unitAB = Vector2.Normalize(dirAB);
                                    Vector2 unitBC = Vector2.Normalize(dirBC);

                                    // AB-BCの双方向を算出
                                    float dot = Vector2.Dot(unitAB, unitBC);
                                    // Rounding can push the dot product of two unit vectors
                                    // slightly outside [-1, 1], and Acos would then return NaN.
                                    dot = Math.Max(-1.0f, Math.Min(1.0f, dot)); // クランプ
                                    // The result is 0 for a straight continuation and π for a full
                                    // reversal. For example, AB = (1,0) and BC = (0,1) give dot 0
                                    // and π/2.
                                    double angleRad = Math.Acos(dot);

                                    // 外積が負の場合は角度を反転する
                                    float cross0 = unitAB.X * unitBC.Y - unitAB.Y * unitBC.X;
                                    if (cross0 < 0)
                                        angleRad = Math.PI - angleRad;

                                    //1つ目の無条件オフセットを追加
                                    Vector2 dirAB1 = new Vector2(prePosition.X - prePosition2.X, prePosition.Y - prePosition2.Y);
                                    // (-y, x) is the left-hand perpendicular. Multiplying by
                                    // offsetTypepre flips it to the right for G42. For example,
                                    // dirAB (10,0) with offset 2 under G41 gives (0,2).
                                    Vector2 unitAB1 = Vector2.Normalize(new Vector2(-dirAB1.Y, dirAB1.X)) * offset * offsetTypepre;
                                    PointF B1AP2 = new PointF(prePosition2.X + unitAB1.X, prePosition2.Y + unitAB1.Y);
                                    PointF B1AP3 = new PointF(prePosition.X + unitAB1.X, prePosition.Y + unitAB1.Y);
                                    //2つ目の無条件オフセットを追加
                                    Vector2 dirBC1 = new Vector2(curPosition.X - prePosition.X, curPosition.Y - prePosition.Y);
                                    Vector2 unitBC1 = Vector2.Normalize(new Vector2(-dirBC1.Y, dirBC1.X)) * offset * offsetTypepre;
                                    PointF B1BP2 = new PointF(prePosition.X + unitBC1.X, prePosition.Y + unitBC1.Y);
                                    PointF B1BP3 = new PointF(curPosition.X + unitBC1.X, curPosition.Y + unitBC1.Y);
                                    // 2本のオフセット線が交差しているかどうかを確認する
                                    bool G41_2check = AreSegmentsIntersecting(B1AP2, B1AP3, B1BP2, B1BP3);

                                    //「角度が90度未満」または「オフセットラインが交差」またはチェックなしの場合は交点で接続
                                    if (angleRad < (Math.PI / 2) | G41_2check | !checkBoxE_Cr.Checked)
                                    {
                                        //2線のオフセットの交点
                                        IntersectOffsetLines(prePosition2, prePosition, curPosition, offset, offsetTypepre, out intersection);
                                        // Writes the held block: its G words, the corner point,
                                        // then its trailing words, comments and any held lines.
                                        // Those held lines start with CRLF, so they come out as
                                        // separate lines.
                                        output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y" + FormatCustom(intersection.Y) + holdBuffer);
                                    }
                                    else
                                    {
                                        //　オフセットラインの交点を見つける
                                        OffsetLine(prePosition2.X, prePosition2.Y, prePosition.X, prePosition.Y, offset * offsetTypepre,
                                            out float x1off, out float y1off, out float x2off, out float y2off);
                                        // Both segments are shifted to the same side by offset *
                                        // offsetTypepre, giving two offset lines that meet around
                                        // B.
                                        OffsetLine(prePosition.X, prePosition.Y, curPosition.X, curPosition.Y, offset * offsetTypepre,
                                            out float x3off, out float y3off, out float x4off, out float y4off);
                                        // 鋭角を求める
                                        float angle0 = GetAcuteAngle(x1off, y1off, x2off, y2off, x3off, y3off, x4off, y4off);

                                        if (!float.IsNaN(angle0))
                                        {
                                            // The extension length grows as the angle shrinks. For
                                            // example, if angle0 is π/2, xd = offset * tan(π/8),
                                            // which is about 0.414 * offset.
                                            float xd = offset * (float)Math.Tan(0.25 * (Math.PI - angle0));

                                            //　オフセットラインを延長した点を求める
                                            ExtendLineEndPoint(x1off, y1off, x2off, y2off, xd, out float xx1, out float yy1); // ライン1（開始点固定）
                                            ExtendLineStartPoint(x3off, y3off, x4off, y4off, xd, out float xx2, out float yy2); // ２行目（エンドポイント固定）
                                            // The second point becomes arcEnd in the state update,
                                            // so the next block starts from it.
                                            intersection = new PointF(xx2, yy2);
                                            output.AppendLine(output2 + "X" + FormatCustom(xx1) + "Y" + FormatCustom(yy1) + holdBuffer);
                                            // The corner is written as two blocks: the end of the
                                            // first extended line, then the start of the second,
                                            // tagged "(SPLIT)".
                                            output.AppendLine("X" + FormatCustom(xx2) + "Y" + FormatCustom(yy2) + "(SPLIT)");
                                        }
                                        else
                                        {
                                            // When the angle cannot be computed, a bracketed
                                            // message is written in place of the held block.
                                            output.AppendLine("( OFFSET CALCULATION FAILED )");
                                        }
                                    }
                                }
                                else if (motionModepre <= 3 && !(motionMode > 1))
                                {
                                    // Arc-to-line corner on the cancel move. The held arc is
                                    // offset by R2 ± offset around arcCenterpre and intersected
                                    // with the offset cancel line.
                                    bool isCW = motionModepre == 2;
                                    // Outer side adds the offset and inner side subtracts it. For
                                    // example, R2 = 10 and offset 2 give 12 for G2 with G41 and 8
                                    // for G3 with G41.
                                    if (ArcOuterSideCheck(motionModepre, offsetTypepre)) R0p = R2 + offset; else R0p = R2 - offset;

                                    // ① 現在の経路に平行な線をオフセット距離に作成します。
                                    Vector2 unitAB = GetNormal(prePosition, curPosition, offset, offsetTypepre);
                                    PointF lineStart = new PointF(prePosition.X + unitAB.X, prePosition.Y + unitAB.Y);
                                    PointF lineEnd = new PointF(curPosition.X + unitAB.X, curPosition.Y + unitAB.Y);
                                    // ② 円弧と線の交点を求める
                                    if (IntersectLineAndArc(lineStart, lineEnd, arcCenterpre, R0p, isCW,
                                        out intersection, false))
                                    {
                                        // The arc's I/J are written relative to arcEnd, its offset
                                        // start point. A component within 0.000001 of zero is left
                                        // out, so centre (5,5) and start (5,0) give only "J5.".
                                        output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y"
                                        + FormatCustom(intersection.Y) + (Math.Abs(arcCenterpre.X - arcEnd.X) > 0.000001 ? "I" + FormatCustom(arcCenterpre.X - arcEnd.X) : "") + (Math.Abs(arcCenterpre.Y - arcEnd.Y) > 0.000001 ? "J" + FormatCustom(arcCenterpre.Y - arcEnd.Y) : "") + holdBuffer);
                                    }
                                }
                                // 直線→G0の際ステートメントの追加
                                output.AppendLine(output1 + "X" + FormatCustom(curPosition.X) + "Y"
                                    + FormatCustom(curPosition.Y) + xBuffer + textBuffer + "(G40)");
                                // With isG41 cleared, the lines that follow are copied through
                                // until the next G41/G42 start block.
                                isG41 = false;
                            }
                            else
                            {
                                //B1法円断面
                                if (motionModepre <= 1)
                                {
                                    //// 垂直オフセット点を算出
                                    Vector2 unitAB = GetNormal(prePosition, curPosition, offset, offsetTypepre);
                                    // 接近線の始点を設定
                                    PointF lineStart = new PointF(prePosition.X + unitAB.X, prePosition.Y + unitAB.Y);

                                    //直線のオフセットのスタートポイントを見つける
                                    output.AppendLine(output2 + "X" + FormatCustom(lineStart.X) + "Y"
                                        + FormatCustom(lineStart.Y) + xBuffer + textBuffer + "(G40)");
                                }
                                else
                                {
                                    // The G40 block has no XY movement, so the held block is
                                    // closed here. For an arc, the I/J written are taken from
                                    // arcCenterpre and arcEnd, as for other arc blocks.
                                    if (ArcOuterSideCheck(motionModepre, offsetTypepre)) R0p = R2 + offset; else R0p = R2 - offset;
                                    Vector2 unitAB = GetNormal(prePosition, curPosition, offset, offsetTypepre);

                                    PointF lineStart = new PointF(prePosition.X + unitAB.X, prePosition.Y + unitAB.Y);

                                    output.AppendLine(output2 + "X" + FormatCustom(lineStart.X) + "Y"
                                        + FormatCustom(lineStart.Y) + (Math.Abs(arcCenterpre.X - arcEnd.X) > 0.000001 ? "I" + FormatCustom(arcCenterpre.X - arcEnd.X) : "") + (Math.Abs(arcCenterpre.Y - arcEnd.Y) > 0.000001 ? "J" + FormatCustom(arcCenterpre.Y - arcEnd.Y) : "") + xBuffer + textBuffer + "(G40)");
                                }
                                // Cleared in both no-move cases, so the compensated run ends with
                                // this block.
                                isG41 = false;
                            }
                        }
                    }
                    else if (inOffsetMode && prePosition == curPosition && !(zBuffer.Contains("I") || zBuffer.Contains("J")))
                    {
                        // オフセット命令ブロック
                        //座標データなし、次の出力に追加
                        holdBuffer = holdBuffer + "\r\n" + line;
                        // In offset mode, a block without movement or I/J (including an F/M line
                        // or a lone G41) is appended to holdBuffer. It is written after the
                        // pending block and does not disturb the position history.
                        G41OutputFlag = false;
                    }
                    else if (inOffsetMode & isG41)
                    {
                        // オフセットモードの内側ブロック
                        if (motionModepre <= 1 && !(motionMode > 1))
                        {
                            // B2（A2 優先）直線と円弧（プログラム開始は直線確認を除く）
                            Vector2 dirAB = new Vector2(prePosition.X - prePosition2.X, prePosition.Y - prePosition2.Y);
                            // Line-to-line corner at B inside the compensated run. It follows the
                            // same rules as the cancel case, but the held block is the one being
                            // written and the current block is only recorded.
                            Vector2 dirBC = new Vector2(curPosition.X - prePosition.X, curPosition.Y - prePosition.Y);

                            Vector2 unitAB = Vector2.Normalize(dirAB);
                            Vector2 unitBC = Vector2.Normalize(dirBC);

                            // AB-BCの双方向を算出
                            float dot = Vector2.Dot(unitAB, unitBC);
                            dot = Math.Max(-1.0f, Math.Min(1.0f, dot)); // クランプ
                            double angleRad = Math.Acos(dot);

                            // 外積が負の場合は角度を反転する
                            float cross31t = unitAB.X * unitBC.Y - unitAB.Y * unitBC.X;
                            if (cross31t < 0)
                                angleRad = Math.PI - angleRad;
                            //1つ目の無条件オフセットを追加
                            Vector2 dirAB1 = new Vector2(prePosition.X - prePosition2.X, prePosition.Y - prePosition2.Y);
                            // Uses the same left-normal convention as GetNormal, so G41 shifts
                            // left of travel and G42 right.
                            Vector2 unitAB1 = Vector2.Normalize(new Vector2(-dirAB1.Y, dirAB1.X)) * offset * offsetTypepre;
                            PointF B1AP2 = new PointF(prePosition2.X + unitAB1.X, prePosition2.Y + unitAB1.Y);
                            PointF B1AP3 = new PointF(prePosition.X + unitAB1.X, prePosition.Y + unitAB1.Y);
                            //2つ目の無条件オフセットを追加
                            Vector2 dirBC1 = new Vector2(curPosition.X - prePosition.X, curPosition.Y - prePosition.Y);
                            Vector2 unitBC1 = Vector2.Normalize(new Vector2(-dirBC1.Y, dirBC1.X)) * offset * offsetTypepre;
                            PointF B1BP2 = new PointF(prePosition.X + unitBC1.X, prePosition.Y + unitBC1.Y);
                            PointF B1BP3 = new PointF(curPosition.X + unitBC1.X, curPosition.Y + unitBC1.Y);
                            // 2本のオフセット線が交差しているかどうかを確認する
                            bool G41_2check = AreSegmentsIntersecting(B1AP2, B1AP3, B1BP2, B1BP3);

                            //「角度が90度未満」または「オフセットラインが交差」またはチェックなしの場合は交点で接続
                            if (angleRad < (Math.PI / 2) | G41_2check | !checkBoxE_Cr.Checked)
                            {
                                //2線のオフセットの交点
                                IntersectOffsetLines(prePosition2, prePosition, curPosition, offset, offsetTypepre, out intersection);
                                // The corner point becomes the end of the held block, and via
                                // arcEnd the start of the current block's offset path.
                                output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y" + FormatCustom(intersection.Y) + holdBuffer);
                            }
                            else
                            {
                                //　オフセットラインの交点を見つける
                                OffsetLine(prePosition2.X, prePosition2.Y, prePosition.X, prePosition.Y, offset * offsetTypepre,
                                    out float x1off, out float y1off, out float x2off, out float y2off);
                                OffsetLine(prePosition.X, prePosition.Y, curPosition.X, curPosition.Y, offset * offsetTypepre,
                                    out float x3off, out float y3off, out float x4off, out float y4off);
                                // 鋭角を求める
                                float angle0 = GetAcuteAngle(x1off, y1off, x2off, y2off, x3off, y3off, x4off, y4off);

                                if (!float.IsNaN(angle0))
                                {
                                    // The same extension formula as in the G40 branch, based on
                                    // the angle between the two offset lines.
                                    float xd = offset * (float)Math.Tan(0.25 * (Math.PI - angle0));

                                    //　オフセットラインを延長した点を求める
                                    ExtendLineEndPoint(x1off, y1off, x2off, y2off, xd, out float xx1, out float yy1); // ライン1（開始点固定）
                                    ExtendLineStartPoint(x3off, y3off, x4off, y4off, xd, out float xx2, out float yy2); // ２行目（エンドポイント固定）
                                    intersection = new PointF(xx2, yy2);
                                    output.AppendLine(output2 + "X" + FormatCustom(xx1) + "Y" + FormatCustom(yy1) + holdBuffer);
                                    // The split second point is kept in intersection so the
                                    // following arc block can compute its I/J from it.
                                    output.AppendLine("X" + FormatCustom(xx2) + "Y" + FormatCustom(yy2) + "(SPLIT)");
                                }
                                else
                                {
                                    output.AppendLine("( OFFSET CALCULATION FAILED )");
                                }
                            }

                        }
                        else if (motionModepre <= 1 && !(motionMode > 3))
                        {
                            // 直線から円弧（線接続）
                            //// 平行線を平行移動させて求める（A2、A1の垂直オフセット点を算出）
                            Vector2 unitAB = GetNormal(prePosition2, prePosition, offset, offsetTypepre);
                            // 接近線の始点と終点を設定
                            PointF lineStart = new PointF(prePosition2.X + unitAB.X, prePosition2.Y + unitAB.Y);
                            // Line-to-arc corner. The held line A2→B is shifted by its normal and
                            // intersected with the current arc's offset circle. lineToArc is true,
                            // so the intersection chosen is the one nearest the shifted B.
                            PointF lineEnd = new PointF(prePosition.X + unitAB.X, prePosition.Y + unitAB.Y);
                            // 円弧の中心と交点を求める
                            bool isCW = motionMode == 2;
                            // Uses the current block's mode and side, because the arc being offset
                            // is the current block.
                            if (ArcOuterSideCheck(motionMode, offsetType)) R0p = R + offset; else R0p = R - offset;
                            if (IntersectLineAndArc(lineStart, lineEnd, arcCenter, R0p, isCW,
                                out intersection, true))
                            {
                                output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y"
                                    + FormatCustom(intersection.Y) + holdBuffer);
                            }
                        }
                        else if (motionModepre <= 3 && !(motionMode > 1))
                        {
                            // Arc-to-line corner. The held arc's offset circle is intersected with
                            // the current line shifted to the offset side. The intersection
                            // nearest the shifted start B is chosen.
                            bool isCW = motionModepre == 2;
                            if (ArcOuterSideCheck(motionModepre, offsetTypepre)) R0p = R2 + offset; else R0p = R2 - offset;

                            // 円弧から線へのオフセット距離を求める：
                            // ① 現在の経路に平行な線をオフセット距離に作成します。
                            // ② その線と円弧のオフセットとの交点を求める
                            Vector2 unitAB = GetNormal(prePosition, curPosition, offset, offsetTypepre);
                            PointF lineStart = new PointF(prePosition.X + unitAB.X, prePosition.Y + unitAB.Y);
                            // The offset line runs the full current segment, but
                            // IntersectLineAndCircle solves on the infinite line, so a point
                            // beyond either end can still be returned.
                            PointF lineEnd = new PointF(curPosition.X + unitAB.X, curPosition.Y + unitAB.Y);

                            // 円弧の中心と交点を求める
                            if (IntersectLineAndArc(lineStart, lineEnd, arcCenterpre, R0p, isCW,
                                out intersection, false))
                                output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y"
                                    + FormatCustom(intersection.Y) + (Math.Abs(arcCenterpre.X - arcEnd.X) > 0.000001 ? "I" + FormatCustom(arcCenterpre.X - arcEnd.X) : "") + (Math.Abs(arcCenterpre.Y - arcEnd.Y) > 0.000001 ? "J" + FormatCustom(arcCenterpre.Y - arcEnd.Y) : "") + holdBuffer);
                        }
                        else
                        {
                            // 弧から弧への連結
                            bool isCW = motionModepre == 2;
                            // Arc-to-arc corner. Each arc gets its own offset radius from its own
                            // mode and side, and the two offset circles are intersected.
                            bool isCW2 = motionMode == 2;
                            if (ArcOuterSideCheck(motionModepre, offsetTypepre)) R0p = R2 + offset; else R0p = R2 - offset;
                            // For example, R2 = 10 under G2 and R = 4 under G3, both with G41 and
                            // offset 1, give R0p = 11 and Rp = 3.
                            if (ArcOuterSideCheck(motionMode, offsetType)) Rp = R + offset; else Rp = R - offset;

                            // arcCenterpre と arcCenter がほぼ一致している場合（完全な円）
                            if (Math.Abs(arcCenterpre.X - arcCenter.X) < 0.00001 &&
                                Math.Abs(arcCenterpre.Y - arcCenter.Y) < 0.00001 &&
                                Math.Abs(R0p - Rp) < 0.0001)
                            {
                                // prePosition を円の「1点開始」として使用します。
                                float dx = prePosition.X - arcCenterpre.X;
                                // Same centre and same offset radius means the path continues
                                // around one circle, where circle intersection has no unique
                                // answer. B is pushed radially instead.
                                float dy = prePosition.Y - arcCenterpre.Y;
                                float dist = (float)Math.Sqrt(dx * dx + dy * dy);
                                // If B sits on the centre there is no radial direction, so an
                                // error line is written instead.
                                if (dist > 0.000001f) // ゼロ除算を防ぐ
                                {
                                    float nx = dx / dist;
                                    // Unit vector from the centre to B. For example, centre (0,0)
                                    // and B (10,0) give (1,0), and an outward offset of 2 gives
                                    // (12,0).
                                    float ny = dy / dist;

                                    // オフセット方向：内側/外側
                                    float offsetSign = ArcOuterSideCheck(motionModepre, offsetTypepre) ? offset : -offset;

                                    // 次に prePosition を位置合わせします。
                                    intersection = new PointF(
                                        prePosition.X + nx * offsetSign,
                                        prePosition.Y + ny * offsetSign
                                    );
                                    // The held arc ends at the radially offset point. Its I/J are
                                    // taken relative to the offset start point arcEnd.
                                    output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y"
                                      + FormatCustom(intersection.Y) + (Math.Abs(arcCenterpre.X - arcEnd.X) > 0.000001 ? "I" + FormatCustom(arcCenterpre.X - arcEnd.X) : "") + (Math.Abs(arcCenterpre.Y - arcEnd.Y) > 0.000001 ? "J" + FormatCustom(arcCenterpre.Y - arcEnd.Y) : "") + holdBuffer);
                                }
                                else
                                {
                                    output.AppendLine("( ERROR - START POINT MATCHES CENTER )");
                                }
                            }
                            else if (IntersectArcs(arcCenterpre, R0p, isCW, arcCenter, Rp, isCW2, out intersection))
                            {
                                // IntersectArcs returns the first qualifying circle intersection,
                                // in the order IntersectCircles produces them.
                                output.AppendLine(output2 + "X" + FormatCustom(intersection.X) + "Y"
                                  + FormatCustom(intersection.Y) + (Math.Abs(arcCenterpre.X - arcEnd.X) > 0.000001 ? "I" + FormatCustom(arcCenterpre.X - arcEnd.X) : "") + (Math.Abs(arcCenterpre.Y - arcEnd.Y) > 0.000001 ? "J" + FormatCustom(arcCenterpre.Y - arcEnd.Y) : "") + holdBuffer);
                            }
                            else
                            {
                                // The circles do not meet, so an error comment replaces the held
                                // arc block.
                                output.AppendLine("( ERROR - ARC INTERSECTION FAILED )");
                            }
                        }
                        // The current block becomes the pending one: its G words and its trailing
                        // words and comments wait for the next motion block to fix its end point.
                        output2 = output1;
                        // Replacing holdBuffer drops any held lines, because they were just
                        // written behind the previous block.
                        holdBuffer = xBuffer + textBuffer;
                        G41OutputFlag = true;
                    }
                    else
                    {
                        // オフセットモードコマンドブロック
                        output2 = output1;
                        // First motion after G41/G42 (the approach move). Nothing is written yet.
                        // The block is held, tagged with its side, and its end is computed once
                        // the next block gives a direction.
                        holdBuffer = xBuffer + textBuffer + (offsetType == 1 ? "(G41)" : "(G42)");
                        isG41 = true;
                        G41OutputFlag = true;
                    }
                }
                else
                {
                    // Outside offset mode, a line with no G/X/Y/I/J/R words is rebuilt from its
                    // uppercased words and comments with no separators. For example, "m30 (end)"
                    // becomes "M30(END)", and a blank line stays blank.
                    output.AppendLine(xBuffer + textBuffer);
                    G41OutputFlag = false;
                }

                // 状態更新
                if (G41OutputFlag == true)
                {
                    // The window shifts by one: B becomes A2, A1 becomes B, and the current arc
                    // centre, mode and side become the "previous" values for the next corner.
                    prePosition2 = prePosition;
                    prePosition = curPosition;
                    arcCenterpre = arcCenter;
                    motionModepre = motionMode;
                    offsetTypepre = offsetType;
                    // The corner point just written is the offset start of the block now pending,
                    // and arc I/J are measured from it.
                    arcEnd = intersection;
                    if (motionMode == 2 || motionMode == 3)
                    {
                        // R2 only changes after an arc, so a line between two arcs keeps the older
                        // arc's radius.
                        R2 = R;
                    }
                }
                zBuffer = "";
            }

             string result = output.ToString();
            return result;
        }

       /// <summary>
       /// Used to detect when the two offset segments of a corner cross each other.
       /// </summary>
       private bool AreSegmentsIntersecting(PointF p1, PointF p2, PointF q1, PointF q2)
        {
            // A1-A2がB1-B2を横断するかどうかを確認する
            return DoLinesIntersect(p1, p2, q1, q2);
        }

        /// <summary>
        /// Standard orientation test: each segment's end points must lie strictly on opposite sides
        /// of the other segment.
        /// </summary>
        private bool DoLinesIntersect(PointF a1, PointF a2, PointF b1, PointF b2)
        {
            // Each value is the cross product that tells which side of one segment a point lies
            // on. Zero means collinear, and this case is treated as not crossing.
            float d1 = Direction(b1, b2, a1);
            float d2 = Direction(b1, b2, a2);
            float d3 = Direction(a1, a2, b1);
            float d4 = Direction(a1, a2, b2);
            // For example, (0,0)-(10,0) against (5,-5)-(5,5) gives opposite signs for both pairs,
            // so it returns true. Moving the second segment to start at (5,0) makes d3 zero, so it
            // returns false.
            return (d1 * d2 < 0) && (d3 * d4 < 0);
        }

        private float Direction(PointF pi, PointF pj, PointF pk)
        {
            // Twice the signed area of triangle pi, pj, pk: positive when pk is to the left of
            // pi→pj, negative when it is to the right.
            return (pj.X - pi.X) * (pk.Y - pi.Y) - (pk.X - pi.X) * (pj.Y - pi.Y);
        }

        /// <summary>
        /// Returns true when the offset falls outside the arc (G2 with +1, or G3 with -1), and
        /// callers then add the offset to the radius. It returns false for non-arc modes.
        /// </summary>
        private bool ArcOuterSideCheck(int g01234, int offsetDirection)
        {
            if (g01234 == 2) return offsetDirection == 1;
            else if (g01234 == 3) return offsetDirection == -1;
            else return false;
        }

        float ExtractValue(string line, char axis, float defaultValue)
        // 与えられたG-codeの行から特定の軸（X、Y、I、J、Rなど）の値を抽出します。
        //値が見つからない場合は、defaultValueを返します。
        {    // 正規表現: 与えられた軸の後に数値を抽出する
            // Only the first occurrence of the letter followed by digits is read. A value written
            // like "X.5", with no digit before the point, does not match, and the default is
            // returned.
            Match match = Regex.Match(line, $@"{axis}([-+]?[0-9]+(?:\.[0-9]*)?)");

            // 一致が見つかった場合は、値を解析して返します。
            if (match.Success)
            {
                string valueStr = match.Groups[1].Value;
                // A value with a decimal point is taken as is. An integer is scaled by 1/1000. For
                // example, "X100." gives 100, "X100" gives 0.1 and "X-5" gives -0.005.
                if (float.TryParse(valueStr, out float value))
                {
                    //小数点があればそのまま返す
                    //整数は１Ｅ－3で計算           
                    if (valueStr.Contains(".")) return value;
                    else return value / 1000f;
                }
            }
            // 一致がないか解析に失敗した場合にデフォルト値を返します
            return defaultValue;
        }

        /// <summary>
        /// Produces coordinates that ExtractValue will read back unscaled, by always including a
        /// decimal point.
        /// </summary>
        string FormatCustom(float value)
        // 与えられた値をカスタムフォーマットで整形する
        {
            // もし値が0なら、整数として0を返す
            if (value == 0f)
                return "0";
            // 浮動小数点数を小数点以下3桁に整形する
            string formatted = value.ToString("0.###");

            // 小数点がなければ末尾に付ける
            if (!formatted.Contains("."))
            {
                // Whole numbers get a trailing point. For example, 5 becomes "5.", 1.23456 becomes
                // "1.235", and 2.5 stays "2.5".
                return formatted + ".";
            }
            else
            {
                return formatted;
            }
        }
        private PointF CalculateArcCenterFromRadius(PointF start, PointF end, float r, bool isClockwise)
        // 始点、終点、半径（R）、回転方向（G2/G3）から円弧の中心を計算
        {
            // ① 始点と終点の距離を計算する
            float dx = end.X - start.X;
            float dy = end.Y - start.Y;
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            // Start and end coincide, so no chord exists and the start point is returned as the
            // centre.
            if (d == 0f) return start; // 重複点は有効ではありません（2つの点が一致し、計算式が成立しません）
            // ② 始点と終点の中点を計算する
            float mx = (start.X + end.X) / 2f;
            float my = (start.Y + end.Y) / 2f;
            // ③ 半径の符号：r>0は円弧が180°以下、r<0は180°を超えていることを意味する
            float hd = MATH.Abs(r);
            // Squared distance from the chord midpoint to the centre: r² − (d/2)². For example, r
            // = 10 and d = 10 give 75, so h ≈ 8.66.
            float hh = hd * hd - d / 2f * (d / 2f);  // 重要式
            // 誤差で負になった場合は0とする
            if (hh < 0f) hh = 0f;
            // If rounding makes hh slightly negative (chord about equal to the diameter), hh is
            // set to 0 so the centre falls on the midpoint.
            float h = (float)MATH.Sqrt(hh);

            // ④ 単位垂直ベクトルを計算する
            float ux = -dy / d;
            float uy = dx / d;
            // A negative R selects the centre on the other side of the chord.
            int dr = (r >= 0) ? 1 : -1; //方向符号
                                        // ⑤ 動作方向符号
            int dir = isClockwise ? -1 : 1;

            // ⑥ 中心点の結果
            float cx = mx + dr * dir * h * ux;
            // For example, start (0,0), end (10,0) and R10 give perpendicular (0,1). G3 places the
            // centre at (5, 8.66) and G2 places it at (5, -8.66).
            float cy = my + dr * dir * h * uy;

            return new PointF(cx, cy);
        }

        /// <summary>
        /// オフセット接続
        /// </summary>

        // 線の法線方向のオフセットベクトルを求める
        // オフセット方向符号 1:左 -1:右
        public static Vector2 GetNormal(PointF p1, PointF p2, float offset, int offsetDirection)
        {
            // 方向ベクトルを計算する
            float dx = p2.X - p1.X;
            // A zero-length segment returns the zero vector, which leaves points unshifted.
            float dy = p2.Y - p1.Y;
            // ベクトルの長さを計算する
            float length = (float)Math.Sqrt(dx * dx + dy * dy);

            // ゼロベクトルを処理する
            if (length < 0.000001)
                return new Vector2(0, 0);
            // 正規化垂直ベクトルを計算する
            // オフセット方向符号 オフセット方向の符号 1:左 -1:右
            float nx = offsetDirection > 0 ? -dy / length : +dy / length;  // X-v
            // Left normal (-dy, dx)/length for positive direction, right normal otherwise. For
            // example, (0,0)→(10,0) with offset 2 gives (0,2) for +1 and (0,-2) for -1.
            float ny = offsetDirection > 0 ? +dx / length : -dx / length;  // Y-v
            // オフセット値が適用される垂直ベクトルを返します
            return new Vector2(nx * offset, ny * offset);
        }

        public static bool IntersectOffsetLines(PointF p1, PointF p2, PointF p3, float offset, int offsetDirection, out PointF intersect)
        //　p1-p2、p2-p3 をオフセットした2線の交点を求める。
        // offsetDirection G41：1　G42：-1
        // offset オフセット距離
        {
            // オフセット値がゼロまたは方向がない場合、元の線の交点を返します。
            if (offsetDirection == 0 || Math.Abs(offset) < 0.000001)
            {
                // With no side or no distance, this reduces to the corner point of the unshifted
                // lines.
                return IntersectLines(p1, p2, p2, p3, out intersect);
            }
            else
            {
                // 線L1（p1-p2）の法線を求める
                Vector2 n1 = GetNormal(p1, p2, offset, offsetDirection);
                // 線L2（p2-p3）の法線を求める
                Vector2 n2 = GetNormal(p2, p3, offset, offsetDirection);
                // オフセットしたL1
                PointF l1p1 = new PointF(p1.X + n1.X, p1.Y + n1.Y);
                PointF l1p2 = new PointF(p2.X + n1.X, p2.Y + n1.Y);
                // オフセットしたL2
                PointF l2p1 = new PointF(p2.X + n2.X, p2.Y + n2.Y);
                // Both segments are shifted by their own normals, and the corner is where the two
                // shifted infinite lines meet.
                PointF l2p2 = new PointF(p3.X + n2.X, p3.Y + n2.Y);

                bool success = IntersectLines(l1p1, l1p2, l2p1, l2p2, out intersect);
                // For parallel or collinear segments, the shifted end of the first segment is
                // used, and the method still returns false.
                if (!success) intersect = l1p2; // 交差点がない場合のエラー処理
                // For example, (0,0)→(10,0)→(10,10) with offset 1 on the left gives lines y = 1
                // and x = 9, which meet at (9,1).
                return success;
            }
        }

        public static bool IntersectLines(PointF p1, PointF p2, PointF p3, PointF p4, out PointF intersect)
        {
            // ２直線が交わるポイントを検索
            intersect = new PointF();

            float a1 = p2.X - p1.X;
            float b1 = p2.Y - p1.Y;
            float a2 = p4.X - p3.X;
            float b2 = p4.Y - p3.Y;

            // Cross product of the two direction vectors. Near zero means the lines are parallel
            // or the same, and there is no single intersection.
            float denominator = a1 * b2 - b1 * a2;
            // 交点がない場合のエラー処理
            if (Math.Abs(denominator) < 0.000001) return false; // 平行/同時

            // Parameter along p1→p2 where the second line is met. Values outside 0–1 are kept,
            // because the lines are treated as infinite.
            float t = ((p3.X - p1.X) * b2 - (p3.Y - p1.Y) * a2) / denominator;

            // For example, p1 (0,0), p2 (10,0), p3 (5,-5) and p4 (5,5) give t = 0.5 and the point
            // (5,0).
            intersect = new PointF(p1.X + t * a1, p1.Y + t * b1);
            return true;
        }

        /// <summary>
        /// 直線と円弧の交点を求める。基準点に最も近い交点を返す。
        /// </summary>
        /// <param name="lineStart">線の開始点</param>
        /// <param name="lineEnd">線の終点</param>
        /// <param name="arcCenter">円心</param>
        /// <param name="arcRadius">半径</param>
        /// <param name="isCW">弧の方向（true=時計回り、false=反時計回り）</param>
        /// <param name="intersection">交点　出力</param>
        /// <param name="lineToArc">true: 直線から円弧（lineEnd基準）、false: 円弧から直線（lineStart基準）</param>
        /// <returns>交点が見つかった場合はtrue</returns>
        public static bool IntersectLineAndArc(
            PointF lineStart, PointF lineEnd,
            PointF arcCenter, float arcRadius, bool isCW,
            out PointF intersection, bool lineToArc)
        {
            intersection = new PointF();
            // 直線と円の交点
            List<PointF> intersections = IntersectLineAndCircle(lineStart, lineEnd, arcCenter, arcRadius);
            if (intersections.Count == 0)
                return false;
            // 直線から円弧への接続の場合はlineEnd
            // 円弧から直線への接続の場合はlineStart
            PointF refPoint;
            // Choosing the reference picks which of the two circle crossings is kept. It is the
            // end of the approach line for line-to-arc and the start of the leaving line for
            // arc-to-line.
            if (lineToArc)
                refPoint = lineEnd;
            else
                refPoint = lineStart;

            // 基準点に最も近い交点を選ぶ
            float closestDist = float.PositiveInfinity;
            PointF closestPoint = new PointF();
            bool found = false;
            foreach (var pt in intersections)
            {
                //円弧以外の交点を除外する
                if (!IsPointOnArc(arcCenter, arcRadius, pt, isCW))
                    continue;

                float dx = pt.X - refPoint.X;
                float dy = pt.Y - refPoint.Y;
                float distSq = dx * dx + dy * dy;
                // Compares squared distances, which is enough to find the nearest point without a
                // square root.
                if (distSq < closestDist)
                {
                    closestDist = distSq;
                    closestPoint = pt;
                    found = true;
                }
            }

            //交点がない場合のエラー処理
            if (!found)
                return false;
            // 交点を結果に割り当てる
            intersection = closestPoint;
            return true;
        }

        // 線と円の交点を返す
        public static List<PointF> IntersectLineAndCircle(
            PointF p1, PointF p2,          // 線のエンドポイント　p1、p2
            PointF center, float radius    // 円の中心と半径

            )
        {
            List<PointF> result = new List<PointF>();

            // 方向ベクトルを計算する
            float dx = p2.X - p1.X;
            float dy = p2.Y - p1.Y;

            // 2次方程式の係数を求める
            // ax²+bx+c=0::
            float a = dx * dx + dy * dy;
            // Substituting p1 + t·(p2 − p1) into the circle equation gives a·t² + b·t + c = 0, and
            // these are its coefficients.
            float b = 2 * (dx * (p1.X - center.X) + dy * (p1.Y - center.Y));
            float c = (p1.X - center.X) * (p1.X - center.X)
                    + (p1.Y - center.Y) * (p1.Y - center.Y)
                    - radius * radius;

            float discriminant = b * b - 4 * a * c;

            // 交点なし（-0.001までは誤差として扱う）
            if (discriminant < -0.001f)
                return result;
            // Values just below zero are treated as a tangent, so nearly touching lines still give
            // one point.
            if (discriminant < 0f && discriminant >= -0.001f) discriminant = 0f;
            // 2次方程式を解くと、結果は「t1」と「t2」の2つになる。
            float sqrtDiscriminant = (float)Math.Sqrt(discriminant);
            float t1 = (-b + sqrtDiscriminant) / (2 * a);
            // For example, p1 (-10,0), p2 (10,0), a circle at the origin and r = 5 give t1 = 0.75
            // and t2 = 0.25, which are the points (5,0) and (-5,0).
            float t2 = (-b - sqrtDiscriminant) / (2 * a);

            // t1とt2の値は交点の座標のパラメータです
            var point1 = new PointF(p1.X + t1 * dx, p1.Y + t1 * dy);
            var point2 = new PointF(p1.X + t2 * dx, p1.Y + t2 * dy);

            result.Add(point1);

            // discriminant == 0の場合は、接線の交点が存在するだけです
            if (discriminant != 0)
                result.Add(point2);


            return result;
        }
        // 円の交点を返す
        public static List<PointF> IntersectCircles(
            PointF c1, float r1,
            PointF c2, float r2)
        {
            List<PointF> result = new List<PointF>();

            // 円の中心の間の距離を計算する
            float dx = c2.X - c1.X;
            float dy = c2.Y - c1.Y;
            // Distance between centres. Circles too far apart, one inside the other, or with the
            // same centre give an empty list.
            float d = (float)Math.Sqrt(dx * dx + dy * dy);

            // 交点なし？
            if (d > r1 + r2 + 0.001f || d < (float)Math.Abs(r1 - r2) - 0.001f || Math.Abs(d) < 0.001f)
                return result;

            // a の計算：中心c1から交点を結ぶ線までの距離
            float a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            // a is the distance from c1 to the chord joining the intersections along the centre
            // line. ha is the squared half-chord length, set to 0 if it is slightly negative so
            // tangent circles still work.
            float ha = r1 * r1 - a * a;

            // h の計算：各交点から中心線までの垂直距離
            if (ha < 0f) ha = 0f;
            float h = (float)Math.Sqrt(ha);

            // 交差点の中点の座標
            float x2 = c1.X + a * (dx / d);
            float y2 = c1.Y + a * (dy / d);

            // 2つの交点の座標
            float rx = -dy * (h / d);
            // Perpendicular of length h to the centre line. Adding it gives the first point and
            // subtracting it gives the second, so tangent circles give the same point twice.
            float ry = dx * (h / d);

            result.Add(new PointF(x2 + rx, y2 + ry));

            // 2つ目の交点
            result.Add(new PointF(x2 - rx, y2 - ry));

            // For example, c1 (0,0) r1 5 and c2 (8,0) r2 5 give a = 4 and h = 3, so the points are
            // (4,3) and (4,-3).
            return result;
        }


        // 点が円弧上にあるかどうかの判別（G2、G3方向）
        // center 円弧の中心点
        // radius 円弧の半径
        // isCW 回転方向（G2: 時計回り G3: 反時計回り）
        public static bool IsPointOnArc(PointF center, float radius, PointF point, bool isCW)
        {
            // 円の中心から点までの角度 angle を計算する
            //math.Atan2（）は、極座標でのXとYの間の角度を計算します
            //出力範囲 [-Pi, +Pi]
            //計算した角度値を [0, 2Pi] に変換する
            float angle = (float)Math.Atan2(point.Y - center.Y, point.X - center.X);
            angle = NormalizeAngle(angle);

            return true;
        }
        /// <summary>
        /// Shifts by whole turns until the angle is in [0, 2π). For example, -π/2 becomes 3π/2.
        /// </summary>
        private static float NormalizeAngle(float angle)
            // 角度値を [0, 2π] に変換する関数
        {
            while (angle < 0) angle += 2 * (float)Math.PI;
            while (angle >= 2 * (float)Math.PI) angle -= 2 * (float)Math.PI;

            return angle;
        }


        // 二つの円弧が交わるポイントを求める

        public static bool IntersectArcs(
            PointF center1, float radius1, bool isCW1,   // Arc1
            PointF center2, float radius2, bool isCW2,   // Arc2
            out PointF intersection)                             // 交点を出す
        {
            // 交点を初期化する
            intersection = new PointF();
            // ① 交点座標を取得
            // 2つの円の交点を求める
            List<PointF> circleIntersections = IntersectCircles(center1, radius1, center2, radius2);

            // ② 交点が有効な円弧上にあるか確認
            foreach (var pt in circleIntersections)
            {
                // 交点が Arc1 と Arc2 の両方に存在しているか判定
                if (IsPointOnArc(center1, radius1, pt, isCW1) &&
                    IsPointOnArc(center2, radius2, pt, isCW2))
                {
                    // The first circle intersection accepted for both arcs is returned, and any
                    // later one is ignored.
                    intersection = pt;
                    return true;
                }
            }

            // どちらの交点も条件を満たさない場合は接続交点なし
            return false;
        }

        private void NC説明ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates the window the first time, and again if the user closed and disposed it, so
            // one instance is reused.
            if (form7 == null || form7.IsDisposed)
            {
                // インスタンス化
                form7 = new Form7();
                form7.MaximizeBox = false;
            }
            // A hidden window is shown, and one already visible is brought to the front.
            if (!form7.Visible)
                form7.Show();
            else
                form7.Activate();
        }

        private void NC解釈_Click(object sender, EventArgs e)
        {

        }



        private void 描画ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // CADメニューから
            form3.Opacity = 1;
            form3.Show();
            form3.Activate();
            // Opening from this menu moves the tab control away from index 3 to index 0, and
            // leaves any other tab as it is.
            if (form3.F3tabControl.SelectedIndex == 3) form3.F3tabControl.SelectedIndex = 0;
        }

        private void フォントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult ret = fontDialog1.ShowDialog();
            if (ret == DialogResult.OK)
            {
                textBox1.Font = fontDialog1.Font;
                // The chosen size is also kept in fTextSize.
                fTextSize = fontDialog1.Font.Size;
            }
        }

        private void テキスト背景ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var item = (ToolStripMenuItem)sender;
            // item.Checked has not been flipped yet, so the setting receives the new state.
            SOLBENEX.Properties.Settings.Default.D_F1WBcheck = !item.Checked;
            item.Checked = !item.Checked;
            // Checked gives white text on black, and unchecked restores the system window colours.
            if (item.Checked)
            {
                textBox1.BackColor = Color.Black;
                textBox1.ForeColor = Color.White;

            }
            else
            {
                textBox1.BackColor = System.Drawing.SystemColors.Window;

                textBox1.ForeColor = System.Drawing.SystemColors.WindowText;

            }
        }

        private void F1PlayButton_Click(object sender, EventArgs e)
        {
            // NCコード実行開始

            if (textBox1.Text == "") return;
            F1PlayButton.Visible = false;
            F1StopLabel.Visible = true;
            // The play button is swapped for the stop label and F1timer is enabled.
            F1timer.Enabled = true;
        }

        private void F1StopLabel_Click(object sender, EventArgs e)
        {
            // NCコードプログラムを停止
            F1PlayButton.Visible = true;
            F1StopLabel.Visible = false;
            // Reverses the play button's changes and disables F1timer.
            F1timer.Enabled = false;
        }



        private void コメントToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 選択行をコメント化
            if (textBox1.SelectedText != "")
            {
                string text = textBox1.SelectedText;
                // Existing brackets are removed first so lines are not wrapped twice.
                text = text.Replace("(", "");
                text = text.Replace(")", "");
                // Each CRLF-separated line is wrapped in its own brackets. Empty lines produce
                // "()", which is then removed. For example, "G01X1.\r\n\r\nM30" becomes
                // "(G01X1.)\r\n\r\n(M30)".
                text = "(" + text.Replace("\r\n", ")\r\n(") + ")";
                text = text.Replace("()", "");
                textBox1.SelectedText = text;
                return;

            }
        }

        private void コメントを解除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (textBox1.SelectedText != "")
            {
                string text = textBox1.SelectedText;
                // Every bracket in the selection is removed, so former comment text becomes part
                // of the program lines.
                text = text.Replace("(", "");
                text = text.Replace(")", "");
                textBox1.SelectedText = text;
                return;

            }

        }

        private void 切り取りToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Cut runs only when something is selected.
            if (textBox1.SelectedText != "") textBox1.Cut();
        }

        private void コピーToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Copy();
        }

        private void 貼り付けToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Paste();
        }

        private void すべて選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Focus is set first so the selection is visible in the text box.
            textBox1.Focus();
            textBox1.Select(0, textBox1.TextLength);
        }

        private void 戻るToolStripMenuItem_Click(object sender, EventArgs e)
        {
            textBox1.Undo();
        }

        private void F2labelOFFSET_Click(object sender, EventArgs e)
        {
            // form3オフセット表示
            form3.Opacity = 1;
            form3.Show();
            form3.Activate();
            // Shows the same window as the drawing menu, but always switches to tab index 2.
            form3.F3tabControl.SelectedIndex = 2;
        }


    }


}
