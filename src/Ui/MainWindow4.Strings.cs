// The program keeps its own strings hidden in a table that this source does not hold; they are
// not decoded here. These accessors are a stand-in: each returns its key's own number as
// invariant text, and the resource handler serves no hidden resource.
using System;
using System.Globalization;
using System.Reflection;

namespace Ui
{
    public partial class MainWindow4
    {
        internal static bool TablesLoaded;

        public static string DecodeString(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        public static string LookupString(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        public static string LoadCachedString(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }

        internal static void Initialize()
        {
            RegisterResourceResolver();
        }

        internal static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            return null;
        }
    }
}
