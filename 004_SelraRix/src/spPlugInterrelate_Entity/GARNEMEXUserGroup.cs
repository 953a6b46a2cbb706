/*
 * Empty implementation of IBVCUUserGroup that adds no members of its own.
 */
using spPlugInterrelate_Cmd;
using spPlugInterrelate_Entity;

namespace spPlugInterrelate_Entity
{
    public class GARNEMEXUserGroup : IBVCUUserGroup
    { }
}
