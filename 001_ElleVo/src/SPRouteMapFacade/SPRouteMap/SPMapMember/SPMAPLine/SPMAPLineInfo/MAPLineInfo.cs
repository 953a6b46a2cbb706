/*
 * Describes a map line for creation, its map handle, ID, name, maximum point count and base
 * attributes, and converts it into the SDK's BVMAP_LineInfo. GetCPtrMapLineInfo copies that
 * structure into unmanaged memory; MAPFoldLine.Init passes it to the SDK's create call and frees
 * it right afterwards. The ID is also what MAPFoldLine equality and MAPLineManagerCmd lookups
 * compare.
 */
using System;

namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo
{
    /// <summary>
    /// 地图线信息
    /// </summary>
    public class MAPLineInfo
    {
        /// <summary>
        ///构造地图线信息
        /// </summary>
        /// <param name="mapHandle">地图句柄</param>
        /// <param name="id">地图线 ID</param>
        /// <param name="name">名称</param>
        /// <param name="maxPointCout">最大点数</param>
        /// <param name="baseAttribute">基本属性</param>
        public MAPLineInfo(IntPtr mapHandle, string id, string name,  int maxPointCout, MAPLineBaseAttribute baseAttribute)
        {
            this.MapHandle = mapHandle;
            this.ID = id;
            this.Name = name;
            this.MaxPointCount = maxPointCout;
            this.BaseAttribute = baseAttribute;
        }


        /// <summary>
        /// 地图句柄
        /// </summary>
        public IntPtr MapHandle
        {
            get;
            set;
        }

        /// <summary>
        /// 地图线 ID
        /// </summary>
        public string ID
        {
            get;
            set;
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        ///最大点数
        /// </summary>
        public int MaxPointCount
        {
            get;
            set;
        }

        /// <summary>
        /// 基本属性
        /// </summary>
        public MAPLineBaseAttribute BaseAttribute
        {
            get;
            set;
        }

        /// <summary>
        /// 转换为C地图线信息
        /// </summary>
        /// <returns></returns>
        public SelraRix.BVMapAdapter.BVMAP_LineInfo GetCMAPLineInfo()
        {
            SelraRix.BVMapAdapter.BVMAP_LineInfo managed2CPTR = new SelraRix.BVMapAdapter.BVMAP_LineInfo();
            managed2CPTR.iMaxPointCount = MaxPointCount;
            // iSize carries the marshalled size of the info structure.
            managed2CPTR.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineInfo));
            // BaseAttribute must not be null, since its options are built here.
            managed2CPTR.szLine = BaseAttribute.GetCMapLineOpetion();
            // pMap is the handle stored at construction; MAPFoldLine.Init also passes a separate
            // map handle to the create call.
            managed2CPTR.pMap = MapHandle;
            managed2CPTR.sID = ID;
            managed2CPTR.sName = Name;
            return managed2CPTR;
        }
        /// <summary>
        /// 获取地图C指针结构体实例
        /// </summary>
        /// <returns></returns>
        public IntPtr GetCPtrMapLineInfo()
        {
            SelraRix.BVMapAdapter.BVMAP_LineInfo managed2CPTR = GetCMAPLineInfo();
            // The returned block belongs to the caller, who must release it with
            // Marshal.FreeHGlobal once the SDK call is done.
            IntPtr result = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineInfo)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(managed2CPTR, result, false);
            return result;
        }
    }
}
