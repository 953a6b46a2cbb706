/*
 * Holds one configuration entry as three strings, field, attribute and value, all set together by
 * the constructor.
 */
namespace SelraRix
{
    /// <summary>配置项</summary>
    public struct Config
    {
        public string field;
        public string attribute;
        public string value;
        public Config(string f, string a, string v)
        {
            field = f;
            attribute = a;
            value = v;
        }
    }
}
