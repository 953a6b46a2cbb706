using System;
using System.Windows.Forms;

namespace SpacePlayer
{
    static class Program
    {
        /// <summary>
        /// Player.exe ["file"]: opens the player window and plays the file given on the command
        /// line (the Monitor starts it so for a local recording); with none it opens empty.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FormPlayer form = new FormPlayer();
            if (args.Length > 0)
            {
                form.StartOpenFileName = args[0];
            }
            Application.Run(form);
        }
    }
}
