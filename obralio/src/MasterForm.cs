/*
 * Builds and runs a control panel for the capture cards that the DeviceMan library reports. On
 * load it copies the native card list into mCard and keeps only cards of the five known
 * categories. For each logical device it adds a row to PnlDeviceSetting with an info label, a
 * video-source combo box, a Setting button and Start, Stop and Reboot buttons, and each
 * transmitter gets a label and combo box row. It then initialises the CPLD library, opens it per
 * card and runs each card's first player form once. Button and combo box handlers find their row
 * by searching mCard for the sender and forward the action to that device's player form or to the
 * CPLD calls. The player forms report back through MasterForm_mb86h55rebEventHandler, which maps
 * the chip number to its row and sets that row's button states.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Generic;

using Mb86H55rebDll;

namespace obralio
{
    public partial class MasterForm : System.Windows.Forms.Form
    {
        #region Constant

        /// <summary>
        /// Sizes mCard, so at most 8 accepted cards can be stored, and half of it (4) sizes
        /// CardList_T.iDeviceNo.
        /// </summary>
        public const int APCMN_FD_MAX		= 8;	// MAX logical chip number per physical chip

        /// <summary>
        /// Length of one info string slot. cDeviceInfo and cTransmitterInfo each hold four 512-byte
        /// slots back to back, and slot i starts at index i * 512.
        /// </summary>
        public const int MAX_BUFFER_SIZE    = 512;  // String buffer size;
        public const int DMA_ERROR_LIMIT    = 3;    // DMA error counter.
        public const int DEVICE_STRING_BUFFER_MAX = 256;    // Device info buffer size.

        /// <summary>
        /// Horizontal gap in pixels between a row's label, combo box, Setting button and Start
        /// button. For example, a label at x = 6 that is 200 wide puts the combo box at 6 + 200 +
        /// 30 = 236.
        /// </summary>
        public const int DISTANCE_OUTER     = 30;
        /// <summary>
        /// Smaller gap used between the Start, Stop and Reboot buttons. Start at x = 419 with width
        /// 40 puts Stop at 419 + 40 + 10 = 469 and Reboot at 469 + 40 + 10 = 519.
        /// </summary>
        public const int DISTANCE_INNER     = 10;
        #endregion

        #region Structure

        // For using DeviceManGetCardList() lib.
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        private struct CardList_T
        {
            /// <summary>
            /// The field order, sequential layout, 4-byte packing and ANSI charset have to match
            /// the native record, because Marshal.PtrToStructure fills the fields in this order.
            /// Eight ints (32 bytes) plus two 2048-byte arrays give Marshal.SizeOf = 4128, and
            /// MasterForm_Load uses that value as the stride between cards.
            /// </summary>
            public int iCategory;
            public int iBusNo;
            public int iDeviceNum;
            public int iTransmitterNum;

            /// <summary>
            /// Holds four chip numbers. MasterForm_Load reads iDeviceNo[i] for every i below
            /// iDeviceNum, so iDeviceNum must not exceed 4, or the read throws
            /// IndexOutOfRangeException.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = APCMN_FD_MAX / 2)]
            public int[] iDeviceNo;

            /// <summary>
            /// Four zero-terminated ANSI strings, one per device. MasterForm_Load turns the slot at
            /// i * MAX_BUFFER_SIZE into the text of device i's info label.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4 * MAX_BUFFER_SIZE)]
            public sbyte[] cDeviceInfo;

            /// <summary>
            /// Same layout as cDeviceInfo, with one 512-byte slot per transmitter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4 * MAX_BUFFER_SIZE)]
            public sbyte[] cTransmitterInfo;
        }

        // Define a Device's variables.
        private struct Device_T
        {
            /// <summary>
            /// Device_T is a struct held in an array, so code writes fields through
            /// mCard[c].Device[d] directly. Copying an element into a local variable and changing
            /// the copy would leave mCard unchanged.
            /// </summary>
            public int iBusNo;                  // Device bus No.
            public int iChipNo;                 // Device chip No.
            public int iDMAErrorCounter;        // Device DMA erroy counter.

            /// <summary>
            /// Set to true by the first Setting click for this row. Until then
            /// MasterForm_SetScreenMode ignores every mode change for the device.
            /// </summary>
            public bool bIsLoaded;              // Load FW to device or not.
            /// <summary>
            /// Overwritten with the stream-running flag on every event the player form raises for
            /// this chip.
            /// </summary>
            public bool bIsOperating;           // Start stream or not.

            /// <summary>
            /// Load creates the row controls and adds them to PnlDeviceSetting. The click handlers
            /// find a row by comparing these references with the event sender.
            /// </summary>
            public Label LblInfo;               // Device info.
            public Button BtnSetting;           // Device setting.
            public Button BtnStart;             // Device start run.
            public Button BtnStop;              // Device stop run.
            public Button BtnReboot;            // Device reboot.
            public ComboBox CmbBoxVideoSource;  // Device video source. 
            /// <summary>
            /// One player form per logical device. It is created in Load, and the Start, Stop,
            /// Reboot and close actions are forwarded to it.
            /// </summary>
            public frmMain PlayerForm;          // Player form.

            /// <summary>
            /// Last mode passed to MasterForm_SetScreenMode; it starts as Idle. The
            /// OperationContinue event reads it so that Processing is not applied again.
            /// </summary>
            public frmMain.ScreenMode ScreenMode;   // Device current screen mode.
        }

        // Define a TX's variables.
        private struct Transmitter_T
        {
            /// <summary>
            /// Copied from the owning card. A transmitter row has only a label and a combo box,
            /// with no buttons.
            /// </summary>
            public int iBusNo;                  // TX bus No.

            public Label LblInfo;               // TX info.
            public ComboBox CmbBoxVideoSource;  // TX video source. 
        }

        /// <summary>
        /// One entry per accepted card, filled from CardList_T in MasterForm_Load. Its Device and
        /// Transmitter arrays are sized by iDeviceNum and iTransmitterNum, so a count of zero gives
        /// an empty array and the loops over it are skipped.
        /// </summary>
        private struct HDCapture_T  // F/W & S/W Info.
        {
            public int iCategory;               // Product category.
            public int iBusNo;                  // Bus (slot) number.
            public int iDeviceNum;              // Device number.
            public int iTransmitterNum;         // Number of supported TXs.

            /// <summary>
            /// Indexed by device position within the card, from 0 to iDeviceNum - 1. The CPLD
            /// video-source calls take this position, not the chip number.
            /// </summary>
            public Device_T[] Device;           // Logical device(video player).
            /// <summary>
            /// Indexed by transmitter position within the card, which is also the index passed to
            /// the CPLD TX video-source calls.
            /// </summary>
            public Transmitter_T[] Transmitter; // Transmitter part.
        }
        #endregion

        #region Enumeration

        // Result enumeration for DeviceManLib.
        private enum DeviceManResult_T
        {
            /// <summary>
            /// These values must match the codes the native library returns. Starting from
            /// NULL_ADDRESS = 1, each member counts up by one, so adding or reordering a member
            /// changes every value after it.
            /// </summary>
            DEVICE_MAN_RESULT_SUCCESS = 0,
        
            /// <summary>
            /// Counting on from 1, UNKNOWN_ERROR here ends at 14.
            /// </summary>
            DEVICE_MAN_RESULT_NULL_ADDRESS = 1,
            DEVICE_MAN_RESULT_ATOU_FAILED,
            DEVICE_MAN_RESULT_UTOA_FAILED,
            DEVICE_MAN_RESULT_INVALID_HANDLE,
            DEVICE_MAN_RESULT_BUF_ERR_MAXIMUM,
            DEVICE_MAN_RESULT_BUF_ERR_LENGTH,
            DEVICE_MAN_RESULT_BUF_ERR_OVER_MAX,
            DEVICE_MAN_RESULT_PARAMETER_ERROR,
            DEVICE_MAN_RESULT_MEM_ALLOC_FAILED,
            DEVICE_MAN_RESULT_NO_CARD,
            DEVICE_MAN_RESULT_GET_UI_NO_FAILED,
            DEVICE_MAN_RESULT_GET_BUS_NO_FAILED,
            DEVICE_MAN_RESULT_GET_INFO_FAILED,
            DEVICE_MAN_RESULT_UNKNOWN_ERROR,

            /// <summary>
            /// Numbering carries on from the group above, so this CPLD member is 15 and
            /// CPLD_UNKNOWN_ERROR is 33.
            /// </summary>
            DEVICE_MAN_RESULT_CPLD_MEM_ALLOC_FAILED,
            DEVICE_MAN_RESULT_CPLD_LIB_INITIALIZED,
            DEVICE_MAN_RESULT_CPLD_LIB_UNINITIALIZED,
            DEVICE_MAN_RESULT_CPLD_LIB_INITIALIZE_FAILED,
            DEVICE_MAN_RESULT_CPLD_LIB_UNINITIALIZE_FAILED,
            DEVICE_MAN_RESULT_CPLD_OPENED_NUMBER_OVER,
            DEVICE_MAN_RESULT_CPLD_OPEN_FAILED,
            DEVICE_MAN_RESULT_CPLD_INVALID_CERTIFICATE,
            DEVICE_MAN_RESULT_CPLD_INVALID_PARAMETER,
            DEVICE_MAN_RESULT_CPLD_VIDEO_SOURCE_GET_FAILED,
            DEVICE_MAN_RESULT_CPLD_VIDEO_SOURCE_SET_FAILED,
            DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_NO_OUTPUT,
            DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_NO_HDMI,
            DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_INVALID,
            DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_GET_FAILED,
            DEVICE_MAN_RESULT_CPLD_VERSION_8051_GET_FAILED,
            DEVICE_MAN_RESULT_CPLD_VERSION_CPLD_GET_FAILED,
            DEVICE_MAN_RESULT_CPLD_VERSION_FPGA_GET_FAILED,
            DEVICE_MAN_RESULT_CPLD_UNKNOWN_ERROR,
        }
        #endregion
        
        #region define variables
        /// <summary>
        /// DeviceManGetCardList writes through a pointer to this field. MasterForm_Load then treats
        /// the stored value as the base address of the native CardList_T array and adds per-card
        /// offsets to it as an int before casting to IntPtr.
        /// </summary>
        private int miCardListAddress;                    // Pointer that point to Card List.   
        /// <summary>
        /// Row index used to compute each control row's y position (28 pixels per row). It goes up
        /// by one for each device row, each transmitter row and once more after every card, which
        /// leaves a blank row between cards.
        /// </summary>
        private int miRowCounter = 1;                     // Device row coutner.
        /// <summary>
        /// Counts device rows created across all accepted cards.
        /// </summary>
        private int miTotalChipCounter;                   // Device counter.
        /// <summary>
        /// First written by DeviceManGetCardList with the number of cards reported, then replaced
        /// by the number of accepted cards. After that it bounds every loop over mCard.
        /// </summary>
        private int miInstalledCardNum;                   // Installed card number.
        private int miPreviewCardIndex = -1;              // The current card index that CPLD mode is previewing.
        private int miPreviewDeviceIndex = -1;            // The current device index that CPLD mode is previewing.
        /// <summary>
        /// MasterForm_Load appends a fixed suffix to this text to form the window caption.
        /// </summary>
        private string mstrFormTitle = "HDCapture";       // Form title define
        /// <summary>
        /// Accepted cards are packed from index 0 in the order DeviceMan lists them. An index taken
        /// from CardList does not have to match an index into mCard.
        /// </summary>
        private HDCapture_T[] mCard = new HDCapture_T[APCMN_FD_MAX];    // Declare a variable "mCard" which is a structure array to describe the each card inform.
        #endregion

        #region Import Unmanage Function
        /// <summary>
        /// Returns three version parts through the ref ints, with the result code in
        /// DeviceManResult_T form.
        /// </summary>
        [DllImport("DeviceMan.dll", CharSet = CharSet.Ansi)]
        private static extern DeviceManResult_T DeviceManGetVersion(
                                                ref int ot_ipVerYear, 
                                                ref int ot_ipVerMonth, 
                                                ref int ot_ipVerDay);

        /// <summary>
        /// Takes two raw addresses. It writes the card count into the first and the address of the
        /// native CardList_T array into the second, which is how MasterForm_Load reads them.
        /// </summary>
        [DllImport("DeviceMan.dll", CharSet = CharSet.Ansi)]
        private static extern DeviceManResult_T DeviceManGetCardList(
                                                IntPtr ot_ipCardNum,
                                                IntPtr ot_pCardList);
        #endregion

        /// <summary>
        /// Only the designer controls are built here. Device rows depend on the hardware found, so
        /// they are added later in MasterForm_Load.
        /// </summary>
        public MasterForm()
        {
            InitializeComponent();
        }

        #region Declare Function
        // Message display by this form.
        private void MasterForm_DispMessage(int in_iChipNo, string in_strMessage)
        {
            string strComment;
            // An empty message adds nothing to the log. A null message does not match here, and
            // because string concatenation treats null as empty, its line would show only the
            // prefix.
            if (in_strMessage == "")
            {
                return;
            }
            
            // Delegate message.
            if (in_iChipNo < 0)
            {
                // A negative chip number marks a message from this form, such as the -1 that
                // MasterForm_Load passes.
                strComment = "MasterForm: ";
            }
            else if (in_iChipNo == 0xff)
            {
                // The value 0xff (255) is the tag that the transmitter code paths pass, so the
                // line is shown as "TX: ".
                strComment = "TX: ";
            }
            else
            {
                // Any other number is shown as a device, so chip 2 gives "Device 2: ".
                strComment = "Device " + in_iChipNo + ": ";
            }
            // New lines are added at the top, so the newest message is shown first. The whole Text
            // is rebuilt on each call until the Clear button empties it.
            RTxtBoxMessage.Text = strComment + in_strMessage + "\n" + RTxtBoxMessage.Text;
        }

        // This function can change player UI mode.
        // If the device has loaded FW. The in_Mode can change the UI.
        private void MasterForm_SetScreenMode(int in_iChipNo, int in_iCardIndex,
                                              int in_iDeviceIndex, frmMain.ScreenMode in_Mode)
        {
            // A device that has not had its first Setting click keeps its initial button states.
            // Its ScreenMode is not updated either, because the method returns before the
            // assignment.
            if (!mCard[in_iCardIndex].Device[in_iDeviceIndex].bIsLoaded)
            {
                // Not loaded. Return.
                return;
            }
            // Idle enables Setting, Start and Reboot and disables Stop. Processing, Operating and
            // SeriousError leave only Stop and Reboot enabled, and DeviceDisabled turns all four
            // off. The combo box is not changed by any mode.
            switch (in_Mode)
            {
                case frmMain.ScreenMode.Idle:
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnSetting.Enabled = true;

                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStart.Enabled = true;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStop.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnReboot.Enabled = true;
                    break;
                case frmMain.ScreenMode.Processing:
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnSetting.Enabled = false;

                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStart.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStop.Enabled = true;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnReboot.Enabled = true;
                    break;
                case frmMain.ScreenMode.Operating:
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnSetting.Enabled = false;

                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStart.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStop.Enabled = true;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnReboot.Enabled = true;
                    break;
                case frmMain.ScreenMode.SeriousError:
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnSetting.Enabled = false;

                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStart.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStop.Enabled = true;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnReboot.Enabled = true;
                    break;
                case frmMain.ScreenMode.DeviceDisabled:
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnSetting.Enabled = false;

                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStart.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnStop.Enabled = false;
                    mCard[in_iCardIndex].Device[in_iDeviceIndex].BtnReboot.Enabled = false;
                    break;
                default:
                    // The unknown mode is still stored in ScreenMode after the switch, even though
                    // no button state changed.
                    MasterForm_DispMessage(in_iChipNo, "Unknown screen mode.");
                    break;
            }

            // update screen status.
            mCard[in_iCardIndex].Device[in_iDeviceIndex].ScreenMode = in_Mode;
        }

        // This function can handle the events from HD_CapPlayer.
        private void MasterForm_mb86h55rebEventHandler(int in_iChipNo, ref Message in_Msg,
                                                       Mb86H55reb.AsyncEventResult in_Result,
                                                       string in_strComment, bool in_bIsStreamRunning)
        {
            // Get HD_CapPlayer's index by using chip No.
            
            int iCardIndex = -1;
            // Both indices stay -1 unless a device with this chip number is found. The cases below
            // that index mCard or call MasterForm_SetScreenMode depend on a match having been
            // found.
            int iDeviceIndex = -1;

            // Checks the cards in order and the devices within each card. The first device whose
            // iChipNo matches in_iChipNo is used.
            int iCardCurr = 0;      // current  slot
            int iDeviceCurr = 0;    // current  device

            // Find the HD_CapPlayer that send the evet to this evet handler.
            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    // Chip numbers come from CardList_T.iDeviceNo, and this search treats them as
                    // unique across all cards.
                    if (mCard[iCardCurr].Device[iDeviceCurr].iChipNo == in_iChipNo)
                    {
                        iCardIndex = iCardCurr;
                        iDeviceIndex = iDeviceCurr;

                        // Update the device operate flag.
                        mCard[iCardIndex].Device[iDeviceIndex].bIsOperating = in_bIsStreamRunning;
                        // This break leaves only the device loop, and the check on iCardIndex
                        // below then leaves the card loop.
                        break;
                    }
                }
                if (iCardIndex != -1)
                {
                    break;
                }
            }

            // Show in_strComment.
            switch (in_Result)
            {
                // The message is always shown. The row moves to Operating only when the stream is
                // running; otherwise its current mode is kept.
                case Mb86H55reb.AsyncEventResult.OperationComplete:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);

                    // If hd_player is restart run. The for is stop state. The start is run state.
                    if(in_bIsStreamRunning)
                    {
                        MasterForm_SetScreenMode(in_iChipNo, iCardIndex, iDeviceIndex, frmMain.ScreenMode.Operating);
                    }
                    break;
                // Cable, auto-stop, stop, warning and audio results only log their comment and
                // leave the buttons as they are.
                case Mb86H55reb.AsyncEventResult.HdmiCableStatusChanged:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    break;
                case Mb86H55reb.AsyncEventResult.OperationCompleteAutoStop:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    break;
                // The comment is logged first, and then the row returns to Idle.
                case Mb86H55reb.AsyncEventResult.OperationCancel:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    // A finished cancel (the board's reset) returns the row to Idle, so Setting
                    // and Start are enabled again and Stop is disabled.
                    MasterForm_SetScreenMode(in_iChipNo, iCardIndex, iDeviceIndex, frmMain.ScreenMode.Idle);
                    break;
                case Mb86H55reb.AsyncEventResult.OperationCompleteStop:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    break;
                // The comment is logged before the row switches to SeriousError.
                case Mb86H55reb.AsyncEventResult.SeriousError:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    // A serious error leaves only Stop and Reboot enabled.
                    MasterForm_SetScreenMode(in_iChipNo, iCardIndex, iDeviceIndex, frmMain.ScreenMode.SeriousError);
                    break;
                case Mb86H55reb.AsyncEventResult.Warning:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    break;
                // Progress events can arrive many times. The Processing mode is applied only on
                // the first one, and later events just add their message.
                case Mb86H55reb.AsyncEventResult.OperationContinue:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    if (mCard[iCardIndex].Device[iDeviceIndex].ScreenMode != frmMain.ScreenMode.Processing)
                    {
                        MasterForm_SetScreenMode(in_iChipNo, iCardIndex, iDeviceIndex, frmMain.ScreenMode.Processing);
                    }
                    break;
                // A result value that no case lists is ignored, without even showing its comment.
                case Mb86H55reb.AsyncEventResult.AudioStatusChanged:
                    MasterForm_DispMessage(in_iChipNo, in_strComment);
                    break;
            }
            return;
        }
        #endregion
        
        #region Event Handler

        // If click [X] button will be close all platform.
        private void MasterForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close steps run in this order: each card's CPLD handle is closed by bus number,
            // then the CPLD library is uninitialised, then each device's player form is told to
            // close.
            int iCardCurr = 0;
            int iDeviceCurr = 0;

            // The loop bound is the current miInstalledCardNum, so it covers only the cards that
            // Load accepted.
            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                frmMain.CPLDManClose(mCard[iCardCurr].iBusNo);
            }
            frmMain.CPLDManUninitialize();

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    // Each player form does its own shutdown inside MasterFormClose.
                    mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.MasterFormClose();
                }
            }
        }
        
        // When load this demo app.
        private void MasterForm_Load(object sender, EventArgs e)
        {
            // Load queries the card list, filters it into mCard, builds the control rows, opens
            // the CPLD, positions the headers and runs each card's first player once. It stops
            // early at several points, and later steps are then skipped.
            int iCardCurr = 0;      // current card counter.
            int iDeviceCurr = 0;    // current device counter
            int iVideoSource = 0;
            int iValidCardCounter = 0;  // Valid card counter.

            string strDeviceInfo = string.Empty;        // Buffer device information.
            string strTransmitterInfo = string.Empty;   // Buffer device information.
            string strMessage = string.Empty;           // Buffer message.
            IntPtr p_ipCardNumAddr = IntPtr.Zero;
            IntPtr p_ipCardListStructAddr = IntPtr.Zero;

            // The caption is the stored title plus a fixed version suffix.
            this.Text = mstrFormTitle + " V2.00 A Ver";

            CardList_T[] CardList;
            DeviceManResult_T DeviceManResult;

            // Get the addresses that receive the card list; both stay pinned until the call has
            // written through them.
            unsafe
            {
                // Both targets are fields of this heap object, so they must be pinned while native
                // code writes to them. The pointers are valid only inside this block, which is why
                // the call is made here.
                fixed (int* p_piCardNum = &miInstalledCardNum)
                fixed (int* p_piCardListAddr = &miCardListAddress)
                {
                    p_ipCardNumAddr = (IntPtr)p_piCardNum;
                    p_ipCardListStructAddr = (IntPtr)p_piCardListAddr;

                    DeviceManResult = DeviceManGetCardList(p_ipCardNumAddr, p_ipCardListStructAddr);
                }
            }

            // Only NO_CARD and values not listed stop Load here. Every other listed error shows
            // its message and then carries on to the card count check below.
            switch (DeviceManResult)
            {
                case DeviceManResult_T.DEVICE_MAN_RESULT_SUCCESS:
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_NULL_ADDRESS:
                    MasterForm_DispMessage(-1, "NULL address.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_ATOU_FAILED:
                    MasterForm_DispMessage(-1, "ASCII to unicode failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_UTOA_FAILED:
                    MasterForm_DispMessage(-1, "Unicode to ASCII failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_INVALID_HANDLE:
                    MasterForm_DispMessage(-1, "Invalid handle.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_BUF_ERR_MAXIMUM:
                    MasterForm_DispMessage(-1, "Buffer's number is less then or equal to 0.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_BUF_ERR_LENGTH:
                    MasterForm_DispMessage(-1, "Buffer's lenght is not enought."); 
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_BUF_ERR_OVER_MAX:
                    MasterForm_DispMessage(-1, "Buffer's number is not enoguth.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_PARAMETER_ERROR:
                    MasterForm_DispMessage(-1, "Parameter error.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_MEM_ALLOC_FAILED:
                    MasterForm_DispMessage(-1, "Memory allocate failed.");
                    break;
                // With no card there is nothing to build, so Load returns without the count check.
                case DeviceManResult_T.DEVICE_MAN_RESULT_NO_CARD:
                    MasterForm_DispMessage(-1, "Capture card not found.");
                    return;
                case DeviceManResult_T.DEVICE_MAN_RESULT_GET_UI_NO_FAILED:
                    MasterForm_DispMessage(-1, "Get UI No. failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_GET_BUS_NO_FAILED:
                    MasterForm_DispMessage(-1, "Get bus No. failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_GET_INFO_FAILED:
                    MasterForm_DispMessage(-1, "Get information failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_UNKNOWN_ERROR:
                    MasterForm_DispMessage(-1, "Unknow error.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_MEM_ALLOC_FAILED:
                    MasterForm_DispMessage(-1, "Memory allocate failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_LIB_INITIALIZED:
                    MasterForm_DispMessage(-1, "CPLD library has been initialized.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_LIB_UNINITIALIZED:
                    MasterForm_DispMessage(-1, "CPLD library is uninitialized.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_LIB_INITIALIZE_FAILED:
                    MasterForm_DispMessage(-1, "CPLD library initialize failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_LIB_UNINITIALIZE_FAILED:
                    MasterForm_DispMessage(-1, "CPLD library uninitialize failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_OPENED_NUMBER_OVER:
                    MasterForm_DispMessage(-1, "CPLD open too much.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_OPEN_FAILED:
                    MasterForm_DispMessage(-1, "CPLD open failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_INVALID_CERTIFICATE:
                    MasterForm_DispMessage(-1, "Invalid certificate.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_INVALID_PARAMETER:
                    MasterForm_DispMessage(-1, "Invalid parameter.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_SOURCE_GET_FAILED:
                    MasterForm_DispMessage(-1, "Get video source failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_SOURCE_SET_FAILED:
                    // The text shown for a failed video-source set.
                    MasterForm_DispMessage(-1, "et video source failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_NO_OUTPUT:
                    MasterForm_DispMessage(-1, "No output.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_NO_HDMI:
                    MasterForm_DispMessage(-1, "No HDMI.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_INVALID:
                    MasterForm_DispMessage(-1, "Invalid video resolution.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VIDEO_RESOLUTION_GET_FAILED:
                    MasterForm_DispMessage(-1, "Get video resolution failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VERSION_8051_GET_FAILED:
                    MasterForm_DispMessage(-1, "Get 8051 firmware version failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VERSION_CPLD_GET_FAILED:
                    MasterForm_DispMessage(-1, "Get CPLD firmware version failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_VERSION_FPGA_GET_FAILED:
                    MasterForm_DispMessage(-1, "Get FPGA firmware version failed.");
                    break;
                case DeviceManResult_T.DEVICE_MAN_RESULT_CPLD_UNKNOWN_ERROR:
                    MasterForm_DispMessage(-1, "CPLD unknown error.");
                    break;
                default:
                    // ToString of a value with no enum member gives its number, so the log shows
                    // the raw code returned by the library.
                    strMessage = "DeviceManGetCardList(): " + DeviceManResult.ToString() + ".";
                    MasterForm_DispMessage(-1, strMessage);
                    return;
            }

            //枚举卡的地址,将消息放进数组
            if (miInstalledCardNum <= 0)
            {
                // A count of zero or below means there is nothing to read from the native list.
                MasterForm_DispMessage(-1, "Device not found.");
                return;
            }

            // One managed copy for each card the library reported, including cards that are later
            // rejected.
            CardList = new CardList_T[miInstalledCardNum];

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                // Element i of the native array sits at base + SizeOf(CardList_T) * i. With SizeOf
                // = 4128, the third card (i = 2) is read from base + 8256.
                p_ipCardListStructAddr = (IntPtr)(miCardListAddress + (Marshal.SizeOf(CardList[iCardCurr].GetType())) * iCardCurr);
                // Copies the native record, including its fixed-size arrays, into the managed
                // element, so later steps do not read native memory again.
                CardList[iCardCurr] = (CardList_T)Marshal.PtrToStructure(p_ipCardListStructAddr, CardList[iCardCurr].GetType());
            }

            //先赋值硬件参数
            iValidCardCounter = 0;
            // iValidCardCounter is the next free mCard slot. It goes up only for accepted cards,
            // so rejected entries leave no gap.
            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                // Only the Opencores, serberus, libra, noname and Generic categories are accepted.
                // Any other category is logged as invalid and skipped.
                switch (CardList[iCardCurr].iCategory)
                {
                    case (int)HDCapMgr.Category.Opencores:
                    case (int)HDCapMgr.Category.serberus:
                    case (int)HDCapMgr.Category.libra:
                    case (int)HDCapMgr.Category.noname:
                    case (int)HDCapMgr.Category.Generic:
                        {
                            // Copy Card infomations.
                            mCard[iValidCardCounter].iCategory = CardList[iCardCurr].iCategory;
                            mCard[iValidCardCounter].iBusNo = CardList[iCardCurr].iBusNo;
                            mCard[iValidCardCounter].iDeviceNum = CardList[iCardCurr].iDeviceNum;
                            mCard[iValidCardCounter].iTransmitterNum = CardList[iCardCurr].iTransmitterNum;
                            // Each array is sized from the reported counts. A card that reports
                            // zero devices or transmitters gets an empty array, and its row loop
                            // below does not run.
                            mCard[iValidCardCounter].Device = new Device_T[mCard[iValidCardCounter].iDeviceNum];
                            mCard[iValidCardCounter].Transmitter = new Transmitter_T[mCard[iValidCardCounter].iTransmitterNum];

                            // ************************
                            // Operating Device Part Start
                            // ************************
                            for (iDeviceCurr = 0; iDeviceCurr < mCard[iValidCardCounter].iDeviceNum; iDeviceCurr++)
                            {
                                // Copy device infomations.
                                mCard[iValidCardCounter].Device[iDeviceCurr].iBusNo = mCard[iValidCardCounter].iBusNo;
                                // This chip number identifies the device in player events, log
                                // messages and the Setting button caption.
                                mCard[iValidCardCounter].Device[iDeviceCurr].iChipNo = CardList[iCardCurr].iDeviceNo[iDeviceCurr];
                                mCard[iValidCardCounter].Device[iDeviceCurr].iDMAErrorCounter = 0;
                                mCard[iValidCardCounter].Device[iDeviceCurr].bIsLoaded = false;
                                mCard[iValidCardCounter].Device[iDeviceCurr].bIsOperating = false;

                                // Initializes PlayerForm
                                mCard[iValidCardCounter].Device[iDeviceCurr].PlayerForm = new frmMain(mCard[iValidCardCounter].Device[iDeviceCurr].iChipNo, mCard[iValidCardCounter].Device[iDeviceCurr].iBusNo, true, mCard[iValidCardCounter].iCategory);
                                // The row starts as Idle. Its buttons are still disabled below
                                // until the first Setting click enables them.
                                mCard[iValidCardCounter].Device[iDeviceCurr].ScreenMode = frmMain.ScreenMode.Idle;

                                // Set Device Info Label
                                mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo = new Label();
                                // Every device and transmitter label is 200 by 14. The 200-pixel
                                // width is what places the combo box at x = 236.
                                mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Width = 200;
                                mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Height = 14;
                                // Rows are 14 + 14 = 28 pixels apart. miRowCounter starts at 1, so
                                // the first device label sits at y = 28 in the panel.
                                mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location = new System.Drawing.Point(6, (mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Height + 14) * miRowCounter);
                                unsafe
                                {
                                    // Pins the copied sbyte array at the start of this device's
                                    // slot, so device 1 reads from index 512. new string(sbyte*)
                                    // reads up to the first zero byte and decodes with the system
                                    // ANSI code page.
                                    fixed (sbyte* p_ipDeviceInfo = &CardList[iCardCurr].cDeviceInfo[iDeviceCurr * MAX_BUFFER_SIZE])
                                    {
                                        mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Text = new string(p_ipDeviceInfo);
                                    }
                                }
                                // All row controls go into the scrolling panel, so rows beyond its
                                // height can be reached with the scroll bar.
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo);

                                // Set Device Video Source Combo box
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource = new ComboBox();
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Width = 48;
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Height = 20;
                                // The combo box shares the label's y position. Each following
                                // control is placed at the previous control's x plus its width
                                // plus a gap, for example 236 + 48 + 30 = 314 for the Setting
                                // button.
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Location = new System.Drawing.Point(mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.X + mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Width + DISTANCE_OUTER, mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.Y);
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Sorted = false;
                                // Stays disabled until the first Setting click reads the current
                                // source from the CPLD.
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Enabled = false;
                                // The selected index is the source number sent to the codec.
                                // Opencores, serberus and libra get items 0 and 1, noname gets 0
                                // to 3, and Generic gets no items and a hidden box. serberus cards
                                // also hide their box.
                                switch (CardList[iCardCurr].iCategory)
                                {
                                    case (int)HDCapMgr.Category.Opencores:
                                    case (int)HDCapMgr.Category.serberus:
                                    case (int)HDCapMgr.Category.libra:
                                        for (iVideoSource = 0; iVideoSource < 2; iVideoSource++)
                                        {
                                            mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Items.Add(iVideoSource);
                                        }

                                        if(mCard[iValidCardCounter].iCategory == (int)HDCapMgr.Category.serberus)
                                        {
                                            mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Enabled = false;
                                            mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Visible = false;
                                        }

                                        break;
                                    case (int)HDCapMgr.Category.noname:
                                        for (iVideoSource = 0; iVideoSource < 4; iVideoSource++)
                                        {
                                            mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Items.Add(iVideoSource);
                                        }
                                        break;
                                    default:
                                        mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Visible = false;
                                        break;
                                }
                                // DropDownList allows a choice from the list only, so
                                // SelectedIndex always refers to one of the items added here.
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                                // Device and transmitter boxes share this handler, and the handler
                                // tells them apart by searching for the sender.
                                mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.SelectedIndexChanged += new EventHandler(CmbBoxVideoSource_SelectedIndexChanged);
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource);

                                // Set Device Setting Button
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting = new Button();
                                // The button caption shows the chip number, such as "Device 3".
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Text = "Device " + mCard[iValidCardCounter].Device[iDeviceCurr].iChipNo;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Width = 75;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Height = 23;
                                // Setting starts at 314, and Start at 314 + 75 + 30 = 419, using
                                // DISTANCE_OUTER both times.
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Location = new System.Drawing.Point(mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Location.X + mCard[iValidCardCounter].Device[iDeviceCurr].CmbBoxVideoSource.Width + DISTANCE_OUTER, mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.Y);
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Click += new EventHandler(BtnSetting_Click);
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting);

                                // Set Device Start Button
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart = new Button();
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Text = "Start";
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Width = 40;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Height = 23;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Location = new System.Drawing.Point(mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Location.X + mCard[iValidCardCounter].Device[iDeviceCurr].BtnSetting.Width + DISTANCE_OUTER, mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.Y);
                                // Start, Stop and Reboot begin disabled. BtnSetting_Click and
                                // MasterForm_SetScreenMode enable them later.
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Enabled = false;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Click += new EventHandler(BtnStart_Click);
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart);

                                // Set Device Stop Button
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop = new Button();
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Text = "Stop";
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Width = 40;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Height = 23;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Location = new System.Drawing.Point(mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Location.X + mCard[iValidCardCounter].Device[iDeviceCurr].BtnStart.Width + DISTANCE_INNER, mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.Y);
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Enabled = false;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Click += new EventHandler(BtnStop_Click);
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop);

                                // Set Device Reboot Button
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot = new Button();
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Text = "Reboot";
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Width = 50;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Height = 23;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Location = new System.Drawing.Point(mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Location.X + mCard[iValidCardCounter].Device[iDeviceCurr].BtnStop.Width + DISTANCE_INNER, mCard[iValidCardCounter].Device[iDeviceCurr].LblInfo.Location.Y);
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Enabled = false;
                                mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot.Click += new EventHandler(BtnReboot_Click);
                                // After this, the player form's events are routed to
                                // MasterForm_mb86h55rebEventHandler, and the row and chip counters
                                // move on.
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Device[iDeviceCurr].BtnReboot);

                                // Entrust PlayerForm event to MasterForm_mb86h55rebEventHandler
                                mCard[iValidCardCounter].Device[iDeviceCurr].PlayerForm.mb86h55rebEventHandler += new frmMain.Mb86H55rebEventHandler(MasterForm_mb86h55rebEventHandler);

                                // Update current row counter.
                                miRowCounter++;

                                // Update device counter.
                                miTotalChipCounter++;
                            }
                            // ************************
                            // Operating Device Part End
                            // ************************

                            // ************************
                            // Output Part Start
                            // ************************
                            for (iDeviceCurr = 0; iDeviceCurr < mCard[iValidCardCounter].iTransmitterNum; iDeviceCurr++)
                            {
                             
                                // Copy device infomations.
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].iBusNo = mCard[iValidCardCounter].iBusNo;

                                // Set Transmitter Info Label
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo = new Label();
                                // A transmitter label has the same size as a device label, so its
                                // combo box also lands at x = 236.
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Width = 200;
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Height = 14;
                                // Transmitter rows sit 15 pixels lower than a device row with the
                                // same index. Row 3 gives 15 + 28 * 3 = 99.
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Location = new System.Drawing.Point(6, 15 + (mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Height + 14) * miRowCounter);
                                unsafe
                                {
                                    // Reads transmitter i's zero-terminated string from its
                                    // 512-byte slot, in the same way as the device labels.
                                    fixed (sbyte* p_ipTransmitterInfo = &CardList[iCardCurr].cTransmitterInfo[iDeviceCurr * MAX_BUFFER_SIZE])
                                    {
                                        mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Text = new string(p_ipTransmitterInfo);
                                    }
                                }
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo);

                                // Set Device Video Source Combo box
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource = new ComboBox();
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Width = 48;
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Height = 20;
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Location = new System.Drawing.Point(mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Location.X + mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Width + DISTANCE_OUTER, mCard[iValidCardCounter].Transmitter[iDeviceCurr].LblInfo.Location.Y);
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Sorted = false;
                                // Disabled until BtnSetting_Click reads the current TX source for
                                // this card.
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Enabled = false;
                                // Opencores, serberus and libra get four items (0 to 3), noname
                                // gets eight (0 to 7), and Generic gets a hidden empty box.
                                // serberus hides its box too. For the first three categories,
                                // items 2 and 3 are translated in the handlers.
                                switch (CardList[iCardCurr].iCategory)
                                {
                                    case (int)HDCapMgr.Category.Opencores:
                                    case (int)HDCapMgr.Category.serberus:
                                    case (int)HDCapMgr.Category.libra:
                                        for (iVideoSource = 0; iVideoSource < 4; iVideoSource++)
                                        {
                                            mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Items.Add(iVideoSource);
                                        }
                                        if (mCard[iValidCardCounter].iCategory == (int)HDCapMgr.Category.serberus)
                                        {
                                            mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Enabled = false;
                                            mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Visible = false;
                                        }
                                        break;
                                    case (int)HDCapMgr.Category.noname:
                                        for (iVideoSource = 0; iVideoSource < 8; iVideoSource++)
                                        {
                                            mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Items.Add(iVideoSource);
                                        }
                                        break;
                                    default:
                                        mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.Visible = false;
                                        break;
                                }
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                                // Uses the same shared handler as the device boxes. The handler
                                // checks a card's devices before its transmitters.
                                mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource.SelectedIndexChanged += new EventHandler(CmbBoxVideoSource_SelectedIndexChanged);
                                PnlDeviceSetting.Controls.Add(mCard[iValidCardCounter].Transmitter[iDeviceCurr].CmbBoxVideoSource);

                                // Update current row counter.
                                miRowCounter++;
                            }
                            // ************************
                            // Output Part End
                            // ************************
                            iValidCardCounter++;

                            // Update current row counter.
                            miRowCounter++;
                        }
                        // The accepted card's slot is now filled and the counter has advanced.
                        break;
                    default:
                        // A rejected card keeps no slot, so the next accepted card takes the same
                        // mCard index.
                        MasterForm_DispMessage(-1, "Invalid card category.");
                        break;
                }
            }

            // Update installed card number.
            miInstalledCardNum = iValidCardCounter;

            // A second check is needed because every reported card may have been rejected for its
            // category.
            if (miInstalledCardNum <= 0)
            {
                MasterForm_DispMessage(-1, "Device not found.");
                return;
            }

            // Start to initialize CPLD.
            frmMain.CPLDManResult_T eCPLDManResult = frmMain.CPLDManInitialize();
            // Both SUCCESS and "already initialised" count as a usable library. Any other result
            // stops Load before the CPLD is opened.
            switch(eCPLDManResult)
            {
            	case frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS:
            	case frmMain.CPLDManResult_T.CPLD_RESULT_LIB_INITIALIZED:
            		{
            			// CPLD initialize successfully.
            			for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            			{
            				// Open CPLD.
            				switch (mCard[iCardCurr].iCategory)
            				{
            					case (int)HDCapMgr.Category.Opencores:
            					case (int)HDCapMgr.Category.serberus:
            					case (int)HDCapMgr.Category.libra:
            					case (int)HDCapMgr.Category.noname:
            						// Opens the CPLD for every card category except Generic, using
            						// the card's bus number.
            						eCPLDManResult = frmMain.CPLDManOpen(mCard[iCardCurr].iBusNo);
            						if (eCPLDManResult != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
            						{
            							// The first failed open ends Load, so later cards are not
            							// opened, the header labels are not moved and no player
            							// form is initialised.
            							MasterForm_DispMessage(-1, "CPLD open failed!!");
            							return;
            						}
            						break;
            					default:
            						break;
            				}
            			}
            		}
            		break;
            	default:
            		// When initialisation fails, no card is opened and the rest of Load is
            		// skipped.
            		MasterForm_DispMessage(-1, "CPLD initialize failed!!");
            		return;
            }

            // Header labels are centred over card 0, device 0, when that device exists. E.g. a
            // 63-pixel-wide header over the 200-wide info label lands at 6 + (200 - 63) / 2 = 74.
            if (mCard[0].iDeviceNum > 0)
            {
                // Header labels are in the group box while the rows are in the panel inside it.
                // Their x values are computed from the row controls' own coordinates.
                LblDeviceInfo.Location = new System.Drawing.Point(mCard[0].Device[0].LblInfo.Location.X + (mCard[0].Device[0].LblInfo.Width - LblDeviceInfo.Width) / 2, LblDeviceInfo.Location.Y);
                LblVideoSource.Location = new System.Drawing.Point(mCard[0].Device[0].CmbBoxVideoSource.Location.X + (mCard[0].Device[0].CmbBoxVideoSource.Width - LblVideoSource.Width) / 2, LblVideoSource.Location.Y);
                LblSetting.Location = new System.Drawing.Point(mCard[0].Device[0].BtnSetting.Location.X + (mCard[0].Device[0].BtnSetting.Width - LblSetting.Width) / 2, LblSetting.Location.Y);
                // The Operation header is centred over the summed widths 40 + 40 + 50 = 130,
                // without the two gaps. A 51-wide label gives 419 + (130 - 51) / 2 = 458.
                LblOperation.Location = new System.Drawing.Point(mCard[0].Device[0].BtnStart.Location.X + (mCard[0].Device[0].BtnStart.Width + mCard[0].Device[0].BtnStop.Width + mCard[0].Device[0].BtnReboot.Width - LblOperation.Width) / 2, LblOperation.Location.Y);
            }

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                // Source to open HD_CapPlayer's source; a card with no devices has none.
                // Note: Must to create window or captrue fail.
                if (mCard[iCardCurr].iDeviceNum == 0)
                {
                    continue;
                }
                // Only each card's first device form is shown briefly and then hidden again.
                // Generic cards skip MasterFormInitRun but are still shown and hidden.
                mCard[iCardCurr].Device[0].PlayerForm.Visible = true;
                if (mCard[iCardCurr].iCategory != (int)HDCapMgr.Category.Generic)
                {
                    mCard[iCardCurr].Device[0].PlayerForm.MasterFormInitRun();
                }
                mCard[iCardCurr].Device[0].PlayerForm.Visible = false;
            }
            return;
        }

        private void BtnMessageClear_Click(object sender, EventArgs e)
        {
            // Empties the message log, so MasterForm_DispMessage builds from an empty Text again.
            RTxtBoxMessage.Clear();
        }

        // If combo box source was changed. 
        private void CmbBoxVideoSource_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // For each card, the device boxes are searched before the transmitter boxes. The first
            // match does the CPLD write and ends the handler, and a sender that matches nothing
            // leaves the handler with no effect.
            int iCardCurr = 0;              // current card counter.
            int iDeviceCurr = 0;            // current device counter.
            int iVideoSource = 0;           // video source.

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    if (mCard[iCardCurr].Device[iDeviceCurr].CmbBoxVideoSource == (ComboBox)sender)
                    {
                        // This handler also runs when BtnSetting_Click sets SelectedIndex in code,
                        // because WinForms raises SelectedIndexChanged for any index change. That
                        // write sends the value just read back to the CPLD.
                        iVideoSource = mCard[iCardCurr].Device[iDeviceCurr].CmbBoxVideoSource.SelectedIndex;
                        // The device's position within its card, not its chip number, selects the
                        // codec on that bus.
                        frmMain.CPLDManResult_T eCPLDManResult = frmMain.CPLDManCodecVideoSrcSet(mCard[iCardCurr].iBusNo, iDeviceCurr, iVideoSource);
                        if (eCPLDManResult != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
                        {
                            // The failure is tagged with the chip number, so the log shows it as
                            // "Device n".
                            MasterForm_DispMessage(mCard[iCardCurr].Device[iDeviceCurr].iChipNo, "Codec video source set failed!!");
                            return;
                        }
                        return;
                    }
                }

                // Transmitter boxes are checked only after none of this card's device boxes
                // matched.
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iTransmitterNum; iDeviceCurr++)
                {
                    if (mCard[iCardCurr].Transmitter[iDeviceCurr].CmbBoxVideoSource == (ComboBox)sender)
                    {
                        iVideoSource = mCard[iCardCurr].Transmitter[iDeviceCurr].CmbBoxVideoSource.SelectedIndex;
                        frmMain.CPLDManResult_T eCPLDManResult;

                        switch (mCard[iCardCurr].iCategory)
                        {
                            case (int)HDCapMgr.Category.Opencores:
                            case (int)HDCapMgr.Category.serberus:
                            case (int)HDCapMgr.Category.libra:
                                // For Opencores, serberus and libra, items 0 and 1 are sent as
                                // they are, item 2 is sent as 4 and item 3 as 5. BtnSetting_Click
                                // applies the reverse mapping when it reads.
                                if (iVideoSource == 2)
                                {
                                    eCPLDManResult = frmMain.CPLDManTXVideoSrcSet(mCard[iCardCurr].iBusNo, iDeviceCurr, 4);
                                }
                                else if (iVideoSource == 3)
                                {
                                    eCPLDManResult = frmMain.CPLDManTXVideoSrcSet(mCard[iCardCurr].iBusNo, iDeviceCurr, 5);
                                }
                                else
                                {
                                    eCPLDManResult = frmMain.CPLDManTXVideoSrcSet(mCard[iCardCurr].iBusNo, iDeviceCurr, iVideoSource);
                                }
                                break;
                            // noname boxes list 0 to 7, and the index is sent unchanged.
                            case (int)HDCapMgr.Category.noname:
                                eCPLDManResult = frmMain.CPLDManTXVideoSrcSet(mCard[iCardCurr].iBusNo, iDeviceCurr, iVideoSource);
                                break;
                            default:
                                // Other categories are treated as a failed set without any CPLD
                                // call, so only the failure message is logged.
                                eCPLDManResult = frmMain.CPLDManResult_T.CPLD_RESULT_VIDEO_SOURCE_SET_FAILED;
                                break;
                        }

                        if (eCPLDManResult != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
                        {
                            // 0xff tags the message so it appears with the "TX: " prefix.
                            MasterForm_DispMessage(0xff, "TX video source set failed!!");
                            return;
                        }
                        return;
                    }
                }
            }
        }

        // When device setting was clicked. 
        private void BtnSetting_Click(object sender, System.EventArgs e)
        {
            // Every click toggles the player form's visibility. Only the first click for a device
            // enables its combo box, Start and Reboot, and reads the current sources into the
            // combo boxes.
            int iCardCurr = 0;              // current card counter.
            int iDeviceCurr = 0;            // current device counter.
            int iTransmitterCurr = 0;       // current transmitter counter.
            int iVideoSource = 0;           // video source

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    if (mCard[iCardCurr].Device[iDeviceCurr].BtnSetting == (Button)sender)
                    {
                        // Device Setting Start
                        // Change HD_CapPlayer's visibleness.
                        mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.Visible = !mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.Visible;
                        // bIsLoaded is set before the reads below, so a failed read does not make
                        // the next click try again for this device.
                        if (!mCard[iCardCurr].Device[iDeviceCurr].bIsLoaded)
                        {
                            mCard[iCardCurr].Device[iDeviceCurr].CmbBoxVideoSource.Enabled = true;
                            mCard[iCardCurr].Device[iDeviceCurr].BtnStart.Enabled = true;
                            mCard[iCardCurr].Device[iDeviceCurr].BtnReboot.Enabled = true;
                            mCard[iCardCurr].Device[iDeviceCurr].bIsLoaded = true;

                            frmMain.CPLDManResult_T eCPLDManResult;
                            switch (mCard[iCardCurr].iCategory)
                            {
                                case (int)HDCapMgr.Category.Opencores:
                                case (int)HDCapMgr.Category.serberus:
                                case (int)HDCapMgr.Category.libra:
                                case (int)HDCapMgr.Category.noname:
                                    // Reads the codec's current source so that the combo box shows
                                    // it. Assigning SelectedIndex then fires the shared handler,
                                    // which writes the same value back.
                                    eCPLDManResult = frmMain.CPLDManCodecVideoSrcGet(mCard[iCardCurr].iBusNo, iDeviceCurr, ref iVideoSource);
                                    if (eCPLDManResult != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
                                    {
                                        MasterForm_DispMessage(mCard[iCardCurr].Device[iDeviceCurr].iChipNo, "Codec video source get failed!!");
                                        // After a failed read the combo box is disabled again,
                                        // while Start and Reboot stay enabled.
                                        mCard[iCardCurr].Device[iDeviceCurr].CmbBoxVideoSource.Enabled = false;
                                    }
                                    else
                                    {
                                        // The value read must be within the item count (0 to 1, or
                                        // 0 to 3 for noname), because SelectedIndex throws
                                        // ArgumentOutOfRangeException for an index outside the
                                        // list.
                                        mCard[iCardCurr].Device[iDeviceCurr].CmbBoxVideoSource.SelectedIndex = iVideoSource;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            // Transmitter boxes belong to the card, not the device, so only the
                            // ones still disabled are read. A later device's first click on the
                            // same card skips transmitters already enabled but tries again for any
                            // that an earlier read had disabled.
                            for (iTransmitterCurr = 0; iTransmitterCurr < mCard[iCardCurr].iTransmitterNum; iTransmitterCurr++)
                            {
                                if (!mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.Enabled)
                                {
                                    mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.Enabled = true;
                                    // The box is enabled before the read and disabled again if the
                                    // read fails.
                                    eCPLDManResult = frmMain.CPLDManTXVideoSrcGet(mCard[iCardCurr].iBusNo, iTransmitterCurr, ref iVideoSource);
                                    if (eCPLDManResult != frmMain.CPLDManResult_T.CPLD_RESULT_SUCCESS)
                                    {
                                        MasterForm_DispMessage(0xff, "TX video source get failed!!");
                                        mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.Enabled = false;
                                    }
                                    else
                                    {
                                        switch (mCard[iCardCurr].iCategory)
                                        {
                                            case (int)HDCapMgr.Category.Opencores:
                                            case (int)HDCapMgr.Category.serberus:
                                            case (int)HDCapMgr.Category.libra:
                                                // This is the reverse of the mapping in the combo
                                                // box handler. A reported source of 4 selects item
                                                // 2, 5 selects item 3, and any other value is used
                                                // as the index itself.
                                                if (iVideoSource == 4)
                                                {
                                                    mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.SelectedIndex = 2;
                                                }
                                                else if (iVideoSource == 5)
                                                {
                                                    mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.SelectedIndex = 3;
                                                }
                                                else
                                                {
                                                    mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.SelectedIndex = iVideoSource;
                                                }                                
                                                break;
                                            // noname transmitter sources are used directly as the
                                            // index, from 0 to 7.
                                            case (int)HDCapMgr.Category.noname:
                                                mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.SelectedIndex = iVideoSource;
                                                break;
                                            // A category outside this list, such as Generic, is
                                            // logged as a failed read and its hidden box is
                                            // disabled again.
                                            default:
                                                MasterForm_DispMessage(0xff, "TX video source get failed!!");
                                                mCard[iCardCurr].Transmitter[iTransmitterCurr].CmbBoxVideoSource.Enabled = false;
                                                break;
                                        }
                                    }
                                }
                            }
                        }
                        // The handler returns once the matching button is handled, whether or not
                        // this was the first click.
                        return;
                    }
                }
            }
        }

        // When click device start button
        private void BtnStart_Click(object sender, System.EventArgs e)
        {
            int iCardCurr = 0;              // current card counter.
            int iDeviceCurr = 0;            // current device counter.

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    // Found by reference, as in the other button handlers. The player form starts
                    // the stream, and the row's mode changes when its events come back through
                    // MasterForm_mb86h55rebEventHandler.
                    if (mCard[iCardCurr].Device[iDeviceCurr].BtnStart == (Button)sender)
                    {
                        // Device Start Run Start
                        mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.MasterFormStart();
                        return;
                    }
                }
            }
        }

        // When click device stop button.
        private void BtnStop_Click(object sender, System.EventArgs e)
        {
            int iCardCurr = 0;              // current card counter.
            int iDeviceCurr = 0;            // current device counter.

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    // Stopping is left to the player form. The buttons are not changed here and
                    // wait for the form's events.
                    if (mCard[iCardCurr].Device[iDeviceCurr].BtnStop == (Button)sender)
                    {
                        mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.MasterFormStop();
                        return;
                    }
                }
            }
        }

        // When click device reboot button.
        private void BtnReboot_Click(object sender, System.EventArgs e)
        {
            int iCardCurr = 0;              // current card counter.
            int iDeviceCurr = 0;            // current device counter.

            for (iCardCurr = 0; iCardCurr < miInstalledCardNum; iCardCurr++)
            {
                for (iDeviceCurr = 0; iDeviceCurr < mCard[iCardCurr].iDeviceNum; iDeviceCurr++)
                {
                    // Reboot is forwarded to the player form. An OperationCancel event afterwards
                    // puts the row back to Idle.
                    if (mCard[iCardCurr].Device[iDeviceCurr].BtnReboot == (Button)sender)
                    {
                        mCard[iCardCurr].Device[iDeviceCurr].PlayerForm.MasterFormReboot();
                        return;
                    }
                }
            }
        }
        #endregion

	}
}
