using System;
using System.Collections.Generic;

namespace GNET
{
    namespace IO
    {
	#if GNET_IO
	public sealed class State
	{	
		private	HashSet<int> set = new HashSet<int>();
		private	long	        timeout;

		public State(long t) { timeout=t;}
		internal State(State _s)
		{
			try
			{
				this.set = new HashSet<int>(_s.set);
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.StackTrace);
				Console.WriteLine(e.Message);
				System.Environment.Exit(0);
			}
			this.timeout = _s.timeout;
		}
		private static Dictionary<string, State> map = new Dictionary<string, State>();
		public static void Import(Dictionary<string, State> m) { if (map==null) map=m;}
		public void AddProtocolType(int type) { set.Add(type);}
		internal bool TypePolicy(int type) { return set.Contains(type);}
		internal bool TimePolicy(long t) { return timeout<0 || t<timeout;}
		public static State Get(string name)
		{
			State state;
			if (map.TryGetValue(name.ToUpper(), out state))
				return state;
			else
				return null;
		}
	}
	#endif
    }
}
