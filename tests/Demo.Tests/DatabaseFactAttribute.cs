using System.Runtime.InteropServices;
using Xunit;

namespace Demo.Tests
{
    /// <summary>
    /// A test that needs the SQLite database: skipped where the served SQLite native part does not exist.
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public DatabaseFactAttribute()
        {
            if (RuntimeInformation.ProcessArchitecture != Architecture.X64)
            {
                Skip = "The SQLite native part served here exists for x86-64 only; this machine is " + RuntimeInformation.ProcessArchitecture + ".";
            }
        }
    }
}
