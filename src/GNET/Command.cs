/*
 * Base for commands, each writing itself into and reading itself back from an OctetsStream.
 */
using GNET.Common;

namespace GNET
{
	public abstract class Command : Marshal
	{
		public abstract OctetsStream marshal(OctetsStream os);
		public abstract OctetsStream unmarshal(OctetsStream os);
	}
}
