namespace spPlugInterrelate_Event
{
    /// <summary>
    /// Who gets an event: every registered plug-in, or only the one whose ID hash code is in the
    /// event arguments (the user data of its request).
    /// </summary>
    public enum TouchListenerMode
    {
        EveryOne,
        PlugInfoIDHashCode,
    }

    /// <summary>Server events of a session (the event code of GARNEMEX_Server_OnEvent).</summary>
    public enum SessionEvent
    {
        GARNEMEX_SESSION_EVENT_LOGIN = 1,
        GARNEMEX_SESSION_EVENT_LOGOUT = 2,
    }
}
