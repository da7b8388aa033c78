namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public sealed class Stream : GNET.Common.OctetsStream
	{
		internal Session	session;
		internal int	checked_size=0;
		internal bool		check_policy=true;

		internal Stream(Session s) { session=s;}
		internal Stream(Session s,int size):base(size) { session=s;}
	}
	#endif
    }
}
