// Stand-in for the licence layer's hidden type-handle table: it resolves the metadata token in
// this module.
using System;

namespace TypeHandles
{
    internal static class HandleProvider
    {
        internal static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
        {
            return typeof(HandleProvider).Module.ResolveType(token).TypeHandle;
        }
    }
}
