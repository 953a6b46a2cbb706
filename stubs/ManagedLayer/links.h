// Stand-in for ManagedLayer.dll: pointer fields of the SDK structs that lead to arrays. gen.py finds those whose
// C# comment names the element type ("// GARNEMEX_X[iCount]"); the others are listed here ("char" = a C string).
static const Link LINKS[] = {
    GEN_LINKS
    {"GARNEMEX_Search_IMMsg", "szSendUserID", "char", ""},
    {"GARNEMEX_Search_IMMsg", "szSendDevID", "char", ""},
    {"GARNEMEX_Search_IMMsg", "szRecvUserID", "char", ""},
    {"GARNEMEX_Search_IMMsg", "szRecvDevID", "char", ""},
    {"GARNEMEX_Search_IMMsg", "szConfID", "char", ""},
    {"GARNEMEX_FileTarget", "pPathFileName", "char", ""},
    {"GARNEMEX_File_TransferParam", "pRemoteFilePathName", "char", ""},
    {"GARNEMEX_File_TransferParam", "pLocalFilePathName", "char", ""},
    {"BVMAP_LineControlParam", "spName", "char", ""},
    {"GARNEMEX_PUCFG_IPChannelConfig", "pstIPChannelConnectList", "GARNEMEX_PUCFG_IPChannelInfo", "iIPChannelConnectCount"},
    {"GARNEMEX_PUCFG_IPChannelConfig", "pstIPChannelFindList", "GARNEMEX_PUCFG_IPChannelInfo", "iIPChannelFindCount"},
    {"GARNEMEX_Conf_Info", "pParticipators", "GARNEMEX_Conf_Participator_Info", "iParticipatorCount"},
    {nullptr, nullptr, nullptr, nullptr}};

// Pointer fields whose element struct follows a kind field of the same struct: a link action's payload by iAction,
// as SndCmdEventHandler.ListsAndRegions reads it.
struct Variant { const char* kind; int value; Link link; };
static const Variant VARIANTS[] = {
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_SHOWMSG, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_ShowMsg", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_RECORD, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_PURecord", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_ALERTOUT, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_AlertOut", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_SNAPSHOT, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_Snapshot", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_PTZ, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_PTZ", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_AUDOUT, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_AudioOut", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_SMS, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_SMS", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_EMAIL, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_Email", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_PU_EVENTRECORD, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_EventRecord", ""}},
    {"iAction", GARNEMEX_Event_ActionType::GARNEMEX_EVENTACTION_CU_OPENCHN, {"GARNEMEX_Event_Action", "pAction", "GARNEMEX_Event_Action_OpenDialog", ""}},
    {nullptr, 0, {nullptr, nullptr, nullptr, nullptr}}};
