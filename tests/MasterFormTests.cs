using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace obralio.Tests
{
    /// <summary>The main window: one row per device of the cards DeviceMan lists.</summary>
    public class MasterFormTests
    {
        // Opencores card on bus 3 with two devices and one transmitter.
        public const string Cards = "1:3:2:1";

        /// <summary>Builds MasterForm as Program does, with the cards given to the stand-in.</summary>
        public static MasterForm Start(string cards = Cards)
        {
            Environment.SetEnvironmentVariable("DEVICEMAN_CARDS", cards);
            MasterForm win = new MasterForm();
            Program.appSetting.Resume(win);
            win.Show();
            UI.Pump(300);
            return win;
        }

        public static void Close(MasterForm win)
        {
            win.Close();
            win.Dispose();
        }

        static object Device(MasterForm win, int card, int device)
        {
            object c = ((Array)UI.Get(win, "mCard")).GetValue(card);
            return ((Array)UI.Get(c, "Device")).GetValue(device);
        }

        static object Transmitter(MasterForm win, int card, int tx)
        {
            object c = ((Array)UI.Get(win, "mCard")).GetValue(card);
            return ((Array)UI.Get(c, "Transmitter")).GetValue(tx);
        }

        static T Row<T>(MasterForm win, int device, string name) { return UI.Get<T>(Device(win, 0, device), name); }

        static string Messages(MasterForm win) { return UI.Get<RichTextBox>(win, "RTxtBoxMessage").Text; }

        [Fact]
        public void StartListsTheCardsDevicesAndTransmitters()
        {
            MasterForm win = Start();
            try
            {
                Assert.Equal(1, UI.Get<int>(win, "miInstalledCardNum"));
                Assert.Equal("Bus 3 Codec 1", Row<Label>(win, 1, "LblInfo").Text);
                // A label shorter than its font draws no text under Mono.
                Assert.True(Row<Label>(win, 1, "LblInfo").Height > Row<Label>(win, 1, "LblInfo").Font.Height);
                Assert.Equal("Device 1", Row<Button>(win, 1, "BtnSetting").Text);
                Assert.False(Row<Button>(win, 0, "BtnStart").Enabled);
                Assert.Equal("Bus 3 TX 0", UI.Get<Label>(Transmitter(win, 0, 0), "LblInfo").Text);
                Assert.Equal(4, UI.Get<ComboBox>(Transmitter(win, 0, 0), "CmbBoxVideoSource").Items.Count);
                // The CPLD was opened for the card: a second initialize says so.
                Assert.Equal(frmMain.CPLDManResult_T.CPLD_RESULT_LIB_INITIALIZED, frmMain.CPLDManInitialize());
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void NoCardOrAnUnknownCategoryIsReported()
        {
            MasterForm win = Start("");
            Assert.Contains("MasterForm: Capture card not found.", Messages(win));
            Close(win);
            win = Start("99:3:1:0");
            Assert.Contains("Invalid card category.", Messages(win));
            Assert.Contains("Device not found.", Messages(win));
            Close(win);
            // A card with no devices: its transmitter row only, and the next card still loads.
            win = Start("1:3:0:1,1:4:1:0");
            try
            {
                Assert.Equal(2, UI.Get<int>(win, "miInstalledCardNum"));
                Assert.Equal(0, UI.Get<frmMain>(Device(win, 1, 0), "PlayerForm").mb86h55reb.pciNo);
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void SettingShowsThePlayerAndReadsTheSources()
        {
            frmMain.CPLDManInitialize();
            frmMain.CPLDManOpen(3);
            frmMain.CPLDManCodecVideoSrcSet(3, 1, 1);
            frmMain.CPLDManTXVideoSrcSet(3, 0, 5);
            MasterForm win = Start();
            try
            {
                Button setting = Row<Button>(win, 1, "BtnSetting");
                setting.PerformClick();
                frmMain player = Row<frmMain>(win, 1, "PlayerForm");
                Assert.True(player.Visible);
                Assert.True(Row<Button>(win, 1, "BtnStart").Enabled);
                Assert.Equal(1, Row<ComboBox>(win, 1, "CmbBoxVideoSource").SelectedIndex);
                ComboBox tx = UI.Get<ComboBox>(Transmitter(win, 0, 0), "CmbBoxVideoSource");
                Assert.True(tx.Enabled);
                Assert.Equal(3, tx.SelectedIndex);
                setting.PerformClick();
                Assert.False(player.Visible);
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void VideoSourceCombosSetTheCpld()
        {
            MasterForm win = Start();
            try
            {
                Row<Button>(win, 0, "BtnSetting").PerformClick();
                Row<ComboBox>(win, 0, "CmbBoxVideoSource").SelectedIndex = 1;
                int value = -1;
                frmMain.CPLDManCodecVideoSrcGet(3, 0, ref value);
                Assert.Equal(1, value);
                ComboBox tx = UI.Get<ComboBox>(Transmitter(win, 0, 0), "CmbBoxVideoSource");
                tx.SelectedIndex = 2;
                frmMain.CPLDManTXVideoSrcGet(3, 0, ref value);
                Assert.Equal(4, value);
                tx.SelectedIndex = 1;
                frmMain.CPLDManTXVideoSrcGet(3, 0, ref value);
                Assert.Equal(1, value);
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void NonameTransmitterSourcesGoThroughOneToOne()
        {
            MasterForm win = Start("4:5:1:1");
            try
            {
                Row<Button>(win, 0, "BtnSetting").PerformClick();
                ComboBox tx = UI.Get<ComboBox>(Transmitter(win, 0, 0), "CmbBoxVideoSource");
                Assert.Equal(8, tx.Items.Count);
                tx.SelectedIndex = 6;
                int value = -1;
                frmMain.CPLDManTXVideoSrcGet(5, 0, ref value);
                Assert.Equal(6, value);
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void StartStopAndRebootDriveThePlayerAndTheRowFollows()
        {
            MasterForm win = Start();
            string file = Path.Combine(Path.GetTempPath(), "obralio-master-" + Guid.NewGuid().ToString("N") + ".mpg");
            try
            {
                Row<Button>(win, 0, "BtnSetting").PerformClick();
                frmMain player = Row<frmMain>(win, 0, "PlayerForm");
                UI.Pump(() => PlayerTests.Mode(player) == frmMain.ScreenMode.Idle);
                Assert.True(UI.Type(UI.Get<TextBox>(player, "txtEncOutputFile"), file));
                Assert.Equal(0, player.MasterFormOperationType());
                Row<Button>(win, 0, "BtnStart").PerformClick();
                Assert.True(UI.Pump(() => Row<Button>(win, 0, "BtnStop").Enabled && !Row<Button>(win, 0, "BtnStart").Enabled));
                Assert.True(UI.Pump(() => PlayerTests.Mode(player) == frmMain.ScreenMode.Operating));
                Assert.True(Row<bool>(win, 0, "bIsOperating"));
                Row<Button>(win, 0, "BtnStop").PerformClick();
                Assert.True(UI.Pump(() => Row<Button>(win, 0, "BtnStart").Enabled && !Row<Button>(win, 0, "BtnStop").Enabled));
                Assert.True(new FileInfo(file).Length > 0);
                Row<Button>(win, 0, "BtnReboot").PerformClick();
                Assert.Equal(frmMain.ScreenMode.Processing, PlayerTests.Mode(player));
                Assert.True(UI.Pump(() => PlayerTests.Mode(player) == frmMain.ScreenMode.Idle));
            }
            finally
            {
                Close(win);
                File.Delete(file);
            }
        }

        [Fact]
        public void TheMessageBoxShowsThePlayersEventsAndClears()
        {
            MasterForm win = Start();
            try
            {
                Row<Button>(win, 0, "BtnSetting").PerformClick();
                frmMain player = Row<frmMain>(win, 0, "PlayerForm");
                UI.Pump(() => PlayerTests.Mode(player) == frmMain.ScreenMode.Idle);
                UI.Type(UI.Get<TextBox>(player, "txtEncOutputFile"), "/nonexistent-dir/out.mpg");
                Row<Button>(win, 0, "BtnStart").PerformClick();
                Assert.True(UI.Pump(() => Messages(win).Contains("Device 0: It cannot access the H.264 stream file")));
                UI.Get<Button>(win, "BtnMessageClear").PerformClick();
                Assert.Equal("", Messages(win));
            }
            finally
            {
                Close(win);
            }
        }

        [Fact]
        public void ClosingReleasesTheCpldAndThePlayersAndSavesTheRecentFiles()
        {
            Environment.SetEnvironmentVariable("DEVICEMAN_CARDS", Cards);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 1500 };
            MasterForm win = null;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                win = (MasterForm)Application.OpenForms["MasterForm"];
                win.Close();
            };
            timer.Start();
            Program.appSetting.AddSettingFile("/tmp/closing-test.plyr");
            typeof(Program).GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
            Assert.True(win.IsDisposed);
            Assert.Equal(frmMain.CPLDManResult_T.CPLD_RESULT_LIB_UNINITIALIZED, frmMain.CPLDManUninitialize());
            frmMain player = UI.Get<frmMain>(Device(win, 0, 0), "PlayerForm");
            Assert.True(player.IsDisposed || !player.Visible);
            Assert.Equal(-1, player.mb86h55reb.pciNo);
            string saved = File.ReadAllText(UI.Get<string>(Program.appSetting, "FileNameOfApSetting"));
            Assert.Contains("/tmp/closing-test.plyr", saved);
        }
    }
}
