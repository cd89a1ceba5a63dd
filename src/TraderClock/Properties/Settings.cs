using System;
using System.IO;

namespace TraderClock.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The user's markets file, in the TraderClock folder under the user's application data.
        /// </summary>
        internal string UserMarketsPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\TraderClock\" + userMarketsFile; }
        }

        /// <summary>
        /// The markets file to read: the user's where it exists, else the default one.
        /// </summary>
        internal string MarketsFile
        {
            get { return File.Exists(UserMarketsPath) ? UserMarketsPath : DefaultMarketsFile; }
        }
    }
}
