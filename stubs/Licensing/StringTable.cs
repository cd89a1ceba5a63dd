// Stand-in for the hidden string table of the licence layer, whose data is not part of this
// source. It decodes nothing and holds no strings: each look-up answers a stable opaque value made
// from the offset alone, so that distinct offsets give distinct keys.
using System.Globalization;
using System.Reflection;

namespace Resources2
{
    internal static class StringTable
    {
        internal static string UTDkkB5R8(int offset)
        {
            return offset.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The file path of the assembly.
        /// </summary>
        internal static string MpLUk1Ayg(Assembly assembly)
        {
            return assembly.Location;
        }
    }
}
