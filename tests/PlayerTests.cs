/*
 * Drives a live player window through its own controls and checks the screen mode, the board
 * object's fields, the message area and the files written. The constructor gives each test a new
 * window, opened on chip 0, bus 3, category 1 and already Idle, plus its own temporary directory;
 * Dispose closes the window and deletes that directory. Tests act through the UI helpers (click,
 * type, key, drop, scroll, answer a dialog) and then poll with UI.Pump until the expected
 * ScreenMode or message appears. Controls are found by their field-name strings through C, so a
 * renamed field in frmMain is only caught when a test runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mb86H55rebDll;
using Xunit;

namespace obralio.Tests
{
    /// <summary>A device's player window, built as MasterForm builds it.</summary>
    public partial class PlayerTests : IDisposable
    {
        protected frmMain p;
        /// <summary>
        /// A new Guid in "N" form (32 hex digits, no hyphens) gives every test instance its own
        /// folder, so output files from one test never collide with another's.
        /// </summary>
        protected string dir = Path.Combine(Path.GetTempPath(), "obralio-" + Guid.NewGuid().ToString("N"));

        public PlayerTests()
        {
            Directory.CreateDirectory(dir);
            // Open returns only after the window reports Idle, so every test starts from a settled
            // window.
            p = Open(0, 3, 1);
        }

        public void Dispose()
        {
            // MasterFormClose runs before Dispose, so the window is shut down through its own
            // close path before its handle is freed.
            p.MasterFormClose();
            p.Dispose();
            // The working directory is reset first, because Windows refuses to delete a folder
            // that is the process's current directory if the window moved into it.
            Environment.CurrentDirectory = Application.StartupPath;
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Static so other test classes can build a window the same way. The environment variable
        /// is set before CPLDManInitialize and the bus is opened before the window is built; the
        /// assertion at the end means a caller never receives a window that is still starting up.
        /// </summary>
        public static frmMain Open(int chip, int bus, int category)
        {
            Environment.SetEnvironmentVariable("DEVICEMAN_CARDS", MasterFormTests.Cards);
            frmMain.CPLDManInitialize();
            frmMain.CPLDManOpen(bus);
            frmMain player = new frmMain(chip, bus, true, category);
            // An empty handler gives the event a subscriber from the start; tests that count
            // results add their own with +=.
            player.mb86h55rebEventHandler += (int c, ref Message m, Mb86H55reb.AsyncEventResult r, string s, bool running) => { };
            player.Visible = true;
            Assert.True(UI.Pump(() => Mode(player) == frmMain.ScreenMode.Idle));
            return player;
        }

        /// <summary>
        /// Reads the window's private currentScreenMode field by name.
        /// </summary>
        public static frmMain.ScreenMode Mode(frmMain player) { return UI.Get<frmMain.ScreenMode>(player, "currentScreenMode"); }

        protected T C<T>(string name) { return UI.Get<T>(p, name); }

        protected string Messages { get { return C<RichTextBox>("rtxtMsgArea").Text; } }

        protected bool WaitMode(frmMain.ScreenMode mode) { return UI.Pump(() => Mode(p) == mode); }

        /// <summary>
        /// Writes packets of 188 bytes in which only the first byte is set to sync and the rest
        /// stay zero. For example, packets = 10 gives 1880 bytes with sync at offsets 0, 188, …,
        /// 1692. Passing 0x00 gives a file whose packets lack the default 0x47 sync byte.
        /// </summary>
        protected string TsFile(string name, int packets, byte sync = 0x47)
        {
            string file = Path.Combine(dir, name);
            byte[] data = new byte[188 * packets];
            for (int i = 0; i < packets; i++) data[188 * i] = sync;
            File.WriteAllBytes(file, data);
            return file;
        }

        protected void DecodeTab(string file)
        {
            // Tab index 1 is the decode settings page; it is selected before the drop so that the
            // input box receives the file.
            C<TabControl>("tabSettings").SelectedIndex = 1;
            UI.Drop(C<TextBox>("txtDecInputFile"), file);
        }

        [Fact]
        public void BoardOpensOnLoadAndOnSlotSelection()
        {
            Assert.Equal("HDMI(MB86H55)", C<TextBox>("txtEncInputRoute").Text);
            Assert.Equal("0001-0002-0040-0000", C<Label>("lblFirmVersion").Text);
            Assert.Equal("8051: 12", C<Label>("LblVersion8051").Text);
            Assert.Equal("FPGA: 56", C<Label>("LblVersionFPGA").Text);
            Assert.Equal(0, p.mb86h55reb.pciNo);
            // Changing the slot makes the window enter Processing at once, before any pumping, and
            // return to Idle with the board reopened on pciNo 1.
            UI.Get<ToolStripComboBox>(p, "cmbBoardSelection").SelectedIndex = 1;
            Assert.Equal(frmMain.ScreenMode.Processing, Mode(p));
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
            Assert.Equal(1, p.mb86h55reb.pciNo);
        }

        [Fact]
        public void EncodeWritesTheOutputFileAndNumbersTheNextName()
        {
            string file = Path.Combine(dir, "out.mpg");
            Assert.True(UI.Type(C<TextBox>("txtEncOutputFile"), file));
            CheckBox encode = C<CheckBox>("tglEncode");
            UI.Click(encode);
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            Assert.False(C<CheckBox>("tglDecode").Enabled);
            // Waits until more than 100 packets (18800 bytes) have been written, so the stop below
            // cuts a stream that is really running.
            Assert.True(UI.Pump(() => File.Exists(file) && new FileInfo(file).Length > 188 * 100));
            UI.Key(encode, Keys.Return);
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
            Assert.False(encode.Checked);
            // The stopped file must still hold whole 188-byte packets, and the next suggested name
            // gains the suffix _1.
            Assert.Equal(0, new FileInfo(file).Length % 188);
            Assert.Equal(Path.Combine(dir, "out_1.mpg"), p.mb86h55reb.h264FileName);
        }

        [Fact]
        public void EncodeToAFileThatCannotBeCreatedSaysSoAndResets()
        {
            // The folder "missing" is never created, so the output file cannot be opened.
            UI.Type(C<TextBox>("txtEncOutputFile"), Path.Combine(dir, "missing", "out.mpg"));
            UI.Click(C<CheckBox>("tglEncode"));
            Assert.True(UI.Pump(() => Messages.Contains("It cannot access the H.264 stream file")));
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
        }

        [Fact]
        public void EscapeResetsARunningOperation()
        {
            UI.Type(C<TextBox>("txtEncOutputFile"), Path.Combine(dir, "esc.mpg"));
            UI.Click(C<CheckBox>("tglEncode"));
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            UI.Key(p, Keys.Escape, true);
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
            Assert.False(p.mb86h55reb.isStreamRunning);
        }

        [Fact]
        public void DecodeToTheEndSaysSoAndResets()
        {
            DecodeTab(TsFile("in.mpg", 2000));
            // Answers the next dialog with OK and returns an array whose first slot receives the
            // dialog text.
            string[] box = UI.Answer(DialogResult.OK);
            UI.Click(C<CheckBox>("tglDecode"));
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            Assert.True(C<Control>("tglAudio").Enabled);
            // A limit of 15000 is given because 2000 packets (376000 bytes) must play to the end
            // before the finish dialog appears.
            Assert.True(UI.Pump(() => box[0] != null, 15000));
            Assert.Contains("Finished decoding", box[0]);
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
            Assert.False(C<CheckBox>("tglDecode").Checked);
        }

        [Fact]
        public void RepeatPlaysTheFileAgain()
        {
            DecodeTab(TsFile("in.mpg", 300));
            // The repeat checkbox lives on the window's option object, not on the window itself.
            CheckBox repeat = UI.Get<CheckBox>(UI.Get(p, "option"), "ChkBoxRepeat");
            repeat.Checked = true;
            int resets = 0;
            p.mb86h55rebEventHandler += (int c, ref Message m, Mb86H55reb.AsyncEventResult r, string s, bool running) =>
            {
                if (r == Mb86H55reb.AsyncEventResult.OperationCancel) resets++;
            };
            UI.Click(C<CheckBox>("tglDecode"));
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            // The file ends, the board is reset, and decoding starts again.
            Assert.True(UI.Pump(() => resets == 1 && Mode(p) == frmMain.ScreenMode.Operating));
            Assert.True(C<CheckBox>("tglDecode").Checked);
            // Repeat is cleared before the stop, so ending this decode does not start the file
            // again.
            repeat.Checked = false;
            UI.Click(C<CheckBox>("tglDecode"));
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
        }

        [Fact]
        public void DecodeRefusesOtherPacketSizes()
        {
            DecodeTab(TsFile("in.mpg", 10));
            UI.Pick(C<ComboBox>("cmbDecInputTsPacketFormat"), 1);
            // Index 1 of the packet format combo selects the 192-byte format on the board at once;
            // decoding is then refused synchronously, with no mode change.
            Assert.Equal(Mb86H55reb.NORBETRATsFormatEnum.NORBETRAEnmTsFormat192, p.mb86h55reb.h264TsFormat);
            UI.Click(C<CheckBox>("tglDecode"));
            Assert.False(C<CheckBox>("tglDecode").Checked);
            Assert.Contains("TS packet Pattern supports only 188 bytes.", Messages);
            Assert.Equal(frmMain.ScreenMode.Idle, Mode(p));
        }

        [Fact]
        public void DecodeStartsAtTheSliderPositionAndWarnsOfABadPacket()
        {
            string file = TsFile("bad.mpg", 1000, 0x00);
            DecodeTab(file);
            UI.Scroll(C<TrackBar>("sldDecStart"), 10);
            // Scrolling to 10 leaves the slider's Value at 9, the value the start offset below is
            // computed from.
            Assert.Equal(9, C<TrackBar>("sldDecStart").Value);
            UI.Answer(DialogResult.OK);
            UI.Click(C<CheckBox>("tglDecode"));
            // Start offset = file length × Value / 10 = 188 × 1000 × 9 / 10 = 169200 bytes.
            Assert.Equal((ulong)(188 * 1000 * 9 / 10), p.mb86h55reb.startPosition);
            Assert.True(UI.Pump(() => Messages.Contains("Decode error occurred")));
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
        }

        [Fact]
        public void PauseFrameAdvanceSlowAndAudio()
        {
            // 100000 packets (18.8 MB) keep the decode running for the whole test.
            DecodeTab(TsFile("in.mpg", 100000));
            CheckBox pause = C<CheckBox>("tglPause");
            TrackBar speed = C<TrackBar>("sldSpeed");
            // Starting paused.
            UI.Click(pause);
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            Assert.True(C<CheckBox>("tglDecode").Checked);
            Assert.True(C<Button>("btnFrameAdvance").Enabled);
            Assert.Equal(speed.Minimum, speed.Value);
            C<Button>("btnFrameAdvance").PerformClick();
            Assert.Equal(frmMain.ScreenMode.Processing, Mode(p));
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            // Resume at 1x, then the slow steps.
            UI.Click(pause);
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            Assert.Equal(speed.Maximum, speed.Value);
            UI.Scroll(speed, 1);
            Assert.Equal(frmMain.ScreenMode.Processing, Mode(p));
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            Assert.False(pause.Checked);
            UI.Scroll(speed, speed.Maximum);
            Assert.True(WaitMode(frmMain.ScreenMode.Operating));
            // Audio on, then off.
            CheckBox audio = C<CheckBox>("tglAudio");
            UI.Click(audio);
            Assert.True(UI.Pump(() => audio.Checked && Mode(p) == frmMain.ScreenMode.Operating));
            UI.Key(audio, Keys.Return);
            Assert.True(UI.Pump(() => !audio.Checked && Mode(p) == frmMain.ScreenMode.Operating));
            UI.Click(C<CheckBox>("tglDecode"));
            Assert.True(WaitMode(frmMain.ScreenMode.Idle));
        }

        [Fact]
        public void DecodeSettingsFollowTheCombos()
        {
            C<TabControl>("tabSettings").SelectedIndex = 1;
            ComboBox video = C<ComboBox>("cmbDecInputVideoFormat");
            // The slider's Maximum is the number of speed steps the chosen video format allows.
            video.SelectedIndex = 0;    // 1920x1080p 59.94fps: Pause, 1/20, 1/10, 1/5, 1x
            Assert.Equal(4, C<TrackBar>("sldSpeed").Maximum);
            video.SelectedIndex = 2;    // 720x480i 59.94fps: one step more
            Assert.Equal(5, C<TrackBar>("sldSpeed").Maximum);
            Assert.Equal(Mb86H55reb.NORBETRAVideoFormatEnum.NORBETRAEnmVideoFmt720x480, p.mb86h55reb.h264VideoFormat);
            ComboBox route = C<ComboBox>("cmbDecInputRoute");
            route.SelectedIndex = 0;    // DDR-INT: no file
            Assert.False(C<TextBox>("txtDecInputFile").Visible);
            Assert.Equal(Mb86H55reb.StreamRouteEnum.EnmPortStreamport, p.mb86h55reb.h264Route);
            route.SelectedIndex = 1;
            Assert.Equal(Mb86H55reb.StreamRouteEnum.EnmPortFile, p.mb86h55reb.h264Route);
            Assert.Equal("ITU-T H.222.0", C<ComboBox>("cmbDecInputAudioFormat").Text);
            Assert.Equal("BD", C<TextBox>("txtDecTsFormat").Text);
        }
    }
}
