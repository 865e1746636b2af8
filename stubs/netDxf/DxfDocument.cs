// Stand-in for the netDxf library (not its source): only the members SOLBENEX calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using netDxf.Collections;
using netDxf.Entities;
using netDxf.Tables;

namespace netDxf
{
    /// <summary>
    /// A drawing: reads the ENTITIES of an ASCII DXF (AutoCAD R13 / AC1012 and newer) and writes
    /// its entities back as an ASCII DXF (AC1015).
    /// </summary>
    public sealed class DxfDocument
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public DrawingEntities Entities { get; } = new DrawingEntities();

        // ---------------------------------------------------------------- reading

        private struct Pair
        {
            public int Code;
            public string Value;
        }

        /// <summary>
        /// Loads an ASCII DXF. Throws an exception whose message contains "DXF file version not
        /// supported" for R12 (AC1009) and older files, or a HEADER without $ACADVER, and an
        /// InvalidDataException for a file that is not an ASCII DXF.
        /// </summary>
        public static DxfDocument Load(string file)
        {
            // Only ASCII is read here: a binary DXF fails with InvalidDataException, while netDxf
            // also loads binary DXF files.
            List<Pair> pairs = ReadPairs(File.ReadAllLines(file));
            var doc = new DxfDocument();
            var layers = new Dictionary<string, Layer>();
            for (int i = 0; i < pairs.Count; i++)
            {
                if (!Is(pairs[i], 0, "SECTION") || i + 1 >= pairs.Count || pairs[i + 1].Code != 2) continue;
                string name = pairs[i + 1].Value;
                int end = pairs.FindIndex(i + 2, p => Is(p, 0, "ENDSEC"));
                if (end < 0) throw NotDxf();
                if (name == "HEADER") CheckVersion(pairs, i + 2, end);
                else if (name == "ENTITIES") ReadEntities(doc, layers, pairs, i + 2, end);
                i = end;
            }
            return doc;
        }

        private static Exception NotDxf() => new InvalidDataException("Not a DXF file");

        private static bool Is(Pair p, int code, string value) => p.Code == code && p.Value == value;

        private static List<Pair> ReadPairs(string[] lines)
        {
            int n = lines.Length;
            while (n > 0 && lines[n - 1].Trim().Length == 0) n--;
            if (n % 2 != 0) throw NotDxf();
            var pairs = new List<Pair>(n / 2);
            for (int i = 0; i < n; i += 2)
            {
                int code;
                if (!int.TryParse(lines[i].Trim(), NumberStyles.Integer, Inv, out code)) throw NotDxf();
                pairs.Add(new Pair { Code = code, Value = lines[i + 1].Trim() });
            }
            // Comments (999) aside, a DXF starts with a SECTION and ends with EOF.
            Pair first = pairs.FirstOrDefault(p => p.Code != 999);
            if (!Is(first, 0, "SECTION") || !Is(pairs[pairs.Count - 1], 0, "EOF")) throw NotDxf();
            return pairs;
        }

        private static void CheckVersion(List<Pair> pairs, int start, int end)
        {
            string version = null;
            for (int i = start; i + 1 < end; i++)
                if (Is(pairs[i], 9, "$ACADVER")) version = pairs[i + 1].Value;
            int number;
            // AC1012 and AC1014 files pass this check, whereas netDxf rejects versions older than
            // AC1015.
            if (version == null || !version.StartsWith("AC", StringComparison.Ordinal)
                || !int.TryParse(version.Substring(2), NumberStyles.Integer, Inv, out number) || number < 1012)
                throw new NotSupportedException("DXF file version not supported: " + (version ?? "no $ACADVER"));
        }

