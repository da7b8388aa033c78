/*
 * Abstract base type whose subclasses put their work in run().
 */
namespace GNET.Common
{
    public abstract class Runnable
    {
        public abstract void run();
    }
}
