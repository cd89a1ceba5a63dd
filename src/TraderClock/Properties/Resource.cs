using System.Drawing;

namespace TraderClock.Properties
{
    /// <summary>
    /// The program's embedded resources.
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// The tray icon. Its art is missing: TraderClock.ico is a blank placeholder.
        /// </summary>
        internal static Icon TraderClock
        {
            get { return new Icon(typeof(Resource).Assembly.GetManifestResourceStream("TraderClock.Properties.TraderClock.ico")); }
        }
    }
}