        private static void ReadEntities(DxfDocument doc, Dictionary<string, Layer> layers, List<Pair> pairs, int start, int end)
        {
            Polyline2D openPolyline = null; // the POLYLINE that following VERTEX records belong to
            int i = start;
            while (i < end)
            {
                // One entity: its (0, type) pair and every pair up to the next code 0.
                string type = pairs[i].Value;
                int next = i + 1;
                while (next < end && pairs[next].Code != 0) next++;
                List<Pair> e = pairs.GetRange(i + 1, next - i - 1);
                i = next;

                EntityObject entity = null;
                // Only these entity types are read, and only from ENTITIES; any other type and all
                // block definitions are dropped, unlike netDxf, which reads them.
                switch (type)
                {
                    case "LINE":
                        entity = new Line(Point(e, 10), Point(e, 11));
                        break;
                    case "ARC":
                        entity = new Arc(Point(e, 10), Num(e, 40), Num(e, 50), Num(e, 51));
                        break;
                    case "CIRCLE":
                        entity = new Circle(Point(e, 10), Num(e, 40));
                        break;
                    case "ELLIPSE":
                        {
                            double ax = Num(e, 11), ay = Num(e, 21);
                            double major = 2 * Math.Sqrt(ax * ax + ay * ay);
                            entity = new Ellipse(Point(e, 10), major, major * Num(e, 40), Math.Atan2(ay, ax) * 180 / Math.PI,
                                                 Num(e, 41) * 180 / Math.PI, Num(e, 42) * 180 / Math.PI);
                        }
                        break;
                    case "LWPOLYLINE":
                        {
                            var polyline = new Polyline2D(((int)Num(e, 70) & 1) != 0);
                            foreach (Pair p in e)
                            {
                                List<Polyline2DVertex> vs = polyline.Vertexes;
                                if (p.Code == 10) vs.Add(new Polyline2DVertex(new Vector2(Parse(p), 0), 0));
                                else if (p.Code == 20 && vs.Count > 0) vs[vs.Count - 1].Position = new Vector2(vs[vs.Count - 1].Position.X, Parse(p));
                                else if (p.Code == 42 && vs.Count > 0) vs[vs.Count - 1].Bulge = Parse(p);
                            }
                            entity = polyline;
                        }
                        break;
                    case "POLYLINE":
                        {
                            int flags = (int)Num(e, 70);
                            // 3D polylines (8), polygon meshes (16) and polyface meshes (64) are not 2D polylines.
                            openPolyline = (flags & (8 | 16 | 64)) == 0 ? new Polyline2D((flags & 1) != 0) : null;
                            entity = openPolyline;
                        }
                        break;
                    case "VERTEX":
                        // Spline frame control points (flag 16) are not part of the drawn outline.
                        if (openPolyline != null && ((int)Num(e, 70) & 16) == 0)
                            openPolyline.Vertexes.Add(new Polyline2DVertex(new Vector2(Num(e, 10), Num(e, 20)), Num(e, 42)));
                        break;
                    case "SEQEND":
                        openPolyline = null;
                        break;
                    case "SPLINE":
                        {
                            var points = new List<Vector3>();
                            foreach (Pair p in e)
                            {
                                if (p.Code == 10) points.Add(new Vector3(Parse(p), 0, 0));
                                else if (p.Code == 20 && points.Count > 0) points[points.Count - 1] = new Vector3(points[points.Count - 1].X, Parse(p), 0);
                                else if (p.Code == 30 && points.Count > 0) points[points.Count - 1] = new Vector3(points[points.Count - 1].X, points[points.Count - 1].Y, Parse(p));
                            }
                            double[] knots = e.Where(p => p.Code == 40).Select(Parse).ToArray();
                            // Weights and fit points are not read here, unlike netDxf, whose
                            // Spline keeps them.
                            entity = new Spline((short)Num(e, 71), knots, points.ToArray());
                        }
                        break;
                }
                if (entity == null) continue;

                string layerName = e.Where(p => p.Code == 8).Select(p => p.Value).FirstOrDefault() ?? "0";
                Layer layer;
                // Layers get only their name and their properties in TABLES are not read, unlike
                // netDxf.
                if (!layers.TryGetValue(layerName, out layer)) layers.Add(layerName, layer = new Layer(layerName));
                entity.Layer = layer;
                doc.Entities.Add(entity);
            }
        }

        private static double Parse(Pair p) => double.Parse(p.Value, NumberStyles.Float, Inv);

