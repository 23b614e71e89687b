/*
 * Flag values for SetThreadExecutionState, meant to be combined with bitwise OR.
 */
namespace Utilities.Win32.Enums
{
    /// <summary>EXECUTION_STATE flags for SetThreadExecutionState</summary>
    public enum Execution_state: uint
    {
        ES_SYSTEM_REQUIRED = 0x00000001,
        ES_AWAYMODE_REQUIRED = 0x00000040,
        /// <summary>
        /// Only the top bit is set, so ES_CONTINUOUS | ES_SYSTEM_REQUIRED is 0x80000001.
        /// </summary>
        ES_CONTINUOUS = 0x80000000,
        ES_DISPLAY_REQUIRED = 0x00000002,
    };
}
