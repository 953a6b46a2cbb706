using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SelraRix.Tests
{
    // The jobs that run through the native SDK and its server, here the stand-in of stubs/ManagedLayer with its data
    // file stubs/ManagedLayer/server.ini: the client is set up as a program sets it up (GlobalParam, the SDK init and
    // the registered callbacks, a FormMain window with its message loop, the login window) and logs in through
    // CuSession.login. Answers arrive from the stand-in's thread and run on the window's thread.
    [CollectionDefinition("SDK stand-in")]
    public class SdkStandInCollection : ICollectionFixture<SdkStandInClient>
    {
    }

    public class SdkStandInClient : IDisposable
    {
        public class Interface : CuToInterface
        {
            public int LoginOk, LoginFailed, PuListFinished, DeviceInfos;
            public List<string> Messages = new List<string>();

            private readonly GlobalParam m_global;

            public Interface(GlobalParam global) : base(global, null, null)
            {
                m_global = global;
            }

            // as the programs' adapters do: the login window learns the outcome
            public override void onSessionLoginOk(CuSession.Session session) { m_global.loginForm.loginOk(); LoginOk++; }
            public override void onSessionLoginFailed(bool bRelogin) { m_global.loginForm.loginFailed(); LoginFailed++; }
            public override void onGetPuListFinish(CuSession.Session session) { PuListFinished++; }
            public override void onGetPuDeviceInfo(CuSession.Pu pu) { DeviceInfos++; }
            public override void showMessageBox(Event.EventRecord record, SHOW_MSG_TYPE type) { lock (Messages) Messages.Add(record.message); }
        }

        public readonly string Dir = Path.Combine(Path.GetTempPath(), "SelraRixSdk_" + Guid.NewGuid().ToString("N"));
        public GlobalParam Global;
        public Interface Ui;
        private readonly Thread m_uiThread;

        public SdkStandInClient()
        {
            // the client's per-user folder and the server's copy of its state go to a folder of this run
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Dir);
            // a config.ini and the language file it names, as an installed client has them
            string configDir = Path.Combine(Dir, BVSDKAdapter.PRODUCT_NAME);
            Directory.CreateDirectory(configDir);
            File.WriteAllText(Path.Combine(configDir, "config.ini"), "[cu_config]\r\nlanguage=English.lang\r\n", System.Text.Encoding.Unicode);
            Directory.CreateDirectory(Path.Combine(GlobalLocalData.AppLocation, "Language"));
            File.WriteAllText(Path.Combine(GlobalLocalData.AppLocation, "Language", "English.lang"), "[FormLogin]\r\nbuttonLogin.Ct=Log in\r\n", System.Text.Encoding.Unicode);

            ManualResetEvent ready = new ManualResetEvent(false);
            Exception failed = null;
            m_uiThread = new Thread(() =>
            {
                try
                {
                Global = new GlobalParam(GlobalParam.ComponentType.Manager);
                GlobalParam.SetInstace(Global);
                Ui = new Interface(Global);
                Global.cuToInterface = Ui;
                Global.mainForm = new FormMain();
                Global.loginForm = new FormLogin(Global);
                IntPtr handle = Global.mainForm.Handle;
                }
                catch (Exception e)
                {
                    failed = e;
                }
                ready.Set();
                if (failed == null)
                {
                    Application.Run();
                }
            });
            m_uiThread.SetApartmentState(ApartmentState.STA);
            m_uiThread.IsBackground = true;
            m_uiThread.Start();
            ready.WaitOne();
            if (failed != null)
            {
                throw new Exception("client setup failed", failed);
            }
        }

        // runs on the window's thread, as the program's own calls do
        public T OnUi<T>(Func<T> f)
        {
            return (T)Global.mainForm.Invoke(f);
        }

        public void OnUi(Action f)
        {
            Global.mainForm.Invoke(f);
        }

        public static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(15);
            while (!done() && DateTime.Now < end)
            {
                Thread.Sleep(20);
            }
            Assert.True(done(), "no answer from the SDK stand-in");
        }

        public void Login(string user, string password)
        {
            OnUi(() => Global.garnemexSession.login("127.0.0.1", 9701, user, password, "", ""));
        }

        public void Logout()
        {
            OnUi(() => Global.garnemexSession.logout("127.0.0.1", 9701));
        }

        public void Dispose()
        {
            OnUi(() =>
            {
                Global.Dispose();
                Application.ExitThread();
            });
            m_uiThread.Join(5000);
            try
            {
                Directory.Delete(Dir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [Collection("SDK stand-in")]
    public class SdkStandInTests
    {
        private readonly SdkStandInClient m_client;

        public SdkStandInTests(SdkStandInClient client)
        {
            m_client = client;
        }

        // Login, then the device list as the Monitor asks for it (CuSession.getPuList through the command queue):
        // the devices, channels and online states of the data file.
        [Fact]
        public void LoginGivesTheDeviceListOfTheServer()
        {
            SdkStandInClient.Interface ui = m_client.Ui;
            int ok = ui.LoginOk, lists = ui.PuListFinished;
            m_client.Login("admin", "admin");
            SdkStandInClient.WaitFor(() => ui.LoginOk > ok);
            CuSession session = m_client.Global.garnemexSession;
            Assert.True(session.DefaultSession.status);
            Assert.StartsWith("SelraRix CMS (stand-in)", session.DefaultSession.Alias);

            m_client.OnUi(() =>
            {
                NetworkCmdSend.NetCommand cmd = new NetworkCmdSend.NetCommand();
                cmd.commandData = session.DefaultSession;
                cmd.commandType = BVSDKAdapter.GARNEMEX_SUBMETHOD_CUGET_PUINFO_LIST;
                cmd.commandOper = NetworkCmdSend.NetCommand.CMD_OPER_QUERY;
                cmd.sendFunction = session.getPuList;
                m_client.Global.netCmdSender.sendCmdImmediate(cmd);
            });
            SdkStandInClient.WaitFor(() => ui.PuListFinished > lists);

            List<string> ids = m_client.OnUi(() =>
            {
                List<string> list = new List<string>();
                foreach (CuSession.Pu pu in session.PuList)
                {
                    list.Add(pu.id + " " + pu.Name + " " + pu.onlineStatus + " " + pu.channel.deviceInfo.Count + "/" + pu.serialInfo.deviceInfo.Count);
                }
                return list;
            });
            Assert.Equal(new[] { "PU_0001 Gate camera True 2/1", "PU_0002 Patrol car True 3/0", "PU_0003 Warehouse False 1/0" }, ids);
            m_client.Logout();
        }

        // A wrong password is refused by the server: the session reports the login failure with its reason.
        [Fact]
        public void WrongPasswordGivesTheLoginFailure()
        {
            SdkStandInClient.Interface ui = m_client.Ui;
            int failed = ui.LoginFailed, ok = ui.LoginOk;
            m_client.Login("admin", "not-the-password");
            SdkStandInClient.WaitFor(() => ui.LoginFailed > failed);
            Assert.Equal(ok, ui.LoginOk);
            Assert.False(m_client.Global.garnemexSession.DefaultSession.status);
            string reason = BVSDKAdapter.ConvertResultToString((int)spPlugInterrelate_Cmd.ResultValue.GARNEMEX_RESULT_E_AUTHORIZE_FAILED, BVSDKAdapter.EScenes.COMMON);
            lock (ui.Messages)
            {
                Assert.Contains(ui.Messages, m => m.Contains(reason));
            }
        }

        // A wrong server address typed into the login window ends in the login failure with the inputs
        // enabled again; the right address typed next logs in.
        [Fact]
        public void WrongServerAddressFailsAndTheRightOneLogsIn()
        {
            SdkStandInClient.Interface ui = m_client.Ui;
            FormLogin form = m_client.Global.loginForm;
            Func<string, object> field = name => typeof(FormLogin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Action<string> login = address => m_client.OnUi(() =>
            {
                ((TextBox)field("textBoxServerIp")).Text = address;
                ((TextBox)field("textBoxServerPort")).Text = "9701";
                ((TextBox)field("textBoxUserName")).Text = "operator";
                ((TextBox)field("textBoxPassword")).Text = "operator";
                typeof(FormLogin).GetMethod("buttonLogin_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            });
            int failed = ui.LoginFailed, ok = ui.LoginOk;
            login("127.0.0.2");
            SdkStandInClient.WaitFor(() => ui.LoginFailed > failed);
            Assert.Equal("登录失败", m_client.OnUi(() => ((Label)field("labelMessage")).Text));
            Assert.True(m_client.OnUi(() => ((Button)field("buttonLogin")).Enabled && ((TextBox)field("textBoxServerIp")).Enabled));
            login("127.0.0.1");
            SdkStandInClient.WaitFor(() => ui.LoginOk > ok);
            m_client.Logout();
        }

        // A device's config set as the Manager sets it (CuSetPuDeviceInfo with the struct as user data) is what the
        // next read (CuSession.getPuDeviceInfo) returns, also fields the set result itself does not carry.
        [Fact]
        public void DeviceConfigReadAfterSetReturnsTheNewValue()
        {
            SdkStandInClient.Interface ui = m_client.Ui;
            int ok = ui.LoginOk, lists = ui.PuListFinished;
            m_client.Login("admin", "admin");
            SdkStandInClient.WaitFor(() => ui.LoginOk > ok);
            CuSession session = m_client.Global.garnemexSession;
            m_client.OnUi(() => session.getPuList(new NetworkCmdSend.NetCommand { commandData = session.DefaultSession }));
            SdkStandInClient.WaitFor(() => ui.PuListFinished > lists);
            CuSession.Pu pu = m_client.OnUi(() => session.getPu(session.DefaultSession.session, "PU_0003"));

            int infos = ui.DeviceInfos;
            m_client.OnUi(() =>
            {
                GARNEMEX_PUCFG_DeviceInfo info = new GARNEMEX_PUCFG_DeviceInfo();
                info.szID = "PU_0003";
                info.szName = "Warehouse";
                info.szManufacturer = "Acme";
                info.iLanguage = new int[4];
                IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_DeviceInfo)));
                Marshal.StructureToPtr(info, data, false);
                Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_CuSetPuDeviceInfo(m_client.Global.garnemexSdkHandle,
                    session.DefaultSession.session, System.Text.Encoding.UTF8.GetBytes(pu.id), data)));
            });
            SdkStandInClient.WaitFor(() => ui.DeviceInfos > infos);
            Assert.NotEqual("Acme", pu.manufacturerName);

            m_client.OnUi(() => session.getPuDeviceInfo(new NetworkCmdSend.NetCommand { commandData = pu }));
            SdkStandInClient.WaitFor(() => pu.manufacturerName == "Acme");
            m_client.Logout();
        }
        // A device group that the server moves (its changed parent in the group info that comes back) stands once in
        // the tree: moved from the top level under a known group it leaves the top level, moved from there under a
        // group this client does not know it goes back to the top level, as a new group with an unknown parent does.
        [Fact]
        public void DeviceGroupMovedByTheServerStandsOnceInTheTree()
        {
            SdkStandInClient.Interface ui = m_client.Ui;
            int ok = ui.LoginOk;
            m_client.Login("admin", "admin");
            SdkStandInClient.WaitFor(() => ui.LoginOk > ok);
            RemotePuGroup groups = m_client.Global.remotePuGroup;
            m_client.OnUi(() => groups.getGroupList());
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => groups.getGroup("GRP_0001") != null));
            m_client.OnUi(() => groups.addGroup("GRP_T1", "Moved group", "", "", new System.Collections.ArrayList()));
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => groups.getGroup("GRP_T1") != null));
            RemotePuGroup.Group moved = m_client.OnUi(() => groups.getGroup("GRP_T1"));
            RemotePuGroup.Group north = m_client.OnUi(() => groups.getGroup("GRP_0001"));
            Assert.Contains(moved, m_client.OnUi(() => groups.GroupList.ToArray()));

            Action<string> moveUnder = parent => m_client.OnUi(() =>
            {
                GARNEMEX_PUCFG_GroupInfo info = new GARNEMEX_PUCFG_GroupInfo();
                info.szID = "GRP_T1";
                info.szName = "Moved group";
                info.szParentID = parent;
                info.pPU = Marshal.AllocHGlobal(0);
                IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GARNEMEX_PUCFG_GroupInfo)));
                Marshal.StructureToPtr(info, data, false);
                Assert.True(BVSDKAdapter.SUCCEEDED(BVSDKAdapter.ManagedLayer_RemotePuGroupMod(m_client.Global.garnemexSdkHandle,
                    m_client.Global.garnemexSession.DefaultSession.session, data)));
            });
            moveUnder("GRP_0001");
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => moved.parent == north));
            Assert.Contains(moved, m_client.OnUi(() => north.childGroupList.ToArray()));
            Assert.DoesNotContain(moved, m_client.OnUi(() => groups.GroupList.ToArray()));

            moveUnder("GRP_UNKNOWN");
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => moved.parent == null));
            Assert.DoesNotContain(moved, m_client.OnUi(() => north.childGroupList.ToArray()));
            Assert.Contains(moved, m_client.OnUi(() => groups.GroupList.ToArray()));
            Assert.Same(moved, m_client.OnUi(() => groups.getGroup("GRP_T1")));

            m_client.OnUi(() => groups.delGroup("GRP_T1"));
            SdkStandInClient.WaitFor(() => m_client.OnUi(() => groups.getGroup("GRP_T1") == null));
            m_client.Logout();
        }
    }
}