        /// <summary>The first value with this group code, or 0 when the entity has none.</summary>
        private static double Num(List<Pair> e, int code)
        {
            foreach (Pair p in e)
                if (p.Code == code) return Parse(p);
            return 0;
        }

        /// <summary>The point with codes xCode, xCode+10 and xCode+20.</summary>
        private static Vector3 Point(List<Pair> e, int xCode) => new Vector3(Num(e, xCode), Num(e, xCode + 10), Num(e, xCode + 20));

        // ---------------------------------------------------------------- writing

        /// <summary>Writes the entities as an ASCII DXF (AC1015); true when written.</summary>
        public bool Save(string file)
        {
            var sb = new StringBuilder();
            Action<int, object> w = (code, value) =>
            {
                string text = value is double ? ((double)value).ToString("0.################", Inv) : Convert.ToString(value, Inv);
                sb.Append(code.ToString(Inv).PadLeft(3)).Append("\r\n").Append(text).Append("\r\n");
            };
            Action<int, Vector3> point = (code, v) => { w(code, v.X); w(code + 10, v.Y); w(code + 20, v.Z); };

            // Only a HEADER with $ACADVER and an ENTITIES section are written, while netDxf writes
            // the full set of sections, including TABLES, BLOCKS and OBJECTS.
            w(0, "SECTION"); w(2, "HEADER");
            w(9, "$ACADVER"); w(1, "AC1015");
            w(0, "ENDSEC");
            w(0, "SECTION"); w(2, "ENTITIES");
            foreach (EntityObject entity in Entities.All)
            {
                Line line = entity as Line;
                Arc arc = entity as Arc;
                Circle circle = entity as Circle;
                Ellipse ellipse = entity as Ellipse;
                Polyline2D polyline = entity as Polyline2D;
                Spline spline = entity as Spline;

                w(0, line != null ? "LINE" : arc != null ? "ARC" : circle != null ? "CIRCLE"
                   : ellipse != null ? "ELLIPSE" : polyline != null ? "LWPOLYLINE" : "SPLINE");
                w(100, "AcDbEntity");
                w(8, entity.Layer.Name);
                if (line != null)
                {
                    w(100, "AcDbLine");
                    point(10, line.StartPoint);
                    point(11, line.EndPoint);
                }
                else if (arc != null)
                {
                    w(100, "AcDbCircle");
                    point(10, arc.Center);
                    w(40, arc.Radius);
                    w(100, "AcDbArc");
                    w(50, arc.StartAngle);
                    w(51, arc.EndAngle);
                }
                else if (circle != null)
                {
                    w(100, "AcDbCircle");
                    point(10, circle.Center);
                    w(40, circle.Radius);
                }
                else if (ellipse != null)
                {
                    double angle = ellipse.Rotation * Math.PI / 180, half = ellipse.MajorAxis / 2;
                    w(100, "AcDbEllipse");
                    point(10, ellipse.Center);
                    point(11, new Vector3(half * Math.Cos(angle), half * Math.Sin(angle), 0));
                    w(40, ellipse.MinorAxis / ellipse.MajorAxis);
                    w(41, ellipse.StartAngle * Math.PI / 180);
                    w(42, ellipse.EndAngle * Math.PI / 180);
                }
                else if (polyline != null)
                {
                    w(100, "AcDbPolyline");
                    w(90, polyline.Vertexes.Count);
                    w(70, polyline.IsClosed ? 1 : 0);
                    foreach (Polyline2DVertex v in polyline.Vertexes)
                    {
                        w(10, v.Position.X);
                        w(20, v.Position.Y);
                        if (v.Bulge != 0) w(42, v.Bulge);
                    }
                }
                else
                {
                    w(100, "AcDbSpline");
                    w(70, 8);
                    w(71, (int)spline.Degree);
                    w(72, spline.Knots.Length);
                    w(73, spline.ControlPoints.Length);
                    w(74, 0);
                    foreach (double k in spline.Knots) w(40, k);
                    foreach (Vector3 p in spline.ControlPoints) point(10, p);
                }
            }
            w(0, "ENDSEC");
            w(0, "EOF");
            File.WriteAllText(file, sb.ToString());
            return true;
        }
    }
}
