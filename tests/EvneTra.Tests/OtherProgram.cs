using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace EvneTra.Tests
{
    /// <summary>
    /// Another program on this machine that uses the ManagedLayer stand-in, in its own process, as a second Monitor (or
    /// a device) is: EvneTra.Tests.exe logged in as a ConferenceOtherClient (OtherProgramMain), or the stand-in's device
    /// command puevent.py. Both inherit the test run's data folder (XDG_DATA_HOME), so they meet its server.
    /// </summary>
    public class OtherProgram : IDisposable
    {
        private readonly Process m_process;
        private readonly List<string> m_lines = new List<string>();

        /// <summary>
        /// Starts the client program logged in as user from clientId. Each Send is one step of it; it prints "online",
        /// the conference ids it creates and the sub-method of each command the server sends it.
        /// </summary>
        public OtherProgram(string user, string password, string clientId)
            : this("mono", Quote(Path.Combine(AppDomain.CurrentDomain.BaseDirectory.Replace("ElleVo.Tests", "EvneTra.Tests"), "EvneTra.Tests.exe")) + " " + user + " " + password + " " + clientId)
        {
        }

        private OtherProgram(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            m_process = Process.Start(start);
            m_process.OutputDataReceived += (sender, e) =>
            {
                lock (m_lines)
                {
                    m_lines.Add(e.Data);
                }
            };
            m_process.BeginOutputReadLine();
        }

        /// <summary>
        /// A device of the stand-in's data asks its server (stubs/ManagedLayer/puevent.py: "alarm" or "video", and the
        /// input or channel); true when the command has run.
        /// </summary>
        public static bool Device(string puId, string request, int index)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "ManagedLayer", "puevent.py")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            using (OtherProgram device = new OtherProgram("python3", Quote(Path.Combine(dir, "stubs", "ManagedLayer", "puevent.py")) + " " + puId + " " + request + " " + index))
            {
                return device.m_process.WaitForExit(10000) && device.m_process.ExitCode == 0;
            }
        }

        private static string Quote(string path)
        {
            return "\"" + path + "\"";
        }

        public void Send(string line)
        {
            m_process.StandardInput.WriteLine(line);
            m_process.StandardInput.Flush();
        }

        /// <summary>The first line printed that starts with the text given, or null.</summary>
        public string Printed(string start)
        {
            lock (m_lines)
            {
                return m_lines.FirstOrDefault(l => l != null && l.StartsWith(start));
            }
        }

        /// <summary>Ends the program at once (no logout), as a program that is killed or crashes.</summary>
        public void Dispose()
        {
            if (!m_process.HasExited)
            {
                m_process.Kill();
            }
            m_process.WaitForExit();
        }
    }
}
