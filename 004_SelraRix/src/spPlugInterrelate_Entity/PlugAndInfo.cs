/*
 * Pairs a plug-in object with its information record; this is the element type of the factory's
 * lookup list.
 */
using spPlugInterrelate;
using spPlugInterrelate_Entity;
using spPlugInterrelate_Event;

namespace spPlugInterrelate_Entity
{
    public class PlugAndInfo
    {/// <summary>
     /// 插件对象
     /// </summary>
        public PlugInterface Plug { get; set; }

        /// <summary>
        /// 插件信息对象
        /// </summary>
        public GARNEMEXPlugInformation Info { get; set; }
    }

}
