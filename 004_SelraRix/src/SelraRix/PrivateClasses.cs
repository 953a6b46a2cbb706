/*
 * Plain mutable holders for a calendar date and time, a begin and end time within a day with
 * zero-padded text output, and an image rectangle made of an index, a size and a position.
 */
namespace SelraRix
{
    /// <summary>
    /// 墙上电视信息
    /// </summary>
    public class WallTime
    {
        public int year;
        public int month;
        public int day;
        public int hour;
        public int minute;
        public int sec;
        /// <summary>
        /// Stores each part as given with no range check, so a value such as month 13 is kept.
        /// </summary>
        public WallTime(int y, int mon, int d, int h,int min ,int s)
        {
            year = y;  month = mon;  day = d; hour = h; minute = min; sec = s;
        }
        
    }
    /// <summary>
    /// 切片的时间
    /// </summary>
    public class SliceTime
    {
        public int hourBegin ;
        public int minuteBegin ; 
        public int secBegin ; 
        public int hourEnd ; 
        public int minuteEnd;
        public int secEnd;
        public SliceTime(int hourBegin, int minuteBegin, int secBegin,
            int hourEnd, int minuteEnd, int secEnd)
        {
           this.hourBegin = hourBegin; this.minuteBegin = minuteBegin;this.secBegin = secBegin;
           this.hourEnd = hourEnd; this.minuteEnd = minuteEnd; this.secEnd = secEnd;
        }
        /// <summary>
        /// Each part under 10 gets a leading zero, e.g. 9, 5, 0 gives "09:05:00"; values of 100 or
        /// more print in full, and negatives also get the "0", so -1 shows as "0-1".
        /// </summary>
        public string GetBeginTimeString()
        {
            return "" + (hourBegin < 10 ? "0": "") + hourBegin + ":" + (minuteBegin < 10 ? "0" : "") + minuteBegin + ":" + (secBegin < 10 ? "0" : "") + secBegin;
        }
        /// <summary>
        /// Formats the end time the same way; nothing checks that it falls after the begin time.
        /// </summary>
        public string GetEndTimeString()
        {
            return "" + (hourEnd < 10 ? "0" : "") + hourEnd + ":" + (minuteEnd < 10 ? "0" : "") + minuteEnd + ":" + (secEnd < 10 ? "0" : "") + secEnd;
        }
    }
    /// <summary>
    /// 图像的大小
    /// </summary>
    public class ImageSize
    {
        public int width;
        public int height;
        public ImageSize(int w, int h)
        {
            width = w; height = h;
        }
    }
    /// <summary>
    /// 图像的位置
    /// </summary>
    public class ImagePos
    {
        public int left;
        public int top;
        public ImagePos(int l, int t)
        {
            left = l; top = t;
        }
    }
    /// <summary>
    /// 图像的矩形区域
    /// </summary>
    public class ImageRect
    {
         public int index;
         public ImageSize imageSize;
         public ImagePos imagePos;
         /// <summary>
         /// ImageSize and ImagePos are classes, so the rectangle keeps the caller's objects rather
         /// than copies, and later changes to them show through.
         /// </summary>
         public ImageRect(int index, ImageSize imageSize, ImagePos imagePos)
         {
             this.index = index;
             this.imageSize = imageSize;
             this.imagePos = imagePos;
         }

    }
}
