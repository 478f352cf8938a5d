using System;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using NAudio.Wave;

using Renci.SshNet.Sftp;
using Renci.SshNet;


using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography.X509Certificates;
using System.Linq;
using System.Security.Cryptography;

namespace RadLogProfessional
{
    public partial class RadLog : Form
    {

        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox textBox2;
        private Label label2;
        /// <summary>
        /// This and textBox9 mask their text with the system password character.
        /// </summary>
        private TextBox textBox3;
        private Label label3;
        private Button button1;
        private Button button2;
        private Label label4;
        private Label label5;
        private TextBox textBox4;
        private Label label7;
        private Label label8;
        private Label label9;
        /// <summary>
        /// Hours back to delete, from 1 to 168, as with numericUpDown4 and numericUpDown7.
        /// </summary>
        private NumericUpDown numericUpDown3;
        private Label label12;
        private Label label17;
        private Button button4;
        private Button button8;
        private Label label18;
        private NumericUpDown numericUpDown4;
        private Label label19;
        private RadioButton kitButton;
        private RadioButton gqaudioButton;
        /// <summary>
        /// Ticks every 30000 ms, which is 30 s.
        /// </summary>
        private System.Windows.Forms.Timer timer30s;
        private RadioButton gqserialButton;
        /// <summary>
        /// Pages are added in the order 1, 2, 7, 4, 5, 3, 6, 11, 10, 9, 8, so a page's index in
        /// TabPages is not its name suffix; tabPage7 (Map) sits at index 2.
        /// </summary>
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private RadioButton usbaudioButton;
        /// <summary>
        /// Starts checked and hidden, so the user cannot untick it on the form.
        /// </summary>
        private CheckBox checkBox1;
        private Label label15;
        /// <summary>
        /// Warning level defaults to 50 CPM and alert level (numericUpDown2) to 100, each from 0 to
        /// 10000.
        /// </summary>
        private NumericUpDown numericUpDown1;
        private Label label11;
        private Label label14;
        private NumericUpDown numericUpDown2;
        private Label label13;
        private TabPage tabPage5;
        private NumericUpDown numericUpDown7;
        private Label label32;
        private Label label31;
        /// <summary>
        /// CPM threshold, from 70 to 20000, default 200.
        /// </summary>
        private NumericUpDown numericUpDown8;
        private Button button12;
        /// <summary>
        /// Series are added as CPM, CPM average, µSv/hr, µSv/hr average, mR/hr, mR/hr average,
        /// Temperature and Voltage, and all start disabled. The three unit names are also the items
        /// of comboBox1, comboBox2 and comboBox3. The Y-axis strip lines are 0.0001 wide so they
        /// draw as lines, and they sit at indices 0, 1 and 2 in the order they are added.
        /// </summary>
        private Chart chart1;
        /// <summary>
        /// Hours run from 0 to 24, with minutes from 0 to 59 in numericUpDown6, for a default of 3
        /// h 30 min. Both may be zero together.
        /// </summary>
        private NumericUpDown numericUpDown5;
        private Label label26;
        private NumericUpDown numericUpDown6;
        private Label label27;
        private Label label28;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private Panel panel1;
        private Button button39;
        private Button button38;
        private TextBox textBox12;
        private Panel panel2;
        private Panel panel3;
        private Button button41;
        private Label label35;
        /// <summary>
        /// Moving-average length, from 2 to 1024 samples, default 16.
        /// </summary>
        private NumericUpDown numericUpDown12;
        private CheckBox checkBox7;
        private TabPage tabPage6;
        private CheckBox checkBox12;
        private CheckBox checkBox13;
        private Button button13;
        private CheckBox checkBox14;
        private CheckBox checkBox15;
        private TextBox textBox10;
        private CheckBox checkBox16;
        private TabPage tabPage7;
        private Button button16;
        private TabPage tabPage8;
        private TabPage tabPage9;
        private NumericUpDown numericUpDown11;
        private Label label21;
        /// <summary>
        /// Chart image size runs from 100 to 8192 pixels each way, default 640 by 480.
        /// </summary>
        private NumericUpDown numericUpDown10;
        private Label label16;
        /// <summary>
        /// No Maximum is set, so the FTP period tops out at the NumericUpDown default of 100
        /// minutes.
        /// </summary>
        private NumericUpDown numericUpDown9;
        private CheckBox checkBox5;
        private Label label22;
        private Label label23;
        private TextBox textBox5;
        private Label label29;
        private TextBox textBox9;
        private Label label25;
        private TextBox textBox8;
        private CheckBox checkBox6;
        private CheckBox checkBox9;
        private Label label41;
        private TextBox textBox11;
        private Label label33;
        /// <summary>
        /// Submission period in seconds, from 30 to 600, default 30.
        /// </summary>
        private NumericUpDown numericUpDown13;
        private Label label36;
        private CheckBox checkBox4;
        /// <summary>
        /// Seconds, from 1 to 600, default 15.
        /// </summary>
        private NumericUpDown numericUpDown14;
        private Label label39;
        private Label label37;
        private CheckBox checkBox11;
        private CheckBox checkBox8;
        private Label label38;
        private NumericUpDown numericUpDown15;
        private Label label40;
        private CheckBox checkBox17;
        private Label label34;
        private TextBox textBox13;
        private Button button14;
        private Button button11;
        private TabPage tabPage10;
        private CheckBox checkBox19;
        private ComboBox comboBox1;
        private CheckBox checkBox18;
        private Label label6;
        private RichTextBox richTextBox4;
        private Label label42;
        private Button button10;
        private Label label20;
        /// <summary>
        /// Decimal arrays are {low, mid, high, flags}; the scale sits in bits 16 to 23 of flags and
        /// the sign in bit 31. The default here is 6555 at scale 7, which is 0.0006555, stepped by
        /// 0.0001 (scale 4 is 262144).
        /// </summary>
        private NumericUpDown numericUpDown16;
        private Label label46;
        private NumericUpDown numericUpDown29;
        private CheckBox checkBox20;
        private Button button15;
        private Label label44;
        private RichTextBox richTextBox2;
        private Label label45;
        private NumericUpDown numericUpDown19;
        private Label label48;
        private NumericUpDown numericUpDown20;
        private Label label47;
        private Label label50;
        private TextBox textBox1;
        /// <summary>
        /// Dead time and minimum pulse width (numericUpDown20) run from 0.01 to 1000 ms, with
        /// defaults of 2 and 1.
        /// </summary>
        private NumericUpDown numericUpDown21;
        private CheckBox checkBox21;
        private TextBox textBox7;
        private TextBox textBox6;
        private Label label52;
        private Label label51;
        /// <summary>
        /// Latitude and longitude both run from -100000 to 100000 with eight decimals; the minimum
        /// sets the sign bit (-2147483648) in the flags word.
        /// </summary>
        private NumericUpDown numericUpDown30;
        private Label label53;
        private Label label56;
        private NumericUpDown numericUpDown23;
        private Label label55;
        /// <summary>
        /// Release defaults to 0.0001 and attack (numericUpDown23) to 0.00001; both step by
        /// 0.000001 up to 1.
        /// </summary>
        private NumericUpDown numericUpDown22;
        private Label label54;
        private Label label57;
        private Button button17;
        private Label label58;
        private TextBox textBox17;
        private CheckBox checkBox23;
        private TextBox textBox16;
        private CheckBox checkBox22;
        private Label label59;
        private Label label60;
        private Label label61;
        private TextBox textBox18;
        private CheckBox checkBox24;
        private Label label62;
        private TextBox textBox19;
        private CheckBox checkBox25;
        private CheckBox checkBox26;
        private RichTextBox richTextBox1;
        private RichTextBox richTextBox3;
        private PictureBox pictureBox2;
        private Button button6;
        private Label label30;
        private Button button19;
        private Button button21;
        private Button button20;
        private Label label43;
        private NumericUpDown numericUpDown24;
        private Label label63;
        private NumericUpDown numericUpDown28;
        private Label label72;
        private NumericUpDown numericUpDown27;
        private Label label71;
        private TextBox textBox23;
        private Label label70;
        private CheckBox checkBox31;
        private TextBox textBox22;
        private Label label69;
        private Label label68;
        private Button button45;
        private ComboBox comboBox7;
        private NumericUpDown numericUpDown26;
        private Label label67;
        private NumericUpDown numericUpDown25;
        private Label label66;
        private CheckBox checkBox28;
        private TextBox textBox21;
        private TextBox textBox20;
        private Label label65;
        private Label label64;
        private CheckBox checkBox27;
        private Label label75;
        private TextBox textBox24;
        private Label label74;
        private Label label73;
        private Label label76;
        private ComboBox comboBox9;
        private TabPage tabPage11;
        private ComboBox comboBox2;
        private Button button18;
        private Label label77;
        private CheckBox checkBox33;
        private CheckBox checkBox32;
        private Button button32;
        private Button button31;
        private Button button30;
        private Button button29;
        private Button button28;
        private Button button27;
        private Button button26;
        private Button button25;
        private Button button24;
        private Button button23;
        private Button button36;
        private ComboBox comboBox8;
        private Button button33;
        private Button button34;
        private Button button35;
        private Button button22;
        private ComboBox comboBox4;
        private Label label78;
        private CheckBox checkBox34;
        private Label label80;
        private CheckBox checkBox29;
        private Label label79;
        private PictureBox pictureBox3;
        private RadioButton radioButton3;
        private RadioButton radioButton2;
        private RadioButton radioButton1;
        private ComboBox comboBox11;
        private Button button47;
        private ComboBox comboBox10;
        private ToolStripMenuItem saveGraphAsToolStripMenuItem;
        private NumericUpDown numericUpDown18;
        private NumericUpDown numericUpDown17;
        /// <summary>
        /// SuppressExceptions is set, so non-critical chart exceptions are not thrown.
        /// </summary>
        private Chart chart2;
        private ToolStripMenuItem clearGraphDataToolStripMenuItem;
        private ToolStripMenuItem exportCPMDataToolStripMenuItem;
        private ToolStripMenuItem exportMovingAverageDataToolStripMenuItem1;
        private ColorDialog colorDialog1;
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Declared as ProgressBar, but this field and progressBar2 are assigned a NewProgressBar,
        /// so members only that type has need a cast.
        /// </summary>
        private ProgressBar progressBar1;
        private ProgressBar progressBar2;
        private ComboBox comboBox3;
        private TreeView treeView1;
        private TreeView treeView2;
        private Label label49;
        private Button button43;
        private ComboBox comboBox5;
        private RadioButton audioButton;
        private ComboBox comboBox6;
        /// <summary>
        /// No Interval is set, so this timer and timerLog keep the Windows Forms default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer timerLED;
        private NotifyIcon notifyIcon1;
        /// <summary>
        /// Starts at 300000 ms (5 minutes), matching the default of numericUpDown9.
        /// </summary>
        private System.Windows.Forms.Timer timerFTP;
        /// <summary>
        /// Starts at 15000 ms (15 s), matching the default of numericUpDown14.
        /// </summary>
        private System.Windows.Forms.Timer timerSerialAudio;
        private System.Windows.Forms.Timer timerLog;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem exportGraphToolStripMenuItem;
        private ToolStripMenuItem exportDataToolStripMenuItem;
        private ToolStripMenuItem exportMovingAverageDataToolStripMenuItem;
        private ToolStripMenuItem deleteLogNodeToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip3;
        private ToolStripMenuItem exportLogToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip4;
        private ToolStripMenuItem exportGraphAsImageToolStripMenuItem;
        private ToolStripMenuItem exportCPMDataToolStripMenuItem1;
        private ToolStripMenuItem exportMovingAverageDataToolStripMenuItem2;
        private ContextMenuStrip contextMenuStrip5;
        private ToolStripMenuItem exportLogToolStripMenuItem1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        /// <summary>
        /// 3600000 ms, which is one hour.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        private ContextMenuStrip contextMenuStrip6;
        private ToolStripMenuItem exportGraphAsImageToolStripMenuItem1;
        private ToolStripMenuItem clearLongTermTrendDataToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip7;
        private ToolStripMenuItem exportGraphAsImageToolStripMenuItem2;
        private ToolStripMenuItem exportDataToolStripMenuItem1;
        private ContextMenuStrip contextMenuStrip8;
        private ToolStripMenuItem clearTrendReportSummaryToolStripMenuItem;
        private ToolStripMenuItem exportTrendReportSummaryToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip9;
        private ToolStripMenuItem exportMessageLogToolStripMenuItem;
        private ToolStripMenuItem clearMessageLogToolStripMenuItem;
        private ToolStripMenuItem deleteDatapointOnSharedToolStripMenuItem;
        private ToolStripMenuItem moveThisDataToMainGraphToolStripMenuItem;
        private ToolStripMenuItem copyDataToSharedDataToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip10;
        private ToolStripMenuItem exportGraphAsImageToolStripMenuItem3;
        private ToolStripMenuItem exportMeanDataToolStripMenuItem;
        private ToolStripMenuItem exportMaximumDataToolStripMenuItem;
        private ToolStripMenuItem exportMinimumDataToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip11;
        private ToolStripMenuItem exportTrendSummaryToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip12;
        private ToolStripMenuItem exportTrendReportToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip13;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem exportDataToolStripMenuItem2;
        private ToolStripMenuItem exportMeanDataToolStripMenuItem1;
        private ToolStripMenuItem exportMaximumDataToolStripMenuItem1;
        private ToolStripMenuItem exportMinimumDataToolStripMenuItem1;
        private ContextMenuStrip contextMenuStrip14;
        private ToolStripMenuItem exportGraphAsImageToolStripMenuItem4;
        private ToolStripMenuItem saveAmplitudeDataToolStripMenuItem;
        private ToolStripMenuItem exportCoincidenceLogToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip15;
        private ContextMenuStrip contextMenuStrip16;
        private ToolStripMenuItem clearCoincidenceLogToolStripMenuItem;
        private ToolStripMenuItem exportCoincidenceLogToolStripMenuItem1;
        private ContextMenuStrip contextMenuStrip17;
        private ToolStripMenuItem exportNotesAsToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip18;
        private ToolStripMenuItem exportSynopsisAsToolStripMenuItem;
        private Button button40;
        private Label label82;
        private Label label10;
        private CheckBox checkBox30;
        private Button button37;
        private CheckBox checkBox10;
        private ContextMenuStrip contextMenuStrip1;
        private Label label84;
        private Label label83;
        private Label label81;
        private CheckBox checkBox35;
        private Label label24;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private Button button42;
        private ToolStripMenuItem clearLogToolStripMenuItem;
        private FontDialog fontDialog1;
        private PictureBox pictureBox1;
        private Label label85;
        private Label label86;

