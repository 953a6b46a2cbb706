using System.Drawing;

namespace SpaceSkinUI
{
    /// <summary>
    /// Images of the play controls. The art is missing: every image is its own copy of the blank
    /// placeholder (the player icon), so that the form can tell them apart by reference.
    /// </summary>
    public static class SkinUIResources
    {
        private static Image mBlank()
        {
            using (Icon icon = new Icon(typeof(SkinUIResources).Assembly.GetManifestResourceStream("SpacePlayer.Player.ico")))
            {
                return icon.ToBitmap();
            }
        }

        public static class PlayCtrl
        {
            public static class Play
            {
                public static readonly Image Normal = mBlank();
            }

            public static class Pause
            {
                public static readonly Image Normal = mBlank();
            }

            public static class Volume
            {
                public static readonly Image NoNormal = mBlank();
                public static readonly Image ZeroNormal = mBlank();
                public static readonly Image OneNormal = mBlank();
                public static readonly Image TwoNormal = mBlank();
                public static readonly Image ThreeNormal = mBlank();
            }
        }
    }
}
