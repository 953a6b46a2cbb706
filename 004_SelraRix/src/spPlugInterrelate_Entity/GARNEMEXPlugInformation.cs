/*
 * Describes a plug-in by name, version, company, author, the SmartCommon version it depends on,
 * and an ID that starts as a new GUID string. The constructor is private and is reached only
 * through the private static CreateInstance, which the factory calls by name through reflection.
 * The dependency version is fixed at creation because it has no setter.
 */
using System;

namespace spPlugInterrelate_Entity
{
    ///<summary>
    ///bvcu插件信息
    ///</summary>
    public sealed class GARNEMEXPlugInformation
    {
        /// <summary>
        /// This default holds only until the constructor overwrites it with the given version.
        /// </summary>
        private string _SmartCommonVersion = "9999.9999.9999.9999";
        private string _ID = Guid.NewGuid().ToString();

        ///<summary>
        ///构造函数, 防止通过new方式创建实例
        ///</summary>
        private GARNEMEXPlugInformation(string dependSmartCommonVersion)
        {
            Author = "";
            Company = "";
            _SmartCommonVersion = dependSmartCommonVersion;
            Name = "";
            Version = "0.0.0.0";
        }

        //通过BVCUPlugInformationFactory.CreatePlugInformation提供创建CreatePlugInformation实例
        private static GARNEMEXPlugInformation CreateInstance(string dependSmartCommonVersion)
        {
            return new GARNEMEXPlugInformation(dependSmartCommonVersion);
        }

        ///<summary>
        ///插件名
        ///</summary>
        public string Name { get; set; }

        ///<summary>
        ///产品版本
        ///</summary>
        public string Version { get; set; }

        ///<summary>
        ///公司名
        ///</summary>
        public string Company { get; set; }

        ///<summary>
        ///作者名
        ///</summary>
        public string Author { get; set; }

        ///<summary>
        ///依赖SmartCommon版本
        ///</summary>
        public string SmartCommonVersion
        {
            get
            {
                return _SmartCommonVersion;
            }
        }

        ///<summary>
        ///插件ID(GUID)
        ///</summary>
        public string ID
        {
            get { return _ID; }
            // A null or empty value is ignored and the current ID is kept, so the ID is never
            // empty.
            set { _ID = (value == null || value.Length == 0) ? _ID : value; }
        }

        public override string ToString()
        {
            return string.Format("Name:{0}, Version:{1}, Dependent:{2}, ID:{3}", Name, Version, SmartCommonVersion, ID);
        }
    }
}
