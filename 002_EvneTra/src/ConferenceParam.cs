namespace EvneTra
{
    /// <summary>
    /// The two parts of the conference page's right side: the chat (info, messages and send box)
    /// and the function bar above it.
    /// </summary>
    public class ConferenceParam
    {
        public ConferenceChatDialog m_chatDialog;
        public ConferenceDialogFunctions m_functions;

        public ConferenceParam(ConferenceChatDialog chatDialog, ConferenceDialogFunctions functions)
        {
            m_chatDialog = chatDialog;
            m_functions = functions;
        }
    }
}
