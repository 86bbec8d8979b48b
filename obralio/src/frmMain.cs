/*
 * Main window for one board, identified by a chip number and a PCI bus number passed to the
 * constructor. The static tables pair display labels with library enum values by index, and the
 * combo boxes are bound to the label lists. Load binds those lists, reads a settings file into
 * mb86h55reb, shows or loads the firmware file, and appends the 8051, CPLD and FPGA versions read
 * through the CPLDMan entry points to their labels. Power events close the board on suspend and
 * reopen and reset it on resume. WndProc passes every message to DoMb86h55Events first, and
 * closing only hides the window unless mbIsFormClose is set.
 */
using System ;
using System.Collections.Generic;
using System.ComponentModel ;
using System.Drawing ;
using System.Windows.Forms ;
using System.Runtime.InteropServices ;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using Mb86H55rebDll ;

namespace obralio
{
	/// <summary>
	/// メイン ウィンドウ Form 継承クラスの定義
	/// </summary>
	public partial class frmMain :  Form	// Form 継承クラス
	{
        /// <summary>
        /// Paired by index with StreamRouteH264StrFS: even positions are the "-INT" labels and map
        /// to the stream port, odd positions are the "-FS" labels and map to a file, so both arrays
        /// must stay six long and in the same order.
        /// </summary>
        private static Mb86H55reb.StreamRouteEnum[] StreamRouteEnmsFS = {
                        Mb86H55reb.StreamRouteEnum.EnmPortStreamport,
                        Mb86H55reb.StreamRouteEnum.EnmPortFile,
                        Mb86H55reb.StreamRouteEnum.EnmPortStreamport,
                        Mb86H55reb.StreamRouteEnum.EnmPortFile,
                        Mb86H55reb.StreamRouteEnum.EnmPortStreamport,
                        Mb86H55reb.StreamRouteEnum.EnmPortFile };

        /// <summary>
        /// Index 3, "FS-FS", pairs with EnmPortFile at index 3 of StreamRouteEnmsFS.
        /// </summary>
        private static string[] StreamRouteH264StrFS = {
                        "DDR-INT",     "DDR-FS", "FS-INT", "FS-FS", "ETH-INT", "ETH-FS" };

        /// <summary>
        /// Encoder labels for the H56 board, bound by Load when the subsystem is HDMI and the LSI
        /// version is H56; each position pairs with the same position in H264VideoFormatEncEnmsH56
        /// and H264VideoFrameEncEnmsH56.
        /// </summary>
        private static string[] NorbetraH264VideoFormatEncStrH56 = new string[] {
                            "960x540p 29.970fps", "1280x720p 59.94fps", "1920x1080i 29.970fps",
                            "1920x1080p 29.970fps", "1920x1080p 59.94fps", "1920x1080p 119.88fps" }; // For MB86H55/56

        /// <summary>
        /// Several labels share one format value and differ only in frame value, so format alone
        /// cannot tell the entries apart.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFormatEnum[] H264VideoFormatEncEnmsH56 = new Mb86H55reb.NORBETRAVideoFormatEnum[] {
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt960x540,
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720, 
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080,
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080,
                            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080 }; // For MB86H55/56

