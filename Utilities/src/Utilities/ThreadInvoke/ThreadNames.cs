namespace Utilities.ThreadInvoke
{
    /// <summary>
    /// Names of the worker threads that FunctionInvoke starts, as they appear in the trace.
    /// </summary>
    public static class ThreadNames
    {
        public const string Registration = "Registration";
    }
}
