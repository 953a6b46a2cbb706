/*
 * Severity levels spaced 25 apart, from INFO at 0 to FATAL at 100.
 */
namespace LogUtility
{
    internal enum LogLevel
    {
        INFO = 0,
        DEBUG = 25,
        EXCEPTION = 50,
        ERROR = 75,
        FATAL = 100,
    }
}
