/*
 * CreateS2CCommand returns null for any command type passed.
 */
using GNET.Common;

namespace GNET
{
	public class CommandList
	{
		public static Command CreateS2CCommand(int type)
		{
			return null;
		}
	}
}
