/*
 * Holds the drawing parameters and point list of a map line and converts them into the SDK's
 * BVMAP_LineParam. GetCMapLineParam copies the points into one unmanaged array referenced by the
 * structure, and GetCPtrMapLineParam copies that structure into another unmanaged block that the
 * caller frees, as MAPFoldLine does. Clone gives a copy with new point objects, which
 * MAPFoldLine.AddPoint changes without touching the original.
 */
using SPRouteMapFacade.SPRouteMap.SPMapEvent;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SPRouteMapFacade.SPRouteMap.SPMapMember.SPMAPLine
{
    /// <summary>
    /// 地图线参数
    /// </summary>
    public class MAPLineParam : ICloneable
    {
        /// <summary>
        /// 地图线参数
        /// </summary>
        /// <param name="isShowInfo">显示信息</param>
        /// <param name="isCleanOldPoints">清除以前点</param>
        /// <param name="point">点</param>
        public MAPLineParam(bool isShowInfo,bool isCleanOldPoints, List<MAPPoint> point)
        {
            IsShowInfo = isShowInfo;
            IsCleanOldPoints = isCleanOldPoints;
            // A new list is built, so later changes to the caller's list do not affect Points,
            // though the point objects are shared; a null list throws when enumerated.
            Points = new List<MAPPoint>();
            foreach (var item in point)
            {
                Points.Add(item);
            }
        }

        /// <summary>
        /// 地图线参数
        /// </summary>
        /// <param name="point">点</param>
        public MAPLineParam( List<MAPPoint> point) : this(false, false, point)
        {
        }

        /// <summary>
        /// 是否显示备注
        /// </summary>
        public bool IsShowInfo
        {
            get;set;
        }

        /// <summary>
        /// 围栏种类
        /// </summary>
        public int PloyType
        {
            get;
            set;
        }
        /// <summary>
        /// 清除旧点
        /// </summary>
        public bool IsCleanOldPoints
        {
            get;set;
        }
        /// <summary>
        /// 坐标点
        /// </summary>
        public List<MAPPoint> Points
        {
            get;set;
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get;set;
        }



        /// <summary>
        /// 转换为C类型结构体
        /// </summary>
        /// <returns></returns>
        public SelraRix.BVMapAdapter.BVMAP_LineParam GetCMapLineParam()
        {
            SelraRix.BVMapAdapter.BVMAP_LineParam managed2CPTR = new SelraRix.BVMapAdapter.BVMAP_LineParam();
            // iSize carries the structure's marshalled size in bytes.
            managed2CPTR.iSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineParam));
            managed2CPTR.bShowInfo = IsShowInfo ? 1 : 0;
            managed2CPTR.bCleanOldPoints = IsCleanOldPoints ? 1 : 0;
            managed2CPTR.iPoint = Points.Count;
            //加入围栏类型设置
            managed2CPTR.iPolyType = PloyType;
            // One block of Count times the point structure size; for three points it holds three
            // structures laid end to end, matching iPoint.
            managed2CPTR.pPoint = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point)) * (Points.Count));

            if (Points.Count != 0)
            {
                System.IntPtr intPtr = managed2CPTR.pPoint;
                for (int i = 0; i < Points.Count; i++)
                {
                    System.Runtime.InteropServices.Marshal.StructureToPtr(Points[i].GetCPoint(), intPtr, false);
                    // Each point is written at the next slot by advancing the pointer one
                    // structure size.
                    intPtr += System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point));
                }
            }
            else
            {
                //给个虚拟的点，不然SDK中会处理异常
                //之前没这个处理因为地图线SDK没有空地图线的清况出现
                //但是这里可以存在点为空的情况
                var noPoint = new MAPPoint(System.Decimal.Zero, System.Decimal.Zero);
                // pPoint is given a single zero point while iPoint stays 0.
                managed2CPTR.pPoint = noPoint.GetCPtrPoint();
            }
            return managed2CPTR;
        }
        /// <summary>
        /// 转换为C指针类型结构体
        /// </summary>
        /// <returns></returns>
        public IntPtr GetCPtrMapLineParam()
        {
            SelraRix.BVMapAdapter.BVMAP_LineParam managed2CPTR = GetCMapLineParam();
            // The caller owns this block and must release it with Marshal.FreeHGlobal.
            IntPtr result = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_LineParam)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(managed2CPTR, result, false);
            return result;
        }



        /// <summary>
        /// 对象克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            //进行深拷贝
            List<MAPPoint> newPoints = new List<MAPPoint>();
            foreach(var item in Points)
            {
                // Points are rebuilt from their decimal coordinates, so the clone shares no point
                // objects with this instance; the two flags are copied as well.
                newPoints.Add(new MAPPoint(item.Lng, item.Lat));
            }
            return new MAPLineParam(IsShowInfo, IsCleanOldPoints, newPoints);
        }
    }
}
