/*
 * Sets up the main window's state and startup. The fields hold the 3D viewer's camera and mouse
 * state, the NC editor and analysis state, the Grbl serial link, the CAM options and references to
 * other forms. The constructor builds the designer controls and attaches the viewer and editor
 * handlers that the designer does not wire. It then fills the port, font and alignment lists and
 * creates the helper objects. A file path passed on the command line is either flagged for later
 * handling, when FileCheck returns kind 2, or loaded into the editor as text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using netDxf;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region ======================= フィールド ============
        //ビューワ (glControl1)
        private OpenTK.Matrix4 rotate = OpenTK.Matrix4.Identity;
        private float zoom = 1.0f;
        private OpenTK.Vector3 delta_M, current_Move, previous_Move, vXYZchenge;
        private OpenTK.Vector2 current_Rotate, previous_Rotate;
        private int iViewG17_19 = 17;       //17 XY平面, 18 XZ平面, 19 YZ平面
        private int MouseButtan_select;
        private bool MouseEnt, isCameraRotating, isCameraMoving;
        private bool ShfitButton, ContrlButton, AltButton;
        private bool gl_first = true;
        private float wheelPrevious;
        public static XYZ MaxV, MinV;       //NC 解析範囲

        //エディタ、NC 解析
        private float fTextSize;
        private int index_Now, animationCont;
        private string text1Copy = "", text1CopyPre = "", backgroundWorkText = "";
        public static int errorMessageNum;
        public static string sSecondPart = "";
        public static bool bSplitText;
        private NcAnalyzer NCpFanuc;

        //シリアル通信 (Grbl)
        private SerialPort serialPort;
        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        private string[] lines = new string[0];
        private Queue<string> commandQueue;
        private Queue<string> receiveHistory;
        private const int MaxHistory = 10;
        private StringBuilder receivedDataBuffer;
        private bool isSending, SendButtonON, JogMode, G92checkON, LaserON, bJogON;
        private bool FormFirstCheck = true;
        /// <summary>
        /// laserOutput starts at 2, the same as the default text of textBoxLaserOutput.
        /// </summary>
        private int laserOutput = 2, iGrbl;
        private float fGrblMachineX, fGrblMachineY, fGrblOffsetX, fGrblOffsetY;
        private float fULX, fULY, fURX, fURY, fDLX, fDLY, fDRX, fDRY;

        //CAM
        private string sDXFfileName = "", sSavefileName = "";
        private bool bDragStart, bottan1ON;
        private int fileKind;
        private List<DXFdata> LdxfOffset;
        private bool preXChecked, preYChecked, preAChecked;
        /// <summary>
        /// Degrees-to-radians factor: 90 * PIs180I gives about 1.5708.
        /// </summary>
        private readonly float PIs180I = (float)(Math.PI / 180.0);

        //他のフォーム
        private Form2 form2;
        private Form3 form3;
        private Form6 form6;
        private Form7 form7;
        public static Form1 Form1Instance;
        #endregion

        public Form1()
        {
            // Must run first: every control used below is created here, and attaching a handler to
            // a control that is still null would throw.
            InitializeComponent();

            glControl1.Load += new EventHandler(GlControl1_Load);
            glControl1.Resize += new EventHandler(GlControl1_Resize);
            glControl1.Paint += new PaintEventHandler(GlControl1_Paint);
            glControl1.MouseWheel += new MouseEventHandler(GlControl1_MouseWheel);
            textBox1.MouseWheel += new MouseEventHandler(textBox1_MouseWheel);

            // Port names are read once, at construction, so a port attached later is not listed.
            comboBoxSerialPorts.Items.AddRange(SerialPort.GetPortNames());
            foreach (FontFamily ff in new InstalledFontCollection().Families) F1comboBox1.Items.Add(ff.Name);
            // Guarded because setting SelectedIndex to 0 on an empty list throws.
            if (F1comboBox1.Items.Count > 0) F1comboBox1.SelectedIndex = 0;
            comboBoxAlign.Items.AddRange(new object[] { "左揃え", "中央揃え", "右揃え" });

            // Only form3 is created up front; form2, form6 and form7 stay null here.
            form3 = new Form3();
            NCpFanuc = new NcAnalyzer();
            dxfAText = new DxfDocument();
            LdxfOffset = new List<DXFdata>();
            commandQueue = new Queue<string>();
            receiveHistory = new Queue<string>();
            receivedDataBuffer = new StringBuilder();

            //コマンドラインで渡されたファイルで起動
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program path, so args[1] is the first user argument. Any later
            // arguments are ignored, and so is a path that does not exist.
            if (args.Length > 1 && System.IO.File.Exists(args[1]))
            {
                sDXFfileName = args[1];
                fileKind = FileCheck(sDXFfileName);
                bDragStart = fileKind == 2;   //DXF は Load で変換、それ以外はテキストとして開く
                // Code page 932 is Shift_JIS. Assigning Text also raises textBox1_TextChanged,
                // which InitializeComponent has already wired.
                if (!bDragStart) textBox1.Text = System.IO.File.ReadAllText(sDXFfileName, Encoding.GetEncoding(932));
            }
        }
    }
}
