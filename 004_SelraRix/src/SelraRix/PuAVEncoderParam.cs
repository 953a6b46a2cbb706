/*
 * Pairs an index with a single integer value for an encoder parameter.
 */
namespace SelraRix
{
    public class PuAVEncoderParam
    {
        public int index;
        public int data;
    }
}
