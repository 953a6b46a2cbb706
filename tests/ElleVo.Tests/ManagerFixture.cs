using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ElleVo;
using SelraRix;
using Xunit;

namespace ElleVo.Tests
{
    /// <summary>
    /// One Manager per test run, as Program.Main builds it (GlobalParam can be built only once per process), logged in
    /// to the ManagedLayer stand-in as admin. The stand-in keeps its state under a fresh XDG_DATA_HOME. Message boxes
    /// that a page opens are closed at once and their texts kept in Messages.
    /// </summary>
    public class ManagerFixture : IDisposable
    {
        public readonly ManagerGlobalParam GlobalParam;
        public readonly BVManager MainPage;
        public readonly List<string> Messages = new List<string>();
        /// <summary>Modal windows of these types are left open (a test drives them itself).</summary>
        public readonly HashSet<Type> KeepDialogs = new HashSet<Type>();
        /// <summary>A modal window of such a type is handed once to its handler (which fills and closes it).</summary>
        public readonly Dictionary<Type, Action<Form>> DialogHandlers = new Dictionary<Type, Action<Form>>();
        private readonly System.Windows.Forms.Timer m_dialogCloser;
        private readonly string m_dataDir = Path.Combine(Path.GetTempPath(), "ElleVoTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>The stand-in's data folder of this run (XDG_DATA_HOME): ManagedLayer/server.ini holds its state.</summary>
        public string DataDir
        {
            get { return m_dataDir; }
        }

        /// <summary>The text of the main page's status line.</summary>
        public string Status
        {
            get { return Field<ToolStripStatusLabel>(MainPage, "toolStripStatusLabelInfo").Text; }
        }

        public ManagerFixture()
        {
            Directory.CreateDirectory(m_dataDir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", m_dataDir);
            seedServer();
            GlobalParam = new ManagerGlobalParam();
            SelraRix.GlobalParam.SetInstace(GlobalParam);
            GlobalParam.interfaceToCu = new CuAdapter(GlobalParam);
            GlobalParam.globalPage = new GlobalPage(GlobalParam);
            MainPage = new BVManager(GlobalParam);
            MainPage.Show();
            GlobalParam.loginForm = new FormLogin(GlobalParam);
            m_dialogCloser = new System.Windows.Forms.Timer();
            m_dialogCloser.Interval = 50;
            m_dialogCloser.Tick += closeDialogs;
            m_dialogCloser.Start();

            GlobalParam.config.LoginIp = "127.0.0.1";
            GlobalParam.config.LoginPort = 9701;
            GlobalParam.config.LoginUsrName = "admin";
            GlobalParam.garnemexSession.login("127.0.0.1", 9701, "admin", "admin", null, null);
            Assert.True(WaitFor(() => GlobalParam.garnemexSession.DefaultSession != null
                && GlobalParam.garnemexSession.DefaultSession.puList.Count > 0), "no login");
        }

        /// <summary>
        /// The stand-in starts from its data file plus the devices of SeedDevices.ini, two months of device logins and a
        /// month of operations (written as the stand-in's copy of its state): tests that take a device away (shut down,
        /// deleted) use these, so the others keep theirs.
        /// </summary>
        private void seedServer()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "ManagedLayer", "server.ini")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            string copy = Path.Combine(m_dataDir, "ManagedLayer", "server.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            // PU_0004's logins of January 2024 (local time): 10:00-12:00 on days 1 to 21, and 22:00 on the 22nd to
            // 02:00 on the 23rd
            string logins = "";
            for (int day = 1; day <= 22; day++)
            {
                DateTime on = new DateTime(2024, 1, day, day < 22 ? 10 : 22, 0, 0, DateTimeKind.Local);
                DateTime off = on.AddHours(day < 22 ? 2 : 4);
                logins += string.Format("[GARNEMEX_Search_PULoginLog {0:D6}]\nszPUID=PU_0004\niOnlineTime={1}\niOfflineTime={2}\niDuration={3}\n\n",
                    day, new DateTimeOffset(on).ToUnixTimeSeconds(), new DateTimeOffset(off).ToUnixTimeSeconds(), (int)(off - on).TotalSeconds);
            }
            // February 2024: 513 logins of PU_0004, 20 minutes every 80 minutes from the 1st (18 a day, the last 9 on the
            // 29th), and 257 operations of admin, one an hour
            for (int i = 0; i < 513; i++)
            {
                DateTime on = new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Local).AddMinutes(80 * i);
                logins += string.Format("[GARNEMEX_Search_PULoginLog {0:D6}]\nszPUID=PU_0004\niOnlineTime={1}\niOfflineTime={2}\niDuration=1200\n\n",
                    23 + i, new DateTimeOffset(on).ToUnixTimeSeconds(), new DateTimeOffset(on.AddMinutes(20)).ToUnixTimeSeconds());
            }
            for (int i = 0; i < 257; i++)
            {
                logins += string.Format("[GARNEMEX_Search_OperateLog {0:D6}]\nszSourceID=admin\nszUserName=admin\nszTargetID=PU_0004\niOperateTime={1}\n\n",
                    1 + i, new DateTimeOffset(new DateTime(2024, 2, 1, 0, 0, 0, DateTimeKind.Local).AddHours(i)).ToUnixTimeSeconds());
            }
            File.WriteAllText(copy, File.ReadAllText(Path.Combine(dir, "stubs", "ManagedLayer", "server.ini"))
                + "\n" + File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedDevices.ini")) + "\n" + logins);
        }

        /// <summary>Dialogs handed to a handler: the test drives them (closed here only if still open after 15 s).</summary>
        private readonly Dictionary<Form, DateTime> m_driven = new Dictionary<Form, DateTime>();

        /// <summary>
        /// Looks at the innermost modal window only (its owner waits below it): hands it to its handler, or keeps
        /// its texts and closes it.
        /// </summary>
        private void closeDialogs(object sender, EventArgs e)
        {
            Form top = null;
            foreach (Form form in Application.OpenForms.Cast())
            {
                if (form != MainPage && form.Modal && form.Visible)
                {
                    top = form;
                }
            }
            if (top == null || KeepDialogs.Contains(top.GetType()))
            {
                return;
            }
            DateTime since;
            if (m_driven.TryGetValue(top, out since))
            {
                if (DateTime.Now - since > TimeSpan.FromSeconds(15))
                {
                    m_driven.Remove(top);
                    Messages.Add("(left open) " + allText(top));
                    top.Close();
                }
                return;
            }
            Action<Form> handler;
            if (DialogHandlers.TryGetValue(top.GetType(), out handler))
            {
                DialogHandlers.Remove(top.GetType());
                m_driven[top] = DateTime.Now;
                top.FormClosed += (s, a) => m_driven.Remove((Form)s);
                handler(top);
            }
            else
            {
                Messages.Add(allText(top));
                top.Close();
            }
        }

        private static string allText(Control control)
        {
            string text = control.Text;
            // Mono's MessageBox draws its message: the form keeps it in a field
            FieldInfo message = control.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (message != null)
            {
                text += "|" + message.GetValue(control);
            }
            foreach (Control child in control.Controls)
            {
                text += "|" + allText(child);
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

        /// <summary>A field of the owner's class or of a base class.</summary>
        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }

        /// <summary>Calls a method of the owner's class or of a base class.</summary>
        public static void Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    method.Invoke(owner, args);
                    return;
                }
            }
        }

