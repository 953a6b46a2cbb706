/*
 * Wraps one polyline created in the native map SDK. The constructor marshals the line info and
 * parameters into unmanaged memory, asks the SDK to create the line, and keeps the returned
 * handle; IsCreateLineSuss tells callers whether that worked. AddPoint sends an update holding
 * only the new point and, after success, records it in Param.Points so the managed list follows
 * what was sent. Equality is by line ID, which MAPLineManagerCmd relies on.
 */
using SelraRix;
using SPDebugFacade;
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine.SPMAPLineInfo;
using System;
using System.Runtime.InteropServices;

namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine
{
    /// <summary>
    /// 地图线
    /// </summary>
    public class MAPFoldLine
    {
        private bool _isCreateLineSuss;

        /// <summary>
        /// 地图线
        /// </summary>
        /// <param name="info">地图线信息</param>
        /// <param name="param">地图线参数</param>
        public MAPFoldLine(MAPLineInfo info, MAPLineParam param)
        {
            // Info and Param are assigned first because Init reads both to build the native
            // structures.
            Info = info;
            Param = param;
            if (!Init())
            {
                _isCreateLineSuss = false;
                return;
            }

            _isCreateLineSuss = true;
        }

        /// <summary>
        /// 创建线成功
        /// </summary>
        public bool IsCreateLineSuss
        {
            get
            {
                return _isCreateLineSuss;
            }
        }

        private bool Init()
        {
            //获取地图线参数
            IntPtr ptrInfo = Info.GetCPtrMapLineInfo();
            //获取地图线系那个
            IntPtr ptrParam = Param.GetCPtrMapLineParam();

            IntPtr lineHandle = IntPtr.Zero;
            // lineHandle is filled by the SDK through ref and is only kept when the call succeeds.
            int result = BVMapAdapter.ManagedLayer_BVMapCreateLine(MAPSDKHandle.GetMapHandle(), ref lineHandle, ptrInfo, ptrParam);
            //释放参数
            Marshal.FreeHGlobal(ptrInfo);
            // Both blocks are freed right after the call whatever the result, since they are only
            // needed for the call itself.
            Marshal.FreeHGlobal(ptrParam);
    
            //创建地图线SDK
            if (BVSDKAdapter.SUCCEEDED(result))
            {
                Handle = lineHandle;
                return true;
            }
            else
            {
                DebugHelper.Printf("地图线创建失败, 错误码: " + result.ToString());
            }
            return false;
        }

        /// <summary>
        /// 添加点
        /// </summary>
        /// <param name="point">要添加的点</param>
        /// <returns></returns>
        public bool AddPoint(MAPPoint point)
        {
            if (point == null)
            {
                return false;
            }
            else
            {
                //添加在地图上 并且同步更新
                MAPLineParam lineParam = (MAPLineParam)Param.Clone();
                // The clone's copied points are replaced by the single new point; for example,
                // with three points already in Param the update carries one point, and on success
                // Param ends up with four.
                lineParam.Points.Clear();
                lineParam.Points.Add(point);
                //获取地图线系那个
                IntPtr ptrParam = lineParam.GetCPtrMapLineParam();
                try
                {
                    int result = BVMapAdapter.ManagedLayer_BVMapUpdateLine(MAPSDKHandle.GetMapHandle(), Handle, ptrParam);
                    if (BVSDKAdapter.SUCCEEDED(result))
                    {
                        //值强调线的参数中有点
                        Param.Points.Add(point);
                        return true;
                    }
                    return false;
                }
                catch(Exception ex)
                {
                    // An exception is written to the console and the method falls through to
                    // return false; the finally block still frees ptrParam on every path.
                    Console.WriteLine(ex.Message+"\n"+ ex.StackTrace);
                }
                finally
                {
                    //释放参数
                    Marshal.FreeHGlobal(ptrParam);
                }
            }
            return false;
        }


        /// <summary>
        /// 地图线句柄
        /// </summary>
        public IntPtr Handle
        {
            get;
            set;
        }
        /// <summary>
        /// 地图线信息
        /// </summary>
        public MAPLineInfo Info
        {
            get;
            set;
        }
        /// <summary>
        /// 地图线参数
        /// </summary>
        public MAPLineParam Param
        {
            get;
            set;
        }


        /// <summary>
        /// 判断两个对象是否相等
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            //根据地图线ID判断是否相等
            var other = obj as MAPFoldLine;
            // Both lines must have a non-null Info; IDs are compared with string Equals, so case
            // matters.
            return other != null && other.Info.ID.Equals(Info.ID);
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>A hash code for the current object.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
