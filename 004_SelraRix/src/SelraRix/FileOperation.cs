/*
 * Static file helpers built on the Windows shell and exclusive file opens. GetFileIcon returns the
 * icon for an existing file, an existing folder, or just the extension of a path that does not
 * exist. FileIsUsed treats a file as in use when an exclusive read-write open fails. FileDelete
 * runs that test before deleting, and the event log writer uses it to skip writing while a log
 * file is held elsewhere.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;

namespace SelraRix
{
    public class FileOperation
    {
        [DllImport("Shell32.dll", EntryPoint = "SHGetFileInfo")]
        private static extern Int32 SHGetFileInfo(string pszPath, uint dwFileAttributes, out SHFILEINFO psfi, uint cbfileInfo, SHGFI uFlags);

        /// <summary>
        /// The marshalled size of this layout, including the fixed 260- and 80-character strings,
        /// is passed to SHGetFileInfo as cbfileInfo, so the field order and sizes must stay as they
        /// are.
        /// </summary>
        struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;

            /// <summary>
            /// The bool argument is ignored; this constructor only exists to initialize every
            /// field.
            /// </summary>
            public SHFILEINFO(bool b)
            {
                hIcon = IntPtr.Zero; iIcon = 0; dwAttributes = 0; szDisplayName = ""; szTypeName = "";
            }
        };

        /// <summary>
        /// Flags are combined with bitwise OR. LargeIcon is 0, so a large icon is simply the
        /// absence of SmallIcon.
        /// </summary>
        enum SHGFI
        {
            SmallIcon = 0x00000001,
            LargeIcon = 0x00000000,
            Icon = 0x00000100,
            DisplayName = 0x00000200,
            Typename = 0x00000400,
            SysIconIndex = 0x00004000,
            UseFileAttributes = 0x00000010
        }

        /// <summary>  
        /// 取得文件或文件夹的关联图标  //System.Drawing.Icon.ExtractAssociatedIcon()无法获得文件夹图标
        /// <param name="filePath">文件或文件夹全路径</param>  
        /// <returns>返回相应图标</returns>  
        /// </summary>  
        public static System.Drawing.Icon GetFileIcon(String filePath)
        {
            Icon icon = null;
            try
            {
                // Existing files use the managed associated-icon lookup. Folders go through
                // SHGetFileInfo instead.
                if (System.IO.File.Exists(filePath))
                {
                    icon = Icon.ExtractAssociatedIcon(filePath);
                }
                else if (System.IO.Directory.Exists(filePath))
                {
                    SHFILEINFO info = new SHFILEINFO(true);
                    SHGetFileInfo(filePath, 0, out info, (uint)Marshal.SizeOf(info), SHGFI.Icon | SHGFI.LargeIcon);
                    icon = Icon.FromHandle(info.hIcon);
                }
                else
                {
                    // For a path that is neither a file nor a folder, only the text from the last
                    // dot onward is passed, so the icon comes from the extension alone. A path
                    // with no dot makes Substring throw, and the method returns null.
                    icon = GetFileIcon(filePath.Substring(filePath.LastIndexOf(".")), true);
                }

            }
            catch { }
            // Null when every branch fails or throws.
            return icon;
        }

        private static Icon GetFileIcon(string fileName, bool largeIcon)
        {
            SHFILEINFO info = new SHFILEINFO(true);
            int cbFileInfo = Marshal.SizeOf(info);
            SHGFI flags;
            if (largeIcon)
                flags = SHGFI.Icon | SHGFI.LargeIcon | SHGFI.UseFileAttributes;
            else
                flags = SHGFI.Icon | SHGFI.SmallIcon | SHGFI.UseFileAttributes;

            // UseFileAttributes is set in both branches, so the name does not have to exist on
            // disk.
            SHGetFileInfo(fileName, 256, out info, (uint)cbFileInfo, flags);
            return Icon.FromHandle(info.hIcon);
        }

        ///   <summary>
        /// 检测指定文件是否被占用,如果被占用则返回true。
        /// 文件不存在时返回false。
        /// </summary>
        /// <param name="fileFullName">文件完整路径</param>
        ///   <returns> 文件是否占用 </returns>
        public static bool FileIsUsed(string fileFullName)
        {
            bool result = false;
            
            if (!System.IO.File.Exists(fileFullName))
            {
                result = false;  //只要文件不存在结果就是false
            }
            else
            {
                System.IO.FileStream fs = null;
                try
                {
                    //如果可以打开表示没有其他进程占用
                    fs = System.IO.File.Open(fileFullName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None);
                    result = false;

                }
                catch (System.IO.IOException e)
                {
                    // Any failure to get an exclusive read-write open counts as in use, including
                    // access-denied and read-only files.
                    result = true;
                }
                catch (System.Exception e)
                {
                    result = true;
                }
                finally
                {
                    // The probe stream is closed immediately so that the check itself does not
                    // keep the file locked.
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }

            return result;
        }
        

        /// <summary>
        /// 删除文件，返回是否删除成功
        /// </summary>
        /// <param name="fileFullName"></param>
        public static bool FileDelete(string fileFullName)
        {
            bool result = false;
            if (!System.IO.File.Exists(fileFullName))
            {
                result = true;   //不存在也表示删除成功
            }
            else
            {
                // A file reported as in use is left in place and false is returned. If the delete
                // still fails after the check, the catch also returns false.
                if (!FileIsUsed(fileFullName))  //如果没被使用
                {
                    try
                    {
                        System.IO.File.Delete(fileFullName);
                        result = true;
                    }
                    catch (Exception e)
                    {
                        result = false;
                    }

                }

            }
            return result;
        }
    }
}
