/*
 * Connects this form's controls to the shared mb86h55reb device object. Selection, drag-and-drop,
 * file dialog and Validating handlers copy what the user enters into that object's fields, and a
 * validator that rejects input sets e.Cancel so focus stays in the box. The public MasterForm
 * methods let another form drive this one: start and stop set the encode or decode toggle and then
 * call its click handler, and other methods reboot the firmware, report the selected tab or make a
 * short throwaway encode. The bitrate combo boxes are refilled for the current video format and
 * frame rate, and their default picks are written both to the text boxes and to the device.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace obralio
{
    public partial class frmMain
        : Form
    {
        #region "Control Handler"
        /// <summary>
        /// Closes the current board, then opens the one at the selected index. If Open fails, an
        /// error box is shown and the method returns, so the route lists and the window title are
        /// not updated. On success it rebinds the format lists for this board, restores the format
        /// and frame, shows the input route and firmware version, switches to processing mode and
        /// resets the device.
        /// </summary>
        private void cmbBoardSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            int iBoardSelectionIdx = cmbBoardSelection.SelectedIndex;
            rtxtMsgArea.Clear();

            // Close runs before miChipNo changes, so it acts on the board that was open until now.
            mb86h55reb.Close();
            // The picked board is the one this window opens and drives from now on.
            miChipNo = iBoardSelectionIdx;
            // The DirectShow flag is applied to the new chip number before Open, so it takes
            // effect for this open.
            mb86h55reb.DirectShowEnabled(miChipNo, mbDirectShowEnabled);
            mbIsMb86h55rebOpened = mb86h55reb.Open(miChipNo, this.Handle);

            if (!mbIsMb86h55rebOpened)
            {
                MessageBox.Show("Device " + miChipNo + ": Open failed!!", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (mbIsMb86h55rebOpened)
            {
                // Format and frame are read before the format lists are rebound and written back
                // afterwards, so rebinding the format lists cannot leave the board on a different
                // format than it had.
                int iH264VideoFormat = (int)mb86h55reb.h264VideoFormat;
                int iH264VideoFrame = (int)mb86h55reb.h264VideoFrame;

                // The H56 lists are used only for the HDMI subsystem with the H56 LSI firmware.
                // Every other combination gets the default lists.
                if (Mb86H55rebDll.Mb86H55reb.SubsystemId == Mb86H55rebDll.Mb86H55reb.SUBSYSTEM_ID_HDMI && Mb86H55rebDll.Mb86H55reb.FirmLSIVersion == Mb86H55rebDll.Mb86H55reb.LSI_VERSION_H56)
                {
                    cmbEncInputVideoFormat.DataSource = NorbetraH264VideoFormatEncStrH56;
                    cmbDecInputVideoFormat.DataSource = DecH264VideoFormatStrH56;
                }
                else
                {
                    cmbEncInputVideoFormat.DataSource = NorbetraH264VideoFormatEncStr;
                    cmbDecInputVideoFormat.DataSource = DecH264VideoFormatStr;
                }

                mb86h55reb.h264VideoFormat = (Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum)iH264VideoFormat;
                mb86h55reb.h264VideoFrame = (Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum)iH264VideoFrame;
                // The encoder list and the decoder list are both set to the same restored format
                // and frame pair.
                SelectVideoFormatCombobox(cmbEncInputVideoFormat, (int)mb86h55reb.h264VideoFormat,
                                                                  (int)mb86h55reb.h264VideoFrame);
                SelectVideoFormatCombobox(cmbDecInputVideoFormat, (int)mb86h55reb.h264VideoFormat,
                                                                  (int)mb86h55reb.h264VideoFrame);
                ShowInputRoute();
                mb86h55reb.GetFirmVersion();
                ShowFirmVersion();
                SetScreenMode(ScreenMode.Processing);
                // Reset follows the switch to processing mode. MasterFormReboot and the reboot
                // menu use the same order.
                mb86h55reb.Reset();
            }
            // Each route combo takes its enum table in Tag and the matching string list in
            // DataSource. The encoder output and decoder input share the same pair.
            cmbEncOutputRoute.Tag = StreamRouteEnmsFS;
            cmbEncOutputRoute.DataSource = StreamRouteH264StrFS;
            cmbDecInputRoute.Tag = StreamRouteEnmsFS;
            cmbDecInputRoute.DataSource = StreamRouteH264StrFS;
            // The title is built from the file name held by the settings save dialog.
            SetTitle(saveFileDialogSetting.FileName);
        }

        private void exitXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void showRecentLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With copy set to true, the data stays on the clipboard after the program exits.
                // The call retries 5 times, 1000 ms apart, before it gives up.
                Clipboard.SetDataObject(mb86h55reb.RecentLogs, true, 5, 1000);
                ShowMsgBox("A recent log was copied onto the clipboard.", MessageBoxButtons.OK);
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                // SetDataObject throws ExternalException when the clipboard is still unavailable
                // after all retries. The message is shown to the user instead of escaping the
                // handler.
                ShowMsgBox("The copy to the clipboard failed.\r\n(" + ex.Message + ")", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private void rebootFirmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rtxtMsgArea.Clear();
            // Same sequence as MasterFormReboot: reboot, processing mode, then reset. The version
            // of the firmware just loaded (a typed file name takes effect here) is then shown.
            mb86h55reb.RebootFirm();
            SetScreenMode(ScreenMode.Processing);
            mb86h55reb.Reset();
            ShowFirmVersion();
        }

        private void openCommandDialogCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts a batch file from the application folder. The working directory is set to
            // that same folder, so relative paths inside the batch resolve there.
            ProcessStartInfo psInfo = new ProcessStartInfo(Application.StartupPath 
                                                         + "\\norbetra_ioctl_apl.bat");
            psInfo.WorkingDirectory = Application.StartupPath;
            Process.Start(psInfo);
        }

        private void txtFirmFile_DragDrop(object sender, DragEventArgs e)
        {
            // Only file drops are handled. A file goes to ChangeFirmFile only when its extension
            // is exactly ".bin". The compare is ordinal and case-sensitive, so a ".BIN" file is
            // skipped. Several matching files are passed on one after another.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                String fileExtension;
                foreach (String fileName in files)
                {
                    fileExtension = System.IO.Path.GetExtension(fileName);
                    if (fileExtension == ".bin")
                    {
                        ChangeFirmFile(fileName);
                    }
                }
            }
        }

        private void File_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag is accepted here. Each drop handler checks for FileDrop data itself.
            e.Effect = DragDropEffects.All;
        }

        private void txtFirmFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Modified is true only after the user edits the box; setting Text from code clears
            // it. So only typed changes replace firmFileName.
            if (((TextBox)sender).Modified)
            {
                TextBox txtBox = (TextBox)sender;
                mb86h55reb.firmFileName = txtBox.Text;
            }
        }

        private void btnFirmFileRef_Click(object sender, EventArgs e)
        {
            // The "(default)" placeholder opens the dialog with an empty file name instead of a
            // path.
            if (txtFirmFile.Text == "(default)")
            {
                this.openFileDialogFirm.FileName = "";
            }
            else
            {
                this.openFileDialogFirm.FileName = txtFirmFile.Text;
            }
            if (this.openFileDialogFirm.ShowDialog() == DialogResult.OK)
            {
                ChangeFirmFile(this.openFileDialogFirm.FileName);
            }
        }

        private void sldDecStart_Scroll(object sender, EventArgs e)
        {
            // Keeps the slider below 10: dragging it to 10 snaps it back to 9.
            if (sldDecStart.Value == 10)
            {
                sldDecStart.Value = 9;
            }
        }

        private void cmbEncOutputTsPacketFormat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox cmbBox = (ComboBox)sender;
            // The selected index is cast straight to the TS format enum, so the list items must
            // stay in the same order as the enum values.
            mb86h55reb.h264TsFormat = (Mb86H55rebDll.Mb86H55reb.NORBETRATsFormatEnum)cmbBox.SelectedIndex;
        }

        private void txtEncOutputFile_DragDrop(object sender, DragEventArgs e)
        {
            // When several files are dropped, each one overwrites the last, so the last file wins.
            // The decode start slider is set back to 0 for the new file.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                foreach (String fileName in files)
                {
                    txtEncOutputFile.Text = fileName;
                    txtEncOutputFile.SelectAll();
                    txtEncOutputFile.ScrollToCaret();
                    mb86h55reb.h264FileName = fileName;
                    sldDecStart.Value = 0;
                }
            }
        }

        private void txtEncOutputFile_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                TextBox txtBox = (TextBox)sender;
                mb86h55reb.h264FileName = txtBox.Text;
            }
        }

        private void txtDecInputFile_DragDrop(object sender, DragEventArgs e)
        {
            // Writes the same h264FileName field as the encoder output box. The device uses
            // whichever file was dropped or typed last in either box.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                foreach (String fileName in files)
                {
                    txtDecInputFile.Text = fileName;
                    txtDecInputFile.SelectAll();
                    txtDecInputFile.ScrollToCaret();
                    mb86h55reb.h264FileName = fileName;
                    sldDecStart.Value = 0;
                }
            }
        }

        private void tabSettings_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Each dropped settings file is handled in turn. The loop stops at the first file
                // where a pending edit fails to validate or CloseSetting refuses. A file that
                // fails to load is skipped without stopping the loop. Only a file that loads is
                // added to the recent list and sets the current directory.
                String[] files = (String[])e.Data.GetData(DataFormats.FileDrop);
                foreach (String fileName in files)
                {
                    if (!this.ValidateChildren())
                    {   // to ensure the TextBox is processed.
                        break;
                    }
                    if (!CloseSetting())
                    {
                        break;
                    }
                    rtxtMsgArea.Clear();
                    if (LoadSetting(fileName))
                    {
                        Program.appSetting.AddSettingFile(fileName);
                        UpdateRecentFilesMenu();
                        ChangeCurrentDirectry(fileName);
                    }
                }
            }
        }

        private void txtEncOutputVideoBitrateAverage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                int uiVbrAvgTmp = 0;
                // If SetUnsignedVal rejects the text (checked against MAX_BITRATE), the code falls
                // through to e.Cancel and focus stays in the box.
                if (SetUnsignedVal((TextBox)sender, ref uiVbrAvgTmp, Mb86H55rebDll.Mb86H55reb.MAX_BITRATE))
                {
                    // The average may equal the peak but not exceed it. Example: with a peak of
                    // 10000, entering 12000 is rejected with the text selected, and 10000 is
                    // accepted.
                    if (uiVbrAvgTmp > mb86h55reb.h264VideoBitratePeak)
                    {
                        e.Cancel = true;
                        ((TextBox)sender).SelectAll();
                        DispMessage("Please enter the value of peak or less.");
                        return;
                    }
                    // The device field changes only after both checks pass, and
                    // UpdateEncBitrateTxt then refreshes the bitrate displays.
                    mb86h55reb.h264VideoBitrateAverage = uiVbrAvgTmp;
                    UpdateEncBitrateTxt();
                    return;
                }
                e.Cancel = true;
            }
        }

        private void txtEncOutputVideoBitratePeak_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                int uiVbrPeakTmp = 0;
                if (SetUnsignedVal((TextBox)sender, ref uiVbrPeakTmp, Mb86H55rebDll.Mb86H55reb.MAX_BITRATE))
                {
                    // Mirrors the average check. With an average of 6000, a peak of 5000 is
                    // rejected and 6000 is accepted.
                    if (uiVbrPeakTmp < mb86h55reb.h264VideoBitrateAverage)
                    {
                        e.Cancel = true;
                        ((TextBox)sender).SelectAll();
                        DispMessage("Please enter a value larger than the average value.");
                        return;
                    }
                    mb86h55reb.h264VideoBitratePeak = uiVbrPeakTmp;
                    UpdateEncBitrateTxt();
                    return;
                }
                e.Cancel = true;
            }
        }

        private void txtEncOutputVideoBitrateCbr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                int uiCbrTmp = 0;
                // CBR is checked only against MAX_BITRATE. There is no check against average or
                // peak.
                if (SetUnsignedVal((TextBox)sender, ref uiCbrTmp, Mb86H55rebDll.Mb86H55reb.MAX_BITRATE))
                {
                    mb86h55reb.h264VideoBitrateCbr = uiCbrTmp;
                    UpdateEncBitrateTxt();
                    return;
                }
                e.Cancel = true;
            }
        }

        private void txtEncOutputSystemBitrate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                int uiSysRateTmp = 0;
                // The system bitrate has the same single MAX_BITRATE bound as CBR.
                if (SetUnsignedVal((TextBox)sender, ref uiSysRateTmp, Mb86H55rebDll.Mb86H55reb.MAX_BITRATE))
                {
                    mb86h55reb.h264SystemBitrate = uiSysRateTmp;
                    UpdateEncBitrateTxt();
                    return;
                }
                e.Cancel = true;
            }
        }

        private void txtEncOutputPidVideo_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                // A transport-stream PID is 13 bits wide, hence the MAX_PID_VALUE (8191) limit. The
                // value is written straight into the array slot.
                e.Cancel = !SetUnsignedVal((TextBox)sender, ref mb86h55reb.h264Pids[(int)Mb86H55rebDll.Mb86H55reb.PidTypeEnum.EnmPidVideo], Mb86H55rebDll.Mb86H55reb.MAX_PID_VALUE);
            }
        }

        private void txtEncOutputPidAudio_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                // Same pattern as the video PID, for the audio slot of h264Pids.
                e.Cancel = !SetUnsignedVal((TextBox)sender, ref mb86h55reb.h264Pids[(int)Mb86H55rebDll.Mb86H55reb.PidTypeEnum.EnmPidAudio], Mb86H55rebDll.Mb86H55reb.MAX_PID_VALUE);
            }
        }

        private void txtEncOutputPidPmt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                // Same pattern, for the PMT slot.
                e.Cancel = !SetUnsignedVal((TextBox)sender, ref mb86h55reb.h264Pids[(int)Mb86H55rebDll.Mb86H55reb.PidTypeEnum.EnmPidPmt], Mb86H55rebDll.Mb86H55reb.MAX_PID_VALUE);
            }
        }

        private void txtEncOutputPidSit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                // Same pattern, for the SIT slot.
                e.Cancel = !SetUnsignedVal((TextBox)sender, ref mb86h55reb.h264Pids[(int)Mb86H55rebDll.Mb86H55reb.PidTypeEnum.EnmPidSit], Mb86H55rebDll.Mb86H55reb.MAX_PID_VALUE);
            }
        }

        private void txtEncOutputPidPcr_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (((TextBox)sender).Modified)
            {
                // Same pattern, for the PCR slot.
                e.Cancel = !SetUnsignedVal((TextBox)sender, ref mb86h55reb.h264Pids[(int)Mb86H55rebDll.Mb86H55reb.PidTypeEnum.EnmPidPcr], Mb86H55rebDll.Mb86H55reb.MAX_PID_VALUE);
            }
        }
        #endregion

        #region "For Merit"
        /// <summary>
        /// The event uses explicit accessors over the mb86h55rebEventHandlers delegate field.
        /// MethodImplOptions.Synchronized locks the form instance for each add and remove, so
        /// subscribers added or removed on different threads are not lost.
        /// </summary>
        public event Mb86H55rebEventHandler mb86h55rebEventHandler
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                mb86h55rebEventHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                mb86h55rebEventHandlers -= value;
            }
        }

        public void MasterFormClose()
        {
            // The flag is set before Close, so it is already true while the form's closing events
            // run.
            mbIsFormClose = true;
            this.Close();
        }

        public void MasterFormStart()
        {
            // Tab index 0 starts encoding and 1 starts decoding; any other index does nothing. The
            // toggle is set first and the click handler is then called with null arguments, so the
            // handler reads the new state. A toggle that is already on is left alone, so a
            // repeated start does nothing.
            switch (tabSettings.SelectedIndex)
            {
                case 0:     // Encode
                    if (!tglEncode.Checked)
                    {
                        tglEncode.Checked = true;
                        tglEncode_Click(null, null);
                    }
                    break;
                case 1:     // Decode
                    if (!tglDecode.Checked)
                    {
                        tglDecode.Checked = true;
                        tglDecode_Click(null, null);
                    }
                    break;
            }
        }

        public void MasterFormStop()
        {
            // The reverse of MasterFormStart: the toggle is cleared and its handler called only if
            // it is currently on.
            switch (tabSettings.SelectedIndex)
            {
                case 0:     // Encode
                    if (tglEncode.Checked)
                    {
                        tglEncode.Checked = false;
                        tglEncode_Click(null, null);
                    }
                    break;
                case 1:     // Decode
                    if (tglDecode.Checked)
                    {
                        tglDecode.Checked = false;
                        tglDecode_Click(null, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Same sequence as the reboot menu item, except that the firmware version is not shown
        /// afterwards.
        /// </summary>
        public void MasterFormReboot()
        {
            rtxtMsgArea.Clear();
            mb86h55reb.RebootFirm();
            SetScreenMode(ScreenMode.Processing);
            mb86h55reb.Reset();
        }

        public int MasterFormOperationType()
        {
            // Returns the raw tab index. Start and stop read 0 as encode and 1 as decode.
            return tabSettings.SelectedIndex;
        }

        /// <summary>
        /// Makes a short throwaway encode on the encode tab. The output name is "Tmp." plus the
        /// chip number; for chip 2 that is "Tmp.2". Encoding is toggled on, the UI thread sleeps 32
        /// ms, and encoding is toggled off.
        /// </summary>
        public void MasterFormInitRun()
        {
            String saveFileName = mb86h55reb.h264FileName;
            // Kept here: the stop below renames h264FileName after the output file box.
            String tmpFileName = "Tmp." + this.miChipNo;

            tabSettings.SelectedIndex = 0;              // Encode

            mb86h55reb.h264FileName = tmpFileName;
            this.tglEncode.Checked = true;
            this.tglEncode_Click(null, null);
            Thread.Sleep(32);
            this.tglEncode.Checked = false;
            this.tglEncode_Click(null, null);
            // The relative temporary name is resolved against the current directory, which
            // ChangeCurrentDirectry can change. The file is deleted only if it exists.
            if (File.Exists(tmpFileName))
            {
                File.Delete(tmpFileName);
            }
            // Puts back the file name that was in use before the run.
            mb86h55reb.h264FileName = saveFileName;
        }

        #region "Add new UI For MB86H55REB Preproduction Temporary CUST_NOTE[68] No.1081" // 2014.07.07
        /*#####################################################
         * Name: CmbBoxVBRAvg_SelectedIndexChanged
         * Called When User Changes Selected Index Of CmbBoxVBRAvg
         * Sets Avg Bit Rate Box To CmbBoxVBRAvg SelectedItem 
         * And Updates All Associated UI
         *=====================================================*/
        void CmbBoxVBRAvg_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list items are strings or boxed ints, and ToString gives digits either way. So
            // int.Parse on the copied text gives the same number that is written to the device.
            this.txtEncOutputVideoBitrateAverage.Text = CmbBoxVBRAvg.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateAverage = int.Parse(txtEncOutputVideoBitrateAverage.Text);
            UpdateEncBitrateTxt();
        }

        /*#####################################################
         * Name: CmbBoxVBRPeak_SelectedIndexChanged
         * Called When User Changes Selected Index Of CmbBoxVBRPeak
         * Sets VBR Peak Box To CmbBoxVBRPeak SelectedItem
         * And Updates All Associated UI
         * ====================================================*/
        void CmbBoxVBRPeak_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtEncOutputVideoBitratePeak.Text = CmbBoxVBRPeak.SelectedItem.ToString();
            mb86h55reb.h264VideoBitratePeak = int.Parse(this.txtEncOutputVideoBitratePeak.Text);
            UpdateEncBitrateTxt();
        }

        /*#####################################################
         * Name: CmbBoxCBR_SelectedIndexChanged
         * Called When User Changes Selected Index Of CmbBoxCBR
         * Sets CBR Box To CmbBoxCBR SelectedItem
         * And Updates All Associated UI
         * ===================================================*/
        void CmbBoxCBR_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same steps as the average handler: copy the item's text into the box, parse it into
            // the device field, then refresh the bitrate displays.
            this.txtEncOutputVideoBitrateCbr.Text = CmbBoxCBR.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateCbr = int.Parse(txtEncOutputVideoBitrateCbr.Text);
            UpdateEncBitrateTxt();
        }

        /*#####################################################
         * Name: MasterFormPreviewBitrateLimit
         * Sets The Item Variables Of All The Bitrate Comboboxes 
         * Based upon The Resolution
         * And The Frame Rate Selected
         * Also sets Enc_CBR/AVG/PEAK Bit Rate (h264VideoBitrate<INDICATOR OF RATE> (data structure)) 
         * with Appropriate Limits
         * ==================================================*/
        public void MasterFormPreviewBitrateLimit(bool in_bEnabled)
        {
            // Refills the three bitrate lists. When in_bEnabled is true, or for a format with no
            // case of its own, CBR and average get only 6000 and peak gets 6000, 8000 and 10000.
            // Otherwise the list follows h264VideoFormat (and, for 1920x1080, h264VideoFrame) in
            // steps of 2000. Examples: 1080 progressive at 50p or above and 119.88p gives 6000 to
            // 30000 (13 items); 1080 interlaced or 29.97p gives 6000 to 24000 (10 items); 720p
            // gives 4000 to 24000.
            int iItemLevel;

            if (in_bEnabled == true)
            {
                /*Limit the items found in the avg/peak/cbr 
                 combo boxes to only the values listed below*/
                this.CmbBoxCBR.Items.Clear();
                this.CmbBoxVBRAvg.Items.Clear();
                this.CmbBoxVBRPeak.Items.Clear();

                /*Now we add these items*/
                this.CmbBoxCBR.Items.Add("6000");
                /*****For Avg/Peak Boxes*****/
                this.CmbBoxVBRAvg.Items.Add("6000");
                this.CmbBoxVBRPeak.Items.Add("6000");
                this.CmbBoxVBRPeak.Items.Add("8000");
                this.CmbBoxVBRPeak.Items.Add("10000");
            }
            else
            {
                switch (mb86h55reb.h264VideoFormat)
                {
                    case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080:
                        this.CmbBoxCBR.Items.Clear();
                        this.CmbBoxVBRAvg.Items.Clear();
                        this.CmbBoxVBRPeak.Items.Clear();
                        // Only the eight frame rates below refill the lists. The lists were
                        // cleared above, so for any other frame rate they stay empty.
                        switch (mb86h55reb.h264VideoFrame)
                        {
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50p:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_11988p:
                                for (iItemLevel = 6000; iItemLevel <= 30000; iItemLevel += 2000)
                                {
                                    this.CmbBoxCBR.Items.Add(iItemLevel);
                                    /*****For Average And Peak Boxes*****/
                                    this.CmbBoxVBRAvg.Items.Add(iItemLevel);
                                    this.CmbBoxVBRPeak.Items.Add(iItemLevel);
                                }
                                break;
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i:
                            case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p:
                                for (iItemLevel = 6000; iItemLevel <= 24000; iItemLevel += 2000)
                                {
                                    this.CmbBoxCBR.Items.Add(iItemLevel);
                                    /*****For Average And Peak Boxes*****/
                                    this.CmbBoxVBRAvg.Items.Add(iItemLevel);
                                    this.CmbBoxVBRPeak.Items.Add(iItemLevel);
                                }
                                break;
                        }
                        break;

                    case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1440x1080:
                        this.CmbBoxCBR.Items.Clear();
                        this.CmbBoxVBRAvg.Items.Clear();
                        this.CmbBoxVBRPeak.Items.Clear();
                        // 1440x1080 starts its lists with 5000, ahead of the 6000 to 24000 steps,
                        // which gives 11 items.
                        this.CmbBoxCBR.Items.Add("5000");
                        this.CmbBoxVBRAvg.Items.Add("5000");
                        this.CmbBoxVBRPeak.Items.Add("5000");
                        for (iItemLevel = 6000; iItemLevel <= 24000; iItemLevel += 2000)
                        {
                            this.CmbBoxCBR.Items.Add(iItemLevel);
                            /*****For Average And Peak Boxes*****/
                            this.CmbBoxVBRAvg.Items.Add(iItemLevel);
                            this.CmbBoxVBRPeak.Items.Add(iItemLevel);
                        }
                        break;

                    case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720:
                        this.CmbBoxCBR.Items.Clear();
                        this.CmbBoxVBRAvg.Items.Clear();
                        this.CmbBoxVBRPeak.Items.Clear();
                        for (iItemLevel = 4000; iItemLevel <= 24000; iItemLevel += 2000)
                        {
                            this.CmbBoxCBR.Items.Add(iItemLevel);
                            /*****For Average And Peak Boxes*****/
                            this.CmbBoxVBRAvg.Items.Add(iItemLevel);
                            this.CmbBoxVBRPeak.Items.Add(iItemLevel);
                        }
                        break;

                    case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x480:
                    case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x576:
                        this.CmbBoxCBR.Items.Clear();
                        this.CmbBoxVBRAvg.Items.Clear();
                        this.CmbBoxVBRPeak.Items.Clear();
                        // Both standard-definition formats give 2000, 4000, 6000, 8000 and 10000
                        // (5 items).
                        for (iItemLevel = 2000; iItemLevel <= 10000; iItemLevel += 2000)
                        {
                            this.CmbBoxCBR.Items.Add(iItemLevel);
                            /*****For Average And Peak Boxes*****/
                            this.CmbBoxVBRAvg.Items.Add(iItemLevel);
                            this.CmbBoxVBRPeak.Items.Add(iItemLevel);
                        }
                        break;
                    default:
                        this.CmbBoxCBR.Items.Clear();
                        this.CmbBoxVBRAvg.Items.Clear();
                        this.CmbBoxVBRPeak.Items.Clear();
                        this.CmbBoxCBR.Items.Add("6000");
                        /*****For Avg/Peak Boxes*****/
                        this.CmbBoxVBRAvg.Items.Add("6000");
                        this.CmbBoxVBRPeak.Items.Add("6000");
                        this.CmbBoxVBRPeak.Items.Add("8000");
                        this.CmbBoxVBRPeak.Items.Add("10000");
                        break;
                }
            }
                // These selections and the writes after them run for every branch. The new lists
                // therefore always replace the CBR, average and peak values held by the device.
                this.CmbBoxCBR.SelectedIndex = 0;
                /*****For Avg/Peak Boxes*****/
                this.CmbBoxVBRAvg.SelectedIndex = 0;
                // Index 2 means each peak list must hold at least three items. Average takes index
                // 0, the lowest entry, so peak >= average still holds. Examples: preview list
                // gives peak 10000 over average 6000; 1440x1080 gives 8000 (5000, 6000, 8000);
                // 720x480/720x576 gives 6000.
                this.CmbBoxVBRPeak.SelectedIndex = 2;
            // Each pick is copied into its text box and then parsed from there into the device
            // field. The text box and the device therefore show the same number.
            txtEncOutputVideoBitrateCbr.Text = CmbBoxCBR.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateCbr = int.Parse(txtEncOutputVideoBitrateCbr.Text);
            /*****For Avg/Peak Boxes*****/
            this.txtEncOutputVideoBitrateAverage.Text = CmbBoxVBRAvg.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateAverage = int.Parse(txtEncOutputVideoBitrateAverage.Text);
            this.txtEncOutputVideoBitratePeak.Text = CmbBoxVBRPeak.SelectedItem.ToString();
            mb86h55reb.h264VideoBitratePeak = int.Parse(txtEncOutputVideoBitratePeak.Text);
            // Runs once, after all three values are written, so the displays are refreshed from a
            // consistent set.
            UpdateEncBitrateTxt();
        }
        #endregion

        #endregion


        #region "Windows Procedure"
        /// <summary>
        /// Designer-style disposal: the components container is disposed only when disposing is
        /// true and it exists, and the base Form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
