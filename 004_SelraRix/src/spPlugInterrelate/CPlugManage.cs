/*
 * Loads plugins from "*.bsp" assemblies in a folder and keeps those whose declared dependency
 * version does not exceed the running assembly's version. LoadPlugDLL clears and refills one
 * shared list, which PlugList exposes and the GetPlug overloads search, so a reload changes what
 * later lookups see. Rejected or malformed plugins are reported through the main form's message
 * helper when one exists. The string GetPlug forwards to the hash-code overload.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace spPlugInterrelate
{
    /// <summary>
    /// 插件交互管理
    /// </summary>
    public class CPlugManage
    {
        private IList<PlugInterface> _PlugList = new List<PlugInterface>();
        public IList<PlugInterface> PlugList { get { return _PlugList; } }

        #region 加载

        /// <summary>
        /// 加载插件目录下的插件，并过滤依赖版本高于当前版本的插件
        /// </summary>
        /// <param name="plugBasePath">最后不带'\'</param>
        /// <returns>加载成功的插件列表</returns>
        public IList<PlugInterface> LoadPlugDLL(string plugBasePath)
        {
            // The running assembly's version in four-part form, the upper bound that every plugin
            // dependency is compared against.
            string localVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
            // The same list object is cleared and returned, so a caller holding an earlier result
            // sees it emptied and refilled.
            _PlugList.Clear();
            IList<Assembly> assemblyList = AssemblyUtility.GetAssemblyList(plugBasePath, "*.bsp");
            if (assemblyList.Count == 0)
            {
                return _PlugList;
            }
            for (int i = 0; i < assemblyList.Count; i++)
            {
                IList<PlugInterface> plugs = AssemblyUtility.GetInstanceByInterface<PlugInterface>(assemblyList[i], "PlugInterface");
                for (int j = 0; j < plugs.Count; j++)
                {
                    if (plugs[j].Info == null)
                    {
                        LogUtility.Logger.Error("插件信息为null.");
                        continue;
                    }
                    string plugDependVersion = plugs[j].Info.SmartCommonVersion;
                    {
                        string[] splitPlugVersion = plugDependVersion.Split('.');
                        // A version that does not have four parts only triggers a message; the
                        // plugin is not skipped. For example, "0.2.0" warns but still parses, and
                        // with its undefined revision it compares below a local "0.2.0.7590", so
                        // it is loaded.
                        if (splitPlugVersion == null || splitPlugVersion.Length !=4)
                        {
                            SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
                            if (globalParam != null && globalParam.mainForm != null)
                            {
                                string msg = string.Format("插件[{0}]版本号格式错误(正确: 0.2.0.7590)", plugs[j].Info.ToString());
                                globalParam.mainForm.GARNEMEXAssist.ShowMsg(msg);
                            }
                        }
                    }
                    System.Version plugDependVer = null;
                    System.Version localVer = null;
                    try
                    {
                        plugDependVer = new System.Version(plugDependVersion);
                        localVer = new System.Version(localVersion);
                    }
                    catch (Exception)
                    {
                        string tmpLog = string.Format("版本格式错误{0} {1}", plugDependVersion, localVersion);
                        System.Diagnostics.Debugger.Log(0, "plug", tmpLog);
                    }
                    if ((plugDependVer != null && localVer!= null) && (plugDependVer <= localVer) )
                    {
                        _PlugList.Add(plugs[j]);
                    }
                    else
                    {
                        SelraRix.GlobalParam globalParam = SelraRix.GlobalParam.GetInstance();
                        if (globalParam != null && globalParam.mainForm != null)
                        {
                            string msg = string.Format("插件[{0}]依赖BrariDex版本[{1}]高于当前版本[{2}]", 
                                plugs[j].Info.ToString(), plugs[j].Info.SmartCommonVersion, localVersion);
                            globalParam.mainForm.GARNEMEXAssist.ShowMsg(msg);
                        }
                    }
                }
            }
            return _PlugList;
        }

        /// <summary>
        /// 根据插件ID获取插件模块
        /// </summary>
        /// <param name="plugID"></param>
        /// <returns></returns>
        public bool GetPlug(string plugID, out PlugInterface outPlug)
        {
            if (plugID == null)
            {
                outPlug = null;
                return false;
            }
            return GetPlug(plugID.GetHashCode(), out outPlug);
        }

        /// <summary>
        /// 根据插件ID的哈希值获取插件模块
        /// </summary>
        /// <param name="plugIDHashCode"></param>
        /// <returns></returns>
        public bool GetPlug(int plugIDHashCode, out PlugInterface outPlug)
        {
            // Matching is by hash code alone, so two different IDs with equal hash codes resolve
            // to whichever plugin comes first in the list. Entries added by LoadPlugDLL had their
            // Info checked for null when they were added.
            foreach (PlugInterface item in PlugList)
            {
                if (item.Info.ID.GetHashCode() == plugIDHashCode)
                {
                    outPlug = item;
                    return true;
                }
            }
            outPlug = null;
            return false;
        }

        #endregion
    }
}
