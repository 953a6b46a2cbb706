using System;
using System.Threading;
using SelraRix;

namespace EvneTra.Tests
{
    /// <summary>
    /// The program OtherProgram starts (EvneTra.Tests.exe user password clientId): another user's client logged in to
    /// the stand-in through the SDK, as ConferenceOtherClient is. Each line of its input is a step: "text target words",
    /// "create name member" (a conference with that member; it prints the conference's id), "start conferenceId". It
    /// prints the sub-method of each command the server sends it; it ends with its input or when it is killed.
    /// </summary>
    public static class OtherProgramMain
    {
        public static int Main(string[] args)
        {
            IntPtr sdk = IntPtr.Zero;
            BVSDKAdapter.ManagedLayer_CuInit(ref sdk);
            ConferenceOtherClient client = new ConferenceOtherClient(sdk, args[0], args[1], args[2], "OtherProgram");
            Console.WriteLine("online");
            new Thread(() =>
            {
                while (true)
                {
                    int sub;
                    while (client.Commands.TryDequeue(out sub))
                    {
                        Console.WriteLine(sub);
                    }
                    Thread.Sleep(50);
                }
            }) { IsBackground = true }.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] step = line.Split(new[] { ' ' }, 3);
                if (step[0] == "text")
                {
                    client.SendText(step[1], step[2]);
                }
                else if (step[0] == "create")
                {
                    string confId = client.CreateConference(step[1], "");
                    client.Invite(confId, step[2]);
                    Console.WriteLine(confId);
                }
                else if (step[0] == "start")
                {
                    client.Start(step[1]);
                }
            }
            return 0;
        }
    }
}
