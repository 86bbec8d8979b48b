/*
 * Checks the rules behind the player's jobs by calling frmMain's private helpers directly and
 * reading the board object, instead of running the board. The areas covered are the recent-file
 * list, parsing of unsigned values, choosing an item in a video format list, and choosing the
 * audio pattern and TS profile from the firmware. The last area is turning board window messages
 * into results. As part of PlayerTests, each test gets the same freshly opened window p and the
 * helpers C and Messages. Private members are reached by name through UI.Call and UI.Get.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Mb86H55rebDll;
using Xunit;

namespace obralio.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public partial class PlayerTests
    {
        [Fact]
        public void RecentFilesHaveNoDuplicateNewestFirstAndACap()
        {
            AppSettings settings = new AppSettings();
            settings.NumofSettingFile = 3;
            foreach (string f in new[] { "a", "b", "a", "c", "d" }) settings.AddSettingFile(f);
            // Traced with a cap of 3: [a], [b, a], the repeated a leaves [b, a] unchanged, [c, b,
            // a], then d pushes a off the end, giving [d, c, b].
            Assert.Equal(new ArrayList { "d", "c", "b" }, settings.SettingFiles);
        }

        [Fact]
        public void UnsignedValuesAreCheckedForEmptyNumberAndRange()
        {
            TextBox txt = C<TextBox>("txtEncOutputAudioBitrateAverage");
            int val = 7;
            // The value goes through UI.Call by value, so set only checks the returned bool and
            // the message; the parsed number is checked separately below.
            Func<string, bool> set = s => { txt.Text = s; return (bool)UI.Call(p, "SetUnsignedVal", txt, val, 128, 512); };
            Assert.False(set("  "));
            Assert.Contains("が設定されていません", Messages);
            Assert.False(set("12k"));
            Assert.Contains("に指定できない値です", Messages);
            // 127 is one below the lower bound of 128; 0x201 is 513, one above the upper bound of
            // 512, so hexadecimal text is parsed.
            Assert.False(set("127"));
            Assert.False(set("0x201"));
            Assert.Contains("の値が大きすぎます", Messages);
            object[] args = { txt, 0, 128, 512 };
            txt.Text = "0x200";
            // The method is looked up with a by-ref int parameter, and MethodInfo.Invoke writes a
            // ref argument back into the args array, so args[1] shows the parsed 0x200 = 512.
            Assert.True((bool)typeof(frmMain).GetMethod("SetUnsignedVal", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null,
                new[] { typeof(TextBox), typeof(int).MakeByRefType(), typeof(int), typeof(int) }, null).Invoke(p, args));
            Assert.Equal(512, args[1]);
        }

        [Fact]
        public void VideoFormatComboFollowsTheFormatAndFrameOfTheListInUse()
        {
            ComboBox cmb = C<ComboBox>("cmbEncInputVideoFormat");
            Action<Mb86H55reb.NORBETRAVideoFormatEnum, Mb86H55reb.NORBETRAVideoFrameEnum> select =
                (f, r) => UI.Call(p, "SelectVideoFormatCombobox", cmb, (int)f, (int)r);
            select(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x576, Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i);
            Assert.Equal("720x576i 50fps", cmb.Text);
            select(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1920x1080, Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_50i);
            Assert.Equal("1920x1080i 50fps", cmb.Text);
            // A pair the list does not hold leaves the selection alone.
            select(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720, Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p);
            Assert.Equal("1920x1080i 50fps", cmb.Text);
            // MB86H56 firmware on the HDMI board: the H56 list.
            ushort lsi = Mb86H55reb.FirmLSIVersion;
            // FirmLSIVersion is static and shared by every window, so it is restored in finally
            // even when an assertion fails.
            Mb86H55reb.FirmLSIVersion = 0x41;
            try
            {
                cmb.DataSource = UI.Get(p, "NorbetraH264VideoFormatEncStrH56");
                select(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt1280x720, Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_5994p);
                Assert.Equal("1280x720p 59.94fps", cmb.Text);
                // Choosing an item in the combo writes its frame and format back to the board and
                // rebuilds the bitrate lists: 13 CBR items for index 5, and a VBR peak list
                // starting at 6000 for index 0.
                cmb.SelectedIndex = 5;
                Assert.Equal(Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_11988p, p.mb86h55reb.h264VideoFrame);
                Assert.Equal(13, C<ComboBox>("CmbBoxCBR").Items.Count);
                cmb.SelectedIndex = 0;
                Assert.Equal(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt960x540, p.mb86h55reb.h264VideoFormat);
                Assert.Equal("6000", C<ComboBox>("CmbBoxVBRPeak").Items[0].ToString());
            }
            finally
            {
                Mb86H55reb.FirmLSIVersion = lsi;
            }
        }

        [Fact]
        public void AudioPatternAndProfileFollowTheFirmware()
        {
            // Sets the firmware's audio part on the board and then reapplies the pattern to the
            // output audio format combo.
            Action<ushort> pattern = part => { p.mb86h55reb.FirmVersionAudioPart = part; UI.Call(p, "ChangeAudioFormatPatternByFirmVersionAudioPart"); };
            pattern(0x801);
            Assert.Equal("ITU-T H.222.0(AAC)", C<ComboBox>("cmbEncOutputAudioFormat").Text);
            pattern(0x405);     // pattern 4: none such here, so the first
            Assert.Equal("ITU-T H.222.0", C<ComboBox>("cmbEncOutputAudioFormat").Text);
            p.mb86h55reb.h264AudioFormat = Mb86H55reb.AudioFormatEnum.EnmAudioFmtMpeg1l2;
            p.mb86h55reb.FirmVersionAudioPart = 0x804;
            // The TS profile follows both the audio format and the firmware audio part: MPEG-1
            // Layer II with 0x804 gives DVB, and LPCM gives BD.
            UI.Call(p, "SetTsFormatbyAudioFormatAndFirmVersionAudioPart");
            Assert.Equal(Mb86H55reb.NORBETRAProfileEnum.NORBETRAEnmProfileDVB, p.mb86h55reb.profile);
            p.mb86h55reb.h264AudioFormat = Mb86H55reb.AudioFormatEnum.EnmAudioFmtLpcm;
            UI.Call(p, "SetTsFormatbyAudioFormatAndFirmVersionAudioPart");
            Assert.Equal("BD", C<TextBox>("txtEncTsFormat").Text);
            // BD refuses the 60.00 Hz frames.
            p.mb86h55reb.h264VideoFrame = Mb86H55reb.NORBETRAVideoFrameEnum.NORBETRAEnmVideoFrm_60i;
            string[] box = UI.Answer(DialogResult.OK);
            UI.Call(p, "SetTsFormatbyAudioFormatAndFirmVersionAudioPart");
            Assert.Contains("BD does not support 60Hz.", box[0]);
        }

        [Fact]
        public void BoardMessagesBecomeResults()
        {
            Mb86H55reb board = p.mb86h55reb;
            // Builds a window message for p with the given id and wParam and an lParam of 0x12,
            // passes it to OnMsg, and keeps the comment it returns in lastComment.
            Func<int, int, Mb86H55reb.AsyncEventResult> msg = (id, wParam) =>
            {
                Message m = Message.Create(p.Handle, id, (IntPtr)wParam, (IntPtr)0x12);
                string comment;
                Mb86H55reb.AsyncEventResult r = board.OnMsg(ref m, out comment);
                lastComment = comment;
                return r;
            };
            Assert.Equal(Mb86H55reb.AsyncEventResult.UnknownEvent, msg(0x0400, 0));
            Assert.Equal(Mb86H55reb.AsyncEventResult.UnknownEvent, msg(32769, 0));    // nothing queued
            Assert.Equal(Mb86H55reb.AsyncEventResult.Warning, msg(32774, 0x1));
            // The code in the comment, 0x00010012, carries the wParam 0x1 and the lParam 0x12
            // passed in by msg.
            Assert.Equal("ERROR: Decode error occurred. (0x00010012)  Please check the input stream.", lastComment);
            Assert.Equal(Mb86H55reb.AsyncEventResult.SeriousError, msg(32771, 0x2));
            Assert.Equal(Mb86H55reb.AsyncEventResult.HdmiCableStatusChanged, msg(32778, 0));
            Assert.Equal(Mb86H55reb.AsyncEventResult.AudioStatusChanged, msg(32780, 1));
            // An audio status message with wParam 1 turns isAudioEnable on, and one with wParam 2
            // turns it off.
            Assert.True(board.isAudioEnable);
            Assert.Equal(Mb86H55reb.AsyncEventResult.AudioStatusChanged, msg(32780, 2));
            Assert.False(board.isAudioEnable);
        }

        /// <summary>
        /// Holds the comment from the most recent OnMsg call made through msg, for checking after
        /// the call returns.
        /// </summary>
        string lastComment;
    }
}
