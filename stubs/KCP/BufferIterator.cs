// Stands in for GNET's BufferIterator: a byte array and a position in it, as KCP's buffers are passed.
namespace GNET.Common
{
    public class BufferIterator
    {
        public byte[] buffer;
        public int position;

        public BufferIterator(byte[] buffer, int position)
        {
            this.buffer = buffer;
            this.position = position;
        }
    }
}
