using spPlugInterrelate_Entity;

namespace spPlugInterrelate
{
    /// <summary>
    /// 插件接口: the type each plug-in (*.bsp assembly) implements; CPlugManage loads them and
    /// keeps those whose Info asks for a core version not above the running one.
    /// </summary>
    public interface PlugInterface
    {
        GARNEMEXPlugInformation Info { get; }
    }
}
