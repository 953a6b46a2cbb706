using System;

namespace SPDebugFacade
{
    public class DebugHelper
    {
        /// <summary>
        /// (暂时)打印信息
        /// </summary>
        /// <param name="msg"></param>
        public static void Printf(object msg)
        {
#if _LOCAL_DEBUG
            if (msg != null)
            {
                System.Console.Out.WriteLine(msg.ToString());
            }
#endif
        }

        #region 纪录错误信息

        private static void RecordLog(int errorNum, string strErrorDescription)
        {
            System.IO.StreamWriter writer;
            string errorLogPath;
            DateTime dt = DateTime.Now;
            string strLog;
            try
            {
                errorLogPath = SelraRix.GlobalParam.GetInstance().localData.ErrorLogLocation;
                try
                {
                    if (!System.IO.Directory.Exists(errorLogPath))
                    {
                        System.IO.Directory.CreateDirectory(errorLogPath);
                    }
                    errorLogPath += "\\" + dt.ToString("yyyy-MM");
                    if (!System.IO.Directory.Exists(errorLogPath))
                    {
                        System.IO.Directory.CreateDirectory(errorLogPath);
                    }
                    errorLogPath += "\\" + dt.ToString("dd") + ".txt";
                    strLog = errorNum.ToString() + " , " + strErrorDescription;
                    writer = new System.IO.StreamWriter(errorLogPath, true);
                    writer.WriteLine("Time: " + dt.ToString("HH:mm:ss") + "  Level: " + strLog);
                    writer.Close();
                }
                catch (Exception ee)
                {
                    ee.Message.ToString();
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
