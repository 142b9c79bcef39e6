using System;
using System.Runtime.InteropServices;

namespace AcuVis2
{
    [Flags]
    public enum EXECUTION_STATE : uint
    {
        ES_AWAYMODE_REQUIRED = 0x00000040,
        ES_CONTINUOUS = 0x80000000,
        ES_DISPLAY_REQUIRED = 0x00000002,
        ES_SYSTEM_REQUIRED = 0x00000001
    }

    /// <summary>
    /// Keeps the display awake while the full-screen dials show. Under Mono the program's .config maps this
    /// kernel32 entry to a native function that returns non-zero (see App.config).
    /// </summary>
    public static class SleepUtil
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
    }
}