        /// <summary>A point of the map engine.</summary>
        public static BVMapAdapter.BVMAP_Point MapPoint(double lat, double lng)
        {
            BVMapAdapter.BVMAP_Point point = new BVMapAdapter.BVMAP_Point();
            point.dLat = lat;
            point.dLng = lng;
            return point;
        }

        /// <summary>
        /// An event of the map engine as the stand-in's engine posts it for a click or drag on the map: the data (a
        /// point, or a drag's data) in a BVMAP_Message, handed to send on a thread of its own, as the engine raises its
        /// events, and freed after it; the window's messages are then handled.
        /// </summary>
        public static void MapMessage(object data, Action<IntPtr> send)
        {
            IntPtr pData = Marshal.AllocHGlobal(Marshal.SizeOf(data));
            Marshal.StructureToPtr(data, pData, false);
            BVMapAdapter.BVMAP_Message message = new BVMapAdapter.BVMAP_Message();
            message.iCount = 1;
            message.pData = pData;
            IntPtr pMessage = Marshal.AllocHGlobal(Marshal.SizeOf(message));
            Marshal.StructureToPtr(message, pMessage, false);
            Thread engine = new Thread(() => send(pMessage));
            engine.Start();
            engine.Join();
            Application.DoEvents();
            Marshal.FreeHGlobal(pMessage);
            Marshal.FreeHGlobal(pData);
        }

        public void Dispose()
        {
            m_dialogCloser.Stop();
            // log out and let the stand-in's last answers arrive before the runtime shuts down (a callback from its
            // thread into an unloading runtime kills the test host)
            try
            {
                if (GlobalParam.garnemexSession.DefaultSession != null)
                {
                    GlobalParam.garnemexSession.logout("127.0.0.1", 9701);
                }
            }
            catch (Exception)
            {
            }
            Pump(1500);
            MainPage.Close();
            Pump(300);
            try
            {
                Directory.Delete(m_dataDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    static class FormCollectionExtension
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form form in forms)
            {
                yield return form;
            }
        }
    }

    [CollectionDefinition("Manager")]
    public class ManagerCollection : ICollectionFixture<ManagerFixture>
    {
    }
}
