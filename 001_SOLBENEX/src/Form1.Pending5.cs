using System;
using System.Windows.Forms;
using netDxf;
using netDxf.Entities;

namespace SOLBENEX
{
    // 未実装のメンバー (issue 5 が置き換え、このファイルを消す: shared/NOTES.md の placeholder 規則)
    public partial class Form1 : Form
    {
        private int FileCheck(string path) { throw new NotImplementedException(); }
        private DxfDocument DxfTextChange(string path) { throw new NotImplementedException(); }
        private netDxf.Vector2 GetEllipsePoint(netDxf.Vector2 center, double majorAxis, double minorAxis, float angleDeg, double rotationDeg) { throw new NotImplementedException(); }
        private netDxf.Vector3 EvaluateSplinePoint(Spline spline, double t) { throw new NotImplementedException(); }
        private double DistanceBetweenPoints(netDxf.Vector3 a, netDxf.Vector3 b) { throw new NotImplementedException(); }
        private void ExtendLineStartPoint(float sx, float sy, float ex, float ey, float length, out float x, out float y) { throw new NotImplementedException(); }
        private void ExtendLineEndPoint(float sx, float sy, float ex, float ey, float length, out float x, out float y) { throw new NotImplementedException(); }
        private float GetAcuteAngle(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { throw new NotImplementedException(); }
        private bool IsAcuteAngle(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { throw new NotImplementedException(); }
        private bool AreSegmentsIntersecting(float x1, float y1, float x2, float y2, float x3, float y3, float x4, float y4) { throw new NotImplementedException(); }
        private float Distance1(float x, float y) { throw new NotImplementedException(); }
        private float Distance2(float x, float y, float px, float py) { throw new NotImplementedException(); }
        private float Distance3(float x, float y) { throw new NotImplementedException(); }
        private float Distance4(float x, float y, float px, float py) { throw new NotImplementedException(); }
        private string ProcessNCProgram(string ncText) { throw new NotImplementedException(); }
        private float CalculateNcDistance(string ncText) { throw new NotImplementedException(); }
        private netDxf.Vector3 RotatePointAbout(netDxf.Vector3 point, Matrix3 rotation, netDxf.Vector3 centre) { throw new NotImplementedException(); }
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) { throw new NotImplementedException(); }
        private void buttonErase_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxOffset_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxE_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void buttonOLe_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void checkBoxEA_CheckedChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