        /// <summary>
        /// Every BeginInit and SuspendLayout near the top is matched by an EndInit or ResumeLayout
        /// near the bottom. Between BeginInit and EndInit a NumericUpDown does not check Value
        /// against Minimum and Maximum, so the order those three are set in does not matter. Images
        /// and the About text are loaded from resources by keys such as "button36.Image", which
        /// must keep matching the control names.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadLog));
            ChartArea chartArea1 = new ChartArea();
            StripLine stripLine1 = new StripLine();
            StripLine stripLine2 = new StripLine();
            StripLine stripLine3 = new StripLine();
            Legend legend1 = new Legend();
            Series series1 = new Series();
            Series series2 = new Series();
            Series series3 = new Series();
            Series series4 = new Series();
            Series series5 = new Series();
            Series series6 = new Series();
            Series series7 = new Series();
            Series series8 = new Series();
            Title title1 = new Title();
            Title title2 = new Title();
            ChartArea chartArea2 = new ChartArea();
            Legend legend2 = new Legend();
            Series series9 = new Series();
            label1 = new Label();
            textBox2 = new TextBox();
            label2 = new Label();
            textBox3 = new TextBox();
            label3 = new Label();
            button1 = new Button();
            button2 = new Button();
            label4 = new Label();
            label5 = new Label();
            textBox4 = new TextBox();
            label7 = new Label();
            label8 = new Label();
            label9 = new Label();
            numericUpDown3 = new NumericUpDown();
            label12 = new Label();
            label17 = new Label();
            button4 = new Button();
            button8 = new Button();
            label18 = new Label();
            numericUpDown4 = new NumericUpDown();
            label19 = new Label();
            kitButton = new RadioButton();
            gqaudioButton = new RadioButton();
            timer30s = new System.Windows.Forms.Timer(components);
            gqserialButton = new RadioButton();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            button36 = new Button();
            comboBox8 = new ComboBox();
            label77 = new Label();
            checkBox33 = new CheckBox();
            checkBox26 = new CheckBox();
            comboBox6 = new ComboBox();
            label57 = new Label();
            label49 = new Label();
            button43 = new Button();
            comboBox5 = new ComboBox();
            audioButton = new RadioButton();
            button40 = new Button();
            button33 = new Button();
            button34 = new Button();
            button35 = new Button();
            button22 = new Button();
            comboBox4 = new ComboBox();
            textBox13 = new TextBox();
            label34 = new Label();
            checkBox17 = new CheckBox();
            checkBox11 = new CheckBox();
            checkBox8 = new CheckBox();
            label38 = new Label();
            numericUpDown14 = new NumericUpDown();
            label39 = new Label();
            label37 = new Label();
            numericUpDown13 = new NumericUpDown();
            label36 = new Label();
            checkBox4 = new CheckBox();
            checkBox3 = new CheckBox();
            checkBox2 = new CheckBox();
            usbaudioButton = new RadioButton();
            tabPage2 = new TabPage();
            label82 = new Label();
            label53 = new Label();
            textBox7 = new TextBox();
            textBox6 = new TextBox();
            label52 = new Label();
            label51 = new Label();
            numericUpDown30 = new NumericUpDown();
            numericUpDown29 = new NumericUpDown();
            label20 = new Label();
            label14 = new Label();
            numericUpDown16 = new NumericUpDown();
            label13 = new Label();
            numericUpDown2 = new NumericUpDown();
            label11 = new Label();
            numericUpDown1 = new NumericUpDown();
            label10 = new Label();
            checkBox30 = new CheckBox();
            button37 = new Button();
            checkBox10 = new CheckBox();
            numericUpDown15 = new NumericUpDown();
            label40 = new Label();
            label33 = new Label();
            numericUpDown8 = new NumericUpDown();
            button12 = new Button();
            label31 = new Label();
            numericUpDown7 = new NumericUpDown();
            label32 = new Label();
            checkBox1 = new CheckBox();
            tabPage7 = new TabPage();
            button16 = new Button();
            button13 = new Button();
            tabPage4 = new TabPage();
            label26 = new Label();
            button32 = new Button();
            button31 = new Button();
            button30 = new Button();
            button29 = new Button();
            button28 = new Button();
            button27 = new Button();
            button26 = new Button();
            button25 = new Button();
            button24 = new Button();
            button23 = new Button();
            checkBox19 = new CheckBox();
            comboBox1 = new ComboBox();
            checkBox16 = new CheckBox();
            checkBox15 = new CheckBox();
            textBox10 = new TextBox();
            checkBox14 = new CheckBox();
            checkBox13 = new CheckBox();
            checkBox12 = new CheckBox();
            checkBox7 = new CheckBox();
            label35 = new Label();
            numericUpDown12 = new NumericUpDown();
            label28 = new Label();
            numericUpDown6 = new NumericUpDown();
            label27 = new Label();
            numericUpDown5 = new NumericUpDown();
            panel1 = new Panel();
            numericUpDown18 = new NumericUpDown();
            numericUpDown17 = new NumericUpDown();
            button39 = new Button();
            button38 = new Button();
            textBox12 = new TextBox();
            panel2 = new Panel();
            panel3 = new Panel();
            button41 = new Button();
            chart1 = new Chart();
            contextMenuStrip1 = new ContextMenuStrip(components);
            saveGraphAsToolStripMenuItem = new ToolStripMenuItem();
            clearGraphDataToolStripMenuItem = new ToolStripMenuItem();
            exportCPMDataToolStripMenuItem = new ToolStripMenuItem();
            exportMovingAverageDataToolStripMenuItem1 = new ToolStripMenuItem();
            tabPage5 = new TabPage();
            label84 = new Label();
            label83 = new Label();
            label81 = new Label();
            checkBox35 = new CheckBox();
            checkBox32 = new CheckBox();
            label62 = new Label();
            textBox19 = new TextBox();
            checkBox25 = new CheckBox();
            label61 = new Label();
            textBox18 = new TextBox();
            checkBox24 = new CheckBox();
            label60 = new Label();
            label59 = new Label();
            label58 = new Label();
            textBox17 = new TextBox();
            checkBox23 = new CheckBox();
            textBox16 = new TextBox();
            checkBox22 = new CheckBox();
            button17 = new Button();
            label50 = new Label();
            textBox1 = new TextBox();
            label46 = new Label();
            label24 = new Label();
            checkBox18 = new CheckBox();
            label6 = new Label();
            richTextBox4 = new RichTextBox();
            label42 = new Label();
            button10 = new Button();
            label41 = new Label();
            textBox11 = new TextBox();
            checkBox9 = new CheckBox();
            checkBox6 = new CheckBox();
            label29 = new Label();
            textBox9 = new TextBox();
            label25 = new Label();
            textBox8 = new TextBox();
            label23 = new Label();
            textBox5 = new TextBox();
            label22 = new Label();
            numericUpDown11 = new NumericUpDown();
            label21 = new Label();
            numericUpDown10 = new NumericUpDown();
            label16 = new Label();
            label15 = new Label();
            numericUpDown9 = new NumericUpDown();
            checkBox5 = new CheckBox();
            tabPage3 = new TabPage();
            splitContainer1 = new SplitContainer();
            comboBox3 = new ComboBox();
            treeView1 = new TreeView();
            tabPage6 = new TabPage();
            splitContainer2 = new SplitContainer();
            comboBox2 = new ComboBox();
            button18 = new Button();
            treeView2 = new TreeView();
            tabPage11 = new TabPage();
            numericUpDown24 = new NumericUpDown();
            label63 = new Label();
            label56 = new Label();
            numericUpDown23 = new NumericUpDown();
            label55 = new Label();
            numericUpDown22 = new NumericUpDown();
            label54 = new Label();
            checkBox21 = new CheckBox();
            checkBox20 = new CheckBox();
            chart2 = new Chart();
            numericUpDown21 = new NumericUpDown();
            label48 = new Label();
            numericUpDown20 = new NumericUpDown();
            label47 = new Label();
            numericUpDown19 = new NumericUpDown();
            label45 = new Label();
            tabPage10 = new TabPage();
            label80 = new Label();
            checkBox29 = new CheckBox();
            label79 = new Label();
            pictureBox3 = new PictureBox();
            radioButton3 = new RadioButton();
            radioButton2 = new RadioButton();
            radioButton1 = new RadioButton();
            comboBox11 = new ComboBox();
            button47 = new Button();
            comboBox10 = new ComboBox();
            label78 = new Label();
            checkBox34 = new CheckBox();
            comboBox9 = new ComboBox();
            label76 = new Label();
            label75 = new Label();
            textBox24 = new TextBox();
            label74 = new Label();
            label73 = new Label();
            numericUpDown28 = new NumericUpDown();
            label72 = new Label();
            numericUpDown27 = new NumericUpDown();
            label71 = new Label();
            textBox23 = new TextBox();
            label70 = new Label();
            checkBox31 = new CheckBox();
            textBox22 = new TextBox();
            label69 = new Label();
            label68 = new Label();
            button45 = new Button();
            comboBox7 = new ComboBox();
            numericUpDown26 = new NumericUpDown();
            label67 = new Label();
            numericUpDown25 = new NumericUpDown();
            label66 = new Label();
            checkBox28 = new CheckBox();
            textBox21 = new TextBox();
            textBox20 = new TextBox();
            label65 = new Label();
            label64 = new Label();
            checkBox27 = new CheckBox();
            tabPage9 = new TabPage();
            button42 = new Button();
            button21 = new Button();
            button20 = new Button();
            button19 = new Button();
            label44 = new Label();
            richTextBox2 = new RichTextBox();
            button15 = new Button();
            button14 = new Button();
            button11 = new Button();
            tabPage8 = new TabPage();
            label43 = new Label();
            richTextBox1 = new RichTextBox();
            richTextBox3 = new RichTextBox();
            pictureBox2 = new PictureBox();
            button6 = new Button();
            label30 = new Label();
            timerLED = new System.Windows.Forms.Timer(components);
            notifyIcon1 = new NotifyIcon(components);
            timerFTP = new System.Windows.Forms.Timer(components);
            timerSerialAudio = new System.Windows.Forms.Timer(components);
            timerLog = new System.Windows.Forms.Timer(components);
            contextMenuStrip2 = new ContextMenuStrip(components);
            exportGraphToolStripMenuItem = new ToolStripMenuItem();
            exportDataToolStripMenuItem = new ToolStripMenuItem();
            exportMovingAverageDataToolStripMenuItem = new ToolStripMenuItem();
            deleteLogNodeToolStripMenuItem = new ToolStripMenuItem();
            moveThisDataToMainGraphToolStripMenuItem = new ToolStripMenuItem();
            copyDataToSharedDataToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip3 = new ContextMenuStrip(components);
            exportLogToolStripMenuItem = new ToolStripMenuItem();
            clearLogToolStripMenuItem = new ToolStripMenuItem();
            refreshTimer = new System.Windows.Forms.Timer(components);
            contextMenuStrip4 = new ContextMenuStrip(components);
            exportGraphAsImageToolStripMenuItem = new ToolStripMenuItem();
            exportCPMDataToolStripMenuItem1 = new ToolStripMenuItem();
            exportMovingAverageDataToolStripMenuItem2 = new ToolStripMenuItem();
            deleteDatapointOnSharedToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip5 = new ContextMenuStrip(components);
            exportLogToolStripMenuItem1 = new ToolStripMenuItem();
            statusStrip1 = new StatusStrip();
            toolStripStatusLabel1 = new ToolStripStatusLabel();
            toolStripStatusLabel2 = new ToolStripStatusLabel();
            toolStripStatusLabel3 = new ToolStripStatusLabel();
            colorDialog1 = new ColorDialog();
            openFileDialog1 = new OpenFileDialog();
            fontDialog1 = new FontDialog();
            contextMenuStrip6 = new ContextMenuStrip(components);
            exportGraphAsImageToolStripMenuItem1 = new ToolStripMenuItem();
            exportMeanDataToolStripMenuItem = new ToolStripMenuItem();
            exportMaximumDataToolStripMenuItem = new ToolStripMenuItem();
            exportMinimumDataToolStripMenuItem = new ToolStripMenuItem();
            clearLongTermTrendDataToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip7 = new ContextMenuStrip(components);
            exportGraphAsImageToolStripMenuItem2 = new ToolStripMenuItem();
            exportDataToolStripMenuItem1 = new ToolStripMenuItem();
            contextMenuStrip8 = new ContextMenuStrip(components);
            exportTrendReportSummaryToolStripMenuItem = new ToolStripMenuItem();
            clearTrendReportSummaryToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip9 = new ContextMenuStrip(components);
            exportMessageLogToolStripMenuItem = new ToolStripMenuItem();
            clearMessageLogToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip10 = new ContextMenuStrip(components);
            exportGraphAsImageToolStripMenuItem3 = new ToolStripMenuItem();
            exportMeanDataToolStripMenuItem1 = new ToolStripMenuItem();
            exportMaximumDataToolStripMenuItem1 = new ToolStripMenuItem();
            exportMinimumDataToolStripMenuItem1 = new ToolStripMenuItem();
            contextMenuStrip11 = new ContextMenuStrip(components);
            exportTrendSummaryToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip12 = new ContextMenuStrip(components);
            exportTrendReportToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip13 = new ContextMenuStrip(components);
            toolStripMenuItem1 = new ToolStripMenuItem();
            exportDataToolStripMenuItem2 = new ToolStripMenuItem();
            contextMenuStrip14 = new ContextMenuStrip(components);
            exportGraphAsImageToolStripMenuItem4 = new ToolStripMenuItem();
            saveAmplitudeDataToolStripMenuItem = new ToolStripMenuItem();
            pictureBox1 = new PictureBox();
            contextMenuStrip15 = new ContextMenuStrip(components);
            exportCoincidenceLogToolStripMenuItem = new ToolStripMenuItem();
            clearCoincidenceLogToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip16 = new ContextMenuStrip(components);
            exportCoincidenceLogToolStripMenuItem1 = new ToolStripMenuItem();
            contextMenuStrip17 = new ContextMenuStrip(components);
            exportNotesAsToolStripMenuItem = new ToolStripMenuItem();
            contextMenuStrip18 = new ContextMenuStrip(components);
            exportSynopsisAsToolStripMenuItem = new ToolStripMenuItem();
            progressBar2 = new NewProgressBar();
            progressBar1 = new NewProgressBar();
            label85 = new Label();
            label86 = new Label();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown4)).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown13)).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown7)).BeginInit();
            tabPage7.SuspendLayout();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown5)).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown17)).BeginInit();
            panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(chart1)).BeginInit();
            contextMenuStrip1.SuspendLayout();
            tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown9)).BeginInit();
            tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.SuspendLayout();
            tabPage6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.SuspendLayout();
            tabPage11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(chart2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown19)).BeginInit();
            tabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown25)).BeginInit();
            tabPage9.SuspendLayout();
            tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            contextMenuStrip2.SuspendLayout();
            contextMenuStrip3.SuspendLayout();
            contextMenuStrip4.SuspendLayout();
            contextMenuStrip5.SuspendLayout();
            statusStrip1.SuspendLayout();
            contextMenuStrip6.SuspendLayout();
            contextMenuStrip7.SuspendLayout();
            contextMenuStrip8.SuspendLayout();
            contextMenuStrip9.SuspendLayout();
            contextMenuStrip10.SuspendLayout();
            contextMenuStrip11.SuspendLayout();
            contextMenuStrip12.SuspendLayout();
            contextMenuStrip13.SuspendLayout();
            contextMenuStrip14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            contextMenuStrip15.SuspendLayout();
            contextMenuStrip16.SuspendLayout();
            contextMenuStrip17.SuspendLayout();
            contextMenuStrip18.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(18, 11);
            label1.Name = "label1";
            label1.Size = new Size(52, 13);
            label1.TabIndex = 0;
            label1.Text = "COM port";
            // 
            // textBox2
            // 
            textBox2.Location = new Point(77, 28);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(89, 20);
            textBox2.TabIndex = 3;
            textBox2.TextChanged += new EventHandler(textBox2_TextChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(41, 30);
            label2.Name = "label2";
            label2.Size = new Size(29, 13);
            label2.TabIndex = 2;
            label2.Text = "User";
            // 
            // textBox3
            // 
            textBox3.Location = new Point(77, 54);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(89, 20);
            textBox3.TabIndex = 5;
            textBox3.UseSystemPasswordChar = true;
            textBox3.TextChanged += new EventHandler(textBox3_TextChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(18, 58);
            label3.Name = "label3";
            label3.Size = new Size(53, 13);
            label3.TabIndex = 4;
            label3.Text = "Password";
            // 
            // button1
            // 
            button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button1.Location = new Point(686, 443);
            button1.Name = "button1";
            button1.Size = new Size(77, 23);
            button1.TabIndex = 6;
            button1.Text = "Start";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button2.Location = new Point(686, 468);
            button2.Name = "button2";
            button2.Size = new Size(77, 23);
            button2.TabIndex = 7;
            button2.Text = "Stop";
            button2.UseVisualStyleBackColor = true;
            button2.Click += new EventHandler(button2_Click);
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label4.AutoSize = true;
            label4.Location = new Point(20, 448);
            label4.Name = "label4";
            label4.Size = new Size(65, 13);
            label4.TabIndex = 8;
            label4.Text = "Last reading";
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.Location = new Point(269, 442);
            label5.Name = "label5";
            label5.Size = new Size(0, 24);
            label5.TabIndex = 9;
            // 
            // textBox4
            // 
            textBox4.Location = new Point(77, 33);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(89, 20);
            textBox4.TabIndex = 12;
            textBox4.Text = "9600";
            textBox4.TextChanged += new EventHandler(textBox4_TextChanged);
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(32, 36);
            label7.Name = "label7";
            label7.Size = new Size(38, 13);
            label7.TabIndex = 11;
            label7.Text = "Speed";
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label8.Location = new Point(269, 465);
            label8.Name = "label8";
            label8.Size = new Size(0, 24);
            label8.TabIndex = 14;
            // 
            // label9
            // 
            label9.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label9.AutoSize = true;
            label9.Location = new Point(4, 472);
            label9.Name = "label9";
            label9.Size = new Size(81, 13);
            label9.TabIndex = 13;
            label9.Text = "Last submission";
            // 
            // numericUpDown3
            // 
            numericUpDown3.Location = new Point(299, 161);
            numericUpDown3.Maximum = new decimal(new int[] { 168, 0, 0, 0 });
            numericUpDown3.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown3.Name = "numericUpDown3";
            numericUpDown3.Size = new Size(45, 20);
            numericUpDown3.TabIndex = 37;
            numericUpDown3.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(200, 165);
            label12.Name = "label12";
            label12.Size = new Size(96, 13);
            label12.TabIndex = 36;
            label12.Text = "Delete data for last";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(348, 164);
            label17.Name = "label17";
            label17.Size = new Size(28, 13);
            label17.TabIndex = 38;
            label17.Text = "hour";
            // 
            // button4
            // 
            button4.Location = new Point(382, 159);
            button4.Name = "button4";
            button4.Size = new Size(53, 22);
            button4.TabIndex = 39;
            button4.Text = "Delete";
            button4.UseVisualStyleBackColor = true;
            button4.Click += new EventHandler(button4_Click);
            // 
            // button8
            // 
            button8.Location = new Point(382, 185);
            button8.Name = "button8";
            button8.Size = new Size(53, 22);
            button8.TabIndex = 43;
            button8.Text = "Delete";
            button8.UseVisualStyleBackColor = true;
            button8.Click += new EventHandler(button8_Click);
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(348, 189);
            label18.Name = "label18";
            label18.Size = new Size(28, 13);
            label18.TabIndex = 42;
            label18.Text = "hour";
            // 
            // numericUpDown4
            // 
            numericUpDown4.Location = new Point(299, 186);
            numericUpDown4.Maximum = new decimal(new int[] { 168, 0, 0, 0 });
            numericUpDown4.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown4.Name = "numericUpDown4";
            numericUpDown4.Size = new Size(45, 20);
            numericUpDown4.TabIndex = 41;
            numericUpDown4.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(196, 189);
            label19.Name = "label19";
            label19.Size = new Size(100, 13);
            label19.TabIndex = 40;
            label19.Text = "Delete alerts for last";
            // 
            // kitButton
            // 
            kitButton.AutoSize = true;
            kitButton.Checked = true;
            kitButton.Location = new Point(6, 72);
            kitButton.Name = "kitButton";
            kitButton.Size = new Size(180, 17);
            kitButton.TabIndex = 44;
            kitButton.TabStop = true;
            kitButton.Text = "Kit with USB/TTL serial interface";
            kitButton.UseVisualStyleBackColor = true;
            kitButton.CheckedChanged += new EventHandler(kitButton_CheckedChanged);
            // 
            // gqaudioButton
            // 
            gqaudioButton.AutoSize = true;
            gqaudioButton.Location = new Point(6, 116);
            gqaudioButton.Name = "gqaudioButton";
            gqaudioButton.Size = new Size(172, 17);
            gqaudioButton.TabIndex = 45;
            gqaudioButton.Text = "GQ GMC USB serial-audio lead";
            gqaudioButton.UseVisualStyleBackColor = true;
            gqaudioButton.CheckedChanged += new EventHandler(gqaudioButton_CheckedChanged);
            // 
            // timer30s
            // 
            timer30s.Interval = 30000;
            timer30s.Tick += new EventHandler(timer30s_Tick);
            // 
            // gqserialButton
            // 
            gqserialButton.AutoSize = true;
            gqserialButton.Location = new Point(6, 135);
            gqserialButton.Name = "gqserialButton";
            gqserialButton.Size = new Size(143, 17);
            gqserialButton.TabIndex = 46;
            gqserialButton.Text = "GQ GMC USB serial lead";
            gqserialButton.UseVisualStyleBackColor = true;
            gqserialButton.CheckedChanged += new EventHandler(gqserialButton_CheckedChanged);
            // 
            // tabControl1
            // 
            tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage7);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage6);
            tabControl1.Controls.Add(tabPage11);
            tabControl1.Controls.Add(tabPage10);
            tabControl1.Controls.Add(tabPage9);
            tabControl1.Controls.Add(tabPage8);
            tabControl1.Location = new Point(5, 4);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(759, 437);
            tabControl1.TabIndex = 50;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(button36);
            tabPage1.Controls.Add(comboBox8);
            tabPage1.Controls.Add(label77);
            tabPage1.Controls.Add(checkBox33);
            tabPage1.Controls.Add(checkBox26);
            tabPage1.Controls.Add(comboBox6);
            tabPage1.Controls.Add(label57);
            tabPage1.Controls.Add(label49);
            tabPage1.Controls.Add(button43);
            tabPage1.Controls.Add(comboBox5);
            tabPage1.Controls.Add(audioButton);
            tabPage1.Controls.Add(button40);
            tabPage1.Controls.Add(button33);
            tabPage1.Controls.Add(button34);
            tabPage1.Controls.Add(button35);
            tabPage1.Controls.Add(button22);
            tabPage1.Controls.Add(comboBox4);
            tabPage1.Controls.Add(textBox13);
            tabPage1.Controls.Add(label34);
            tabPage1.Controls.Add(checkBox17);
            tabPage1.Controls.Add(checkBox11);
            tabPage1.Controls.Add(checkBox8);
            tabPage1.Controls.Add(label38);
            tabPage1.Controls.Add(numericUpDown14);
            tabPage1.Controls.Add(label39);
            tabPage1.Controls.Add(label37);
            tabPage1.Controls.Add(numericUpDown13);
            tabPage1.Controls.Add(label36);
            tabPage1.Controls.Add(checkBox4);
            tabPage1.Controls.Add(checkBox3);
            tabPage1.Controls.Add(checkBox2);
            tabPage1.Controls.Add(usbaudioButton);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(kitButton);
            tabPage1.Controls.Add(gqaudioButton);
            tabPage1.Controls.Add(textBox4);
            tabPage1.Controls.Add(label7);
            tabPage1.Controls.Add(gqserialButton);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(751, 411);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Settings";
            tabPage1.UseVisualStyleBackColor = true;
            tabPage1.Click += new EventHandler(tabPage1_Click);
            // 
            // button36
            // 
            button36.Image = (Image)resources.GetObject("button36.Image");
            button36.Location = new Point(464, 176);
            button36.Name = "button36";
            button36.Size = new Size(23, 23);
            button36.TabIndex = 92;
            button36.UseVisualStyleBackColor = false;
            button36.Click += new EventHandler(button36_Click);
            // 
            // comboBox8
            // 
            comboBox8.FormattingEnabled = true;
            comboBox8.Location = new Point(370, 177);
            comboBox8.Name = "comboBox8";
            comboBox8.Size = new Size(89, 21);
            comboBox8.TabIndex = 91;
            comboBox8.SelectedIndexChanged += new EventHandler(comboBox8_SelectedIndexChanged);
            // 
            // label77
            // 
            label77.AutoSize = true;
            label77.Location = new Point(311, 182);
            label77.Name = "label77";
            label77.Size = new Size(52, 13);
            label77.TabIndex = 90;
            label77.Text = "COM port";
            // 
            // checkBox33
            // 
            checkBox33.AutoSize = true;
            checkBox33.Location = new Point(246, 181);
            checkBox33.Name = "checkBox33";
            checkBox33.Size = new Size(70, 17);
            checkBox33.TabIndex = 89;
            checkBox33.Text = "Use GPS";
            checkBox33.UseVisualStyleBackColor = true;
            checkBox33.CheckedChanged += new EventHandler(checkBox33_CheckedChanged);
            // 
            // checkBox26
            // 
            checkBox26.AutoSize = true;
            checkBox26.Location = new Point(246, 145);
            checkBox26.Name = "checkBox26";
            checkBox26.Size = new Size(328, 17);
            checkBox26.TabIndex = 88;
            checkBox26.Text = "Coincidence mode. Requires two counters on L and R channels";
            checkBox26.UseVisualStyleBackColor = true;
            checkBox26.Visible = false;
            checkBox26.CheckedChanged += new EventHandler(checkBox26_CheckedChanged);
            // 
            // comboBox6
            // 
            comboBox6.FormattingEnabled = true;
            comboBox6.Items.AddRange(new object[] { "MyGeiger, BroHogan, NetIO", "MightyOhm" });
            comboBox6.Location = new Point(67, 91);
            comboBox6.Name = "comboBox6";
            comboBox6.Size = new Size(165, 21);
            comboBox6.TabIndex = 87;
            comboBox6.SelectedIndexChanged += new EventHandler(comboBox6_SelectedIndexChanged);
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Location = new Point(22, 94);
            label57.Name = "label57";
            label57.Size = new Size(39, 13);
            label57.TabIndex = 86;
            label57.Text = "Format";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Location = new Point(501, 120);
            label49.Name = "label49";
            label49.Size = new Size(153, 13);
            label49.TabIndex = 85;
            label49.Text = "See audio tab for more settings";
            // 
            // button43
            // 
            button43.Image = (Image)resources.GetObject("button43.Image");
            button43.Location = new Point(464, 115);
            button43.Name = "button43";
            button43.Size = new Size(23, 23);
            button43.TabIndex = 84;
            button43.UseVisualStyleBackColor = false;
            button43.Click += new EventHandler(button43_Click);
            // 
            // comboBox5
            // 
            comboBox5.FormattingEnabled = true;
            comboBox5.Location = new Point(244, 116);
            comboBox5.Name = "comboBox5";
            comboBox5.Size = new Size(215, 21);
            comboBox5.TabIndex = 83;
            comboBox5.SelectedIndexChanged += new EventHandler(comboBox5_SelectedIndexChanged);
            // 
            // audioButton
            // 
            audioButton.AutoSize = true;
            audioButton.Location = new Point(246, 93);
            audioButton.Name = "audioButton";
            audioButton.Size = new Size(96, 17);
            audioButton.TabIndex = 82;
            audioButton.Text = "Audio interface";
            audioButton.UseVisualStyleBackColor = true;
            audioButton.CheckedChanged += new EventHandler(audioButton_CheckedChanged);
            // 
            // button40
            // 
            button40.BackColor = Color.Transparent;
            button40.Location = new Point(135, 300);
            button40.Name = "button40";
            button40.Size = new Size(17, 22);
            button40.TabIndex = 81;
            button40.Text = "?";
            button40.UseVisualStyleBackColor = false;
            button40.Click += new EventHandler(button40_Click);
            // 
            // button33
            // 
            button33.Location = new Point(243, 59);
            button33.Name = "button33";
            button33.Size = new Size(243, 23);
            button33.TabIndex = 80;
            button33.Text = "Reset to default settings";
            button33.UseVisualStyleBackColor = true;
            button33.Click += new EventHandler(button33_Click);
            // 
            // button34
            // 
            button34.Location = new Point(243, 33);
            button34.Name = "button34";
            button34.Size = new Size(243, 23);
            button34.TabIndex = 79;
            button34.Text = "Save settings to file";
            button34.UseVisualStyleBackColor = true;
            button34.Click += new EventHandler(button34_Click);
            // 
            // button35
            // 
            button35.Location = new Point(243, 7);
            button35.Name = "button35";
            button35.Size = new Size(243, 23);
            button35.TabIndex = 78;
            button35.Text = "Load settings from file";
            button35.UseVisualStyleBackColor = true;
            button35.Click += new EventHandler(button35_Click);
            // 
            // button22
            // 
            button22.Image = (Image)resources.GetObject("button22.Image");
            button22.Location = new Point(171, 6);
            button22.Name = "button22";
            button22.Size = new Size(23, 23);
            button22.TabIndex = 77;
            button22.UseVisualStyleBackColor = false;
            button22.Click += new EventHandler(button22_Click);
            // 
            // comboBox4
            // 
            comboBox4.FormattingEnabled = true;
            comboBox4.Location = new Point(77, 7);
            comboBox4.Name = "comboBox4";
            comboBox4.Size = new Size(89, 21);
            comboBox4.TabIndex = 76;
            comboBox4.SelectedIndexChanged += new EventHandler(comboBox4_SelectedIndexChanged);
            // 
            // textBox13
            // 
            textBox13.Location = new Point(155, 301);
            textBox13.Name = "textBox13";
            textBox13.Size = new Size(331, 20);
            textBox13.TabIndex = 74;
            textBox13.TextChanged += new EventHandler(textBox13_TextChanged);
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Location = new Point(7, 305);
            label34.Name = "label34";
            label34.Size = new Size(125, 13);
            label34.TabIndex = 73;
            label34.Text = "Numerical readout format";
            // 
            // checkBox17
            // 
            checkBox17.AutoSize = true;
            checkBox17.Location = new Point(7, 236);
            checkBox17.Name = "checkBox17";
            checkBox17.Size = new Size(152, 17);
            checkBox17.TabIndex = 72;
            checkBox17.Text = "Start when Windows starts";
            checkBox17.UseVisualStyleBackColor = true;
            checkBox17.CheckedChanged += new EventHandler(checkBox17_CheckedChanged);
            // 
            // checkBox11
            // 
            checkBox11.AutoSize = true;
            checkBox11.Location = new Point(246, 274);
            checkBox11.Name = "checkBox11";
            checkBox11.Size = new Size(401, 17);
            checkBox11.TabIndex = 71;
            checkBox11.Text = "Share logged data with other users - open port 28189 on your router and firewall";
            checkBox11.UseVisualStyleBackColor = true;
            checkBox11.CheckedChanged += new EventHandler(checkBox11_CheckedChanged);
            // 
            // checkBox8
            // 
            checkBox8.AutoSize = true;
            checkBox8.Location = new Point(246, 255);
            checkBox8.Name = "checkBox8";
            checkBox8.Size = new Size(429, 17);
            checkBox8.TabIndex = 70;
            checkBox8.Text = "Using HC05 Bluetooth module, tick this if you experience hangs, don't use on Win10?";
            checkBox8.UseVisualStyleBackColor = true;
            checkBox8.CheckedChanged += new EventHandler(checkBox8_CheckedChanged);
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new Point(252, 212);
            label38.Name = "label38";
            label38.Size = new Size(287, 13);
            label38.TabIndex = 69;
            label38.Text = "seconds. This also controls the GQ serial CPM request rate.";
            // 
            // numericUpDown14
            // 
            numericUpDown14.Location = new Point(196, 208);
            numericUpDown14.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            numericUpDown14.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown14.Name = "numericUpDown14";
            numericUpDown14.Size = new Size(53, 20);
            numericUpDown14.TabIndex = 68;
            numericUpDown14.Value = new decimal(new int[] { 15, 0, 0, 0 });
            numericUpDown14.ValueChanged += new EventHandler(numericUpDown14_ValueChanged);
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Location = new Point(5, 212);
            label39.Name = "label39";
            label39.Size = new Size(188, 13);
            label39.TabIndex = 67;
            label39.Text = "Serial-audio and audio counting period";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Location = new Point(155, 184);
            label37.Name = "label37";
            label37.Size = new Size(47, 13);
            label37.TabIndex = 66;
            label37.Text = "seconds";
            // 
            // numericUpDown13
            // 
            numericUpDown13.Location = new Point(99, 180);
            numericUpDown13.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
            numericUpDown13.Minimum = new decimal(new int[] { 30, 0, 0, 0 });
            numericUpDown13.Name = "numericUpDown13";
            numericUpDown13.Size = new Size(53, 20);
            numericUpDown13.TabIndex = 65;
            numericUpDown13.Value = new decimal(new int[] { 30, 0, 0, 0 });
            numericUpDown13.ValueChanged += new EventHandler(numericUpDown13_ValueChanged);
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Location = new Point(5, 184);
            label36.Name = "label36";
            label36.Size = new Size(92, 13);
            label36.TabIndex = 64;
            label36.Text = "Submission period";
            // 
            // checkBox4
            // 
            checkBox4.AutoSize = true;
            checkBox4.Location = new Point(246, 236);
            checkBox4.Name = "checkBox4";
            checkBox4.Size = new Size(154, 17);
            checkBox4.TabIndex = 63;
            checkBox4.Text = "UnBloat - removes map tab";
            checkBox4.UseVisualStyleBackColor = true;
            checkBox4.CheckedChanged += new EventHandler(checkBox4_CheckedChanged);
            // 
            // checkBox3
            // 
            checkBox3.AutoSize = true;
            checkBox3.Location = new Point(7, 274);
            checkBox3.Name = "checkBox3";
            checkBox3.Size = new Size(96, 17);
            checkBox3.TabIndex = 62;
            checkBox3.Text = "Start minimised";
            checkBox3.UseVisualStyleBackColor = true;
            checkBox3.CheckedChanged += new EventHandler(checkBox3_CheckedChanged);
            // 
            // checkBox2
            // 
            checkBox2.AutoSize = true;
            checkBox2.Location = new Point(7, 255);
            checkBox2.Name = "checkBox2";
            checkBox2.Size = new Size(105, 17);
            checkBox2.TabIndex = 61;
            checkBox2.Text = "Autostart logging";
            checkBox2.UseVisualStyleBackColor = true;
            checkBox2.CheckedChanged += new EventHandler(checkBox2_CheckedChanged);
            // 
            // usbaudioButton
            // 
            usbaudioButton.AutoSize = true;
            usbaudioButton.Location = new Point(6, 154);
            usbaudioButton.Name = "usbaudioButton";
            usbaudioButton.Size = new Size(163, 17);
            usbaudioButton.TabIndex = 47;
            usbaudioButton.Text = "Kit with USB serial-audio lead";
            usbaudioButton.UseVisualStyleBackColor = true;
            usbaudioButton.CheckedChanged += new EventHandler(usbaudioButton_CheckedChanged);
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(label86);
            tabPage2.Controls.Add(label85);
            tabPage2.Controls.Add(label82);
            tabPage2.Controls.Add(label53);
            tabPage2.Controls.Add(textBox7);
            tabPage2.Controls.Add(textBox6);
            tabPage2.Controls.Add(label52);
            tabPage2.Controls.Add(label51);
            tabPage2.Controls.Add(numericUpDown30);
            tabPage2.Controls.Add(numericUpDown29);
            tabPage2.Controls.Add(label20);
            tabPage2.Controls.Add(label14);
            tabPage2.Controls.Add(numericUpDown16);
            tabPage2.Controls.Add(label13);
            tabPage2.Controls.Add(numericUpDown2);
            tabPage2.Controls.Add(label11);
            tabPage2.Controls.Add(numericUpDown1);
            tabPage2.Controls.Add(label10);
            tabPage2.Controls.Add(checkBox30);
            tabPage2.Controls.Add(button37);
            tabPage2.Controls.Add(checkBox10);
            tabPage2.Controls.Add(numericUpDown15);
            tabPage2.Controls.Add(label40);
            tabPage2.Controls.Add(label33);
            tabPage2.Controls.Add(numericUpDown8);
            tabPage2.Controls.Add(button12);
            tabPage2.Controls.Add(label31);
            tabPage2.Controls.Add(numericUpDown7);
            tabPage2.Controls.Add(label32);
            tabPage2.Controls.Add(checkBox1);
            tabPage2.Controls.Add(label2);
            tabPage2.Controls.Add(textBox2);
            tabPage2.Controls.Add(button8);
            tabPage2.Controls.Add(label3);
            tabPage2.Controls.Add(label18);
            tabPage2.Controls.Add(textBox3);
            tabPage2.Controls.Add(numericUpDown4);
            tabPage2.Controls.Add(label19);
            tabPage2.Controls.Add(button4);
            tabPage2.Controls.Add(label17);
            tabPage2.Controls.Add(numericUpDown3);
            tabPage2.Controls.Add(label12);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(751, 411);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "talvovex.org";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // label82
            // 
            label82.AutoSize = true;
            label82.Location = new Point(444, 105);
            label82.Name = "label82";
            label82.Size = new Size(223, 13);
            label82.TabIndex = 107;
            label82.Text = "They are not updated from talvovex.org server.";
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Location = new Point(444, 89);
            label53.Name = "label53";
            label53.Size = new Size(222, 13);
            label53.TabIndex = 106;
            label53.Text = "* Please enter these. They are used in the log";
            // 
            // textBox7
            // 
            textBox7.Location = new Point(77, 107);
            textBox7.Name = "textBox7";
            textBox7.Size = new Size(357, 20);
            textBox7.TabIndex = 105;
            textBox7.TextChanged += new EventHandler(textBox7_TextChanged);
            // 
            // textBox6
            // 
            textBox6.Location = new Point(77, 81);
            textBox6.Name = "textBox6";
            textBox6.Size = new Size(357, 20);
            textBox6.TabIndex = 104;
            textBox6.TextChanged += new EventHandler(textBox6_TextChanged);
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Location = new Point(27, 110);
            label52.Name = "label52";
            label52.Size = new Size(52, 13);
            label52.TabIndex = 103;
            label52.Text = "Location*";
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Location = new Point(15, 84);
            label51.Name = "label51";
            label51.Size = new Size(64, 13);
            label51.TabIndex = 102;
            label51.Text = "Description*";
            // 
            // numericUpDown30
            // 
            numericUpDown30.DecimalPlaces = 8;
            numericUpDown30.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            numericUpDown30.Location = new Point(298, 133);
            numericUpDown30.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            numericUpDown30.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            numericUpDown30.Name = "numericUpDown30";
            numericUpDown30.Size = new Size(136, 20);
            numericUpDown30.TabIndex = 101;
            numericUpDown30.ValueChanged += new EventHandler(numericUpDown30_ValueChanged);
            // 
            // numericUpDown29
            // 
            numericUpDown29.DecimalPlaces = 8;
            numericUpDown29.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            numericUpDown29.Location = new Point(77, 133);
            numericUpDown29.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            numericUpDown29.Minimum = new decimal(new int[] { 100000, 0, 0, -2147483648 });
            numericUpDown29.Name = "numericUpDown29";
            numericUpDown29.Size = new Size(152, 20);
            numericUpDown29.TabIndex = 100;
            numericUpDown29.ValueChanged += new EventHandler(numericUpDown29_ValueChanged);
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(240, 136);
            label20.Name = "label20";
            label20.Size = new Size(58, 13);
            label20.TabIndex = 99;
            label20.Text = "Longitude*";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(31, 136);
            label14.Name = "label14";
            label14.Size = new Size(49, 13);
            label14.TabIndex = 98;
            label14.Text = "Latitude*";
            // 
            // numericUpDown16
            // 
            numericUpDown16.DecimalPlaces = 7;
            numericUpDown16.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            numericUpDown16.Location = new Point(299, 265);
            numericUpDown16.Name = "numericUpDown16";
            numericUpDown16.Size = new Size(77, 20);
            numericUpDown16.TabIndex = 96;
            numericUpDown16.Value = new decimal(new int[] { 6555, 0, 0, 458752 });
            numericUpDown16.ValueChanged += new EventHandler(numericUpDown16_ValueChanged);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(170, 268);
            label13.Name = "label13";
            label13.Size = new Size(123, 13);
            label13.TabIndex = 95;
            label13.Text = "Conversion factor mR/hr";
            // 
            // numericUpDown2
            // 
            numericUpDown2.Location = new Point(122, 185);
            numericUpDown2.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numericUpDown2.Name = "numericUpDown2";
            numericUpDown2.Size = new Size(61, 20);
            numericUpDown2.TabIndex = 94;
            numericUpDown2.Value = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDown2.ValueChanged += new EventHandler(numericUpDown2_ValueChanged);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(38, 188);
            label11.Name = "label11";
            label11.Size = new Size(83, 13);
            label11.TabIndex = 93;
            label11.Text = "Alert level CPM*";
            // 
            // numericUpDown1
            // 
            numericUpDown1.Location = new Point(122, 162);
            numericUpDown1.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numericUpDown1.Name = "numericUpDown1";
            numericUpDown1.Size = new Size(61, 20);
            numericUpDown1.TabIndex = 92;
            numericUpDown1.Value = new decimal(new int[] { 50, 0, 0, 0 });
            numericUpDown1.ValueChanged += new EventHandler(numericUpDown1_ValueChanged);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(18, 165);
            label10.Name = "label10";
            label10.Size = new Size(102, 13);
            label10.TabIndex = 91;
            label10.Text = "Warning level CPM*";
            // 
            // checkBox30
            // 
            checkBox30.AutoSize = true;
            checkBox30.Location = new Point(490, 43);
            checkBox30.Name = "checkBox30";
            checkBox30.Size = new Size(192, 17);
            checkBox30.TabIndex = 90;
            checkBox30.Text = "Report coincidences to talvovex.org";
            checkBox30.UseVisualStyleBackColor = true;
            checkBox30.Visible = false;
            // 
            // button37
            // 
            button37.Location = new Point(243, 26);
            button37.Name = "button37";
            button37.Size = new Size(191, 23);
            button37.TabIndex = 67;
            button37.Text = "Check user and password";
            button37.UseVisualStyleBackColor = true;
            button37.Click += new EventHandler(button37_Click);
            // 
            // checkBox10
            // 
            checkBox10.AutoSize = true;
            checkBox10.Checked = true;
            checkBox10.CheckState = CheckState.Checked;
            checkBox10.Location = new Point(77, 7);
            checkBox10.Name = "checkBox10";
            checkBox10.Size = new Size(152, 17);
            checkBox10.TabIndex = 63;
            checkBox10.Text = "Send results to talvovex.org";
            checkBox10.UseVisualStyleBackColor = true;
            checkBox10.CheckedChanged += new EventHandler(checkBox10_CheckedChanged);
            // 
            // numericUpDown15
            // 
            numericUpDown15.DecimalPlaces = 7;
            numericUpDown15.Increment = new decimal(new int[] { 1, 0, 0, 262144 });
            numericUpDown15.Location = new Point(299, 239);
            numericUpDown15.Name = "numericUpDown15";
            numericUpDown15.Size = new Size(77, 20);
            numericUpDown15.TabIndex = 61;
            numericUpDown15.Value = new decimal(new int[] { 57, 0, 0, 262144 });
            numericUpDown15.ValueChanged += new EventHandler(numericUpDown15_ValueChanged);
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new Point(170, 242);
            label40.Name = "label40";
            label40.Size = new Size(126, 13);
            label40.TabIndex = 60;
            label40.Text = "Conversion factor uSv/hr";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Location = new Point(241, 216);
            label33.Name = "label33";
            label33.Size = new Size(56, 13);
            label33.TabIndex = 59;
            label33.Text = "for the last";
            // 
            // numericUpDown8
            // 
            numericUpDown8.Location = new Point(185, 213);
            numericUpDown8.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
            numericUpDown8.Minimum = new decimal(new int[] { 70, 0, 0, 0 });
            numericUpDown8.Name = "numericUpDown8";
            numericUpDown8.Size = new Size(53, 20);
            numericUpDown8.TabIndex = 58;
            numericUpDown8.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // button12
            // 
            button12.Location = new Point(382, 211);
            button12.Name = "button12";
            button12.Size = new Size(53, 22);
            button12.TabIndex = 57;
            button12.Text = "Delete";
            button12.UseVisualStyleBackColor = true;
            button12.Click += new EventHandler(button12_Click);
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Location = new Point(348, 216);
            label31.Name = "label31";
            label31.Size = new Size(28, 13);
            label31.TabIndex = 56;
            label31.Text = "hour";
            // 
            // numericUpDown7
            // 
            numericUpDown7.Location = new Point(299, 213);
            numericUpDown7.Maximum = new decimal(new int[] { 168, 0, 0, 0 });
            numericUpDown7.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown7.Name = "numericUpDown7";
            numericUpDown7.Size = new Size(45, 20);
            numericUpDown7.TabIndex = 55;
            numericUpDown7.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Location = new Point(20, 216);
            label32.Name = "label32";
            label32.Size = new Size(164, 13);
            label32.TabIndex = 54;
            label32.Text = "Delete data points reading above";
            // 
            // checkBox1
            // 
            checkBox1.AutoSize = true;
            checkBox1.Checked = true;
            checkBox1.CheckState = CheckState.Checked;
            checkBox1.Location = new Point(490, 66);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(256, 17);
            checkBox1.TabIndex = 52;
            checkBox1.Text = "Enable station alerts, untick for Experiment Mode";
            checkBox1.UseVisualStyleBackColor = true;
            checkBox1.Visible = false;
            checkBox1.CheckedChanged += new EventHandler(checkBox1_CheckedChanged);
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(button16);
            tabPage7.Controls.Add(button13);
            tabPage7.Location = new Point(4, 22);
            tabPage7.Name = "tabPage7";
            tabPage7.Size = new Size(751, 411);
            tabPage7.TabIndex = 6;
            tabPage7.Text = "Map";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // button16
            // 
            button16.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button16.Image = (Image)resources.GetObject("button16.Image");
            button16.Location = new Point(12, 346);
            button16.Name = "button16";
            button16.Size = new Size(44, 42);
            button16.TabIndex = 2;
            button16.UseVisualStyleBackColor = false;
            button16.Click += new EventHandler(button16_Click);
            // 
            // button13
            // 
            button13.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button13.BackColor = SystemColors.Control;
            button13.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            button13.Location = new Point(680, 365);
            button13.Name = "button13";
            button13.Size = new Size(59, 23);
            button13.TabIndex = 1;
            button13.Text = "Refresh";
            button13.UseVisualStyleBackColor = false;
            button13.Click += new EventHandler(button13_Click);
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(label26);
            tabPage4.Controls.Add(button32);
            tabPage4.Controls.Add(button31);
            tabPage4.Controls.Add(button30);
            tabPage4.Controls.Add(button29);
            tabPage4.Controls.Add(button28);
            tabPage4.Controls.Add(button27);
            tabPage4.Controls.Add(button26);
            tabPage4.Controls.Add(button25);
            tabPage4.Controls.Add(button24);
            tabPage4.Controls.Add(button23);
            tabPage4.Controls.Add(checkBox19);
            tabPage4.Controls.Add(comboBox1);
            tabPage4.Controls.Add(checkBox16);
            tabPage4.Controls.Add(checkBox15);
            tabPage4.Controls.Add(textBox10);
            tabPage4.Controls.Add(checkBox14);
            tabPage4.Controls.Add(checkBox13);
            tabPage4.Controls.Add(checkBox12);
            tabPage4.Controls.Add(checkBox7);
            tabPage4.Controls.Add(label35);
            tabPage4.Controls.Add(numericUpDown12);
            tabPage4.Controls.Add(label28);
            tabPage4.Controls.Add(numericUpDown6);
            tabPage4.Controls.Add(label27);
            tabPage4.Controls.Add(numericUpDown5);
            tabPage4.Controls.Add(panel1);
            tabPage4.Controls.Add(panel2);
            tabPage4.Controls.Add(panel3);
            tabPage4.Controls.Add(chart1);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(751, 411);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Graph";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // label26
            // 
            label26.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label26.AutoSize = true;
            label26.Location = new Point(4, 390);
            label26.Name = "label26";
            label26.Size = new Size(62, 13);
            label26.TabIndex = 1;
            label26.Text = "Log interval";
            // 
            // button32
            // 
            button32.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button32.BackColor = Color.Black;
            button32.Location = new Point(713, 3);
            button32.Name = "button32";
            button32.Size = new Size(17, 17);
            button32.TabIndex = 74;
            button32.UseVisualStyleBackColor = false;
            button32.Click += new EventHandler(button32_Click);
            // 
            // button31
            // 
            button31.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button31.BackColor = Color.White;
            button31.Location = new Point(731, 3);
            button31.Name = "button31";
            button31.Size = new Size(17, 17);
            button31.TabIndex = 73;
            button31.UseVisualStyleBackColor = false;
            button31.Click += new EventHandler(button31_Click);
            // 
            // button30
            // 
            button30.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button30.BackColor = Color.Black;
            button30.Location = new Point(638, 352);
            button30.Name = "button30";
            button30.Size = new Size(17, 17);
            button30.TabIndex = 72;
            button30.UseVisualStyleBackColor = false;
            button30.Click += new EventHandler(button30_Click);
            // 
            // button29
            // 
            button29.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button29.BackColor = Color.Black;
            button29.Location = new Point(638, 174);
            button29.Name = "button29";
            button29.Size = new Size(17, 17);
            button29.TabIndex = 71;
            button29.UseVisualStyleBackColor = false;
            button29.Click += new EventHandler(button29_Click);
            // 
            // button28
            // 
            button28.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button28.BackColor = Color.Black;
            button28.Location = new Point(638, 217);
            button28.Name = "button28";
            button28.Size = new Size(17, 17);
            button28.TabIndex = 70;
            button28.UseVisualStyleBackColor = false;
            button28.Click += new EventHandler(button28_Click);
            // 
            // button27
            // 
            button27.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button27.BackColor = Color.LightCoral;
            button27.Location = new Point(638, 388);
            button27.Name = "button27";
            button27.Size = new Size(17, 17);
            button27.TabIndex = 69;
            button27.UseVisualStyleBackColor = false;
            button27.Click += new EventHandler(button27_Click);
            // 
            // button26
            // 
            button26.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button26.BackColor = Color.LightBlue;
            button26.Location = new Point(657, 388);
            button26.Name = "button26";
            button26.Size = new Size(17, 17);
            button26.TabIndex = 68;
            button26.UseVisualStyleBackColor = false;
            button26.Click += new EventHandler(button26_Click);
            // 
            // button25
            // 
            button25.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button25.BackColor = Color.SeaGreen;
            button25.Location = new Point(638, 370);
            button25.Name = "button25";
            button25.Size = new Size(17, 17);
            button25.TabIndex = 67;
            button25.UseVisualStyleBackColor = false;
            button25.Click += new EventHandler(button25_Click);
            // 
            // button24
            // 
            button24.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button24.BackColor = Color.Blue;
            button24.Location = new Point(638, 308);
            button24.Name = "button24";
            button24.Size = new Size(17, 17);
            button24.TabIndex = 66;
            button24.UseVisualStyleBackColor = false;
            button24.Click += new EventHandler(button24_Click);
            // 
            // button23
            // 
            button23.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button23.BackColor = Color.Red;
            button23.Location = new Point(638, 285);
            button23.Name = "button23";
            button23.Size = new Size(17, 17);
            button23.TabIndex = 65;
            button23.UseVisualStyleBackColor = false;
            button23.Click += new EventHandler(button23_Click);
            // 
            // checkBox19
            // 
            checkBox19.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox19.AutoSize = true;
            checkBox19.Location = new Point(655, 263);
            checkBox19.Name = "checkBox19";
            checkBox19.RightToLeft = RightToLeft.Yes;
            checkBox19.Size = new Size(92, 17);
            checkBox19.TabIndex = 64;
            checkBox19.Text = "Axis time UTC";
            checkBox19.UseVisualStyleBackColor = true;
            checkBox19.CheckedChanged += new EventHandler(checkBox19_CheckedChanged);
            // 
            // comboBox1
            // 
            comboBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            comboBox1.FormattingEnabled = true;
            comboBox1.Items.AddRange(new object[] { "CPM", "µSv/hr", "mR/hr" });
            comboBox1.Location = new Point(677, 283);
            comboBox1.Name = "comboBox1";
            comboBox1.Size = new Size(70, 21);
            comboBox1.TabIndex = 61;
            comboBox1.SelectedIndexChanged += new EventHandler(comboBox1_SelectedIndexChanged);
            // 
            // checkBox16
            // 
            checkBox16.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox16.AutoSize = true;
            checkBox16.Location = new Point(681, 309);
            checkBox16.Name = "checkBox16";
            checkBox16.RightToLeft = RightToLeft.Yes;
            checkBox16.Size = new Size(66, 17);
            checkBox16.TabIndex = 60;
            checkBox16.Text = "Average";
            checkBox16.UseVisualStyleBackColor = true;
            checkBox16.CheckedChanged += new EventHandler(checkBox16_CheckedChanged);
            // 
            // checkBox15
            // 
            checkBox15.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox15.AutoSize = true;
            checkBox15.Location = new Point(702, 218);
            checkBox15.Name = "checkBox15";
            checkBox15.RightToLeft = RightToLeft.Yes;
            checkBox15.Size = new Size(45, 17);
            checkBox15.TabIndex = 59;
            checkBox15.Text = "Sub";
            checkBox15.UseVisualStyleBackColor = true;
            checkBox15.CheckedChanged += new EventHandler(checkBox15_CheckedChanged);
            // 
            // textBox10
            // 
            textBox10.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            textBox10.Location = new Point(656, 238);
            textBox10.Name = "textBox10";
            textBox10.Size = new Size(90, 20);
            textBox10.TabIndex = 58;
            textBox10.TextChanged += new EventHandler(textBox10_TextChanged);
            // 
            // checkBox14
            // 
            checkBox14.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox14.AutoSize = true;
            checkBox14.BackColor = Color.Transparent;
            checkBox14.Location = new Point(701, 175);
            checkBox14.Name = "checkBox14";
            checkBox14.RightToLeft = RightToLeft.Yes;
            checkBox14.Size = new Size(46, 17);
            checkBox14.TabIndex = 57;
            checkBox14.Text = "Title";
            checkBox14.UseVisualStyleBackColor = false;
            checkBox14.CheckedChanged += new EventHandler(checkBox14_CheckedChanged);
            // 
            // checkBox13
            // 
            checkBox13.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox13.AutoSize = true;
            checkBox13.Location = new Point(681, 353);
            checkBox13.Name = "checkBox13";
            checkBox13.RightToLeft = RightToLeft.Yes;
            checkBox13.Size = new Size(66, 17);
            checkBox13.TabIndex = 56;
            checkBox13.Text = "Gridlines";
            checkBox13.UseVisualStyleBackColor = true;
            checkBox13.CheckedChanged += new EventHandler(checkBox13_CheckedChanged);
            // 
            // checkBox12
            // 
            checkBox12.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox12.AutoSize = true;
            checkBox12.Location = new Point(694, 371);
            checkBox12.Name = "checkBox12";
            checkBox12.RightToLeft = RightToLeft.Yes;
            checkBox12.Size = new Size(53, 17);
            checkBox12.TabIndex = 55;
            checkBox12.Text = "Mean";
            checkBox12.UseVisualStyleBackColor = true;
            checkBox12.CheckedChanged += new EventHandler(checkBox12_CheckedChanged);
            // 
            // checkBox7
            // 
            checkBox7.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox7.AutoSize = true;
            checkBox7.Location = new Point(680, 389);
            checkBox7.Name = "checkBox7";
            checkBox7.RightToLeft = RightToLeft.Yes;
            checkBox7.Size = new Size(67, 17);
            checkBox7.TabIndex = 54;
            checkBox7.Text = "Max/min";
            checkBox7.UseVisualStyleBackColor = true;
            checkBox7.CheckedChanged += new EventHandler(checkBox7_CheckedChanged);
            // 
            // label35
            // 
            label35.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label35.AutoSize = true;
            label35.Location = new Point(704, 332);
            label35.Name = "label35";
            label35.Size = new Size(45, 13);
            label35.TabIndex = 53;
            label35.Text = "samples";
            // 
            // numericUpDown12
            // 
            numericUpDown12.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown12.Location = new Point(656, 329);
            numericUpDown12.Maximum = new decimal(new int[] { 1024, 0, 0, 0 });
            numericUpDown12.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            numericUpDown12.Name = "numericUpDown12";
            numericUpDown12.Size = new Size(47, 20);
            numericUpDown12.TabIndex = 52;
            numericUpDown12.Value = new decimal(new int[] { 16, 0, 0, 0 });
            numericUpDown12.ValueChanged += new EventHandler(numericUpDown12_ValueChanged);
            // 
            // label28
            // 
            label28.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label28.AutoSize = true;
            label28.Location = new Point(234, 390);
            label28.Name = "label28";
            label28.Size = new Size(43, 13);
            label28.TabIndex = 51;
            label28.Text = "minutes";
            // 
            // numericUpDown6
            // 
            numericUpDown6.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            numericUpDown6.Location = new Point(178, 387);
            numericUpDown6.Maximum = new decimal(new int[] { 59, 0, 0, 0 });
            numericUpDown6.Name = "numericUpDown6";
            numericUpDown6.Size = new Size(54, 20);
            numericUpDown6.TabIndex = 4;
            numericUpDown6.Value = new decimal(new int[] { 30, 0, 0, 0 });
            numericUpDown6.ValueChanged += new EventHandler(numericUpDown6_ValueChanged);
            // 
            // label27
            // 
            label27.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label27.AutoSize = true;
            label27.Location = new Point(125, 390);
            label27.Name = "label27";
            label27.Size = new Size(54, 13);
            label27.TabIndex = 3;
            label27.Text = "hours and";
            // 
            // numericUpDown5
            // 
            numericUpDown5.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            numericUpDown5.Location = new Point(68, 387);
            numericUpDown5.Maximum = new decimal(new int[] { 24, 0, 0, 0 });
            numericUpDown5.Name = "numericUpDown5";
            numericUpDown5.Size = new Size(54, 20);
            numericUpDown5.TabIndex = 2;
            numericUpDown5.Value = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDown5.ValueChanged += new EventHandler(numericUpDown5_ValueChanged);
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            panel1.Controls.Add(numericUpDown18);
            panel1.Controls.Add(numericUpDown17);
            panel1.Controls.Add(button39);
            panel1.Controls.Add(button38);
            panel1.Controls.Add(textBox12);
            panel1.Location = new Point(634, 170);
            panel1.Name = "panel1";
            panel1.Size = new Size(117, 241);
            panel1.TabIndex = 75;
            // 
            // numericUpDown18
            // 
            numericUpDown18.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown18.DecimalPlaces = 1;
            numericUpDown18.Location = new Point(22, 46);
            numericUpDown18.Name = "numericUpDown18";
            numericUpDown18.Size = new Size(42, 20);
            numericUpDown18.TabIndex = 81;
            numericUpDown18.Value = new decimal(new int[] { 10, 0, 0, 0 });
            numericUpDown18.ValueChanged += new EventHandler(numericUpDown18_ValueChanged);
            // 
            // numericUpDown17
            // 
            numericUpDown17.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown17.DecimalPlaces = 1;
            numericUpDown17.Location = new Point(22, 2);
            numericUpDown17.Name = "numericUpDown17";
            numericUpDown17.Size = new Size(42, 20);
            numericUpDown17.TabIndex = 80;
            numericUpDown17.Value = new decimal(new int[] { 12, 0, 0, 0 });
            numericUpDown17.ValueChanged += new EventHandler(numericUpDown17_ValueChanged);
            // 
            // button39
            // 
            button39.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button39.BackColor = Color.Transparent;
            button39.Location = new Point(4, 67);
            button39.Name = "button39";
            button39.Size = new Size(17, 22);
            button39.TabIndex = 79;
            button39.Text = "?";
            button39.UseVisualStyleBackColor = false;
            button39.Click += new EventHandler(button39_Click);
            // 
            // button38
            // 
            button38.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button38.BackColor = Color.Transparent;
            button38.Location = new Point(4, 23);
            button38.Name = "button38";
            button38.Size = new Size(17, 22);
            button38.TabIndex = 78;
            button38.Text = "?";
            button38.UseVisualStyleBackColor = false;
            button38.Click += new EventHandler(button38_Click);
            // 
            // textBox12
            // 
            textBox12.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            textBox12.Location = new Point(22, 24);
            textBox12.Name = "textBox12";
            textBox12.Size = new Size(90, 20);
            textBox12.TabIndex = 62;
            textBox12.TextChanged += new EventHandler(textBox12_TextChanged);
            // 
            // panel2
            // 
            panel2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            panel2.Location = new Point(0, 382);
            panel2.Name = "panel2";
            panel2.Size = new Size(285, 29);
            panel2.TabIndex = 76;
            // 
            // panel3
            // 
            panel3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panel3.Controls.Add(button41);
            panel3.Location = new Point(692, 0);
            panel3.Name = "panel3";
            panel3.Size = new Size(59, 24);
            panel3.TabIndex = 77;
            // 
            // button41
            // 
            button41.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button41.BackColor = Color.Transparent;
            button41.Font = new Font("Verdana", 6F, FontStyle.Bold, GraphicsUnit.Point, 0);
            button41.Location = new Point(3, 3);
            button41.Name = "button41";
            button41.Size = new Size(17, 17);
            button41.TabIndex = 78;
            button41.Text = "F";
            button41.TextAlign = ContentAlignment.TopCenter;
            button41.UseVisualStyleBackColor = false;
            button41.Click += new EventHandler(button41_Click);
            // 
            // chart1
            // 
            chart1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            chart1.BackColor = Color.DimGray;
            chartArea1.AxisX.IsLabelAutoFit = false;
            chartArea1.AxisX.LabelStyle.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chartArea1.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartArea1.AxisX.Title = "Time UTC";
            chartArea1.AxisX.TitleFont = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chartArea1.AxisY.IsLabelAutoFit = false;
            chartArea1.AxisY.LabelStyle.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chartArea1.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            stripLine1.BackColor = Color.Green;
            stripLine1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            stripLine1.ForeColor = Color.Green;
            stripLine1.StripWidth = 0.0001D;
            stripLine1.TextOrientation = TextOrientation.Horizontal;
            stripLine2.BackColor = Color.IndianRed;
            stripLine2.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            stripLine2.ForeColor = Color.IndianRed;
            stripLine2.StripWidth = 0.0001D;
            stripLine2.TextLineAlignment = StringAlignment.Far;
            stripLine3.BackColor = Color.MediumSeaGreen;
            stripLine3.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            stripLine3.ForeColor = Color.MediumSeaGreen;
            stripLine3.StripWidth = 0.0001D;
            chartArea1.AxisY.StripLines.Add(stripLine1);
            chartArea1.AxisY.StripLines.Add(stripLine2);
            chartArea1.AxisY.StripLines.Add(stripLine3);
            chartArea1.AxisY.Title = "Counts per minute CPM";
            chartArea1.AxisY.TitleFont = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chartArea1.Name = "ChartArea1";
            chart1.ChartAreas.Add(chartArea1);
            chart1.ContextMenuStrip = contextMenuStrip1;
            legend1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            legend1.IsTextAutoFit = false;
            legend1.Name = "Legend1";
            chart1.Legends.Add(legend1);
            chart1.Location = new Point(-2, 0);
            chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = SeriesChartType.Line;
            series1.Color = Color.Red;
            series1.Enabled = false;
            series1.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            series1.LabelFormat = "HH:mm";
            series1.Legend = "Legend1";
            series1.Name = "CPM";
            series1.XValueType = ChartValueType.DateTime;
            series2.ChartArea = "ChartArea1";
            series2.ChartType = SeriesChartType.Line;
            series2.Color = Color.Blue;
            series2.Enabled = false;
            series2.Font = new Font("Verdana", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            series2.Legend = "Legend1";
            series2.Name = "CPM average";
            series2.XValueType = ChartValueType.DateTime;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = SeriesChartType.Line;
            series3.Color = Color.Red;
            series3.Enabled = false;
            series3.LabelFormat = "HH:mm";
            series3.Legend = "Legend1";
            series3.Name = "µSv/hr";
            series3.XValueType = ChartValueType.DateTime;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = SeriesChartType.Line;
            series4.Color = Color.Blue;
            series4.Enabled = false;
            series4.Legend = "Legend1";
            series4.Name = "µSv/hr average";
            series4.XValueType = ChartValueType.DateTime;
            series5.ChartArea = "ChartArea1";
            series5.ChartType = SeriesChartType.Line;
            series5.Color = Color.Red;
            series5.Enabled = false;
            series5.LabelFormat = "HH:mm";
            series5.Legend = "Legend1";
            series5.Name = "mR/hr";
            series5.XValueType = ChartValueType.DateTime;
            series6.ChartArea = "ChartArea1";
            series6.ChartType = SeriesChartType.Line;
            series6.Color = Color.Blue;
            series6.Enabled = false;
            series6.Legend = "Legend1";
            series6.Name = "mR/hr average";
            series6.XValueType = ChartValueType.DateTime;
            series7.ChartArea = "ChartArea1";
            series7.ChartType = SeriesChartType.Line;
            series7.Color = Color.FromArgb(192, 0, 192);
            series7.Enabled = false;
            series7.Legend = "Legend1";
            series7.Name = "Temperature";
            series7.XValueType = ChartValueType.DateTime;
            series8.ChartArea = "ChartArea1";
            series8.ChartType = SeriesChartType.Line;
            series8.Color = Color.FromArgb(0, 192, 192);
            series8.Enabled = false;
            series8.Legend = "Legend1";
            series8.Name = "Voltage";
            series8.XValueType = ChartValueType.DateTime;
            chart1.Series.Add(series1);
            chart1.Series.Add(series2);
            chart1.Series.Add(series3);
            chart1.Series.Add(series4);
            chart1.Series.Add(series5);
            chart1.Series.Add(series6);
            chart1.Series.Add(series7);
            chart1.Series.Add(series8);
            chart1.Size = new Size(753, 411);
            chart1.TabIndex = 0;
            chart1.Text = "chart1";
            title1.Font = new Font("Verdana", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            title1.Name = "Title1";
            title2.Name = "Title2";
            chart1.Titles.Add(title1);
            chart1.Titles.Add(title2);
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                saveGraphAsToolStripMenuItem,
                clearGraphDataToolStripMenuItem,
                exportCPMDataToolStripMenuItem,
                exportMovingAverageDataToolStripMenuItem1});
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new Size(231, 92);
            // 
            // saveGraphAsToolStripMenuItem
            // 
            saveGraphAsToolStripMenuItem.Name = "saveGraphAsToolStripMenuItem";
            saveGraphAsToolStripMenuItem.Size = new Size(230, 22);
            saveGraphAsToolStripMenuItem.Text = "Save graph as image...";
            saveGraphAsToolStripMenuItem.Click += new EventHandler(saveGraphAsToolStripMenuItem_Click);
            // 
            // clearGraphDataToolStripMenuItem
            // 
            clearGraphDataToolStripMenuItem.Name = "clearGraphDataToolStripMenuItem";
            clearGraphDataToolStripMenuItem.Size = new Size(230, 22);
            clearGraphDataToolStripMenuItem.Text = "Clear graph data";
            clearGraphDataToolStripMenuItem.Click += new EventHandler(clearGraphDataToolStripMenuItem_Click);
            // 
            // exportCPMDataToolStripMenuItem
            // 
            exportCPMDataToolStripMenuItem.Name = "exportCPMDataToolStripMenuItem";
            exportCPMDataToolStripMenuItem.Size = new Size(230, 22);
            exportCPMDataToolStripMenuItem.Text = "Export data...";
            exportCPMDataToolStripMenuItem.Click += new EventHandler(exportCPMDataToolStripMenuItem_Click);
            // 
            // exportMovingAverageDataToolStripMenuItem1
            // 
            exportMovingAverageDataToolStripMenuItem1.Name = "exportMovingAverageDataToolStripMenuItem1";
            exportMovingAverageDataToolStripMenuItem1.Size = new Size(230, 22);
            exportMovingAverageDataToolStripMenuItem1.Text = "Export moving average data...";
            exportMovingAverageDataToolStripMenuItem1.Click += new EventHandler(exportMovingAverageDataToolStripMenuItem1_Click);
            // 
            // tabPage5
            // 
            tabPage5.AutoScroll = true;
            tabPage5.Controls.Add(label84);
            tabPage5.Controls.Add(label83);
            tabPage5.Controls.Add(label81);
            tabPage5.Controls.Add(checkBox35);
            tabPage5.Controls.Add(checkBox32);
            tabPage5.Controls.Add(label62);
            tabPage5.Controls.Add(textBox19);
            tabPage5.Controls.Add(checkBox25);
            tabPage5.Controls.Add(label61);
            tabPage5.Controls.Add(textBox18);
            tabPage5.Controls.Add(checkBox24);
            tabPage5.Controls.Add(label60);
            tabPage5.Controls.Add(label59);
            tabPage5.Controls.Add(label58);
            tabPage5.Controls.Add(textBox17);
            tabPage5.Controls.Add(checkBox23);
            tabPage5.Controls.Add(textBox16);
            tabPage5.Controls.Add(checkBox22);
            tabPage5.Controls.Add(button17);
            tabPage5.Controls.Add(label50);
            tabPage5.Controls.Add(textBox1);
            tabPage5.Controls.Add(label46);
            tabPage5.Controls.Add(label24);
            tabPage5.Controls.Add(checkBox18);
            tabPage5.Controls.Add(label6);
            tabPage5.Controls.Add(richTextBox4);
            tabPage5.Controls.Add(label42);
            tabPage5.Controls.Add(button10);
            tabPage5.Controls.Add(label41);
            tabPage5.Controls.Add(textBox11);
            tabPage5.Controls.Add(checkBox9);
            tabPage5.Controls.Add(checkBox6);
            tabPage5.Controls.Add(label29);
            tabPage5.Controls.Add(textBox9);
            tabPage5.Controls.Add(label25);
            tabPage5.Controls.Add(textBox8);
            tabPage5.Controls.Add(label23);
            tabPage5.Controls.Add(textBox5);
            tabPage5.Controls.Add(label22);
            tabPage5.Controls.Add(numericUpDown11);
            tabPage5.Controls.Add(label21);
            tabPage5.Controls.Add(numericUpDown10);
            tabPage5.Controls.Add(label16);
            tabPage5.Controls.Add(label15);
            tabPage5.Controls.Add(numericUpDown9);
            tabPage5.Controls.Add(checkBox5);
            tabPage5.Location = new Point(4, 22);
            tabPage5.Name = "tabPage5";
            tabPage5.Size = new Size(751, 411);
            tabPage5.TabIndex = 4;
            tabPage5.Text = "Network";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // label84
            // 
            label84.AutoSize = true;
            label84.Location = new Point(486, 61);
            label84.Name = "label84";
            label84.Size = new Size(84, 13);
            label84.TabIndex = 97;
            label84.Text = "*SFTP is port 22";
            // 
            // label83
            // 
            label83.AutoSize = true;
            label83.Location = new Point(486, 39);
            label83.Name = "label83";
            label83.Size = new Size(77, 13);
            label83.TabIndex = 96;
            label83.Text = "*FTP is port 21";
            // 
            // label81
            // 
            label81.AutoSize = true;
            label81.Location = new Point(16, 246);
            label81.Name = "label81";
            label81.Size = new Size(60, 13);
            label81.TabIndex = 95;
            label81.Text = "Email alerts";
            // 
            // checkBox35
            // 
            checkBox35.AutoSize = true;
            checkBox35.Checked = true;
            checkBox35.CheckState = CheckState.Checked;
            checkBox35.Location = new Point(375, 60);
            checkBox35.Name = "checkBox35";
            checkBox35.Size = new Size(75, 17);
            checkBox35.TabIndex = 94;
            checkBox35.Text = "Use SFTP";
            checkBox35.UseVisualStyleBackColor = true;
            checkBox35.CheckedChanged += new EventHandler(checkBox35_CheckedChanged);
            // 
            // checkBox32
            // 
            checkBox32.AutoSize = true;
            checkBox32.Checked = true;
            checkBox32.CheckState = CheckState.Checked;
            checkBox32.Location = new Point(189, 245);
            checkBox32.Name = "checkBox32";
            checkBox32.Size = new Size(183, 17);
            checkBox32.TabIndex = 93;
            checkBox32.Text = "Send 0 CPM counter failure email";
            checkBox32.UseVisualStyleBackColor = true;
            checkBox32.CheckedChanged += new EventHandler(checkBox32_CheckedChanged);
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Location = new Point(486, 214);
            label62.Name = "label62";
            label62.Size = new Size(115, 13);
            label62.TabIndex = 92;
            label62.Text = "This is for log purposes";
            // 
            // textBox19
            // 
            textBox19.Location = new Point(189, 211);
            textBox19.Name = "textBox19";
            textBox19.Size = new Size(287, 20);
            textBox19.TabIndex = 91;
            textBox19.TextChanged += new EventHandler(textBox19_TextChanged);
            // 
            // checkBox25
            // 
            checkBox25.AutoSize = true;
            checkBox25.Checked = true;
            checkBox25.CheckState = CheckState.Checked;
            checkBox25.Location = new Point(77, 213);
            checkBox25.Name = "checkBox25";
            checkBox25.Size = new Size(104, 17);
            checkBox25.TabIndex = 90;
            checkBox25.Text = "Upload raw data";
            checkBox25.UseVisualStyleBackColor = true;
            checkBox25.CheckedChanged += new EventHandler(checkBox25_CheckedChanged);
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Location = new Point(486, 188);
            label61.Name = "label61";
            label61.Size = new Size(115, 13);
            label61.TabIndex = 89;
            label61.Text = "This is for log purposes";
            // 
            // textBox18
            // 
            textBox18.Location = new Point(189, 185);
            textBox18.Name = "textBox18";
            textBox18.Size = new Size(287, 20);
            textBox18.TabIndex = 88;
            textBox18.TextChanged += new EventHandler(textBox18_TextChanged);
            // 
            // checkBox24
            // 
            checkBox24.AutoSize = true;
            checkBox24.Checked = true;
            checkBox24.CheckState = CheckState.Checked;
            checkBox24.Location = new Point(77, 187);
            checkBox24.Name = "checkBox24";
            checkBox24.Size = new Size(113, 17);
            checkBox24.TabIndex = 87;
            checkBox24.Text = "Upload distribution";
            checkBox24.UseVisualStyleBackColor = true;
            checkBox24.CheckedChanged += new EventHandler(checkBox24_CheckedChanged);
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Location = new Point(486, 161);
            label60.Name = "label60";
            label60.Size = new Size(115, 13);
            label60.TabIndex = 86;
            label60.Text = "This is for log purposes";
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Location = new Point(486, 136);
            label59.Name = "label59";
            label59.Size = new Size(115, 13);
            label59.TabIndex = 85;
            label59.Text = "This is for log purposes";
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Location = new Point(507, 110);
            label58.Name = "label58";
            label58.Size = new Size(157, 13);
            label58.TabIndex = 84;
            label58.Text = "This is for the live scrolling chart";
            // 
            // textBox17
            // 
            textBox17.Location = new Point(189, 158);
            textBox17.Name = "textBox17";
            textBox17.Size = new Size(287, 20);
            textBox17.TabIndex = 83;
            textBox17.TextChanged += new EventHandler(textBox17_TextChanged);
            // 
            // checkBox23
            // 
            checkBox23.AutoSize = true;
            checkBox23.Checked = true;
            checkBox23.CheckState = CheckState.Checked;
            checkBox23.Location = new Point(77, 160);
            checkBox23.Name = "checkBox23";
            checkBox23.Size = new Size(106, 17);
            checkBox23.TabIndex = 82;
            checkBox23.Text = "Upload long term";
            checkBox23.UseVisualStyleBackColor = true;
            checkBox23.CheckedChanged += new EventHandler(checkBox23_CheckedChanged);
            // 
            // textBox16
            // 
            textBox16.Location = new Point(189, 132);
            textBox16.Name = "textBox16";
            textBox16.Size = new Size(287, 20);
            textBox16.TabIndex = 81;
            textBox16.TextChanged += new EventHandler(textBox16_TextChanged);
            // 
            // checkBox22
            // 
            checkBox22.AutoSize = true;
            checkBox22.Checked = true;
            checkBox22.CheckState = CheckState.Checked;
            checkBox22.Location = new Point(77, 134);
            checkBox22.Name = "checkBox22";
            checkBox22.Size = new Size(115, 17);
            checkBox22.TabIndex = 80;
            checkBox22.Text = "Upload static chart";
            checkBox22.UseVisualStyleBackColor = true;
            checkBox22.CheckedChanged += new EventHandler(checkBox22_CheckedChanged);
            // 
            // button17
            // 
            button17.BackColor = Color.Transparent;
            button17.Location = new Point(488, 107);
            button17.Name = "button17";
            button17.Size = new Size(17, 22);
            button17.TabIndex = 79;
            button17.Text = "?";
            button17.UseVisualStyleBackColor = false;
            button17.Click += new EventHandler(button17_Click);
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Location = new Point(2, 110);
            label50.Name = "label50";
            label50.Size = new Size(74, 13);
            label50.TabIndex = 31;
            label50.Text = "Save filename";
            // 
            // textBox1
            // 
            textBox1.Location = new Point(77, 107);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(399, 20);
            textBox1.TabIndex = 32;
            textBox1.TextChanged += new EventHandler(textBox1_TextChanged);
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Location = new Point(486, 85);
            label46.Name = "label46";
            label46.Size = new Size(104, 13);
            label46.TabIndex = 30;
            label46.Text = "Do not include ftp://";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(161, 296);
            label24.Name = "label24";
            label24.Size = new Size(220, 13);
            label24.TabIndex = 29;
            label24.Text = "For multiple emails separate with a semi-colon";
            // 
            // checkBox18
            // 
            checkBox18.AutoSize = true;
            checkBox18.Checked = true;
            checkBox18.CheckState = CheckState.Checked;
            checkBox18.Location = new Point(418, 10);
            checkBox18.Name = "checkBox18";
            checkBox18.Size = new Size(129, 17);
            checkBox18.TabIndex = 28;
            checkBox18.Text = "Report success to log";
            checkBox18.UseVisualStyleBackColor = true;
            checkBox18.CheckedChanged += new EventHandler(checkBox18_CheckedChanged);
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(79, 390);
            label6.Name = "label6";
            label6.Size = new Size(396, 13);
            label6.TabIndex = 27;
            label6.Text = "Use tags <cpm> <usv> <mr> <date> <localdate> <time> <localtime> and <version>";
            // 
            // richTextBox4
            // 
            richTextBox4.Location = new Point(77, 318);
            richTextBox4.Name = "richTextBox4";
            richTextBox4.Size = new Size(641, 67);
            richTextBox4.TabIndex = 26;
            richTextBox4.Text = "";
            richTextBox4.TextChanged += new EventHandler(richTextBox4_TextChanged);
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Location = new Point(14, 325);
            label42.Name = "label42";
            label42.Size = new Size(62, 13);
            label42.TabIndex = 25;
            label42.Text = "Custom text";
            // 
            // button10
            // 
            button10.Location = new Point(76, 292);
            button10.Name = "button10";
            button10.Size = new Size(75, 21);
            button10.TabIndex = 24;
            button10.Text = "Test email";
            button10.UseVisualStyleBackColor = true;
            button10.Click += new EventHandler(button10_Click);
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Location = new Point(4, 269);
            label41.Name = "label41";
            label41.Size = new Size(72, 13);
            label41.TabIndex = 22;
            label41.Text = "Email address";
            // 
            // textBox11
            // 
            textBox11.Location = new Point(77, 265);
            textBox11.Name = "textBox11";
            textBox11.Size = new Size(641, 20);
            textBox11.TabIndex = 23;
            textBox11.TextChanged += new EventHandler(textBox11_TextChanged);
            // 
            // checkBox9
            // 
            checkBox9.AutoSize = true;
            checkBox9.Checked = true;
            checkBox9.CheckState = CheckState.Checked;
            checkBox9.Location = new Point(77, 245);
            checkBox9.Name = "checkBox9";
            checkBox9.Size = new Size(106, 17);
            checkBox9.TabIndex = 21;
            checkBox9.Text = "Send email alerts";
            checkBox9.UseVisualStyleBackColor = true;
            checkBox9.CheckedChanged += new EventHandler(checkBox9_CheckedChanged);
            // 
            // checkBox6
            // 
            checkBox6.AutoSize = true;
            checkBox6.Checked = true;
            checkBox6.CheckState = CheckState.Checked;
            checkBox6.Location = new Point(313, 10);
            checkBox6.Name = "checkBox6";
            checkBox6.Size = new Size(99, 17);
            checkBox6.TabIndex = 20;
            checkBox6.Text = "Suppress errors";
            checkBox6.UseVisualStyleBackColor = true;
            checkBox6.CheckedChanged += new EventHandler(checkBox6_CheckedChanged);
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Location = new Point(197, 60);
            label29.Name = "label29";
            label29.Size = new Size(53, 13);
            label29.TabIndex = 18;
            label29.Text = "Password";
            // 
            // textBox9
            // 
            textBox9.Location = new Point(253, 57);
            textBox9.Name = "textBox9";
            textBox9.Size = new Size(114, 20);
            textBox9.TabIndex = 19;
            textBox9.UseSystemPasswordChar = true;
            textBox9.TextChanged += new EventHandler(textBox9_TextChanged);
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new Point(21, 60);
            label25.Name = "label25";
            label25.Size = new Size(55, 13);
            label25.TabIndex = 16;
            label25.Text = "Username";
            // 
            // textBox8
            // 
            textBox8.Location = new Point(77, 57);
            textBox8.Name = "textBox8";
            textBox8.Size = new Size(114, 20);
            textBox8.TabIndex = 17;
            textBox8.TextChanged += new EventHandler(textBox8_TextChanged);
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(9, 85);
            label23.Name = "label23";
            label23.Size = new Size(67, 13);
            label23.TabIndex = 14;
            label23.Text = "FTP address";
            // 
            // textBox5
            // 
            textBox5.Location = new Point(77, 82);
            textBox5.Name = "textBox5";
            textBox5.Size = new Size(399, 20);
            textBox5.TabIndex = 15;
            textBox5.TextChanged += new EventHandler(textBox5_TextChanged);
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(226, 35);
            label22.Name = "label22";
            label22.Size = new Size(33, 13);
            label22.TabIndex = 13;
            label22.Text = "pixels";
            // 
            // numericUpDown11
            // 
            numericUpDown11.Location = new Point(176, 32);
            numericUpDown11.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
            numericUpDown11.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDown11.Name = "numericUpDown11";
            numericUpDown11.Size = new Size(48, 20);
            numericUpDown11.TabIndex = 12;
            numericUpDown11.Value = new decimal(new int[] { 480, 0, 0, 0 });
            numericUpDown11.ValueChanged += new EventHandler(numericUpDown11_ValueChanged);
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(127, 36);
            label21.Name = "label21";
            label21.Size = new Size(47, 13);
            label21.TabIndex = 11;
            label21.Text = "pixels by";
            // 
            // numericUpDown10
            // 
            numericUpDown10.Location = new Point(77, 32);
            numericUpDown10.Maximum = new decimal(new int[] { 8192, 0, 0, 0 });
            numericUpDown10.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            numericUpDown10.Name = "numericUpDown10";
            numericUpDown10.Size = new Size(48, 20);
            numericUpDown10.TabIndex = 10;
            numericUpDown10.Value = new decimal(new int[] { 640, 0, 0, 0 });
            numericUpDown10.ValueChanged += new EventHandler(numericUpDown10_ValueChanged);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(19, 36);
            label16.Name = "label16";
            label16.Size = new Size(57, 13);
            label16.TabIndex = 9;
            label16.Text = "Resolution";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(263, 12);
            label15.Name = "label15";
            label15.Size = new Size(43, 13);
            label15.TabIndex = 8;
            label15.Text = "minutes";
            // 
            // numericUpDown9
            // 
            numericUpDown9.Location = new Point(213, 7);
            numericUpDown9.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown9.Name = "numericUpDown9";
            numericUpDown9.Size = new Size(48, 20);
            numericUpDown9.TabIndex = 7;
            numericUpDown9.Value = new decimal(new int[] { 5, 0, 0, 0 });
            numericUpDown9.ValueChanged += new EventHandler(numericUpDown9_ValueChanged);
            // 
            // checkBox5
            // 
            checkBox5.AutoSize = true;
            checkBox5.Location = new Point(77, 10);
            checkBox5.Name = "checkBox5";
            checkBox5.Size = new Size(137, 17);
            checkBox5.TabIndex = 6;
            checkBox5.Text = "Save graph to ftp every";
            checkBox5.UseVisualStyleBackColor = true;
            checkBox5.CheckedChanged += new EventHandler(checkBox5_CheckedChanged);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(splitContainer1);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(751, 411);
            tabPage3.TabIndex = 8;
            tabPage3.Text = "Log and Analysis";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(comboBox3);
            splitContainer1.Panel1.Controls.Add(treeView1);
            splitContainer1.Size = new Size(751, 411);
            splitContainer1.SplitterDistance = 198;
            splitContainer1.TabIndex = 0;
            // 
            // comboBox3
            // 
            comboBox3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            comboBox3.FormattingEnabled = true;
            comboBox3.Items.AddRange(new object[] { "CPM", "µSv/hr", "mR/hr" });
            comboBox3.Location = new Point(2, 362);
            comboBox3.Name = "comboBox3";
            comboBox3.Size = new Size(58, 21);
            comboBox3.TabIndex = 63;
            comboBox3.SelectedIndexChanged += new EventHandler(comboBox3_SelectedIndexChanged);
            // 
            // treeView1
            // 
            treeView1.Dock = DockStyle.Fill;
            treeView1.Location = new Point(0, 0);
            treeView1.Name = "treeView1";
            treeView1.Size = new Size(196, 409);
            treeView1.TabIndex = 0;
            treeView1.MouseClick += new MouseEventHandler(treeView1_MouseClick);
            // 
            // tabPage6
            // 
            tabPage6.Controls.Add(splitContainer2);
            tabPage6.Location = new Point(4, 22);
            tabPage6.Name = "tabPage6";
            tabPage6.Size = new Size(751, 411);
            tabPage6.TabIndex = 9;
            tabPage6.Text = "Shared data";
            tabPage6.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            splitContainer2.BorderStyle = BorderStyle.FixedSingle;
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add(comboBox2);
            splitContainer2.Panel1.Controls.Add(button18);
            splitContainer2.Panel1.Controls.Add(treeView2);
            splitContainer2.Size = new Size(751, 411);
            splitContainer2.SplitterDistance = 210;
            splitContainer2.TabIndex = 1;
            // 
            // comboBox2
            // 
            comboBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            comboBox2.FormattingEnabled = true;
            comboBox2.Items.AddRange(new object[] { "CPM", "µSv/hr", "mR/hr" });
            comboBox2.Location = new Point(25, 355);
            comboBox2.Name = "comboBox2";
            comboBox2.Size = new Size(58, 21);
            comboBox2.TabIndex = 62;
            comboBox2.SelectedIndexChanged += new EventHandler(comboBox2_SelectedIndexChanged);
            // 
            // button18
            // 
            button18.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button18.Image = (Image)resources.GetObject("button18.Image");
            button18.Location = new Point(1, 354);
            button18.Name = "button18";
            button18.Size = new Size(23, 23);
            button18.TabIndex = 1;
            button18.UseVisualStyleBackColor = false;
            button18.Click += new EventHandler(button18_Click);
            // 
            // treeView2
            // 
            treeView2.Dock = DockStyle.Fill;
            treeView2.Location = new Point(0, 0);
            treeView2.Name = "treeView2";
            treeView2.Size = new Size(208, 409);
            treeView2.TabIndex = 0;
            treeView2.MouseClick += new MouseEventHandler(treeView2_MouseClick);
            // 
            // tabPage11
            // 
            tabPage11.Controls.Add(numericUpDown24);
            tabPage11.Controls.Add(label63);
            tabPage11.Controls.Add(label56);
            tabPage11.Controls.Add(numericUpDown23);
            tabPage11.Controls.Add(label55);
            tabPage11.Controls.Add(numericUpDown22);
            tabPage11.Controls.Add(label54);
            tabPage11.Controls.Add(checkBox21);
            tabPage11.Controls.Add(checkBox20);
            tabPage11.Controls.Add(chart2);
            tabPage11.Controls.Add(numericUpDown21);
            tabPage11.Controls.Add(label48);
            tabPage11.Controls.Add(numericUpDown20);
            tabPage11.Controls.Add(label47);
            tabPage11.Controls.Add(numericUpDown19);
            tabPage11.Controls.Add(label45);
            tabPage11.Location = new Point(4, 22);
            tabPage11.Name = "tabPage11";
            tabPage11.Size = new Size(751, 411);
            tabPage11.TabIndex = 12;
            tabPage11.Text = "Audio";
            tabPage11.UseVisualStyleBackColor = true;
            // 
            // numericUpDown24
            // 
            numericUpDown24.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown24.DecimalPlaces = 3;
            numericUpDown24.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            numericUpDown24.Location = new Point(676, 291);
            numericUpDown24.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown24.Name = "numericUpDown24";
            numericUpDown24.Size = new Size(70, 20);
            numericUpDown24.TabIndex = 19;
            numericUpDown24.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown24.Visible = false;
            numericUpDown24.ValueChanged += new EventHandler(numericUpDown24_ValueChanged);
            // 
            // label63
            // 
            label63.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label63.AutoSize = true;
            label63.Location = new Point(623, 271);
            label63.Name = "label63";
            label63.Size = new Size(127, 13);
            label63.TabIndex = 18;
            label63.Text = "Coincidence window (ms)";
            label63.Visible = false;
            // 
            // label56
            // 
            label56.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label56.AutoSize = true;
            label56.Location = new Point(651, 317);
            label56.Name = "label56";
            label56.Size = new Size(99, 13);
            label56.TabIndex = 17;
            label56.Text = "Envelope detection";
            // 
            // numericUpDown23
            // 
            numericUpDown23.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown23.DecimalPlaces = 6;
            numericUpDown23.Increment = new decimal(new int[] { 1, 0, 0, 393216 });
            numericUpDown23.Location = new Point(676, 336);
            numericUpDown23.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown23.Name = "numericUpDown23";
            numericUpDown23.Size = new Size(70, 20);
            numericUpDown23.TabIndex = 16;
            numericUpDown23.Value = new decimal(new int[] { 1, 0, 0, 327680 });
            numericUpDown23.ValueChanged += new EventHandler(numericUpDown23_ValueChanged);
            // 
            // label55
            // 
            label55.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label55.AutoSize = true;
            label55.Location = new Point(635, 340);
            label55.Name = "label55";
            label55.Size = new Size(38, 13);
            label55.TabIndex = 15;
            label55.Text = "Attack";
            // 
            // numericUpDown22
            // 
            numericUpDown22.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            numericUpDown22.DecimalPlaces = 6;
            numericUpDown22.Increment = new decimal(new int[] { 1, 0, 0, 393216 });
            numericUpDown22.Location = new Point(676, 361);
            numericUpDown22.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown22.Name = "numericUpDown22";
            numericUpDown22.Size = new Size(70, 20);
            numericUpDown22.TabIndex = 14;
            numericUpDown22.Value = new decimal(new int[] { 1, 0, 0, 262144 });
            numericUpDown22.ValueChanged += new EventHandler(numericUpDown22_ValueChanged);
            // 
            // label54
            // 
            label54.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label54.AutoSize = true;
            label54.Location = new Point(628, 364);
            label54.Name = "label54";
            label54.Size = new Size(46, 13);
            label54.TabIndex = 13;
            label54.Text = "Release";
            // 
            // checkBox21
            // 
            checkBox21.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBox21.AutoSize = true;
            checkBox21.Location = new Point(591, 389);
            checkBox21.Name = "checkBox21";
            checkBox21.Size = new Size(127, 17);
            checkBox21.TabIndex = 12;
            checkBox21.Text = "Trigger plot on detect";
            checkBox21.UseVisualStyleBackColor = true;
            checkBox21.CheckedChanged += new EventHandler(checkBox21_CheckedChanged);
            // 
            // checkBox20
            // 
            checkBox20.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkBox20.AutoSize = true;
            checkBox20.Location = new Point(471, 389);
            checkBox20.Name = "checkBox20";
            checkBox20.Size = new Size(120, 17);
            checkBox20.TabIndex = 11;
            checkBox20.Text = "Zoom into last pulse";
            checkBox20.UseVisualStyleBackColor = true;
            checkBox20.CheckedChanged += new EventHandler(checkBox20_CheckedChanged);
            // 
            // chart2
            // 
            chart2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            chartArea2.Name = "ChartArea1";
            chart2.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            chart2.Legends.Add(legend2);
            chart2.Location = new Point(0, 2);
            chart2.Name = "chart2";
            series9.ChartArea = "ChartArea1";
            series9.Legend = "Legend1";
            series9.Name = "Series1";
            chart2.Series.Add(series9);
            chart2.Size = new Size(751, 385);
            chart2.SuppressExceptions = true;
            chart2.TabIndex = 10;
            chart2.Text = "chart2";
            // 
            // numericUpDown21
            // 
            numericUpDown21.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            numericUpDown21.DecimalPlaces = 2;
            numericUpDown21.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            numericUpDown21.Location = new Point(402, 387);
            numericUpDown21.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDown21.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            numericUpDown21.Name = "numericUpDown21";
            numericUpDown21.Size = new Size(56, 20);
            numericUpDown21.TabIndex = 5;
            numericUpDown21.Value = new decimal(new int[] { 2, 0, 0, 0 });
            numericUpDown21.ValueChanged += new EventHandler(numericUpDown21_ValueChanged);
            // 
            // label48
            // 
            label48.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label48.AutoSize = true;
            label48.Location = new Point(322, 390);
            label48.Name = "label48";
            label48.Size = new Size(77, 13);
            label48.TabIndex = 4;
            label48.Text = "Dead time (ms)";
            // 
            // numericUpDown20
            // 
            numericUpDown20.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            numericUpDown20.DecimalPlaces = 2;
            numericUpDown20.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            numericUpDown20.Location = new Point(259, 387);
            numericUpDown20.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDown20.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            numericUpDown20.Name = "numericUpDown20";
            numericUpDown20.Size = new Size(56, 20);
            numericUpDown20.TabIndex = 3;
            numericUpDown20.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown20.ValueChanged += new EventHandler(numericUpDown20_ValueChanged);
            // 
            // label47
            // 
            label47.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label47.AutoSize = true;
            label47.Location = new Point(129, 390);
            label47.Name = "label47";
            label47.Size = new Size(126, 13);
            label47.TabIndex = 2;
            label47.Text = "Minimum pulse width (ms)";
            // 
            // numericUpDown19
            // 
            numericUpDown19.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            numericUpDown19.DecimalPlaces = 3;
            numericUpDown19.Increment = new decimal(new int[] { 1, 0, 0, 196608 });
            numericUpDown19.Location = new Point(72, 387);
            numericUpDown19.Maximum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown19.Name = "numericUpDown19";
            numericUpDown19.Size = new Size(53, 20);
            numericUpDown19.TabIndex = 1;
            numericUpDown19.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown19.ValueChanged += new EventHandler(numericUpDown19_ValueChanged);
            // 
            // label45
            // 
            label45.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            label45.AutoSize = true;
            label45.Location = new Point(6, 390);
            label45.Name = "label45";
            label45.Size = new Size(64, 13);
            label45.TabIndex = 0;
            label45.Text = "Detect level";
            // 
            // tabPage10
            // 
            tabPage10.Controls.Add(label80);
            tabPage10.Controls.Add(checkBox29);
            tabPage10.Controls.Add(label79);
            tabPage10.Controls.Add(pictureBox3);
            tabPage10.Controls.Add(radioButton3);
            tabPage10.Controls.Add(radioButton2);
            tabPage10.Controls.Add(radioButton1);
            tabPage10.Controls.Add(comboBox11);
            tabPage10.Controls.Add(button47);
            tabPage10.Controls.Add(comboBox10);
            tabPage10.Controls.Add(label78);
            tabPage10.Controls.Add(checkBox34);
            tabPage10.Controls.Add(comboBox9);
            tabPage10.Controls.Add(label76);
            tabPage10.Controls.Add(label75);
            tabPage10.Controls.Add(textBox24);
            tabPage10.Controls.Add(label74);
            tabPage10.Controls.Add(label73);
            tabPage10.Controls.Add(numericUpDown28);
            tabPage10.Controls.Add(label72);
            tabPage10.Controls.Add(numericUpDown27);
            tabPage10.Controls.Add(label71);
            tabPage10.Controls.Add(textBox23);
            tabPage10.Controls.Add(label70);
            tabPage10.Controls.Add(checkBox31);
            tabPage10.Controls.Add(textBox22);
            tabPage10.Controls.Add(label69);
            tabPage10.Controls.Add(label68);
            tabPage10.Controls.Add(button45);
            tabPage10.Controls.Add(comboBox7);
            tabPage10.Controls.Add(numericUpDown26);
            tabPage10.Controls.Add(label67);
            tabPage10.Controls.Add(numericUpDown25);
            tabPage10.Controls.Add(label66);
            tabPage10.Controls.Add(checkBox28);
            tabPage10.Controls.Add(textBox21);
            tabPage10.Controls.Add(textBox20);
            tabPage10.Controls.Add(label65);
            tabPage10.Controls.Add(label64);
            tabPage10.Controls.Add(checkBox27);
            tabPage10.Location = new Point(4, 22);
            tabPage10.Name = "tabPage10";
            tabPage10.Padding = new Padding(3);
            tabPage10.Size = new Size(751, 411);
            tabPage10.TabIndex = 13;
            tabPage10.Text = "Radio";
            tabPage10.UseVisualStyleBackColor = true;
            tabPage10.Click += new EventHandler(tabPage10_Click);
            // 
            // label80
            // 
            label80.AutoSize = true;
            label80.Enabled = false;
            label80.Location = new Point(619, 161);
            label80.Name = "label80";
            label80.Size = new Size(88, 13);
            label80.TabIndex = 116;
            label80.Text = "* Not working yet";
            label80.Visible = false;
            // 
            // checkBox29
            // 
            checkBox29.AutoSize = true;
            checkBox29.Enabled = false;
            checkBox29.Location = new Point(438, 159);
            checkBox29.Name = "checkBox29";
            checkBox29.Size = new Size(168, 17);
            checkBox29.TabIndex = 115;
            checkBox29.Text = "Send test packet '123456789'";
            checkBox29.UseVisualStyleBackColor = true;
            checkBox29.Visible = false;
            checkBox29.CheckedChanged += new EventHandler(checkBox29_CheckedChanged);
            // 
            // label79
            // 
            label79.AutoSize = true;
            label79.Location = new Point(11, 274);
            label79.Name = "label79";
            label79.Size = new Size(65, 13);
            label79.TabIndex = 114;
            label79.Text = "Hell preview";
            // 
            // pictureBox3
            // 
            pictureBox3.Location = new Point(77, 265);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new Size(656, 30);
            pictureBox3.TabIndex = 113;
            pictureBox3.TabStop = false;
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Enabled = false;
            radioButton3.Location = new Point(217, 157);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(120, 17);
            radioButton3.TabIndex = 112;
            radioButton3.Text = "APRS Packet mode";
            radioButton3.UseVisualStyleBackColor = true;
            radioButton3.Visible = false;
            radioButton3.CheckedChanged += new EventHandler(radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            radioButton2.AutoSize = true;
            radioButton2.Location = new Point(217, 135);
            radioButton2.Name = "radioButton2";
            radioButton2.Size = new Size(84, 17);
            radioButton2.TabIndex = 111;
            radioButton2.Text = "QRSS mode";
            radioButton2.UseVisualStyleBackColor = true;
            radioButton2.CheckedChanged += new EventHandler(radioButton2_CheckedChanged);
            radioButton2.CheckedChanged += new EventHandler(radioButton2_QRSSModeChanged);
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(217, 113);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(72, 17);
            radioButton1.TabIndex = 110;
            radioButton1.TabStop = true;
            radioButton1.Text = "CW mode";
            radioButton1.UseVisualStyleBackColor = true;
            radioButton1.CheckedChanged += new EventHandler(radioButton1_CheckedChanged);
            // 
            // comboBox11
            // 
            comboBox11.Enabled = false;
            comboBox11.FormattingEnabled = true;
            comboBox11.Items.AddRange(new object[] { "VHF 1200 baud", "HF 300 baud" });
            comboBox11.Location = new Point(339, 155);
            comboBox11.Name = "comboBox11";
            comboBox11.Size = new Size(93, 21);
            comboBox11.TabIndex = 108;
            comboBox11.Visible = false;
            comboBox11.SelectedIndexChanged += new EventHandler(comboBox11_SelectedIndexChanged);
            // 
            // button47
            // 
            button47.Image = (Image)resources.GetObject("button47.Image");
            button47.Location = new Point(438, 232);
            button47.Name = "button47";
            button47.Size = new Size(23, 23);
            button47.TabIndex = 106;
            button47.UseVisualStyleBackColor = false;
            button47.Click += new EventHandler(button47_Click);
            // 
            // comboBox10
            // 
            comboBox10.FormattingEnabled = true;
            comboBox10.Location = new Point(344, 233);
            comboBox10.Name = "comboBox10";
            comboBox10.Size = new Size(89, 21);
            comboBox10.TabIndex = 105;
            comboBox10.SelectedIndexChanged += new EventHandler(comboBox10_SelectedIndexChanged);
            // 
            // label78
            // 
            label78.AutoSize = true;
            label78.Location = new Point(285, 238);
            label78.Name = "label78";
            label78.Size = new Size(52, 13);
            label78.TabIndex = 104;
            label78.Text = "COM port";
            // 
            // checkBox34
            // 
            checkBox34.AutoSize = true;
            checkBox34.Location = new Point(217, 237);
            checkBox34.Name = "checkBox34";
            checkBox34.Size = new Size(66, 17);
            checkBox34.TabIndex = 103;
            checkBox34.Text = "Rig PTT";
            checkBox34.UseVisualStyleBackColor = true;
            checkBox34.CheckedChanged += new EventHandler(checkBox34_CheckedChanged);
            // 
            // comboBox9
            // 
            comboBox9.FormattingEnabled = true;
            comboBox9.Items.AddRange(new object[] { "QRSS3", "QRSS6", "QRSS10", "QRSS30", "HELL3", "HELL6" });
            comboBox9.Location = new Point(339, 132);
            comboBox9.Name = "comboBox9";
            comboBox9.Size = new Size(93, 21);
            comboBox9.TabIndex = 102;
            comboBox9.SelectedIndexChanged += new EventHandler(comboBox9_SelectedIndexChanged);
            // 
            // label76
            // 
            label76.AutoSize = true;
            label76.Location = new Point(492, 82);
            label76.Name = "label76";
            label76.Size = new Size(191, 13);
            label76.TabIndex = 101;
            label76.Text = "Remember to set latitude and longitude";
            // 
            // label75
            // 
            label75.AutoSize = true;
            label75.Location = new Point(492, 29);
            label75.Name = "label75";
            label75.Size = new Size(124, 13);
            label75.TabIndex = 100;
            label75.Text = "Choose one close to you";
            // 
            // textBox24
            // 
            textBox24.Location = new Point(77, 26);
            textBox24.Name = "textBox24";
            textBox24.Size = new Size(408, 20);
            textBox24.TabIndex = 99;
            textBox24.TextChanged += new EventHandler(textBox24_TextChanged);
            // 
            // label74
            // 
            label74.AutoSize = true;
            label74.Location = new Point(38, 29);
            label74.Name = "label74";
            label74.Size = new Size(38, 13);
            label74.TabIndex = 98;
            label74.Text = "Server";
            // 
            // label73
            // 
            label73.AutoSize = true;
            label73.Location = new Point(492, 56);
            label73.Name = "label73";
            label73.Size = new Size(136, 13);
            label73.TabIndex = 97;
            label73.Text = "Some devices 43 char limit!";
            // 
            // numericUpDown28
            // 
            numericUpDown28.DecimalPlaces = 1;
            numericUpDown28.Location = new Point(78, 233);
            numericUpDown28.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            numericUpDown28.Name = "numericUpDown28";
            numericUpDown28.Size = new Size(120, 20);
            numericUpDown28.TabIndex = 96;
            numericUpDown28.Value = new decimal(new int[] { 800, 0, 0, 0 });
            numericUpDown28.ValueChanged += new EventHandler(numericUpDown28_ValueChanged);
            // 
            // label72
            // 
            label72.AutoSize = true;
            label72.Location = new Point(21, 236);
            label72.Name = "label72";
            label72.Size = new Size(57, 13);
            label72.TabIndex = 95;
            label72.Text = "Frequency";
            // 
            // numericUpDown27
            // 
            numericUpDown27.Location = new Point(245, 76);
            numericUpDown27.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            numericUpDown27.Name = "numericUpDown27";
            numericUpDown27.Size = new Size(120, 20);
            numericUpDown27.TabIndex = 94;
            numericUpDown27.ValueChanged += new EventHandler(numericUpDown27_ValueChanged);
            // 
            // label71
            // 
            label71.AutoSize = true;
            label71.Location = new Point(214, 79);
            label71.Name = "label71";
            label71.Size = new Size(32, 13);
            label71.TabIndex = 93;
            label71.Text = "SSID";
            // 
            // textBox23
            // 
            textBox23.Location = new Point(78, 208);
            textBox23.Name = "textBox23";
            textBox23.Size = new Size(408, 20);
            textBox23.TabIndex = 92;
            textBox23.Text = "<CALL> <LOCATION> 500MW <CPM> CPM TALVOVEX.ORG";
            textBox23.TextChanged += new EventHandler(textBox23_TextChanged);
            // 
            // label70
            // 
            label70.AutoSize = true;
            label70.Location = new Point(51, 211);
            label70.Name = "label70";
            label70.Size = new Size(28, 13);
            label70.TabIndex = 91;
            label70.Text = "Text";
            // 
            // checkBox31
            // 
            checkBox31.AutoSize = true;
            checkBox31.Location = new Point(438, 134);
            checkBox31.Name = "checkBox31";
            checkBox31.Size = new Size(139, 17);
            checkBox31.TabIndex = 90;
            checkBox31.Text = "Lock start to 10 minutes";
            checkBox31.UseVisualStyleBackColor = true;
            checkBox31.CheckedChanged += new EventHandler(checkBox31_CheckedChanged);
            // 
            // textBox22
            // 
            textBox22.Location = new Point(245, 51);
            textBox22.Name = "textBox22";
            textBox22.Size = new Size(240, 20);
            textBox22.TabIndex = 89;
            textBox22.TextChanged += new EventHandler(textBox22_TextChanged);
            // 
            // label69
            // 
            label69.AutoSize = true;
            label69.Location = new Point(218, 54);
            label69.Name = "label69";
            label69.Size = new Size(28, 13);
            label69.TabIndex = 88;
            label69.Text = "Text";
            // 
            // label68
            // 
            label68.AutoSize = true;
            label68.Location = new Point(39, 186);
            label68.Name = "label68";
            label68.Size = new Size(39, 13);
            label68.TabIndex = 87;
            label68.Text = "Output";
            // 
            // button45
            // 
            button45.Image = (Image)resources.GetObject("button45.Image");
            button45.Location = new Point(298, 181);
            button45.Name = "button45";
            button45.Size = new Size(23, 23);
            button45.TabIndex = 86;
            button45.UseVisualStyleBackColor = false;
            button45.Click += new EventHandler(button45_Click);
            // 
            // comboBox7
            // 
            comboBox7.FormattingEnabled = true;
            comboBox7.Location = new Point(78, 182);
            comboBox7.Name = "comboBox7";
            comboBox7.Size = new Size(215, 21);
            comboBox7.TabIndex = 85;
            comboBox7.SelectedIndexChanged += new EventHandler(comboBox7_SelectedIndexChanged);
            // 
            // numericUpDown26
            // 
            numericUpDown26.Location = new Point(78, 157);
            numericUpDown26.Maximum = new decimal(new int[] { 1000000000, 0, 0, 0 });
            numericUpDown26.Name = "numericUpDown26";
            numericUpDown26.Size = new Size(120, 20);
            numericUpDown26.TabIndex = 10;
            numericUpDown26.ValueChanged += new EventHandler(numericUpDown26_ValueChanged);
            // 
            // label67
            // 
            label67.AutoSize = true;
            label67.Location = new Point(17, 159);
            label67.Name = "label67";
            label67.Size = new Size(61, 13);
            label67.TabIndex = 9;
            label67.Text = "Send every";
            // 
            // numericUpDown25
            // 
            numericUpDown25.Location = new Point(78, 132);
            numericUpDown25.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            numericUpDown25.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown25.Name = "numericUpDown25";
            numericUpDown25.Size = new Size(120, 20);
            numericUpDown25.TabIndex = 8;
            numericUpDown25.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDown25.ValueChanged += new EventHandler(numericUpDown25_ValueChanged);
            // 
            // label66
            // 
            label66.AutoSize = true;
            label66.Location = new Point(40, 135);
            label66.Name = "label66";
            label66.Size = new Size(38, 13);
            label66.TabIndex = 7;
            label66.Text = "Speed";
            // 
            // checkBox28
            // 
            checkBox28.AutoSize = true;
            checkBox28.Location = new Point(78, 113);
            checkBox28.Name = "checkBox28";
            checkBox28.Size = new Size(92, 17);
            checkBox28.TabIndex = 6;
            checkBox28.Text = "Beacon mode";
            checkBox28.UseVisualStyleBackColor = true;
            checkBox28.CheckedChanged += new EventHandler(checkBox28_CheckedChanged);
            // 
            // textBox21
            // 
            textBox21.Location = new Point(77, 76);
            textBox21.Name = "textBox21";
            textBox21.Size = new Size(100, 20);
            textBox21.TabIndex = 4;
            textBox21.TextChanged += new EventHandler(textBox21_TextChanged);
            // 
            // textBox20
            // 
            textBox20.Location = new Point(77, 51);
            textBox20.Name = "textBox20";
            textBox20.Size = new Size(100, 20);
            textBox20.TabIndex = 3;
            textBox20.TextChanged += new EventHandler(textBox20_TextChanged);
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Location = new Point(52, 79);
            label65.Name = "label65";
            label65.Size = new Size(25, 13);
            label65.TabIndex = 2;
            label65.Text = "Key";
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Location = new Point(34, 55);
            label64.Name = "label64";
            label64.Size = new Size(43, 13);
            label64.TabIndex = 1;
            label64.Text = "Callsign";
            // 
            // checkBox27
            // 
            checkBox27.AutoSize = true;
            checkBox27.Location = new Point(77, 7);
            checkBox27.Name = "checkBox27";
            checkBox27.Size = new Size(228, 17);
            checkBox27.TabIndex = 0;
            checkBox27.Text = "Report measurements to APRS via internet";
            checkBox27.UseVisualStyleBackColor = true;
            checkBox27.CheckedChanged += new EventHandler(checkBox27_CheckedChanged);
            // 
            // tabPage9
            // 
            tabPage9.Controls.Add(button42);
            tabPage9.Controls.Add(button21);
            tabPage9.Controls.Add(button20);
            tabPage9.Controls.Add(button19);
            tabPage9.Controls.Add(label44);
            tabPage9.Controls.Add(richTextBox2);
            tabPage9.Controls.Add(button15);
            tabPage9.Controls.Add(button14);
            tabPage9.Controls.Add(button11);
            tabPage9.Location = new Point(4, 22);
            tabPage9.Name = "tabPage9";
            tabPage9.Size = new Size(751, 411);
            tabPage9.TabIndex = 10;
            tabPage9.Text = "Tools";
            tabPage9.UseVisualStyleBackColor = true;
            // 
            // button42
            // 
            button42.Location = new Point(419, 6);
            button42.Name = "button42";
            button42.Size = new Size(201, 23);
            button42.TabIndex = 9;
            button42.Text = "Clear long term data";
            button42.UseVisualStyleBackColor = true;
            button42.Click += new EventHandler(button42_Click);
            // 
            // button21
            // 
            button21.Location = new Point(212, 64);
            button21.Name = "button21";
            button21.Size = new Size(201, 23);
            button21.TabIndex = 8;
            button21.Text = "Delete all stored messages";
            button21.UseVisualStyleBackColor = true;
            button21.Click += new EventHandler(button21_Click);
            // 
            // button20
            // 
            button20.Location = new Point(212, 35);
            button20.Name = "button20";
            button20.Size = new Size(201, 23);
            button20.TabIndex = 7;
            button20.Text = "Load complete message history";
            button20.UseVisualStyleBackColor = true;
            button20.Click += new EventHandler(button20_Click);
            // 
            // button19
            // 
            button19.Location = new Point(212, 6);
            button19.Name = "button19";
            button19.Size = new Size(201, 23);
            button19.TabIndex = 6;
            button19.Text = "Clear message history";
            button19.UseVisualStyleBackColor = true;
            button19.Click += new EventHandler(button19_Click);
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Location = new Point(5, 94);
            label44.Name = "label44";
            label44.Size = new Size(55, 13);
            label44.TabIndex = 5;
            label44.Text = "Messages";
            // 
            // richTextBox2
            // 
            richTextBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBox2.Location = new Point(5, 110);
            richTextBox2.Name = "richTextBox2";
            richTextBox2.ReadOnly = true;
            richTextBox2.Size = new Size(741, 298);
            richTextBox2.TabIndex = 4;
            richTextBox2.Text = "";
            // 
            // button15
            // 
            button15.Location = new Point(5, 64);
            button15.Name = "button15";
            button15.Size = new Size(201, 23);
            button15.TabIndex = 2;
            button15.Text = "Copy log to shared data";
            button15.UseVisualStyleBackColor = true;
            button15.Click += new EventHandler(button15_Click);
            // 
            // button14
            // 
            button14.Location = new Point(5, 35);
            button14.Name = "button14";
            button14.Size = new Size(201, 23);
            button14.TabIndex = 1;
            button14.Text = "Clear shared data";
            button14.UseVisualStyleBackColor = true;
            button14.Click += new EventHandler(button14_Click);
            // 
            // button11
            // 
            button11.Location = new Point(5, 6);
            button11.Name = "button11";
            button11.Size = new Size(201, 23);
            button11.TabIndex = 0;
            button11.Text = "Clear log directory";
            button11.UseVisualStyleBackColor = true;
            button11.Click += new EventHandler(button11_Click);
            // 
            // tabPage8
            // 
            tabPage8.BackColor = SystemColors.ControlLightLight;
            tabPage8.Controls.Add(label43);
            tabPage8.Controls.Add(richTextBox1);
            tabPage8.Controls.Add(richTextBox3);
            tabPage8.Controls.Add(pictureBox2);
            tabPage8.Controls.Add(button6);
            tabPage8.Location = new Point(4, 22);
            tabPage8.Name = "tabPage8";
            tabPage8.Size = new Size(751, 411);
            tabPage8.TabIndex = 7;
            tabPage8.Text = "About";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label43.Location = new Point(11, 277);
            label43.Name = "label43";
            label43.Size = new Size(630, 16);
            label43.TabIndex = 4;
            label43.Text = "Thank you for donating to talvovex.org!  Please see the website if you wish to donate again.";
            label43.Visible = false;
            // 
            // richTextBox1
            // 
            richTextBox1.BackColor = SystemColors.ControlLightLight;
            richTextBox1.BorderStyle = BorderStyle.None;
            richTextBox1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            richTextBox1.Location = new Point(14, 313);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(366, 45);
            richTextBox1.TabIndex = 3;
            richTextBox1.Text = "If you find the website or this application useful please consider donating to support development. All the advanced features in this program are free! Thank you!";
            // 
            // richTextBox3
            // 
            richTextBox3.BackColor = SystemColors.ControlLightLight;
            richTextBox3.BorderStyle = BorderStyle.None;
            richTextBox3.Location = new Point(14, 143);
            richTextBox3.Name = "richTextBox3";
            richTextBox3.ReadOnly = true;
            richTextBox3.Size = new Size(653, 125);
            richTextBox3.TabIndex = 0;
            richTextBox3.Text = resources.GetString("richTextBox3.Text");
            // 
            // pictureBox2
            // 
            pictureBox2.Image = RadLogProfessional.Properties.Resources.logo5;
            pictureBox2.Location = new Point(14, 21);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new Size(468, 136);
            pictureBox2.TabIndex = 2;
            pictureBox2.TabStop = false;
            // 
            // button6
            // 
            button6.BackgroundImage = (Image)resources.GetObject("button6.BackgroundImage");
            button6.FlatAppearance.BorderColor = Color.Black;
            button6.FlatAppearance.BorderSize = 0;
            button6.FlatStyle = FlatStyle.Flat;
            button6.Image = (Image)resources.GetObject("button6.Image");
            button6.Location = new Point(386, 308);
            button6.Name = "button6";
            button6.Size = new Size(147, 50);
            button6.TabIndex = 1;
            button6.UseVisualStyleBackColor = true;
            button6.Click += new EventHandler(button6_Click);
            // 
            // label30
            // 
            label30.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label30.AutoSize = true;
            label30.Location = new Point(628, 448);
            label30.Name = "label30";
            label30.Size = new Size(35, 13);
            label30.TabIndex = 53;
            label30.Text = "Count";
            label30.Visible = false;
            // 
            // timerLED
            // 
            timerLED.Tick += new EventHandler(timerLED_Tick);
            // 
            // notifyIcon1
            // 
            notifyIcon1.Text = "notifyIcon1";
            notifyIcon1.Visible = true;
            notifyIcon1.Click += new EventHandler(notifyIcon1_Click);
            // 
            // timerFTP
            // 
            timerFTP.Interval = 300000;
            timerFTP.Tick += new EventHandler(timerFTP_Tick);
            // 
            // timerSerialAudio
            // 
            timerSerialAudio.Interval = 15000;
            timerSerialAudio.Tick += new EventHandler(timerSerialAudio_Tick);
            // 
            // timerLog
            // 
            timerLog.Tick += new EventHandler(timerLog_Tick);
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                exportGraphToolStripMenuItem,
                exportDataToolStripMenuItem,
                exportMovingAverageDataToolStripMenuItem,
                deleteLogNodeToolStripMenuItem,
                moveThisDataToMainGraphToolStripMenuItem,
                copyDataToSharedDataToolStripMenuItem});
            contextMenuStrip2.Name = "contextMenuStrip2";
            contextMenuStrip2.Size = new Size(235, 136);
            // 
            // exportGraphToolStripMenuItem
            // 
            exportGraphToolStripMenuItem.Name = "exportGraphToolStripMenuItem";
            exportGraphToolStripMenuItem.Size = new Size(234, 22);
            exportGraphToolStripMenuItem.Text = "Export graph as image...";
            exportGraphToolStripMenuItem.Click += new EventHandler(exportGraphToolStripMenuItem_Click);
            // 
            // exportDataToolStripMenuItem
            // 
            exportDataToolStripMenuItem.Name = "exportDataToolStripMenuItem";
            exportDataToolStripMenuItem.Size = new Size(234, 22);
            exportDataToolStripMenuItem.Text = "Export data...";
            exportDataToolStripMenuItem.Click += new EventHandler(exportDataToolStripMenuItem_Click);
            // 
            // exportMovingAverageDataToolStripMenuItem
            // 
            exportMovingAverageDataToolStripMenuItem.Name = "exportMovingAverageDataToolStripMenuItem";
            exportMovingAverageDataToolStripMenuItem.Size = new Size(234, 22);
            exportMovingAverageDataToolStripMenuItem.Text = "Export moving average data...";
            exportMovingAverageDataToolStripMenuItem.Click += new EventHandler(exportMovingAverageDataToolStripMenuItem_Click);
            // 
            // deleteLogNodeToolStripMenuItem
            // 
            deleteLogNodeToolStripMenuItem.Name = "deleteLogNodeToolStripMenuItem";
            deleteLogNodeToolStripMenuItem.Size = new Size(234, 22);
            deleteLogNodeToolStripMenuItem.Text = "Delete log datapoint";
            deleteLogNodeToolStripMenuItem.Click += new EventHandler(deleteLogNodeToolStripMenuItem_Click);
            // 
            // moveThisDataToMainGraphToolStripMenuItem
            // 
            moveThisDataToMainGraphToolStripMenuItem.Name = "moveThisDataToMainGraphToolStripMenuItem";
            moveThisDataToMainGraphToolStripMenuItem.Size = new Size(234, 22);
            moveThisDataToMainGraphToolStripMenuItem.Text = "Move this data to main graph";
            moveThisDataToMainGraphToolStripMenuItem.Click += new EventHandler(moveThisDataToMainGraphToolStripMenuItem_Click);
            // 
            // copyDataToSharedDataToolStripMenuItem
            // 
            copyDataToSharedDataToolStripMenuItem.Name = "copyDataToSharedDataToolStripMenuItem";
            copyDataToSharedDataToolStripMenuItem.Size = new Size(234, 22);
            copyDataToSharedDataToolStripMenuItem.Text = "Copy datapoint to shared data";
            copyDataToSharedDataToolStripMenuItem.Click += new EventHandler(copyDataToSharedDataToolStripMenuItem_Click);
            // 
            // contextMenuStrip3
            // 
            contextMenuStrip3.Items.AddRange(new ToolStripItem[] {
                exportLogToolStripMenuItem,
                clearLogToolStripMenuItem});
            contextMenuStrip3.Name = "contextMenuStrip3";
            contextMenuStrip3.Size = new Size(169, 48);
            // 
            // exportLogToolStripMenuItem
            // 
            exportLogToolStripMenuItem.Name = "exportLogToolStripMenuItem";
            exportLogToolStripMenuItem.Size = new Size(168, 22);
            exportLogToolStripMenuItem.Text = "Export alert data...";
            exportLogToolStripMenuItem.Click += new EventHandler(exportLogToolStripMenuItem_Click);
            // 
            // clearLogToolStripMenuItem
            // 
            clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            clearLogToolStripMenuItem.Size = new Size(168, 22);
            clearLogToolStripMenuItem.Text = "Clear alert data";
            clearLogToolStripMenuItem.Click += new EventHandler(clearLogToolStripMenuItem_Click);
            // 
            // refreshTimer
            // 
            refreshTimer.Interval = 3600000;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            // 
            // contextMenuStrip4
            // 
            contextMenuStrip4.Items.AddRange(new ToolStripItem[] {
                exportGraphAsImageToolStripMenuItem,
                exportCPMDataToolStripMenuItem1,
                exportMovingAverageDataToolStripMenuItem2,
                deleteDatapointOnSharedToolStripMenuItem});
            contextMenuStrip4.Name = "contextMenuStrip4";
            contextMenuStrip4.Size = new Size(231, 92);
            // 
            // exportGraphAsImageToolStripMenuItem
            // 
            exportGraphAsImageToolStripMenuItem.Name = "exportGraphAsImageToolStripMenuItem";
            exportGraphAsImageToolStripMenuItem.Size = new Size(230, 22);
            exportGraphAsImageToolStripMenuItem.Text = "Export graph as image...";
            exportGraphAsImageToolStripMenuItem.Click += new EventHandler(exportGraphAsImageToolStripMenuItem_Click);
            // 
            // exportCPMDataToolStripMenuItem1
            // 
            exportCPMDataToolStripMenuItem1.Name = "exportCPMDataToolStripMenuItem1";
            exportCPMDataToolStripMenuItem1.Size = new Size(230, 22);
            exportCPMDataToolStripMenuItem1.Text = "Export data...";
            exportCPMDataToolStripMenuItem1.Click += new EventHandler(exportCPMDataToolStripMenuItem1_Click);
            // 
            // exportMovingAverageDataToolStripMenuItem2
            // 
            exportMovingAverageDataToolStripMenuItem2.Name = "exportMovingAverageDataToolStripMenuItem2";
            exportMovingAverageDataToolStripMenuItem2.Size = new Size(230, 22);
            exportMovingAverageDataToolStripMenuItem2.Text = "Export moving average data...";
            exportMovingAverageDataToolStripMenuItem2.Click += new EventHandler(exportMovingAverageDataToolStripMenuItem2_Click);
            // 
            // deleteDatapointOnSharedToolStripMenuItem
            // 
            deleteDatapointOnSharedToolStripMenuItem.Name = "deleteDatapointOnSharedToolStripMenuItem";
            deleteDatapointOnSharedToolStripMenuItem.Size = new Size(230, 22);
            deleteDatapointOnSharedToolStripMenuItem.Text = "Delete datapoint on shared";
            deleteDatapointOnSharedToolStripMenuItem.Click += new EventHandler(deleteDatapointOnSharedToolStripMenuItem_Click);
            // 
            // contextMenuStrip5
            // 
            contextMenuStrip5.Items.AddRange(new ToolStripItem[] {
                exportLogToolStripMenuItem1});
            contextMenuStrip5.Name = "contextMenuStrip5";
            contextMenuStrip5.Size = new Size(242, 26);
            // 
            // exportLogToolStripMenuItem1
            // 
            exportLogToolStripMenuItem1.Name = "exportLogToolStripMenuItem1";
            exportLogToolStripMenuItem1.Size = new Size(241, 22);
            exportLogToolStripMenuItem1.Text = "Export alerts and warnings log...";
            exportLogToolStripMenuItem1.Click += new EventHandler(exportLogToolStripMenuItem1_Click);
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                toolStripStatusLabel1,
                toolStripStatusLabel2,
                toolStripStatusLabel3});
            statusStrip1.Location = new Point(0, 494);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size(767, 22);
            statusStrip1.TabIndex = 55;
            statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new Size(51, 17);
            toolStripStatusLabel1.Text = "Stopped";
            // 
            // toolStripStatusLabel2
            // 
            toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            toolStripStatusLabel2.Size = new Size(35, 17);
            toolStripStatusLabel2.Text = "V0.00";
            // 
            // toolStripStatusLabel3
            // 
            toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            toolStripStatusLabel3.Size = new Size(70, 17);
            toolStripStatusLabel3.Text = "Initialising...";
            // 
            // colorDialog1
            // 
            colorDialog1.FullOpen = true;
            // 
            // openFileDialog1
            // 
            openFileDialog1.FileName = "openFileDialog1";
            // 
            // contextMenuStrip6
            // 
            contextMenuStrip6.Items.AddRange(new ToolStripItem[] {
                exportGraphAsImageToolStripMenuItem1,
                exportMeanDataToolStripMenuItem,
                exportMaximumDataToolStripMenuItem,
                exportMinimumDataToolStripMenuItem,
                clearLongTermTrendDataToolStripMenuItem});
            contextMenuStrip6.Name = "contextMenuStrip6";
            contextMenuStrip6.Size = new Size(214, 114);
            // 
            // exportGraphAsImageToolStripMenuItem1
            // 
            exportGraphAsImageToolStripMenuItem1.Name = "exportGraphAsImageToolStripMenuItem1";
            exportGraphAsImageToolStripMenuItem1.Size = new Size(213, 22);
            exportGraphAsImageToolStripMenuItem1.Text = "Export graph as image...";
            exportGraphAsImageToolStripMenuItem1.Click += new EventHandler(exportGraphAsImageToolStripMenuItem1_Click);
            // 
            // exportMeanDataToolStripMenuItem
            // 
            exportMeanDataToolStripMenuItem.Name = "exportMeanDataToolStripMenuItem";
            exportMeanDataToolStripMenuItem.Size = new Size(213, 22);
            exportMeanDataToolStripMenuItem.Text = "Export mean data...";
            exportMeanDataToolStripMenuItem.Click += new EventHandler(exportMeanDataToolStripMenuItem_Click);
            // 
            // exportMaximumDataToolStripMenuItem
            // 
            exportMaximumDataToolStripMenuItem.Name = "exportMaximumDataToolStripMenuItem";
            exportMaximumDataToolStripMenuItem.Size = new Size(213, 22);
            exportMaximumDataToolStripMenuItem.Text = "Export maximum data...";
            exportMaximumDataToolStripMenuItem.Click += new EventHandler(exportMaximumDataToolStripMenuItem_Click);
            // 
            // exportMinimumDataToolStripMenuItem
            // 
            exportMinimumDataToolStripMenuItem.Name = "exportMinimumDataToolStripMenuItem";
            exportMinimumDataToolStripMenuItem.Size = new Size(213, 22);
            exportMinimumDataToolStripMenuItem.Text = "Export minimum data...";
            exportMinimumDataToolStripMenuItem.Click += new EventHandler(exportMinimumDataToolStripMenuItem_Click);
            // 
            // clearLongTermTrendDataToolStripMenuItem
            // 
            clearLongTermTrendDataToolStripMenuItem.Name = "clearLongTermTrendDataToolStripMenuItem";
            clearLongTermTrendDataToolStripMenuItem.Size = new Size(213, 22);
            clearLongTermTrendDataToolStripMenuItem.Text = "Clear long term trend data";
            clearLongTermTrendDataToolStripMenuItem.Click += new EventHandler(clearLongTermTrendDataToolStripMenuItem_Click);
            // 
            // contextMenuStrip7
            // 
            contextMenuStrip7.Items.AddRange(new ToolStripItem[] {
                exportGraphAsImageToolStripMenuItem2,
                exportDataToolStripMenuItem1});
            contextMenuStrip7.Name = "contextMenuStrip7";
            contextMenuStrip7.Size = new Size(201, 48);
            // 
            // exportGraphAsImageToolStripMenuItem2
            // 
            exportGraphAsImageToolStripMenuItem2.Name = "exportGraphAsImageToolStripMenuItem2";
            exportGraphAsImageToolStripMenuItem2.Size = new Size(200, 22);
            exportGraphAsImageToolStripMenuItem2.Text = "Export graph as image...";
            exportGraphAsImageToolStripMenuItem2.Click += new EventHandler(exportGraphAsImageToolStripMenuItem2_Click);
            // 
            // exportDataToolStripMenuItem1
            // 
            exportDataToolStripMenuItem1.Name = "exportDataToolStripMenuItem1";
            exportDataToolStripMenuItem1.Size = new Size(200, 22);
            exportDataToolStripMenuItem1.Text = "Export data...";
            exportDataToolStripMenuItem1.Click += new EventHandler(exportDataToolStripMenuItem1_Click);
            // 
            // contextMenuStrip8
            // 
            contextMenuStrip8.Items.AddRange(new ToolStripItem[] {
                exportTrendReportSummaryToolStripMenuItem,
                clearTrendReportSummaryToolStripMenuItem});
            contextMenuStrip8.Name = "contextMenuStrip8";
            contextMenuStrip8.Size = new Size(236, 48);
            // 
            // exportTrendReportSummaryToolStripMenuItem
            // 
            exportTrendReportSummaryToolStripMenuItem.Name = "exportTrendReportSummaryToolStripMenuItem";
            exportTrendReportSummaryToolStripMenuItem.Size = new Size(235, 22);
            exportTrendReportSummaryToolStripMenuItem.Text = "Export trend report summary...";
            exportTrendReportSummaryToolStripMenuItem.Click += new EventHandler(exportTrendReportSummaryToolStripMenuItem_Click);
            // 
            // clearTrendReportSummaryToolStripMenuItem
            // 
            clearTrendReportSummaryToolStripMenuItem.Name = "clearTrendReportSummaryToolStripMenuItem";
            clearTrendReportSummaryToolStripMenuItem.Size = new Size(235, 22);
            clearTrendReportSummaryToolStripMenuItem.Text = "Clear trend report summary";
            clearTrendReportSummaryToolStripMenuItem.Click += new EventHandler(clearTrendReportSummaryToolStripMenuItem_Click);
            // 
            // contextMenuStrip9
            // 
            contextMenuStrip9.Items.AddRange(new ToolStripItem[] {
                exportMessageLogToolStripMenuItem,
                clearMessageLogToolStripMenuItem});
            contextMenuStrip9.Name = "contextMenuStrip9";
            contextMenuStrip9.Size = new Size(186, 48);
            // 
            // exportMessageLogToolStripMenuItem
            // 
            exportMessageLogToolStripMenuItem.Name = "exportMessageLogToolStripMenuItem";
            exportMessageLogToolStripMenuItem.Size = new Size(185, 22);
            exportMessageLogToolStripMenuItem.Text = "Export message log...";
            exportMessageLogToolStripMenuItem.Click += new EventHandler(exportMessageLogToolStripMenuItem_Click);
            // 
            // clearMessageLogToolStripMenuItem
            // 
            clearMessageLogToolStripMenuItem.Name = "clearMessageLogToolStripMenuItem";
            clearMessageLogToolStripMenuItem.Size = new Size(185, 22);
            clearMessageLogToolStripMenuItem.Text = "Clear message log";
            clearMessageLogToolStripMenuItem.Click += new EventHandler(clearMessageLogToolStripMenuItem_Click);
            // 
            // contextMenuStrip10
            // 
            contextMenuStrip10.Items.AddRange(new ToolStripItem[] {
                exportGraphAsImageToolStripMenuItem3,
                exportMeanDataToolStripMenuItem1,
                exportMaximumDataToolStripMenuItem1,
                exportMinimumDataToolStripMenuItem1});
            contextMenuStrip10.Name = "contextMenuStrip10";
            contextMenuStrip10.Size = new Size(201, 92);
            // 
            // exportGraphAsImageToolStripMenuItem3
            // 
            exportGraphAsImageToolStripMenuItem3.Name = "exportGraphAsImageToolStripMenuItem3";
            exportGraphAsImageToolStripMenuItem3.Size = new Size(200, 22);
            exportGraphAsImageToolStripMenuItem3.Text = "Export graph as image...";
            exportGraphAsImageToolStripMenuItem3.Click += new EventHandler(exportGraphAsImageToolStripMenuItem3_Click);
            // 
            // exportMeanDataToolStripMenuItem1
            // 
            exportMeanDataToolStripMenuItem1.Name = "exportMeanDataToolStripMenuItem1";
            exportMeanDataToolStripMenuItem1.Size = new Size(200, 22);
            exportMeanDataToolStripMenuItem1.Text = "Export mean data...";
            exportMeanDataToolStripMenuItem1.Click += new EventHandler(exportMeanDataToolStripMenuItem1_Click);
            // 
            // exportMaximumDataToolStripMenuItem1
            // 
            exportMaximumDataToolStripMenuItem1.Name = "exportMaximumDataToolStripMenuItem1";
            exportMaximumDataToolStripMenuItem1.Size = new Size(200, 22);
            exportMaximumDataToolStripMenuItem1.Text = "Export maximum data...";
            exportMaximumDataToolStripMenuItem1.Click += new EventHandler(exportMaximumDataToolStripMenuItem1_Click);
            // 
            // exportMinimumDataToolStripMenuItem1
            // 
            exportMinimumDataToolStripMenuItem1.Name = "exportMinimumDataToolStripMenuItem1";
            exportMinimumDataToolStripMenuItem1.Size = new Size(200, 22);
            exportMinimumDataToolStripMenuItem1.Text = "Export minimum data...";
            exportMinimumDataToolStripMenuItem1.Click += new EventHandler(exportMinimumDataToolStripMenuItem1_Click);
            // 
            // contextMenuStrip11
            // 
            contextMenuStrip11.Items.AddRange(new ToolStripItem[] {
                exportTrendSummaryToolStripMenuItem});
            contextMenuStrip11.Name = "contextMenuStrip11";
            contextMenuStrip11.Size = new Size(236, 26);
            // 
            // exportTrendSummaryToolStripMenuItem
            // 
            exportTrendSummaryToolStripMenuItem.Name = "exportTrendSummaryToolStripMenuItem";
            exportTrendSummaryToolStripMenuItem.Size = new Size(235, 22);
            exportTrendSummaryToolStripMenuItem.Text = "Export trend report summary...";
            exportTrendSummaryToolStripMenuItem.Click += new EventHandler(exportTrendSummaryToolStripMenuItem_Click);
            // 
            // contextMenuStrip12
            // 
            contextMenuStrip12.Items.AddRange(new ToolStripItem[] {
                exportTrendReportToolStripMenuItem});
            contextMenuStrip12.Name = "contextMenuStrip12";
            contextMenuStrip12.Size = new Size(183, 26);
            // 
            // exportTrendReportToolStripMenuItem
            // 
            exportTrendReportToolStripMenuItem.Name = "exportTrendReportToolStripMenuItem";
            exportTrendReportToolStripMenuItem.Size = new Size(182, 22);
            exportTrendReportToolStripMenuItem.Text = "Export trend report...";
            exportTrendReportToolStripMenuItem.Click += new EventHandler(exportTrendReportToolStripMenuItem_Click);
            // 
            // contextMenuStrip13
            // 
            contextMenuStrip13.Items.AddRange(new ToolStripItem[] {
                toolStripMenuItem1,
                exportDataToolStripMenuItem2});
            contextMenuStrip13.Name = "contextMenuStrip13";
            contextMenuStrip13.Size = new Size(201, 48);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(200, 22);
            toolStripMenuItem1.Text = "Export graph as image...";
            toolStripMenuItem1.Click += new EventHandler(toolStripMenuItem1_Click);
            // 
            // exportDataToolStripMenuItem2
            // 
            exportDataToolStripMenuItem2.Name = "exportDataToolStripMenuItem2";
            exportDataToolStripMenuItem2.Size = new Size(200, 22);
            exportDataToolStripMenuItem2.Text = "Export data...";
            exportDataToolStripMenuItem2.Click += new EventHandler(exportDataToolStripMenuItem2_Click);
            // 
            // contextMenuStrip14
            // 
            contextMenuStrip14.Items.AddRange(new ToolStripItem[] {
                exportGraphAsImageToolStripMenuItem4,
                saveAmplitudeDataToolStripMenuItem});
            contextMenuStrip14.Name = "contextMenuStrip14";
            contextMenuStrip14.Size = new Size(201, 48);
            // 
            // exportGraphAsImageToolStripMenuItem4
            // 
            exportGraphAsImageToolStripMenuItem4.Name = "exportGraphAsImageToolStripMenuItem4";
            exportGraphAsImageToolStripMenuItem4.Size = new Size(200, 22);
            exportGraphAsImageToolStripMenuItem4.Text = "Export graph as image...";
            exportGraphAsImageToolStripMenuItem4.Click += new EventHandler(exportGraphAsImageToolStripMenuItem4_Click);
            // 
            // saveAmplitudeDataToolStripMenuItem
            // 
            saveAmplitudeDataToolStripMenuItem.Name = "saveAmplitudeDataToolStripMenuItem";
            saveAmplitudeDataToolStripMenuItem.Size = new Size(200, 22);
            saveAmplitudeDataToolStripMenuItem.Text = "Save envelope data...";
            saveAmplitudeDataToolStripMenuItem.Click += new EventHandler(saveAmplitudeDataToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new Point(665, 447);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(16, 16);
            pictureBox1.TabIndex = 54;
            pictureBox1.TabStop = false;
            pictureBox1.Visible = false;
            // 
            // contextMenuStrip15
            // 
            contextMenuStrip15.Items.AddRange(new ToolStripItem[] {
                exportCoincidenceLogToolStripMenuItem,
                clearCoincidenceLogToolStripMenuItem});
            contextMenuStrip15.Name = "contextMenuStrip15";
            contextMenuStrip15.Size = new Size(204, 48);
            // 
            // exportCoincidenceLogToolStripMenuItem
            // 
            exportCoincidenceLogToolStripMenuItem.Name = "exportCoincidenceLogToolStripMenuItem";
            exportCoincidenceLogToolStripMenuItem.Size = new Size(203, 22);
            exportCoincidenceLogToolStripMenuItem.Text = "Export coincidence log...";
            exportCoincidenceLogToolStripMenuItem.Click += new EventHandler(exportCoincidenceLogToolStripMenuItem_Click);
            // 
            // clearCoincidenceLogToolStripMenuItem
            // 
            clearCoincidenceLogToolStripMenuItem.Name = "clearCoincidenceLogToolStripMenuItem";
            clearCoincidenceLogToolStripMenuItem.Size = new Size(203, 22);
            clearCoincidenceLogToolStripMenuItem.Text = "Clear coincidence log...";
            clearCoincidenceLogToolStripMenuItem.Click += new EventHandler(clearCoincidenceLogToolStripMenuItem_Click);
            // 
            // contextMenuStrip16
            // 
            contextMenuStrip16.Items.AddRange(new ToolStripItem[] {
                exportCoincidenceLogToolStripMenuItem1});
            contextMenuStrip16.Name = "contextMenuStrip16";
            contextMenuStrip16.Size = new Size(204, 26);
            // 
            // exportCoincidenceLogToolStripMenuItem1
            // 
            exportCoincidenceLogToolStripMenuItem1.Name = "exportCoincidenceLogToolStripMenuItem1";
            exportCoincidenceLogToolStripMenuItem1.Size = new Size(203, 22);
            exportCoincidenceLogToolStripMenuItem1.Text = "Export coincidence log...";
            exportCoincidenceLogToolStripMenuItem1.Click += new EventHandler(exportCoincidenceLogToolStripMenuItem1_Click);
            // 
            // contextMenuStrip17
            // 
            contextMenuStrip17.Items.AddRange(new ToolStripItem[] {
                exportNotesAsToolStripMenuItem});
            contextMenuStrip17.Name = "contextMenuStrip17";
            contextMenuStrip17.Size = new Size(163, 26);
            // 
            // exportNotesAsToolStripMenuItem
            // 
            exportNotesAsToolStripMenuItem.Name = "exportNotesAsToolStripMenuItem";
            exportNotesAsToolStripMenuItem.Size = new Size(162, 22);
            exportNotesAsToolStripMenuItem.Text = "Export notes as...";
            exportNotesAsToolStripMenuItem.Click += new EventHandler(exportNotesAsToolStripMenuItem_Click);
            // 
            // contextMenuStrip18
            // 
            contextMenuStrip18.Items.AddRange(new ToolStripItem[] {
                exportSynopsisAsToolStripMenuItem});
            contextMenuStrip18.Name = "contextMenuStrip18";
            contextMenuStrip18.Size = new Size(179, 26);
            // 
            // exportSynopsisAsToolStripMenuItem
            // 
            exportSynopsisAsToolStripMenuItem.Name = "exportSynopsisAsToolStripMenuItem";
            exportSynopsisAsToolStripMenuItem.Size = new Size(178, 22);
            exportSynopsisAsToolStripMenuItem.Text = "Export synopsis as...";
            // 
            // progressBar2
            // 
            progressBar2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            progressBar2.ForeColor = Color.FromArgb(0, 192, 0);
            progressBar2.Location = new Point(88, 469);
            progressBar2.Name = "progressBar2";
            progressBar2.Size = new Size(178, 17);
            progressBar2.Style = ProgressBarStyle.Continuous;
            progressBar2.TabIndex = 52;
            // 
            // progressBar1
            // 
            progressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            progressBar1.ForeColor = Color.FromArgb(0, 192, 0);
            progressBar1.Location = new Point(88, 446);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(178, 17);
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.TabIndex = 51;
            // 
            // label85
            // 
            label85.AutoSize = true;
            label85.Location = new Point(445, 136);
            label85.Name = "label85";
            label85.Size = new Size(111, 13);
            label85.TabIndex = 108;
            label85.Text = "Use . as decimal point";
            // 
            // label86
            // 
            label86.AutoSize = true;
            label86.Location = new Point(389, 257);
            label86.Name = "label86";
            label86.Size = new Size(111, 13);
            label86.TabIndex = 109;
            label86.Text = "Use . as decimal point";
            // 
            // RadLog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(767, 516);
            Controls.Add(statusStrip1);
            Controls.Add(pictureBox1);
            Controls.Add(label30);
            Controls.Add(progressBar2);
            Controls.Add(progressBar1);
            Controls.Add(tabControl1);
            Controls.Add(label8);
            Controls.Add(label9);
            Controls.Add(button2);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(button1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MinimumSize = new Size(630, 400);
            Name = "RadLog";
            Text = "RadLog Professional";
            FormClosing += new FormClosingEventHandler(RadLog_FormClosing);
            Shown += new EventHandler(RadLog_Shown);
            Resize += new EventHandler(RadLog_Resize);
            ((System.ComponentModel.ISupportInitialize)(numericUpDown3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown4)).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown13)).EndInit();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown7)).EndInit();
            tabPage7.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown5)).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown17)).EndInit();
            panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(chart1)).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown9)).EndInit();
            tabPage3.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            tabPage6.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer2)).EndInit();
            splitContainer2.ResumeLayout(false);
            tabPage11.ResumeLayout(false);
            tabPage11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(chart2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown19)).EndInit();
            tabPage10.ResumeLayout(false);
            tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(numericUpDown25)).EndInit();
            tabPage9.ResumeLayout(false);
            tabPage9.PerformLayout();
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            contextMenuStrip2.ResumeLayout(false);
            contextMenuStrip3.ResumeLayout(false);
            contextMenuStrip4.ResumeLayout(false);
            contextMenuStrip5.ResumeLayout(false);
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            contextMenuStrip6.ResumeLayout(false);
            contextMenuStrip7.ResumeLayout(false);
            contextMenuStrip8.ResumeLayout(false);
            contextMenuStrip9.ResumeLayout(false);
            contextMenuStrip10.ResumeLayout(false);
            contextMenuStrip11.ResumeLayout(false);
            contextMenuStrip12.ResumeLayout(false);
            contextMenuStrip13.ResumeLayout(false);
            contextMenuStrip14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            contextMenuStrip15.ResumeLayout(false);
            contextMenuStrip16.ResumeLayout(false);
            contextMenuStrip17.ResumeLayout(false);
            contextMenuStrip18.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
