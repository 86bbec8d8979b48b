/*
 * Helper methods of the main window that move settings between the Mb86H55reb object in mb86h55reb
 * and the form's controls, check typed numbers and choose which controls are usable. Setting files
 * are XML-serialized Mb86H55reb objects: LoadSetting deserializes a file twice into
 * mb86h55rebOriginal and mb86h55reb, and SaveSetting writes mb86h55reb and then reloads the
 * baseline from disk. Board messages enter through DoMb86h55Events, whose result drives
 * UpdateScreenAfterEvents and so SetScreenMode, which keeps currentScreenMode and the control to
 * refocus. The firmware's release field picks the audio format table through ShowFirmVersion and
 * ChangeAudioFormatPatternByFirmVersionAudioPart, and the tab-page fillers match audio entries
 * through the table left in each combobox's Tag.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using Mb86H55rebDll;
using Microsoft.VisualBasic;
using System.Drawing;

#pragma warning disable 618

namespace obralio {
	public partial class frmMain : System.Windows.Forms.Form {

		/// <summary>
		/// Formats as four lower-case hex digits after the prefix: 256 gives "0x0100" and 4113
		/// gives "0x1011"; values above 0xFFFF simply get more digits.
		/// </summary>
		private string ToPidString( int val ) {
			return "0x" + val.ToString( "x4" );
		}

		/// <summary>
		/// Selects the first item whose text starts with a number equal to val; Conversion.Val
		/// reads only the leading numeric part, so "128 kbps" matches 128. With no match the
		/// selection is cleared, unless the list is empty.
		/// </summary>
		private void SelectCombobox( ComboBox cmb, int val ) {

			int index;

			index = 0;
			foreach ( string item in cmb.Items ) {
				if ( Conversion.Val( item ) == val ) {
					cmb.SelectedIndex = index;
					return;
				}
				index ++;
			}

			if ( cmb.Items.Count != 0 ) {
				cmb.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// refObj must be an int[] whose positions line up with the combobox items; the position of
		/// the first equal entry is selected, so val 3 in {1, 3, 5} selects item 1. A value not in
		/// the array clears the selection when the list has items.
		/// </summary>
		private void SelectCombobox( ComboBox cmb, int val, object refObj ) {

			int index;
			int[] objs;

			index = 0;
			objs = ( int[] )refObj;
			foreach ( int  item in objs ) {
				if ( item == val ) {
					cmb.SelectedIndex = index;
					return;
				}
				index++;
			}

			if ( cmb.Items.Count != 0 ) {
				cmb.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Selects the entry of the list in use (the H56 tables on an HDMI board with MB86H56
		/// firmware, else the standard ones) whose format and frame are the given values. A pair
		/// that the list does not hold leaves the current selection unchanged.
		/// </summary>
		private void SelectVideoFormatCombobox( ComboBox cmb, int fval, int rval ) {
			Mb86H55reb.NORBETRAVideoFormatEnum[] formats = H264VideoFormatEncEnms;
			Mb86H55reb.NORBETRAVideoFrameEnum[] frames = H264VideoFrameEncEnms;
			if ( Mb86H55reb.SubsystemId == Mb86H55reb.SUBSYSTEM_ID_HDMI && Mb86H55reb.FirmLSIVersion == Mb86H55reb.LSI_VERSION_H56 ) {
				formats = H264VideoFormatEncEnmsH56;
				frames = H264VideoFrameEncEnmsH56;
			}
			for ( int i = 0; i < formats.Length; i++ ) {
				if ( ( int )formats[i] == fval && ( int )frames[i] == rval ) {
					cmb.SelectedIndex = i;
					return;
				}
			}
		}

		/// <summary>
		/// Shorthand with the lower bound fixed at 0.
		/// </summary>
		private bool SetUnsignedVal( TextBox txt, ref int val, int valueMax ) {
			return SetUnsignedVal( txt, ref val, 0, valueMax, false );
		}

		private bool SetUnsignedVal( TextBox txt, ref int val, int valueMin, int valueMax ) {
			return SetUnsignedVal( txt, ref val, valueMin, valueMax, false );
		}
		
		/// <summary>
		/// Reads txt as a non-negative integer within valueMin..valueMax and writes val only on
		/// success; on every failure val keeps its old value and false is returned.
		/// </summary>
		private bool SetUnsignedVal( TextBox txt, ref int val, int valueMin, int valueMax, bool isEnbaleAuto ) {

			string s;
			int i;

			s = txt.Text.Trim();
			// An empty box is put back to its previous text by Undo before the error is shown, so
			// the field does not stay blank.
			if ( s.Length == 0 ) {
				txt.Undo();
				DispMessage( NORBETRA_INPUTERR_INDISPENSABLE );
				return false;
			}
			
			// A negative result is how the parser reports text it cannot read; selecting the text
			// lets the user type over it.
			i = ApCmnStrToUnsignedInt( s );
			if ( i < 0 ) {
				DispMessage( NORBETRA_INPUTERR_INVALID_VALUE );
				txt.SelectAll();
				return false;
			}

			if ( i < valueMin ) {
				DispMessage( NORBETRA_INPUTERR_INVALID_VALUE );
				txt.SelectAll();
				return false;
			}

			// Too-large values get their own message: with valueMin 1 and valueMax 100, "0" is
			// reported invalid and "150" too large.
			if ( i > valueMax ) {
				DispMessage( NORBETRA_INPUTERR_TOO_LARGE_VALUE );
				txt.SelectAll();
				return false;
			}

			val = i;
			return true;
		}

		private void DispMessage( string msg ) {
			DispMessage( msg, true );
		}

		/// <summary>
		/// Prepends the message with the current long time, so the newest line is on top; an empty
		/// msg is neither shown nor logged.
		/// </summary>
		private void DispMessage( string msg, bool isWriteLog ) {
			if ( msg.Length > 0 ) {
				rtxtMsgArea.Text = DateTime.Now.ToLongTimeString() + "  " + msg + "\r\n" + rtxtMsgArea.Text;
				if ( isWriteLog ) {
					// The log entry is kept on one line by turning CRLF into spaces.
					mb86h55reb.WriteToLog( "MsgArea, " + msg.Replace( "\r\n", " " ) );
				}
			}
		}

		/// <summary>
		/// Deserializes one Mb86H55reb from an XML setting file and prepares it for this window;
		/// exceptions are not caught here and reach the caller, while the file stream is closed on
		/// every path.
		/// </summary>
		private Mb86H55reb LoadSettingFile( string file, int tabpageIdx ) {
			FileStream fs = null;
			try {
				fs = new FileStream( file, FileMode.Open, FileAccess.Read );
				System.Xml.XmlTextReader r = new System.Xml.XmlTextReader( fs );
				// With no XmlResolver, external DTDs and entities named in the file are not
				// fetched.
				r.XmlResolver = null;
				XmlSerializer xs = new XmlSerializer( typeof( Mb86H55reb ) );
				Mb86H55reb obj = ( Mb86H55reb )xs.Deserialize( r );
				// The board of this window; without it the mode below is dropped.
				obj.SetChipNo( miChipNo );

				// Only tab indexes equal to the encode or decode mode values override the mode;
				// any other index keeps the mode read from the file.
				switch ( tabpageIdx ) {
					case ( int )Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc:
						obj.operationMode = Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc;
						break;
					case ( int )Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec:
						obj.operationMode = Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec;
						break;
				}
				obj.CommitProperty();

				//Set version info
				obj.ProductVersion = Application.ProductVersion;

				return obj;
			}
			finally {
				if ( fs != null ) {
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Loads the default setting file from the startup folder but presents it as an unsaved
		/// "New setting": the open dialog name is cleared and the save dialog and title use the
		/// placeholder instead of the default file's path.
		/// </summary>
		private bool LoadSetting() {

			LoadSetting( Application.StartupPath + @"\DefaultSetting.plyr" );
			openFileDialogSetting.FileName = "";
			saveFileDialogSetting.FileName = "New setting";
			SetTitle( saveFileDialogSetting.FileName );
			// The startup folder becomes the current directory and the start folder of the file
			// dialogs.
			ChangeCurrentDirectry( Application.StartupPath + @"\DefaultSetting.plyr" );
			return true;
		}

		private bool LoadSetting( string file ) {
			try {
				// The file is read twice so the baseline and the working copy are separate objects
				// and edits to mb86h55reb leave mb86h55rebOriginal unchanged.
				mb86h55rebOriginal = LoadSettingFile( file, tabSettings.SelectedIndex );
				mb86h55reb = LoadSettingFile( file, tabSettings.SelectedIndex );

				openFileDialogSetting.FileName = file;
				saveFileDialogSetting.FileName = file;
				SetTitle( file );

				//Synchronize setting file and firm file
				if ( mb86h55reb.firmFileName != "" ) {
					// An empty firm name stands for the default firmware and skips the check; a
					// named file that is missing returns false before the firmware is touched,
					// with mb86h55reb already holding the new settings.
					if ( !File.Exists( mb86h55reb.firmFileName ) ) {
						DispMessage( "The firm file cannot be opened in setting file." );
						return false;
					}
				}

				// With a board selected, ChangeFirmFile reboots with a full reset and Processing
				// mode; without one, ShowFirmFile only reboots and updates the display.
				if ( cmbBoardSelection.SelectedIndex != -1 ) {
					ChangeFirmFile( mb86h55reb.firmFileName );
				}
				else {
					ShowFirmFile( mb86h55reb.firmFileName );
				}

				return true;
			}
			catch ( Exception exc ) {
				// XmlSerializer reports parse errors through an inner exception, so both texts are
				// shown.
				DispMessage( "The file cannot be opened. \r\n(" + exc.Message + "\r\n" + exc.InnerException + ")" );
				return false;
			}
			finally {
				// Runs on success, failure and early return alike, so the visible tab page is
				// refilled from whatever mb86h55reb now holds.
				tabSettings_Selected( null, null );
			}
		}

		/// <summary>
		/// Writes mb86h55reb as XML, replacing any existing file, and returns false with a message
		/// on any exception.
		/// </summary>
		private bool SaveSetting( string file ) {

			XmlSerializer xs = new XmlSerializer( typeof( Mb86H55reb ) );
			try {
				using ( FileStream fs = new FileStream( file, FileMode.Create ) ) {
					xs.Serialize( fs, mb86h55reb );
				}
				// Reloading from the file just written makes the baseline equal what is on disk.
				mb86h55rebOriginal = LoadSettingFile( file, tabSettings.SelectedIndex );
				openFileDialogSetting.FileName = file;
				Program.appSetting.AddSettingFile( file );
				UpdateRecentFilesMenu();
				SetTitle( file );
			}
			catch ( Exception exc ) {
				DispMessage( "The saving of the file failed. \r\n(" + exc.Message + ")" );
				return false;
			}
			return true;
		}

		/// <summary>
		/// Enables and disables the window's areas for each screen mode and records the mode; the
		/// reboot menu stays enabled in every handled mode except DeviceDisabled.
		/// </summary>
		private void SetScreenMode( ScreenMode mode ) {
			switch ( mode ) {
				case ScreenMode.Idle:
					tabSettings.Enabled = true;
					pnlOperation.Enabled = true;
					cmbBoardSelection.Enabled = true;

					openSettingsToolStripMenuItem.Enabled = true;
					recentFileRToolStripMenuItem.Enabled = true;

					// Idle clears all three toggles.
					tglEncode.Checked = false;
					tglDecode.Checked = false;
					tglAudio.Checked = false;

					// Focus returns to the control saved on entering Processing, if it can still
					// take focus.
					if ( currentFocus != null && currentFocus.Enabled && currentFocus.Visible ) {
						currentFocus.Focus();
					}
					rebootFirmToolStripMenuItem.Enabled = true;
					break;
				case ScreenMode.Processing:
					// The active control is remembered before the panels are disabled, since
					// disabling them takes focus away.
					currentFocus = this.ActiveControl;
					tabSettings.Enabled = false;
					pnlOperation.Enabled = false;
					cmbBoardSelection.Enabled = false;

					openSettingsToolStripMenuItem.Enabled = false;
					recentFileRToolStripMenuItem.Enabled = false;
					rebootFirmToolStripMenuItem.Enabled = true;
					break;
				// Settings and board choice are locked while the operation panel stays usable.
				case ScreenMode.Operating:

					openSettingsToolStripMenuItem.Enabled = false;
					recentFileRToolStripMenuItem.Enabled = false;
					tabSettings.Enabled = false;
					pnlOperation.Enabled = true;
					cmbBoardSelection.Enabled = false;

					if ( currentFocus != null && currentFocus.Enabled && currentFocus.Visible ) {
						currentFocus.Focus();
					}
					rebootFirmToolStripMenuItem.Enabled = true;
					break;
				case ScreenMode.SeriousError:
					openSettingsToolStripMenuItem.Enabled = false;
					recentFileRToolStripMenuItem.Enabled = false;
					tabSettings.Enabled = false;
					pnlOperation.Enabled = false;
					cmbBoardSelection.Enabled = false;
					rebootFirmToolStripMenuItem.Enabled = true;
					break;
				case ScreenMode.DeviceDisabled:
					openSettingsToolStripMenuItem.Enabled = true;
					recentFileRToolStripMenuItem.Enabled = true;
					tabSettings.Enabled = true;
					pnlOperation.Enabled = false;
					cmbBoardSelection.Enabled = true;
					rebootFirmToolStripMenuItem.Enabled = false;
					break;
			}
			// Recorded for every mode, including values no case handles.
			currentScreenMode = mode;
		}

		/// <summary>
		/// Shows the four computed bitrates, then lets their validity change the screen mode.
		/// </summary>
		private void UpdateEncBitrateTxt() {
			SetBitrateString( txtEncOutputSystemBitrate, mb86h55reb.h264SystemBitrate );
			SetBitrateString( txtEncOutputVideoBitrateCbr, mb86h55reb.h264VideoBitrateCbr );
			SetBitrateString( txtEncOutputVideoBitratePeak, mb86h55reb.h264VideoBitratePeak );
			SetBitrateString( txtEncOutputVideoBitrateAverage, mb86h55reb.h264VideoBitrateAverage );

			SetScreenmodeByBitrateValidation();
		}

		/// <summary>
		/// An invalid bitrate always moves to DeviceDisabled; a valid one returns to Idle only from
		/// DeviceDisabled and only when a board is assigned (pciNo not negative), leaving other
		/// modes as they are.
		/// </summary>
		private void SetScreenmodeByBitrateValidation() {
			if ( mb86h55reb.isValidBitrate ) {
				if ( mb86h55reb.pciNo >= 0
					&& currentScreenMode == ScreenMode.DeviceDisabled ) {
					SetScreenMode( ScreenMode.Idle );
				}
			}
			else {
				SetScreenMode( ScreenMode.DeviceDisabled );
			}
		}

		private void SetBitrateString( TextBox txt, int val ) {
			// BITRATE_INVALID_VAL marks a failed bitrate calculation.
			if ( val != Mb86H55reb.BITRATE_INVALID_VAL ) {
				txt.Text = val.ToString();
				// Resetting the colour clears the red left by an earlier calculation error.
				txt.ForeColor = Color.FromKnownColor( KnownColor.WindowText );
			}
			else {
				txt.Text = "Calculation error";
				txt.ForeColor = Color.Red;
			}
		}

		private void UpdateRecentFilesMenu() {
			// The menu is rebuilt from scratch, each item showing one path and opening through
			// openSettingsSpecifiedFile_Click.
			recentFileRToolStripMenuItem.DropDownItems.Clear();
			foreach ( string file in Program.appSetting.SettingFiles ) {
				recentFileRToolStripMenuItem.DropDownItems.Add( file, null, openSettingsSpecifiedFile_Click );
			}
		}

		private void DoMb86h55Events( ref Message m ) {

			string comment;

			// OnMsg turns the window message into a result and a text for the message area.
			Mb86H55reb.AsyncEventResult result = mb86h55reb.OnMsg( ref m, out comment );

			UpdateScreenAfterEvents( result, comment );

			// Forwarded after the screen update, so isStreamRunning is read after any Reset done
			// there.
			mb86h55rebEventHandlers( miChipNo, ref m, result, comment, mb86h55reb.isStreamRunning );
		}

		/// <summary>
		/// Maps each asynchronous result to a message and a screen change; results not listed do
		/// nothing, and an empty comment adds nothing to the message area.
		/// </summary>
		private void UpdateScreenAfterEvents( Mb86H55reb.AsyncEventResult result, string comment ) {
			switch ( result ) {
				case Mb86H55reb.AsyncEventResult.OperationComplete:
					DispMessage( comment );
					if ( mb86h55reb.isStreamRunning ) // Escape because the mode is changed on Idle.
						SetScreenMode( ScreenMode.Operating );
					break;
				case Mb86H55reb.AsyncEventResult.HdmiCableStatusChanged:
					DispMessage( comment );
					mb86h55reb.Reset();
					break;
				case Mb86H55reb.AsyncEventResult.OperationCompleteAutoStop:
					DispMessage( comment );
					// The repeat option is captured here and acted on in the OperationCancel case;
					// only without repeat is the user told decoding finished.
					isRepeatOperation = option.IsRepeat;
					if ( !isRepeatOperation ) {
						ShowMsgBox( "Finished decoding", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
					}
					mb86h55reb.Reset();
					break;
				case Mb86H55reb.AsyncEventResult.OperationCancel:
					DispMessage( comment );
					SetScreenMode( ScreenMode.Idle );
					// Decoding restarts only with repeat pending and the message area empty; the
					// flag is cleared afterwards in every case.
					if ( rtxtMsgArea.Text.Length != 0 ) {
						isRepeatOperation = false;
					}

					if ( isRepeatOperation ) {
						PressOperationTglbtnNorbetraDecCheckedTo( true );
					}
					isRepeatOperation = false;
					break;
				case Mb86H55reb.AsyncEventResult.OperationCompleteStop:
					DispMessage( comment );
					break;
				case Mb86H55reb.AsyncEventResult.SeriousError:
					DispMessage( comment );
					SetScreenMode( ScreenMode.SeriousError );
					break;
				case Mb86H55reb.AsyncEventResult.Warning:
					DispMessage( comment );
					break;
				case Mb86H55reb.AsyncEventResult.OperationContinue:
					DispMessage( comment );
					// Entered only once, because each entry to Processing overwrites currentFocus
					// with the active control, and doing so while the panels are disabled would
					// lose the control to restore.
					if ( currentScreenMode != ScreenMode.Processing ) {
						SetScreenMode( ScreenMode.Processing );
					}
					break;
				case Mb86H55reb.AsyncEventResult.AudioStatusChanged:
					DispMessage( comment );
					// Keeps the audio toggle in step with the board's audio state.
					tglAudio.Checked = mb86h55reb.isAudioEnable;
					break;
			}
		}

		/// <summary>
		/// Acts only while the decode tab is selected: sets the toggle, then runs its click handler
		/// directly with null arguments.
		/// </summary>
		private void PressOperationTglbtnNorbetraDecCheckedTo( bool isChecked ) {
			int tabpageIdx;

			tabpageIdx = tabSettings.SelectedIndex;
			if ( tabpageIdx != ( int )Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec )
				return;

			tglDecode.Checked = isChecked;
			tglDecode_Click( null, null );
		}

		/// <summary>
		/// Switches the working object to encode mode and fills the encode page from it; the audio
		/// format is matched through the value table in the combobox Tag set by
		/// ChangeAudioFormatPatternByFirmVersionAudioPart.
		/// </summary>
		private void SelectedTabPageEncode() {

			mb86h55reb.operationMode = Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeEnc;

			ShowInputRoute();

			DataSrcAndVal dsv = ( DataSrcAndVal )cmbEncOutputAudioFormat.Tag;
			SelectCombobox( cmbEncOutputAudioFormat, ( int )mb86h55reb.h264AudioFormat, dsv.Vals );

			// AAC has no entry in the per-format bitrate list, so the list is only indexed
			// for the other formats.
			if ( mb86h55reb.h264AudioFormat !=
				Mb86H55reb.AudioFormatEnum.EnmAudioFmtAac ) {
				SelectCombobox( cmbEncOutputAudioBitrate, mb86h55reb.h264AudioBitrateCbrs[( int )mb86h55reb.h264AudioFormat] );
			}

			SelectCombobox( cmbEncOutputRoute, ( int )mb86h55reb.h264Route, cmbEncOutputRoute.Tag );
			// These two lists are selected by position, so their item order has to follow the enum
			// values.
			cmbEncOutputTsPacketFormat.SelectedIndex = ( int )mb86h55reb.h264TsFormat;
			cmbEncOutputVideoRateCtrl.SelectedIndex = ( int )mb86h55reb.h264VideoRateCtl;

			SelectVideoFormatCombobox( cmbEncInputVideoFormat, ( int )mb86h55reb.h264VideoFormat, ( int )mb86h55reb.h264VideoFrame );

			txtEncOutputAudioBitrateAverage.Text = mb86h55reb.h264AudioBitrateAverage.ToString();
			txtEncOutputAudioBitratePeak.Text = mb86h55reb.h264AudioBitratePeak.ToString();
			txtEncOutputFile.Text = mb86h55reb.h264FileName;
			txtEncOutputFile.SelectAll();
			txtEncOutputFile.ScrollToCaret();
			// PIDs come from h264Pids indexed by PidTypeEnum and are shown in hex.
			txtEncOutputPidAudio.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidAudio] );
			txtEncOutputPidPcr.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidPcr] );
			txtEncOutputPidPmt.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidPmt] );
			txtEncOutputPidSit.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidSit] );
			txtEncOutputPidVideo.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidVideo] );
			// Called last, since the bitrate check may change the screen mode.
			UpdateEncBitrateTxt();
		}

		/// <summary>
		/// Sets decode mode and fills the decode page; unlike the encode page it shows no bitrates
		/// and leaves the screen mode alone.
		/// </summary>
		private void SelectedTabPageDecode() {

			mb86h55reb.operationMode = Mb86H55reb.NORBETRAFuncModeEnum.NORBETRAEnmFuncModeDec;

			DataSrcAndVal dsv = ( DataSrcAndVal )cmbDecInputAudioFormat.Tag;
			SelectCombobox( cmbDecInputAudioFormat, ( int )mb86h55reb.h264AudioFormat, dsv.Vals );

			SelectCombobox( cmbDecInputRoute, ( int )mb86h55reb.h264Route, cmbDecInputRoute.Tag );

			SelectVideoFormatCombobox( cmbDecInputVideoFormat, ( int )mb86h55reb.h264VideoFormat, ( int )mb86h55reb.h264VideoFrame );

			txtDecInputFile.Text = mb86h55reb.h264FileName;
			txtDecInputFile.SelectAll();
			txtDecInputFile.ScrollToCaret();
			txtDecInputPcr.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidPcr] );
			txtDecInputPidAudio.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidAudio] );
			txtDecInputPidPmt.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidPmt] );
			txtDecInputPidVideo.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidVideo] );
			txtDecInputSit.Text = ToPidString( mb86h55reb.h264Pids[( int )Mb86H55reb.PidTypeEnum.EnmPidSit] );
			cmbDecInputTsPacketFormat.SelectedIndex = ( int )mb86h55reb.h264TsFormat;
		}

		private void SetTitle( string fileName ) {
			// The title reads, for example, "a.plyr -> obralio -> PCI 0", or ends in "?"
			// when no board is assigned.
			this.Text = Path.GetFileName( fileName ) + " -> obralio -> PCI ";
			if ( mb86h55reb.pciNo != -1 )
				this.Text += mb86h55reb.pciNo.ToString();
			else
				this.Text += "?";
		}

		/// <summary>
		/// Makes the file's folder the process current directory and the start folder of all six
		/// file dialogs.
		/// </summary>
		private void ChangeCurrentDirectry( string file ) {

			string dir;

			dir = Path.GetDirectoryName( file );
			Environment.CurrentDirectory = dir;
			openFileDialogH264.InitialDirectory = Environment.CurrentDirectory;
			openFileDialogMpeg2.InitialDirectory = Environment.CurrentDirectory;
			saveFileDialogH264.InitialDirectory = Environment.CurrentDirectory;
			openFileDialogSetting.InitialDirectory = Environment.CurrentDirectory;
			saveFileDialogSetting.InitialDirectory = Environment.CurrentDirectory;
			openFileDialogFirm.InitialDirectory = Environment.CurrentDirectory;
		}

		/// <summary>
		/// Stores the firmware name, clears the message area, reboots, enters Processing and
		/// resets, then shows the name ("(default)" when empty), rewinds the decode start slider
		/// and refreshes the version; ShowFirmFile does the same without clearing, Processing or
		/// Reset.
		/// </summary>
		private void ChangeFirmFile( string file ) {

			mb86h55reb.firmFileName = file;
			rtxtMsgArea.Clear();
			mb86h55reb.RebootFirm();
			SetScreenMode( ScreenMode.Processing );
			mb86h55reb.Reset();
			if ( mb86h55reb.firmFileName == "" ) {
				txtFirmFile.Text = "(default)";
			}
			else {
				txtFirmFile.Text = mb86h55reb.firmFileName;
			}
			// Modified is cleared because the text was set by code, not typed.
			txtFirmFile.Modified = false;
			txtFirmFile.SelectAll();
			txtFirmFile.ScrollToCaret();

			sldDecStart.Value = 0;

			ShowFirmVersion();
		}

		private void ShowFirmFile( string file ) {

			mb86h55reb.firmFileName = file;

			mb86h55reb.RebootFirm();

			if ( mb86h55reb.firmFileName == "" ) {
				txtFirmFile.Text = "(default)";
			}
			else {
				txtFirmFile.Text = mb86h55reb.firmFileName;
			}
			txtFirmFile.Modified = false;
			txtFirmFile.SelectAll();
			txtFirmFile.ScrollToCaret();

			sldDecStart.Value = 0;

			ShowFirmVersion();
		}

		/// <summary>
		/// Shows the four version fields as four hex digits each, joined by dashes: fields 1, 2,
		/// 0x10 and 0x4051 give "0001-0002-0010-4051".
		/// </summary>
		private void ShowFirmVersion() {

			String version_str_0 = Convert.ToString( mb86h55reb.firmFileVersion[( int )Mb86H55reb.NORBETRAVersionTypeEnum.Major], 16 );
			version_str_0 = version_str_0.PadLeft( 4, '0' );

			String version_str_1 = Convert.ToString( mb86h55reb.firmFileVersion[( int )Mb86H55reb.NORBETRAVersionTypeEnum.Minor], 16 );
			version_str_1 = version_str_1.PadLeft( 4, '0' );

			String version_str_2 = Convert.ToString( mb86h55reb.firmFileVersion[( int )Mb86H55reb.NORBETRAVersionTypeEnum.Revision], 16 );
			version_str_2 = version_str_2.PadLeft( 4, '0' );

			String version_str_3 = Convert.ToString( mb86h55reb.firmFileVersion[( int )Mb86H55reb.NORBETRAVersionTypeEnum.Release], 16 );
			version_str_3 = version_str_3.PadLeft( 4, '0' );

			lblFirmVersion.Text = version_str_0 + "-" + version_str_1 + "-" + version_str_2 + "-" + version_str_3;

			// The audio part is the release field shifted right by four bits: release 0x4051 gives
			// 0x405, which selects table 4 below.
			mb86h55reb.FirmVersionAudioPart = mb86h55reb.firmFileVersion[( int )Mb86H55reb.NORBETRAVersionTypeEnum.Release];
			mb86h55reb.FirmVersionAudioPart >>= 4;

			ChangeAudioFormatPatternByFirmVersionAudioPart();
		}

		
		/// <summary>
		/// Shows the encode input source from the subsystem and LSI version; any other combination
		/// leaves the box empty.
		/// </summary>
		private void ShowInputRoute() {
			if ( Mb86H55reb.SubsystemId == Mb86H55reb.SUBSYSTEM_ID_HDMI ) {
				if ( Mb86H55reb.FirmLSIVersion == Mb86H55reb.LSI_VERSION_H55 ) {
					txtEncInputRoute.Text = "HDMI(MB86H55)";
				}
				else if ( Mb86H55reb.FirmLSIVersion == Mb86H55reb.LSI_VERSION_H56 ) {
					txtEncInputRoute.Text = "HDMI(MB86H56)";
				}
				else {
					txtEncInputRoute.Text = "";
				}
			}
			else if ( Mb86H55reb.SubsystemId == Mb86H55reb.SUBSYSTEM_ID_ADDA ) {
				txtEncInputRoute.Text = "Analog board";
			}
			else {
				txtEncInputRoute.Text = "";
			}
		}

		/// <summary>
		/// Maps the audio part to an index into AudioFormatH264s; some values share an index, so
		/// 0x1 and 0x801 both give 1, and unlisted values give 0.
		/// </summary>
		private void ChangeAudioFormatPatternByFirmVersionAudioPart() {
			int sel = 0;

			switch ( mb86h55reb.FirmVersionAudioPart ) {
				case 0x0:
					sel = 0;
					break;
				case 0x1:
					sel = 1;
					break;
				case 0x3:
					sel = 2;
					break;
				case 0x4:
					sel = 3;
					break;
				case 0x405:
					sel = 4;
					break;
				case 0x406:
					sel = 5;
					break;
				case 0x407:
					sel = 6;
					break;
				case 0x408:
					sel = 7;
					break;
				case 0x801:
					sel = 1;
					break;
				case 0x804:
					sel = 3;
					break;
				case 0xC07:
					sel = 6;
					break;
				case 0xC08:
					sel = 7;
					break;
				default:
					// Unsupported bit
					sel = 0;
					break;
			}
			// An index past the end of the table falls back to the first entry.
			if ( sel > AudioFormatH264s.Length - 1 ) {
				sel = 0;
			}

			// Both audio lists get the same entry: Tag keeps the table whose Vals the tab fillers
			// search, and DataSource supplies the items shown.
			cmbDecInputAudioFormat.Tag = AudioFormatH264s[sel];
			cmbEncOutputAudioFormat.Tag = AudioFormatH264s[sel];

			cmbDecInputAudioFormat.DataSource = AudioFormatH264s[sel].DataSrc;
			cmbEncOutputAudioFormat.DataSource = AudioFormatH264s[sel].DataSrc;
		}

		/// <summary>
		/// Chooses the profile from the audio format and audio part, shows it on both pages, and
		/// refuses 60 Hz frames under BD.
		/// </summary>
		private void SetTsFormatbyAudioFormatAndFirmVersionAudioPart() {
			switch ( mb86h55reb.h264AudioFormat ) {
				case Mb86H55reb.AudioFormatEnum.EnmAudioFmtMpeg1l2:
					// Mpeg1l2 uses DVB only for audio parts 0x801, 0x804 and 0xC08; Lpcm is always
					// BD and every other format DVB.
					if ( mb86h55reb.FirmVersionAudioPart == 0x801 ||
						mb86h55reb.FirmVersionAudioPart == 0x804 ||
						mb86h55reb.FirmVersionAudioPart == 0xC08 ) {
						mb86h55reb.profile = Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileDVB;
					}
					else {
						// BD
						mb86h55reb.profile = Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD;
					}
					break;
				case Mb86H55reb.AudioFormatEnum.EnmAudioFmtLpcm:
					mb86h55reb.profile = Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD;
					break;
				default:
					mb86h55reb.profile = Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileDVB;
					break;
			}

			if ( mb86h55reb.profile == Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD ) {
				txtEncTsFormat.Text = "BD";
				txtDecTsFormat.Text = "BD";
			}
			else {
				txtEncTsFormat.Text = "DVB";
				txtDecTsFormat.Text = "DVB";
			}

			// A BD profile with a 60.00 Hz frame (60p or 60i) is refused by resetting both audio
			// format lists to their first entry.
			if ( mb86h55reb.profile == Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD ) {
				if ( mb86h55reb.h264VideoFrame == Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p ||
					mb86h55reb.h264VideoFrame == Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i ) {
					ShowMsgBox( "BD does not support 60Hz.", MessageBoxButtons.OK );
					cmbEncOutputAudioFormat.SelectedIndex = 0;
					cmbDecInputAudioFormat.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Modal box owned by this window, captioned "obralio".
		/// </summary>
		private DialogResult ShowMsgBox( string msg, MessageBoxButtons b, MessageBoxIcon i ) {

			return MessageBox.Show( this, msg, "obralio", b, i );
		}

		private DialogResult ShowMsgBox( string msg, MessageBoxButtons b ) {
			return ShowMsgBox( msg, b, MessageBoxIcon.None );
		}
	}
}
