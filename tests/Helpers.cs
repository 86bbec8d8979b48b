using System;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace obralio.Tests
{
    /// <summary>
    /// Reaches the forms' controls and handlers as a user would, and pumps the message loop until
    /// the device stand-in's answers have arrived.
    /// </summary>
    static class UI
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Get(object o, string name)
        {
            Type t = o.GetType();
            FieldInfo f = t.GetField(name, All);
            return f != null ? f.GetValue(o) : t.GetProperty(name, All).GetValue(o, null);
        }

        public static T Get<T>(object o, string name) { return (T)Get(o, name); }

        public static object Call(object o, string name, params object[] args)
        {
            foreach (MethodInfo m in o.GetType().GetMethods(All))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                    return m.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        static void Raise(Control c, string method, EventArgs e) { typeof(Control).GetMethod(method, All).Invoke(c, new object[] { e }); }

        /// <summary>A mouse click: a check box toggles first, as it does for the user.</summary>
        public static void Click(Control c)
        {
            c.GetType().GetMethod("OnClick", All).Invoke(c, new object[] { EventArgs.Empty });
        }

        public static void Key(Control c, Keys key, bool up = false)
        {
            Raise(c, up ? "OnKeyUp" : "OnKeyDown", new KeyEventArgs(key));
        }

        /// <summary>Picks an item of a combo box as the user does.</summary>
        public static void Pick(ComboBox cmb, int index)
        {
            cmb.SelectedIndex = index;
            cmb.GetType().GetMethod("OnSelectionChangeCommitted", All).Invoke(cmb, new object[] { EventArgs.Empty });
        }

        /// <summary>Types into a text box and leaves it; false when the box refused the text.</summary>
        public static bool Type(TextBox txt, string text)
        {
            txt.Text = text;
            txt.Modified = true;
            CancelEventArgs e = new CancelEventArgs();
            Raise(txt, "OnValidating", e);
            return !e.Cancel;
        }

        public static void Scroll(TrackBar sld, int value)
        {
            sld.Value = value;
            sld.GetType().GetMethod("OnScroll", All).Invoke(sld, new object[] { EventArgs.Empty });
        }

        public static void Drop(Control c, params string[] files)
        {
            DataObject data = new DataObject(DataFormats.FileDrop, files);
            Raise(c, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
        }

        /// <summary>Runs the message loop until the condition holds; false after the time out.</summary>
        public static bool Pump(Func<bool> done, int ms = 8000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Application.DoEvents();
            return true;
        }

        public static void Pump(int ms) { Pump(() => false, ms); }

        /// <summary>
        /// Answers the next message box (or other dialog form) with the given button; its text is
        /// returned through the returned holder once it has been answered.
        /// </summary>
        public static string[] Answer(DialogResult result, string form = "MessageBox")
        {
            string[] text = { null };
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name.Contains(form) && f.Visible)
                    {
                        timer.Stop();
                        foreach (Control c in f.Controls) text[0] += c.Text;
                        text[0] += f.GetType().GetField("msgbox_text", All)?.GetValue(f) as string;
                        f.DialogResult = result;
                        return;
                    }
                }
            };
            timer.Start();
            return text;
        }
    }
}
