// Stands in for the HTMLEngine core types that src/Code/HTMLEngine names: PoolableObject and Reader.
namespace HTMLEngine
{
	public abstract class PoolableObject
	{
	}
}

namespace HTMLEngine.Core
{
	public class Reader
	{
	}
}
