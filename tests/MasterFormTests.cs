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
    }
}
