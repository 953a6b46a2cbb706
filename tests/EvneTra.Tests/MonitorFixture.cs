using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EvneTra;
using SelraRix;
using Xunit;

namespace EvneTra.Tests
{
    /// <summary>
    /// One Monitor per test run, built as Program.Main builds it (GlobalParam can be built only once per process):
    /// the main window, the login window, a failed login with a wrong password, then the login as admin to the
    /// ManagedLayer stand-in, which keeps its state under a fresh XDG_DATA_HOME. Modal windows that a page opens are
    /// closed at once and their texts kept in Messages.
    /// </summary>
    public class MonitorFixture : IDisposable
    {
        public readonly MonitorGlobalParam GlobalParam;
        public readonly FormMonitorMain MainForm;
        public readonly List<string> Messages = new List<string>();
        /// <summary>The login window's message after a login with a wrong password.</summary>
        public readonly string WrongPasswordMessage;
        /// <summary>A modal window of such a type is handed once to its handler (which fills and closes it).</summary>
        public readonly Dictionary<Type, Action<Form>> DialogHandlers = new Dictionary<Type, Action<Form>>();
        private readonly System.Windows.Forms.Timer m_dialogCloser;
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "EvneTraTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>The text of the main window's status line.</summary>
        public string Status
        {
            get { return Field<ToolStripStatusLabel>(MainForm, "toolStripStatusLabelMsg").Text; }
        }

        public MonitorFixture()
        {
            Application.SetCompatibleTextRenderingDefault(false);
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataDir);
            // a second language package beside the program's own SimpChinese.lang (the settings page lists them)
            string languageDir = Path.Combine(GlobalLocalData.AppLocation, "Language");
            Directory.CreateDirectory(languageDir);
            File.WriteAllText(Path.Combine(languageDir, "English.lang"), "[Info]\r\nLanguage=English\r\nLanguageID=102\r\n[MainForm]\r\nbuttonVideoPreview=Live video\r\nbuttonSetting=Settings\r\n", System.Text.Encoding.Unicode);
            GlobalParam = new MonitorGlobalParam();
            SelraRix.GlobalParam.SetInstace(GlobalParam);
            MainForm = new FormMonitorMain(GlobalParam);
            IntPtr handle = MainForm.Handle;
            GlobalParam.loginForm = new FormLogin(GlobalParam);
            GlobalParam.loginForm.Show();
            m_dialogCloser = new System.Windows.Forms.Timer();
            m_dialogCloser.Interval = 50;
            m_dialogCloser.Tick += closeDialogs;
            m_dialogCloser.Start();

            Label message = Field<Label>(GlobalParam.loginForm, "labelMessage");
            login("admin", "wrong");
            Assert.True(WaitFor(() => message.Text != "" && Field<Button>(GlobalParam.loginForm, "buttonLogin").Enabled), "no answer to the wrong login");
            WrongPasswordMessage = message.Text;
            login("admin", "admin");
            Assert.True(WaitFor(() => GlobalParam.garnemexSession.DefaultSession != null
                && GlobalParam.garnemexSession.DefaultSession.puList.Count > 0), "no login");
            GlobalParam.loginForm.Hide();
            MainForm.Show();
            Pump(500);
        }

        private void login(string user, string password)
        {
            Field<TextBox>(GlobalParam.loginForm, "textBoxServerIp").Text = "127.0.0.1";
            Field<TextBox>(GlobalParam.loginForm, "textBoxServerPort").Text = "9701";
            Field<TextBox>(GlobalParam.loginForm, "textBoxUserName").Text = user;
            Field<TextBox>(GlobalParam.loginForm, "textBoxPassword").Text = password;
            Field<Button>(GlobalParam.loginForm, "buttonLogin").PerformClick();
        }

        /// <summary>
        /// Closes every modal window but the main and login windows and keeps the texts of its labels.
        /// </summary>
        private void closeDialogs(object sender, EventArgs e)
        {
            foreach (Form form in OpenForms())
            {
                Action<Form> handler;
                if (form.Modal && DialogHandlers.TryGetValue(form.GetType(), out handler))
                {
                    DialogHandlers.Remove(form.GetType());
                    handler(form);
                }
                else if (form != MainForm && form.Modal)
                {
                    Messages.Add(AllText(form));
                    form.Close();
                }
            }
        }

        public static List<Form> OpenForms()
        {
            List<Form> forms = new List<Form>();
            foreach (Form form in Application.OpenForms)
            {
                forms.Add(form);
            }
            return forms;
        }

        public static string AllText(Control control)
        {
            string text = control.Text;
            foreach (Control child in control.Controls)
            {
                text += "|" + AllText(child);
            }
            return text;
        }

