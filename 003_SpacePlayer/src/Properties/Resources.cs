using System.Drawing;

namespace SpacePlayer.Properties
{
    /// <summary>
    /// Resources of the player. The icon art is missing: Player.ico is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Icon Player
        {
            get { return new Icon(typeof(Resources).Assembly.GetManifestResourceStream("SpacePlayer.Player.ico")); }
        }
    }
}
