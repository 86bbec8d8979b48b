/*
 * Keeps per-user window placement and a most-recent-first list of setting file paths, stored as
 * XML next to the user's application data folder. Resume loads a saved copy and fits the window to
 * the screen, AddSettingFile updates the list, and Save writes the public fields back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace obralio
{
    public class AppSettings
    {
        public int WindowHeight;
        public int WindowTop;
        public ArrayList SettingFiles = new ArrayList();
        public int NumofSettingFile = 10;

        private string FileNameOfApSetting;
        public string ProductVersion = Application.ProductVersion;

        public AppSettings()
        {
            // Cuts off the last segment of the user app data path, so the XML file sits in its
            // parent folder.
            int l = Application.UserAppDataPath.LastIndexOf(Path.DirectorySeparatorChar);
            FileNameOfApSetting = Application.UserAppDataPath.Substring(0, l);
            FileNameOfApSetting += @"\obralio.xml";
        }

        /*  Reset  App Setting from xml file */
        public void Resume(System.Windows.Forms.Control scr)
        {
            AppSettings appSet;
            XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
            try
            {
                // If the file is missing or cannot be read, the exception is swallowed and the
                // current field values stay.
                using (FileStream str = new FileStream(FileNameOfApSetting, FileMode.Open))
                {
                    appSet = (AppSettings)serializer.Deserialize(str);
                    SettingFiles = appSet.SettingFiles;
                    NumofSettingFile = appSet.NumofSettingFile;
                    WindowHeight = appSet.WindowHeight;
                    WindowTop = appSet.WindowTop;
                }
            }
            catch
            {
            }
            //  fit to screen    
            Rectangle d = Screen.GetBounds(scr);

            // A top outside the screen moves to its top edge; a saved height of 1200 on a
            // 1080-high screen becomes 1080.
            if (WindowTop < d.Top || WindowTop > d.Bottom)
                WindowTop = d.Top;
            if (WindowHeight > d.Height)
                WindowHeight = d.Height;
        }

        /*  Save  App Setting to xml file */
        public void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
            using (FileStream str = new FileStream(FileNameOfApSetting, FileMode.Create))
            {
                serializer.Serialize(str, this);
            }
        }

        public void AddSettingFile(string file)
        {
            foreach (string f in SettingFiles)
            {
                // A path that is already listed keeps its place, so adding it again does not move
                // it to the front.
                if (f.CompareTo(file) == 0)
                {
                    return;
                }
            }
            SettingFiles.Insert(0, file);

            // With the limit of 10, adding an eleventh entry removes index 10, the oldest one.
            if (SettingFiles.Count > NumofSettingFile)
            {
                SettingFiles.RemoveAt(NumofSettingFile);
            }
        }

    }
}
