/*
 * Contract for types that write themselves to, and read themselves from, an OctetsStream,
 * returning a stream.
 */
namespace GNET.Common
{
    public interface Marshal
    {
        OctetsStream marshal(OctetsStream os);
        OctetsStream unmarshal(OctetsStream os);
    }
}
