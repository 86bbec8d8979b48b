/*
 * Drives encoding and decoding on one chip slot, numbered 0 to 63, through native calls into
 * ApCmn.dll and ApScenario.dll. Open claims the slot with a named global mutex, initialises the
 * library with a window handle, and reads the firmware and subsystem data; Close undoes these
 * steps. Settings sit in fields and are turned into a NORBETRAProperty by SetToNORBETRAProperty
 * each time the library needs them; after CommitProperty, every setter pushes its change at once
 * through UpdateBitrate, UpdateTsFormat or ApplyGpio. Encode, Decode and StartPause only send an
 * init request; OnMsg, fed the window messages, starts or pauses the stream when that request
 * completes and maps each message to an AsyncEventResult. Per-slot state lives in static arrays
 * indexed by the slot, so all instances in the process that use the same slot share it.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using System.Threading;

namespace Mb86H55rebDll
{
    /// <summary>
    /// XmlSerializer builds instances through the implicit parameterless constructor, so every
    /// field initializer below is also the default for settings loaded from XML.
    /// </summary>
    public class Mb86H55reb
    {
        #region ApCmn.dll includute
        ///////////////////////////////////////////////////////////////////////
        private const int LOG_NUMOF_LOGBUFF         = 1024;
        private const int LOG_SIZEOF_LOGBUFF        = 1024;
        /// <summary>
        /// 1024 × 1024 = 1,048,576, used as the StringBuilder capacity in RecentLogs, which fixes
        /// the size of the buffer ApCmnGetLogString may write into.
        /// </summary>
        private const int LOG_SIZEOF_TOTAL_LOGBUFF  = (LOG_NUMOF_LOGBUFF * LOG_SIZEOF_LOGBUFF);  // 1 MByte

        [DllImport( "ApCmn.dll" )]
        static extern E_ApCmnEvent ApCmnEventGetFactor( int in_iChipNo, int fd);

        /// <summary>
        /// With no StructLayout attribute the struct is sequential with the default ANSI character
        /// set, so the three strings are inline ANSI arrays of 256, 1024 and 261 characters. 261 is
        /// MAX_PATH + 1. The field order and sizes must match the native struct that
        /// ApCmnErrGetInfo fills.
        /// </summary>
        private struct ApCmnErrInfo
        {
            public E_ApCmnErr   errClass;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string       comment;
            public uint         errCode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string       errMsg;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string       srcFileName;    // 実際に例外を発生させたソースコードのファイル名
            public uint         srcLine;        // 実際に例外を発生させたソースコードの行番号
        }
        /// <summary>
        /// Returns the details of the last ApCmn error; OnMsg and GetDetailErrorDescription read
        /// the class, comment, message and source location from it.
        /// </summary>
        [DllImport("ApCmn.dll")]
        static extern void ApCmnErrGetInfo(out ApCmnErrInfo errInfo);

        /// <summary>
        /// Takes no chip number, so the choice made through SetIsSaveLog is not tied to any slot.
        /// </summary>
        [DllImport("ApCmn.dll")]
        static extern void ApCmnSetLogOption(uint option);    /* 下位DLLログ出力有無切替(option：1：ログ出力)       */

        /// <summary>
        /// Values run from 0 in declaration order and must match the native error classes. OnMsg
        /// singles out only the two DirectShow classes; every other class is reported as serious.
        /// </summary>
        private enum E_ApCmnErr
        {
            E_ApCmnErrNothing,
            E_ApCmnErrWin,
            E_ApCmnErrSys,
            E_ApCmnErrUsr,
            E_ApCmnErrCom,
            E_ApCmnErrDirectShowEventWarning,
            E_ApCmnErrDirectShowEventAbort,
            E_ApCmnNumofErr
        };
        private enum E_ApCmnEvent
        {
            E_ApCmnEventNothing,
            E_ApCmnEventStreamReadComplete,
            E_ApCmnEventStreamWriteComplete,
            E_ApCmnEventIoctl,
            E_ApCmnEventError,
            E_ApCmnEventElse,
            E_ApCmnNumofEvent
        };
        #endregion

        #region ApCmnLib.dll
        ///////////////////////////////////////////////////////////////////////
        private const int APCMN_FD_MAX = 64;
        [DllImport("ApCmn.dll")]
        static extern int ApCmnStrToUnsignedInt(string str);
        [DllImport("ApCmn.dll", CharSet = CharSet.Ansi)]
        static extern void ApCmnGetLogString(StringBuilder str);
        [DllImport("ApCmn.dll", CharSet = CharSet.Ansi)]
        static extern void ApCmnLogNorbetraStr(string str);

        [DllImport("ApCmn.dll", CharSet = CharSet.Ansi)]
        static extern void ApCmnDirectShowEnabled(int in_iChipNo, int in_iFlag);
        [DllImport("ApCmn.dll", CharSet = CharSet.Ansi)]
        static extern IntPtr ApCmnGetSourceFilter(int in_iChipNo);

        /// <summary>
        /// Maps the flag to 1 or 0. Unlike most members it takes the slot as an argument instead of
        /// using miChipNo, so it works on any slot number the caller gives.
        /// </summary>
        public void DirectShowEnabled(int in_iChipNo, bool in_bFlag)
        {
            if (in_bFlag)
            {
                ApCmnDirectShowEnabled(in_iChipNo, 1);
            }
            else
            {
                ApCmnDirectShowEnabled(in_iChipNo, 0);
            }
        }

        /// <summary>
        /// Uses this instance's slot; with no slot set, -1 is passed through unchanged.
        /// </summary>
        public IntPtr GetSourceFilter()
        {
            return ApCmnGetSourceFilter(miChipNo);
        }

        ///////////////////////////////////////////////////////////////////////
        #endregion

        #region ApScenario.dll
        ///////////////////////////////////////////////////////////////////////
        enum BOOL{ FALSE, TRUE};

        /// <summary>
        /// BOOL is an int-sized enum with FALSE = 0 and TRUE = 1. Results are compared by equality,
        /// so Open counts any value other than 0 as success, while UpdateBitrate counts any value
        /// other than 1 as failure.
        /// </summary>
        [DllImport( "ApScenario.dll" )]
        static extern BOOL ApSceNorbetraInit(int pciNoArg, int hWnd);

        [DllImport( "ApScenario.dll" )]
        static extern void ApSceNorbetraTerminate(int in_iChipNo);

        /// <summary>
        /// Marshaled with Unicode strings, so inputfile and outputfile are inline 261-character
        /// wide arrays. The field order is the native layout, so members cannot be reordered, added
        /// or removed on this side alone. The two builders create it fresh each time, and every
        /// member they do not set stays zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        private struct NORBETRAProperty
        {
            public AudioFormatEnum audioFmt;
            public int audioFmtReload;
            /// <summary>
            /// Copied inline as exactly four ints; _h264AudioBitrateCbrs starts with
            /// NORBETRA_AUDIO_FORMAT_KIND = 4 elements to fill it.
            /// </summary>
            [MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 4)]
            public int[] audioBitrateCbr;
            public int audioBitrateVbrAverage;
            public int audioBitrateVbrPeak;
            public NORBETRAAudioLpcmEnum audioLpcm;
            public NORBETRAProfileEnum profile;
            public NORBETRAPortEnum inputPort;
            public NORBETRAPortEnum outputPort;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string inputfile;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string outputfile;
            public NORBETRAVideoRateCtlEnum videoRateCtl;
            public NORBETRABitrateCalcEnum bitrateCalckind;
            public int videoBitrateCbr;
            public int videoBitrateVbrAverage;
            public int videoBitrateVbrPeak;
            /// <summary>
            /// Carries the rate mode and mux rate to and from ApSceNorbetraCalcVideoBitrateParam.
            /// SetToNORBETRAProperty fills it from the saved videoBitrateParam field, not in the
            /// two builders.
            /// </summary>
            public NORBETRAVideoBitrateParam videoBitrateParam;
            public NORBETRAVideoFormatEnum videoInputFmt;
            public NORBETRAVideoFrameEnum videoInputFrm;
            public NORBETRAVideoFormatEnum videoOutputFmt;
            public NORBETRAVideoFrameEnum videoOutputFrm;
            public Int32 video3des;
            public double speedSlow;
            public Int32 isMute;
            /// <summary>
            /// Only SetToNORBETRAPropertyForDecode sets this, from the public startPosition field;
            /// an encode property sends 0.
            /// </summary>
            public UInt64 startPosition;
        }
        /// <summary>
        /// Sequential by default, with 16-bit and 32-bit members mixed, so default packing adds
        /// padding that must match the native struct. This class reads and writes only muxRate; the
        /// other members are saved and sent back exactly as the library returned them.
        /// </summary>
        private struct NORBETRAVideoBitrateParam
        {
            public ushort vRateMode;
            public uint vBitrate;
            public ushort vAveBitrate;
            public ushort vMinBitrate;
            public ushort vMaxBitrate;
            public uint muxRate;
            public uint isValid;
        }
        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraInitEnc(int in_iChipNo, ref NORBETRAProperty prop,[In, Out] int[] pids);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraInitDec(int in_iChipNo, ref NORBETRAProperty prop,[In, Out] int[] pids);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraInitStartPause(int in_iChipNo, ref NORBETRAProperty prop,[In, Out] int[] pids);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraStartEnc(int in_iChipNo);
        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraStartDecNormal(int in_iChipNo);
        /// <summary>
        /// The only start call that returns a result; Slow turns RequestComplete into
        /// OperationComplete.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern NORBETRAResultEnum ApSceNorbetraStartDecSlow(int in_iChipNo, double speed);
        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraStartDecFrameAdvance(int in_iChipNo);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraPause(int in_iChipNo);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraSetMuteMode(int in_iChipNo, BOOL isMute);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraStop(int in_iChipNo);

        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraReset(int in_iChipNo);

        /// <summary>
        /// Reset ignores this BOOL result.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern BOOL ApSceNorbetraCancelRequest(int in_iChipNo);

        /// <summary>
        /// req is in/out. OnMsg sets it to NORBETRAEnmReqNothing before the call and acts on the
        /// request the library reports back.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern NORBETRAResultEnum ApSceOnNorbetraMessage(int in_iChipNo, UInt32 msgVal, ref NORBETRARequestEnum req);

        /// <summary>
        /// UpdateBitrate reads muxRate back after a Videobase calculation, and the three video
        /// bitrates after a Systembase one; TRUE means the values are usable.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern BOOL ApSceNorbetraCalcVideoBitrateParam(int in_iChipNo, ref NORBETRAProperty prop);

        [DllImport("ApScenario.dll")]
        static extern void ApSceSetOperationMode(int in_iChipNo, NORBETRAFuncModeEnum mode);

        [DllImport("ApScenario.dll")]
        static extern void ApSceSetParameterCanChange(int in_iChipNo, BOOL canChange);

        [DllImport("ApScenario.dll")]
        static extern void ApSceSetIsSaveLog(int in_iChipNo, BOOL isSaveLog);

        /// <summary>
        /// Takes separate MPEG-2 and H.264 formats; UpdateTsFormat passes h264TsFormat for both.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern void ApSceSetTsFormat(int in_iChipNo, NORBETRATsFormatEnum tsFormatMpeg2, NORBETRATsFormatEnum tsFormatH264);

        /// <summary>
        /// Three 32-bit words that OnMsg prints as eight hex digits each.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern void ApSceGetXerrorInfo(int in_iChipNo, out uint mErrInfo, out uint vErrInfo, out uint aErrInfo);

        [DllImport("ApScenario.dll")]
        static extern NORBETRARequestEnum ApSceGetCurrentRequest(int in_iChipNo);

        [DllImport("ApScenario.dll")]
        static extern BOOL ApSceHdmiIsEnabled(int in_iChipNo);

        [DllImport("ApScenario.dll")]
        static extern BOOL ApSceAnalogBoardIsEnabled(int in_iChipNo);

        /// <summary>
        /// Wraps one 261-character Unicode path so RebootFirm can pass firmFileName by reference;
        /// the marshaler truncates a longer string to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
        private struct FirmFileName
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
            public string firmfile;
        }
        [DllImport("ApScenario.dll")]
        static extern void ApSceRebootFirm(int in_iChipNo, ref FirmFileName file);

        /// <summary>
        /// Fills eight 16-bit words. Open reads only words 2 and 3; RebootFirm and GetFirmVersion
        /// keep the whole array in firmFileVersion.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern void ApSceGetFirmVersion(int in_iChipNo, [In, Out] UInt16[] firmVersion);
        [DllImport("ApScenario.dll")]
        static extern void ApSceNorbetraApplySettingGpioVideoFormat(int in_iChipNo, ref NORBETRAProperty prop);
        /// <summary>
        /// Open reads only element 0 of the eight it allocates.
        /// </summary>
        [DllImport("ApScenario.dll")]
        static extern void ApSceGetSubsystemId(int in_iChipNo, [In, Out] UInt16[] SubsystemId);

        enum NORBETRAPidTypeEnum
        {
            NORBETRAEnmInputVideoPid,
            NORBETRAEnmInputAudioPid,
            NORBETRAEnmInputPmtPid,
            NORBETRAEnmInputSitPid,
            NORBETRAEnmInputPcrPid,
            NORBETRAEnmOutputVideoPid,
            NORBETRAEnmOutputAudioPid,
            NORBETRAEnmOutputPmtPid,
            NORBETRAEnmOutputSitPid,
            NORBETRAEnmOutputPcrPid,
            NORBETRAEnmPidMax
        };
        /// <summary>
        /// Values from 0 in declaration order must match the native port codes. The builders choose
        /// input and output ports from h264Route and SubsystemId.
        /// </summary>
        private enum NORBETRAPortEnum
        {
            NORBETRAEnmPortHdmi,
            NORBETRAEnmPortFile,
            NORBETRAEnmPortStreamport,
            NORBETRAEnmAnalogboard
        };
        /// <summary>
        /// Request codes that ApSceOnNorbetraMessage reports back. OnMsg acts on InitEnc, InitDec,
        /// InitStartPause, StopDecCore, Stop and Reset, treats Nothing as an unknown event, and
        /// reports any other completed request as OperationComplete.
        /// </summary>
        private enum NORBETRARequestEnum
        {
            NORBETRAEnmReqNothing,
            NORBETRAEnmReqInitEnc1pic,
            NORBETRAEnmReqInitEnc,
            NORBETRAEnmReqInitDec,
            NORBETRAEnmReqInitDec1pic,
            NORBETRAEnmReqInitStartPause,
            NORBETRAEnmReqStartEnc,
            NORBETRAEnmReqStartEnc1Pic,
            NORBETRAEnmReqStartDecNormal,
            NORBETRAEnmReqStartDecSlow,
            NORBETRAEnmReqStartDecFrameAdvance,
            NORBETRAEnmReqStartDec1pic,
            NORBETRAEnmReqPause,
            NORBETRAEnmReqStop,
            NORBETRAEnmReqReset,
            NORBETRAEnmReqMute,
            NORBETRAEnmReqStopDecStream,
            NORBETRAEnmReqStopDecCore
        };
        /// <summary>
        /// OnMsg and Slow act only on RequestComplete; any other value leaves their result at
        /// OperationContinue.
        /// </summary>
        private enum NORBETRAResultEnum
        {
            NORBETRAEnmResultContinue,
            NORBETRAEnmResultRequestComplete
        };
        /// <summary>
        /// Indexes h264Pids. EnmPidNumofPid (5) is the array length, not a PID type.
        /// </summary>
        public enum PidTypeEnum
        {
            EnmPidVideo,
            EnmPidAudio,
            EnmPidPmt,
            EnmPidSit,
            EnmPidPcr,
            EnmPidNumofPid
        };
        /// <summary>
        /// Message numbers that OnMsg switches on; a Message whose Msg is none of these yields
        /// UnknownEvent.
        /// </summary>
        private const int APSCE_WM_EVENT               = 32769;
        private const int APSCE_WM_XERROR              = 32770;
        private const int APSCE_WM_SYSACK_ERROR        = 32771;
        private const int APSCE_WM_INVALID_CMD_ERROR   = 32772;
        private const int APSCE_WM_INVALID_PARAM_ERROR = 32773;
        private const int APSCE_WM_DECODE_ERROR        = 32774;
        private const int APSCE_WM_APCMN_ERROR         = 32775;
        private const int APSCE_WM_STREAM_ALREADY_START = 32776;
        private const int APSCE_WM_STREAM_FILE_ERROR    = 32777;
        private const int APSCE_WM_HDMI_CABLE_STATUS_CHANGED = 32778;
        private const int APSCE_WM_ENDOF_PARAMCHANGE    = 32779;
        private const int APSCE_WM_AUDIO_STATUS_CHANGE  = 32780;

        /// <summary>
        /// Returned by OnMsg and Slow. OperationContinue covers both a request still under way and
        /// several errors after which Reset was already called, so only the comment tells them
        /// apart.
        /// </summary>
        public enum AsyncEventResult
        {
            UnknownEvent,
            OperationContinue,
            OperationComplete,
            OperationCompleteStop,
            OperationCompleteAutoStop,
            OperationCancel,
            Warning,
            SeriousError,
            HdmiCableStatusChanged,
            AudioStatusChanged
        };
        ///////////////////////////////////////////////////////////////////////
        #endregion

        #region const variable
        /////////////////////////////////
        // const変数定義
        public const int    LSI_VERSION_H55 = 0x00000040;   // MB86H55
        public const int    LSI_VERSION_H56 = 0x00000041;   // MB86H56
        /// <summary>
        /// Compared with SubsystemId in both builders. Only this value selects the HDMI port; every
        /// other value, SUBSYSTEM_ID_ADDA included, selects the analog board.
        /// </summary>
        public const int    SUBSYSTEM_ID_HDMI       = 0x0000FFFF;   // HDMI MB86H55 REB board
        public const int    SUBSYSTEM_ID_ADDA       = 0x0000FFFE;   // MB86H55/H56 A/D D/A board
        /// <summary>
        /// UpdateBitrate writes this into the derived bitrate fields when the library rejects the
        /// settings, and sets isValidBitrate to false at the same time.
        /// </summary>
        public const int    BITRATE_INVALID_VAL     = (-1);
        public const int    MAX_BITRATE             = (1024 * 64 - 1);   // 65535
        public const int    MAX_PID_VALUE           = 0x1FFF;
        public const int    MAX_AUDIO_BITRATE_VBR   = 512;
        public const int    MIN_AUDIO_BITRATE_VBR   = 128;
        public const int    NORBETRA_MAX_BITRATE_CBR     = (1024 * 64 - 1);   // 65535
        public const int    NORBETRA_MAX_BITRATE_VBR     = (1024 * 64 - 1);   // 65535
        private const int   NORBETRA_FUNCTION_MODE_NUM   = 3;
        public const int    NORBETRA_MAX_PID_VALUE       = 0x1fff;
        /// <summary>
        /// Length of _h264AudioBitrateCbrs; it has to equal the SizeConst of
        /// NORBETRAProperty.audioBitrateCbr.
        /// </summary>
        private const int   NORBETRA_AUDIO_FORMAT_KIND   = 4;
        private const int   NORBETRA_MAX_AUDIO_BITRATE_VBR = 512;
        private const int   NORBETRA_MIN_AUDIO_BITRATE_VBR = 128;
        private const int MAX_PATH                  = 260;
        private const int NORBETRA_VERSION_REG_SIZE      = 16;
        ///////////////////////////////////
        #endregion

        #region member variables
        ////////////////////////////////
        // メンバ変数
        [XmlIgnore]
        private int     miChipNo                        = -1;
        /// <summary>
        /// Filled only by RebootFirm and GetFirmVersion; Open reads the version into a local array
        /// instead.
        /// </summary>
        [XmlIgnore]
        public ushort[] firmFileVersion                 = new UInt16[8];
        /// <summary>
        /// Static, so it holds the value from the most recent Open in the process, and
        /// XmlSerializer skips it.
        /// </summary>
        public static ulong SubsystemId                 = 0;
        public string ProductVersion;
        // 起動パラメータ(for Encode)  追加:2009/10/7============================
        [XmlIgnore]
        public ulong  startPosition;
        /// <summary>
        /// Sent by both builders. XmlIgnore keeps it out of saved settings and out of the Equals
        /// comparison, like startPosition above.
        /// </summary>
        [XmlIgnore]
        public NORBETRAProfileEnum profile;
        /// <summary>
        /// Output file when encoding and input file when decoding; the builders use it only when
        /// h264Route is EnmPortFile.
        /// </summary>
        public string h264FileName;                     // ファイル名
        /// <summary>
        /// Five entries indexed by PidTypeEnum, passed in/out to every init call.
        /// </summary>
        public int[] h264Pids                           = new int[(int)PidTypeEnum.EnmPidNumofPid]; // PIDリスト
        /// <summary>
        /// Path sent by RebootFirm; its marshaled form holds at most 260 characters plus the
        /// terminator.
        /// </summary>
        public string firmFileName                      = "";
        /// <summary>
        /// Outcome of the last UpdateBitrate: set to true at the start of each run and to false
        /// when the library rejects the settings.
        /// </summary>
        [XmlIgnore]
        public bool isValidBitrate                      = true;
        //===================================================================
        private StreamRouteEnum  _h264Route             = StreamRouteEnum.EnmPortFile;          // 入出力先(ファイル or IP or AVB )
        private NORBETRAVideoFormatEnum  _h264VideoFormat    = NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080;
        private NORBETRAVideoFrameEnum _h264VideoFrame       = NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i;
        private NORBETRAVideoRateCtlEnum _h264VideoRateCtl;
        private int _h264VideoBitrateCbr;
        private int _h264VideoBitrateAverage;
        private int _h264VideoBitratePeak;
        private int _h264SystemBitrate;
        private AudioFormatEnum _h264AudioFormat        = AudioFormatEnum.EnmAudioFmtMpeg1l2;
        private int[] _h264AudioBitrateCbrs             = new int[NORBETRA_AUDIO_FORMAT_KIND];
        private int _h264AudioBitrateAverage;
        private int _h264AudioBitratePeak;
        private NORBETRATsFormatEnum _h264TsFormat           = NORBETRATsFormatEnum.NORBETRAEnmTsFormat188;
        /// <summary>
        /// Gate for the setters. While it is false they only store values, so a new or deserialized
        /// object makes no native calls. CommitProperty sets it to true, and nothing in this class
        /// sets it back.
        /// </summary>
        private bool isCommitedProperty                 = false;
        private NORBETRAVideoBitrateParam videoBitrateParam; // ビットレート計算ロジックで使用されるV-RateModeとMUX Rateをセーブ/ロードするためにあります
        /// <summary>
        /// The fixed side of the bitrate pair. The video bitrate and rate-control setters choose
        /// Videobase, the system bitrate setter chooses Systembase, and UpdateBitrate reads back
        /// the other side. Being private, it is not saved by XmlSerializer.
        /// </summary>
        private NORBETRABitrateCalcEnum h264BitrateCalckind  = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase;

        public enum StreamRouteEnum
        {
            EnmPortFile,
            EnmPortStreamport
        };
        public enum BasebandRouteEnum
        {
            EnmPortHdmi,
            EnmPortAnalogBoard
        };
        public enum NORBETRAVideoFormatEnum
        {
            NORBETRAEnmVideoFmt1920x1080,
            NORBETRAEnmVideoFmt1440x1080,
            NORBETRAEnmVideoFmt1280x720,
            NORBETRAEnmVideoFmt720x480,
            NORBETRAEnmVideoFmt720x576,
            NORBETRAEnmVideoFmt960x540,
            EnmVideoNumofFmt
        };
        public enum NORBETRAVideoFrameEnum
        {
            NORBETRAEnmVideoFrm_60p,
            NORBETRAEnmVideoFrm_5994p,
            NORBETRAEnmVideoFrm_50p,
            NORBETRAEnmVideoFrm_60i,
            NORBETRAEnmVideoFrm_5994i,  
            NORBETRAEnmVideoFrm_50i,    
            NORBETRAEnmVideoFrm_2997p,
            NORBETRAEnmVideoFrm_11988p,
            EnmVideoNumofFrm  
        };
        public enum NORBETRAVideoRateCtlEnum
        {
            NORBETRAEnmVideoRateCtlCbr,
            NORBETRAEnmVideoRateCtlVbr
        };
        public enum NORBETRAProfileEnum
        {
            NORBETRAEnmProfileDVB,
            NORBETRAEnmProfileBD
        };
        public enum AudioFormatEnum
        {
            EnmAudioFmtMpeg1l2,
            EnmAudioFmtAc3,
            EnmAudioFmtLpcm,
            EnmAudioFmtAac,
            EnmAudioNumofFmt
        };
        public enum NORBETRAAudioLpcmEnum
        {
            NORBETRAEnmAudioLpcm16stereo
        };
        public enum NORBETRABitrateCalcEnum
        {
            NORBETRAEnmBitrateCalcVideobase,
            NORBETRAEnmBitrateCalcSystembase
        };
        public enum NORBETRATsFormatEnum
        {
            NORBETRAEnmTsFormat188,
            NORBETRAEnmTsFormat192,
            NORBETRAEnmTsFormat192e
        };
        public enum NORBETRAFuncModeEnum
        {
            NORBETRAEnmFuncModeEnc,
            NORBETRAEnmFuncModeDec
        };
        public enum RequestEnum
        {
            EnmReqNothing,
            EnmReqEnc,
            EnmReqDecNormal,
            EnmReqDecSlow,
            EnmReqDecFrameAdvance,
            EnmReqPause,
            EnmReqStop,
            EnmReqReset,
            EnmReqMute
        };
        public enum SlowSpeedEnum
        {
            Speed2_5,
            Speed5,
            Speed10,
            Speed20
        };
        public enum NORBETRAVersionTypeEnum
        {
            Major,
            Minor,
            Revision,
            Release
        };
        public enum FirmVersionForAudioFormatEnum
        {
            EnmFirmVer00,
            EnmFirmVer01,
            EnmFirmVer03,
            EnmFirmVer04,
            EnmFirmVer05,
            EnmFirmVer06,
            EnmFirmVer07,
            EnmFirmVer08
        };
        /// <summary>
        /// Per-slot mode shared by every instance in the process. A slot that was never set reads
        /// as NORBETRAEnmFuncModeEnc, the zero value, which is the mode Open then sends.
        /// </summary>
        private static NORBETRAFuncModeEnum[]    _operationMode  = new NORBETRAFuncModeEnum[APCMN_FD_MAX] ;
        /// <summary>
        /// Written by Open; read and written through FirmVersionAudioPart.
        /// </summary>
        [XmlIgnore]
        private static ushort[] _FirmVersionAudioPart       = new ushort[APCMN_FD_MAX] ;
        [XmlIgnore]
        public ushort FirmVersionAudioPart {
            get {
                // This check on miChipNo recurs in every per-slot property: -1, the unopened
                // value, or any number outside 0..APCMN_FD_MAX-1 (0..63) means no slot, so getters
                // return a default and setters drop the value.
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    return(_FirmVersionAudioPart[miChipNo]) ; }
                else {
                    return(0) ; } }
            set {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    _FirmVersionAudioPart[miChipNo] = value ; } }
        } //<--- public ushort FirmVersionAudioPart
        /// <summary>
        /// Static, so it holds the low byte of word 2 from the most recently opened slot rather
        /// than one value per slot.
        /// </summary>
        public static ushort     FirmLSIVersion     = 0 ;
        /// <summary>
        /// Holds each slot's named mutex from a successful Open until Close.
        /// </summary>
        private static Mutex[]  _PciNoMutex             = new Mutex[APCMN_FD_MAX] ;
        [XmlIgnore]
        private Mutex  PciNoMutex {
            get {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    return(_PciNoMutex[miChipNo]) ; }
                else {
                    return(null) ; } }
            set {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    _PciNoMutex[miChipNo] = value ; } }
        } //<--- private Mutex  PciNoMutex
        /// <summary>
        /// Open sets the entry to the slot number and Close sets it to -1; a slot never opened in
        /// this process still reads 0. CommitProperty uses pciNo != -1 to decide whether to send
        /// settings to the board.
        /// </summary>
        private static int[]     _pciNo                 = new int[APCMN_FD_MAX] ;
        [XmlIgnore]
        public int               pciNo {
            get {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    return(_pciNo[miChipNo]) ; }
                else {
                    return(-1) ; } }
        } //<--- public int  pciNo
        /// <summary>
        /// Set true when an init request completes in OnMsg, and false when Stop, StopDecCore or
        /// Reset completes; Decode reads it to resume without another init.
        /// </summary>
        private static bool[]    _isStreamRunning       = new bool[APCMN_FD_MAX] ;
        [XmlIgnore]
        public bool              isStreamRunning {
            get {
                return(0 <= miChipNo && miChipNo < APCMN_FD_MAX && _isStreamRunning[miChipNo] ) ; }
        } //<--- public bool  isStreamRunning
        /// <summary>
        /// Each read allocates a builder of LOG_SIZEOF_TOTAL_LOGBUFF characters and returns
        /// whatever ApCmnGetLogString wrote; the call takes no slot.
        /// </summary>
        [XmlIgnore]
        public string RecentLogs {
            get {
                StringBuilder buff = new StringBuilder( LOG_SIZEOF_TOTAL_LOGBUFF );
                ApCmnGetLogString( buff );
                return buff.ToString();
            } //<--- get
        } //<--- public string RecentLogs
        /// <summary>
        /// Updated only by APSCE_WM_AUDIO_STATUS_CHANGE in OnMsg or through the setter;
        /// SetAudioEnable changes the mute mode but does not write this.
        /// </summary>
        [XmlIgnore]
        private static bool[]    _isAudioEnable          = new bool[APCMN_FD_MAX] ;
        [XmlIgnore]
        public bool  isAudioEnable {
            get {
                return(0 <= miChipNo && miChipNo < APCMN_FD_MAX && _isAudioEnable[miChipNo] ) ; }
            set {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    _isAudioEnable[miChipNo] = value ; } }
        } //<--- public bool  isAudioEnable
        /// <summary>
        /// Stored by SetParameterCanChange and sent to the library at the start of Encode, Decode
        /// and StartPause; it defaults to FALSE.
        /// </summary>
        private static BOOL[]  _canChangeOfParametar   = new BOOL[APCMN_FD_MAX] ;
        [XmlIgnore]
        private BOOL canChangeOfParametar {
            get {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    return(_canChangeOfParametar[miChipNo]) ; }
                else {
                    return(BOOL.FALSE) ; } }
            set {
                if (0 <= miChipNo && miChipNo < APCMN_FD_MAX) {
                    _canChangeOfParametar[miChipNo] = value ; } }
        } //<--- private BOOL canChangeOfParametar
        #endregion

        // 1File化するためのシリアライズ
        string ToXmlString( Mb86H55reb m )
        {
            // Serializes m to a temporary file in the application folder named with the process
            // id, reads the text back and deletes the file. Only public fields and read-write
            // properties without XmlIgnore end up in the text, and Equals compares that text.
            string proccessID = Process.GetCurrentProcess().Id.ToString();
            XmlSerializer serializer = new XmlSerializer( typeof( Mb86H55reb ) );
            string fileName = Application.StartupPath + "\\tempSettings" + proccessID + ".xml";
            using( FileStream fs = new FileStream( fileName, FileMode.Create ) )
            {
                serializer.Serialize( fs, m );
            }
            StreamReader sr = new StreamReader( fileName );
            string line = sr.ReadToEnd();
            sr.Close();
            File.Delete( fileName );
            return line;
        }

        /// <summary>
        /// Sends h264TsFormat as both the MPEG-2 and the H.264 format; an operationMode outside the
        /// two named values makes no call.
        /// </summary>
        private void UpdateTsFormat()
        {
            switch (operationMode)
            {
                case NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc:
                case NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec:
                    ApSceSetTsFormat( miChipNo , h264TsFormat , h264TsFormat );
                    break;
            }
        }

        /// <summary>
        /// Returns false with nothing changed for a slot outside 0..63. It also returns false,
        /// after setting miChipNo back to -1, when the slot's mutex exists already or
        /// ApSceNorbetraInit fails. On success the mutex stays owned until Close.
        /// </summary>
        public bool Open(int pciNoArg, IntPtr hWnd)
        {
            BOOL retval = BOOL.FALSE;

            if ( pciNoArg < 0 || APCMN_FD_MAX <= pciNoArg ) {
                return(false) ; }
            miChipNo    = pciNoArg ;

            bool flag = false;
            Mutex mutex = null;
            try {
                // With initiallyOwned true, flag comes back true only when this call created the
                // named mutex. A second Open of the same slot, in this process or another one with
                // the same product name, is therefore refused, and any exception from the
                // constructor counts as a refusal.
                mutex = new Mutex( true , "Global\\" + Application.ProductName + pciNoArg.ToString() , out flag ) ; }
            catch {
                flag = false;
            }
            // On refusal the instance is put back to the unopened state (miChipNo = -1), so the
            // per-slot properties fall back to their defaults. The refused handle is closed, and
            // the slot keeps its owner's mutex.
            if ( !flag ) {
                // 既にほかのアプリケーションで占有中
                if ( mutex != null ) {
                    mutex.Close() ; }
                miChipNo    = -1 ;
                return(false) ; }
            PciNoMutex  = mutex ;

            string cur = Environment.CurrentDirectory;
            // The current directory is pointed at the application folder only for the length of
            // ApSceNorbetraInit and is restored right after, so a relative path used during init
            // resolves against the executable's folder.
            Environment.CurrentDirectory = Application.StartupPath;

            // ライブラリの初期化
            retval = ApSceNorbetraInit( pciNoArg , (int)hWnd);
            Environment.CurrentDirectory = cur; // 念のために元に戻しておく

            // The mutex this call owns is released and closed, so the slot can be claimed again
            // after a failed init.
            if ( retval == BOOL.FALSE ) {
                PciNoMutex.ReleaseMutex();
                PciNoMutex.Close();
                PciNoMutex  = null ;
                miChipNo    = -1 ;
                return false ; }

            // Written only after init succeeds; CommitProperty reads it through pciNo to tell
            // whether a slot is open.
            _pciNo[miChipNo]     = pciNoArg ;
            UInt16[] firmVersion = new UInt16[8];
            ApSceGetFirmVersion( miChipNo , firmVersion);
            // The audio part is word 3 without its low four bits, as frmMain's audio table reads
            // it. For example, a word of 0x8010 gives 0x8010 >> 4 = 0x0801. The shift is applied
            // to the stored value, so the two assignments must stay in this order.
            FirmVersionAudioPart = firmVersion[3]; // ファームAudio_Part部 bit[4-7]
            FirmVersionAudioPart = (ushort)(FirmVersionAudioPart >> 4);
            // Low byte of word 2: for example, 0x1234 & 0xFF gives 0x34.
            FirmLSIVersion       = (ushort)(firmVersion[2] & 0xFF);   // ファームH55LSI読替え部 bit[0-7]
            UInt16[] SubsysId    = new UInt16[8];
            ApSceGetSubsystemId( miChipNo , SubsysId );
            // SubsystemId is static, so the last opened board decides whether every instance
            // routes to HDMI or to the analog board in SetToNORBETRAProperty.
            SubsystemId = SubsysId[0];
            // The slot's stored mode is sent first because UpdateTsFormat and ApplyGpio both build
            // their settings from operationMode.
            ApSceSetOperationMode(miChipNo, operationMode);
            UpdateTsFormat();
            ApplyGpio();
            return true;
        }

        /// <summary>
        /// With no slot held it does nothing, so a second call has no effect.
        /// </summary>
        public void Close()
        {
            if ( 0 <= miChipNo && miChipNo < APCMN_FD_MAX ) {
                // ApSceNorbetraTerminate runs before the mutex is released, so no other process can
                // claim the slot while termination is still under way.
                ApSceNorbetraTerminate(miChipNo);
                // ReleaseMutex has to run on the thread that called Open, because a Mutex is owned
                // by the thread that acquired it.
                if ( PciNoMutex != null ) {
                    PciNoMutex.ReleaseMutex() ;
                    PciNoMutex.Close() ; }
                PciNoMutex  = null ;
                // Only the mutex and _pciNo entries are cleared. The slot's operation mode and its
                // stream-running, audio and can-change flags stay as they were for the next Open
                // of that slot.
                _pciNo[miChipNo] = -1 ;
                miChipNo    = -1 ;
            } //<--- if ( 0 <= miChipNo && miChipNo < APCMN_FD_MAX ) {
        } //<--- public void Close()

        /// <summary>
        /// Encoding only starts the init request. The actual ApSceNorbetraStartEnc call happens in OnMsg
        /// once the board reports that the init is complete.
        /// </summary>
        public void Encode()
        {
            // The can-change flag goes to the library ahead of the init request, so the request
            // sees the current value.
            ApSceSetParameterCanChange(miChipNo, canChangeOfParametar);
            NORBETRAProperty norbetraProp;
            SetToNORBETRAProperty(out norbetraProp);
            ApSceNorbetraInitEnc(miChipNo, ref norbetraProp , h264Pids);
        }

        /// <summary>
        /// While the slot's stream is marked running (an init already completed, for example on a
        /// paused stream) it only resumes normal decoding. Otherwise it sends an init request, and
        /// OnMsg starts normal decoding when that request completes.
        /// </summary>
        public void Decode()
        {
            ApSceSetParameterCanChange(miChipNo, canChangeOfParametar);
            if ( isStreamRunning == true)
            {
                ApSceNorbetraStartDecNormal(miChipNo);
            }
            else
            {
                NORBETRAProperty norbetraProp;
                SetToNORBETRAProperty(out norbetraProp);
                ApSceNorbetraInitDec(miChipNo, ref norbetraProp , h264Pids);
            }
        }

        // スタート時にポーズ状態のまま始める
        public void StartPause()
        {
            // Sends an init request like Decode. When OnMsg sees it complete, it calls
            // ApSceNorbetraPause instead of a start and marks the stream running, so a later
            // Decode resumes it.
            ApSceSetParameterCanChange(miChipNo, canChangeOfParametar);

            NORBETRAProperty norbetraProp;
            SetToNORBETRAProperty(out norbetraProp);
            ApSceNorbetraInitStartPause(miChipNo, ref norbetraProp , h264Pids);
        }

        public void Pause()
        {
            ApSceNorbetraPause(miChipNo);
        }

        public AsyncEventResult Slow(SlowSpeedEnum speed)
        {
            // The list follows SlowSpeedEnum order, so Speed10, value 2, sends 10.0. The result
            // comes straight from the call: RequestComplete gives OperationComplete, and anything
            // else gives OperationContinue.
            double[] speedList = { 2.5, 5, 10, 20 };

            NORBETRAResultEnum retval = ApSceNorbetraStartDecSlow(miChipNo, speedList[(int)speed]);
            if (retval == NORBETRAResultEnum.NORBETRAEnmResultRequestComplete)
            {
                return AsyncEventResult.OperationComplete;
            }
            return AsyncEventResult.OperationContinue;
        }

        public void Stop()
        {
            // Reset follows Stop at once. OnMsg later reports OperationCompleteStop or
            // OperationCancel, depending on which of the two requests the library reports as
            // complete.
            ApSceNorbetraStop(miChipNo);
            ApSceNorbetraReset(miChipNo);
        }

        public void Reset()
        {
            // Cancels any request still under way before the reset. OnMsg also calls Reset after
            // DirectShow aborts, a stream already started elsewhere, and stream file errors.
            ApSceNorbetraCancelRequest(miChipNo);
            ApSceNorbetraReset(miChipNo);
        }

        public void FrameAdvance()
        {
            ApSceNorbetraStartDecFrameAdvance(miChipNo);
        }

        public void SetAudioEnable(bool isAudioEnable)
        {
            // true unmutes (mute FALSE) and false mutes; isAudioEnable changes only later, when
            // the library reports an audio status change.
            if (isAudioEnable)
            {
                ApSceNorbetraSetMuteMode(miChipNo, BOOL.FALSE);
            }
            else
            {
                ApSceNorbetraSetMuteMode(miChipNo, BOOL.TRUE);
            }
        }

        public AsyncEventResult OnMsg(ref Message m , out string comment)
        {
            // The result starts as SeriousError and every case overwrites it; the comment starts
            // empty and is set only for errors and notices.
            AsyncEventResult   result   = AsyncEventResult.SeriousError ;
            NORBETRARequestEnum     req      = NORBETRARequestEnum.NORBETRAEnmReqNothing ;
            int                msg      = m.Msg;
            comment                     = "";
            switch (msg)
            {
                case APSCE_WM_EVENT:
                case APSCE_WM_ENDOF_PARAMCHANGE:
                    // Stays OperationContinue while the request is unfinished, and also after the
                    // three init requests, whose completion starts the next step instead of ending
                    // the operation.
                    result = AsyncEventResult.OperationContinue;
                    // The library reports which request the message belongs to through req.
                    // NORBETRAEnmReqNothing means the message did not belong to a tracked request.
                    NORBETRAResultEnum retval = ApSceOnNorbetraMessage(miChipNo, (uint)msg, ref req);
                    if (req == NORBETRARequestEnum.NORBETRAEnmReqNothing)
                    {
                        return AsyncEventResult.UnknownEvent;
                    }
                    if (retval == NORBETRAResultEnum.NORBETRAEnmResultRequestComplete)
                    {
                        switch (req)
                        {
                            // Init finished: the encoder is started and the slot marked running in
                            // the same step, so a later Decode does not start another init.
                            case NORBETRARequestEnum.NORBETRAEnmReqInitEnc:
                                ApSceNorbetraStartEnc( miChipNo );
                                _isStreamRunning[miChipNo] = true ;
                                break;
                            case NORBETRARequestEnum.NORBETRAEnmReqInitDec:
                                ApSceNorbetraStartDecNormal(miChipNo);
                                _isStreamRunning[miChipNo] = true ;
                                break;
                            case NORBETRARequestEnum.NORBETRAEnmReqInitStartPause:
                                ApSceNorbetraPause(miChipNo);
                                _isStreamRunning[miChipNo] = true ;
                                break;
                            // StopDecCore completing marks the stream stopped without any Stop
                            // call from this class, and is reported as OperationCompleteAutoStop.
                            case NORBETRARequestEnum.NORBETRAEnmReqStopDecCore:
                                _isStreamRunning[miChipNo] = false ;
                                result = AsyncEventResult.OperationCompleteAutoStop;
                                break;
                            case NORBETRARequestEnum.NORBETRAEnmReqStop:
                                _isStreamRunning[miChipNo] = false ;
                                result = AsyncEventResult.OperationCompleteStop;
                                break;
                            case NORBETRARequestEnum.NORBETRAEnmReqReset:
                                result = AsyncEventResult.OperationCancel;
                                _isStreamRunning[miChipNo] = false ;
                                break;
                            // Any other completed request ends as OperationComplete and leaves
                            // _isStreamRunning unchanged.
                            default:
                                result = AsyncEventResult.OperationComplete;
                                break;
                        }//switch(request)
                    }//if(rslt)
                    break;

                case APSCE_WM_XERROR:
                    {
                        // Example: the words 0x1, 0x0 and 0x20 are printed as (0x00000001,
                        // 0x00000000, 0x00000020).
                        UInt32 mErrInfo = 0, vErrInfo = 0, aErrInfo = 0;
                        ApSceGetXerrorInfo(miChipNo, out mErrInfo, out vErrInfo, out aErrInfo);
                        comment = "ERROR: In MB86H55, a fatal error occurred. (0x"
                                       + mErrInfo.ToString("x8")
                                       + ", 0x"
                                       + vErrInfo.ToString("x8")
                                       + ", 0x"
                                       + aErrInfo.ToString("x8")
                                       + ")";
                        result = AsyncEventResult.SeriousError;
                    }
                    break;

                case APSCE_WM_SYSACK_ERROR:
                    // WParam and LParam are printed as at least four hex digits each.
                    comment = "ERROR: The system command terminated abnormally. (cack_ID=0x" + m.WParam.ToString("x4") + ", sub_cack_ID=0x" + m.LParam.ToString("x4") + ")";
                    result = AsyncEventResult.SeriousError;
                    break;

                case APSCE_WM_INVALID_CMD_ERROR:
                    comment = "ERROR: Invalid Video Command. (CMD_INVALID=1)";
                    result = AsyncEventResult.SeriousError;
                    break;

                case APSCE_WM_INVALID_PARAM_ERROR:
                    comment = "ERROR: Invalid Video parametaer. (MODE=0xF0)";
                    result = AsyncEventResult.SeriousError;
                    break;

                case APSCE_WM_DECODE_ERROR:
                    // The two words are joined with no separator: WParam 0x12 and LParam 0x3 give
                    // 0x00120003. This is reported as a Warning, with no Reset.
                    comment = "ERROR: Decode error occurred. (0x" + m.WParam.ToString("x4") + m.LParam.ToString("x4") + ")  Please check the input stream.";
                    result = AsyncEventResult.Warning;
                    break;

                case APSCE_WM_APCMN_ERROR:
                    {
                        ApCmnErrInfo errInfo = new ApCmnErrInfo();
                        ApCmnErrGetInfo(out errInfo);

                        // Only the two DirectShow classes are singled out; every other class,
                        // E_ApCmnErrNothing included, becomes a SeriousError with the message and
                        // source location appended.
                        switch (errInfo.errClass)
                        {
                            case E_ApCmnErr.E_ApCmnErrDirectShowEventAbort:
                                comment = errInfo.comment;
                                // An abort resets the slot and returns OperationContinue, so the
                                // comment is the only sign of it.
                                Reset();
                                result = AsyncEventResult.OperationContinue;
                                break;
                            case E_ApCmnErr.E_ApCmnErrDirectShowEventWarning:
                                comment = errInfo.comment;
                                result = AsyncEventResult.Warning;
                                break;
                            default:
                                comment = errInfo.comment + "\r\n" + errInfo.errMsg.Trim() + "\r\n" + errInfo.srcFileName + "(" + errInfo.srcLine + ")";
                                result = AsyncEventResult.SeriousError;
                                break;
                        }
                    }
                    break;

                case APSCE_WM_STREAM_ALREADY_START:
                    // The slot is reset, and the caller gets OperationContinue with this notice in
                    // the comment.
                    comment = "The stream processing has already been done by other applications. ";
                    Reset();
                    result = AsyncEventResult.OperationContinue;
                    break;
                    
                case APSCE_WM_STREAM_FILE_ERROR:
                    {
                        ApCmnErrInfo errInfo = new ApCmnErrInfo();
                        ApCmnErrGetInfo(out errInfo);
                        // WParam 0 selects the H.264 wording and any other value the MPEG2
                        // wording; both end with the trimmed ApCmn message in parentheses, and the
                        // slot is reset.
                        if(m.WParam.ToInt32() == 0)
                        {
                            comment = "It cannot access the H.264 stream file. \r\n(";
                        }
                        else
                        {
                            comment = "It cannot access the MPEG2 stream file. \r\n(";
                        }
                        comment += errInfo.errMsg.Trim() + ")";
                        Reset();
                        result = AsyncEventResult.OperationContinue;
                    }
                    break;

                case APSCE_WM_HDMI_CABLE_STATUS_CHANGED:
                    result = AsyncEventResult.HdmiCableStatusChanged;
                    break;
                case APSCE_WM_AUDIO_STATUS_CHANGE:
                    result = AsyncEventResult.AudioStatusChanged;
                    // Only a WParam of 1 stores true; any other value stores false.
                    isAudioEnable = m.WParam.ToInt32() == 1;
                    break;

                default:
                    // Messages with no case here change no state and return an empty comment.
                    result = AsyncEventResult.UnknownEvent;
                    break;
            }//switch(msg)

            return result;
        }

        public string GetDetailErrorDescription()
        {
            // Returns the same trimmed ApCmn message that OnMsg appends for errors outside the
            // DirectShow classes.
            ApCmnErrInfo errInfo = new ApCmnErrInfo();
            ApCmnErrGetInfo(out errInfo);
            return errInfo.errMsg.Trim();
        }

        public bool Equals(ref Mb86H55reb target)
        {
            // An overload taking ref, not an override of object.Equals. The two objects count as
            // equal when their XML texts compare as 0 with CompareTo, so static members, private
            // fields and everything marked XmlIgnore are left out. Among those left out are the
            // slot, the profile and the system bitrate. Each call writes and deletes two temporary
            // files.
            string equalSource = ToXmlString(this);
            string equalTarget = ToXmlString(target);
            return equalSource.CompareTo(equalTarget) == 0;
        }

        public void CommitProperty()
        {
            // From here on, setters apply their changes at once. When a slot is open (pciNo not
            // -1), the TS format and GPIO settings are sent first; UpdateBitrate runs in every
            // case and refreshes the derived bitrates and isValidBitrate.
            isCommitedProperty = true;
            if (pciNo != -1)
            {
                UpdateTsFormat();
                ApplyGpio();
            }
            UpdateBitrate();
        }

        public void ApplyGpio()
        {
            // Sends the full current property, built for the slot's operation mode, to the GPIO
            // video-format call. It is called from Open, CommitProperty and the route, format,
            // frame, mode and TS-format setters.
            NORBETRAProperty norbetraProp;
            SetToNORBETRAProperty(out norbetraProp);
            ApSceNorbetraApplySettingGpioVideoFormat(miChipNo, ref norbetraProp);
        }

        public void SetParameterCanChange(bool canChange)
        {
            // Only stores the flag for this slot, and does nothing when no slot is set; the value
            // reaches the library at the next Encode, Decode or StartPause.
            if (canChange)
            {
                canChangeOfParametar = BOOL.TRUE;
            }
            else
            {
                canChangeOfParametar = BOOL.FALSE;
            }
        }

        public void SetIsSaveLog( bool isSaveLog )
        {
            if ( isSaveLog ) {
                ApCmnSetLogOption(1);
            } else {
                ApCmnSetLogOption(0);
            }
        }

        public void RebootFirm()
        {
            FirmFileName fmfile;
            // After sending firmFileName, the version is read again into firmFileVersion;
            // FirmVersionAudioPart and FirmLSIVersion are set only by Open and are not refreshed
            // here.
            fmfile.firmfile = firmFileName;
            ApSceRebootFirm(miChipNo, ref fmfile);
            ApSceGetFirmVersion(miChipNo, firmFileVersion);
        }

        public void GetFirmVersion()
        {
            ApSceGetFirmVersion(miChipNo, firmFileVersion);
        }

        public void WriteToLog(string log)
        {
            // The text is marshaled as ANSI and passed on unchanged.
            ApCmnLogNorbetraStr(log);
        }

        // ChipNoの設定
        public void SetChipNo(int in_iChipNo)
        {
            // Points this instance at a slot without Open's mutex, initialisation or _pciNo
            // update. All per-slot properties and native calls then use that slot, and a value
            // outside 0..63 makes the properties fall back to their defaults.
            miChipNo = in_iChipNo;
        }

        /// <summary>
        /// Asks the library to derive the free side of the bitrate pair from the full current
        /// property. Example: after CommitProperty, setting h264SystemBitrate to 20000 selects
        /// Systembase, the property carries muxRate 20000, and on success the video CBR, average
        /// and peak come back from the library. On failure those three become -1 and isValidBitrate
        /// is false. With Videobase, the system bitrate is the value read back, or set to -1.
        /// </summary>
        private void UpdateBitrate()
        {
            isValidBitrate = true ;
            NORBETRAProperty norbetraProp;
            SetToNORBETRAProperty(out norbetraProp);
            if (ApSceNorbetraCalcVideoBitrateParam(miChipNo, ref norbetraProp) == BOOL.TRUE)
            {
                if (h264BitrateCalckind == NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase)
                {
                    // Written to the backing field: assigning the property instead would switch
                    // the kind to Systembase and run UpdateBitrate again.
                    _h264SystemBitrate = (int)norbetraProp.videoBitrateParam.muxRate;
                }
                else
                {
                    _h264VideoBitrateCbr = norbetraProp.videoBitrateCbr;
                    _h264VideoBitrateAverage = norbetraProp.videoBitrateVbrAverage;
                    _h264VideoBitratePeak = norbetraProp.videoBitrateVbrPeak;
                }
                // The whole parameter block is saved, so the rate mode the library picked is sent
                // again on the next SetToNORBETRAProperty.
                videoBitrateParam = norbetraProp.videoBitrateParam;
            }
            else
            {
                isValidBitrate = false ;
                if (h264BitrateCalckind == NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase)
                {
                    // Because of the uint cast in SetToNORBETRAProperty, -1 here is sent as
                    // muxRate 0xFFFFFFFF on the next call.
                    _h264SystemBitrate = BITRATE_INVALID_VAL;
                }
                else
                {
                    _h264VideoBitrateCbr = BITRATE_INVALID_VAL;
                    _h264VideoBitrateAverage = BITRATE_INVALID_VAL;
                    _h264VideoBitratePeak = BITRATE_INVALID_VAL;
                }
            }
        }

        private void SetToNORBETRAProperty(out NORBETRAProperty prop)
        {
            // Any mode other than Enc uses the decode builder. The mux rate is copied in after the
            // builder because both builders start from a new zeroed property; it overwrites the
            // saved block's muxRate with the current system bitrate.
            NORBETRAFuncModeEnum mode = operationMode;
            if (mode == NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc)
            {
                SetToNORBETRAPropertyForEncode(out prop);
            }
            else
            {
                SetToNORBETRAPropertyForDecode(out prop);
            }
            videoBitrateParam.muxRate = (uint)h264SystemBitrate;
            prop.videoBitrateParam = videoBitrateParam;
        }

        /// <summary>
        /// Encoding reads baseband from HDMI when SubsystemId is SUBSYSTEM_ID_HDMI, and from the
        /// analog board otherwise, and writes to a file or the stream port according to h264Route.
        /// Input and output get the same format and frame, and members not set here, such as
        /// speedSlow, isMute and startPosition, stay zero.
        /// </summary>
        private void SetToNORBETRAPropertyForEncode(out NORBETRAProperty prop)
        {
            prop = new NORBETRAProperty();

            prop.audioFmt               = h264AudioFormat;
            prop.audioBitrateCbr        = h264AudioBitrateCbrs;
            prop.audioBitrateVbrAverage = h264AudioBitrateAverage;
            prop.audioBitrateVbrPeak    = h264AudioBitratePeak;

            if (SubsystemId == SUBSYSTEM_ID_HDMI)
            {
                prop.inputPort  = NORBETRAPortEnum.NORBETRAEnmPortHdmi;
            }
            else
            {
                prop.inputPort  = NORBETRAPortEnum.NORBETRAEnmAnalogboard;
            }
            if (h264Route == StreamRouteEnum.EnmPortFile)
            {
                prop.outputPort = NORBETRAPortEnum.NORBETRAEnmPortFile;
                prop.outputfile = h264FileName;
            }
            else
            {
                prop.outputPort = NORBETRAPortEnum.NORBETRAEnmPortStreamport;
            }
            prop.videoRateCtl               = h264VideoRateCtl;
            prop.bitrateCalckind            = h264BitrateCalckind;
            prop.videoBitrateCbr            = h264VideoBitrateCbr;
            prop.videoBitrateVbrAverage     = h264VideoBitrateAverage;
            prop.videoBitrateVbrPeak        = h264VideoBitratePeak;

            prop.videoInputFmt              = h264VideoFormat;
            prop.videoInputFrm              = h264VideoFrame;
            prop.videoOutputFmt             = h264VideoFormat;
            prop.videoOutputFrm             = h264VideoFrame;
            prop.profile                    = profile;
        }

        /// <summary>
        /// The reverse of the encode builder: the stream comes from a file or the stream port, and
        /// goes out to HDMI or the analog board. It also sends startPosition.
        /// </summary>
        private void SetToNORBETRAPropertyForDecode(out NORBETRAProperty prop)
        {
            prop = new NORBETRAProperty();

            prop.audioFmt               = h264AudioFormat;
            prop.audioBitrateCbr        = h264AudioBitrateCbrs;
            prop.audioBitrateVbrAverage = h264AudioBitrateAverage;
            prop.audioBitrateVbrPeak    = h264AudioBitratePeak;

            if (h264Route == StreamRouteEnum.EnmPortFile)
            {
                prop.inputPort  = NORBETRAPortEnum.NORBETRAEnmPortFile;
                prop.inputfile  = h264FileName;
            }
            else
            {
                prop.inputPort  = NORBETRAPortEnum.NORBETRAEnmPortStreamport;
            }
            if (SubsystemId == SUBSYSTEM_ID_HDMI)
            {
                prop.outputPort = NORBETRAPortEnum.NORBETRAEnmPortHdmi;
            }
            else
            {
                prop.outputPort = NORBETRAPortEnum.NORBETRAEnmAnalogboard;
            }
            prop.videoRateCtl = h264VideoRateCtl;
            prop.bitrateCalckind = h264BitrateCalckind;
            prop.videoBitrateCbr = h264VideoBitrateCbr;
            prop.videoBitrateVbrAverage = h264VideoBitrateAverage;
            prop.videoBitrateVbrPeak = h264VideoBitratePeak;

            prop.videoInputFmt      = h264VideoFormat;
            prop.videoInputFrm      = h264VideoFrame;
            prop.videoOutputFmt     = h264VideoFormat;
            prop.videoOutputFrm     = h264VideoFrame;
            prop.startPosition      = startPosition;
            prop.profile            = profile;
        }

        /***
         * 他の値を設定する場合の挙動
         */
        [XmlIgnore]
        public int h264SystemBitrate
        {
            get
            {
                return _h264SystemBitrate;
            }
            set
            {
                // The setter is XmlIgnore like the getter, so this value is not saved. After
                // commit it makes the system bitrate the fixed side and recomputes the video
                // bitrates.
                _h264SystemBitrate = value;
                if (!isCommitedProperty) { return; }
                h264BitrateCalckind = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcSystembase;
                UpdateBitrate();
            }
        }
        /// <summary>
        /// After commit, setting it makes video the fixed side and recomputes the system bitrate;
        /// the average and peak setters below work the same way.
        /// </summary>
        public int h264VideoBitrateCbr
        {
            get
            {
                return _h264VideoBitrateCbr;
            }
            set
            {
                _h264VideoBitrateCbr = value;
                if (!isCommitedProperty) { return; }
                h264BitrateCalckind = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase;
                UpdateBitrate();
            }
        }
        public int h264VideoBitrateAverage
        {
            get
            {
                return _h264VideoBitrateAverage;
            }
            set
            {
                _h264VideoBitrateAverage = value;
                if (!isCommitedProperty) { return; }
                h264BitrateCalckind = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase;
                UpdateBitrate();
            }
        }
        public int h264VideoBitratePeak
        {
            get
            {
                return _h264VideoBitratePeak;
            }
            set
            {
                _h264VideoBitratePeak = value;
                if (!isCommitedProperty) { return; }
                h264BitrateCalckind = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase;
                UpdateBitrate();
            }
        }
        /// <summary>
        /// After commit the bitrate is recomputed with the current calculation kind, and then the
        /// GPIO video format is sent; unlike the bitrate setters, this one leaves
        /// h264BitrateCalckind as it is.
        /// </summary>
        public NORBETRAVideoFormatEnum h264VideoFormat
        {
            get
            {
                return _h264VideoFormat;
            }
            set
            {
                _h264VideoFormat = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
                ApplyGpio();
            }
        }
        /// <summary>
        /// Same order as h264VideoFormat: bitrate first, then GPIO.
        /// </summary>
        public NORBETRAVideoFrameEnum h264VideoFrame
        {
            get
            {
                return _h264VideoFrame;
            }
            set
            {
                _h264VideoFrame = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
                ApplyGpio();
            }
        }
        /// <summary>
        /// After commit, switching between CBR and VBR also makes video the fixed side before the
        /// bitrate is recomputed.
        /// </summary>
        public NORBETRAVideoRateCtlEnum h264VideoRateCtl
        {
            get
            {
                return _h264VideoRateCtl;
            }
            set
            {
                _h264VideoRateCtl = value;
                if (!isCommitedProperty) { return; }
                h264BitrateCalckind = NORBETRABitrateCalcEnum.NORBETRAEnmBitrateCalcVideobase;
                UpdateBitrate();
            }
        }
        [XmlIgnore]
        public NORBETRAFuncModeEnum operationMode {
            get {
                if ( 0 <= miChipNo && miChipNo < APCMN_FD_MAX ) {
                    return(_operationMode[miChipNo]) ; }
                else {
                    return(NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc) ; } }
            set {
                if ( 0 <= miChipNo && miChipNo < APCMN_FD_MAX ) {
                    _operationMode[miChipNo] = value ; }
                else {
                    return ; }
                if (!isCommitedProperty) { return; }
                ApSceSetOperationMode(miChipNo, _operationMode[miChipNo]);
                UpdateTsFormat();
                UpdateBitrate();
                ApplyGpio();
            } //<--- set
        } //<--- public NORBETRAFuncModeEnum operationMode
        /// <summary>
        /// After commit only the GPIO settings are sent; the route is not part of a bitrate
        /// recalculation here.
        /// </summary>
        public StreamRouteEnum h264Route
        {
            get
            {
                return _h264Route;
            }
            set
            {
                _h264Route = value;
                if (!isCommitedProperty) { return; }
                ApplyGpio();
            }
        }
        /// <summary>
        /// After commit, audio changes only rerun UpdateBitrate and keep the current calculation
        /// kind; the audio rate setters below behave the same.
        /// </summary>
        public AudioFormatEnum h264AudioFormat
        {
            get
            {
                return _h264AudioFormat;
            }
            set
            {
                _h264AudioFormat = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
            }
        }
        /// <summary>
        /// Only replacing the whole array runs the recalculation; changing one element of the
        /// existing array runs no setter.
        /// </summary>
        public int[] h264AudioBitrateCbrs
        {
            get
            {
                return _h264AudioBitrateCbrs;
            }
            set
            {
                _h264AudioBitrateCbrs = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
            }
        }
        public int h264AudioBitrateAverage
        {
            get
            {
                return _h264AudioBitrateAverage;
            }
            set
            {
                _h264AudioBitrateAverage = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
            }
        }
        public int h264AudioBitratePeak
        {
            get
            {
                return _h264AudioBitratePeak;
            }
            set
            {
                _h264AudioBitratePeak = value;
                if (!isCommitedProperty) { return; }
                UpdateBitrate();
            }
        }
        /// <summary>
        /// After commit the format is sent for both stream types, and then the GPIO settings
        /// follow.
        /// </summary>
        public NORBETRATsFormatEnum h264TsFormat
        {
            get
            {
                return _h264TsFormat;
            }
            set
            {
                _h264TsFormat = value;
                if (!isCommitedProperty) { return; }
                UpdateTsFormat();
                ApplyGpio();
            }
        }
    }
}
