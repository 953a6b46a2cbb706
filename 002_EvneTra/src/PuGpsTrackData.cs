namespace EvneTra
{
    //用于记录全量设备的显示GPS和显示轨迹和记录轨迹的状态
    class PuGpsTrackData
    {
        /// <summary>
        /// 设备ID，唯一
        /// </summary>
        public string PuId { get; set; }
        /// <summary>
        /// 是否显示Gps,
        /// </summary>
        public bool IsShowGps { get; set; }
        /// <summary>
        /// 是否显示轨迹，表示
        /// </summary>
        public bool IsShowTrack { get; set; }
        /// <summary>
        /// 是否记录Gps数据，显示的状态，如果为false，会执行停止记录数据的命令(and 停止显示轨迹）
        /// </summary>
        public bool IsRecordGps { get; set; }
    }
}
