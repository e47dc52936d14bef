/*
 * Gathers process-wide helpers for a Windows Forms program around one cls_APP object. The
 * constructor captures the product name and version, a base path cut back from the bin\debug or
 * bin\release folder, a user id and the command-line arguments, and most other members only read
 * those fields. CheckEndApp compares an end date with today and can end the process.
 * StartAutomatically and IsAutomaticallyStarted write and read a value under the current user's
 * Run key, and IsAlreadyStarted, KillPreviousApp and DisplayApp act on other processes with this
 * process's name. Restart relaunches the executable with /wait=5, which StartWait reads back
 * through GetParam.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
namespace Telmetec.App
{

    public class cls_APP
    {
        
        const int SW_SHOWMAXIMIZED = 3;  // Afficher la fenêtre au maximum

        /// <summary>
        /// Run key under HKEY_CURRENT_USER; each value in it is a command line Windows starts when
        /// the user logs on.
        /// </summary>
        const string _sRegKey_Run = @"Software\Microsoft\Windows\CurrentVersion\Run";

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);


        /// <summary>
        /// End date as 4, 6 or 8 digits (year, year and month, or year, month and day), kept even
        /// when it is not checked at construction.
        /// </summary>
        private string _sEndApp = "";
        private bool _bAbortApp = false;

        private string _sAppName = "";
        private string _sExe = "";
        private string _sPathApp = "";
        /// <summary>
        /// Maps a name given to AddPath to a folder relative to _sPathApp; Path combines the two on
        /// lookup.
        /// </summary>
        private Dictionary<string, string> _sPathOther;
        private string _sUserName = "";
        private string _sUid = "";

        private string[] _sArgs;
        /// <summary>
        /// Set only by CheckEndApp, so it stays false until that method has run with a non-empty
        /// end date.
        /// </summary>
        private bool _bLockedApp = false;

        private readonly string _sProductVersion = Application.ProductVersion;
        private string _sVersion = "";

        private readonly string _sAssemblyFile = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
        private readonly string _sCopyright = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).LegalCopyright;
        private readonly string _sTrademark = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).LegalTrademarks;
        private readonly string _sCompany = Application.CompanyName;
        private readonly string _sDescription = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileDescription;
        private readonly string _sFramework = RuntimeEnvironment.GetSystemVersion();

        /// <summary>
        /// Captured at construction; DisplayApp uses its name to find the other instances and its
        /// Id to skip this one.
        /// </summary>
        private Process _CurrentProcess = Process.GetCurrentProcess();
        /// <summary>
        /// 1-based number of the screen last passed to UseScreen; it is 1 at start and after a
        /// failed placement.
        /// </summary>
        private int _CurrentScreen = 1;

        /// <summary>
        /// Shared by StartAutomatically and IsAutomaticallyStarted, each of which opens the Run key
        /// into it and closes it before returning.
        /// </summary>
        private RegistryKey _regKey;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="This_Name">Nom de l'application, si Null on prend ceux de Assembly.ProductName</param>
        /// <param name="This_Version">Version de l'application, si Null on prend la Version de Application.ProductVersion</param>
        /// <param name="This_EndApp">Date de fin sur 8 chiffres. Si wTestDate >3000 "99999999" est théoriquement défini. On part du principe que l'application sera définitifement périmée. Pour ne pas l'être à la prochaine modification entre 01 et 29 fevrier en 2100, on compare le jour (jour au lieu de >28)</param>
        /// <param name="This_AbortApp">fin forcée de l'application</param>
        public cls_APP(string This_Name = null, string This_Version = null, string This_EndApp = "", bool This_AbortApp = false)
        {

            _sAppName = This_Name;
            if (string.IsNullOrEmpty(_sAppName))
            {
                _sAppName = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductName;
            }

            if (string.IsNullOrEmpty(This_Version))
            {
                _sVersion = _sProductVersion;
            }
            else
            {
                _sVersion = This_Version;
            }

            // With This_AbortApp the end date is checked at once, so CheckEndApp may show a
            // message and end the process before the rest of the constructor runs. Otherwise the
            // date is only stored, and IsLockedApp stays false until CheckEndApp is called.
            if (This_AbortApp)
            {
                CheckEndApp(This_EndApp, This_AbortApp);
            }
            else
            {
                _sEndApp = This_EndApp;
                _bAbortApp = This_AbortApp;
            }

            _sExe = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileName;
            _sPathApp = Application.StartupPath;
            // Lowercases the path and strips a bin\debug or bin\release part wherever it occurs,
            // then a trailing backslash and a trailing \bin. For example, ...\x\bin\Release
            // becomes ...\x, in lower case.
            _sPathApp = _sPathApp.ToLower().Replace(@"\bin\debug", "");
            _sPathApp = _sPathApp.ToLower().Replace(@"\bin\release", "");
            if (_sPathApp.EndsWith(@"\"))
            {
                _sPathApp = _sPathApp.Substring(0, _sPathApp.Length - @"\".Length);
            }
            if (_sPathApp.ToLower().EndsWith(@"\bin"))
            {
                _sPathApp = _sPathApp.Substring(0, _sPathApp.Length - @"\bin".Length);
            }
            _sPathOther = new Dictionary<string, string>();

            // Needs the USERNAME variable: if it is absent, ToUpper is called on null and the
            // constructor throws.
            _sUserName = Environment.GetEnvironmentVariable("USERNAME").ToUpper();
            // The uid is the upper-cased user name with ADMIN, SUPER and SUP removed, in that
            // order. SUPER has to go before SUP: otherwise SUPERX1 would leave ERX1 instead of X1.
            _sUid = _sUserName.Replace("ADMIN", "");
            _sUid = _sUid.Replace("SUPER", "");
            _sUid = _sUid.Replace("SUP", "");

            // Snapshot of the arguments. Element 0 is the program path, which GetParam also
            // searches and ParamsLine skips.
            _sArgs = Environment.GetCommandLineArgs();
        }



        // ------------------------------
        // S U B   F U N C T I O N S 
        // ------------------------------



        /// <summary>
        /// Pause in milliseconds
        /// </summary>
        /// <param name="MilliSeconds">Millisecondes à attendre</param>
        public void Sleep(int MilliSeconds) {
            Thread.Sleep(MilliSeconds); 
        }

        /// <summary>
        /// Normal mouse shape
        /// </summary>
        public void MouseNormal() {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Busy mouse shape
        /// </summary>
        public void MouseBuzy() { Cursor.Current = Cursors.WaitCursor; }     // Curseur sablier


        /// <summary>
        /// Control if program has expired (local test)
        /// </summary>
        /// <param name="This_EndApp">Date de fin théorique pour tester After the program does not work.</param>
        /// <param name="This_AbortApp">Execution de l'application interdite après This_EndApp</param>
        /// <remarks></remarks>
        public void CheckEndApp(string This_EndApp = "", bool This_AbortApp = true)
        {
            // An empty end date returns at once and leaves the stored date, the abort flag and the
            // lock flag as they were.
            if (string.IsNullOrEmpty(This_EndApp))
                return;

            // This_EndApp is not empty or nothing
            _sEndApp = This_EndApp;
            _bAbortApp = This_AbortApp;


            string wTestDate = "";
            _bLockedApp = false;

            if (!string.IsNullOrEmpty(This_EndApp))
            {
                int v;
                // Builds today's date in the same width as the end date: year (4), year and month
                // (6), or year, month and day (8). Comparing two equal-width digit strings as text
                // then orders them the same way as the dates they stand for.
                switch (_sEndApp.Length)
                {
                    case 4:
                        wTestDate = DateTime.Now.Year.ToString("0000");
                        break;
                    case 6:
                        wTestDate = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00");
                        break;
                    case 8:
                        wTestDate = DateTime.Now.Year.ToString("0000") + DateTime.Now.Month.ToString("00") + DateTime.Now.Day.ToString("00");
                        break;
                    default:
                        // For any other length, a numeric end date is compared against 99999999,
                        // so for example 12345 locks. A non-numeric one leaves wTestDate empty and
                        // never locks.
                        if (int.TryParse(_sEndApp, out v)) // IsNumeric() 
                            wTestDate = "99999999"; // toujours verouillé
                        else
                            wTestDate = "";
                        break;
                }

                if (!string.IsNullOrEmpty(wTestDate))
                {
                    // Locked only when today is strictly later: with an 8-digit end date the
                    // program still runs on that day and locks from the next day on.
                    _bLockedApp = (string.Compare(wTestDate, _sEndApp, true) > 0);
                }

            }

            // first search for immediate abort

            if (!string.IsNullOrEmpty(_sEndApp))
            {
                if (_bLockedApp == true)
                {
                    // The message appears whenever the program is locked, but only with
                    // This_AbortApp does Environment.Exit(0) end the process right after it.
                    MessageBox.Show("Program expired", _sAppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    if (This_AbortApp)
                    {
                        Environment.Exit(0);
                    }
                }
            }
        }

        // Exécute le programme indiqué par le paramètre Command.
        public bool Shell(string this_Command)
        {

            try
            {
                // Starts this_Command with default start settings and no arguments; any exception
                // on start gives false instead of propagating.
                Process myproc = new Process();
                myproc.StartInfo.FileName = this_Command;

                myproc.Start();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Exécute le programme ou le document indiqué par This_Command.
        /// Respecte les associations de documents de Windows, 
        /// y compris le lancement de DOCUMENT .DOC ou .XLS ou .TXT ou .EXE  ou ...
        /// </summary>
        /// <param name="this_Command">Nom de la commande à exécuter</param>
        /// <param name="this_Arguments">Arguments de ligne de commande facultatifs</param>
        /// <param name="this_WorkingDir">Répertoire de travail à utiliser, facultatif</param>
        /// <param name="this_Window"></param>
        /// <param name="this_ShowException"></param>
        /// <param name="this_UseShell"></param>
        /// <returns></returns>
        public Process RunCommand(string this_Command, string this_Arguments = "", string this_WorkingDir = "", ProcessWindowStyle this_Window = ProcessWindowStyle.Normal, bool this_ShowException = true, bool this_UseShell = true)
            {

                Process proc = null;

                try
                {
                    MouseBuzy();

                    // Process.Start can return null without throwing when no new process is
                    // started, for example when the shell hands a document to a program already
                    // running. A null result therefore does not always mean failure.
                    proc = Process.Start(new ProcessStartInfo()
                    {
                        FileName = this_Command,
                        Arguments = this_Arguments,
                        WorkingDirectory = this_WorkingDir,
                        WindowStyle = this_Window,
                        UseShellExecute = this_UseShell
                    });

                    MouseNormal();

                    return proc;
                }
                catch (Exception ex)
                {
                    // Resets the cursor here because the MouseNormal call after Start was skipped.
                    // The exception text is shown only with this_ShowException, and null is
                    // returned either way.
                    Cursor.Current = Cursors.Default;
                    if (this_ShowException)
                    {
                        MessageBox.Show(ex.Message, _sAppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return null;
                }
            } //RunCommand

        /// <summary>
        /// get App Path
        /// </summary>
        /// <param name="this_Name">Default App Path</param>
        /// <returns></returns>
        public string Path(string this_Name = "")
        {
            // An empty name gives the base path, and a name registered with AddPath gives that
            // base path combined with its relative folder. An unknown name gives null.
            if (string.IsNullOrEmpty(this_Name))
            {
                return _sPathApp;
            }

            if (_sPathOther.ContainsKey(this_Name))
            {
                return System.IO.Path.Combine(_sPathApp, _sPathOther[this_Name]);
            }
            return null;
        }


        /// <summary>
        /// Add or replace a named path, relative to the App Path
        /// </summary>
        /// <param name="this_Name">Name of the path</param>
        /// <param name="this_Path">Relative path</param>
        /// <param name="this_CreateDir">If true, create the directory</param>
        public void AddPath(string this_Name, string this_Path, bool this_CreateDir = false)
        {
            // Adding an existing name replaces its path. CreateDirectory also creates missing
            // parent folders and does nothing when the folder already exists.
            if (_sPathOther.ContainsKey(this_Name))
            {
                _sPathOther[this_Name] = this_Path;
            }
            else
            {
                _sPathOther.Add(this_Name, this_Path);
            }
            if (this_CreateDir)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_sPathApp, this_Path));
            }
        }



        /// <summary>
        /// Register for automaticaly startup when Windows
        /// </summary>
        /// <param name="This_Start"></param>
        /// <param name="This_Param"></param>
        /// <returns></returns>
        public bool StartAutomatically(bool This_Start, string This_Param = "")
        {
            string sReturn = "";
            string c = "\"";

            try {
                // Exceptions here and in the blocks below are rethrown as a plain Exception
                // carrying only the message, so the original exception type and stack trace do not
                // reach the caller.
                _regKey = Registry.CurrentUser.OpenSubKey(_sRegKey_Run, true);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            if (This_Start)
            {
                // Returns false without writing anything when the executable file does not exist.
                if (!System.IO.File.Exists(_sExe))
                {
                    if (_regKey != null) _regKey.Close();
                    return false;
                }
                //  Application < _> Startup ------- DEMARRER
                try
                {
                    // The command goes in a local, so _sExe keeps the bare path of the executable.
                    string sCommand = _sExe;
                    if (!string.IsNullOrEmpty(This_Param))
                    {
                        // With a parameter, the path is put in quotes so that spaces stay inside
                        // the executable name: a.exe with /min becomes "a.exe" /min. The value is
                        // named after _sAppName, the same name IsAutomaticallyStarted reads.
                        sCommand = c + _sExe + c + " " + This_Param;
                    }
                    _regKey.SetValue(_sAppName, sCommand);
                    sReturn = _regKey.GetValue(_sAppName).ToString();
                    _regKey.Flush();
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    if (_regKey != null) _regKey.Close();
                }
            }
            else
            {
                // Si la clef existe on la detruit
                try
                {
                    // A missing value reads as "": there is nothing to delete.
                    sReturn = _regKey.GetValue(_sAppName, "").ToString();
                    if (!string.IsNullOrEmpty(sReturn))
                    {
                        _regKey.DeleteValue(_sAppName);
                        _regKey.Flush();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
                finally
                {
                    if (_regKey != null) _regKey.Close();
                }
            }
        }


        /// <summary>
        /// Use this screen and display _Form page
        /// </summary>
        /// <param name="this_Form">Form to display</param>
        /// <param name="this_Screen">Screen N°, 0 is primary screen or overflow</param>
        /// <param name="this_Maximize">If true, Form maximized</param>
        /// <returns>Bool</returns>
        public bool UseScreen(Form this_Form, int this_Screen, bool this_Maximize = false)
        {

            try
            {
                Screen[] MyScreens = Screen.AllScreens;

                // Screen numbers are 1-based: 0 gives index -1, meaning the primary screen, and 2
                // gives MyScreens[1]. A number past the last screen, or below 0, makes the array
                // access throw, and the catch then places the form on the primary screen and
                // returns false.
                int iScreen = this_Screen - 1;
                if (iScreen == -1)
                {
                    if (this_Maximize)
                    {
                        // Maximizing only sizes the form to the working area; the form's
                        // WindowState is left unchanged.
                        this_Form.Width = Screen.PrimaryScreen.WorkingArea.Width;
                        this_Form.Height = Screen.PrimaryScreen.WorkingArea.Height;
                    }
                    // Centers the form at the working-area origin plus half the space left over.
                    // For example, a 1000-pixel-wide area and a 600-pixel-wide form give Left =
                    // area left + 200.
                    this_Form.Top =  Screen.PrimaryScreen.WorkingArea.Top + (Screen.PrimaryScreen.WorkingArea.Height - this_Form.Height) / 2;
                    this_Form.Left = Screen.PrimaryScreen.WorkingArea.Left + (Screen.PrimaryScreen.WorkingArea.Width - this_Form.Width) / 2;
                }
                else
                {
                    if (this_Maximize)
                    {
                        this_Form.Width = MyScreens[iScreen].WorkingArea.Width;
                        this_Form.Height = MyScreens[iScreen].WorkingArea.Height;
                    }
                    if (MyScreens[iScreen].Bounds.X >= 0)
                    {
                        this_Form.Left = MyScreens[iScreen].Bounds.X + (MyScreens[iScreen].WorkingArea.Width - this_Form.Width) / 2;
                    }
                    else
                    {
                        this_Form.Left = (MyScreens[iScreen].Bounds.X - this_Form.Width) / 2;
                    }
                    this_Form.Top = MyScreens[iScreen].Bounds.Y + (MyScreens[iScreen].WorkingArea.Height - this_Form.Height) / 2;
                }
                // Records the number as passed, so 0 is stored as 0 for the primary screen.
                _CurrentScreen = this_Screen;
                return true;
            }
            catch (Exception)
            {
                if (this_Maximize)
                {
                    this_Form.Width = Screen.PrimaryScreen.WorkingArea.Width;
                    this_Form.Height = Screen.PrimaryScreen.WorkingArea.Height;
                }
                this_Form.Top =  Screen.PrimaryScreen.WorkingArea.Top + (Screen.PrimaryScreen.WorkingArea.Height - this_Form.Height) / 2;
                this_Form.Left = Screen.PrimaryScreen.WorkingArea.Left + (Screen.PrimaryScreen.WorkingArea.Width - this_Form.Width) /2;
                _CurrentScreen = 1;
                return false;
            }

        } // UseScreen


        /// <summary>
        /// True if program already Started automatically
        /// </summary>
        /// <returns></returns>
        public bool IsAutomaticallyStarted()
        {
            string sReturn = null;
            string c = "\"";
            int iPos = 0;
            try
            {
                // Opened read-only. A Run key or value that cannot be read throws on the next
                // line, and the catch returns false.
                _regKey = Registry.CurrentUser.OpenSubKey(_sRegKey_Run, false);
                sReturn = _regKey.GetValue(_sAppName).ToString();
                if (string.IsNullOrEmpty(sReturn))
                {
                    return false;
                }

                if (sReturn.Substring(0, 1) == c)
                {
                    // "G:\.........\Antibiotiques.exe" (path between qotes)
                    iPos = sReturn.IndexOf(c, 1);
                    if (iPos > -1)
                    {
                        // Keeps the text between the opening quote and the next quote, so "p" /min
                        // becomes p. Without a closing quote the value is used unchanged.
                        sReturn = sReturn.Substring(1, iPos - 1);
                    }
                }
                // True only when the path read equals the executable path, ignoring case.
                return (string.Compare(sReturn, _sExe, true) == 0);
            }
            catch
            {
                return false;
            }
            finally
            {
                if (_regKey != null) _regKey.Close();
            }
        }


        /// <summary>
        /// True if program already running
        /// </summary>
        /// <returns></returns>
        public bool IsAlreadyStarted()
        {
            try
            {
                // The count includes this process, so more than one process with this name means
                // another instance is running.
                return (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1);
            }
            catch (Exception)
            {
                return false;
            }
        }



        /// <summary>
        /// Kill all previous instance of the App
        /// </summary>
        public void KillPreviousApp()
        {
            Process[] AllProcess = null;

            Process currentProcess = Process.GetCurrentProcess();

            // Kills every process with this process's name except this one. A failure on any of
            // them, such as one that has already exited, is ignored and the loop goes on.
            AllProcess = Process.GetProcessesByName(currentProcess .ProcessName);
            for (int i = AllProcess.Length -1; i >= 0; i += -1)
            {
                // On kill les previous(s) app.
                if (AllProcess[i].Id !=  currentProcess.Id)
                {
                    try
                    {
                       AllProcess[i].Kill();
                       
                    }
                    catch (Exception)
                    {
                        // ignore
                    }
                }
            }
        }   // KillPreviousApp

        public void DisplayApp()
        {
            try
            {
                if (IsAlreadyStarted())
                {
                    // The window shown is the one of the instance already running, not this one's.
                    foreach (Process l_Process in Process.GetProcessesByName(_CurrentProcess.ProcessName))
                    {
                        if (l_Process.Id != _CurrentProcess.Id)
                        {
                            // Shows the other instance's main window maximized, then brings it to
                            // the foreground.
                            ShowWindow(l_Process.MainWindowHandle,SW_SHOWMAXIMIZED);
                            SetForegroundWindow(l_Process.MainWindowHandle);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //ignore
            }
        }

        public string GetParam(string this_ParamName)
        {
            string sReturn = null;

            try
            {
                // Matching is case-insensitive and by prefix, element 0 is searched too, and the
                // first argument that starts with the name wins.
                this_ParamName = this_ParamName.ToUpper();  // Forced to UpperCase
                for (int i = 0; i < _sArgs.Length; i++)
                {
                    if (_sArgs[i].ToUpper().StartsWith(this_ParamName))
                    {
                        sReturn = _sArgs[i];
                        break;
                    }
                }
                if (sReturn != null)
                {
                    // Skips the name plus one more character, the =: /WAIT=5 asked for as /wait
                    // gives 5. An argument equal to the name alone makes Substring throw, and the
                    // catch returns null.
                    sReturn = sReturn.Substring(this_ParamName.Length + 1); // +1 for =
                }
            }
            catch (Exception)
            {
                // ignore
                sReturn = null;
            }

            return sReturn;
        }

        public void StartWait()
        {

            string sTemp = GetParam("/wait");
            if (!string.IsNullOrWhiteSpace(sTemp))
            {
                try
                {

                    // /wait=N pauses for N seconds. A value that int.Parse rejects is ignored, and
                    // without a /wait argument there is no pause.
                    Sleep(int.Parse(sTemp) * 1000);

                }
                catch (Exception)
                {
                    // ignore
                }
            }


        }


        public void Restart()
        {
            // Starts a new copy with /wait=5 before exiting, so a new instance that calls
            // StartWait sleeps 5 seconds while this one closes.
            RunCommand(_sExe, "/wait=5", "", ProcessWindowStyle.Normal, true, true);
            Application.Exit();

        }

        // Properties

#region Properties
        public string Uid
        {
            get {
                return _sUid;
            }
            set
            {
                _sUid = value;
            }
        }
        public string UserName
        {
            get  {
                return _sUserName; 
            }
        }

        public string[] CommandLine
        {
            get {
                // Reads the arguments afresh on each call, unlike the other argument properties,
                // which use the snapshot taken in the constructor.
                return Environment.GetCommandLineArgs();
            }
        }

        public string ParamsLine
        {
            get
            {
                try
                {
                    // Joins every argument after the program path with single spaces and drops the
                    // leading space: app.exe /a b gives /a b. With no arguments, Substring(1) on
                    // an empty string throws and null is returned.
                    string sReturn = "";
                    for (int i = 1; i < _sArgs.Length; i++)
                    {
                        sReturn += (" " + _sArgs[i]);
                    }
                    return sReturn.Substring(1);   // + 1 pour " " à ignorer
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public List<string> Args
        {
            get {
                // Returns a new list on each call, so changing it does not change the stored
                // arguments.
                return new List<string>(_sArgs);
            }
        }

        public List<string> ArgsUpper
        {
            get  {
                
                List<string> sUpper = new List<string>();
                foreach (var args in _sArgs)
                {
                    sUpper.Add(args.ToUpper());
                }
                return sUpper;
            }
        }

        public List<string> ArgsLower
        {
            get   {

                List<string> sLower = new List<string>();
                foreach (var args in _sArgs)
                {
                    sLower.Add(args.ToLower());
                }
                return sLower;
            }
        }


        public bool IsLockedApp
        {
            get {
                // Reflects the last CheckEndApp run, and is false if that method never ran with an
                // end date.
                return _bLockedApp;
            }
        }

        public string Name
        {
            get
            {
                return _sAppName;
            }
        }

        public string Exe
        {
            get {
                return _sExe;
            }
        }

        public string EndDate
        {
            get {
                return _sEndApp;
            }
        }

        public string ProductVersion
        {
            get {
                return _sProductVersion;
            }
        }

        /// <summary>
        /// Assemby Version. Same as Version of Informations Version, Informations Version ismodify by Version.Increment
        /// </summary>
        public string AssemblyFile
        {
            get {
                return _sAssemblyFile;
            }
        }


        /// <summary>
        /// Current version of the App. Otherwise is Assembly.Version
        /// </summary>
        public string Version
        {
            // The version given to the constructor, or ProductVersion when none was given.
            get { return _sVersion; }
        }

        public string Copyright
        {
            get
            {
                return _sCopyright;
            }
        }

        public string Company
        {
            get
            {
                return _sCompany;

            }
        }

        public string Description
        {
            get
            {
                return _sDescription;
            }
        }

        public string Framework
        {
            get
            {
                return _sFramework;
            }
        }

        public int CurrentScreen
        {
            get
            {
                return _CurrentScreen;
            }
        }

#endregion  // Properties

    }   // CLASS APP

}   // NAMESPACE