        /// <summary>
        /// Index 2 shows the pairing: "1920x1080i 29.970fps" maps to format 1920x1080 and frame
        /// 5994i, while index 3, "1920x1080p 29.970fps", uses the same format with frame 2997p.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFrameEnum[] H264VideoFrameEncEnmsH56 = new Mb86H55reb.NORBETRAVideoFrameEnum[] {
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p,
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p,
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i,
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p,
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p,
                            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_11988p }; // For MB86H55/56

        /// <summary>
        /// Four-entry encoder label list bound for any board that is not the HDMI/H56 combination;
        /// it pairs by index with H264VideoFormatEncEnms and H264VideoFrameEncEnms.
        /// </summary>
        private static string[] NorbetraH264VideoFormatEncStr = {
			"1920x1080p 59.94fps", "1920x1080i 50fps", "720x480i 59.94fps",
			"720x576i 50fps"
		};

        /// <summary>
        /// Index 1, "1920x1080i 50fps", keeps the 1920x1080 format of index 0 and differs only
        /// through the frame table.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFormatEnum[] H264VideoFormatEncEnms = {
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x480, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x576, 
		};

        /// <summary>
        /// Both 50 Hz labels, at index 1 and 3, map to frame 50i, whatever their resolution.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFrameEnum[] H264VideoFrameEncEnms = {
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i, 
		};

        /// <summary>
        /// Decoder counterpart of the H56 encoder labels, holding the same six entries in the same
        /// order; pairs by index with H264VideoFormatDecEnmsH56 and H264VideoFrameDecEnmsH56.
        /// </summary>
        private static string[] DecH264VideoFormatStrH56 = {
			"960x540p 29.970fps", "1280x720p 59.94fps", "1920x1080i 29.970fps",
			"1920x1080p 29.970fps", "1920x1080p 59.94fps", "1920x1080p 119.88fps"
		};

        /// <summary>
        /// Must stay six long to line up with DecH264VideoFormatStrH56.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFormatEnum[] H264VideoFormatDecEnmsH56 = {
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt960x540,
            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720, 
            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080,
            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080,
            Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080
		};

        /// <summary>
        /// Same frame sequence as the H56 encoder table, so an index chosen on either tab means the
        /// same format and frame.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFrameEnum[] H264VideoFrameDecEnmsH56 = {
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p,
            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p,
            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i,
            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p,
            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p,
            Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_11988p
		};

        /// <summary>
        /// Decoder labels for the non-H56 case; pair by index with H264VideoFormatDecEnms and
        /// H264VideoFrameDecEnms.
        /// </summary>
        private static string[] DecH264VideoFormatStr = {
			"1920x1080p 59.94fps", "1920x1080i 50fps", "720x480i 59.94fps",
			"720x576i 50fps"
		};

        /// <summary>
        /// Four entries, one per label in DecH264VideoFormatStr.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFormatEnum[] H264VideoFormatDecEnms = {
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x480, 
			Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x576, 
		};

        /// <summary>
        /// Index 2, "720x480i 59.94fps", pairs with frame 5994i.
        /// </summary>
        private static Mb86H55reb.NORBETRAVideoFrameEnum[] H264VideoFrameDecEnms = {
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i, 
			Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i, 
		};

		/// <summary>
		/// Load binds this list and then selects index 0, so CBR is the starting choice.
		/// </summary>
		private static string[]  VideoRateCtrlStr = { 
			"CBR", "VBR" 
		};

		/// <summary>
		/// Each label is paired by position with the audio format it names: MPEG1-L2 and AAC.
		/// </summary>
		private static DataSrcAndVal[] AudioFormatH264s = {
			new DataSrcAndVal(new string []{ "ITU-T H.222.0"      }, new int []{(int)Mb86H55reb.AudioFormatEnum.EnmAudioFmtMpeg1l2}),
			new DataSrcAndVal(new string []{ "ITU-T H.222.0(AAC)" }, new int []{(int)Mb86H55reb.AudioFormatEnum.EnmAudioFmtAac})
		};

		/// <summary>
		/// A single fixed choice.
		/// </summary>
		private static string[] AudioBitrateLpcmStr = {
			"1536kbps(48kHz/16bit/2ch)"
		};

		/// <summary>
		/// Fourteen choices from 32 to 384, held as text.
		/// </summary>
		private static string[] AudioBitrateMpeg1L2Str = {
			"32", "48", "56",  "64",  "80",  "96", 
			"112", "128", "160", "192", "224", "256", 
			"320", "384"
		};
		/// <summary>
		/// Twenty choices; the last two both read 640, the second marked as the maximum.
		/// </summary>
		private static string[] AudioBitrateAc3Str = {
			"32", "40", "48",  "56",  "64",  "80", 
			"96", "112", "128", "160", "192", "224", 
			"256", "320", "384", "448", "512", "576", 
			"640", "640(MAX)"
		};
		/// <summary>
		/// Load binds this one array to both the encoder output and the decoder input packet format
		/// combo boxes.
		/// </summary>
		private static string[] TsPacketFromatH264Str = new string[]{
            "188", "192", "204"
		};

		/// <summary>
		/// Placeholders take the field name, then the lower and upper bounds of the allowed range.
		/// </summary>
		private static string NORBETRA_INPUTERR_INVALID_VALUE = "{0}に指定できない値です。\r\n「{1} ～ {2}」の範囲で指定してください。";
		/// <summary>
		/// Uses the same three placeholders as the message above: field name, then lower and upper
		/// bound.
		/// </summary>
		private static string NORBETRA_INPUTERR_TOO_LARGE_VALUE = "{0}の値が大きすぎます。\r\n「{1} ～ {2}」の範囲で指定してください。";
		/// <summary>
		/// Takes only the field name in {0}.
		/// </summary>
		private static string NORBETRA_INPUTERR_INDISPENSABLE = "{0}が設定されていません。";

		/// <summary>
		/// Width and height baseline for frmMain_Resize; both stay 0 until Load records them, and
		/// height moves with each accepted resize.
		/// </summary>
		private int		originalWidth;
		private int		originalHeight;
		/// <summary>
		/// PCI bus number handed to every CPLDMan call made in Load.
		/// </summary>
		private int		miBusNo;
		/// <summary>
		/// Chip number used as the board selection index, in the per-chip settings and output file
		/// names, and in the window title.
		/// </summary>
		private int		miChipNo;
        /// <summary>
        /// When false, FormClosing cancels the close and only hides the window.
        /// </summary>
        private bool    mbIsFormClose = false;
        private bool    mbIsFileRewrite = false;
		private bool	mbDirectShowEnabled = false;
        /// <summary>
        /// Set by Open on resume; Load ends the message loop while it is false, and FormClosing
        /// closes the board only while it is true.
        /// </summary>
        private bool mbIsMb86h55rebOpened = false;
		/// <summary>
		/// Compared with HDCapMgr.Category.Generic at the end of Load to drop the decode tab.
		/// </summary>
		private int		miCategory;
		private Mb86H55rebEventHandler mb86h55rebEventHandlers;
        private IContainer components;
        private CheckBox tglEncode;
        private CheckBox tglDecode;
		private OpenFileDialog openFileDialogH264;
        private CheckBox tglAudio;
        private Button btnFrameAdvance;
		private OpenFileDialog openFileDialogMpeg2;
		private ToolStripMenuItem toolStripMenuItemFile;
		private ToolStripMenuItem toolStripMenuItemExit;
		private ToolStripMenuItem saveLogToolStripMenuItem;
		private TrackBar sldSpeed;
		private CheckBox tglPause;
		private GroupBox pnlSpeed;
		private Label lblSpeed;
		private ToolStripMenuItem parameterCanChangeToolStripMenuItem;
		private ToolStripMenuItem pCISlotToolStripMenuItem;
		private MenuStrip menu;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem pCISlotSToolStripMenuItem;
		private ToolStripMenuItem fileFToolStripMenuItem;
		private ToolStripMenuItem openSettingsToolStripMenuItem;
		private ToolStripMenuItem saveSettingsSToolStripMenuItem;
		private ToolStripMenuItem exitXToolStripMenuItem;
		private ToolStripMenuItem toolTToolStripMenuItem;
		private ToolStripMenuItem parameterCanChangePToolStripMenuItem;
		private ToolStripMenuItem saveLogLToolStripMenuItem;
		private ToolStripComboBox cmbBoardSelection;
		private RichTextBox rtxtMsgArea;
		private StatusStrip statusStrip;
		private Panel pnlOperation;
        private SaveFileDialog saveFileDialogH264;
		private OpenFileDialog openFileDialogSetting;
		private SaveFileDialog saveFileDialogSetting;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem recentFileRToolStripMenuItem;
		private ToolStripMenuItem showRecentLogsToolStripMenuItem;
		private ToolStripMenuItem rebootFirmToolStripMenuItem;
		private ToolStripMenuItem openCommandDialogCToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripSeparator toolStripSeparator4;
		private ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem newSettingsToolStripMenuItem;
		private TabControl tabSettings;
		private TabPage tabPageEnc;
		private GroupBox groupBox6;
		private ComboBox cmbEncOutputTsPacketFormat;
		private GroupBox groupBox13;
		private Label label5;
		private ComboBox cmbEncOutputAudioFormat;
		private Panel pnlEncOutputAudioBitrateCmb;
		private ComboBox cmbEncOutputAudioBitrate;
		private Label label23;
		private Panel pnlEncOutputAudioBitrateTxtVbr;
		private TextBox txtEncOutputAudioBitrateAverage;
		private Label label47;
		private TextBox txtEncOutputAudioBitratePeak;
		private Label label48;
		private GroupBox groupBox12;
		private Label label2;
		private ComboBox cmbEncOutputVideoRateCtrl;
		private Panel pnlEncOutputVideoCbr;
		private Label label3;
		private TextBox txtEncOutputVideoBitrateCbr;
		private Panel pnlEncOutputVideoVbr;
		private Label label4;
		private TextBox txtEncOutputVideoBitrateAverage;
		private Label lbl;
		private TextBox txtEncOutputVideoBitratePeak;
		private Label label56;
		private GroupBox groupBox7;
		private TextBox txtEncOutputPidPcr;
		private TextBox txtEncOutputPidSit;
		private TextBox txtEncOutputPidPmt;
		private TextBox txtEncOutputPidAudio;
		private TextBox txtEncOutputPidVideo;
		private Label label25;
		private Label label36;
		private Label label37;
		private Label label38;
		private Label label39;
		private Label label9;
		private TextBox txtEncOutputSystemBitrate;
		private Label label7;
		private ComboBox cmbEncOutputRoute;
		private Button btnEncOutputRef;
		private TextBox txtEncOutputFile;
		private GroupBox groupBox5;
		private Label label1;
		private Label label8;
		private ComboBox cmbEncInputVideoFormat;
		private TabPage tabPageDec;
		private GroupBox groupBox8;
		private ComboBox cmbDecInputTsPacketFormat;
		private Label label57;
		private GroupBox groupBox10;
		private TextBox txtDecInputPcr;
		private TextBox txtDecInputSit;
		private TextBox txtDecInputPidPmt;
		private TextBox txtDecInputPidAudio;
		private TextBox txtDecInputPidVideo;
		private Label label40;
		private Label label41;
		private Label label42;
		private Label label43;
		private Label label44;
		private Button btnDecInputRef;
		private Label label10;
		private ComboBox cmbDecInputRoute;
		private TextBox txtDecInputFile;
		private ComboBox cmbDecInputAudioFormat;
		private Label label12;
		private ComboBox cmbDecInputVideoFormat;
		private Label label11;
		private GroupBox pnlDecStart;
        private Label label6;
        private TrackBar sldDecStart;
        private GroupBox pnlFirmFile;
        private Label lblFirmVersion;
        private Button btnFirmFileRef;
        private TextBox txtFirmFile;
        private Label label13;
        private OpenFileDialog openFileDialogFirm;
        private TextBox txtEncInputRoute;
        private TextBox txtEncTsFormat;
        private Label label14;
        private TextBox txtDecTsFormat;
        private Label label15;
        private Label LblVersion8051;
        private Label LblVersionCPLD;
        private Label LblVersionFPGA;
		private ComboBox CmbBoxCBR;
		private ComboBox CmbBoxVBRAvg;
		private ComboBox CmbBoxVBRPeak;
		private Control currentFocus;
		/// <summary>
		/// Starts as NotConnect; the Escape key resets the chip only while this is Operating or
		/// Processing.
		/// </summary>
		private ScreenMode currentScreenMode = ScreenMode.NotConnect;

		/// <summary>
		/// No CharSet is given, so the string is marshaled with the default ANSI setting.
		/// </summary>
		[DllImport("ApCmn.dll", EntryPoint = "ApCmnStrToUnsignedInt")]
		private static extern int ApCmnStrToUnsignedInt(string str);

		/// <summary>
		/// Returns the library's year, month and day through the three ref arguments, which the
		/// caller must initialize before the call.
		/// </summary>
		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManGetVersion", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManGetVersion(ref int ot_ipVerYear, ref int ot_ipVerMonth, ref int ot_ipVerDay);

		/// <summary>
		/// Every CPLDMan import returns CPLDManResult_T, where CPLD_RESULT_SUCCESS is zero and each
		/// other value names a failure.
		/// </summary>
		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManInitialize", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManInitialize();

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManUninitialize", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManUninitialize();

		/// <summary>
		/// Open and Close take the bus number that identifies the board.
		/// </summary>
		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManOpen", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManOpen(int in_iBusNo);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManClose", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManClose(int in_iBusNo);

		/// <summary>
		/// The CodecVideo and CodecAudio functions take a codec number, the TXVideo functions a
		/// transmitter number; Get variants write through ref, Set variants take the value
		/// directly.
		/// </summary>
		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecVideoSrcGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecVideoSrcGet(int in_iBusNo, int in_iCodecNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecVideoSrcSet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecVideoSrcSet(int in_iBusNo, int in_iCodecNo, int in_iValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManTXVideoSrcGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManTXVideoSrcGet(int in_iBusNo, int in_iTXNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManTXVideoSrcSet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManTXVideoSrcSet(int in_iBusNo, int in_iTXNo, int in_iValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecVideoResGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecVideoResGet(int in_iBusNo, int in_iCodecNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManTXVideoResGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManTXVideoResGet(int in_iBusNo, int in_iTXNo, ref int ot_ipValue);

		/// <summary>
		/// Load calls the three version reads below with miBusNo and shows a successful result in
		/// hexadecimal.
		/// </summary>
		[DllImport("CPLDMan.dll", EntryPoint = "CPLDMan8051Version", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDMan8051Version(int in_iBusNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCPLDVersion", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCPLDVersion(int in_iBusNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManFPGAVersion", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManFPGAVersion(int in_iBusNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecAudioRateGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecAudioRateGet(int in_iBusNo, int in_iCodecNo, ref int ot_ipValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecStartDecodeSet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecStartDecodeSet(int in_iBusNo, int in_iCodecNo, int in_iValue);

		[DllImport("CPLDMan.dll", EntryPoint = "CPLDManCodecAudioFlagGet", CharSet = CharSet.Ansi)]
		public static extern CPLDManResult_T CPLDManCodecAudioFlagGet(int in_iBusNo, int in_iCodecNo, ref int ot_ipValue);

		/// <summary>
		/// Created at field initialization.
		/// </summary>
		private Mb86H55rebDll.Mb86H55reb mb86h55rebOriginal = new Mb86H55rebDll.Mb86H55reb();
		private OptionForm option = new OptionForm();
		/// <summary>
		/// Public and replaceable: Load swaps this instance for one read from a settings file, and
		/// every later board call goes through whichever instance is current.
		/// </summary>
		public Mb86H55rebDll.Mb86H55reb	mb86h55reb	= new Mb86H55rebDll.Mb86H55reb();
        private bool isRepeatOperation = false;

		public frmMain( int in_iChipNo, int in_iBusNo, bool in_bDirectShowEnabled, int in_iCategory )
		{
			// Runs first so the designer controls exist before any handler touches them.
			InitializeComponent();
	
			// Only stored here; Load, the power handler and the CPLD calls read these values
			// later.
			miChipNo			= in_iChipNo;
			miBusNo				= in_iBusNo;
			mbDirectShowEnabled = in_bDirectShowEnabled;
			miCategory			= in_iCategory;
		}

		private void frmMain_Load(object sender, EventArgs e)
		{
			string[] args = Environment.GetCommandLineArgs();
            string strSettingFileName = string.Empty;
            FileStream stream = null;

            // Subscribes to a static event; FormClosing removes the same handler on a real close.
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);

			// Uses the chip number as a list position, so the board list must hold an item at
			// position miChipNo.
			cmbBoardSelection.SelectedIndex = miChipNo;
			if (!mbIsMb86h55rebOpened) {
				// ExitThread ends this thread's message loop, so the application closes without
				// showing the form.
				System.Windows.Forms.Application.ExitThread(); // リソースの解放
				return;
			}
            // The settings-file load and tab setup below only run once the board is open; if Open
            // has not set mbIsMb86h55rebOpened by this point, the message loop is ended and the
            // rest of Load is skipped.
            Size = new Size(699, 676);

			// H264 or H56
            if (Mb86H55rebDll.Mb86H55reb.SubsystemId == Mb86H55rebDll.Mb86H55reb.SUBSYSTEM_ID_HDMI && Mb86H55rebDll.Mb86H55reb.FirmLSIVersion == Mb86H55rebDll.Mb86H55reb.LSI_VERSION_H56)
            {
				// For MB86H55/56
                cmbEncInputVideoFormat.DataSource = NorbetraH264VideoFormatEncStrH56;
				// Encoder and decoder tabs are switched together, so both offer the six-entry H56
				// list or both the four-entry list.
				cmbDecInputVideoFormat.DataSource = DecH264VideoFormatStrH56;
			} else {
				// Any other subsystem or LSI version falls back to the four-entry lists.
				cmbEncInputVideoFormat.DataSource = NorbetraH264VideoFormatEncStr;
			    cmbDecInputVideoFormat.DataSource = DecH264VideoFormatStr;
			}
            // DataSource is assigned before SelectedIndex because an index is valid only once the
            // items are bound.
            cmbEncOutputVideoRateCtrl.DataSource = VideoRateCtrlStr;
			cmbEncOutputTsPacketFormat.DataSource = TsPacketFromatH264Str;
			cmbEncOutputVideoRateCtrl.SelectedIndex = 0;	//CBR

			// Input H264
			pnlEncOutputVideoCbr.Top  = pnlEncOutputVideoVbr.Top;
			// The CBR panel is moved onto the VBR panel's position so both occupy the same spot in
			// the group.
			pnlEncOutputVideoCbr.Left = pnlEncOutputVideoVbr.Left;
			// Only the horizontal position is aligned for the audio panels.
			pnlEncOutputAudioBitrateTxtVbr.Left = pnlEncOutputAudioBitrateCmb.Left;
			// Decoder packet format choices come from the same three-entry list as the encoder
			// output.
			cmbDecInputTsPacketFormat.DataSource = TsPacketFromatH264Str;

			try
			{
			    try
			    {
                    // A per-chip file such as Config0.plyr for chip 0 is preferred; when it is
                    // absent, DefaultSetting.plyr is opened, and if that is also missing the
                    // FileStream constructor throws into the outer catch, which only logs the
                    // message.
                    strSettingFileName = "Config" + miChipNo + ".plyr";
                    // The name is relative, so it is looked up in the current working directory.
                    if (File.Exists(strSettingFileName))
                    {
                        // Opened read-only, since the file is only deserialized here.
                        stream = new FileStream(strSettingFileName, FileMode.Open, FileAccess.Read);
                    }
                    else
                    {
                        strSettingFileName = "DefaultSetting.plyr";
                        stream = new FileStream(strSettingFileName, FileMode.Open, FileAccess.Read);
                    }
                    try
                    {
                        // Any deserialization failure is swallowed, leaving mb86h55reb as the
                        // instance created at field initialization, so the firmware checks below
                        // still run on default values.
                        try
                        {
                            // シリアル化ファイルを、開いているストリームから逆シリアル化する
                            XmlReader reader = new XmlTextReader(stream) { XmlResolver = null };
                            // The serializer is built for the library type, so the XML root must
                            // describe an Mb86H55reb.
                            XmlSerializer serializer = new XmlSerializer(typeof(Mb86H55rebDll.Mb86H55reb));
                            // この例では、格納する型を宣言しています。
                            mb86h55reb = (Mb86H55rebDll.Mb86H55reb)serializer.Deserialize(reader);
                            // These fields are reapplied after deserialization because the file's
                            // values for chip number, operation mode and output file name must not
                            // carry over from the board that saved it; h264FileName becomes e.g.
                            // h264(1).mpg for chip 1.
                            mb86h55reb.SetChipNo(miChipNo);
                            mb86h55reb.operationMode = Mb86H55rebDll.Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec;
                            mb86h55reb.CommitProperty();
                            // Stamps the running application's version onto the loaded settings.
                            mb86h55reb.ProductVersion = Application.ProductVersion;
                            mb86h55reb.h264FileName = "h264(" + miChipNo + ").mpg";
                        }
                        catch (Exception)
                        {
                        }
                    }
                    finally
                    {
                        // stream stays null only if neither FileStream constructor completed, and
                        // in that case this finally is never reached with an open handle.
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }

                    // Both settings dialogs start on the file that was just opened, e.g.
                    // Config0.plyr or DefaultSetting.plyr.
                    openFileDialogSetting.FileName = strSettingFileName;
                    saveFileDialogSetting.FileName = strSettingFileName;
                    SetTitle(strSettingFileName);

                    // An empty firmware name skips the check; a named but missing file is only
                    // reported, and the name is still passed on below.
                    if (mb86h55reb.firmFileName != "" && !System.IO.File.Exists(mb86h55reb.firmFileName))
                    {
                        DispMessage("The firm file cannot be opened in setting file.");
                    }

                    // With a selected board the firmware is actually loaded; with none, its name
                    // is only displayed.
                    if (cmbBoardSelection.SelectedIndex != -1)
                    {
                        ChangeFirmFile(mb86h55reb.firmFileName);
                    }
                    else
                    {
                        ShowFirmFile(mb86h55reb.firmFileName);
                    }
			    }
			    catch ( Exception ex )
			    {
				    // Concatenating a null InnerException adds nothing, so the message shows only
				    // the outer text when there is no inner exception.
				    DispMessage ( "The file cannot be opened. \r\n(" + ex.Message + "\r\n"
				    + ex.InnerException + ")" );
			    }
			}
			finally
			{
                // Runs even when loading fails, so the encode or decode page is always populated
                // for the current tab.
                tabSettings_Selected(null, null);
			}

            // 初期ファイル名は、新しく作ったもの
            openFileDialogSetting.FileName = "";
            // Replaces the names set from the loaded file, so the dialogs and title afterwards
            // show "New setting".
            saveFileDialogSetting.FileName = "New setting";
            SetTitle("New setting");
			
			// デフォルト設定ファイル設定
			ChangeCurrentDirectry( Application.StartupPath + "\\DefaultSetting.plyr" );

			// Captured after Size is set so frmMain_Resize has a baseline; before this point
			// originalWidth is 0 and resizing is ignored.
			originalWidth	= this.Width;
			originalHeight	= this.Height;

			// Read after ChangeCurrentDirectry, so every dialog starts in whatever directory is
			// current at this point.
			openFileDialogH264.InitialDirectory		= Environment.CurrentDirectory;
			openFileDialogMpeg2.InitialDirectory	= Environment.CurrentDirectory;
			saveFileDialogH264.InitialDirectory		= Environment.CurrentDirectory;
			openFileDialogSetting.InitialDirectory	= Environment.CurrentDirectory;
			saveFileDialogSetting.InitialDirectory	= Environment.CurrentDirectory;
			openFileDialogFirm.InitialDirectory		= Environment.CurrentDirectory;
			UpdateRecentFilesMenu();

            // Caption becomes e.g. "Device 1" for chip 1.
            this.Text = "Device " + miChipNo;

            // CPLD バージョン取得
            frmMain.CPLDManResult_T      emRet;
            // One variable is reused for all three version reads; a failed call prints N/A instead
            // of a stale value from the previous read.
            int iVersionTmp = 0;

            // 8051
            emRet = CPLDMan8051Version(miBusNo, ref iVersionTmp);
            if (emRet != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
            {
                // Text is appended to the designer label rather than replacing it, so each version
                // label gains exactly one suffix per Load.
                LblVersion8051.Text += " N/A.";
            }
            else
            {
                // Conversion.Hex shows the raw value in hexadecimal, e.g. 18 appears as 12.
                LblVersion8051.Text += " " + Conversion.Hex(iVersionTmp);
            }

            // CPLD
            emRet = CPLDManCPLDVersion(miBusNo, ref iVersionTmp);
            if (emRet != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
            {
                LblVersionCPLD.Text += " N/A.";
            }
            else
            {
                // Same pattern for the CPLD version: hexadecimal on success, " N/A." on failure.
                LblVersionCPLD.Text += " " + Conversion.Hex(iVersionTmp);
            }

            // FPGA
            emRet = CPLDManFPGAVersion(miBusNo, ref iVersionTmp);
            if (emRet != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
            {
                LblVersionFPGA.Text += " N/A.";
            }
            else
            {
                // Same pattern for the FPGA version.
                LblVersionFPGA.Text += " " + Conversion.Hex(iVersionTmp);
            }

            // Record only mode
            if (miCategory == (int)HDCapMgr.Category.Generic)
            {
                // Removed after tabSettings_Selected has already run, leaving the encode page as
                // the only tab, at index 0.
                tabSettings.TabPages.Remove(tabPageDec);
            }
		}

        /// <summary>
        /// サスペンド/レジュームイベント処理
        /// </summary>
        /// <param name="sender">イベント先</param>
        /// <param name="e">イベントパラメータ</param>
        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Only Resume and Suspend are handled; every other power mode is ignored.
            switch (e.Mode)
            {
                case PowerModes.Resume: //レジューム
                    // A resume before a board has been selected is ignored, since there is no chip
                    // to reopen.
                    if (cmbBoardSelection.SelectedIndex < 0)
                    {
                        break;  // 初期化前は何もしない
                    }
                    //サスペンド前のボードを再度オープンする
                    mb86h55reb.DirectShowEnabled(miChipNo, mbDirectShowEnabled);
                    // The form's handle is passed to Open; this window's messages reach
                    // DoMb86h55Events through WndProc.
                    mbIsMb86h55rebOpened = mb86h55reb.Open(miChipNo, this.Handle);
                    if (!mbIsMb86h55rebOpened)
                    {
                        // On failure the flag stays false, so a later real close skips Close for
                        // this board.
                        MessageBox.Show("Device " + miChipNo + ": Open failed!!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        mb86h55reb.ApplyGpio();
                        mb86h55reb.RebootFirm();
                        // The screen is switched to Processing before Reset so the controls are
                        // locked while the board restarts.
                        SetScreenMode(ScreenMode.Processing);
                        mb86h55reb.Reset();
                    }
                    break;
                case PowerModes.Suspend:    //サスペンド
                    // The board is closed before sleep so the resume branch can reopen it cleanly.
                    mb86h55reb.Close();
                    break;
                default:
                    break;
            }
        }

		// 終了処理
		private void frmMain_FormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
		{
            // Only an explicit exit with mbIsFormClose set really closes the form; it releases the
            // board once and unhooks the static power event, which would otherwise keep this form
            // referenced.
            if (mbIsFormClose)
            {
                // The flag guards against closing the board twice and is cleared once it is
                // closed.
                if (mbIsMb86h55rebOpened)
                {
                    mb86h55reb.Close();
                    mbIsMb86h55rebOpened = false;
                }

                // A new delegate for the same method and target compares equal, so this removes
                // the handler added in Load.
                SystemEvents.PowerModeChanged -= new PowerModeChangedEventHandler(SystemEvents_PowerModeChanged);

                e.Cancel = false;           // FormClosing 許可
                return;
            }

            // 終了ボタン押下時
			e.Cancel = true;	// FormClosing 禁止
            // The form is hidden, not disposed, so the board stays open and the instance can be
            // shown again.
            this.Visible = false;   // ウィンドウのみを非表示化し、終了時にプロセスを破棄する
                                    // タスクバーにプロセスが残るのは見た目が悪いため
		}

        // メッセージ処理
        protected override void WndProc(ref Message m)
        {
			// Board events are handled before default processing so driver messages posted to this
			// window's handle are seen first.
			DoMb86h55Events( ref m );	// 自前で拡張したメッセージループ
            base.WndProc(ref m);
		}

		private void frmMain_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Escape acts only in Operating or Processing; in Idle, SeriousError, DeviceDisabled
			// or NotConnect it does nothing.
			if( e.KeyCode == Keys.Escape ) {
				// エスケープキーリセット
				if ( currentScreenMode == ScreenMode.Operating ||
				     currentScreenMode == ScreenMode.Processing ) {
					// Same order as the resume path: the screen is locked in Processing before
					// Reset is issued.
					SetScreenMode( ScreenMode.Processing ) ;
					mb86h55reb.Reset() ;
				}
			}

			// Modifiers must equal Control exactly, so Ctrl+Shift+O does not open the dialog.
			if( e.Modifiers == Keys.Control && e.KeyCode == Keys.O ) {
				// The same OptionForm instance is shown modally each time, so its state carries
				// over between openings.
				option.ShowDialog();
			}
		}

		private void tabSettings_Selected(object sender, TabControlEventArgs e)
		{
			// Index 0 fills the encode page, index 1 the decode page, and any other index does
			// nothing; sender and e are not read, which lets Load call this with nulls.
			switch( tabSettings.SelectedIndex ) {
				case 0:	// Encode
					SelectedTabPageEncode();
					break;
				case 1: // DEcode
					SelectedTabPageDecode();
					break;
			}
		}

		private void frmMain_Resize(object sender, EventArgs e)
		{
			int	deltaH;
			int	newTabSettingH;

			// Guards against Resize events raised before Load has recorded the original size.
			if( originalWidth <= 0 ) {
				// Also skips the Resize raised when Load sets Size, because the baseline is
				// recorded only after that.
				return;
			}

			// Width is pinned; only height may change, and the difference goes to the settings
			// tab.
			this.Width	= originalWidth ;
			// Example: with a baseline of 676, dragging the window to 700 gives a delta of 24, so
			// the tab grows by 24 and 700 becomes the new baseline.
			deltaH		= this.Height - originalHeight ;

			newTabSettingH = tabSettings.Height + deltaH ;
			// A shrink that would give the tab a negative height is undone by restoring the
			// previous window height.
			if ( newTabSettingH < 0 ) {
				this.Height = originalHeight ;
				// Setting Height raises Resize again; that nested call sees a zero delta and
				// leaves the tab unchanged.
				return ;
			}

			tabSettings.Height += deltaH ;
			// The baseline moves with each accepted resize, so the next delta is relative to this
			// height.
			originalHeight	    = this.Height ;
		}
 	}
}
