using GARNEMEX;
using ManagedLayer;
using spPlugInterrelate;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using SpProtoBuf;
using System;

namespace spPlugInterrelate_Entity
{
    public class GARNEMEXNru
    {
        public class Todo
        {
            public const int NONE = 0;

            public const int SEARCH = 1;

            public const int UPLOAD = 2;

            public const int DOWNLOAD = 3;
        }
        public int todo;

        public string id;

        public string name;

        public bool onlineStatus;

        public IntPtr ftpHandle = IntPtr.Zero;

        public IntPtr hTransfer = IntPtr.Zero;

        public string currentUploadDir = "";

        public IntPtr hUploadTransfer = IntPtr.Zero;

        public string currentDownFileName;

        public string localSaveFileName;

        public float transPercent = 0;

        //断点续传有关
        public int kbBeforeResume;// 断点续传前KB
        /// <summary>
        /// Only the ID comes from the caller; the handles start as IntPtr.Zero and the percentage
        /// starts at 0.
        /// </summary>
        public GARNEMEXNru(string id)
        {
            this.id = id;
            hTransfer = IntPtr.Zero;
            transPercent = 0;
        }
    }
}
