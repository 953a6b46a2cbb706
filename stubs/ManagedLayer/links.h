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
