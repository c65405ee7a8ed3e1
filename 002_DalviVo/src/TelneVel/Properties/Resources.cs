// Properties/loading.gif, embedded here, is a blank placeholder for the loading picture.
using System.Drawing;

namespace TelneVel.Properties
{
    /// <summary>
    /// Pictures embedded in the program.
    /// </summary>
    internal static class Resources
    {
        internal static Image loading_gif
        {
            get { return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("TelneVel.Properties.loading.gif")); }
        }
    }
}
