// Stand-in for Ixvera.Proglibs.Dus, the diagnostics library that src/ calls: only the members src/ uses.
using System;

namespace Ixvera.Proglibs.Dus
{
    /// <summary>A failed Assert and every Fatal throw an exception carrying the message.</summary>
    public static class Dus
    {
        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Fatal(message);
            }
        }

        public static void Assert(bool condition, string message, string module, string file, int line, string function)
        {
            Assert(condition, message);
        }

        public static void Fatal(string message)
        {
            throw new InvalidOperationException(message);
        }

        public static void Fatal(string message, string module, string file, int line, string function)
        {
            Fatal(message);
        }
    }
}
