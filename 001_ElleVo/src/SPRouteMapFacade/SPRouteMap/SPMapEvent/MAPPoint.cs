using System;

namespace SPRouteMapFacade.SPRouteMap.SPMapEvent
{
    /// <summary>
    /// 地图点
    /// </summary>
    public class MAPPoint
    {
        private decimal _lng;
        private decimal _lat;
        /// <summary>
        /// 地图点
        /// </summary>
        /// <param name="lng">经度</param>
        /// <param name="lat">纬度</param>
        public MAPPoint(decimal lng,decimal lat)
        {
            _lng = lng;
            _lat = lat;
        }

        
        /// <summary>
        /// 地图点
        /// </summary>
        /// <param name="lng">经度</param>
        /// <param name="lat">纬度</param>
        public MAPPoint(double lng,double lat)
        {
            // Convert.ToDecimal throws OverflowException for NaN, infinity or values beyond the
            // decimal range.
            _lng = Convert.ToDecimal(lng);
            _lat = Convert.ToDecimal(lat);
        }

        /// <summary>
        /// 经度
        /// </summary>
        public decimal Lng
        {
            get
            {
                return _lng;
            }
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public decimal Lat
        {
            get
            {
                return _lat;
            }
        }

        /// <summary>
        /// 转换为C类型结构体
        /// </summary>
        /// <returns></returns>
        public SelraRix.BVMapAdapter.BVMAP_Point GetCPoint()
        {
            SelraRix.BVMapAdapter.BVMAP_Point managed2CPTR = new SelraRix.BVMapAdapter.BVMAP_Point();
            // Converting back to double can round away decimal digits that cannot be represented
            // as a double.
            managed2CPTR.dLng = Convert.ToDouble(Lng);
            managed2CPTR.dLat = Convert.ToDouble(Lat);
            return managed2CPTR;
        }
        /// <summary>
        /// 转换为C指针类型结构体
        /// </summary>
        /// <returns></returns>
        public IntPtr GetCPtrPoint()
        {
            SelraRix.BVMapAdapter.BVMAP_Point managed2CPTR = this.GetCPoint();
            // Caller owns the returned block and must release it with FreeHGlobal.
            IntPtr result = System.Runtime.InteropServices.Marshal.AllocHGlobal(System.Runtime.InteropServices.Marshal.SizeOf(typeof(SelraRix.BVMapAdapter.BVMAP_Point)));
            System.Runtime.InteropServices.Marshal.StructureToPtr(managed2CPTR, result, false);
            return result;
        }

        /// <summary>
        /// Points are equal when both coordinates match exactly. GetHashCode stays reference-based,
        /// so equal points can hash differently.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as MAPPoint;
            //这里比较经纬度是否 相同
            return other != null && (other.Lat == this.Lat && other.Lng == this.Lng);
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
