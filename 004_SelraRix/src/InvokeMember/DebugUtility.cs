namespace DebugException
{
    /// <summary>
    /// Debug messages of the reflection and plug-in helpers; they go to the log at level DEBUG.
    /// </summary>
    public static class DebugUtility
    {
        public static void Debug(string message)
        {
            LogUtility.Logger.Debug(message);
        }
    }
}
