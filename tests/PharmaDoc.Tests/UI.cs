using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pharma;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PharmaDoc.Tests
{
    /// <summary>
    /// Runs the program's main form as Program does, on a UI thread of its own (Xvfb gives the
    /// display), and answers its modal dialogs, in the order they come, from a timer.
    /// </summary>
    static class UI
    {
        static readonly Queue<Action<Form>> _Answers = new Queue<Action<Form>>();
        static readonly HashSet<Form> _Answered = new HashSet<Form>();

        /// <summary>Folder of the program's data: the lowercased twin of the host's folder.</summary>
        public static string Home => new Telmetec.App.cls_APP("PharmaDoc").Path("");
        public static string Data => Path.Combine(Home, "data");
        public static string Commande => Path.Combine(Data, "commande");

        /// <summary>Empties the data folders and points the ini at this_List.</summary>
        public static void Reset(string this_List)
        {
            foreach (string sDir in new[] { Data, Commande })
            {
                Directory.CreateDirectory(sDir);
                foreach (string sFile in Directory.GetFiles(sDir)) File.Delete(sFile);
            }
            File.Delete(Path.Combine(Home, "PharmaDoc.ini"));
            new Telmetec.Ini.cls_INI(Home, "PharmaDoc.ini").WriteKey("Settings", "File", this_List);
            _Answers.Clear();
        }

        public static Globals.My.cls_Médicaments Med(string this_Nom, bool this_Ordonnance = false, string this_Info = "", string this_Quantité = "")
        {
            return new Globals.My.cls_Médicaments { sID = Guid.NewGuid().ToString("N"), sNom = this_Nom, bOrdonnance = this_Ordonnance, sInfo = this_Info, sQuantité = this_Quantité };
        }

        public static void Write_List(string this_Name, params Globals.My.cls_Médicaments[] this_Items)
        {
            Assert.True(new Telmetec.Bin.cls_BIN(Path.Combine(Data, this_Name + ".dta"), "", true).Save(this_Items.ToList()));
        }

        public static List<Globals.My.cls_Médicaments> Read_List(string this_Name)
        {
            object result;
            Assert.True(new Telmetec.Bin.cls_BIN(Path.Combine(Data, this_Name + ".dta"), "", true).Read(out result));
            return (List<Globals.My.cls_Médicaments>)result;
        }

        /// <summary>Answers the next modal dialog; the answer runs posted to it, outside the timer.</summary>
        public static void Answer(Action<Form> this_Answer) => _Answers.Enqueue(this_Answer);

        /// <summary>Answers the next message box, and gives back its text.</summary>
        public static Func<string> Reply(DialogResult this_Result)
        {
            string sText = null;
            Answer(f => { sText = Message_Text(f); f.DialogResult = this_Result; });
            return () => sText;
        }

        /// <summary>Answers the next input box with this_Value, OK or Cancel.</summary>
        public static void Input(string this_Value, bool this_Ok = true)
        {
            Answer(f => { Get<TextBox>(f).Text = this_Value; f.DialogResult = this_Ok ? DialogResult.OK : DialogResult.Cancel; });
        }

        public static int Unanswered => _Answers.Count;

        static string Message_Text(Form this_Form)
        {
            FieldInfo fi = this_Form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi == null ? this_Form.Text : (string)fi.GetValue(this_Form);
        }

        public static T Get<T>(Control this_Parent, string this_Name = null) where T : Control
        {
            return All(this_Parent).OfType<T>().First(c => this_Name == null || c.Name == this_Name || c.Text == this_Name);
        }

        static IEnumerable<Control> All(Control this_Parent)
        {
            foreach (Control c in this_Parent.Controls)
            {
                yield return c;
                foreach (Control c2 in All(c)) yield return c2;
            }
        }

        /// <summary>A private field of a form, as its Designer names it.</summary>
        public static T Field<T>(object this_Object, string this_Name)
        {
            return (T)this_Object.GetType().GetField(this_Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this_Object);
        }

        public static void Click(Control this_Parent, string this_Name) => Get<Button>(this_Parent, this_Name).PerformClick();

        /// <summary>Raises a protected On... event method, as the user's mouse would.</summary>
        public static void Raise(Control this_Control, string this_Method, EventArgs this_Args)
        {
            this_Control.GetType().GetMethod(this_Method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { this_Args.GetType() }, null).Invoke(this_Control, new object[] { this_Args });
        }

        public static List<Telmetec.xControls.xPanel> Rows => Globals.My.liste_xPanel.ToList();
        public static TextBox Quantity(Telmetec.xControls.xPanel this_Row) => this_Row.Controls.OfType<TextBox>().First();

        static Exception _exError;

        /// <summary>
        /// Shows a new main form and runs this_Script once its first paint has opened the list; the
        /// form is closed after it, as Exit does, unless the script closed it. A dialog that no
        /// answer waits for fails the test.
        /// </summary>
        public static void Run(Action<frm_Main> this_Script)
        {
            _exError = null;
            Thread th = new Thread(() =>
            {
                try { Show_Main(this_Script); }
                catch (Exception ex) { _exError = _exError ?? ex; }
            });
            th.SetApartmentState(ApartmentState.STA);
            th.Start();
            Assert.True(th.Join(120000), "The main form did not close.");
            if (_exError != null) throw new Exception(_exError.Message, _exError);
            Assert.Equal(0, Unanswered);
        }

        static void Show_Main(Action<frm_Main> this_Script)
        {
            frm_Main frm = Globals.My.frmMain = new frm_Main();
            bool bStarted = false;
            int iWaiting = 0;
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer { Interval = 50 };
            tmr.Tick += (s, e) =>
            {
                Form frmDialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != frm && f.Visible && !_Answered.Contains(f));
                if (frmDialog != null)
                {
                    if (_Answers.Count > 0)
                    {
                        _Answered.Add(frmDialog);
                        Action<Form> answer = _Answers.Dequeue();
                        frmDialog.BeginInvoke((MethodInvoker)(() =>
                        {
                            try { answer(frmDialog); }
                            catch (Exception ex) { _exError = _exError ?? ex; frmDialog.Close(); }
                        }));
                    }
                    else if (++iWaiting > 100)
                    {
                        _exError = _exError ?? new Exception("Dialog with no answer: " + frmDialog.Text + " / " + Message_Text(frmDialog));
                        frmDialog.Close();
                    }
                    return;
                }
                iWaiting = 0;
                if (!bStarted && Globals.My.binData != null)
                {
                    bStarted = true;
                    frm.BeginInvoke((MethodInvoker)(() =>
                    {
                        try { this_Script(frm); }
                        catch (Exception ex) { _exError = _exError ?? ex; }
                        if (!frm.IsDisposed) frm.Close();
                    }));
                }
            };
            tmr.Start();
            Application.Run(frm);
            tmr.Dispose();
        }
    }
}
