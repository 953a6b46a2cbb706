namespace GARNEMEX.Search
{
    /// <summary>
    /// Kind of a search (SearchInfo.iType): 1 recorded files, 6 the device list
    /// (CuSearchPUList.SEARCH_TYPE_PULIST).
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Search_Type")]
    public enum Search_Type
    {
        [global::ProtoBuf.ProtoEnum(Name = @"SEARCH_TYPE_FILE", Value = 1)]
        SEARCH_TYPE_FILE = 1,
    }
}
