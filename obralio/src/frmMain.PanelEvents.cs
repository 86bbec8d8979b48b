/*
 * Event handlers for the main form: setting changes on the encode and decode panels are written
 * into the shared mb86h55reb settings object, and the three video bitrate lists, the speed slider
 * and the matching controls are rebuilt or shown to suit them. Toggle buttons start and stop
 * encoding, decoding, pause, frame advance, slow speeds and audio through mb86h55reb, and each of
 * these handlers calls SetScreenMode(ScreenMode.Processing) before it calls the device. Encode and
 * decode also set the codec_start_decode flag through CPLDManCodecStartDecodeSet (0 for encode, 1
 * for decode). The Return key handlers flip Checked themselves and then call the Click handler
 * with null arguments. The settings menu validates the inputs, closes the current settings with a
 * save prompt, loads new settings and records recent files.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace obralio
{
    public partial class frmMain : Form
    {
        #region 入力画面変更イベント

        #region #9-001   PANELデザイン修正・TAB Sequance

        #region エンコードパネル
        /// <summary>
        /// コンボボックスvideoFormat Changeイベント
        /// </summary>
        private void cmbEncInputVideoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // cbItem is the loop counter for every bitrate list below, and iMinimum and iMaximum
            // are the inclusive bounds of the list, stepped by 2000.
            int cbItem = 0;
            int iMaximum = 0;
            int iMinimum = 0;

            // The combobox that raised the event supplies the index into the format and frame
            // tables, so SelectedIndex must be a valid position here; this handler does not handle
            // -1.
            ComboBox cmb = (ComboBox)sender;

            // The H56 format and frame tables are used only on the HDMI board with MB86H56
            // firmware. Otherwise the standard tables apply. Both pairs are
            // indexed by the combobox position, so each table must list its entries in the same
            // order as the combobox items.
            if (Mb86H55rebDll.Mb86H55reb.SubsystemId == Mb86H55rebDll.Mb86H55reb.SUBSYSTEM_ID_HDMI && Mb86H55rebDll.Mb86H55reb.FirmLSIVersion == Mb86H55rebDll.Mb86H55reb.LSI_VERSION_H56)
            {
                mb86h55reb.h264VideoFormat = H264VideoFormatEncEnmsH56[cmb.SelectedIndex];
                mb86h55reb.h264VideoFrame = H264VideoFrameEncEnmsH56[cmb.SelectedIndex];
            }
            else
            {
                mb86h55reb.h264VideoFormat = H264VideoFormatEncEnms[cmb.SelectedIndex];
                mb86h55reb.h264VideoFrame = H264VideoFrameEncEnms[cmb.SelectedIndex];
            }

            //BD下、ビデオフォーマットによって、60Hzが選べないように設定
            if (mb86h55reb.profile == Mb86H55rebDll.Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD)
            {
                // Under the BD profile, the 60.00 Hz frames (60p and 60i) are refused. Format and
                // frame are forced back to the library's defaults, 1920x1080 / 59.94i, before the
                // bitrate lists are rebuilt, so the lists match the forced values and not the
                // refused ones.
                if (mb86h55reb.h264VideoFrame == Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p ||
                    mb86h55reb.h264VideoFrame == Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i)
                {
                    // The return value of the message box is not used; the forced values below
                    // always apply.
                    ShowMsgBox("BD does not support 60Hz.", MessageBoxButtons.OK);
                    mb86h55reb.h264VideoFormat = Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080;
                    mb86h55reb.h264VideoFrame = Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i;

                    // Moves the combobox to the entry that matches the forced format and frame, so
                    // the visible selection agrees with the stored settings.
                    SelectVideoFormatCombobox(cmbEncInputVideoFormat,
                                              (int)mb86h55reb.h264VideoFormat,
                                              (int)mb86h55reb.h264VideoFrame);
                }
            }

            // Switches on the format that is now stored, which may be the forced BD default. Every
            // branch clears all three lists before it fills them, so no entries from an earlier
            // format remain.
            switch (mb86h55reb.h264VideoFormat)
            {
                #region エンコード解像度の最大/最小設定
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080:
                    CmbBoxCBR.Items.Clear();
                    CmbBoxVBRAvg.Items.Clear();
                    CmbBoxVBRPeak.Items.Clear();
                    // A 1920x1080 frame that is in neither group below leaves all three lists
                    // empty after the Clear calls.
                    switch (mb86h55reb.h264VideoFrame)
                    {
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50p:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_11988p:
                            // 6000 to 30000 in steps of 2000 gives 13 entries in each list, so
                            // peak index 2 becomes 10000.
                            iMaximum = 30000;
                            iMinimum = 6000;
                            for (cbItem = iMinimum; cbItem <= iMaximum; cbItem += 2000)
                            {
                                CmbBoxCBR.Items.Add(cbItem);
                                CmbBoxVBRAvg.Items.Add(cbItem);
                                CmbBoxVBRPeak.Items.Add(cbItem);
                            }
                            break;
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i:
                        case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_2997p:
                            // 6000 to 24000 in steps of 2000 gives 10 entries in each list.
                            iMaximum = 24000;
                            iMinimum = 6000;
                            for (cbItem = iMinimum; cbItem <= iMaximum; cbItem += 2000)
                            {
                                CmbBoxCBR.Items.Add(cbItem);
                                CmbBoxVBRAvg.Items.Add(cbItem);
                                CmbBoxVBRPeak.Items.Add(cbItem);
                            }
                            break;
                    }
                    break;
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1440x1080:
                    CmbBoxCBR.Items.Clear();
                    CmbBoxVBRAvg.Items.Clear();
                    CmbBoxVBRPeak.Items.Clear();
                    // 1440x1080 puts 5000 first, then 6000 to 24000 in steps of 2000, which is 11
                    // entries each. The first entry is a string and the rest are ints. Both are
                    // read back through ToString below.
                    CmbBoxCBR.Items.Add("5000");
                    CmbBoxVBRAvg.Items.Add("5000");
                    CmbBoxVBRPeak.Items.Add("5000");

                    iMaximum = 24000;
                    iMinimum = 6000;
                    for (cbItem = iMinimum; cbItem <= iMaximum; cbItem += 2000)
                    {
                        CmbBoxCBR.Items.Add(cbItem);
                        CmbBoxVBRAvg.Items.Add(cbItem);
                        CmbBoxVBRPeak.Items.Add(cbItem);
                    }
                    break;
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720:
                    CmbBoxCBR.Items.Clear();
                    CmbBoxVBRAvg.Items.Clear();
                    CmbBoxVBRPeak.Items.Clear();

                    // 1280x720 runs from 4000 to 24000 in steps of 2000, which is 11 entries each.
                    iMaximum = 24000;
                    iMinimum = 4000;
                    for (cbItem = iMinimum; cbItem <= iMaximum; cbItem += 2000)
                    {
                        CmbBoxCBR.Items.Add(cbItem);
                        CmbBoxVBRAvg.Items.Add(cbItem);
                        CmbBoxVBRPeak.Items.Add(cbItem);
                    }
                    break;
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x480:
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x576:

                    CmbBoxCBR.Items.Clear();
                    CmbBoxVBRAvg.Items.Clear();
                    CmbBoxVBRPeak.Items.Clear();

                    // 720x480 and 720x576 run from 2000 to 10000 in steps of 2000, which is 5
                    // entries each.
                    iMaximum = 10000;
                    iMinimum = 2000;
                    for (cbItem = iMinimum; cbItem <= iMaximum; cbItem += 2000)
                    {
                        CmbBoxCBR.Items.Add(cbItem);
                        CmbBoxVBRAvg.Items.Add(cbItem);
                        CmbBoxVBRPeak.Items.Add(cbItem);
                    }
                    break;
                // Any other format gets string entries. CBR and average hold only "6000", and peak
                // holds three entries, so the peak index 2 set below is "10000".
                default:
                    CmbBoxCBR.Items.Clear();
                    CmbBoxVBRAvg.Items.Clear();
                    CmbBoxVBRPeak.Items.Clear();
                    CmbBoxCBR.Items.Add("6000");
                    CmbBoxVBRAvg.Items.Add("6000");
                    CmbBoxVBRPeak.Items.Add("6000");
                    CmbBoxVBRPeak.Items.Add("8000");
                    CmbBoxVBRPeak.Items.Add("10000");
                    break;
                #endregion
            }
            // CBR and average start at the lowest entry, and peak starts at the third entry. For
            // example, with the 6000-based lists peak becomes 10000. With the 1440x1080 list it
            // becomes 6000, because 5000 sits at index 0.
            CmbBoxCBR.SelectedIndex = 0;
            CmbBoxVBRAvg.SelectedIndex = 0;
            CmbBoxVBRPeak.SelectedIndex = 2;
            

            // Each text box shows the selected item and the same text is parsed into mb86h55reb.
            // String and int items give the same text through ToString, so Int32.Parse accepts
            // both. For example, 1280x720 stores CBR 4000, average 4000 and peak 8000.
            txtEncOutputVideoBitrateCbr.Text = CmbBoxCBR.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateCbr = Int32.Parse(txtEncOutputVideoBitrateCbr.Text);
            
            txtEncOutputVideoBitrateAverage.Text = CmbBoxVBRAvg.SelectedItem.ToString();
            mb86h55reb.h264VideoBitrateAverage = Int32.Parse(txtEncOutputVideoBitrateAverage.Text);
            
            txtEncOutputVideoBitratePeak.Text = CmbBoxVBRPeak.SelectedItem.ToString();
            mb86h55reb.h264VideoBitratePeak = Int32.Parse(txtEncOutputVideoBitratePeak.Text);

            // Runs after all three video bitrates are stored, so it works from the new values.
            UpdateEncBitrateTxt();
        }

        /// <summary>
        /// コンボボックスframeRate Changeイベント
        /// </summary>
        private void cmbEncOutputRoute_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 means no item is selected. Setting index 0 raises SelectedIndexChanged again, and
            // that nested call does the real work, so this call returns at once.
            if (cmbEncOutputRoute.SelectedIndex == -1)
            {
                cmbEncOutputRoute.SelectedIndex = 0;
                return;
            }

            // The Tag holds a route array in the same order as the combobox items, so the selected
            // index picks the route directly.
            Mb86H55rebDll.Mb86H55reb.StreamRouteEnum[] Routes = (Mb86H55rebDll.Mb86H55reb.StreamRouteEnum[])cmbEncOutputRoute.Tag;

            //アウトプットファイルPATH
            txtEncOutputFile.Visible = Routes[cmbEncOutputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            //アウトプットファイルREFボタン
            btnEncOutputRef.Visible = Routes[cmbEncOutputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;
            
            //ポーズボタン
            tglPause.Enabled = Routes[cmbEncOutputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            //スライダー
            pnlDecStart.Enabled = Routes[cmbEncOutputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;
            // The start-position slider is used only with file routes, so any other route puts it
            // back to the start of the stream.
            if (Routes[cmbEncOutputRoute.SelectedIndex] != Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile)
            {
                sldDecStart.Value = 0;
            }

            // The decode input route handler writes this same h264Route field, so the route last
            // chosen on either panel is the one stored.
            mb86h55reb.h264Route = Routes[cmbEncOutputRoute.SelectedIndex];
        }

        /// <summary>
        /// コンボボックスvideoRateCtrl change イベント
        /// </summary>
        private void cmbEncVideoRateCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            //bitrate関連のパネルを出す
            pnlEncOutputVideoCbr.Visible = cmbEncOutputVideoRateCtrl.SelectedIndex == 0;
            // Index 0 is CBR, and every other index is VBR. The cast below relies on the combobox
            // order matching NORBETRAVideoRateCtlEnum.
            pnlEncOutputVideoVbr.Visible = cmbEncOutputVideoRateCtrl.SelectedIndex != 0;

            // UpdateEncBitrateTxt runs after the new rate-control mode is stored.
            mb86h55reb.h264VideoRateCtl = (Mb86H55rebDll.Mb86H55reb.NORBETRAVideoRateCtlEnum)cmbEncOutputVideoRateCtrl.SelectedIndex;
            UpdateEncBitrateTxt();
        }

        /// <summary>
        /// コンボボックスaudioFormat Changeイベント
        /// </summary>
        private void cmbEncAudioFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Tag is a DataSrcAndVal whose Vals list runs parallel to the combobox items and
            // holds the AudioFormatEnum values.
            DataSrcAndVal CmbLists = (DataSrcAndVal)cmbEncOutputAudioFormat.Tag;

            // As in the route handler, -1 is turned into index 0 and the nested
            // SelectedIndexChanged call finishes the update.
            if (cmbEncOutputAudioFormat.SelectedIndex == -1)
            {
                cmbEncOutputAudioFormat.SelectedIndex = 0;
                return;
            }

            // The format is taken from Vals and not from the index itself, so the combobox order
            // does not have to match the enum order.
            mb86h55reb.h264AudioFormat = (Mb86H55rebDll.Mb86H55reb.AudioFormatEnum)CmbLists.Vals[cmbEncOutputAudioFormat.SelectedIndex];
            switch (mb86h55reb.h264AudioFormat)
            {
                case Mb86H55rebDll.Mb86H55reb.AudioFormatEnum.EnmAudioFmtMpeg1l2:
                    //ビットレートコンボに、MPEG1-L2を設定して出す
                    cmbEncOutputAudioBitrate.DataSource = AudioBitrateMpeg1L2Str;
                    // Setting DataSource replaces the items with the MPEG1-L2 list, and the saved
                    // CBR value from slot 0 is then selected. The commit handler writes to the
                    // slot given by the format's enum value.
                    SelectCombobox(cmbEncOutputAudioBitrate, mb86h55reb.h264AudioBitrateCbrs[0]);
                    pnlEncOutputAudioBitrateCmb.Visible = true;
                    cmbEncOutputAudioBitrate.Visible = true;
                    pnlEncOutputAudioBitrateTxtVbr.Visible = false;
                    break;
                case Mb86H55rebDll.Mb86H55reb.AudioFormatEnum.EnmAudioFmtAc3:
                    //ビットレートコンボに、AC3を設定して出す
                    cmbEncOutputAudioBitrate.DataSource = AudioBitrateAc3Str;
                    // AC3 reads its saved CBR from slot 1 of the same array.
                    SelectCombobox(cmbEncOutputAudioBitrate, mb86h55reb.h264AudioBitrateCbrs[1]);
                    pnlEncOutputAudioBitrateCmb.Visible = true;
                    cmbEncOutputAudioBitrate.Visible = true;
                    pnlEncOutputAudioBitrateTxtVbr.Visible = false;
                    break;
                // AAC uses the average/peak text boxes instead of the bitrate combobox.
                case Mb86H55rebDll.Mb86H55reb.AudioFormatEnum.EnmAudioFmtAac:
                    //ビットレートパネルに、VBRパネルを出す
                    pnlEncOutputAudioBitrateCmb.Visible = false;
                    pnlEncOutputAudioBitrateTxtVbr.Visible = true;
                    break;
                case Mb86H55rebDll.Mb86H55reb.AudioFormatEnum.EnmAudioFmtLpcm:
                    //ビットレートコンボに、LPCMを設定して出す
                    cmbEncOutputAudioBitrate.DataSource = AudioBitrateLpcmStr;
                    // LPCM reads its saved CBR from slot 2 of the same array.
                    SelectCombobox(cmbEncOutputAudioBitrate, mb86h55reb.h264AudioBitrateCbrs[2]);
                    pnlEncOutputAudioBitrateCmb.Visible = true;
                    cmbEncOutputAudioBitrate.Visible = true;
                    pnlEncOutputAudioBitrateTxtVbr.Visible = false;
                    break;
            }

            //AudioFormatを変更、つまりSoundシステム変更に合わせて、TSFormat変更を自動設定
            SetTsFormatbyAudioFormatAndFirmVersionAudioPart();

            UpdateEncBitrateTxt();
        }

        /// <summary>
        /// btnEncOutputRef Clickイベント
        /// </summary>
        private void btnEncOutputRef_Click(object sender, EventArgs e)
        {
            // The save dialog opens with the current output path already filled in.
            saveFileDialogH264.FileName = txtEncOutputFile.Text;
            if (saveFileDialogH264.ShowDialog() == DialogResult.OK)
            {
                txtEncOutputFile.Text = saveFileDialogH264.FileName;
                txtEncOutputFile.SelectAll();
                txtEncOutputFile.ScrollToCaret();
                mb86h55reb.h264FileName = saveFileDialogH264.FileName;
                sldDecStart.Value = 0;
                // mbIsFileRewrite tells tglEncode_Click to keep this exact name one time and to
                // skip the numbered-suffix search.
                mbIsFileRewrite = true;
            }
        }

        /// <summary>
        /// cmbSelectionChangeCommittedイベント
        /// </summary>
        private void cmbEncOutputAudioBitrate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The array is read, changed and assigned back through the h264AudioBitrateCbrs
            // member. Conversion.Val reads the leading number from the combobox text and gives 0
            // when there is none.
            int[] audioBitrateCbrs = mb86h55reb.h264AudioBitrateCbrs;
            audioBitrateCbrs[(int)mb86h55reb.h264AudioFormat] = (int)Microsoft.VisualBasic.Conversion.Val(cmbEncOutputAudioBitrate.Text);
            mb86h55reb.h264AudioBitrateCbrs = audioBitrateCbrs;
            UpdateEncBitrateTxt();
        }

        /// <summary>
        /// Average(VBR)入力の可、不可チェック
        /// </summary>
        private void txtEncOutputAudioBitrateAverage_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Modified is set only after the text has been edited, so a box the user did not
            // change is not checked again.
            if (((TextBox)sender).Modified)
            {
                int tmp = 0;
                // SetUnsignedVal parses the text into tmp and checks it against the library's VBR
                // audio bitrate range. When it returns false, Cancel keeps the focus in the box.
                if (SetUnsignedVal((TextBox)sender, ref tmp, Mb86H55rebDll.Mb86H55reb.MIN_AUDIO_BITRATE_VBR, Mb86H55rebDll.Mb86H55reb.MAX_AUDIO_BITRATE_VBR))
                {
                    //入力値が、最大値よりも大きいとき、エラー
                    if (tmp > mb86h55reb.h264AudioBitratePeak)
                    {
                        // An average equal to the peak is accepted; only a value above the peak is
                        // refused, and the focus stays in the box with the text selected.
                        e.Cancel = true;
                        ((TextBox)sender).SelectAll();
                        DispMessage("Please enter the value of peak or less.");
                        return;
                    }
                    //Averageをセット
                    mb86h55reb.h264AudioBitrateAverage = tmp;
                    UpdateEncBitrateTxt();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Peak(VBR)入力の可、不可チェック
        /// </summary>
        private void txtEncOutputAudioBitratePeak_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This handler mirrors the average check, so average and peak together keep the rule
            // average <= peak.
            if (((TextBox)sender).Modified)
            {
                int tmp = 0;
                if (SetUnsignedVal((TextBox)sender, ref tmp, Mb86H55rebDll.Mb86H55reb.MIN_AUDIO_BITRATE_VBR, Mb86H55rebDll.Mb86H55reb.MAX_AUDIO_BITRATE_VBR))
                {
                    //入力値が、最小値よりも小さいとき、エラー
                    if (tmp < mb86h55reb.h264AudioBitrateAverage)
                    {
                        // A peak equal to the average is accepted; only a value below the average
                        // is refused.
                        e.Cancel = true;
                        ((TextBox)sender).SelectAll();
                        DispMessage("Please enter a value larger than the average value.");
                        return;
                    }
                    //Peakをセット
                    mb86h55reb.h264AudioBitratePeak = tmp;
                    UpdateEncBitrateTxt();
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region デコードパネル
        /// <summary>
        /// コンボボックスframeRate Changeイベント
        /// </summary>
        private void cmbDecInput_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 is turned into index 0 and the nested SelectedIndexChanged call does the work, as
            // in the encode route handler.
            if (cmbDecInputRoute.SelectedIndex == -1)
            {
                cmbDecInputRoute.SelectedIndex = 0;
                return;
            }

            // As on the encode panel, the Tag route array runs parallel to the combobox items.
            Mb86H55rebDll.Mb86H55reb.StreamRouteEnum[] Routes = (Mb86H55rebDll.Mb86H55reb.StreamRouteEnum[])cmbDecInputRoute.Tag;

            //アウトプットファイルPATH
            txtDecInputFile.Visible = Routes[cmbDecInputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            //アウトプットファイルREFボタン
            btnDecInputRef.Visible = Routes[cmbDecInputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            //ポーズボタン
            tglPause.Enabled = Routes[cmbDecInputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            //スライダー
            pnlDecStart.Enabled = Routes[cmbDecInputRoute.SelectedIndex] == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;
            // Any route other than a file puts the start-position slider back to 0, so the next
            // decode starts at the beginning.
            if (Routes[cmbDecInputRoute.SelectedIndex] != Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile)
            {
                sldDecStart.Value = 0;
            }

            // Writes the same h264Route field as the encode output route handler.
            mb86h55reb.h264Route = Routes[cmbDecInputRoute.SelectedIndex];
        }

        /// <summary>
        /// btnDecInputRef Clickイベント
        /// </summary>
        private void btnDecInputRef_Click(object sender, EventArgs e)
        {
            // The open dialog opens with the current input path already filled in.
            openFileDialogH264.FileName = txtDecInputFile.Text;
            if (openFileDialogH264.ShowDialog() == DialogResult.OK)
            {
                txtDecInputFile.Text = openFileDialogH264.FileName;
                txtDecInputFile.SelectAll();
                txtDecInputFile.ScrollToCaret();
                mb86h55reb.h264FileName = openFileDialogH264.FileName;
                // A new input file always starts from position 0, because the old slider position
                // belonged to the previous file.
                sldDecStart.Value = 0;
            }
        }

        /// <summary>
        /// コンボボックスaudioFormat Changeイベント
        /// </summary>
        private void cmbDecInputAudioFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Vals maps each combobox position to an AudioFormatEnum value, as on the encode
            // panel.
            DataSrcAndVal CmbLists = (DataSrcAndVal)cmbDecInputAudioFormat.Tag;

            if (cmbDecInputAudioFormat.SelectedIndex == -1)
            {
                cmbDecInputAudioFormat.SelectedIndex = 0;
                return;
            }

            // Decoding has no audio bitrate controls, so only the format is stored before the TS
            // format is updated.
            mb86h55reb.h264AudioFormat = (Mb86H55rebDll.Mb86H55reb.AudioFormatEnum)CmbLists.Vals[cmbDecInputAudioFormat.SelectedIndex];

            //AudioFormatを変更、つまりSoundシステム変更に合わせて、TSFormat変更を自動設定
            SetTsFormatbyAudioFormatAndFirmVersionAudioPart();
        }

        /// <summary>
        /// コンボボックスvideoFormat Changeイベント
        /// </summary>
        private void cmbDecInputVideoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The decode tables are chosen by the same HDMI and H56 test as the encode tables and
            // are indexed by the decode combobox position.
            if (Mb86H55rebDll.Mb86H55reb.SubsystemId == Mb86H55rebDll.Mb86H55reb.SUBSYSTEM_ID_HDMI && Mb86H55rebDll.Mb86H55reb.FirmLSIVersion == Mb86H55rebDll.Mb86H55reb.LSI_VERSION_H56)
            {
                mb86h55reb.h264VideoFormat = H264VideoFormatDecEnmsH56[cmbDecInputVideoFormat.SelectedIndex];
                mb86h55reb.h264VideoFrame = H264VideoFrameDecEnmsH56[cmbDecInputVideoFormat.SelectedIndex];
            }
            else
            {
                mb86h55reb.h264VideoFormat = H264VideoFormatDecEnms[cmbDecInputVideoFormat.SelectedIndex];
                mb86h55reb.h264VideoFrame = H264VideoFrameDecEnms[cmbDecInputVideoFormat.SelectedIndex];
            }

            //BD下、ビデオフォーマットによって、60Hzが選べないように設定
            if (mb86h55reb.profile == Mb86H55rebDll.Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileBD)
            {
                // Under BD, 60p and 60i are refused here too and forced back to 1920x1080 /
                // 59.94i.
                if (mb86h55reb.h264VideoFrame == Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p ||
                    mb86h55reb.h264VideoFrame == Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i)
                {
                    ShowMsgBox("BD does not support 60Hz.", MessageBoxButtons.OK);
                    mb86h55reb.h264VideoFormat = Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080;
                    mb86h55reb.h264VideoFrame = Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994i;

                    SelectVideoFormatCombobox(cmbDecInputVideoFormat,
                                              (int)mb86h55reb.h264VideoFormat,
                                              (int)mb86h55reb.h264VideoFrame);
                }
            }

            // Sets the slider's top position, which always means 1x. The 60p, 59.94p and 50p
            // frames get 4 steps (Pause, 1/20, 1/10, 1/5, 1x). Other frames get 5, adding one
            // step below 1x.
            switch (mb86h55reb.h264VideoFrame)
            {
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60p:
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p:
                case Mb86H55rebDll.Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50p:
                    lblSpeed.Text = "Pause   1/20    1/10    1/5     1/1";
                    //1倍速で再生中に、フレームサイズを変更すると再生が止まるので0倍速に
                    if (sldSpeed.Value == sldSpeed.Maximum)
                    {
                        // A slider that was at 1x stays at 1x. For example, with the old maximum 5
                        // at value 5, the new maximum is 4 and the value is moved to 4.
                        sldSpeed.Maximum = 4;
                        sldSpeed.Value = sldSpeed.Maximum;
                    }
                    else
                    {
                        // Otherwise only the maximum changes and the value keeps its position. For
                        // example, value 3 (1/5) on a slider with maximum 5 is still 1/5 with
                        // maximum 4.
                        sldSpeed.Maximum = 4;
                    }
                    break;
                default:
                    lblSpeed.Text = "Pause 1/20 1/10  1/5   1/2.5 1/1";
                    //1倍速で再生中に、フレームサイズを変更すると再生が止まるので0倍速に
                    if (sldSpeed.Value == sldSpeed.Maximum)
                    {
                        // Going from maximum 4 at value 4 (1x) to maximum 5 moves the value up to
                        // 5, so it is still 1x and not 1/2.5.
                        sldSpeed.Maximum = 5;
                        sldSpeed.Value = sldSpeed.Maximum;
                    }
                    else
                    {
                        // A value of 4 that was not the top stays 4. After a switch from 5 steps
                        // to 4, the same value 4 becomes the new top, which is 1x.
                        sldSpeed.Maximum = 5;
                    }
                    break;
            }
        }
        #endregion

        #endregion

        #region #9-005   再生ボタンのリターンキー押下に対応する

        #region エンコードパネル
        /// <summary>
        /// エンコードトグルボタン キーダウンイベント
        /// </summary>
        private void tglEncode_KeyDown(object sender, KeyEventArgs e)
        {
            // Return flips Checked by hand and then calls the Click handler. The Click handler
            // reads only the controls and never uses sender or e, so passing nulls is enough.
            if (e.KeyCode == Keys.Return)
            {
                tglEncode.Checked = !tglEncode.Checked;
                tglEncode_Click(null, null);
            }
        }

        /// <summary>
        /// エンコードトグルボタン Clickイベント
        /// </summary>
        private void tglEncode_Click(object sender, EventArgs e)
        {
            // count is the suffix number; it goes up until a file name is free.
            int count = 0;
            string countStr = string.Empty;
            // Checked is read here after it has already changed, so false means this click is
            // stopping the encode.
            if (tglEncode.Checked == false)
            {
                if (mbIsFileRewrite == true)
                {
                    // A file picked through the browse button is kept as it is one time, and then
                    // the flag is cleared.
                    mbIsFileRewrite = false;
                }
                else
                {
                    //アウトプットファイルPATHが、既にファイルを指定しているとき、番号を付加
                    mb86h55reb.h264FileName = txtEncOutputFile.Text;
                    // Each pass builds the name from the original text and puts _N in front of its
                    // last four characters, so suffixes never pile up. For example, movie.mp4
                    // becomes movie_1.mp4 and then movie_2.mp4. A name shorter than four
                    // characters makes Insert throw.
                    while (File.Exists(mb86h55reb.h264FileName) == true)
                    {
                        count++;
                        countStr = "_" + count;
                        mb86h55reb.h264FileName = txtEncOutputFile.Text.Insert(txtEncOutputFile.Text.Length - 4, countStr);
                    }
                }
            }

            // The screen goes into Processing before any device call, both when starting and when
            // stopping.
            SetScreenMode(ScreenMode.Processing);

            if (tglEncode.Checked)
            {
                rtxtMsgArea.Clear();
                // If the device is not open, the toggle is unchecked again, which runs
                // tglEncode_CheckedChanged and puts the normal button image back.
                if (mbIsMb86h55rebOpened)
                {
                    // codec_start_decode is set to 0 before encoding; the decode paths set it to
                    // 1.
                    CPLDManCodecStartDecodeSet(miBusNo, miChipNo, 0);        //codec_start_decodeをFALSEにする
                    mb86h55reb.Encode();
                }
                else
                {
                    tglEncode.Checked = false;
                    DispMessage("Device does not open yet.");
                }
            }
            else
            {
                if (mbIsMb86h55rebOpened)
                {
                    // Stop is called only when the device is open; otherwise nothing is sent.
                    mb86h55reb.Stop();
                }
            }
        }

        /// <summary>
        /// エンコードボタンのCheckedChangedイベント
        /// </summary>
        private void tglEncode_CheckedChanged(object sender, EventArgs e)
        {
            // While encoding, decode, pause, the start position and the firmware file panel are
            // locked so they cannot change during the run.
            if (tglEncode.Checked)
            {
                System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(
                        typeof(obralio.Properties.Resources));
                // The stop image comes from the project resources, while the normal image is read
                // back from the form's own designer resources.
                tglEncode.Image = ((System.Drawing.Image)(resources.GetObject("EncStop")));

                tglDecode.Enabled = false;
                tglPause.Enabled = false;
                
                pnlDecStart.Enabled = false;            //再生開始ポジション
                pnlFirmFile.Enabled = false;
            }
            else
            {
                System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(
                        typeof(frmMain));
                tglEncode.Image = ((System.Drawing.Image)(resources.GetObject("tglEncode.Image")));

                tglDecode.Enabled = true;
                // When encoding stops, pause is enabled only for a file route, which matches the
                // route handlers.
                tglPause.Enabled = mb86h55reb.h264Route == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

                pnlDecStart.Enabled = true;             //再生開始ポジション
                pnlFirmFile.Enabled = true;
            }
        }
        #endregion

        #region デコードパネル
        /// <summary>
        /// デコードトグルボタン キーダウンイベント
        /// </summary>
        private void tglDecode_KeyDown(object sender, KeyEventArgs e)
        {
            // As with encode, Return flips Checked and calls the Click handler with null
            // arguments.
            if (e.KeyCode == Keys.Return)
            {
                tglDecode.Checked = !tglDecode.Checked;
                tglDecode_Click(null, null);
            }
        }

        /// <summary>
        /// デコードボタンのClickイベント
        /// </summary>
        private void tglDecode_Click(object sender, EventArgs e)
        {
            // Moves to the second settings tab so the messages from the decode run can be seen.
            tabSettings.SelectedIndex = 1;      //Debugタブを切り替える
            long startFilePos = 0;

            // File decoding starts only in the 188-byte format. Otherwise the toggle is reverted and
            // nothing starts.
            if (mb86h55reb.h264Route == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile &&
                mb86h55reb.h264TsFormat != Mb86H55rebDll.Mb86H55reb.NORBETRATsFormatEnum.NORBETRAEnmTsFormat188)
            {
                DispMessage("TS packet Pattern supports only 188 bytes.");
                // Flipping Checked back undoes the click, so the button shows the state it had
                // before and no device call is made.
                tglDecode.Checked = !tglDecode.Checked;
                return;
            }

            // The focus moves to the decode button so that Return can toggle it again through
            // tglDecode_KeyDown.
            tglDecode.Focus();

            SetScreenMode(ScreenMode.Processing);

            if (tglDecode.Checked)
            {
                if (sldDecStart.Value != 0)
                {
                    FileInfo fileInfo = new FileInfo(txtDecInputFile.Text);
                    long filesize = fileInfo.Length;
                    // The start byte is in proportion to the slider. For example, a 1,000,000-byte
                    // file with the slider at 25 of 100 gives 250,000. The multiplication is done
                    // first in long, so the integer division does not drop the fraction too early.
                    // FileInfo.Length throws if txtDecInputFile does not name an existing file.
                    startFilePos = filesize * sldDecStart.Value / sldDecStart.Maximum;
                }
                //デコードストリームの再生開始ポジション
                mb86h55reb.startPosition = (ulong)startFilePos;

                rtxtMsgArea.Clear();
                // codec_start_decode is set to 1 before Decode is called.
                CPLDManCodecStartDecodeSet(miBusNo, miChipNo, 1);        //codec_start_decodeをTRUEにする

                // デコード
                mb86h55reb.Decode();
            }
            else
            {
                // デコード停止
                mb86h55reb.Stop();
            }
        }

        /// <summary>
        /// デコードボタンのCheckedChangedイベント
        /// </summary>
        private void tglDecode_CheckedChanged(object sender, EventArgs e)
        {
            // Audio can only be used while decoding runs, and encoding is locked out for as long
            // as decode is checked.
            tglAudio.Enabled = tglDecode.Checked;
            tglEncode.Enabled = !tglDecode.Checked;
            
            pnlDecStart.Enabled = !tglDecode.Checked;
            pnlFirmFile.Enabled = !tglDecode.Checked;

            // Pause is enabled for a file route both while decoding and after it stops.
            tglPause.Enabled = mb86h55reb.h264Route == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;

            if (tglDecode.Checked)
            {
                System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(
                        typeof(obralio.Properties.Resources));
                tglDecode.Image = ((System.Drawing.Image)(resources.GetObject("Stop")));

                // The speed panel is enabled only while a file is being decoded.
                pnlSpeed.Enabled = mb86h55reb.h264Route == Mb86H55rebDll.Mb86H55reb.StreamRouteEnum.EnmPortFile;
            }
            else
            {
                System.ComponentModel.ComponentResourceManager resources =
                    new System.ComponentModel.ComponentResourceManager(
                        typeof(frmMain));
                tglDecode.Image = ((System.Drawing.Image)(resources.GetObject("tglDecode.Image")));

                // Unchecking pause runs tglPause_CheckedChanged, which puts the pause image back
                // and disables frame advance.
                tglPause.Checked = false;

                pnlSpeed.Enabled = false;
                // Putting the slider back to the top (1x) runs sldSpeed_ValueChanged, which keeps
                // pause unchecked.
                sldSpeed.Value = sldSpeed.Maximum;
                btnFrameAdvance.Enabled = false;
                tglAudio.Enabled = false;
            }
        }
        #endregion

        #region デコードパネル

        /// <summary>
        /// デコードポーズボタン キーダウンイベント
        /// </summary>
        private void tglPause_KeyDown(object sender, KeyEventArgs e)
        {
            // Return flips Pause and calls its Click handler, as the other toggle keys do.
            if (e.KeyCode == Keys.Return)
            {
                tglPause.Checked = !tglPause.Checked;
                tglPause_Click(null, null);
            }
        }

        /// <summary>
        /// デコードボタンのClickイベント
        /// </summary>
        private void tglPause_Click(object sender, EventArgs e)
        {
            // Moves to the second settings tab, as decode does.
            tabSettings.SelectedIndex = 1;      //Debugタブを切り替える
            long startFilePos = 0;

            // Pause also needs the 188-byte format. On refusal, both Pause and Decode toggles are reverted
            // together.
            if (mb86h55reb.h264TsFormat != Mb86H55rebDll.Mb86H55reb.NORBETRATsFormatEnum.NORBETRAEnmTsFormat188)
            {
                DispMessage("TS packet Pattern supports only 188 bytes.");
                tglPause.Checked = !tglPause.Checked;
                // tglPause_CheckedChanged sets tglDecode.Checked to true whenever pause becomes
                // checked, so this refusal flips both toggles.
                tglDecode.Checked = !tglDecode.Checked;
                return;
            }

            tglPause.Focus();

            // When idle, the stream starts already paused at the chosen start position through
            // StartPause. Otherwise the running stream is paused or resumed.
            if (currentScreenMode == ScreenMode.Idle)
            {
                if (sldDecStart.Value != 0)
                {
                    FileInfo fileInfo = new FileInfo(txtDecInputFile.Text);
                    long filesize = fileInfo.Length;
                    // Same proportional start position as in tglDecode_Click, and it also needs an
                    // existing input file when the slider is not 0.
                    startFilePos = filesize * sldDecStart.Value / sldDecStart.Maximum;
                }
                //デコードストリームの再生開始ポジション
                mb86h55reb.startPosition = (ulong)startFilePos;
                SetScreenMode(ScreenMode.Processing);
                rtxtMsgArea.Clear();

                mb86h55reb.StartPause();
            }
            else
            {
                SetScreenMode(ScreenMode.Processing);

                if (tglPause.Checked)
                {
                    // Checked is already the new state here, so true means the user has just
                    // paused.
                    mb86h55reb.Pause();
                }
                else
                {
                    // Resuming puts the slider back to 1x, then sets codec_start_decode to 1 and
                    // decodes at normal speed.
                    sldSpeed.Value = sldSpeed.Maximum;
                    CPLDManCodecStartDecodeSet(miBusNo, miChipNo, 1);        //codec_start_decodeをTRUEにする

                    // デコード
                    mb86h55reb.Decode();
                }
            }
        }

        /// <summary>
        /// ポーズボタンのCheckedChangedイベント
        /// </summary>
        private void tglPause_CheckedChanged(object sender, EventArgs e)
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(frmMain));
            if (tglPause.Checked)
            {
                // While paused, the button shows the decode (play) image, which gives the user a
                // way to resume.
                tglPause.Image = ((System.Drawing.Image)(resources.GetObject("tglDecode.Image")));
                // Moving the slider to its minimum runs sldSpeed_ValueChanged, which keeps pause
                // checked.
                sldSpeed.Value = sldSpeed.Minimum;      //倍速欄のPoseに
                // Checking decode runs tglDecode_CheckedChanged, which shows the stop image and
                // locks encode; encode is also disabled here directly.
                tglDecode.Checked = true;
                tglEncode.Enabled = false;
            }
            else
            {
                tglPause.Image = ((System.Drawing.Image)(resources.GetObject("tglPause.Image")));
            }

            // Frame advance works only while paused, and audio is turned off for as long as the
            // pause lasts.
            btnFrameAdvance.Enabled = tglPause.Checked;
            tglAudio.Enabled = !tglPause.Checked;
        }

        /// <summary>
        /// 1フレーム送りボタンのClickイベント
        /// </summary>
        private void btnFrameAdvance_Click(object sender, EventArgs e)
        {
            // Each click advances one frame while paused; the button is enabled only then.
            SetScreenMode(ScreenMode.Processing);
            mb86h55reb.FrameAdvance();
        }

        /// <summary>
        /// SpeedのScrollイベント
        /// </summary>
        private void sldSpeed_Scroll(object sender, EventArgs e)
        {
            // speed starts at the enum default, and every path that reaches Slow assigns it first.
            Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum speed = new Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum();
            Mb86H55rebDll.Mb86H55reb.AsyncEventResult asyncEventResult;

            // The top position always means 1x, whether the maximum is 4 or 5, so it is checked
            // before the fixed positions below.
            if (sldSpeed.Value == sldSpeed.Maximum)
            {
                //1倍速の場合
                SetScreenMode(ScreenMode.Processing);
                CPLDManCodecStartDecodeSet(miBusNo, miChipNo, 1);        //codec_start_decodeをTRUEにする
                mb86h55reb.Decode();
                return;
            }
            // Position 0 pauses and positions 1 to 3 are the slow speeds. Value 4 is the top when
            // the maximum is 4, so it goes to the branch above; default is reached only on a
            // slider with maximum 5 and gives 1/2.5.
            switch (sldSpeed.Value)
            {
                case 0:
                    SetScreenMode(ScreenMode.Processing);
                    mb86h55reb.Pause();
                    return;
                case 1:
                    // 1/20倍速
                    speed = Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum.Speed20;
                    break;
                case 2:
                    // 1/10倍速
                    speed = Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum.Speed10;
                    break;
                case 3:
                    // 1/5倍速
                    speed = Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum.Speed5;
                    break;
                default:
                    speed = Mb86H55rebDll.Mb86H55reb.SlowSpeedEnum.Speed2_5;
                    break;
            }

            // Screen mode is set only when Slow returns OperationContinue; any other result leaves
            // the mode as it was.
            asyncEventResult = mb86h55reb.Slow(speed);
            if (asyncEventResult == Mb86H55rebDll.Mb86H55reb.AsyncEventResult.OperationContinue)
                SetScreenMode(ScreenMode.Processing);
        }

        /// <summary>
        /// SpeedのValueChangedイベント
        /// </summary>
        private void sldSpeed_ValueChanged(object sender, EventArgs e)
        {
            // Runs for both user moves and changes made in code. Pause is checked exactly at the
            // minimum, and audio is enabled only at 1x while decoding.
            tglPause.Checked = (sldSpeed.Value == sldSpeed.Minimum);
            if (tglDecode.Checked)
            {
                tglAudio.Enabled = (sldSpeed.Value == sldSpeed.Maximum);
            }
        }
        #endregion

        #region Audioパネル
        /// <summary>
        /// オーディオボタン キーダウンイベント
        /// </summary>
        private void tglAudio_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Unlike the encode, decode and pause keys, Checked is not flipped here; the Click
                // handler passes !tglAudio.Checked to the device.
                tglAudio_Click(null, null);
            }
        }

        /// <summary>
        /// Soundボタンのクリックイベント
        /// </summary>
        private void tglAudio_Click(object sender, EventArgs e)
        {
            // The new audio state is the opposite of Checked as it is now; the button image
            // follows in tglAudio_CheckedChanged.
            SetScreenMode(ScreenMode.Processing);
            //オーディオオフ/オン
            mb86h55reb.SetAudioEnable(!tglAudio.Checked);
        }

        /// <summary>
        /// サウンドボタンのCheckedChangedイベント
        /// </summary>
        private void tglAudio_CheckedChanged(object sender, EventArgs e)
        {
            // Both audio images come from the project resources, one for each checked state.
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                    typeof(obralio.Properties.Resources));
            if (tglAudio.Checked)
            {
                tglAudio.Image = ((System.Drawing.Image)(resources.GetObject("AudioOn")));
            }
            else
            {
                tglAudio.Image = ((System.Drawing.Image)(resources.GetObject("AudioOff")));
            }
        }
        #endregion
        #endregion

        #endregion

        #region 設定メニューイベント

        /// <summary>
        /// 新しい設定ファイルのClickイベント
        /// </summary>
        private void newSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //入力チェック
            if (!this.ValidateChildren()) return;

            //Open済の設定ファイルを閉じる
            if (!CloseSetting()) return;

            //デバッグメッセージを消す
            rtxtMsgArea.Clear();

            //設定を初期化
            LoadSetting();
        }

        /// <summary>
        /// 設定を開くのClickイベント
        /// </summary>
        private void openSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //入力チェック
            if (!this.ValidateChildren()) return;

            //Open済の設定ファイルがあったら閉じる
            if (!CloseSetting()) return;

            //ファイルダイアログ
            if (openFileDialogSetting.ShowDialog() != DialogResult.OK)
            {
                // CloseSetting has already run, so any save prompt has been answered even when
                // this dialog is cancelled.
                return; //キャンセル
            }

            //デバッグメッセージを消す
            rtxtMsgArea.Clear();

            //設定をロードできたら、recentFilesを追加
            if (LoadSetting(openFileDialogSetting.FileName))
            {
                // The recent list, its menu and the current directory are updated only when
                // loading succeeded.
                Program.appSetting.AddSettingFile(openFileDialogSetting.FileName);
                UpdateRecentFilesMenu();
                ChangeCurrentDirectry(openFileDialogSetting.FileName);
            }
        }

        /// <summary>
        /// 設定に保存のClickイベント
        /// </summary>
        private void saveSettingsSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //入力チェック
            if (!this.ValidateChildren()) return;

            // ValidateChildren has already run the Validating handlers, such as the audio bitrate
            // checks, so invalid input stops the save before the dialog opens.
            if (saveFileDialogSetting.ShowDialog() == DialogResult.OK)
            {
                // The result of SaveSetting is not used here.
                SaveSetting(saveFileDialogSetting.FileName);
            }
        }

        /// <summary>
        /// Recentのファイルの指定のClickイベント
        /// </summary>
        private void openSettingsSpecifiedFile_Click(object sender, EventArgs e)
        {
            // The sender is the recent-file menu item, and its Text holds the settings file path.
            ToolStripItem menu = (ToolStripItem)sender;

            //入力チェック
            if (!this.ValidateChildren()) return;

            //Open済の設定ファイルがあったら閉じる
            if (CloseSetting())
            {
                //デバッグメッセージを消す
                rtxtMsgArea.Clear();

                // The directory change below runs whatever LoadSetting returns, and this path does
                // not update the recent list.
                LoadSetting(menu.Text);
                ChangeCurrentDirectry(menu.Text);
            }
        }

        /// <summary>
        /// 設定を閉じる（変更があれば保存を確認）
        /// </summary>
        private bool CloseSetting()
        {
            // Compares the current settings with the mb86h55rebOriginal snapshot. If nothing has
            // changed, the close goes ahead with no prompt.
            if (!mb86h55reb.Equals(ref mb86h55rebOriginal))
            {
                // The prompt names the last file name held by the save dialog.
                switch (ShowMsgBox("Save changes to '" + saveFileDialogSetting.FileName + "' ?", MessageBoxButtons.YesNoCancel))
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // Yes opens the save dialog. Cancelling it or a failed save returns false,
                        // and the caller then stops without loading anything.
                        if (saveFileDialogSetting.ShowDialog() != DialogResult.OK || !SaveSetting(saveFileDialogSetting.FileName))
                        {
                            return false;
                        }
                        break;
                    // Cancel, or any other result, keeps the current settings open.
                    default:
                        return false;
                }
            }

            //ウィンドウの位置・サイズを保存
            Program.appSetting.WindowHeight = this.Height;
            // The window height and top are stored on every close that succeeds, including when
            // nothing had changed.
            Program.appSetting.WindowTop = this.Top;
            return true;
        }
        #endregion

        #region ヘルプメニュー非表示、エンジニアモード切り替え

        /// <summary>
        /// パラメータ変更を可に設定するClickイベント
        /// </summary>
        private void parameterCanChangePToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the menu item's checked state straight to the device object each time it
            // changes.
            mb86h55reb.SetParameterCanChange(parameterCanChangePToolStripMenuItem.Checked);
        }

        /// <summary>
        /// ログを保存するにチェックのClickイベント
        /// </summary>
        private void saveLogLToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the log menu item's checked state straight to the device object each time it
            // changes.
            mb86h55reb.SetIsSaveLog(saveLogLToolStripMenuItem.Checked);
        }
        #endregion

    }
}