        /// <summary>
        /// Runs the message loop until cond holds (the stand-in answers from its own thread through BeginInvoke).
        /// </summary>
        public bool WaitFor(Func<bool> cond, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (cond())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        public void Pump(int milliseconds = 300)
        {
            WaitFor(() => false, milliseconds);
        }

        /// <summary>
        /// The grid pane that plays the channel of the device, or null.
        /// </summary>
        public VideoDialog PaneOf(string puId, int channel)
        {
            for (int i = 0; i < 64; i++)
            {
                VideoDialog dlg = GlobalParam.monitors.getVideoDialog(i);
                if (dlg == null)
                {
                    break;
                }
                CuDialog.Dialog dialog = GlobalParam.garnemexDialog.getDialog(dlg);
                if (dlg.Used && dialog != null && dialog.channel.parent.id == puId && dialog.channel.channelNo == channel)
                {
                    return dlg;
                }
            }
            return null;
        }

        /// <summary>
        /// The field=value lines of one section of the stand-in's saved state ($XDG_DATA_HOME/ManagedLayer/server.ini).
        /// </summary>
        public string StandInState(string section)
        {
            List<string> sections = StandInSections(section + "]");
            return sections.Count > 0 ? sections[0] : "";
        }

        /// <summary>
        /// The field=value lines of each section of the stand-in's saved state whose name starts with the text given.
        /// </summary>
        public List<string> StandInSections(string namePrefix)
        {
            List<string> sections = new List<string>();
            string file = Path.Combine(DataDir, "ManagedLayer", "server.ini");
            if (!File.Exists(file))
            {
                return sections;
            }
            bool inSection = false;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.StartsWith("["))
                {
                    inSection = line.StartsWith("[" + namePrefix);
                    if (inSection)
                    {
                        sections.Add("");
                    }
                }
                else if (inSection)
                {
                    sections[sections.Count - 1] += line + "\n";
                }
            }
            return sections;
        }

        // the callbacks of other clients' sessions, kept alive; they do nothing
        private static SessionEventHandler.GARNEMEX_Server_OnEvent s_otherOnEvent = delegate { };
        private static SessionEventHandler.GARNEMEX_Cu_OnCommand s_otherOnCommand = delegate { };

        /// <summary>
        /// Logs another client in to the stand-in (a Manager, another Monitor, a phone), as its own SDK session. A test logs it
        /// out when done, so that the server's requests to that user reach the Monitor again.
        /// </summary>
        public IntPtr OtherClient(string clientId, string userAgent, string user, string password)
        {
            GARNEMEX_ServerParam param = OtherClientParam(clientId, userAgent, user, password);
            param.iTimeOut = 10000;
            param.szUkeyID = "";
            param.szUkeyCode = "";
            IntPtr session = IntPtr.Zero;
            Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuLogin(GlobalParam.garnemexSdkHandle, ref session, ref param, s_otherOnEvent, s_otherOnCommand)));
            Pump(500);
            return session;
        }

        /// <summary>
        /// The login parameters of another client of the stand-in, at the address the fixture logs in to.
        /// </summary>
        public static GARNEMEX_ServerParam OtherClientParam(string clientId, string userAgent, string user, string password)
        {
            GARNEMEX_ServerParam param = new GARNEMEX_ServerParam();
            param.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(GARNEMEX_ServerParam));
            param.szClientID = clientId;
            param.szUserAgent = userAgent;
            param.szServerAddr = "127.0.0.1";
            param.iServerPort = 9701;
            param.szUserName = user;
            param.szPassword = password;
            return param;
        }

        /// <summary>The next open/save file dialog answers with this file.</summary>
        public void AnswerFileDialog(string file)
        {
            DialogHandlers[typeof(CommonDialog).GetNestedType("DialogForm", System.Reflection.BindingFlags.NonPublic)] = form =>
            {
                FileDialog dialog = Field<FileDialog>(form, "owner");
                Field<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Field<Button>(dialog, "openSaveButton").PerformClick();
            };
        }

        public void Logout(IntPtr session)
        {
            BVSDKAdapter.ManagedLayer_CuLogout(GlobalParam.garnemexSdkHandle, session);
            Pump(300);
        }

        [System.Runtime.InteropServices.DllImport("libWin32.so")]
        private static extern int mciSendString(string command, System.Text.StringBuilder ret, int retLen, int hwndCallback);

        /// <summary>
        /// Whether the sound device "media" that the Monitor's SoundPlayer plays through holds an opened file (Win32 stand-in).
        /// </summary>
        public static bool SoundOpen()
        {
            return mciSendString("status media mode", new System.Text.StringBuilder(64), 64, 0) == 0;
        }

        /// <summary>
        /// Closes what the sound device holds, so that a test sees only the sounds it causes itself.
        /// </summary>
        public static void CloseSound()
        {
            mciSendString("close all", null, 0, 0);
        }

        /// <summary>
        /// Leaves old bytes in the memory that the next search filter gets, as in a program that has run a while.
        /// </summary>
        public static void UsedFilterMemory()
        {
            int size = Marshal.SizeOf(typeof(BVSearchLogAdapt.GARNEMEX_Search_FileFilter));
            IntPtr used = Marshal.AllocHGlobal(size);
            Marshal.Copy(Enumerable.Repeat((byte)'A', size).ToArray(), 0, used, size);
            Marshal.FreeHGlobal(used);
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == args.Length)
                    {
                        return method.Invoke(owner, args);
                    }
                }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        public void Dispose()
        {
            m_dialogCloser.Stop();
            try
            {
                Directory.Delete(DataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("Monitor")]
    public class MonitorCollection : ICollectionFixture<MonitorFixture>
    {
    }
}
