using System;
using System.Drawing;
using System.Windows.Forms;

namespace SOLBENEX
{
    public partial class Form1 : Form
    {
        #region ======================= コントロールの宣言 ============
        private System.ComponentModel.IContainer components = null;
        private OpenTK.GLControl glControl1;
        private Button button1;
        private TextBox textBox1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem コメントを解除ToolStripMenuItem;
        private ToolStripMenuItem 全解析ToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem コメントToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 戻るToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 切り取りToolStripMenuItem;
        private ToolStripMenuItem コピーToolStripMenuItem;
        private ToolStripMenuItem 貼り付けToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem すべて選択ToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem ファイルToolStripMenuItem;
        private ToolStripMenuItem 開くToolStripMenuItem;
        private ToolStripMenuItem 名前を付けて保存ToolStripMenuItem;
        private ToolStripMenuItem 終了ToolStripMenuItem;
        private ToolStripMenuItem 設定ToolStripMenuItem;
        private ToolStripMenuItem 描画ToolStripMenuItem;
        private ToolStripMenuItem 表示ToolStripMenuItem;
        private ToolStripMenuItem フォントToolStripMenuItem;
        private ToolStripMenuItem テキスト背景ToolStripMenuItem;
        private FontDialog fontDialog1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private ToolStripMenuItem 上書き保存ToolStripMenuItem;
        private ToolStripMenuItem 設定の初期化ToolStripMenuItem;
        private ToolStripMenuItem 置換ToolStripMenuItem;
        private ToolStripMenuItem メモToolStripMenuItem;
        private ToolStripMenuItem nC説明ToolStripMenuItem;
        private ToolStripMenuItem nC言語ToolStripMenuItem;
        private ToolStripMenuItem 描画操作ToolStripMenuItem;
        private ToolStripMenuItem nCくDToolStripMenuItem;
        private ToolStripMenuItem nCくDreadmetxtToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Button bLimitOFF;
        private Button bLimitON;
        private TextBox textBoxLaserOutput;
        private TextBox textBoxJog;
        private TextBox textBoxMoveLength;
        private Button buttonSTOP;
        private VScrollBar vScrollBar1;
        private CheckBox checkBoxJogON;
        private Label label24;
        private Label label15;
        private Label label14;
        private GroupBox groupBox2;
        private Label labeGrblD;
        private Label labeGrblU;
        private Label labelGrblCenter;
        private Button buttonSRe;
        private Button buttonCenterGo;
        private CheckBox checkBoxUL;
        private CheckBox checkBoxDL;
        private CheckBox checkBoxDR;
        private CheckBox checkBoxUR;
        private Button buttonG92;
        private Label labelSend;
        private Button buttonDL;
        private Button buttonDR;
        private Button buttonG00X0Y0;
        private Button buttonUR;
        private Button buttonR;
        private Button buttonUL;
        private Button buttonL;
        private Button buttonUp;
        private Button buttonTouch;
        private Button buttonUpZ;
        private Button buttonDownZ;
        private TextBox textBoxMoveLengthZ;
        private Button buttonRetract;
        private Button buttonRetractX;
        private TextBox F1tMovZdown;
        private TextBox F1tMovZup;
        private TextBox F1tMovF;
        private TextBox textBoxNTouchAf;
        private TextBox F1tMovRX;
        private TextBox F1tMovRY;
        private Panel panelNTouch;
        private Label labelCAM_AppF;
        private TextBox textBoxCAM_AppF;
        private CheckBox checkBoxNTouch;
        private TextBox textBoxCAM_DwM5;
        private CheckBox checkBoxNTouchA;
        private TextBox textBoxCAM_AppFA;
        private TextBox textBoxCAM_DwM5A;
        private Label labelCursorPositionZ;
        private Button buttonDown;
        private Label label7;
        private Button buttonM3;
        private Button buttonM5;
        private TabPage tabPage4;
        private CheckBox checkBoxE_Cr;
        private Button buttonG4142;
        private Label labelCAM_Cir2;
        private TabControl tabControl2;
        private TabPage tabPage5;
        private RadioButton radioButtonCAM_Cir;
        private RadioButton radioButtonCAM_Cen;
        private RadioButton radioButtonCAM_Near;
        private TabPage tabPage6;
        private Panel panel1;
        private RadioButton radioButtonCSm;
        private RadioButton radioButtonOri;
        private RadioButton radioButtonFr;
        private CheckBox checkBoxReturn;
        private Label label23;
        private Label label25;
        private Panel panel3;
        private RadioButton radioButtonFirst;
        private RadioButton radioButtonSecond;
        private Panel panel4;
        private RadioButton radioButtonG41;
        private RadioButton radioButtonG42;
        private Button buttonOLeD;
        private CheckBox checkBoxOffset;
        private TextBox F1tOfset;
        private TextBox textBoxCAM_Ps;
        private Button buttonOLsD;
        private TextBox textBoxCAM_Cir;
        private TextBox textBoxCAM_F;
        private TextBox textBoxCAM_Dw;
        private TextBox textBoxCAM_L;
        private Label labelCAM_Cir1;
        private Label label9;
        private Label label10;
        private Label label2;
        private Label label20;
        private Label label21;
        private GroupBox groupBoxOffset;
        private RadioButton radioButtonClose;
        private CheckBox checkBoxE;
        private RadioButton radioButtonOpen;
        private TabPage tabPage8;
        private Label label52;
        private TextBox textBoxCAM_PsB;
        private Label label51;
        private TextBox textBoxCAM_DwB;
        private TextBox textBoxCAM_FB;
        private Label label47;
        private GroupBox groupBox8;
        private CheckBox checkBoxE_CrB;
        private TextBox F1tNextToleranceB;
        private Label label50;
        private Label label43;
        private Panel panel7;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private Label label41;
        private Panel panel6;
        private TextBox F1tSA;
        private RadioButton radioButtonA;
        private RadioButton radioButtonX;
        private RadioButton radioButtonY;
        private Label label42;
        private Panel panel2;
        private RadioButton radioButtonMIN;
        private RadioButton radioButtonMAX;
        private TextBox F1tSXYB;
        private TextBox F1tOfsetB;
        private Label label46;
        private Label label45;
        private Panel panel5;
        private RadioButton radioButtonOne;
        private RadioButton radioButtonTwo;
        private Label label44;
        private Panel panel8;
        private RadioButton F1radioB_Ps;
        private RadioButton F1radioB_Is;
        private RadioButton F1radioB_IsS;
        private TextBox textBoxCAM_LB;
        private Label label48;
        private Label label49;
        private Button button3;
        private TabPage tabPage3;
        private CheckBox checkBoxTRev;
        private Label label22;
        private TextBox textBoxCAM_LA;
        private TextBox textBoxCAM_PsA;
        private TextBox textBoxCAM_DwA;
        private ComboBox comboBoxAlign;
        private CheckBox checkBoxTR;
        private TextBox F1tTextA;
        private GroupBox groupBoxTR;
        private TextBox F1tTextHB;
        private TextBox F1tTextS;
        private TextBox F1tTextH;
        private Label label17;
        private Label label39;
        private Label label40;
        private Button buttonOL;
        private CheckBox checkBoxBezier;
        private Label label29;
        private TextBox textBoxCAM_FA;
        private Label labelAT;
        private Label label31;
        private Button buttonOLs;
        private Label label27;
        private Label label28;
        private Label label18;
        private TextBox F1tTextW;
        private ComboBox F1comboBox1;
        private TextBox F1textAL;
        private Button buttonOLe;
        private GroupBox groupBox4;
        private TextBox F1tOfsetA;
        private CheckBox checkBoxEA;
        private TabPage tabPage7;
        private CheckBox checkBoxGA;
        private Button button2;
        private TextBox textBoxFirDeg;
        private Label labelFirDeg;
        private TextBox textBoxGx;
        private TextBox textBoxGz;
        private TextBox textBoxGm;
        private Label label32;
        private Label label33;
        private Label labelGm;
        private GroupBox groupBox6;
        private TextBox textBoxRootA;
        private TextBox textBoxChaRoot;
        private TextBox textBoxTipA;
        private TextBox textBoxChaTip;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label37;
        private TextBox textBoxSeg;
        private Label label38;
        private TextBox textBoxGCD;
        private GroupBox groupBox7;
        private TextBox textBoxGSD;
        private Label labelGSD;
        private CheckBox checkBoxGS;
        private TextBox textBoxGSY;
        private Label labelGSX;
        private TextBox textBoxGSX;
        private Label labelGSY;
        private CheckBox checkBoxGC;
        private Label labelGRD;
        private Label labelGCP;
        private Label labelGTD;
        private Label labelGPD;
        private Button buttonMakeGear;
        private Button buttonOLsG;
        private Button buttonOLeG;
        private TabPage tabPage2;
        private CheckBox checkBoxDxfClean;
        private GroupBox groupBox9;
        private TextBox textBoxNcDistanceF;
        private Label labelYaku;
        private Label labelMMMIN;
        private Button buttonNcDistance;
        private Button buttonAtoL;
        private GroupBox groupBox5;
        private Button buttonSF;
        private TextBox textBoxSendF;
        private TextBox textBoxSendS;
        private Label label30;
        private Label label26;
        private GroupBox groupBox1;
        private Label label13;
        private Label label12;
        private Label label11;
        private TextBox textBoxBezierV;
        private TextBox F1tSPL;
        private Label label5;
        private TextBox F1tELL;
        private Label label16;
        private Label label4;
        private GroupBox groupBox3;
        private TextBox tOriginName;
        private Label label8;
        private Label label19;
        private CheckBox checkBox2;
        private TextBox F1tMovY;
        private TextBox F1tMovX;
        private Button buttonSG;
        private Label label6;
        private Label labelCorrectWho;
        private SplitContainer splitContainer1;
        private Button buttonSH;
        private Button buttonSS;
        private Button buttonSX;
        private Button buttonQ;
        private Button F1PlayButton;
        private Button StopButton;
        private TextBox textBoxGrblRe;
        private Button DisconnectButton;
        private Label tGrblY;
        private Label tGrblX;
        private Button sendButton;
        private ComboBox comboBoxSerialPorts;
        private Button connectButton;
        private Label labelAlarm;
        private Label label3;
        private ProgressBar progressBar1;
        private Label label1;
        private Label F1StopLabel;
        private CheckBox checkBox1;
        private Button buttonCr;
        private Label labelCursorPositionY;
        private Label labelCursorPositionX;
        private Label labelTotalD;
        private Label labelSPower;
        private Label F2labelXYZ;
        private Label F2labelMagentaXYZmin;
        private Label F2labelMagentaXYZmax;
        private Label F2labelOFFSET;
        private Label F2labelToolNum;
        private Label F2labelZ;
        private Label F2labelY;
        private Label F2labelX;
        private System.Windows.Forms.Timer F1timer;
        private ToolTip F1toolTip;
        private Label label6T;
        private System.Windows.Forms.Timer F1FormMoveT;
        #endregion

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            glControl1 = new OpenTK.GLControl();
            button1 = new Button();
            textBox1 = new TextBox();
            contextMenuStrip1 = new ContextMenuStrip(components);
            全解析ToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            コメントToolStripMenuItem = new ToolStripMenuItem();
            コメントを解除ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            切り取りToolStripMenuItem = new ToolStripMenuItem();
            コピーToolStripMenuItem = new ToolStripMenuItem();
            貼り付けToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            すべて選択ToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            戻るToolStripMenuItem = new ToolStripMenuItem();
            menuStrip1 = new MenuStrip();
            ファイルToolStripMenuItem = new ToolStripMenuItem();
            開くToolStripMenuItem = new ToolStripMenuItem();
            上書き保存ToolStripMenuItem = new ToolStripMenuItem();
            名前を付けて保存ToolStripMenuItem = new ToolStripMenuItem();
            終了ToolStripMenuItem = new ToolStripMenuItem();
            設定ToolStripMenuItem = new ToolStripMenuItem();
            描画ToolStripMenuItem = new ToolStripMenuItem();
            設定の初期化ToolStripMenuItem = new ToolStripMenuItem();
            表示ToolStripMenuItem = new ToolStripMenuItem();
            フォントToolStripMenuItem = new ToolStripMenuItem();
            テキスト背景ToolStripMenuItem = new ToolStripMenuItem();
            置換ToolStripMenuItem = new ToolStripMenuItem();
            メモToolStripMenuItem = new ToolStripMenuItem();
            nC説明ToolStripMenuItem = new ToolStripMenuItem();
            nC言語ToolStripMenuItem = new ToolStripMenuItem();
            描画操作ToolStripMenuItem = new ToolStripMenuItem();
            nCくDToolStripMenuItem = new ToolStripMenuItem();
            nCくDreadmetxtToolStripMenuItem = new ToolStripMenuItem();
            fontDialog1 = new FontDialog();
            openFileDialog1 = new OpenFileDialog();
            saveFileDialog1 = new SaveFileDialog();
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            bLimitOFF = new Button();
            bLimitON = new Button();
            textBoxLaserOutput = new TextBox();
            textBoxJog = new TextBox();
            textBoxMoveLength = new TextBox();
            buttonSTOP = new Button();
            vScrollBar1 = new VScrollBar();
            checkBoxJogON = new CheckBox();
            label24 = new Label();
            label15 = new Label();
            label14 = new Label();
            groupBox2 = new GroupBox();
            labeGrblD = new Label();
            labeGrblU = new Label();
            labelGrblCenter = new Label();
            buttonSRe = new Button();
            buttonCenterGo = new Button();
            checkBoxUL = new CheckBox();
            checkBoxDL = new CheckBox();
            checkBoxDR = new CheckBox();
            checkBoxUR = new CheckBox();
            buttonG92 = new Button();
            labelSend = new Label();
            buttonDL = new Button();
            buttonDR = new Button();
            buttonG00X0Y0 = new Button();
            buttonUR = new Button();
            buttonR = new Button();
            buttonUL = new Button();
            buttonL = new Button();
            buttonUp = new Button();
            buttonTouch = new Button();
            buttonUpZ = new Button();
            buttonDownZ = new Button();
            textBoxMoveLengthZ = new TextBox();
            buttonRetract = new Button();
            buttonRetractX = new Button();
            F1tMovZdown = new TextBox();
            F1tMovZup = new TextBox();
            F1tMovF = new TextBox();
            textBoxNTouchAf = new TextBox();
            F1tMovRX = new TextBox();
            F1tMovRY = new TextBox();
            panelNTouch = new Panel();
            labelCAM_AppF = new Label();
            textBoxCAM_AppF = new TextBox();
            checkBoxNTouch = new CheckBox();
            textBoxCAM_DwM5 = new TextBox();
            checkBoxNTouchA = new CheckBox();
            textBoxCAM_AppFA = new TextBox();
            textBoxCAM_DwM5A = new TextBox();
            labelCursorPositionZ = new Label();
            buttonDown = new Button();
            label7 = new Label();
            buttonM3 = new Button();
            buttonM5 = new Button();
            tabPage4 = new TabPage();
            checkBoxE_Cr = new CheckBox();
            buttonG4142 = new Button();
            labelCAM_Cir2 = new Label();
            tabControl2 = new TabControl();
            tabPage5 = new TabPage();
            radioButtonCAM_Cir = new RadioButton();
            radioButtonCAM_Cen = new RadioButton();
            radioButtonCAM_Near = new RadioButton();
            tabPage6 = new TabPage();
            panel1 = new Panel();
            radioButtonCSm = new RadioButton();
            radioButtonOri = new RadioButton();
            radioButtonFr = new RadioButton();
            checkBoxReturn = new CheckBox();
            label23 = new Label();
            label25 = new Label();
            panel3 = new Panel();
            radioButtonFirst = new RadioButton();
            radioButtonSecond = new RadioButton();
            panel4 = new Panel();
            radioButtonG41 = new RadioButton();
            radioButtonG42 = new RadioButton();
            buttonOLeD = new Button();
            checkBoxOffset = new CheckBox();
            F1tOfset = new TextBox();
            textBoxCAM_Ps = new TextBox();
            buttonOLsD = new Button();
            textBoxCAM_Cir = new TextBox();
            textBoxCAM_F = new TextBox();
            textBoxCAM_Dw = new TextBox();
            textBoxCAM_L = new TextBox();
            labelCAM_Cir1 = new Label();
            label9 = new Label();
            label10 = new Label();
            label2 = new Label();
            label20 = new Label();
            label21 = new Label();
            groupBoxOffset = new GroupBox();
            radioButtonClose = new RadioButton();
            checkBoxE = new CheckBox();
            radioButtonOpen = new RadioButton();
            tabPage8 = new TabPage();
            label52 = new Label();
            textBoxCAM_PsB = new TextBox();
            label51 = new Label();
            textBoxCAM_DwB = new TextBox();
            textBoxCAM_FB = new TextBox();
            label47 = new Label();
            groupBox8 = new GroupBox();
            checkBoxE_CrB = new CheckBox();
            F1tNextToleranceB = new TextBox();
            label50 = new Label();
            label43 = new Label();
            panel7 = new Panel();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            label41 = new Label();
            panel6 = new Panel();
            F1tSA = new TextBox();
            radioButtonA = new RadioButton();
            radioButtonX = new RadioButton();
            radioButtonY = new RadioButton();
            label42 = new Label();
            panel2 = new Panel();
            radioButtonMIN = new RadioButton();
            radioButtonMAX = new RadioButton();
            F1tSXYB = new TextBox();
            F1tOfsetB = new TextBox();
            label46 = new Label();
            label45 = new Label();
            panel5 = new Panel();
            radioButtonOne = new RadioButton();
            radioButtonTwo = new RadioButton();
            label44 = new Label();
            panel8 = new Panel();
            F1radioB_Ps = new RadioButton();
            F1radioB_Is = new RadioButton();
            F1radioB_IsS = new RadioButton();
            textBoxCAM_LB = new TextBox();
            label48 = new Label();
            label49 = new Label();
            button3 = new Button();
            tabPage3 = new TabPage();
            checkBoxTRev = new CheckBox();
            label22 = new Label();
            textBoxCAM_LA = new TextBox();
            textBoxCAM_PsA = new TextBox();
            textBoxCAM_DwA = new TextBox();
            comboBoxAlign = new ComboBox();
            checkBoxTR = new CheckBox();
            F1tTextA = new TextBox();
            groupBoxTR = new GroupBox();
            F1tTextHB = new TextBox();
            F1tTextS = new TextBox();
            F1tTextH = new TextBox();
            label17 = new Label();
            label39 = new Label();
            label40 = new Label();
            buttonOL = new Button();
            checkBoxBezier = new CheckBox();
            label29 = new Label();
            textBoxCAM_FA = new TextBox();
            labelAT = new Label();
            label31 = new Label();
            buttonOLs = new Button();
            label27 = new Label();
            label28 = new Label();
            label18 = new Label();
            F1tTextW = new TextBox();
            F1comboBox1 = new ComboBox();
            F1textAL = new TextBox();
            buttonOLe = new Button();
            groupBox4 = new GroupBox();
            F1tOfsetA = new TextBox();
            checkBoxEA = new CheckBox();
            tabPage7 = new TabPage();
            checkBoxGA = new CheckBox();
            button2 = new Button();
            textBoxFirDeg = new TextBox();
            labelFirDeg = new Label();
            textBoxGx = new TextBox();
            textBoxGz = new TextBox();
            textBoxGm = new TextBox();
            label32 = new Label();
            label33 = new Label();
            labelGm = new Label();
            groupBox6 = new GroupBox();
            textBoxRootA = new TextBox();
            textBoxChaRoot = new TextBox();
            textBoxTipA = new TextBox();
            textBoxChaTip = new TextBox();
            label34 = new Label();
            label35 = new Label();
            label36 = new Label();
            label37 = new Label();
            textBoxSeg = new TextBox();
            label38 = new Label();
            textBoxGCD = new TextBox();
            groupBox7 = new GroupBox();
            textBoxGSD = new TextBox();
            labelGSD = new Label();
            checkBoxGS = new CheckBox();
            textBoxGSY = new TextBox();
            labelGSX = new Label();
            textBoxGSX = new TextBox();
            labelGSY = new Label();
            checkBoxGC = new CheckBox();
            labelGRD = new Label();
            labelGCP = new Label();
            labelGTD = new Label();
            labelGPD = new Label();
            buttonMakeGear = new Button();
            buttonOLsG = new Button();
            buttonOLeG = new Button();
            tabPage2 = new TabPage();
            checkBoxDxfClean = new CheckBox();
            groupBox9 = new GroupBox();
            textBoxNcDistanceF = new TextBox();
            labelYaku = new Label();
            labelMMMIN = new Label();
            buttonNcDistance = new Button();
            buttonAtoL = new Button();
            groupBox5 = new GroupBox();
            buttonSF = new Button();
            textBoxSendF = new TextBox();
            textBoxSendS = new TextBox();
            label30 = new Label();
            label26 = new Label();
            groupBox1 = new GroupBox();
            label13 = new Label();
            label12 = new Label();
            label11 = new Label();
            textBoxBezierV = new TextBox();
            F1tSPL = new TextBox();
            label5 = new Label();
            F1tELL = new TextBox();
            label16 = new Label();
            label4 = new Label();
            groupBox3 = new GroupBox();
            tOriginName = new TextBox();
            label8 = new Label();
            label19 = new Label();
            checkBox2 = new CheckBox();
            F1tMovY = new TextBox();
            F1tMovX = new TextBox();
            labelAlarm = new Label();
            buttonSG = new Button();
            label6 = new Label();
            splitContainer1 = new SplitContainer();
            buttonCr = new Button();
            buttonSH = new Button();
            buttonSS = new Button();
            buttonSX = new Button();
            buttonQ = new Button();
            F1PlayButton = new Button();
            StopButton = new Button();
            textBoxGrblRe = new TextBox();
            DisconnectButton = new Button();
            tGrblY = new Label();
            tGrblX = new Label();
            sendButton = new Button();
            comboBoxSerialPorts = new ComboBox();
            connectButton = new Button();
            label3 = new Label();
            progressBar1 = new ProgressBar();
            label1 = new Label();
            F1StopLabel = new Label();
            checkBox1 = new CheckBox();
            labelCursorPositionY = new Label();
            labelCursorPositionX = new Label();
            labelTotalD = new Label();
            labelSPower = new Label();
            F2labelXYZ = new Label();
            F2labelMagentaXYZmin = new Label();
            F2labelMagentaXYZmax = new Label();
            F2labelOFFSET = new Label();
            F2labelToolNum = new Label();
            F2labelZ = new Label();
            F2labelY = new Label();
            F2labelX = new Label();
            F1timer = new System.Windows.Forms.Timer(components);
            F1toolTip = new ToolTip(components);
            F1FormMoveT = new System.Windows.Forms.Timer(components);
            contextMenuStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBox2.SuspendLayout();
            tabPage4.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage5.SuspendLayout();
            tabPage6.SuspendLayout();
            panel1.SuspendLayout();
            panelNTouch.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            groupBoxOffset.SuspendLayout();
            tabPage8.SuspendLayout();
            groupBox8.SuspendLayout();
            panel7.SuspendLayout();
            panel6.SuspendLayout();
            panel2.SuspendLayout();
            panel5.SuspendLayout();
            panel8.SuspendLayout();
            tabPage3.SuspendLayout();
            groupBoxTR.SuspendLayout();
            groupBox4.SuspendLayout();
            tabPage7.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox7.SuspendLayout();
            tabPage2.SuspendLayout();
            groupBox9.SuspendLayout();
            groupBox5.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            //
            // glControl1
            //
            glControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            glControl1.BackColor = Color.Black;
            glControl1.Location = new Point(-1, 0);
            glControl1.Name = "glControl1";
            glControl1.Size = new Size(883, 724);
            glControl1.TabIndex = 0;
            glControl1.VSync = false;
            glControl1.DoubleClick += new EventHandler(GlControl1_DoubleClick);
            glControl1.KeyDown += new KeyEventHandler(GlControl1_KeyDown);
            glControl1.KeyUp += new KeyEventHandler(GlControl1_KeyUp);
            glControl1.MouseDown += new MouseEventHandler(GlControl1_MouseDown);
            glControl1.MouseEnter += new EventHandler(GlControl1_MouseEnter);
            glControl1.MouseLeave += new EventHandler(GlControl1_MouseLeave);
            glControl1.MouseMove += new MouseEventHandler(GlControl1_MouseMove);
            glControl1.MouseUp += new MouseEventHandler(GlControl1_MouseUp);
            //
            // button1
            //
            button1.BackColor = Color.Yellow;
            button1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            button1.ForeColor = SystemColors.ControlText;
            button1.Location = new Point(253, 161);
            button1.Name = "button1";
            button1.Size = new Size(89, 25);
            button1.TabIndex = 1;
            button1.Text = "DXF → NC";
            F1toolTip.SetToolTip(button1, "上記の設定で、DXFデータを\r\nNCプログラムへ変換");
            button1.UseVisualStyleBackColor = false;
            button1.Click += new EventHandler(button1_Click);
            button1.MouseEnter += new EventHandler(button1_MouseEnter);
            //
            // textBox1
            //
            textBox1.AllowDrop = true;
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.CharacterCasing = CharacterCasing.Upper;
            textBox1.ContextMenuStrip = contextMenuStrip1;
            textBox1.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBox1.Location = new Point(3, 450);
            textBox1.MaxLength = 0;
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ScrollBars = ScrollBars.Both;
            textBox1.Size = new Size(358, 251);
            textBox1.TabIndex = 4;
            F1toolTip.SetToolTip(textBox1, "読み込んだデータや変換後の\r\nNCプログラムを表示します。\r\n※(PASS-n) は、ｎ回の加工回数を表示します。");
            textBox1.Click += new EventHandler(TextBox1_Click);
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            textBox1.DragDrop += new DragEventHandler(textBox1_DragDrop);
            textBox1.DragEnter += new DragEventHandler(textBox1_DragEnter);
            textBox1.KeyDown += new KeyEventHandler(textBox1_KeyDown);
            textBox1.KeyUp += new KeyEventHandler(TextBox1_KeyUp);
            textBox1.MouseEnter += new EventHandler(textBox1_MouseEnter);
            textBox1.MouseLeave += new EventHandler(textBox1_MouseLeave);
            //
            // contextMenuStrip1
            //
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                全解析ToolStripMenuItem, toolStripMenuItem2, コメントToolStripMenuItem, コメントを解除ToolStripMenuItem,
                toolStripSeparator1, 切り取りToolStripMenuItem, コピーToolStripMenuItem, 貼り付けToolStripMenuItem,
                toolStripSeparator2, すべて選択ToolStripMenuItem, toolStripSeparator3, 戻るToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(165, 204);
            全解析ToolStripMenuItem.Name = "全解析ToolStripMenuItem";
            全解析ToolStripMenuItem.Size = new Size(164, 22);
            全解析ToolStripMenuItem.Text = "全解析";
            全解析ToolStripMenuItem.Click += new EventHandler(label1_Click);
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(161, 6);
            コメントToolStripMenuItem.Name = "コメントToolStripMenuItem";
            コメントToolStripMenuItem.Size = new Size(164, 22);
            コメントToolStripMenuItem.Text = "（コメント）にする";
            コメントToolStripMenuItem.Click += new EventHandler(コメントToolStripMenuItem_Click);
            コメントを解除ToolStripMenuItem.Name = "コメントを解除ToolStripMenuItem";
            コメントを解除ToolStripMenuItem.Size = new Size(164, 22);
            コメントを解除ToolStripMenuItem.Text = "（コメント）を解除";
            コメントを解除ToolStripMenuItem.Click += new EventHandler(コメントを解除ToolStripMenuItem_Click);
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(161, 6);
            切り取りToolStripMenuItem.Name = "切り取りToolStripMenuItem";
            切り取りToolStripMenuItem.Size = new Size(164, 22);
            切り取りToolStripMenuItem.Text = "切り取り\u3000Ctrl+X";
            切り取りToolStripMenuItem.Click += new EventHandler(切り取りToolStripMenuItem_Click);
            コピーToolStripMenuItem.Name = "コピーToolStripMenuItem";
            コピーToolStripMenuItem.Size = new Size(164, 22);
            コピーToolStripMenuItem.Text = "コピー\u3000\u3000Ctrl+C";
            コピーToolStripMenuItem.Click += new EventHandler(コピーToolStripMenuItem_Click);
            貼り付けToolStripMenuItem.Name = "貼り付けToolStripMenuItem";
            貼り付けToolStripMenuItem.Size = new Size(164, 22);
            貼り付けToolStripMenuItem.Text = "貼り付け   Ctrl+V";
            貼り付けToolStripMenuItem.Click += new EventHandler(貼り付けToolStripMenuItem_Click);
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(161, 6);
            すべて選択ToolStripMenuItem.Name = "すべて選択ToolStripMenuItem";
            すべて選択ToolStripMenuItem.Size = new Size(164, 22);
            すべて選択ToolStripMenuItem.Text = "すべて選択 Ctrl+A";
            すべて選択ToolStripMenuItem.Click += new EventHandler(すべて選択ToolStripMenuItem_Click);
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(161, 6);
            戻るToolStripMenuItem.Name = "戻るToolStripMenuItem";
            戻るToolStripMenuItem.Size = new Size(164, 22);
            戻るToolStripMenuItem.Text = "戻る\u3000 Ctrl+Z";
            戻るToolStripMenuItem.Click += new EventHandler(戻るToolStripMenuItem_Click);
            //
            // menuStrip1
            //
            menuStrip1.Items.AddRange(new ToolStripItem[] {
                ファイルToolStripMenuItem, 設定ToolStripMenuItem, 表示ToolStripMenuItem,
                置換ToolStripMenuItem, メモToolStripMenuItem, nC説明ToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(1234, 24);
            menuStrip1.TabIndex = 6;
            menuStrip1.Text = "menuStrip1";
            ファイルToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                開くToolStripMenuItem, 上書き保存ToolStripMenuItem, 名前を付けて保存ToolStripMenuItem, 終了ToolStripMenuItem });
            ファイルToolStripMenuItem.Name = "ファイルToolStripMenuItem";
            ファイルToolStripMenuItem.Size = new Size(53, 20);
            ファイルToolStripMenuItem.Text = "ファイル";
            開くToolStripMenuItem.Name = "開くToolStripMenuItem";
            開くToolStripMenuItem.Size = new Size(161, 22);
            開くToolStripMenuItem.Text = "開く";
            開くToolStripMenuItem.Click += new EventHandler(開くToolStripMenuItem_Click);
            上書き保存ToolStripMenuItem.Enabled = false;
            上書き保存ToolStripMenuItem.Name = "上書き保存ToolStripMenuItem";
            上書き保存ToolStripMenuItem.Size = new Size(161, 22);
            上書き保存ToolStripMenuItem.Text = "上書き保存";
            上書き保存ToolStripMenuItem.Click += new EventHandler(上書き保存ToolStripMenuItem_Click);
            名前を付けて保存ToolStripMenuItem.Name = "名前を付けて保存ToolStripMenuItem";
            名前を付けて保存ToolStripMenuItem.Size = new Size(161, 22);
            名前を付けて保存ToolStripMenuItem.Text = "名前を付けて保存";
            名前を付けて保存ToolStripMenuItem.Click += new EventHandler(名前を付けて保存ToolStripMenuItem_Click);
            終了ToolStripMenuItem.Name = "終了ToolStripMenuItem";
            終了ToolStripMenuItem.Size = new Size(161, 22);
            終了ToolStripMenuItem.Text = "終了";
            終了ToolStripMenuItem.Click += new EventHandler(終了ToolStripMenuItem_Click);
            設定ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { 描画ToolStripMenuItem, 設定の初期化ToolStripMenuItem });
            設定ToolStripMenuItem.Name = "設定ToolStripMenuItem";
            設定ToolStripMenuItem.Size = new Size(43, 20);
            設定ToolStripMenuItem.Text = "設定";
            描画ToolStripMenuItem.Name = "描画ToolStripMenuItem";
            描画ToolStripMenuItem.Size = new Size(122, 22);
            描画ToolStripMenuItem.Text = "描画設定";
            描画ToolStripMenuItem.Click += new EventHandler(描画ToolStripMenuItem_Click);
            設定の初期化ToolStripMenuItem.Name = "設定の初期化ToolStripMenuItem";
            設定の初期化ToolStripMenuItem.Size = new Size(122, 22);
            設定の初期化ToolStripMenuItem.Text = "初期化";
            設定の初期化ToolStripMenuItem.Click += new EventHandler(設定の初期化ToolStripMenuItem_Click);
            表示ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { フォントToolStripMenuItem, テキスト背景ToolStripMenuItem });
            表示ToolStripMenuItem.Name = "表示ToolStripMenuItem";
            表示ToolStripMenuItem.Size = new Size(78, 20);
            表示ToolStripMenuItem.Text = "テキスト表示";
            フォントToolStripMenuItem.Name = "フォントToolStripMenuItem";
            フォントToolStripMenuItem.Size = new Size(115, 22);
            フォントToolStripMenuItem.Text = "フォント";
            フォントToolStripMenuItem.Click += new EventHandler(フォントToolStripMenuItem_Click);
            テキスト背景ToolStripMenuItem.Name = "テキスト背景ToolStripMenuItem";
            テキスト背景ToolStripMenuItem.Size = new Size(115, 22);
            テキスト背景ToolStripMenuItem.Text = "背景-黒";
            テキスト背景ToolStripMenuItem.Click += new EventHandler(テキスト背景ToolStripMenuItem_Click);
            置換ToolStripMenuItem.Name = "置換ToolStripMenuItem";
            置換ToolStripMenuItem.Size = new Size(43, 20);
            置換ToolStripMenuItem.Text = "置換";
            置換ToolStripMenuItem.Click += new EventHandler(置換ToolStripMenuItem_Click_1);
            メモToolStripMenuItem.Name = "メモToolStripMenuItem";
            メモToolStripMenuItem.Size = new Size(48, 20);
            メモToolStripMenuItem.Text = "メモ帳";
            メモToolStripMenuItem.Click += new EventHandler(メモ帳ToolStripMenuItem1_Click);
            nC説明ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                nC言語ToolStripMenuItem, 描画操作ToolStripMenuItem, nCくDToolStripMenuItem, nCくDreadmetxtToolStripMenuItem });
            nC説明ToolStripMenuItem.Name = "nC説明ToolStripMenuItem";
            nC説明ToolStripMenuItem.Size = new Size(43, 20);
            nC説明ToolStripMenuItem.Text = "説明";
            nC言語ToolStripMenuItem.Name = "nC言語ToolStripMenuItem";
            nC言語ToolStripMenuItem.Size = new Size(140, 22);
            nC言語ToolStripMenuItem.Text = "Grbl指令";
            nC言語ToolStripMenuItem.Click += new EventHandler(NC説明ToolStripMenuItem_Click);
            描画操作ToolStripMenuItem.Name = "描画操作ToolStripMenuItem";
            描画操作ToolStripMenuItem.Size = new Size(140, 22);
            描画操作ToolStripMenuItem.Text = "描画操作";
            描画操作ToolStripMenuItem.Click += new EventHandler(描画操作ToolStripMenuItem_Click);
            nCくDToolStripMenuItem.Name = "nCくDToolStripMenuItem";
            nCくDToolStripMenuItem.Size = new Size(140, 22);
            nCくDToolStripMenuItem.Text = "説明書(PDF)";
            nCくDToolStripMenuItem.Click += new EventHandler(nCくDToolStripMenuItem_Click);
            nCくDreadmetxtToolStripMenuItem.Name = "nCくDreadmetxtToolStripMenuItem";
            nCくDreadmetxtToolStripMenuItem.Size = new Size(140, 22);
            nCくDreadmetxtToolStripMenuItem.Text = "readme(TXT)";
            nCくDreadmetxtToolStripMenuItem.Click += new EventHandler(nCくDreadmetxtToolStripMenuItem_Click);
            //
            // openFileDialog1
            //
            openFileDialog1.FileName = "openFileDialog1";
            //
            // backgroundWorker1
            //
            backgroundWorker1.WorkerReportsProgress = true;
            backgroundWorker1.WorkerSupportsCancellation = true;
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorker1_DoWork);
            backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(BackgroundWorker1_ProgressChanged);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorker1_RunWorkerCompleted);
            //
            // tabControl1
            //
            tabControl1.AllowDrop = true;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage8);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage7);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new Point(3, 28);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(358, 278);
            tabControl1.TabIndex = 8;
            tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
            tabControl1.DragDrop += new DragEventHandler(textBox1_DragDrop);
            //
            // tabPage1
            //
            tabPage1.AllowDrop = true;
            tabPage1.BackColor = Color.Transparent;
            tabPage1.Controls.Add(buttonTouch);
            tabPage1.Controls.Add(buttonUpZ);
            tabPage1.Controls.Add(buttonDownZ);
            tabPage1.Controls.Add(textBoxMoveLengthZ);
            tabPage1.Controls.Add(buttonRetract);
            tabPage1.Controls.Add(buttonRetractX);
            tabPage1.Controls.Add(F1tMovZdown);
            tabPage1.Controls.Add(F1tMovZup);
            tabPage1.Controls.Add(F1tMovF);
            tabPage1.Controls.Add(textBoxNTouchAf);
            tabPage1.Controls.Add(F1tMovRX);
            tabPage1.Controls.Add(F1tMovRY);
            tabPage1.Controls.Add(bLimitOFF);
            tabPage1.Controls.Add(bLimitON);
            tabPage1.Controls.Add(textBoxLaserOutput);
            tabPage1.Controls.Add(textBoxJog);
            tabPage1.Controls.Add(textBoxMoveLength);
            tabPage1.Controls.Add(buttonSTOP);
            tabPage1.Controls.Add(vScrollBar1);
            tabPage1.Controls.Add(checkBoxJogON);
            tabPage1.Controls.Add(label24);
            tabPage1.Controls.Add(label15);
            tabPage1.Controls.Add(label14);
            tabPage1.Controls.Add(groupBox2);
            tabPage1.Controls.Add(buttonG92);
            tabPage1.Controls.Add(labelSend);
            tabPage1.Controls.Add(buttonDL);
            tabPage1.Controls.Add(buttonDR);
            tabPage1.Controls.Add(buttonG00X0Y0);
            tabPage1.Controls.Add(buttonUR);
            tabPage1.Controls.Add(buttonR);
            tabPage1.Controls.Add(buttonUL);
            tabPage1.Controls.Add(buttonL);
            tabPage1.Controls.Add(buttonUp);
            tabPage1.Controls.Add(buttonDown);
            tabPage1.Controls.Add(label7);
            tabPage1.Controls.Add(buttonM3);
            tabPage1.Controls.Add(buttonM5);
            tabPage1.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(350, 252);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Manual";
            tabPage1.DragDrop += new DragEventHandler(textBox1_DragDrop);
            tabPage1.DragEnter += new DragEventHandler(textBox1_DragEnter);
            //
            // bLimitOFF
            //
            bLimitOFF.BackColor = SystemColors.Control;
            bLimitOFF.Enabled = false;
            bLimitOFF.Location = new Point(283, 5);
            bLimitOFF.Name = "bLimitOFF";
            bLimitOFF.Size = new Size(54, 20);
            bLimitOFF.TabIndex = 57;
            bLimitOFF.Text = "- OFF";
            F1toolTip.SetToolTip(bLimitOFF, "ハード ・ ソフトリミット、\r\nホーミング 無効");
            bLimitOFF.UseVisualStyleBackColor = false;
            bLimitOFF.Click += new EventHandler(bLimitOFF_Click);
            //
            // bLimitON
            //
            bLimitON.BackColor = SystemColors.Control;
            bLimitON.Enabled = false;
            bLimitON.Location = new Point(193, 5);
            bLimitON.Name = "bLimitON";
            bLimitON.Size = new Size(90, 20);
            bLimitON.TabIndex = 56;
            bLimitON.Text = "リミット ON";
            F1toolTip.SetToolTip(bLimitON, "ハード ・ ソフトリミット、\r\nホーミング 有効\r\n※リミットスイッチの無い\r\n\u3000機種は使えません");
            bLimitON.UseVisualStyleBackColor = false;
            bLimitON.Click += new EventHandler(bLimitON_Click);
            //
            // textBoxLaserOutput
            //
            textBoxLaserOutput.BackColor = Color.Yellow;
            textBoxLaserOutput.Enabled = false;
            textBoxLaserOutput.Location = new Point(136, 167);
            textBoxLaserOutput.Name = "textBoxLaserOutput";
            textBoxLaserOutput.Size = new Size(40, 19);
            textBoxLaserOutput.TabIndex = 29;
            textBoxLaserOutput.Text = "2";
            textBoxLaserOutput.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxLaserOutput, "レーザ照射の出力（S）\r\n※ 1000 ＝100％");
            textBoxLaserOutput.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // textBoxJog
            //
            textBoxJog.Enabled = false;
            textBoxJog.Location = new Point(5, 161);
            textBoxJog.Name = "textBoxJog";
            textBoxJog.Size = new Size(40, 19);
            textBoxJog.TabIndex = 54;
            textBoxJog.Text = "500";
            textBoxJog.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxJog, "ジョグ送り\r\nF (mm/min)");
            //
            // textBoxMoveLength
            //
            textBoxMoveLength.Enabled = false;
            textBoxMoveLength.Location = new Point(101, 80);
            textBoxMoveLength.Name = "textBoxMoveLength";
            textBoxMoveLength.Size = new Size(40, 19);
            textBoxMoveLength.TabIndex = 36;
            textBoxMoveLength.Text = "25.0";
            textBoxMoveLength.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxMoveLength, "0 ～50.0");
            textBoxMoveLength.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // buttonSTOP
            //
            buttonSTOP.BackColor = Color.LightGray;
            buttonSTOP.Enabled = false;
            buttonSTOP.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            buttonSTOP.Location = new Point(5, 99);
            buttonSTOP.Name = "buttonSTOP";
            buttonSTOP.Size = new Size(35, 35);
            buttonSTOP.TabIndex = 55;
            buttonSTOP.Text = "！";
            F1toolTip.SetToolTip(buttonSTOP, "ジョグ送りのストップ（！）");
            buttonSTOP.UseVisualStyleBackColor = false;
            buttonSTOP.Click += new EventHandler(buttonSTOP_Click);
            //
            // vScrollBar1
            //
            vScrollBar1.Enabled = false;
            vScrollBar1.Location = new Point(41, 41);
            vScrollBar1.Maximum = 59;
            vScrollBar1.Minimum = 1;
            vScrollBar1.Name = "vScrollBar1";
            vScrollBar1.Size = new Size(22, 74);
            vScrollBar1.TabIndex = 46;
            F1toolTip.SetToolTip(vScrollBar1, "移動割合を変更します。");
            vScrollBar1.Value = 25;
            vScrollBar1.Scroll += new ScrollEventHandler(vScrollBar1_Scroll);
            //
            // checkBoxJogON
            //
            checkBoxJogON.AutoSize = true;
            checkBoxJogON.Enabled = false;
            checkBoxJogON.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            checkBoxJogON.ForeColor = Color.Tomato;
            checkBoxJogON.Location = new Point(7, 143);
            checkBoxJogON.Name = "checkBoxJogON";
            checkBoxJogON.Size = new Size(34, 17);
            checkBoxJogON.TabIndex = 53;
            checkBoxJogON.Text = "F";
            F1toolTip.SetToolTip(checkBoxJogON, "ジョグ送り ON\r\n送りFで移動\r\n※！で、途中停止可能\r\n（←→↑↓ESCキー操作可能）");
            checkBoxJogON.UseVisualStyleBackColor = true;
            checkBoxJogON.CheckedChanged += new EventHandler(checkBoxJogON_CheckedChanged);
            //
            // label24
            //
            label24.AutoSize = true;
            label24.Enabled = false;
            label24.Location = new Point(48, 29);
            label24.Name = "label24";
            label24.Size = new Size(11, 12);
            label24.TabIndex = 48;
            label24.Text = "1";
            //
            // label15
            //
            label15.AutoSize = true;
            label15.Enabled = false;
            label15.Location = new Point(45, 123);
            label15.Name = "label15";
            label15.Size = new Size(17, 12);
            label15.TabIndex = 37;
            label15.Text = "50";
            //
            // label14
            //
            label14.AutoSize = true;
            label14.Enabled = false;
            label14.Location = new Point(107, 66);
            label14.Name = "label14";
            label14.Size = new Size(29, 12);
            label14.TabIndex = 37;
            label14.Text = "1-50";
            //
            // groupBox2
            //
            groupBox2.Controls.Add(labeGrblD);
            groupBox2.Controls.Add(labeGrblU);
            groupBox2.Controls.Add(labelGrblCenter);
            groupBox2.Controls.Add(buttonSRe);
            groupBox2.Controls.Add(buttonCenterGo);
            groupBox2.Controls.Add(checkBoxUL);
            groupBox2.Controls.Add(checkBoxDL);
            groupBox2.Controls.Add(checkBoxDR);
            groupBox2.Controls.Add(checkBoxUR);
            groupBox2.Enabled = false;
            groupBox2.ForeColor = SystemColors.ControlText;
            groupBox2.Location = new Point(180, 30);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(160, 155);
            groupBox2.TabIndex = 45;
            groupBox2.TabStop = false;
            groupBox2.Text = "測定移動(G92）";
            //
            // labeGrblD
            //
            labeGrblD.AutoSize = true;
            labeGrblD.Location = new Point(4, 117);
            labeGrblD.Name = "labeGrblD";
            labeGrblD.Size = new Size(131, 12);
            labeGrblD.TabIndex = 46;
            labeGrblD.Text = "0.00,0.00 / 0.00,0.00";
            //
            // labeGrblU
            //
            labeGrblU.AutoSize = true;
            labeGrblU.Location = new Point(4, 34);
            labeGrblU.Name = "labeGrblU";
            labeGrblU.Size = new Size(131, 12);
            labeGrblU.TabIndex = 46;
            labeGrblU.Text = "0.00,0.00 / 0.00,0.00";
            //
            // labelGrblCenter
            //
            labelGrblCenter.AutoSize = true;
            labelGrblCenter.Location = new Point(24, 81);
            labelGrblCenter.Name = "labelGrblCenter";
            labelGrblCenter.Size = new Size(83, 12);
            labelGrblCenter.TabIndex = 45;
            labelGrblCenter.Text = "0.000 , 0.000";
            //
            // buttonSRe
            //
            buttonSRe.Location = new Point(76, 132);
            buttonSRe.Name = "buttonSRe";
            buttonSRe.Size = new Size(80, 20);
            buttonSRe.TabIndex = 43;
            buttonSRe.Text = "リセット";
            buttonSRe.UseVisualStyleBackColor = true;
            buttonSRe.Click += new EventHandler(buttonSRe_Click);
            //
            // buttonCenterGo
            //
            buttonCenterGo.BackColor = Color.LightGray;
            buttonCenterGo.Enabled = false;
            buttonCenterGo.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            buttonCenterGo.Location = new Point(44, 51);
            buttonCenterGo.Name = "buttonCenterGo";
            buttonCenterGo.Size = new Size(54, 28);
            buttonCenterGo.TabIndex = 44;
            buttonCenterGo.Text = "中央へ";
            F1toolTip.SetToolTip(buttonCenterGo, "チェックボック間の\r\n中央に位置決めします");
            buttonCenterGo.UseVisualStyleBackColor = false;
            buttonCenterGo.Click += new EventHandler(buttonCenterGo_Click);
            //
            // checkBoxUL
            //
            checkBoxUL.AutoSize = true;
            checkBoxUL.Enabled = false;
            checkBoxUL.Location = new Point(11, 16);
            checkBoxUL.Name = "checkBoxUL";
            checkBoxUL.Size = new Size(48, 16);
            checkBoxUL.TabIndex = 39;
            checkBoxUL.Text = "左上";
            checkBoxUL.UseVisualStyleBackColor = true;
            checkBoxUL.CheckedChanged += new EventHandler(checkBoxUL_CheckedChanged);
            //
            // checkBoxDL
            //
            checkBoxDL.AutoSize = true;
            checkBoxDL.Enabled = false;
            checkBoxDL.Location = new Point(11, 99);
            checkBoxDL.Name = "checkBoxDL";
            checkBoxDL.Size = new Size(48, 16);
            checkBoxDL.TabIndex = 40;
            checkBoxDL.Text = "左下";
            checkBoxDL.UseVisualStyleBackColor = true;
            checkBoxDL.CheckedChanged += new EventHandler(checkBoxDL_CheckedChanged);
            //
            // checkBoxDR
            //
            checkBoxDR.AutoSize = true;
            checkBoxDR.Enabled = false;
            checkBoxDR.Location = new Point(88, 99);
            checkBoxDR.Name = "checkBoxDR";
            checkBoxDR.Size = new Size(48, 16);
            checkBoxDR.TabIndex = 42;
            checkBoxDR.Text = "右下";
            checkBoxDR.UseVisualStyleBackColor = true;
            checkBoxDR.CheckedChanged += new EventHandler(checkBoxDR_CheckedChanged);
            //
            // checkBoxUR
            //
            checkBoxUR.AutoSize = true;
            checkBoxUR.Enabled = false;
            checkBoxUR.Location = new Point(88, 16);
            checkBoxUR.Name = "checkBoxUR";
            checkBoxUR.Size = new Size(48, 16);
            checkBoxUR.TabIndex = 41;
            checkBoxUR.Text = "右上";
            checkBoxUR.UseVisualStyleBackColor = true;
            checkBoxUR.CheckedChanged += new EventHandler(checkBoxUR_CheckedChanged);
            //
            // buttonG92
            //
            buttonG92.BackColor = Color.LightGray;
            buttonG92.Enabled = false;
            buttonG92.Location = new Point(5, 28);
            buttonG92.Name = "buttonG92";
            buttonG92.Size = new Size(35, 35);
            buttonG92.TabIndex = 20;
            buttonG92.Text = "G92";
            F1toolTip.SetToolTip(buttonG92, "G92X0Y0\r\n(座標系設定)");
            buttonG92.UseVisualStyleBackColor = false;
            buttonG92.Click += new EventHandler(buttonG92_Click);
            //
            // labelSend
            //
            labelSend.AutoSize = true;
            labelSend.Enabled = false;
            labelSend.Location = new Point(3, 10);
            labelSend.Name = "labelSend";
            labelSend.Size = new Size(41, 12);
            labelSend.TabIndex = 31;
            labelSend.Text = "指令：";
            //
            // buttonDL
            //
            buttonDL.BackColor = Color.LightGray;
            buttonDL.Enabled = false;
            buttonDL.Location = new Point(65, 100);
            buttonDL.Name = "buttonDL";
            buttonDL.Size = new Size(35, 35);
            buttonDL.TabIndex = 32;
            buttonDL.Text = "↙";
            F1toolTip.SetToolTip(buttonDL, "G91G00(G01)X-nY-n");
            buttonDL.UseVisualStyleBackColor = false;
            buttonDL.Click += new EventHandler(buttonDL_Click);
            //
            // buttonDR
            //
            buttonDR.BackColor = Color.LightGray;
            buttonDR.Enabled = false;
            buttonDR.Location = new Point(142, 100);
            buttonDR.Name = "buttonDR";
            buttonDR.Size = new Size(35, 35);
            buttonDR.TabIndex = 33;
            buttonDR.Text = "↘";
            F1toolTip.SetToolTip(buttonDR, "G91G00(G01)XnY-n");
            buttonDR.UseVisualStyleBackColor = false;
            buttonDR.Click += new EventHandler(buttonDR_Click);
            //
            // buttonG00X0Y0
            //
            buttonG00X0Y0.BackColor = Color.LightGray;
            buttonG00X0Y0.Enabled = false;
            buttonG00X0Y0.Location = new Point(5, 63);
            buttonG00X0Y0.Name = "buttonG00X0Y0";
            buttonG00X0Y0.Size = new Size(35, 35);
            buttonG00X0Y0.TabIndex = 21;
            buttonG00X0Y0.Text = "0,0";
            F1toolTip.SetToolTip(buttonG00X0Y0, "G90G00X0Y0");
            buttonG00X0Y0.UseVisualStyleBackColor = false;
            buttonG00X0Y0.Click += new EventHandler(buttonG00X0Y0_Click);
            //
            // buttonUR
            //
            buttonUR.BackColor = Color.LightGray;
            buttonUR.Enabled = false;
            buttonUR.Location = new Point(142, 29);
            buttonUR.Name = "buttonUR";
            buttonUR.Size = new Size(35, 35);
            buttonUR.TabIndex = 34;
            buttonUR.Text = "↗";
            F1toolTip.SetToolTip(buttonUR, "G91G00(G01)XnYn");
            buttonUR.UseVisualStyleBackColor = false;
            buttonUR.Click += new EventHandler(buttonUR_Click);
            //
            // buttonR
            //
            buttonR.BackColor = Color.LightGray;
            buttonR.Enabled = false;
            buttonR.Location = new Point(142, 64);
            buttonR.Name = "buttonR";
            buttonR.Size = new Size(35, 35);
            buttonR.TabIndex = 22;
            buttonR.Text = "→";
            F1toolTip.SetToolTip(buttonR, "G91G00(G01)Xn");
            buttonR.UseVisualStyleBackColor = false;
            buttonR.Click += new EventHandler(buttonR_Click);
            //
            // buttonUL
            //
            buttonUL.BackColor = Color.LightGray;
            buttonUL.Enabled = false;
            buttonUL.ForeColor = SystemColors.ControlText;
            buttonUL.Location = new Point(65, 28);
            buttonUL.Name = "buttonUL";
            buttonUL.Size = new Size(35, 35);
            buttonUL.TabIndex = 35;
            buttonUL.Text = "↖";
            F1toolTip.SetToolTip(buttonUL, "G91G00(G01)X-nYn");
            buttonUL.UseVisualStyleBackColor = false;
            buttonUL.Click += new EventHandler(buttonUL_Click);
            //
            // buttonL
            //
            buttonL.BackColor = Color.LightGray;
            buttonL.Enabled = false;
            buttonL.Location = new Point(65, 64);
            buttonL.Name = "buttonL";
            buttonL.Size = new Size(35, 35);
            buttonL.TabIndex = 23;
            buttonL.Text = "←";
            F1toolTip.SetToolTip(buttonL, "G91G00(G01)X-n");
            buttonL.UseVisualStyleBackColor = false;
            buttonL.Click += new EventHandler(buttonL_Click);
            //
            // buttonTouch
            //
            buttonTouch.Location = new Point(5, 190);
            buttonTouch.Name = "buttonTouch";
            buttonTouch.Size = new Size(55, 28);
            buttonTouch.TabIndex = 300;
            buttonTouch.Text = "タッチ";
            F1toolTip.SetToolTip(buttonTouch, "G38.2 でZを下ろし、接触位置をZ0にする");
            buttonTouch.Click += new EventHandler(buttonTouch_Click);
            //
            // buttonUpZ
            //
            buttonUpZ.Location = new Point(65, 190);
            buttonUpZ.Name = "buttonUpZ";
            buttonUpZ.Size = new Size(35, 28);
            buttonUpZ.TabIndex = 301;
            buttonUpZ.Text = "Z↑";
            F1toolTip.SetToolTip(buttonUpZ, "G91G00Zn");
            buttonUpZ.Click += new EventHandler(buttonUpZ_Click);
            //
            // buttonDownZ
            //
            buttonDownZ.Location = new Point(103, 190);
            buttonDownZ.Name = "buttonDownZ";
            buttonDownZ.Size = new Size(35, 28);
            buttonDownZ.TabIndex = 302;
            buttonDownZ.Text = "Z↓";
            F1toolTip.SetToolTip(buttonDownZ, "G91G00Z-n");
            buttonDownZ.Click += new EventHandler(buttonDownZ_Click);
            //
            // textBoxMoveLengthZ
            //
            textBoxMoveLengthZ.Location = new Point(142, 194);
            textBoxMoveLengthZ.Name = "textBoxMoveLengthZ";
            textBoxMoveLengthZ.Size = new Size(40, 19);
            textBoxMoveLengthZ.TabIndex = 303;
            textBoxMoveLengthZ.Text = "2.0";
            textBoxMoveLengthZ.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxMoveLengthZ, "Z移動量 0 ～5.0");
            textBoxMoveLengthZ.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxMoveLengthZ.MouseLeave += new EventHandler(textBoxMoveLength_MouseLeave);
            //
            // buttonRetract
            //
            buttonRetract.BackColor = Color.Yellow;
            buttonRetract.Location = new Point(188, 190);
            buttonRetract.Name = "buttonRetract";
            buttonRetract.Size = new Size(110, 28);
            buttonRetract.TabIndex = 304;
            buttonRetract.Text = "プラズマ装置 退避";
            F1toolTip.SetToolTip(buttonRetract, "X,Y 退避量だけ移動／復帰");
            buttonRetract.Click += new EventHandler(buttonRetract_Click);
            //
            // buttonRetractX
            //
            buttonRetractX.Location = new Point(300, 190);
            buttonRetractX.Name = "buttonRetractX";
            buttonRetractX.Size = new Size(45, 28);
            buttonRetractX.TabIndex = 305;
            buttonRetractX.Text = "切替";
            F1toolTip.SetToolTip(buttonRetractX, "退避／復帰の表示のみ切り替える（移動なし）");
            buttonRetractX.Click += new EventHandler(buttonRetractX_Click);
            //
            // F1tMovZdown
            //
            F1tMovZdown.Location = new Point(5, 224);
            F1tMovZdown.Name = "F1tMovZdown";
            F1tMovZdown.Size = new Size(50, 19);
            F1tMovZdown.TabIndex = 306;
            F1tMovZdown.Text = "-10.0";
            F1tMovZdown.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tMovZdown, "ノズルの降下量（G38.2 Z）");
            F1tMovZdown.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tMovZdown.MouseLeave += new EventHandler(F1tMovZdown_MouseLeave);
            //
            // F1tMovZup
            //
            F1tMovZup.Location = new Point(60, 224);
            F1tMovZup.Name = "F1tMovZup";
            F1tMovZup.Size = new Size(50, 19);
            F1tMovZup.TabIndex = 307;
            F1tMovZup.Text = "3.0";
            F1tMovZup.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tMovZup, "タッチ後のZ上昇量");
            F1tMovZup.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tMovZup.MouseLeave += new EventHandler(F1tMovZup_MouseLeave);
            //
            // F1tMovF
            //
            F1tMovF.Location = new Point(115, 224);
            F1tMovF.Name = "F1tMovF";
            F1tMovF.Size = new Size(50, 19);
            F1tMovF.TabIndex = 308;
            F1tMovF.Text = "100";
            F1tMovF.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tMovF, "タッチの送り（F）");
            F1tMovF.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tMovF.MouseLeave += new EventHandler(F1tMovF_MouseLeave);
            //
            // textBoxNTouchAf
            //
            textBoxNTouchAf.Location = new Point(170, 224);
            textBoxNTouchAf.Name = "textBoxNTouchAf";
            textBoxNTouchAf.Size = new Size(50, 19);
            textBoxNTouchAf.TabIndex = 309;
            textBoxNTouchAf.Text = "1.0";
            textBoxNTouchAf.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxNTouchAf, "ノズルタッチの退避量");
            textBoxNTouchAf.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxNTouchAf.MouseLeave += new EventHandler(textBoxNTouchAf_MouseLeave);
            //
            // F1tMovRX
            //
            F1tMovRX.Location = new Point(235, 224);
            F1tMovRX.Name = "F1tMovRX";
            F1tMovRX.Size = new Size(50, 19);
            F1tMovRX.TabIndex = 310;
            F1tMovRX.Text = "0.0";
            F1tMovRX.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tMovRX, "X方向のプラズマ装置の退避量");
            F1tMovRX.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // F1tMovRY
            //
            F1tMovRY.Location = new Point(290, 224);
            F1tMovRY.Name = "F1tMovRY";
            F1tMovRY.Size = new Size(50, 19);
            F1tMovRY.TabIndex = 311;
            F1tMovRY.Text = "0.0";
            F1tMovRY.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tMovRY, "Y方向のプラズマ装置の退避量");
            F1tMovRY.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // panelNTouch
            //
            panelNTouch.Controls.Add(labelCAM_AppF);
            panelNTouch.Controls.Add(textBoxCAM_AppF);
            panelNTouch.Controls.Add(checkBoxNTouch);
            panelNTouch.Controls.Add(textBoxCAM_DwM5);
            panelNTouch.Location = new Point(5, 186);
            panelNTouch.Name = "panelNTouch";
            panelNTouch.Size = new Size(340, 28);
            panelNTouch.TabIndex = 312;
            //
            // labelCAM_AppF
            //
            labelCAM_AppF.AutoSize = true;
            labelCAM_AppF.Location = new Point(3, 9);
            labelCAM_AppF.Name = "labelCAM_AppF";
            labelCAM_AppF.Size = new Size(77, 12);
            labelCAM_AppF.TabIndex = 313;
            labelCAM_AppF.Text = "アプローチ送り";
            labelCAM_AppF.Visible = false;
            //
            // textBoxCAM_AppF
            //
            textBoxCAM_AppF.Location = new Point(82, 4);
            textBoxCAM_AppF.Name = "textBoxCAM_AppF";
            textBoxCAM_AppF.Size = new Size(45, 19);
            textBoxCAM_AppF.TabIndex = 314;
            textBoxCAM_AppF.Text = "70";
            textBoxCAM_AppF.Visible = false;
            F1toolTip.SetToolTip(textBoxCAM_AppF, "アプローチ送り（F）");
            textBoxCAM_AppF.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_AppF.MouseLeave += new EventHandler(textBoxCAM_F_MouseLeave);
            //
            // checkBoxNTouch
            //
            checkBoxNTouch.AutoSize = true;
            checkBoxNTouch.Location = new Point(6, 6);
            checkBoxNTouch.Name = "checkBoxNTouch";
            checkBoxNTouch.Size = new Size(84, 16);
            checkBoxNTouch.TabIndex = 315;
            checkBoxNTouch.Text = "ノズルタッチ";
            checkBoxNTouch.UseVisualStyleBackColor = true;
            F1toolTip.SetToolTip(checkBoxNTouch, "G38.2 ノズルタッチする");
            checkBoxNTouch.CheckedChanged += new EventHandler(checkBoxNTouch_CheckedChanged);
            //
            // textBoxCAM_DwM5
            //
            textBoxCAM_DwM5.Location = new Point(290, 4);
            textBoxCAM_DwM5.Name = "textBoxCAM_DwM5";
            textBoxCAM_DwM5.Size = new Size(45, 19);
            textBoxCAM_DwM5.TabIndex = 316;
            textBoxCAM_DwM5.Text = "0";
            F1toolTip.SetToolTip(textBoxCAM_DwM5, "M5 後のドウェル");
            textBoxCAM_DwM5.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_DwM5.MouseLeave += new EventHandler(textBoxCAM_F_MouseLeave);
            textBoxCAM_DwM5.TextChanged += new EventHandler(textBoxCAM_DwM5_TextChanged);
            //
            // checkBoxNTouchA
            //
            checkBoxNTouchA.AutoSize = true;
            checkBoxNTouchA.Location = new Point(4, 192);
            checkBoxNTouchA.Name = "checkBoxNTouchA";
            checkBoxNTouchA.Size = new Size(84, 16);
            checkBoxNTouchA.TabIndex = 317;
            checkBoxNTouchA.Text = "ノズルタッチ";
            checkBoxNTouchA.UseVisualStyleBackColor = true;
            F1toolTip.SetToolTip(checkBoxNTouchA, "G38.2 ノズルタッチする");
            checkBoxNTouchA.CheckedChanged += new EventHandler(checkBoxNTouchA_CheckedChanged);
            //
            // textBoxCAM_AppFA
            //
            textBoxCAM_AppFA.Location = new Point(110, 190);
            textBoxCAM_AppFA.Name = "textBoxCAM_AppFA";
            textBoxCAM_AppFA.Size = new Size(40, 19);
            textBoxCAM_AppFA.TabIndex = 318;
            textBoxCAM_AppFA.Text = "70";
            F1toolTip.SetToolTip(textBoxCAM_AppFA, "アプローチ送り（F）");
            textBoxCAM_AppFA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_AppFA.MouseLeave += new EventHandler(textBoxCAM_F_MouseLeave);
            //
            // textBoxCAM_DwM5A
            //
            textBoxCAM_DwM5A.Location = new Point(160, 190);
            textBoxCAM_DwM5A.Name = "textBoxCAM_DwM5A";
            textBoxCAM_DwM5A.Size = new Size(40, 19);
            textBoxCAM_DwM5A.TabIndex = 319;
            textBoxCAM_DwM5A.Text = "0";
            F1toolTip.SetToolTip(textBoxCAM_DwM5A, "M5 後のドウェル");
            textBoxCAM_DwM5A.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_DwM5A.MouseLeave += new EventHandler(textBoxCAM_F_MouseLeave);
            textBoxCAM_DwM5A.TextChanged += new EventHandler(textBoxCAM_DwM5A_TextChanged);
            //
            // labelCursorPositionZ
            //
            labelCursorPositionZ.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCursorPositionZ.AutoSize = true;
            labelCursorPositionZ.BackColor = Color.Black;
            labelCursorPositionZ.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelCursorPositionZ.ForeColor = Color.Goldenrod;
            labelCursorPositionZ.Location = new Point(4, 662);
            labelCursorPositionZ.Name = "labelCursorPositionZ";
            labelCursorPositionZ.Size = new Size(91, 13);
            labelCursorPositionZ.TabIndex = 320;
            labelCursorPositionZ.Text = "Z: -------  ";
            //
            // buttonUp
            //
            buttonUp.BackColor = Color.LightGray;
            buttonUp.Enabled = false;
            buttonUp.Location = new Point(103, 28);
            buttonUp.Name = "buttonUp";
            buttonUp.Size = new Size(35, 35);
            buttonUp.TabIndex = 24;
            buttonUp.Text = "↑";
            F1toolTip.SetToolTip(buttonUp, "G91G00(G01)Yn");
            buttonUp.UseVisualStyleBackColor = false;
            buttonUp.Click += new EventHandler(buttonUp_Click);
            //
            // buttonDown
            //
            buttonDown.BackColor = Color.LightGray;
            buttonDown.Enabled = false;
            buttonDown.Location = new Point(103, 100);
            buttonDown.Name = "buttonDown";
            buttonDown.Size = new Size(35, 35);
            buttonDown.TabIndex = 25;
            buttonDown.Text = "↓";
            F1toolTip.SetToolTip(buttonDown, "G91G00(G01)Y-n");
            buttonDown.UseVisualStyleBackColor = false;
            buttonDown.Click += new EventHandler(buttonDown_Click);
            //
            // label7
            //
            label7.AutoSize = true;
            label7.Enabled = false;
            label7.ForeColor = Color.Black;
            label7.Location = new Point(94, 171);
            label7.Name = "label7";
            label7.Size = new Size(41, 12);
            label7.TabIndex = 30;
            label7.Text = "2-1000";
            //
            // buttonM3
            //
            buttonM3.BackColor = Color.Yellow;
            buttonM3.Enabled = false;
            buttonM3.Location = new Point(65, 136);
            buttonM3.Name = "buttonM3";
            buttonM3.Size = new Size(76, 30);
            buttonM3.TabIndex = 26;
            buttonM3.Text = "レーザ照射";
            F1toolTip.SetToolTip(buttonM3, "G01 F100 Sn M3");
            buttonM3.UseVisualStyleBackColor = false;
            buttonM3.Click += new EventHandler(buttonM3_Click);
            //
            // buttonM5
            //
            buttonM5.BackColor = Color.Yellow;
            buttonM5.Enabled = false;
            buttonM5.Location = new Point(142, 136);
            buttonM5.Name = "buttonM5";
            buttonM5.Size = new Size(35, 30);
            buttonM5.TabIndex = 27;
            buttonM5.Text = "切";
            F1toolTip.SetToolTip(buttonM5, "M5");
            buttonM5.UseVisualStyleBackColor = false;
            buttonM5.Click += new EventHandler(buttonM5_Click);
            //
            // tabPage4
            //
            tabPage4.Controls.Add(panelNTouch);
            tabPage4.Controls.Add(checkBoxE_Cr);
            tabPage4.Controls.Add(buttonG4142);
            tabPage4.Controls.Add(labelCAM_Cir2);
            tabPage4.Controls.Add(tabControl2);
            tabPage4.Controls.Add(buttonOLeD);
            tabPage4.Controls.Add(checkBoxOffset);
            tabPage4.Controls.Add(F1tOfset);
            tabPage4.Controls.Add(textBoxCAM_Ps);
            tabPage4.Controls.Add(buttonOLsD);
            tabPage4.Controls.Add(textBoxCAM_Cir);
            tabPage4.Controls.Add(textBoxCAM_F);
            tabPage4.Controls.Add(textBoxCAM_Dw);
            tabPage4.Controls.Add(textBoxCAM_L);
            tabPage4.Controls.Add(labelCAM_Cir1);
            tabPage4.Controls.Add(label9);
            tabPage4.Controls.Add(label10);
            tabPage4.Controls.Add(button1);
            tabPage4.Controls.Add(label2);
            tabPage4.Controls.Add(label20);
            tabPage4.Controls.Add(label21);
            tabPage4.Controls.Add(groupBoxOffset);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(350, 252);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "輪郭←D";
            tabPage4.UseVisualStyleBackColor = true;
            //
            // checkBoxE_Cr
            //
            checkBoxE_Cr.AutoSize = true;
            checkBoxE_Cr.Location = new Point(177, 145);
            checkBoxE_Cr.Name = "checkBoxE_Cr";
            checkBoxE_Cr.Size = new Size(72, 16);
            checkBoxE_Cr.TabIndex = 52;
            checkBoxE_Cr.Text = "鋭角処理";
            F1toolTip.SetToolTip(checkBoxE_Cr, "鋭角オフセットを\r\n2段階処理にする\r\n※線分同士のみ");
            checkBoxE_Cr.UseVisualStyleBackColor = true;
            //
            // buttonG4142
            //
            buttonG4142.BackColor = Color.Transparent;
            buttonG4142.Enabled = false;
            buttonG4142.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            buttonG4142.ForeColor = Color.Green;
            buttonG4142.Location = new Point(8, 140);
            buttonG4142.Name = "buttonG4142";
            buttonG4142.Size = new Size(165, 42);
            buttonG4142.TabIndex = 48;
            buttonG4142.Text = "補正指令（G41、G42）\r\n → 座標指令 へ";
            F1toolTip.SetToolTip(buttonG4142, "G41、G42の補正のあるNCプログラムを\r\nG41、G42の無いNCプログラムに変換");
            buttonG4142.UseVisualStyleBackColor = false;
            buttonG4142.Visible = false;
            buttonG4142.Click += new EventHandler(buttonG4142_Click);
            //
            // labelCAM_Cir2
            //
            labelCAM_Cir2.AutoSize = true;
            labelCAM_Cir2.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelCAM_Cir2.ForeColor = Color.OrangeRed;
            labelCAM_Cir2.Location = new Point(312, 47);
            labelCAM_Cir2.Name = "labelCAM_Cir2";
            labelCAM_Cir2.Size = new Size(29, 12);
            labelCAM_Cir2.TabIndex = 52;
            labelCAM_Cir2.Text = "以下";
            //
            // tabControl2
            //
            tabControl2.Controls.Add(tabPage5);
            tabControl2.Controls.Add(tabPage6);
            tabControl2.Location = new Point(5, 64);
            tabControl2.Name = "tabControl2";
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new Size(340, 70);
            tabControl2.TabIndex = 48;
            tabControl2.SelectedIndexChanged += new EventHandler(tabControl2_SelectedIndexChanged);
            //
            // tabPage5
            //
            tabPage5.Controls.Add(radioButtonCAM_Cir);
            tabPage5.Controls.Add(radioButtonCAM_Cen);
            tabPage5.Controls.Add(radioButtonCAM_Near);
            tabPage5.Location = new Point(4, 22);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new Padding(3);
            tabPage5.Size = new Size(332, 44);
            tabPage5.TabIndex = 0;
            tabPage5.Text = "加工の開始点 ： おまかせ";
            F1toolTip.SetToolTip(tabPage5, "任意の要素を加工の開始点とする");
            tabPage5.UseVisualStyleBackColor = true;
            //
            // radioButtonCAM_Cir
            //
            radioButtonCAM_Cir.AutoSize = true;
            radioButtonCAM_Cir.ForeColor = Color.OrangeRed;
            radioButtonCAM_Cir.Location = new Point(7, 24);
            radioButtonCAM_Cir.Name = "radioButtonCAM_Cir";
            radioButtonCAM_Cir.Size = new Size(212, 16);
            radioButtonCAM_Cir.TabIndex = 41;
            radioButtonCAM_Cir.Text = "指定した大きさ以下の 小円 を優先する";
            F1toolTip.SetToolTip(radioButtonCAM_Cir, "キリ穴のような小円を先に選択");
            radioButtonCAM_Cir.UseVisualStyleBackColor = true;
            radioButtonCAM_Cir.CheckedChanged += new EventHandler(radioButtonCAM_Cen_CheckedChanged);
            //
            // radioButtonCAM_Cen
            //
            radioButtonCAM_Cen.AutoSize = true;
            radioButtonCAM_Cen.Checked = true;
            radioButtonCAM_Cen.Location = new Point(7, 4);
            radioButtonCAM_Cen.Name = "radioButtonCAM_Cen";
            radioButtonCAM_Cen.Size = new Size(154, 16);
            radioButtonCAM_Cen.TabIndex = 40;
            radioButtonCAM_Cen.TabStop = true;
            radioButtonCAM_Cen.Text = "原点に近い要素を優先する";
            F1toolTip.SetToolTip(radioButtonCAM_Cen, "原点に近い要素から選択");
            radioButtonCAM_Cen.UseVisualStyleBackColor = true;
            radioButtonCAM_Cen.CheckedChanged += new EventHandler(radioButtonCAM_Cen_CheckedChanged);
            //
            // radioButtonCAM_Near
            //
            radioButtonCAM_Near.AutoSize = true;
            radioButtonCAM_Near.Location = new Point(168, 4);
            radioButtonCAM_Near.Name = "radioButtonCAM_Near";
            radioButtonCAM_Near.Size = new Size(145, 16);
            radioButtonCAM_Near.TabIndex = 41;
            radioButtonCAM_Near.Text = "要素間の距離を優先する";
            F1toolTip.SetToolTip(radioButtonCAM_Near, "移動距離が少なくなる要素を選択");
            radioButtonCAM_Near.UseVisualStyleBackColor = true;
            radioButtonCAM_Near.CheckedChanged += new EventHandler(radioButtonCAM_Cen_CheckedChanged);
            //
            // tabPage6
            //
            tabPage6.Controls.Add(panel1);
            tabPage6.Controls.Add(checkBoxReturn);
            tabPage6.Controls.Add(label23);
            tabPage6.Controls.Add(label25);
            tabPage6.Controls.Add(panel3);
            tabPage6.Controls.Add(panel4);
            tabPage6.Location = new Point(4, 22);
            tabPage6.Name = "tabPage6";
            tabPage6.Padding = new Padding(3);
            tabPage6.Size = new Size(332, 44);
            tabPage6.TabIndex = 1;
            tabPage6.Text = " ： DXF読込（小円の中心）";
            F1toolTip.SetToolTip(tabPage6, "小円を加工の開始点と指定する");
            tabPage6.UseVisualStyleBackColor = true;
            //
            // panel1
            //
            panel1.Controls.Add(radioButtonCSm);
            panel1.Controls.Add(radioButtonOri);
            panel1.Controls.Add(radioButtonFr);
            panel1.Location = new Point(2, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(190, 25);
            panel1.TabIndex = 42;
            //
            // radioButtonCSm
            //
            radioButtonCSm.AutoSize = true;
            radioButtonCSm.ForeColor = Color.OrangeRed;
            radioButtonCSm.Location = new Point(101, 4);
            radioButtonCSm.Name = "radioButtonCSm";
            radioButtonCSm.Size = new Size(87, 16);
            radioButtonCSm.TabIndex = 50;
            radioButtonCSm.Text = "円が小さい順";
            F1toolTip.SetToolTip(radioButtonCSm, "（加工開始点として）\r\n小円の小さい順に選択");
            radioButtonCSm.UseVisualStyleBackColor = true;
            //
            // radioButtonOri
            //
            radioButtonOri.AutoSize = true;
            radioButtonOri.Checked = true;
            radioButtonOri.ForeColor = Color.OrangeRed;
            radioButtonOri.Location = new Point(5, 4);
            radioButtonOri.Name = "radioButtonOri";
            radioButtonOri.Size = new Size(47, 16);
            radioButtonOri.TabIndex = 48;
            radioButtonOri.TabStop = true;
            radioButtonOri.Text = "原点";
            F1toolTip.SetToolTip(radioButtonOri, "（加工開始点として）\r\n原点に近い小円から選択");
            radioButtonOri.UseVisualStyleBackColor = true;
            //
            // radioButtonFr
            //
            radioButtonFr.AutoSize = true;
            radioButtonFr.ForeColor = Color.OrangeRed;
            radioButtonFr.Location = new Point(52, 4);
            radioButtonFr.Name = "radioButtonFr";
            radioButtonFr.Size = new Size(47, 16);
            radioButtonFr.TabIndex = 49;
            radioButtonFr.Text = "最短";
            F1toolTip.SetToolTip(radioButtonFr, "（加工開始点として）\r\n小円間は最短距離を考慮");
            radioButtonFr.UseVisualStyleBackColor = true;
            //
            // checkBoxReturn
            //
            checkBoxReturn.AutoSize = true;
            checkBoxReturn.Checked = true;
            checkBoxReturn.CheckState = CheckState.Checked;
            checkBoxReturn.Location = new Point(56, 26);
            checkBoxReturn.Name = "checkBoxReturn";
            checkBoxReturn.Size = new Size(124, 16);
            checkBoxReturn.TabIndex = 78;
            checkBoxReturn.Text = "最後は開始点に戻る";
            F1toolTip.SetToolTip(checkBoxReturn, "開始点から分岐する形状があった場合、\r\n最後に開始点に戻るNCプログラムにします。");
            checkBoxReturn.UseVisualStyleBackColor = true;
            //
            // label23
            //
            label23.AutoSize = true;
            label23.Location = new Point(196, 8);
            label23.Name = "label23";
            label23.Size = new Size(35, 12);
            label23.TabIndex = 77;
            label23.Text = "補正：";
            //
            // label25
            //
            label25.AutoSize = true;
            label25.Location = new Point(196, 28);
            label25.Name = "label25";
            label25.Size = new Size(35, 12);
            label25.TabIndex = 74;
            label25.Text = "分岐：";
            //
            // panel3
            //
            panel3.Controls.Add(radioButtonFirst);
            panel3.Controls.Add(radioButtonSecond);
            panel3.Location = new Point(232, 23);
            panel3.Name = "panel3";
            panel3.Size = new Size(98, 20);
            panel3.TabIndex = 75;
            //
            // radioButtonFirst
            //
            radioButtonFirst.AutoSize = true;
            radioButtonFirst.Checked = true;
            radioButtonFirst.Location = new Point(4, 2);
            radioButtonFirst.Name = "radioButtonFirst";
            radioButtonFirst.Size = new Size(47, 16);
            radioButtonFirst.TabIndex = 70;
            radioButtonFirst.TabStop = true;
            radioButtonFirst.Text = "最初";
            F1toolTip.SetToolTip(radioButtonFirst, "（分岐点として）\r\n図面に先に作図した方を選択");
            radioButtonFirst.UseVisualStyleBackColor = true;
            //
            // radioButtonSecond
            //
            radioButtonSecond.AutoSize = true;
            radioButtonSecond.Location = new Point(51, 2);
            radioButtonSecond.Name = "radioButtonSecond";
            radioButtonSecond.Size = new Size(35, 16);
            radioButtonSecond.TabIndex = 69;
            radioButtonSecond.Text = "次";
            F1toolTip.SetToolTip(radioButtonSecond, "（分岐点として）\r\n図面に後に作図した方を選択");
            radioButtonSecond.UseVisualStyleBackColor = true;
            //
            // panel4
            //
            panel4.Controls.Add(radioButtonG41);
            panel4.Controls.Add(radioButtonG42);
            panel4.Location = new Point(232, 3);
            panel4.Name = "panel4";
            panel4.Size = new Size(98, 20);
            panel4.TabIndex = 72;
            //
            // radioButtonG41
            //
            radioButtonG41.AutoSize = true;
            radioButtonG41.Checked = true;
            radioButtonG41.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            radioButtonG41.ForeColor = Color.Green;
            radioButtonG41.Location = new Point(5, 3);
            radioButtonG41.Name = "radioButtonG41";
            radioButtonG41.Size = new Size(46, 16);
            radioButtonG41.TabIndex = 51;
            radioButtonG41.TabStop = true;
            radioButtonG41.Text = "G41";
            F1toolTip.SetToolTip(radioButtonG41, "補正方向\r\n G41");
            radioButtonG41.UseVisualStyleBackColor = true;
            //
            // radioButtonG42
            //
            radioButtonG42.AutoSize = true;
            radioButtonG42.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            radioButtonG42.ForeColor = Color.Green;
            radioButtonG42.Location = new Point(51, 3);
            radioButtonG42.Name = "radioButtonG42";
            radioButtonG42.Size = new Size(46, 16);
            radioButtonG42.TabIndex = 51;
            radioButtonG42.Text = "G42";
            F1toolTip.SetToolTip(radioButtonG42, "補正方向\r\n G42");
            radioButtonG42.UseVisualStyleBackColor = true;
            //
            // buttonOLeD
            //
            buttonOLeD.Location = new Point(300, 136);
            buttonOLeD.Name = "buttonOLeD";
            buttonOLeD.Size = new Size(42, 25);
            buttonOLeD.TabIndex = 51;
            buttonOLeD.Text = "消去";
            F1toolTip.SetToolTip(buttonOLeD, "描画データを消去");
            buttonOLeD.UseVisualStyleBackColor = true;
            buttonOLeD.Visible = false;
            buttonOLeD.Click += new EventHandler(buttonErase_Click);
            //
            // checkBoxOffset
            //
            checkBoxOffset.AutoSize = true;
            checkBoxOffset.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            checkBoxOffset.ForeColor = Color.Green;
            checkBoxOffset.Location = new Point(14, 140);
            checkBoxOffset.Name = "checkBoxOffset";
            checkBoxOffset.Size = new Size(71, 28);
            checkBoxOffset.TabIndex = 50;
            checkBoxOffset.Tag = "￥";
            checkBoxOffset.Text = "オフセット\r\n  処理";
            F1toolTip.SetToolTip(checkBoxOffset, "図形のオフセット処理をする\r\nON/OFF\r\n");
            checkBoxOffset.UseVisualStyleBackColor = true;
            checkBoxOffset.CheckedChanged += new EventHandler(checkBoxOffset_CheckedChanged);
            //
            // F1tOfset
            //
            F1tOfset.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tOfset.ImeMode = ImeMode.Disable;
            F1tOfset.Location = new Point(109, 43);
            F1tOfset.Name = "F1tOfset";
            F1tOfset.Size = new Size(50, 19);
            F1tOfset.TabIndex = 5;
            F1tOfset.Text = "0.17";
            F1tOfset.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tOfset, "レーザ照射の補正量");
            F1tOfset.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tOfset.MouseLeave += new EventHandler(F1tSXY_MouseLeave);
            //
            // textBoxCAM_Ps
            //
            textBoxCAM_Ps.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_Ps.ImeMode = ImeMode.Disable;
            textBoxCAM_Ps.Location = new Point(109, 23);
            textBoxCAM_Ps.Name = "textBoxCAM_Ps";
            textBoxCAM_Ps.Size = new Size(50, 19);
            textBoxCAM_Ps.TabIndex = 35;
            textBoxCAM_Ps.Text = "1";
            textBoxCAM_Ps.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_Ps, "レーザ加工する回数を指定します");
            textBoxCAM_Ps.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_Ps.MouseLeave += new EventHandler(textBoxCAM_L_MouseLeave);
            //
            // buttonOLsD
            //
            buttonOLsD.BackColor = Color.Transparent;
            buttonOLsD.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            buttonOLsD.ForeColor = Color.Violet;
            buttonOLsD.Location = new Point(253, 136);
            buttonOLsD.Name = "buttonOLsD";
            buttonOLsD.Size = new Size(45, 25);
            buttonOLsD.TabIndex = 12;
            buttonOLsD.Text = "DXF";
            F1toolTip.SetToolTip(buttonOLsD, "加工形状のDXF保存");
            buttonOLsD.UseVisualStyleBackColor = false;
            buttonOLsD.Visible = false;
            buttonOLsD.Click += new EventHandler(button3_Click);
            //
            // textBoxCAM_Cir
            //
            textBoxCAM_Cir.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_Cir.ImeMode = ImeMode.Disable;
            textBoxCAM_Cir.Location = new Point(259, 43);
            textBoxCAM_Cir.Name = "textBoxCAM_Cir";
            textBoxCAM_Cir.Size = new Size(50, 19);
            textBoxCAM_Cir.TabIndex = 35;
            textBoxCAM_Cir.Text = "5.0";
            textBoxCAM_Cir.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_Cir, "指定した数値 以下を小円と判断\r\n（直径は0を超えること）");
            textBoxCAM_Cir.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_Cir.MouseLeave += new EventHandler(textBoxCAM_L_MouseLeave);
            //
            // textBoxCAM_F
            //
            textBoxCAM_F.Location = new Point(278, 3);
            textBoxCAM_F.Name = "textBoxCAM_F";
            textBoxCAM_F.Size = new Size(50, 19);
            textBoxCAM_F.TabIndex = 22;
            textBoxCAM_F.Text = "100";
            textBoxCAM_F.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_F, "レーザ加工する時の速度（mm/min）を指定します");
            textBoxCAM_F.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_F.MouseLeave += new EventHandler(textBoxCAM_L_MouseLeave);
            //
            // textBoxCAM_Dw
            //
            textBoxCAM_Dw.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_Dw.ImeMode = ImeMode.Disable;
            textBoxCAM_Dw.Location = new Point(278, 23);
            textBoxCAM_Dw.Name = "textBoxCAM_Dw";
            textBoxCAM_Dw.Size = new Size(50, 19);
            textBoxCAM_Dw.TabIndex = 34;
            textBoxCAM_Dw.Text = "0";
            textBoxCAM_Dw.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_Dw, "位置決め（G00）後のレーザ照射までの\r\nドウェル時間（G04）を設定します。\r\n（ 0 は、 G04指令を省略します）\r\n（ 1 ：1sec ）");
            textBoxCAM_Dw.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_Dw.MouseLeave += new EventHandler(textBoxCAM_L_MouseLeave);
            textBoxCAM_Dw.TextChanged += new EventHandler(textBoxCAM_Dw_TextChanged);
            //
            // textBoxCAM_L
            //
            textBoxCAM_L.Location = new Point(109, 3);
            textBoxCAM_L.Name = "textBoxCAM_L";
            textBoxCAM_L.Size = new Size(50, 19);
            textBoxCAM_L.TabIndex = 21;
            textBoxCAM_L.Text = "900";
            textBoxCAM_L.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_L, "レーザ光の出力を設定します。\r\n2 ～ 1000（ 1000＝100％ ）");
            textBoxCAM_L.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_L.MouseLeave += new EventHandler(textBoxCAM_L_MouseLeave);
            //
            // labelCAM_Cir1
            //
            labelCAM_Cir1.AutoSize = true;
            labelCAM_Cir1.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelCAM_Cir1.ForeColor = Color.OrangeRed;
            labelCAM_Cir1.Location = new Point(169, 46);
            labelCAM_Cir1.Name = "labelCAM_Cir1";
            labelCAM_Cir1.Size = new Size(89, 12);
            labelCAM_Cir1.TabIndex = 30;
            labelCAM_Cir1.Text = "小円指定(直径)";
            //
            // label9
            //
            label9.AutoSize = true;
            label9.Location = new Point(183, 6);
            label9.Name = "label9";
            label9.Size = new Size(86, 12);
            label9.TabIndex = 20;
            label9.Text = "送りmm/min（F）";
            //
            // label10
            //
            label10.AutoSize = true;
            label10.Location = new Point(12, 6);
            label10.Name = "label10";
            label10.Size = new Size(77, 12);
            label10.TabIndex = 19;
            label10.Text = "レーザ出力（S）";
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            label2.ForeColor = Color.Green;
            label2.Location = new Point(12, 46);
            label2.Name = "label2";
            label2.Size = new Size(96, 12);
            label2.TabIndex = 6;
            label2.Text = "オフセット量：";
            //
            // label20
            //
            label20.AutoSize = true;
            label20.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label20.Location = new Point(178, 26);
            label20.Name = "label20";
            label20.Size = new Size(101, 12);
            label20.TabIndex = 26;
            label20.Text = "ドウェル（G04P）";
            //
            // label21
            //
            label21.AutoSize = true;
            label21.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label21.Location = new Point(12, 26);
            label21.Name = "label21";
            label21.Size = new Size(101, 12);
            label21.TabIndex = 30;
            label21.Text = "加工回数［PASS］";
            //
            // groupBoxOffset
            //
            groupBoxOffset.Controls.Add(radioButtonClose);
            groupBoxOffset.Controls.Add(checkBoxE);
            groupBoxOffset.Controls.Add(radioButtonOpen);
            groupBoxOffset.Enabled = false;
            groupBoxOffset.Location = new Point(21, 136);
            groupBoxOffset.Name = "groupBoxOffset";
            groupBoxOffset.Size = new Size(230, 46);
            groupBoxOffset.TabIndex = 50;
            groupBoxOffset.TabStop = false;
            //
            // radioButtonClose
            //
            radioButtonClose.AutoSize = true;
            radioButtonClose.Checked = true;
            radioButtonClose.Location = new Point(65, 9);
            radioButtonClose.Name = "radioButtonClose";
            radioButtonClose.Size = new Size(77, 16);
            radioButtonClose.TabIndex = 51;
            radioButtonClose.TabStop = true;
            radioButtonClose.Text = "閉じた形状";
            F1toolTip.SetToolTip(radioButtonClose, "閉じた図形に対して\r\nオフセット処理する");
            radioButtonClose.UseVisualStyleBackColor = true;
            //
            // checkBoxE
            //
            checkBoxE.AutoSize = true;
            checkBoxE.Checked = true;
            checkBoxE.CheckState = CheckState.Checked;
            checkBoxE.Location = new Point(156, 27);
            checkBoxE.Name = "checkBoxE";
            checkBoxE.Size = new Size(72, 16);
            checkBoxE.TabIndex = 51;
            checkBoxE.Text = "鋭角処理";
            F1toolTip.SetToolTip(checkBoxE, "鋭角オフセットを\r\n2段階処理にする");
            checkBoxE.UseVisualStyleBackColor = true;
            checkBoxE.CheckedChanged += new EventHandler(checkBoxE_CheckedChanged);
            //
            // radioButtonOpen
            //
            radioButtonOpen.AutoSize = true;
            radioButtonOpen.Location = new Point(65, 27);
            radioButtonOpen.Name = "radioButtonOpen";
            radioButtonOpen.Size = new Size(78, 16);
            radioButtonOpen.TabIndex = 51;
            radioButtonOpen.Text = "開いた形状";
            F1toolTip.SetToolTip(radioButtonOpen, "開いた図形に対して\r\nオフセット処理する\r\n※閉じた図形には未対応\r\n");
            radioButtonOpen.UseVisualStyleBackColor = true;
            //
            // tabPage8
            //
            tabPage8.Controls.Add(label52);
            tabPage8.Controls.Add(textBoxCAM_PsB);
            tabPage8.Controls.Add(label51);
            tabPage8.Controls.Add(textBoxCAM_DwB);
            tabPage8.Controls.Add(textBoxCAM_FB);
            tabPage8.Controls.Add(label47);
            tabPage8.Controls.Add(groupBox8);
            tabPage8.Controls.Add(panel8);
            tabPage8.Controls.Add(textBoxCAM_LB);
            tabPage8.Controls.Add(label48);
            tabPage8.Controls.Add(label49);
            tabPage8.Controls.Add(button3);
            tabPage8.Location = new Point(4, 22);
            tabPage8.Name = "tabPage8";
            tabPage8.Size = new Size(350, 252);
            tabPage8.TabIndex = 5;
            tabPage8.Text = "領域←D";
            tabPage8.UseVisualStyleBackColor = true;
            //
            // label52
            //
            label52.AutoSize = true;
            label52.ForeColor = Color.OrangeRed;
            label52.Location = new Point(5, 8);
            label52.Name = "label52";
            label52.Size = new Size(97, 12);
            label52.TabIndex = 16;
            label52.Text = "領域照射の種類 ：";
            //
            // textBoxCAM_PsB
            //
            textBoxCAM_PsB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_PsB.ImeMode = ImeMode.Disable;
            textBoxCAM_PsB.Location = new Point(279, 50);
            textBoxCAM_PsB.Name = "textBoxCAM_PsB";
            textBoxCAM_PsB.Size = new Size(50, 19);
            textBoxCAM_PsB.TabIndex = 51;
            textBoxCAM_PsB.Text = "1";
            textBoxCAM_PsB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_PsB, "レーザ加工する回数を指定");
            textBoxCAM_PsB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_PsB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // label51
            //
            label51.AutoSize = true;
            label51.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label51.Location = new Point(181, 54);
            label51.Name = "label51";
            label51.Size = new Size(101, 12);
            label51.TabIndex = 53;
            label51.Text = "加工回数［PASS］";
            //
            // textBoxCAM_DwB
            //
            textBoxCAM_DwB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_DwB.ImeMode = ImeMode.Disable;
            textBoxCAM_DwB.Location = new Point(279, 29);
            textBoxCAM_DwB.Name = "textBoxCAM_DwB";
            textBoxCAM_DwB.Size = new Size(50, 19);
            textBoxCAM_DwB.TabIndex = 52;
            textBoxCAM_DwB.Text = "0";
            textBoxCAM_DwB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_DwB, "位置決め（G00）後のレーザ照射までの\r\nドウェル時間（G04）を設定\r\n（ 0 は、 G04指令を省略します）\r\n（ 1 ：1sec ）");
            textBoxCAM_DwB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_DwB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // textBoxCAM_FB
            //
            textBoxCAM_FB.Location = new Point(112, 50);
            textBoxCAM_FB.Name = "textBoxCAM_FB";
            textBoxCAM_FB.Size = new Size(50, 19);
            textBoxCAM_FB.TabIndex = 49;
            textBoxCAM_FB.Text = "300";
            textBoxCAM_FB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_FB, "レーザ加工する時の\r\n速度（mm/min）を指定");
            textBoxCAM_FB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_FB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // label47
            //
            label47.AutoSize = true;
            label47.Location = new Point(24, 53);
            label47.Name = "label47";
            label47.Size = new Size(86, 12);
            label47.TabIndex = 47;
            label47.Text = "送りmm/min（F）";
            //
            // groupBox8
            //
            groupBox8.Controls.Add(checkBoxE_CrB);
            groupBox8.Controls.Add(F1tNextToleranceB);
            groupBox8.Controls.Add(label50);
            groupBox8.Controls.Add(label43);
            groupBox8.Controls.Add(panel7);
            groupBox8.Controls.Add(label41);
            groupBox8.Controls.Add(panel6);
            groupBox8.Controls.Add(label42);
            groupBox8.Controls.Add(panel2);
            groupBox8.Controls.Add(F1tSXYB);
            groupBox8.Controls.Add(F1tOfsetB);
            groupBox8.Controls.Add(label46);
            groupBox8.Controls.Add(label45);
            groupBox8.Controls.Add(panel5);
            groupBox8.Controls.Add(label44);
            groupBox8.Location = new Point(7, 69);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(334, 90);
            groupBox8.TabIndex = 16;
            groupBox8.TabStop = false;
            //
            // checkBoxE_CrB
            //
            checkBoxE_CrB.AutoSize = true;
            checkBoxE_CrB.Location = new Point(45, 50);
            checkBoxE_CrB.Name = "checkBoxE_CrB";
            checkBoxE_CrB.Size = new Size(84, 16);
            checkBoxE_CrB.TabIndex = 54;
            checkBoxE_CrB.Text = "↑鋭角処理";
            F1toolTip.SetToolTip(checkBoxE_CrB, "鋭角オフセットを\r\n2段階処理にする\r\n※線分同士のみ");
            checkBoxE_CrB.UseVisualStyleBackColor = true;
            //
            // F1tNextToleranceB
            //
            F1tNextToleranceB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tNextToleranceB.ImeMode = ImeMode.Disable;
            F1tNextToleranceB.Location = new Point(82, 68);
            F1tNextToleranceB.Name = "F1tNextToleranceB";
            F1tNextToleranceB.Size = new Size(45, 19);
            F1tNextToleranceB.TabIndex = 46;
            F1tNextToleranceB.Text = "1.0";
            F1tNextToleranceB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tNextToleranceB, "加工方向が、左右または上下指定の場合に、次の点まで\r\n退避するか否かの判断に使用します。\r\n\r\n次の点が、走査線間隔の指定（倍）以下ならば、M5で退避しません。\r\n\r\n※次点移動の際に、削り込みがある場合は、\r\n\u3000小さな数値に変更してください。M5で退避します。\r\n");
            F1tNextToleranceB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tNextToleranceB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // label50
            //
            label50.AutoSize = true;
            label50.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label50.Location = new Point(3, 72);
            label50.Name = "label50";
            label50.Size = new Size(77, 12);
            label50.TabIndex = 45;
            label50.Text = "次点範囲(倍)";
            //
            // label43
            //
            label43.AutoSize = true;
            label43.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label43.Location = new Point(3, 31);
            label43.Name = "label43";
            label43.Size = new Size(77, 12);
            label43.TabIndex = 34;
            label43.Text = "オフセット量";
            //
            // panel7
            //
            panel7.Controls.Add(radioButton2);
            panel7.Controls.Add(radioButton1);
            panel7.Location = new Point(200, 69);
            panel7.Name = "panel7";
            panel7.Size = new Size(132, 20);
            panel7.TabIndex = 42;
            //
            // radioButton2
            //
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(51, 2);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(35, 16);
            radioButton2.TabIndex = 32;
            radioButton2.Text = "逆";
            F1toolTip.SetToolTip(radioButton2, "輪郭加工する際の向きを変更\r\n※向きに関しては、描画の工具軌跡を確認してください。\r\n");
            radioButton2.UseVisualStyleBackColor = true;
            //
            // radioButton1
            //
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(3, 2);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(35, 16);
            radioButton1.TabIndex = 31;
            radioButton1.TabStop = true;
            radioButton1.Text = "順";
            F1toolTip.SetToolTip(radioButton1, "輪郭加工する際の向きを変更\r\n※向きに関しては、描画の工具軌跡を確認してください。");
            radioButton1.UseVisualStyleBackColor = true;
            //
            // label41
            //
            label41.AutoSize = true;
            label41.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label41.Location = new Point(147, 72);
            label41.Name = "label41";
            label41.Size = new Size(53, 12);
            label41.TabIndex = 39;
            label41.Text = "輪郭方向";
            //
            // panel6
            //
            panel6.Controls.Add(F1tSA);
            panel6.Controls.Add(radioButtonA);
            panel6.Controls.Add(radioButtonX);
            panel6.Controls.Add(radioButtonY);
            panel6.Location = new Point(200, 7);
            panel6.Name = "panel6";
            panel6.Size = new Size(133, 20);
            panel6.TabIndex = 40;
            //
            // F1tSA
            //
            F1tSA.Enabled = false;
            F1tSA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tSA.ImeMode = ImeMode.Disable;
            F1tSA.Location = new Point(86, 1);
            F1tSA.Name = "F1tSA";
            F1tSA.Size = new Size(40, 19);
            F1tSA.TabIndex = 39;
            F1tSA.Text = "45.0";
            F1tSA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tSA, "走査線の角度（度）\r\n※0°はX方向と同じ（X軸基準）");
            F1tSA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tSA.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // radioButtonA
            //
            radioButtonA.AutoSize = true;
            radioButtonA.Location = new Point(69, 3);
            radioButtonA.Name = "radioButtonA";
            radioButtonA.Size = new Size(14, 13);
            radioButtonA.TabIndex = 29;
            F1toolTip.SetToolTip(radioButtonA, "走査線加工が\r\n指定の角度方向に並ぶ\r\n");
            radioButtonA.UseVisualStyleBackColor = true;
            radioButtonA.CheckedChanged += new EventHandler(radioButtonA_CheckedChanged);
            //
            // radioButtonX
            //
            radioButtonX.AutoSize = true;
            radioButtonX.Location = new Point(35, 2);
            radioButtonX.Name = "radioButtonX";
            radioButtonX.Size = new Size(30, 16);
            radioButtonX.TabIndex = 27;
            radioButtonX.Text = "X";
            F1toolTip.SetToolTip(radioButtonX, "走査線加工が\r\nX方向に並ぶ\r\n");
            radioButtonX.UseVisualStyleBackColor = true;
            radioButtonX.CheckedChanged += new EventHandler(radioButtonX_CheckedChanged);
            //
            // radioButtonY
            //
            radioButtonY.AutoSize = true;
            radioButtonY.Checked = true;
            radioButtonY.Location = new Point(3, 2);
            radioButtonY.Name = "radioButtonY";
            radioButtonY.Size = new Size(30, 16);
            radioButtonY.TabIndex = 28;
            radioButtonY.TabStop = true;
            radioButtonY.Text = "Y";
            F1toolTip.SetToolTip(radioButtonY, "走査線加工が\r\nY方向に並ぶ\r\n");
            radioButtonY.UseVisualStyleBackColor = true;
            radioButtonY.CheckedChanged += new EventHandler(radioButtonY_CheckedChanged);
            //
            // label42
            //
            label42.AutoSize = true;
            label42.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label42.Location = new Point(3, 12);
            label42.Name = "label42";
            label42.Size = new Size(65, 12);
            label42.TabIndex = 35;
            label42.Text = "走査線間隔";
            //
            // panel2
            //
            panel2.Controls.Add(radioButtonMIN);
            panel2.Controls.Add(radioButtonMAX);
            panel2.Location = new Point(200, 28);
            panel2.Name = "panel2";
            panel2.Size = new Size(132, 20);
            panel2.TabIndex = 41;
            //
            // radioButtonMIN
            //
            radioButtonMIN.AutoSize = true;
            radioButtonMIN.Checked = true;
            radioButtonMIN.Location = new Point(3, 2);
            radioButtonMIN.Name = "radioButtonMIN";
            radioButtonMIN.Size = new Size(35, 16);
            radioButtonMIN.TabIndex = 28;
            radioButtonMIN.TabStop = true;
            radioButtonMIN.Text = "↑";
            F1toolTip.SetToolTip(radioButtonMIN, "走査線加工の方向を変更");
            radioButtonMIN.UseVisualStyleBackColor = true;
            //
            // radioButtonMAX
            //
            radioButtonMAX.AutoSize = true;
            radioButtonMAX.Location = new Point(51, 2);
            radioButtonMAX.Name = "radioButtonMAX";
            radioButtonMAX.Size = new Size(35, 16);
            radioButtonMAX.TabIndex = 27;
            radioButtonMAX.Text = "↓";
            F1toolTip.SetToolTip(radioButtonMAX, "走査線加工の方向を変更");
            radioButtonMAX.UseVisualStyleBackColor = true;
            //
            // F1tSXYB
            //
            F1tSXYB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tSXYB.ImeMode = ImeMode.Disable;
            F1tSXYB.Location = new Point(82, 8);
            F1tSXYB.Name = "F1tSXYB";
            F1tSXYB.Size = new Size(45, 19);
            F1tSXYB.TabIndex = 38;
            F1tSXYB.Text = "1.0";
            F1tSXYB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tSXYB, "走査線の間隔を指定");
            F1tSXYB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tSXYB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // F1tOfsetB
            //
            F1tOfsetB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tOfsetB.ImeMode = ImeMode.Disable;
            F1tOfsetB.Location = new Point(82, 28);
            F1tOfsetB.Name = "F1tOfsetB";
            F1tOfsetB.Size = new Size(45, 19);
            F1tOfsetB.TabIndex = 33;
            F1tOfsetB.Text = "0.17";
            F1tOfsetB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tOfsetB, "レーザ照射の補正量");
            F1tOfsetB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tOfsetB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // label46
            //
            label46.AutoSize = true;
            label46.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label46.Location = new Point(147, 52);
            label46.Name = "label46";
            label46.Size = new Size(53, 12);
            label46.TabIndex = 43;
            label46.Text = "加工方向";
            //
            // label45
            //
            label45.AutoSize = true;
            label45.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label45.Location = new Point(135, 33);
            label45.Name = "label45";
            label45.Size = new Size(65, 12);
            label45.TabIndex = 37;
            label45.Text = "走査線順序";
            //
            // panel5
            //
            panel5.Controls.Add(radioButtonOne);
            panel5.Controls.Add(radioButtonTwo);
            panel5.Location = new Point(200, 48);
            panel5.Name = "panel5";
            panel5.Size = new Size(132, 20);
            panel5.TabIndex = 44;
            //
            // radioButtonOne
            //
            radioButtonOne.AutoSize = true;
            radioButtonOne.Location = new Point(51, 2);
            radioButtonOne.Name = "radioButtonOne";
            radioButtonOne.Size = new Size(47, 16);
            radioButtonOne.TabIndex = 28;
            radioButtonOne.Text = "一方";
            F1toolTip.SetToolTip(radioButtonOne, "一方向の加工\r\n次点へ移動する際は、M5で退避します\r\n");
            radioButtonOne.UseVisualStyleBackColor = true;
            //
            // radioButtonTwo
            //
            radioButtonTwo.AutoSize = true;
            radioButtonTwo.Checked = true;
            radioButtonTwo.Location = new Point(3, 2);
            radioButtonTwo.Name = "radioButtonTwo";
            radioButtonTwo.Size = new Size(47, 16);
            radioButtonTwo.TabIndex = 27;
            radioButtonTwo.TabStop = true;
            radioButtonTwo.Text = "左右";
            F1toolTip.SetToolTip(radioButtonTwo, "左右、上下は、往復した加工");
            radioButtonTwo.UseVisualStyleBackColor = true;
            //
            // label44
            //
            label44.AutoSize = true;
            label44.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label44.Location = new Point(135, 12);
            label44.Name = "label44";
            label44.Size = new Size(65, 12);
            label44.TabIndex = 36;
            label44.Text = "走査線方向";
            //
            // panel8
            //
            panel8.Controls.Add(F1radioB_Ps);
            panel8.Controls.Add(F1radioB_Is);
            panel8.Controls.Add(F1radioB_IsS);
            panel8.Location = new Point(103, 3);
            panel8.Name = "panel8";
            panel8.Size = new Size(215, 20);
            panel8.TabIndex = 16;
            //
            // F1radioB_Ps
            //
            F1radioB_Ps.AutoSize = true;
            F1radioB_Ps.Checked = true;
            F1radioB_Ps.ForeColor = Color.OrangeRed;
            F1radioB_Ps.Location = new Point(3, 3);
            F1radioB_Ps.Name = "F1radioB_Ps";
            F1radioB_Ps.Size = new Size(57, 16);
            F1radioB_Ps.TabIndex = 4;
            F1radioB_Ps.TabStop = true;
            F1radioB_Ps.Text = "ポケット";
            F1toolTip.SetToolTip(F1radioB_Ps, "閉じた領域内を照射");
            F1radioB_Ps.UseVisualStyleBackColor = true;
            //
            // F1radioB_Is
            //
            F1radioB_Is.AutoSize = true;
            F1radioB_Is.ForeColor = Color.OrangeRed;
            F1radioB_Is.Location = new Point(69, 3);
            F1radioB_Is.Name = "F1radioB_Is";
            F1radioB_Is.Size = new Size(56, 16);
            F1radioB_Is.TabIndex = 5;
            F1radioB_Is.Text = "島残し";
            F1toolTip.SetToolTip(F1radioB_Is, "閉じた領域と閉じた領域の間を照射\r\n※走査線が 一定方向");
            F1radioB_Is.UseVisualStyleBackColor = true;
            //
            // F1radioB_IsS
            //
            F1radioB_IsS.AutoSize = true;
            F1radioB_IsS.ForeColor = Color.OrangeRed;
            F1radioB_IsS.Location = new Point(135, 3);
            F1radioB_IsS.Name = "F1radioB_IsS";
            F1radioB_IsS.Size = new Size(63, 16);
            F1radioB_IsS.TabIndex = 6;
            F1radioB_IsS.Text = "島残しS";
            F1toolTip.SetToolTip(F1radioB_IsS, "閉じた領域と閉じた領域の間を照射\r\n※移動距離が短くなるように並べ替えた走査線");
            F1radioB_IsS.UseVisualStyleBackColor = true;
            //
            // textBoxCAM_LB
            //
            textBoxCAM_LB.Location = new Point(112, 29);
            textBoxCAM_LB.Name = "textBoxCAM_LB";
            textBoxCAM_LB.Size = new Size(50, 19);
            textBoxCAM_LB.TabIndex = 48;
            textBoxCAM_LB.Text = "900";
            textBoxCAM_LB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_LB, "レーザ光の出力を設定\r\n2 ～ 1000（ 1000＝100％ ）");
            textBoxCAM_LB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_LB.MouseLeave += new EventHandler(textBoxCAM_LB_MouseLeave);
            //
            // label48
            //
            label48.AutoSize = true;
            label48.Location = new Point(22, 32);
            label48.Name = "label48";
            label48.Size = new Size(77, 12);
            label48.TabIndex = 46;
            label48.Text = "レーザ出力（S）";
            //
            // label49
            //
            label49.AutoSize = true;
            label49.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label49.Location = new Point(181, 32);
            label49.Name = "label49";
            label49.Size = new Size(101, 12);
            label49.TabIndex = 50;
            label49.Text = "ドウェル（G04P）";
            //
            // button3
            //
            button3.BackColor = Color.Yellow;
            button3.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            button3.ForeColor = SystemColors.ControlText;
            button3.Location = new Point(253, 161);
            button3.Name = "button3";
            button3.Size = new Size(89, 25);
            button3.TabIndex = 45;
            button3.Text = "DXF → NC";
            F1toolTip.SetToolTip(button3, "上記の設定で、DXFデータを\r\nNCプログラムへ変換");
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click_1);
            //
            // tabPage3
            //
            tabPage3.Controls.Add(checkBoxNTouchA);
            tabPage3.Controls.Add(textBoxCAM_AppFA);
            tabPage3.Controls.Add(textBoxCAM_DwM5A);
            tabPage3.Controls.Add(checkBoxTRev);
            tabPage3.Controls.Add(label22);
            tabPage3.Controls.Add(textBoxCAM_LA);
            tabPage3.Controls.Add(textBoxCAM_PsA);
            tabPage3.Controls.Add(textBoxCAM_DwA);
            tabPage3.Controls.Add(comboBoxAlign);
            tabPage3.Controls.Add(checkBoxTR);
            tabPage3.Controls.Add(F1tTextA);
            tabPage3.Controls.Add(groupBoxTR);
            tabPage3.Controls.Add(buttonOL);
            tabPage3.Controls.Add(checkBoxBezier);
            tabPage3.Controls.Add(label29);
            tabPage3.Controls.Add(textBoxCAM_FA);
            tabPage3.Controls.Add(labelAT);
            tabPage3.Controls.Add(label31);
            tabPage3.Controls.Add(buttonOLs);
            tabPage3.Controls.Add(label27);
            tabPage3.Controls.Add(label28);
            tabPage3.Controls.Add(label18);
            tabPage3.Controls.Add(F1tTextW);
            tabPage3.Controls.Add(F1comboBox1);
            tabPage3.Controls.Add(F1textAL);
            tabPage3.Controls.Add(buttonOLe);
            tabPage3.Controls.Add(groupBox4);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(350, 252);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "文字";
            tabPage3.UseVisualStyleBackColor = true;
            //
            // checkBoxTRev
            //
            checkBoxTRev.AutoSize = true;
            checkBoxTRev.Location = new Point(5, 25);
            checkBoxTRev.Name = "checkBoxTRev";
            checkBoxTRev.Size = new Size(72, 16);
            checkBoxTRev.TabIndex = 16;
            checkBoxTRev.Text = "文字反転";
            checkBoxTRev.UseVisualStyleBackColor = true;
            //
            // label22
            //
            label22.AutoSize = true;
            label22.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label22.Location = new Point(140, 147);
            label22.Name = "label22";
            label22.Size = new Size(77, 12);
            label22.TabIndex = 44;
            label22.Text = "オフセット量";
            //
            // textBoxCAM_LA
            //
            textBoxCAM_LA.Location = new Point(81, 125);
            textBoxCAM_LA.Name = "textBoxCAM_LA";
            textBoxCAM_LA.Size = new Size(40, 19);
            textBoxCAM_LA.TabIndex = 56;
            textBoxCAM_LA.Text = "900";
            textBoxCAM_LA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_LA, "レーザ光の出力を設定\r\n2 ～ 1000（ 1000＝100％ ）");
            textBoxCAM_LA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_LA.MouseLeave += new EventHandler(textBoxCAM_FA_MouseLeave);
            //
            // textBoxCAM_PsA
            //
            textBoxCAM_PsA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_PsA.ImeMode = ImeMode.Disable;
            textBoxCAM_PsA.Location = new Point(97, 145);
            textBoxCAM_PsA.Name = "textBoxCAM_PsA";
            textBoxCAM_PsA.Size = new Size(38, 19);
            textBoxCAM_PsA.TabIndex = 51;
            textBoxCAM_PsA.Text = "1";
            textBoxCAM_PsA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_PsA, "レーザ加工する\r\n回数を指定");
            textBoxCAM_PsA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_PsA.MouseLeave += new EventHandler(textBoxCAM_FA_MouseLeave);
            //
            // textBoxCAM_DwA
            //
            textBoxCAM_DwA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxCAM_DwA.ImeMode = ImeMode.Disable;
            textBoxCAM_DwA.Location = new Point(97, 165);
            textBoxCAM_DwA.Name = "textBoxCAM_DwA";
            textBoxCAM_DwA.Size = new Size(38, 19);
            textBoxCAM_DwA.TabIndex = 50;
            textBoxCAM_DwA.Text = "0";
            textBoxCAM_DwA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_DwA, "位置決め（G00）後のレーザ照射までの\r\nドウェル時間（G04）を設定\r\n（ 0 は、 G04指令を省略します）\r\n（ 1 ：1sec ）");
            textBoxCAM_DwA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_DwA.MouseLeave += new EventHandler(textBoxCAM_FA_MouseLeave);
            textBoxCAM_DwA.TextChanged += new EventHandler(textBoxCAM_DwA_TextChanged);
            //
            // comboBoxAlign
            //
            comboBoxAlign.FormattingEnabled = true;
            comboBoxAlign.Location = new Point(213, 2);
            comboBoxAlign.Name = "comboBoxAlign";
            comboBoxAlign.Size = new Size(74, 20);
            comboBoxAlign.TabIndex = 67;
            F1toolTip.SetToolTip(comboBoxAlign, "文字列の揃え方\r\n※複数行の場合に関係する");
            comboBoxAlign.Visible = false;
            //
            // checkBoxTR
            //
            checkBoxTR.AutoSize = true;
            checkBoxTR.Location = new Point(5, 43);
            checkBoxTR.Name = "checkBoxTR";
            checkBoxTR.Size = new Size(72, 16);
            checkBoxTR.TabIndex = 46;
            checkBoxTR.Text = "文字回転";
            F1toolTip.SetToolTip(checkBoxTR, "文字個別の回転\r\n※文字ずつ回転処理するため\r\n\u3000文字列の並びが不自然になりがち");
            checkBoxTR.UseVisualStyleBackColor = true;
            checkBoxTR.CheckedChanged += new EventHandler(checkBoxTR_CheckedChanged);
            //
            // F1tTextA
            //
            F1tTextA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tTextA.ImeMode = ImeMode.Disable;
            F1tTextA.Location = new Point(168, 3);
            F1tTextA.Name = "F1tTextA";
            F1tTextA.Size = new Size(42, 19);
            F1tTextA.TabIndex = 49;
            F1tTextA.Text = "0";
            F1tTextA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tTextA, "文字回転 OFF\r\n\u3000文字列の回転角度を指定\r\n文字回転 ON\r\n\u3000文字の回転角度を指定");
            F1tTextA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tTextA.MouseLeave += new EventHandler(F1tTextW_MouseLeave);
            //
            // groupBoxTR
            //
            groupBoxTR.Controls.Add(F1tTextHB);
            groupBoxTR.Controls.Add(F1tTextS);
            groupBoxTR.Controls.Add(F1tTextH);
            groupBoxTR.Controls.Add(label17);
            groupBoxTR.Controls.Add(label39);
            groupBoxTR.Controls.Add(label40);
            groupBoxTR.Location = new Point(3, 49);
            groupBoxTR.Name = "groupBoxTR";
            groupBoxTR.Size = new Size(116, 72);
            groupBoxTR.TabIndex = 47;
            groupBoxTR.TabStop = false;
            groupBoxTR.Visible = false;
            //
            // F1tTextHB
            //
            F1tTextHB.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tTextHB.ImeMode = ImeMode.Disable;
            F1tTextHB.Location = new Point(78, 10);
            F1tTextHB.Name = "F1tTextHB";
            F1tTextHB.Size = new Size(35, 19);
            F1tTextHB.TabIndex = 67;
            F1tTextHB.Text = "10";
            F1tTextHB.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tTextHB, "文字高さの基準\r\n※複数行の場合に関係する\r\n※0を超えること");
            F1tTextHB.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tTextHB.MouseLeave += new EventHandler(F1tTextW_MouseLeave);
            //
            // F1tTextS
            //
            F1tTextS.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tTextS.ImeMode = ImeMode.Disable;
            F1tTextS.Location = new Point(78, 30);
            F1tTextS.Name = "F1tTextS";
            F1tTextS.Size = new Size(35, 19);
            F1tTextS.TabIndex = 46;
            F1tTextS.Text = "0";
            F1tTextS.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tTextS, "文字間の隙間を指定");
            F1tTextS.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tTextS.MouseLeave += new EventHandler(F1tTextW_MouseLeave);
            //
            // F1tTextH
            //
            F1tTextH.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tTextH.ImeMode = ImeMode.Disable;
            F1tTextH.Location = new Point(78, 50);
            F1tTextH.Name = "F1tTextH";
            F1tTextH.Size = new Size(35, 19);
            F1tTextH.TabIndex = 47;
            F1tTextH.Text = "0";
            F1tTextH.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tTextH, "行間の隙間を指定\r\n※複数行の場合に関係する");
            F1tTextH.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tTextH.MouseLeave += new EventHandler(F1tTextW_MouseLeave);
            //
            // label17
            //
            label17.AutoSize = true;
            label17.Location = new Point(3, 13);
            label17.Name = "label17";
            label17.Size = new Size(73, 12);
            label17.TabIndex = 68;
            label17.Text = "文字高さ基準";
            //
            // label39
            //
            label39.AutoSize = true;
            label39.Location = new Point(3, 33);
            label39.Name = "label39";
            label39.Size = new Size(75, 12);
            label39.TabIndex = 14;
            label39.Text = "文字間の隙間";
            //
            // label40
            //
            label40.AutoSize = true;
            label40.Location = new Point(3, 54);
            label40.Name = "label40";
            label40.Size = new Size(75, 12);
            label40.TabIndex = 46;
            label40.Text = "行列間の隙間";
            //
            // buttonOL
            //
            buttonOL.BackColor = Color.Yellow;
            buttonOL.Font = new Font("MS UI Gothic", 9F);
            buttonOL.Location = new Point(268, 160);
            buttonOL.Name = "buttonOL";
            buttonOL.Size = new Size(76, 25);
            buttonOL.TabIndex = 15;
            buttonOL.Text = "DXF → NC";
            F1toolTip.SetToolTip(buttonOL, "テキストのアウトラインを作成");
            buttonOL.UseVisualStyleBackColor = false;
            buttonOL.Click += new EventHandler(button4_Click);
            //
            // checkBoxBezier
            //
            checkBoxBezier.AutoSize = true;
            checkBoxBezier.Checked = true;
            checkBoxBezier.CheckState = CheckState.Checked;
            checkBoxBezier.Location = new Point(291, 5);
            checkBoxBezier.Name = "checkBoxBezier";
            checkBoxBezier.Size = new Size(51, 16);
            checkBoxBezier.TabIndex = 42;
            checkBoxBezier.Text = "ベジェ";
            F1toolTip.SetToolTip(checkBoxBezier, "ベジェ曲線を処理する");
            checkBoxBezier.UseVisualStyleBackColor = true;
            //
            // label29
            //
            label29.AutoSize = true;
            label29.Location = new Point(129, 128);
            label29.Name = "label29";
            label29.Size = new Size(86, 12);
            label29.TabIndex = 53;
            label29.Text = "送りmm/min（F）";
            //
            // textBoxCAM_FA
            //
            textBoxCAM_FA.Location = new Point(218, 125);
            textBoxCAM_FA.Name = "textBoxCAM_FA";
            textBoxCAM_FA.Size = new Size(40, 19);
            textBoxCAM_FA.TabIndex = 54;
            textBoxCAM_FA.Text = "100";
            textBoxCAM_FA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxCAM_FA, "レーザ加工する時の\r\n速度（mm/min）を指定");
            textBoxCAM_FA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxCAM_FA.MouseLeave += new EventHandler(textBoxCAM_FA_MouseLeave);
            //
            // labelAT
            //
            labelAT.AutoSize = true;
            labelAT.Location = new Point(113, 6);
            labelAT.Name = "labelAT";
            labelAT.Size = new Size(53, 12);
            labelAT.TabIndex = 48;
            labelAT.Text = "行列角度";
            //
            // label31
            //
            label31.AutoSize = true;
            label31.Location = new Point(4, 128);
            label31.Name = "label31";
            label31.Size = new Size(77, 12);
            label31.TabIndex = 55;
            label31.Text = "レーザ出力（S）";
            //
            // buttonOLs
            //
            buttonOLs.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            buttonOLs.ForeColor = Color.Violet;
            buttonOLs.Location = new Point(268, 135);
            buttonOLs.Name = "buttonOLs";
            buttonOLs.Size = new Size(38, 25);
            buttonOLs.TabIndex = 42;
            buttonOLs.Text = "DXF";
            F1toolTip.SetToolTip(buttonOLs, "描画形状をDXF形式で保存");
            buttonOLs.UseVisualStyleBackColor = true;
            buttonOLs.Visible = false;
            buttonOLs.Click += new EventHandler(button6_Click);
            //
            // label27
            //
            label27.AutoSize = true;
            label27.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label27.Location = new Point(4, 170);
            label27.Name = "label27";
            label27.Size = new Size(101, 12);
            label27.TabIndex = 48;
            label27.Text = "ドウェル（G04P）";
            //
            // label28
            //
            label28.AutoSize = true;
            label28.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label28.Location = new Point(4, 150);
            label28.Name = "label28";
            label28.Size = new Size(101, 12);
            label28.TabIndex = 49;
            label28.Text = "加工回数［PASS］";
            //
            // label18
            //
            label18.AutoSize = true;
            label18.ForeColor = Color.OrangeRed;
            label18.Location = new Point(5, 6);
            label18.Name = "label18";
            label18.Size = new Size(58, 12);
            label18.TabIndex = 41;
            label18.Text = "左右サイズ";
            //
            // F1tTextW
            //
            F1tTextW.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tTextW.ImeMode = ImeMode.Disable;
            F1tTextW.Location = new Point(69, 3);
            F1tTextW.Name = "F1tTextW";
            F1tTextW.Size = new Size(42, 19);
            F1tTextW.TabIndex = 40;
            F1tTextW.Text = "20";
            F1tTextW.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tTextW, "描画形状の大きさを指定\r\n※0を超えること");
            F1tTextW.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tTextW.MouseLeave += new EventHandler(F1tTextW_MouseLeave);
            //
            // F1comboBox1
            //
            F1comboBox1.FormattingEnabled = true;
            F1comboBox1.Location = new Point(121, 23);
            F1comboBox1.Name = "F1comboBox1";
            F1comboBox1.Size = new Size(220, 20);
            F1comboBox1.TabIndex = 38;
            F1toolTip.SetToolTip(F1comboBox1, "フォントを選択");
            //
            // F1textAL
            //
            F1textAL.Location = new Point(121, 45);
            F1textAL.Multiline = true;
            F1textAL.Name = "F1textAL";
            F1textAL.ScrollBars = ScrollBars.Both;
            F1textAL.Size = new Size(220, 76);
            F1textAL.TabIndex = 16;
            F1textAL.Text = "テキストを記入";
            F1toolTip.SetToolTip(F1textAL, "テキストを入力");
            F1textAL.WordWrap = false;
            //
            // buttonOLe
            //
            buttonOLe.Location = new Point(306, 135);
            buttonOLe.Name = "buttonOLe";
            buttonOLe.Size = new Size(38, 25);
            buttonOLe.TabIndex = 15;
            buttonOLe.Text = "消去";
            F1toolTip.SetToolTip(buttonOLe, "描画データを消去");
            buttonOLe.UseVisualStyleBackColor = true;
            buttonOLe.Visible = false;
            buttonOLe.Click += new EventHandler(buttonOLe_Click);
            //
            // groupBox4
            //
            groupBox4.Controls.Add(F1tOfsetA);
            groupBox4.Controls.Add(checkBoxEA);
            groupBox4.Location = new Point(137, 143);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(129, 43);
            groupBox4.TabIndex = 42;
            groupBox4.TabStop = false;
            //
            // F1tOfsetA
            //
            F1tOfsetA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tOfsetA.ImeMode = ImeMode.Disable;
            F1tOfsetA.Location = new Point(2, 20);
            F1tOfsetA.Name = "F1tOfsetA";
            F1tOfsetA.Size = new Size(50, 19);
            F1tOfsetA.TabIndex = 43;
            F1tOfsetA.Text = "0";
            F1tOfsetA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tOfsetA, "レーザ照射の補正量");
            F1tOfsetA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tOfsetA.MouseLeave += new EventHandler(textBoxCAM_FA_MouseLeave);
            //
            // checkBoxEA
            //
            checkBoxEA.AutoSize = true;
            checkBoxEA.Checked = true;
            checkBoxEA.CheckState = CheckState.Checked;
            checkBoxEA.Location = new Point(55, 22);
            checkBoxEA.Name = "checkBoxEA";
            checkBoxEA.Size = new Size(72, 16);
            checkBoxEA.TabIndex = 50;
            checkBoxEA.Text = "鋭角処理";
            F1toolTip.SetToolTip(checkBoxEA, "鋭角オフセットを\r\n2段階処理にする");
            checkBoxEA.UseVisualStyleBackColor = true;
            checkBoxEA.CheckedChanged += new EventHandler(checkBoxEA_CheckedChanged);
            //
            // tabPage7
            //
            tabPage7.Controls.Add(checkBoxGA);
            tabPage7.Controls.Add(button2);
            tabPage7.Controls.Add(textBoxFirDeg);
            tabPage7.Controls.Add(labelFirDeg);
            tabPage7.Controls.Add(textBoxGx);
            tabPage7.Controls.Add(textBoxGz);
            tabPage7.Controls.Add(textBoxGm);
            tabPage7.Controls.Add(label32);
            tabPage7.Controls.Add(label33);
            tabPage7.Controls.Add(labelGm);
            tabPage7.Controls.Add(groupBox6);
            tabPage7.Controls.Add(textBoxSeg);
            tabPage7.Controls.Add(label38);
            tabPage7.Controls.Add(textBoxGCD);
            tabPage7.Controls.Add(groupBox7);
            tabPage7.Controls.Add(checkBoxGC);
            tabPage7.Controls.Add(labelGRD);
            tabPage7.Controls.Add(labelGCP);
            tabPage7.Controls.Add(labelGTD);
            tabPage7.Controls.Add(labelGPD);
            tabPage7.Controls.Add(buttonMakeGear);
            tabPage7.Controls.Add(buttonOLsG);
            tabPage7.Controls.Add(buttonOLeG);
            tabPage7.Location = new Point(4, 22);
            tabPage7.Name = "tabPage7";
            tabPage7.Size = new Size(350, 252);
            tabPage7.TabIndex = 4;
            tabPage7.Text = "歯車";
            tabPage7.UseVisualStyleBackColor = true;
            //
            // checkBoxGA
            //
            checkBoxGA.AutoSize = true;
            checkBoxGA.Checked = true;
            checkBoxGA.CheckState = CheckState.Checked;
            checkBoxGA.ForeColor = SystemColors.ControlText;
            checkBoxGA.Location = new Point(10, 91);
            checkBoxGA.Name = "checkBoxGA";
            checkBoxGA.Size = new Size(88, 16);
            checkBoxGA.TabIndex = 123;
            checkBoxGA.Text = "圧力角 20°";
            F1toolTip.SetToolTip(checkBoxGA, "圧力角\r\n20°↔14.5°");
            checkBoxGA.UseVisualStyleBackColor = true;
            checkBoxGA.CheckedChanged += new EventHandler(checkBoxGA_CheckedChanged);
            //
            // button2
            //
            button2.BackColor = Color.Yellow;
            button2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            button2.ForeColor = SystemColors.ControlText;
            button2.Location = new Point(193, 143);
            button2.Name = "button2";
            button2.Size = new Size(149, 38);
            button2.TabIndex = 122;
            button2.Text = "DXF → NC";
            F1toolTip.SetToolTip(button2, "タブ「NC←DXF」の設定で、\r\nNCプログラムへ変換");
            button2.UseVisualStyleBackColor = false;
            button2.Visible = false;
            button2.Click += new EventHandler(button1_Click);
            //
            // textBoxFirDeg
            //
            textBoxFirDeg.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxFirDeg.ImeMode = ImeMode.Disable;
            textBoxFirDeg.Location = new Point(244, 98);
            textBoxFirDeg.Name = "textBoxFirDeg";
            textBoxFirDeg.Size = new Size(36, 19);
            textBoxFirDeg.TabIndex = 121;
            textBoxFirDeg.Text = "0";
            textBoxFirDeg.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxFirDeg, "歯車の開始角度\r\n（0～359）");
            textBoxFirDeg.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxFirDeg.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // labelFirDeg
            //
            labelFirDeg.AutoSize = true;
            labelFirDeg.Location = new Point(191, 102);
            labelFirDeg.Name = "labelFirDeg";
            labelFirDeg.Size = new Size(53, 12);
            labelFirDeg.TabIndex = 120;
            labelFirDeg.Text = "開始角度";
            //
            // textBoxGx
            //
            textBoxGx.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGx.ImeMode = ImeMode.Disable;
            textBoxGx.Location = new Point(159, 10);
            textBoxGx.Name = "textBoxGx";
            textBoxGx.Size = new Size(40, 19);
            textBoxGx.TabIndex = 104;
            textBoxGx.Text = "0.0";
            textBoxGx.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGx, "歯車の転位量( e )\r\ne > 0 → 中心間距離は増える\r\n参考：e は ±0.5程度\r\ne=xm\r\n転位量 𝑒 : 実際に歯切り工具をピッチ円からシフトさせた距離（mm）\r\n転位係数 𝑥 : 転位量をモジュールmで割った無次元値\r\n\r\n");
            textBoxGx.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGx.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // textBoxGz
            //
            textBoxGz.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGz.ImeMode = ImeMode.Disable;
            textBoxGz.Location = new Point(96, 9);
            textBoxGz.Name = "textBoxGz";
            textBoxGz.Size = new Size(40, 19);
            textBoxGz.TabIndex = 105;
            textBoxGz.Text = "20";
            textBoxGz.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGz, "歯車の歯数(ｚ)");
            textBoxGz.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGz.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // textBoxGm
            //
            textBoxGm.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGm.ImeMode = ImeMode.Disable;
            textBoxGm.Location = new Point(31, 9);
            textBoxGm.Name = "textBoxGm";
            textBoxGm.Size = new Size(40, 19);
            textBoxGm.TabIndex = 106;
            textBoxGm.Text = "2.0";
            textBoxGm.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGm, "歯車のモジュール(ｍ)");
            textBoxGm.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGm.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // label32
            //
            label32.AutoSize = true;
            label32.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label32.Location = new Point(141, 13);
            label32.Name = "label32";
            label32.Size = new Size(23, 12);
            label32.TabIndex = 107;
            label32.Text = "e：";
            //
            // label33
            //
            label33.AutoSize = true;
            label33.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label33.ForeColor = Color.OrangeRed;
            label33.Location = new Point(78, 13);
            label33.Name = "label33";
            label33.Size = new Size(23, 12);
            label33.TabIndex = 108;
            label33.Text = "z：";
            //
            // labelGm
            //
            labelGm.AutoSize = true;
            labelGm.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGm.ForeColor = Color.OrangeRed;
            labelGm.Location = new Point(13, 13);
            labelGm.Name = "labelGm";
            labelGm.Size = new Size(23, 12);
            labelGm.TabIndex = 109;
            labelGm.Text = "m：";
            //
            // groupBox6
            //
            groupBox6.Controls.Add(textBoxRootA);
            groupBox6.Controls.Add(textBoxChaRoot);
            groupBox6.Controls.Add(textBoxTipA);
            groupBox6.Controls.Add(textBoxChaTip);
            groupBox6.Controls.Add(label34);
            groupBox6.Controls.Add(label35);
            groupBox6.Controls.Add(label36);
            groupBox6.Controls.Add(label37);
            groupBox6.Location = new Point(10, 30);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(195, 59);
            groupBox6.TabIndex = 110;
            groupBox6.TabStop = false;
            //
            // textBoxRootA
            //
            textBoxRootA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxRootA.ImeMode = ImeMode.Disable;
            textBoxRootA.Location = new Point(149, 11);
            textBoxRootA.Name = "textBoxRootA";
            textBoxRootA.Size = new Size(40, 19);
            textBoxRootA.TabIndex = 44;
            textBoxRootA.Text = "0.0";
            textBoxRootA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxRootA, "歯底円の調整(直径)");
            textBoxRootA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxRootA.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // textBoxChaRoot
            //
            textBoxChaRoot.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxChaRoot.ImeMode = ImeMode.Disable;
            textBoxChaRoot.Location = new Point(149, 34);
            textBoxChaRoot.Name = "textBoxChaRoot";
            textBoxChaRoot.Size = new Size(40, 19);
            textBoxChaRoot.TabIndex = 50;
            textBoxChaRoot.Text = "0.2";
            textBoxChaRoot.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxChaRoot, "歯底の面取り");
            textBoxChaRoot.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxChaRoot.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // textBoxTipA
            //
            textBoxTipA.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxTipA.ImeMode = ImeMode.Disable;
            textBoxTipA.Location = new Point(54, 12);
            textBoxTipA.Name = "textBoxTipA";
            textBoxTipA.Size = new Size(40, 19);
            textBoxTipA.TabIndex = 45;
            textBoxTipA.Text = "0.0";
            textBoxTipA.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxTipA, "歯先円の調整(直径)");
            textBoxTipA.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxTipA.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // textBoxChaTip
            //
            textBoxChaTip.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxChaTip.ImeMode = ImeMode.Disable;
            textBoxChaTip.Location = new Point(54, 34);
            textBoxChaTip.Name = "textBoxChaTip";
            textBoxChaTip.Size = new Size(40, 19);
            textBoxChaTip.TabIndex = 51;
            textBoxChaTip.Text = "0.1";
            textBoxChaTip.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxChaTip, "歯先の面取り");
            textBoxChaTip.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxChaTip.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // label34
            //
            label34.AutoSize = true;
            label34.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label34.Location = new Point(11, 38);
            label34.Name = "label34";
            label34.Size = new Size(41, 12);
            label34.TabIndex = 54;
            label34.Text = "↑面取";
            //
            // label35
            //
            label35.AutoSize = true;
            label35.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label35.Location = new Point(3, 16);
            label35.Name = "label35";
            label35.Size = new Size(53, 12);
            label35.TabIndex = 48;
            label35.Text = "歯先円±";
            //
            // label36
            //
            label36.AutoSize = true;
            label36.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label36.Location = new Point(97, 16);
            label36.Name = "label36";
            label36.Size = new Size(53, 12);
            label36.TabIndex = 47;
            label36.Text = "歯底円±";
            //
            // label37
            //
            label37.AutoSize = true;
            label37.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label37.Location = new Point(105, 38);
            label37.Name = "label37";
            label37.Size = new Size(41, 12);
            label37.TabIndex = 53;
            label37.Text = "↑面取";
            //
            // textBoxSeg
            //
            textBoxSeg.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxSeg.ImeMode = ImeMode.Disable;
            textBoxSeg.Location = new Point(244, 118);
            textBoxSeg.Name = "textBoxSeg";
            textBoxSeg.Size = new Size(36, 19);
            textBoxSeg.TabIndex = 119;
            textBoxSeg.Text = "10";
            textBoxSeg.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxSeg, "インボリュート曲線の分割数\r\n（5～20程度かな）");
            textBoxSeg.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxSeg.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // label38
            //
            label38.AutoSize = true;
            label38.Location = new Point(204, 122);
            label38.Name = "label38";
            label38.Size = new Size(41, 12);
            label38.TabIndex = 111;
            label38.Text = "分割数";
            //
            // textBoxGCD
            //
            textBoxGCD.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGCD.ImeMode = ImeMode.Disable;
            textBoxGCD.Location = new Point(303, 72);
            textBoxGCD.Name = "textBoxGCD";
            textBoxGCD.Size = new Size(36, 19);
            textBoxGCD.TabIndex = 118;
            textBoxGCD.Text = "10.0";
            textBoxGCD.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGCD, "歯車の中心円の直径");
            textBoxGCD.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGCD.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // groupBox7
            //
            groupBox7.Controls.Add(textBoxGSD);
            groupBox7.Controls.Add(labelGSD);
            groupBox7.Controls.Add(checkBoxGS);
            groupBox7.Controls.Add(textBoxGSY);
            groupBox7.Controls.Add(labelGSX);
            groupBox7.Controls.Add(textBoxGSX);
            groupBox7.Controls.Add(labelGSY);
            groupBox7.Location = new Point(211, 10);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(129, 57);
            groupBox7.TabIndex = 116;
            groupBox7.TabStop = false;
            groupBox7.Text = "\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000";
            //
            // textBoxGSD
            //
            textBoxGSD.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGSD.ImeMode = ImeMode.Disable;
            textBoxGSD.Location = new Point(79, 35);
            textBoxGSD.Name = "textBoxGSD";
            textBoxGSD.Size = new Size(40, 19);
            textBoxGSD.TabIndex = 50;
            textBoxGSD.Text = "3.0";
            textBoxGSD.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGSD, "加工開始の小円の直径");
            textBoxGSD.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGSD.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // labelGSD
            //
            labelGSD.AutoSize = true;
            labelGSD.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGSD.Location = new Point(5, 39);
            labelGSD.Name = "labelGSD";
            labelGSD.Size = new Size(77, 12);
            labelGSD.TabIndex = 58;
            labelGSD.Text = "小円(直径)：";
            //
            // checkBoxGS
            //
            checkBoxGS.AutoSize = true;
            checkBoxGS.Checked = true;
            checkBoxGS.CheckState = CheckState.Checked;
            checkBoxGS.Location = new Point(11, -1);
            checkBoxGS.Name = "checkBoxGS";
            checkBoxGS.Size = new Size(96, 16);
            checkBoxGS.TabIndex = 57;
            checkBoxGS.Text = "加工点（小円）";
            F1toolTip.SetToolTip(checkBoxGS, "加工開始の小円を追加");
            checkBoxGS.UseVisualStyleBackColor = true;
            //
            // textBoxGSY
            //
            textBoxGSY.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGSY.ImeMode = ImeMode.Disable;
            textBoxGSY.Location = new Point(79, 15);
            textBoxGSY.Name = "textBoxGSY";
            textBoxGSY.Size = new Size(40, 19);
            textBoxGSY.TabIndex = 49;
            textBoxGSY.Text = "0.0";
            textBoxGSY.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGSY, "歯車の加工開始点 Y");
            textBoxGSY.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGSY.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // labelGSX
            //
            labelGSX.AutoSize = true;
            labelGSX.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGSX.Location = new Point(7, 19);
            labelGSX.Name = "labelGSX";
            labelGSX.Size = new Size(11, 12);
            labelGSX.TabIndex = 52;
            labelGSX.Text = "X";
            //
            // textBoxGSX
            //
            textBoxGSX.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxGSX.ImeMode = ImeMode.Disable;
            textBoxGSX.Location = new Point(20, 15);
            textBoxGSX.Name = "textBoxGSX";
            textBoxGSX.Size = new Size(40, 19);
            textBoxGSX.TabIndex = 49;
            textBoxGSX.Text = "45.0";
            textBoxGSX.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxGSX, "歯車の加工開始点 X");
            textBoxGSX.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxGSX.MouseLeave += new EventHandler(textBoxGm_MouseLeave);
            //
            // labelGSY
            //
            labelGSY.AutoSize = true;
            labelGSY.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGSY.Location = new Point(67, 19);
            labelGSY.Name = "labelGSY";
            labelGSY.Size = new Size(11, 12);
            labelGSY.TabIndex = 52;
            labelGSY.Text = "Y";
            //
            // checkBoxGC
            //
            checkBoxGC.AutoSize = true;
            checkBoxGC.Checked = true;
            checkBoxGC.CheckState = CheckState.Checked;
            checkBoxGC.Location = new Point(212, 74);
            checkBoxGC.Name = "checkBoxGC";
            checkBoxGC.Size = new Size(96, 16);
            checkBoxGC.TabIndex = 117;
            checkBoxGC.Text = "中心円（直径）";
            F1toolTip.SetToolTip(checkBoxGC, "歯車に中心に円を追加");
            checkBoxGC.UseVisualStyleBackColor = true;
            //
            // labelGRD
            //
            labelGRD.AutoSize = true;
            labelGRD.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGRD.ForeColor = Color.Blue;
            labelGRD.Location = new Point(101, 128);
            labelGRD.Name = "labelGRD";
            labelGRD.Size = new Size(71, 12);
            labelGRD.TabIndex = 114;
            labelGRD.Text = "歯底円： 35.0";
            F1toolTip.SetToolTip(labelGRD, "理論値：歯底円(mm) \r\n20°： ピッチ円 - 2m( 1.25 - e ) ± α\r\n14.5°： ピッチ円 - 2m( 1.157 - e ) ± α");
            //
            // labelGCP
            //
            labelGCP.AutoSize = true;
            labelGCP.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGCP.ForeColor = Color.Blue;
            labelGCP.Location = new Point(101, 112);
            labelGCP.Name = "labelGCP";
            labelGCP.Size = new Size(72, 12);
            labelGCP.TabIndex = 115;
            labelGCP.Text = "円ピッチ： 6.28";
            F1toolTip.SetToolTip(labelGCP, "理論値：円ピッチ(mm) \r\n＝ π ｘ モジュール\r\n");
            //
            // labelGTD
            //
            labelGTD.AutoSize = true;
            labelGTD.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGTD.ForeColor = Color.Blue;
            labelGTD.Location = new Point(9, 128);
            labelGTD.Name = "labelGTD";
            labelGTD.Size = new Size(71, 12);
            labelGTD.TabIndex = 112;
            labelGTD.Text = "歯先円： 44.0";
            F1toolTip.SetToolTip(labelGTD, "理論値：歯先円(mm) \r\n＝ ピッチ円 + 2m( 1 + e ) ± α");
            //
            // labelGPD
            //
            labelGPD.AutoSize = true;
            labelGPD.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelGPD.ForeColor = Color.Blue;
            labelGPD.Location = new Point(8, 111);
            labelGPD.Name = "labelGPD";
            labelGPD.Size = new Size(72, 12);
            labelGPD.TabIndex = 113;
            labelGPD.Text = "ピッチ円： 40.0";
            F1toolTip.SetToolTip(labelGPD, "理論値：ピッチ円 (mm)\r\n＝ モジュールｘ歯数\r\n");
            //
            // buttonMakeGear
            //
            buttonMakeGear.BackColor = Color.Yellow;
            buttonMakeGear.Location = new Point(282, 99);
            buttonMakeGear.Name = "buttonMakeGear";
            buttonMakeGear.Size = new Size(60, 38);
            buttonMakeGear.TabIndex = 103;
            buttonMakeGear.Text = "作成";
            F1toolTip.SetToolTip(buttonMakeGear, "平歯車を作成");
            buttonMakeGear.UseVisualStyleBackColor = false;
            buttonMakeGear.Click += new EventHandler(buttonMakeGear_Click);
            //
            // buttonOLsG
            //
            buttonOLsG.Location = new Point(14, 143);
            buttonOLsG.Name = "buttonOLsG";
            buttonOLsG.Size = new Size(61, 38);
            buttonOLsG.TabIndex = 102;
            buttonOLsG.Text = "DXF保存";
            F1toolTip.SetToolTip(buttonOLsG, "描画形状をDXF形式で保存");
            buttonOLsG.UseVisualStyleBackColor = true;
            buttonOLsG.Visible = false;
            buttonOLsG.Click += new EventHandler(buttonOLsG_Click);
            //
            // buttonOLeG
            //
            buttonOLeG.Location = new Point(76, 143);
            buttonOLeG.Name = "buttonOLeG";
            buttonOLeG.Size = new Size(100, 38);
            buttonOLeG.TabIndex = 101;
            buttonOLeG.Text = "作成データ消去";
            F1toolTip.SetToolTip(buttonOLeG, "描画データを消去");
            buttonOLeG.UseVisualStyleBackColor = true;
            buttonOLeG.Visible = false;
            buttonOLeG.Click += new EventHandler(buttonOLeG_Click);
            //
            // tabPage2
            //
            tabPage2.AllowDrop = true;
            tabPage2.Controls.Add(checkBoxDxfClean);
            tabPage2.Controls.Add(groupBox9);
            tabPage2.Controls.Add(buttonAtoL);
            tabPage2.Controls.Add(groupBox5);
            tabPage2.Controls.Add(groupBox1);
            tabPage2.Controls.Add(groupBox3);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(350, 252);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "設定 / 変換";
            tabPage2.UseVisualStyleBackColor = true;
            tabPage2.DragDrop += new DragEventHandler(textBox1_DragDrop);
            //
            // checkBoxDxfClean
            //
            checkBoxDxfClean.AutoSize = true;
            checkBoxDxfClean.ForeColor = Color.Red;
            checkBoxDxfClean.Location = new Point(246, 163);
            checkBoxDxfClean.Name = "checkBoxDxfClean";
            checkBoxDxfClean.Size = new Size(80, 16);
            checkBoxDxfClean.TabIndex = 16;
            checkBoxDxfClean.Text = "DXFの整理";
            F1toolTip.SetToolTip(checkBoxDxfClean, "DXFデータの整理をしてからCAMの処理\r\n重複（完全包括のみ）や極小要素を削除\r\n※考慮する要素：線分、円弧、円のみ");
            checkBoxDxfClean.UseVisualStyleBackColor = true;
            checkBoxDxfClean.CheckedChanged += new EventHandler(checkBoxDxfClean_CheckedChanged);
            //
            // groupBox9
            //
            groupBox9.Controls.Add(textBoxNcDistanceF);
            groupBox9.Controls.Add(labelYaku);
            groupBox9.Controls.Add(labelMMMIN);
            groupBox9.Controls.Add(buttonNcDistance);
            groupBox9.Location = new Point(242, 3);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(89, 76);
            groupBox9.TabIndex = 49;
            groupBox9.TabStop = false;
            groupBox9.Text = "加工予測";
            //
            // textBoxNcDistanceF
            //
            textBoxNcDistanceF.CharacterCasing = CharacterCasing.Upper;
            textBoxNcDistanceF.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxNcDistanceF.ImeMode = ImeMode.NoControl;
            textBoxNcDistanceF.Location = new Point(27, 16);
            textBoxNcDistanceF.Name = "textBoxNcDistanceF";
            textBoxNcDistanceF.Size = new Size(50, 19);
            textBoxNcDistanceF.TabIndex = 51;
            textBoxNcDistanceF.Text = "100";
            textBoxNcDistanceF.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxNcDistanceF, "加工速度の平均\r\n※加工時間の目安");
            //
            // labelYaku
            //
            labelYaku.AutoSize = true;
            labelYaku.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelYaku.Location = new Point(9, 20);
            labelYaku.Name = "labelYaku";
            labelYaku.Size = new Size(23, 12);
            labelYaku.TabIndex = 52;
            labelYaku.Text = "F：";
            //
            // labelMMMIN
            //
            labelMMMIN.AutoSize = true;
            labelMMMIN.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelMMMIN.Location = new Point(41, 37);
            labelMMMIN.Name = "labelMMMIN";
            labelMMMIN.Size = new Size(41, 12);
            labelMMMIN.TabIndex = 51;
            labelMMMIN.Text = "mm/min";
            //
            // buttonNcDistance
            //
            buttonNcDistance.Location = new Point(17, 53);
            buttonNcDistance.Name = "buttonNcDistance";
            buttonNcDistance.Size = new Size(54, 20);
            buttonNcDistance.TabIndex = 51;
            buttonNcDistance.Text = "計算";
            F1toolTip.SetToolTip(buttonNcDistance, "加工（G01～G03）\r\n距離、時間の予測\r\n※G00は含まない");
            buttonNcDistance.UseVisualStyleBackColor = true;
            buttonNcDistance.Click += new EventHandler(buttonNcDistance_Click);
            //
            // buttonAtoL
            //
            buttonAtoL.Location = new Point(242, 85);
            buttonAtoL.Name = "buttonAtoL";
            buttonAtoL.Size = new Size(89, 42);
            buttonAtoL.TabIndex = 48;
            buttonAtoL.Text = "Gコードを\r\n円弧 → 線分";
            F1toolTip.SetToolTip(buttonAtoL, "円弧指令を線分に分割\r\n（弦の長さ 0.5）");
            buttonAtoL.UseVisualStyleBackColor = true;
            buttonAtoL.Click += new EventHandler(buttonAtoL_Click);
            //
            // groupBox5
            //
            groupBox5.Controls.Add(buttonSF);
            groupBox5.Controls.Add(textBoxSendF);
            groupBox5.Controls.Add(textBoxSendS);
            groupBox5.Controls.Add(label30);
            groupBox5.Controls.Add(label26);
            groupBox5.Location = new Point(9, 148);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(227, 37);
            groupBox5.TabIndex = 47;
            groupBox5.TabStop = false;
            groupBox5.Text = "加工条件変更";
            //
            // buttonSF
            //
            buttonSF.Location = new Point(166, 12);
            buttonSF.Name = "buttonSF";
            buttonSF.Size = new Size(48, 22);
            buttonSF.TabIndex = 48;
            buttonSF.Text = "変換";
            F1toolTip.SetToolTip(buttonSF, "テキストの加工条件を変更");
            buttonSF.UseVisualStyleBackColor = true;
            buttonSF.Click += new EventHandler(buttonSF_Click);
            //
            // textBoxSendF
            //
            textBoxSendF.Location = new Point(102, 13);
            textBoxSendF.Name = "textBoxSendF";
            textBoxSendF.Size = new Size(50, 19);
            textBoxSendF.TabIndex = 48;
            textBoxSendF.Text = "150";
            textBoxSendF.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxSendF, "送り F");
            textBoxSendF.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // textBoxSendS
            //
            textBoxSendS.Location = new Point(27, 13);
            textBoxSendS.Name = "textBoxSendS";
            textBoxSendS.Size = new Size(50, 19);
            textBoxSendS.TabIndex = 48;
            textBoxSendS.Text = "800";
            textBoxSendS.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxSendS, "レーザ出力 S\r\nS2 ～ S1000");
            textBoxSendS.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            //
            // label30
            //
            label30.AutoSize = true;
            label30.Location = new Point(80, 17);
            label30.Name = "label30";
            label30.Size = new Size(22, 12);
            label30.TabIndex = 49;
            label30.Text = "F ：";
            //
            // label26
            //
            label26.AutoSize = true;
            label26.Location = new Point(7, 17);
            label26.Name = "label26";
            label26.Size = new Size(22, 12);
            label26.TabIndex = 48;
            label26.Text = "S ：";
            //
            // groupBox1
            //
            groupBox1.Controls.Add(label13);
            groupBox1.Controls.Add(label12);
            groupBox1.Controls.Add(label11);
            groupBox1.Controls.Add(textBoxBezierV);
            groupBox1.Controls.Add(F1tSPL);
            groupBox1.Controls.Add(label5);
            groupBox1.Controls.Add(F1tELL);
            groupBox1.Controls.Add(label16);
            groupBox1.Controls.Add(label4);
            groupBox1.Location = new Point(9, 70);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(227, 76);
            groupBox1.TabIndex = 12;
            groupBox1.TabStop = false;
            groupBox1.Text = "図形データを線分に近似する精度設定";
            //
            // label13
            //
            label13.AutoSize = true;
            label13.Location = new Point(140, 57);
            label13.Name = "label13";
            label13.Size = new Size(63, 12);
            label13.TabIndex = 43;
            label13.Text = "（約 2～10）";
            //
            // label12
            //
            label12.AutoSize = true;
            label12.Location = new Point(141, 37);
            label12.Name = "label12";
            label12.Size = new Size(65, 12);
            label12.TabIndex = 43;
            label12.Text = "（約 1～0.1）";
            //
            // label11
            //
            label11.AutoSize = true;
            label11.Location = new Point(141, 17);
            label11.Name = "label11";
            label11.Size = new Size(75, 12);
            label11.TabIndex = 43;
            label11.Text = "（約 36～360）";
            //
            // textBoxBezierV
            //
            textBoxBezierV.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            textBoxBezierV.ImeMode = ImeMode.Disable;
            textBoxBezierV.Location = new Point(98, 54);
            textBoxBezierV.Name = "textBoxBezierV";
            textBoxBezierV.Size = new Size(40, 19);
            textBoxBezierV.TabIndex = 42;
            textBoxBezierV.Text = "5";
            textBoxBezierV.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(textBoxBezierV, "文字のアウトラインに使われている\r\nベジェ曲線の分割数です。\r\n※数を大きくした方が、細かく分割されます。\r\n");
            textBoxBezierV.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            textBoxBezierV.MouseLeave += new EventHandler(F1tSXY_MouseLeave);
            //
            // F1tSPL
            //
            F1tSPL.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tSPL.ImeMode = ImeMode.Disable;
            F1tSPL.Location = new Point(98, 34);
            F1tSPL.Name = "F1tSPL";
            F1tSPL.Size = new Size(40, 19);
            F1tSPL.TabIndex = 38;
            F1tSPL.Text = "1";
            F1tSPL.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tSPL, "スプラインを線分に近似するときの分割数です。\r\n※この値は、近似した線分の長さを意味します。\r\n（数を小さくした方が、細かく分割されます。）\r\n");
            F1tSPL.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tSPL.MouseLeave += new EventHandler(F1tSXY_MouseLeave);
            //
            // label5
            //
            label5.AutoSize = true;
            label5.Location = new Point(5, 57);
            label5.Name = "label5";
            label5.Size = new Size(78, 12);
            label5.TabIndex = 0;
            label5.Text = "ベジェ曲線 〃：";
            //
            // F1tELL
            //
            F1tELL.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tELL.ImeMode = ImeMode.Disable;
            F1tELL.Location = new Point(98, 15);
            F1tELL.Name = "F1tELL";
            F1tELL.Size = new Size(40, 19);
            F1tELL.TabIndex = 37;
            F1tELL.Text = "36";
            F1tELL.TextAlign = HorizontalAlignment.Center;
            F1toolTip.SetToolTip(F1tELL, "楕円を線分に近似するときの分割数です。\r\n※この値は、楕円全体の分割する割合です。\r\n（数を大きくした方が、細かく分割されます。）");
            F1tELL.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tELL.MouseLeave += new EventHandler(F1tSXY_MouseLeave);
            //
            // label16
            //
            label16.AutoSize = true;
            label16.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label16.Location = new Point(5, 37);
            label16.Name = "label16";
            label16.Size = new Size(95, 12);
            label16.TabIndex = 8;
            label16.Text = "スプライン 〃：";
            //
            // label4
            //
            label4.AutoSize = true;
            label4.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label4.Location = new Point(5, 18);
            label4.Name = "label4";
            label4.Size = new Size(89, 12);
            label4.TabIndex = 7;
            label4.Text = "楕円の分割数：";
            //
            // groupBox3
            //
            groupBox3.Controls.Add(tOriginName);
            groupBox3.Controls.Add(label8);
            groupBox3.Controls.Add(label19);
            groupBox3.Controls.Add(checkBox2);
            groupBox3.Controls.Add(F1tMovY);
            groupBox3.Controls.Add(F1tMovX);
            groupBox3.Location = new Point(9, 4);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(227, 62);
            groupBox3.TabIndex = 46;
            groupBox3.TabStop = false;
            groupBox3.Text = "加工位置の移動";
            //
            // tOriginName
            //
            tOriginName.ForeColor = Color.Red;
            tOriginName.Location = new Point(107, 13);
            tOriginName.Name = "tOriginName";
            tOriginName.Size = new Size(107, 19);
            tOriginName.TabIndex = 8;
            tOriginName.Text = "ORIGIN";
            tOriginName.TextAlign = HorizontalAlignment.Center;
            //
            // label8
            //
            label8.AutoSize = true;
            label8.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label8.Location = new Point(113, 40);
            label8.Name = "label8";
            label8.Size = new Size(35, 12);
            label8.TabIndex = 41;
            label8.Text = "Y方向";
            //
            // label19
            //
            label19.AutoSize = true;
            label19.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label19.Location = new Point(5, 40);
            label19.Name = "label19";
            label19.Size = new Size(35, 12);
            label19.TabIndex = 40;
            label19.Text = "X方向";
            //
            // checkBox2
            //
            checkBox2.AutoSize = true;
            checkBox2.ForeColor = Color.Gray;
            checkBox2.Location = new Point(6, 16);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(100, 16);
            checkBox2.TabIndex = 42;
            checkBox2.Text = "原点レイヤ読込";
            checkBox2.UseVisualStyleBackColor = true;
            //
            // F1tMovY
            //
            F1tMovY.CharacterCasing = CharacterCasing.Upper;
            F1tMovY.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tMovY.ImeMode = ImeMode.NoControl;
            F1tMovY.Location = new Point(149, 37);
            F1tMovY.Name = "F1tMovY";
            F1tMovY.Size = new Size(65, 19);
            F1tMovY.TabIndex = 34;
            F1tMovY.Text = "0.0";
            F1tMovY.TextAlign = HorizontalAlignment.Center;
            F1tMovY.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tMovY.MouseLeave += new EventHandler(F1tMovY_MouseLeave);
            //
            // F1tMovX
            //
            F1tMovX.CharacterCasing = CharacterCasing.Upper;
            F1tMovX.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1tMovX.ImeMode = ImeMode.NoControl;
            F1tMovX.Location = new Point(41, 37);
            F1tMovX.Name = "F1tMovX";
            F1tMovX.Size = new Size(65, 19);
            F1tMovX.TabIndex = 33;
            F1tMovX.Text = "0.0";
            F1tMovX.TextAlign = HorizontalAlignment.Center;
            F1tMovX.KeyPress += new KeyPressEventHandler(TextBoxNumberKeyChecker);
            F1tMovX.MouseLeave += new EventHandler(F1tMovX_MouseLeave);
            //
            // labelAlarm
            //
            labelAlarm.AutoSize = true;
            labelAlarm.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            labelAlarm.ForeColor = Color.Red;
            labelAlarm.Location = new Point(82, 311);
            labelAlarm.Name = "labelAlarm";
            labelAlarm.Size = new Size(47, 13);
            labelAlarm.TabIndex = 48;
            labelAlarm.Text = "ALARM";
            labelAlarm.Visible = false;
            //
            // buttonSG
            //
            buttonSG.Enabled = false;
            buttonSG.Location = new Point(229, 308);
            buttonSG.Name = "buttonSG";
            buttonSG.Size = new Size(40, 19);
            buttonSG.TabIndex = 28;
            buttonSG.Text = "$G";
            F1toolTip.SetToolTip(buttonSG, "現在の\r\nNC設定値の表示");
            buttonSG.UseVisualStyleBackColor = true;
            buttonSG.Click += new EventHandler(buttonSG_Click);
            //
            // label6
            //
            label6.AutoSize = true;
            label6.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            label6.Location = new Point(72, 512);
            label6.Name = "label6";
            label6.Size = new Size(0, 12);
            label6.TabIndex = 9;
            //
            // splitContainer1
            //
            splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer1.Location = new Point(0, 27);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(labelAlarm);
            splitContainer1.Panel1.Controls.Add(buttonCr);
            splitContainer1.Panel1.Controls.Add(buttonSH);
            splitContainer1.Panel1.Controls.Add(buttonSS);
            splitContainer1.Panel1.Controls.Add(buttonSX);
            splitContainer1.Panel1.Controls.Add(buttonQ);
            splitContainer1.Panel1.Controls.Add(F1PlayButton);
            splitContainer1.Panel1.Controls.Add(StopButton);
            splitContainer1.Panel1.Controls.Add(textBoxGrblRe);
            splitContainer1.Panel1.Controls.Add(DisconnectButton);
            splitContainer1.Panel1.Controls.Add(tGrblY);
            splitContainer1.Panel1.Controls.Add(tGrblX);
            splitContainer1.Panel1.Controls.Add(sendButton);
            splitContainer1.Panel1.Controls.Add(comboBoxSerialPorts);
            splitContainer1.Panel1.Controls.Add(connectButton);
            splitContainer1.Panel1.Controls.Add(label6);
            splitContainer1.Panel1.Controls.Add(label3);
            splitContainer1.Panel1.Controls.Add(progressBar1);
            splitContainer1.Panel1.Controls.Add(tabControl1);
            splitContainer1.Panel1.Controls.Add(label1);
            splitContainer1.Panel1.Controls.Add(textBox1);
            splitContainer1.Panel1.Controls.Add(F1StopLabel);
            splitContainer1.Panel1.Controls.Add(buttonSG);
            splitContainer1.Panel1.Controls.Add(checkBox1);
            splitContainer1.Panel1MinSize = 350;
            splitContainer1.Panel2.Controls.Add(labelCursorPositionZ);
            splitContainer1.Panel2.Controls.Add(labelCursorPositionY);
            splitContainer1.Panel2.Controls.Add(labelCursorPositionX);
            splitContainer1.Panel2.Controls.Add(labelTotalD);
            splitContainer1.Panel2.Controls.Add(labelSPower);
            splitContainer1.Panel2.Controls.Add(F2labelXYZ);
            splitContainer1.Panel2.Controls.Add(F2labelMagentaXYZmin);
            splitContainer1.Panel2.Controls.Add(F2labelMagentaXYZmax);
            splitContainer1.Panel2.Controls.Add(F2labelOFFSET);
            splitContainer1.Panel2.Controls.Add(F2labelToolNum);
            splitContainer1.Panel2.Controls.Add(F2labelZ);
            splitContainer1.Panel2.Controls.Add(F2labelY);
            splitContainer1.Panel2.Controls.Add(F2labelX);
            splitContainer1.Panel2.Controls.Add(glControl1);
            splitContainer1.Size = new Size(1234, 724);
            splitContainer1.SplitterDistance = 360;
            splitContainer1.TabIndex = 9;
            splitContainer1.SplitterMoved += new SplitterEventHandler(splitContainer1_SplitterMoved);
            //
            // buttonCr
            //
            buttonCr.Enabled = false;
            buttonCr.Location = new Point(8, 308);
            buttonCr.Name = "buttonCr";
            buttonCr.Size = new Size(65, 19);
            buttonCr.TabIndex = 50;
            buttonCr.Text = "受信クリア";
            F1toolTip.SetToolTip(buttonCr, "受信した文字列を消去");
            buttonCr.UseVisualStyleBackColor = true;
            buttonCr.Click += new EventHandler(buttonCr_Click);
            //
            // buttonSH
            //
            buttonSH.Enabled = false;
            buttonSH.Location = new Point(136, 308);
            buttonSH.Name = "buttonSH";
            buttonSH.Size = new Size(40, 19);
            buttonSH.TabIndex = 49;
            buttonSH.Text = "$H";
            F1toolTip.SetToolTip(buttonSH, "ホーミング実行（$22=1）");
            buttonSH.UseVisualStyleBackColor = true;
            buttonSH.Click += new EventHandler(buttonSH_Click);
            //
            // buttonSS
            //
            buttonSS.Enabled = false;
            buttonSS.Location = new Point(309, 308);
            buttonSS.Name = "buttonSS";
            buttonSS.Size = new Size(40, 19);
            buttonSS.TabIndex = 48;
            buttonSS.Text = "$$";
            F1toolTip.SetToolTip(buttonSS, "Grbl設定の表示");
            buttonSS.UseVisualStyleBackColor = true;
            buttonSS.Click += new EventHandler(buttonSS_Click);
            //
            // buttonSX
            //
            buttonSX.Enabled = false;
            buttonSX.Location = new Point(177, 308);
            buttonSX.Name = "buttonSX";
            buttonSX.Size = new Size(40, 19);
            buttonSX.TabIndex = 14;
            buttonSX.Text = "$X";
            F1toolTip.SetToolTip(buttonSX, "アンロック指令");
            buttonSX.UseVisualStyleBackColor = true;
            buttonSX.Click += new EventHandler(buttonSX_Click);
            //
            // buttonQ
            //
            buttonQ.Enabled = false;
            buttonQ.Location = new Point(269, 308);
            buttonQ.Name = "buttonQ";
            buttonQ.Size = new Size(40, 19);
            buttonQ.TabIndex = 47;
            buttonQ.Text = "? ";
            F1toolTip.SetToolTip(buttonQ, "現在のステータスや機械座標");
            buttonQ.UseVisualStyleBackColor = true;
            buttonQ.Click += new EventHandler(buttonQ_Click);
            //
            // F1PlayButton
            //
            F1PlayButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            F1PlayButton.BackgroundImage = SOLBENEX.Properties.Resources.再生;
            F1PlayButton.BackgroundImageLayout = ImageLayout.Zoom;
            F1PlayButton.Location = new Point(327, 419);
            F1PlayButton.Name = "F1PlayButton";
            F1PlayButton.Size = new Size(25, 25);
            F1PlayButton.TabIndex = 10;
            F1toolTip.SetToolTip(F1PlayButton, "下記のデータの描画軌跡を再生します。\r\n※データ：NCプログラム");
            F1PlayButton.UseVisualStyleBackColor = true;
            F1PlayButton.Click += new EventHandler(F1PlayButton_Click);
            //
            // StopButton
            //
            StopButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            StopButton.Location = new Point(256, 419);
            StopButton.Name = "StopButton";
            StopButton.Size = new Size(68, 24);
            StopButton.TabIndex = 46;
            StopButton.Text = "停止";
            StopButton.UseVisualStyleBackColor = true;
            StopButton.Visible = false;
            StopButton.Click += new EventHandler(StopButton_Click);
            //
            // textBoxGrblRe
            //
            textBoxGrblRe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxGrblRe.Enabled = false;
            textBoxGrblRe.Location = new Point(8, 329);
            textBoxGrblRe.Multiline = true;
            textBoxGrblRe.Name = "textBoxGrblRe";
            textBoxGrblRe.ScrollBars = ScrollBars.Vertical;
            textBoxGrblRe.Size = new Size(341, 66);
            textBoxGrblRe.TabIndex = 43;
            //
            // DisconnectButton
            //
            DisconnectButton.Location = new Point(92, 5);
            DisconnectButton.Name = "DisconnectButton";
            DisconnectButton.Size = new Size(40, 20);
            DisconnectButton.TabIndex = 21;
            DisconnectButton.Text = "切断";
            DisconnectButton.UseVisualStyleBackColor = true;
            DisconnectButton.Visible = false;
            DisconnectButton.Click += new EventHandler(DisconnectButton_Click);
            //
            // tGrblY
            //
            tGrblY.AutoSize = true;
            tGrblY.BackColor = Color.Black;
            tGrblY.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            tGrblY.ForeColor = Color.Yellow;
            tGrblY.Location = new Point(254, 9);
            tGrblY.Name = "tGrblY";
            tGrblY.Size = new Size(79, 16);
            tGrblY.TabIndex = 41;
            tGrblY.Text = "*Y 0.000";
            F1toolTip.SetToolTip(tGrblY, "*Yは機械座標\r\n YはG92座標");
            tGrblY.Visible = false;
            //
            // tGrblX
            //
            tGrblX.AutoSize = true;
            tGrblX.BackColor = Color.Black;
            tGrblX.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            tGrblX.ForeColor = Color.DodgerBlue;
            tGrblX.Location = new Point(144, 9);
            tGrblX.Name = "tGrblX";
            tGrblX.Size = new Size(79, 16);
            tGrblX.TabIndex = 40;
            tGrblX.Text = "*X 0.000";
            F1toolTip.SetToolTip(tGrblX, "*Xは機械座標\r\n XはG92座標");
            tGrblX.Visible = false;
            //
            // sendButton
            //
            sendButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            sendButton.Enabled = false;
            sendButton.Location = new Point(257, 419);
            sendButton.Name = "sendButton";
            sendButton.Size = new Size(68, 24);
            sendButton.TabIndex = 38;
            sendButton.Text = "送信";
            F1toolTip.SetToolTip(sendButton, "下記のテキストを Grbl に送信");
            sendButton.UseVisualStyleBackColor = true;
            sendButton.Click += new EventHandler(SendButton_Click);
            //
            // comboBoxSerialPorts
            //
            comboBoxSerialPorts.FormattingEnabled = true;
            comboBoxSerialPorts.Location = new Point(6, 5);
            comboBoxSerialPorts.Name = "comboBoxSerialPorts";
            comboBoxSerialPorts.Size = new Size(82, 20);
            comboBoxSerialPorts.TabIndex = 20;
            //
            // connectButton
            //
            connectButton.Location = new Point(92, 5);
            connectButton.Name = "connectButton";
            connectButton.Size = new Size(40, 20);
            connectButton.TabIndex = 19;
            connectButton.Text = "接続";
            connectButton.UseVisualStyleBackColor = true;
            connectButton.Click += new EventHandler(ConnectButton_Click);
            //
            // label3
            //
            label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label3.AutoSize = true;
            label3.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            label3.ForeColor = Color.DeepPink;
            label3.Location = new Point(6, 706);
            label3.Name = "label3";
            label3.Size = new Size(0, 12);
            label3.TabIndex = 9;
            F1toolTip.SetToolTip(label3, "エラーメッセージです。");
            //
            // progressBar1
            //
            progressBar1.Location = new Point(7, 411);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(62, 16);
            progressBar1.TabIndex = 10;
            F1toolTip.SetToolTip(progressBar1, "処理状態を表します。");
            //
            // label1
            //
            label1.AutoSize = true;
            label1.Location = new Point(6, 432);
            label1.Name = "label1";
            label1.Size = new Size(63, 12);
            label1.TabIndex = 5;
            label1.Text = "行目\u3000/\u3000行";
            F1toolTip.SetToolTip(label1, "下記のテキストのカーソル位置を表します。\r\n※このラベルをクリックすると、カーソルが最終行に移動します。");
            label1.Click += new EventHandler(label1_Click);
            //
            // F1StopLabel
            //
            F1StopLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            F1StopLabel.AutoSize = true;
            F1StopLabel.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F1StopLabel.Image = SOLBENEX.Properties.Resources.停止;
            F1StopLabel.Location = new Point(329, 420);
            F1StopLabel.Name = "F1StopLabel";
            F1StopLabel.Size = new Size(23, 21);
            F1StopLabel.TabIndex = 11;
            F1StopLabel.Text = "S";
            F1StopLabel.Visible = false;
            F1StopLabel.Click += new EventHandler(F1StopLabel_Click);
            //
            // checkBox1
            //
            checkBox1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBox1.AutoSize = true;
            checkBox1.Enabled = false;
            checkBox1.Location = new Point(260, 402);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(88, 16);
            checkBox1.TabIndex = 39;
            checkBox1.Text = "送信後 クリア";
            checkBox1.UseVisualStyleBackColor = true;
            //
            // labelCursorPositionY
            //
            labelCursorPositionY.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCursorPositionY.AutoSize = true;
            labelCursorPositionY.BackColor = Color.Black;
            labelCursorPositionY.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelCursorPositionY.ForeColor = Color.Goldenrod;
            labelCursorPositionY.Location = new Point(4, 645);
            labelCursorPositionY.Name = "labelCursorPositionY";
            labelCursorPositionY.Size = new Size(91, 13);
            labelCursorPositionY.TabIndex = 25;
            labelCursorPositionY.Text = "Y: -------  ";
            //
            // labelCursorPositionX
            //
            labelCursorPositionX.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelCursorPositionX.AutoSize = true;
            labelCursorPositionX.BackColor = Color.Black;
            labelCursorPositionX.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelCursorPositionX.ForeColor = Color.SteelBlue;
            labelCursorPositionX.Location = new Point(4, 628);
            labelCursorPositionX.Name = "labelCursorPositionX";
            labelCursorPositionX.Size = new Size(91, 13);
            labelCursorPositionX.TabIndex = 24;
            labelCursorPositionX.Text = "X: -------  ";
            //
            // labelTotalD
            //
            labelTotalD.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelTotalD.AutoSize = true;
            labelTotalD.BackColor = Color.Black;
            labelTotalD.Font = new Font("ＭＳ ゴシック", 9F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            labelTotalD.ForeColor = Color.White;
            labelTotalD.Location = new Point(3, 664);
            labelTotalD.Name = "labelTotalD";
            labelTotalD.Size = new Size(29, 12);
            labelTotalD.TabIndex = 15;
            labelTotalD.Text = "0000";
            //
            // labelSPower
            //
            labelSPower.AutoSize = true;
            labelSPower.BackColor = Color.Black;
            labelSPower.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            labelSPower.ForeColor = Color.White;
            labelSPower.Location = new Point(3, 3);
            labelSPower.Name = "labelSPower";
            labelSPower.Size = new Size(34, 16);
            labelSPower.TabIndex = 13;
            labelSPower.Text = "S 0";
            //
            // F2labelXYZ
            //
            F2labelXYZ.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            F2labelXYZ.AutoSize = true;
            F2labelXYZ.BackColor = Color.Black;
            F2labelXYZ.Font = new Font("ＭＳ ゴシック", 11.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelXYZ.ForeColor = Color.Lime;
            F2labelXYZ.Location = new Point(1, 706);
            F2labelXYZ.Name = "F2labelXYZ";
            F2labelXYZ.Size = new Size(34, 15);
            F2labelXYZ.TabIndex = 12;
            F2labelXYZ.Text = "XYZ";
            //
            // F2labelMagentaXYZmin
            //
            F2labelMagentaXYZmin.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            F2labelMagentaXYZmin.AutoSize = true;
            F2labelMagentaXYZmin.BackColor = Color.Black;
            F2labelMagentaXYZmin.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F2labelMagentaXYZmin.ForeColor = Color.Magenta;
            F2labelMagentaXYZmin.Location = new Point(3, 693);
            F2labelMagentaXYZmin.Name = "F2labelMagentaXYZmin";
            F2labelMagentaXYZmin.Size = new Size(49, 13);
            F2labelMagentaXYZmin.TabIndex = 10;
            F2labelMagentaXYZmin.Text = "MinXYZ";
            F2labelMagentaXYZmin.Click += new EventHandler(F1labelMagentaXYZmax_Click);
            //
            // F2labelMagentaXYZmax
            //
            F2labelMagentaXYZmax.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            F2labelMagentaXYZmax.AutoSize = true;
            F2labelMagentaXYZmax.BackColor = Color.Black;
            F2labelMagentaXYZmax.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
            F2labelMagentaXYZmax.ForeColor = Color.Magenta;
            F2labelMagentaXYZmax.Location = new Point(3, 680);
            F2labelMagentaXYZmax.Name = "F2labelMagentaXYZmax";
            F2labelMagentaXYZmax.Size = new Size(49, 13);
            F2labelMagentaXYZmax.TabIndex = 11;
            F2labelMagentaXYZmax.Text = "MaxXYZ";
            F2labelMagentaXYZmax.Click += new EventHandler(F1labelMagentaXYZmax_Click);
            //
            // F2labelOFFSET
            //
            F2labelOFFSET.AutoSize = true;
            F2labelOFFSET.BackColor = Color.Black;
            F2labelOFFSET.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelOFFSET.ForeColor = Color.Yellow;
            F2labelOFFSET.Location = new Point(3, 108);
            F2labelOFFSET.Name = "F2labelOFFSET";
            F2labelOFFSET.Size = new Size(16, 16);
            F2labelOFFSET.TabIndex = 5;
            F2labelOFFSET.Text = "D";
            F2labelOFFSET.Visible = false;
            F2labelOFFSET.Click += new EventHandler(F2labelOFFSET_Click);
            //
            // F2labelToolNum
            //
            F2labelToolNum.AutoSize = true;
            F2labelToolNum.BackColor = Color.Black;
            F2labelToolNum.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelToolNum.ForeColor = Color.Lime;
            F2labelToolNum.Location = new Point(3, 87);
            F2labelToolNum.Name = "F2labelToolNum";
            F2labelToolNum.Size = new Size(16, 16);
            F2labelToolNum.TabIndex = 6;
            F2labelToolNum.Text = "T";
            F2labelToolNum.Visible = false;
            F2labelToolNum.Click += new EventHandler(F2labelOFFSET_Click);
            //
            // F2labelZ
            //
            F2labelZ.AutoSize = true;
            F2labelZ.BackColor = Color.Black;
            F2labelZ.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelZ.ForeColor = Color.Red;
            F2labelZ.Location = new Point(3, 66);
            F2labelZ.Name = "F2labelZ";
            F2labelZ.Size = new Size(52, 16);
            F2labelZ.TabIndex = 7;
            F2labelZ.Text = "Z : 0";
            //
            // F2labelY
            //
            F2labelY.AutoSize = true;
            F2labelY.BackColor = Color.Black;
            F2labelY.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelY.ForeColor = Color.Yellow;
            F2labelY.Location = new Point(3, 45);
            F2labelY.Name = "F2labelY";
            F2labelY.Size = new Size(52, 16);
            F2labelY.TabIndex = 8;
            F2labelY.Text = "Y : 0";
            //
            // F2labelX
            //
            F2labelX.AutoSize = true;
            F2labelX.BackColor = Color.Black;
            F2labelX.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, (byte)128);
            F2labelX.ForeColor = Color.DodgerBlue;
            F2labelX.Location = new Point(3, 24);
            F2labelX.Name = "F2labelX";
            F2labelX.Size = new Size(52, 16);
            F2labelX.TabIndex = 9;
            F2labelX.Text = "X : 0";
            //
            // F1timer
            //
            F1timer.Tick += new EventHandler(F1timer_Tick);
            //
            // F1toolTip
            //
            F1toolTip.AutoPopDelay = 10000;
            F1toolTip.InitialDelay = 500;
            F1toolTip.ReshowDelay = 100;
            //
            // F1FormMoveT
            //
            F1FormMoveT.Interval = 500;
            F1FormMoveT.Tick += new EventHandler(F1FormMoveT_Tick);
            //
            // Form1
            //
            AllowDrop = true;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1234, 749);
            Controls.Add(splitContainer1);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "Form1";
            Text = "LGrbl";
            FormClosing += new FormClosingEventHandler(Form1_FormClosing);
            FormClosed += new FormClosedEventHandler(Form1_FormClosed);
            Load += new EventHandler(Form1_Load);
            SizeChanged += new EventHandler(Form1_SizeChanged);
            DragDrop += new DragEventHandler(textBox1_DragDrop);
            DragEnter += new DragEventHandler(textBox1_DragEnter);
            Move += new EventHandler(Form1_Move);
            contextMenuStrip1.ResumeLayout(false);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            tabControl2.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            tabPage6.ResumeLayout(false);
            tabPage6.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panelNTouch.ResumeLayout(false);
            panelNTouch.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            groupBoxOffset.ResumeLayout(false);
            groupBoxOffset.PerformLayout();
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            groupBoxTR.ResumeLayout(false);
            groupBoxTR.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage7.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
