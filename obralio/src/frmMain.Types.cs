using Mb86H55rebDll;
using System;
using System.Windows.Forms;

namespace obralio
{
    /// <summary>
    /// Global settings
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Screen mode
        /// <para> X:Idle: The initial status, or the status after releasing a chip</para>
        /// <para> X:Processing: The chip is processing a command</para>
        /// <para> X:Operating: Status after canceling an error.</para>
        /// <para> X:SeriousError: Full screen display Status (the buttons cannot be pressed.) </para>
        /// <para>    - The DDR initialization fails after the power is on.</para>
        /// <para>    - The WatchDog time-out (No buttons are pressed in two minutes) </para>
        /// <para>    - The parallel input/output error (Due to the corruption of a driver or the parallel input/output error of the latched lamp)</para>
        /// <para>    - Unexpected callback from the library</para>
        /// <para>    - communication with the microcomputer failed, or the slave communication failed</para>
        /// <para>    - Exception</para>
        /// <para>    - and so forth</para>
        /// <para> X:DeviceDisabled: The chip is damaged. </para>
        /// </summary>
        public enum ScreenMode
        {
            /// <summary>
            /// Any chip state other than SeriousError and DeviceDisabled leaves the buttons usable;
            /// SeriousError blocks them until the error is cleared.
            /// </summary>
            Idle,
            Processing,
            Operating,
            SeriousError,
            DeviceDisabled,
            /// <summary>
            /// No board opened yet. This is the last member, so new modes appended here keep the
            /// existing numeric values unchanged.
            /// </summary>
            NotConnect
        }
        #region //Delegate

        /*----------------------------------------------------
        Callback (Asynchronous event)
        ----------------------------------------------------*/
        public delegate void Mb86H55rebEventHandler(
            int in_iChipNo,
            ref System.Windows.Forms.Message in_Msg,
            Mb86H55reb.AsyncEventResult in_Result,
            string in_strComment,
            bool in_bIsStreamRunning);

        #endregion

        /// <summary>
        /// Input data source and the array of the corresponding values
        /// </summary>
        private struct DataSrcAndVal
        {
            /// <summary>
            /// Both arrays are stored as given, so a caller that later changes them changes this
            /// entry as well.
            /// </summary>
            public DataSrcAndVal(string[] argDataSrc, int[] argVals)
            {
                // A struct constructor must assign every field before returning, so both
                // assignments are required.
                DataSrc = argDataSrc;
                Vals = argVals;
            }

            /// <summary>
            /// Each entry here is expected to line up by index with the value at the same position
            /// in Vals, so both arrays should have the same length.
            /// </summary>
            public string[] DataSrc;
            public int[] Vals;
        }// End of DataSrcAndVal

        #region // The values returned by the CPLD_ method

        /// <summary>
        /// Values are assigned in declaration order from 0, so a result code maps to its member
        /// only while this order stays as it is; inserting or reordering members shifts every code
        /// after that point.
        /// </summary>
        public enum CPLDManResult_T
        {
            /// <summary>
            /// Zero is the only success value; any nonzero code is one of the failures listed
            /// below.
            /// </summary>
            CPLD_RESULT_SUCCESS = 0,                //Success
            CPLD_RESULT_MEM_ALLOC_FAILED,           //Failed to allocate memory
            CPLD_RESULT_LIB_INITIALIZED,            //Already initialized
            CPLD_RESULT_LIB_UNINITIALIZED,          //Uninitialized
            CPLD_RESULT_LIB_INITIALIZE_FAILED,      //Failed to initialize
            CPLD_RESULT_LIB_UNINITIALIZE_FAILED,    //Failed to terminate
            CPLD_RESULT_OPENED_NUMBER_OVER,         //The number of opens is exceeded
            CPLD_RESULT_OPEN_FAILED,                //Open failed
            CPLD_RESULT_INVALID_CERTIFICATE,        //Not a certificate
            CPLD_RESULT_INVALID_PARAMETER,          //Parameter error
            CPLD_RESULT_VIDEO_SOURCE_GET_FAILED,    //Failed to obtain video input
            CPLD_RESULT_VIDEO_SOURCE_SET_FAILED,    //Failed to switch video input
            CPLD_RESULT_VIDEO_RESOLUTION_NO_OUTPUT, //Connection is not engaged
            CPLD_RESULT_VIDEO_RESOLUTION_NO_HDMI,   //Not an HDMI output
            CPLD_RESULT_VIDEO_RESOLUTION_INVALID,   //Invalid output resolution
            CPLD_RESULT_VIDEO_RESOLUTION_GET_FAILED, //Failed to obtain output resolution
            CPLD_RESULT_VERSION_8051_GET_FAILED,    //Failed to obtain version of 8051
            CPLD_RESULT_VERSION_CPLD_GET_FAILED,    //Failed to obtain CPLD version
            CPLD_RESULT_VERSION_FPGA_GET_FAILED,    //Failed to obtain FPGA version
            CPLD_RESULT_AUDIO_RATE_GET_FAILED,      //Failed to get audio sampling rate
            CPLD_RESULT_START_DECODE_SET_FAILED,    //Failed to set the decoding start flag
            CPLD_RESULT_AUDIO_FLAG_GET_FAILED,      //audio flag acquisition failure
        };
        #endregion

    }
}
