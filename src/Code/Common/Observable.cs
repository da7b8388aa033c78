/*
 * A class with no members, state or behaviour.
 */
namespace GNET.Common
{
    public class Observable
    {
    }
}
