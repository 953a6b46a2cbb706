/*
 * A lazily created singleton that builds GARNEMEXPlugInformation instances for plug-ins.
 * CreatePlugInformation first searches PlugKeyValueList for an entry that already has info. If
 * none is found, it checks the format of the dependency version and then calls the private
 * CreateInstance by name through the InvokeMember helper.
 */
using GARNEMEX;
using spPlugInterrelate;
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;
using System.Collections.Generic;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu插件信息工厂
    ///</summary>
    public class GARNEMEXPlugInformationFactory
    {
        //bvcu插件信息工厂单例模式
        private static GARNEMEXPlugInformationFactory _Instance = null;

        private List<PlugAndInfo> PlugKeyValueList = new List<PlugAndInfo>();

        ///<summary>
        ///构造函数
        ///</summary>
        private GARNEMEXPlugInformationFactory()
        {
        }

        //获取单例
        public static GARNEMEXPlugInformationFactory GetInstance()
        {
            // Creation is lazy and uses no locking; the first caller creates the instance.
            if (_Instance == null)
            {
                _Instance = new GARNEMEXPlugInformationFactory();
            }
            return _Instance;
        }

        ///<summary>
        ///创建插件信息
        ///</summary>
        public bool CreatePlugInformation(PlugInterface plug, string dependSmartCommonVersion, out GARNEMEXPlugInformation plugInfo)
        {
            plugInfo = null;
            if (plug == null)
            {
                return false;
            }
            for (int i = 0; i < PlugKeyValueList.Count; i++)
            {
                // The list entry is compared to the plug object by reference, and the entry must
                // already carry an Info.
                if ((object)PlugKeyValueList[i] == (object)plug && PlugKeyValueList[i].Info != null)
                {
                    plugInfo = PlugKeyValueList[i].Info;
                    return true;
                }
            }
            if (dependSmartCommonVersion != null)
            {
                string[] arrVersionCode = dependSmartCommonVersion.Split('.');
                if (arrVersionCode != null && arrVersionCode.Length == 4)
                {
                    // CreateInstance is private, so it is reached by its name through the
                    // reflection helper rather than called directly.
                    object ret = InvokeMember.InvokeUity.InvockStaticFunction(typeof(GARNEMEXPlugInformation), "CreateInstance", new object[] { dependSmartCommonVersion });
                    if (ret != null)
                    {
                        plugInfo = ret as GARNEMEXPlugInformation;
                        // The method succeeds only if the returned object really is a
                        // GARNEMEXPlugInformation.
                        return plugInfo != null;
                    }
                }
            }
            return false;
        }
    }
}
