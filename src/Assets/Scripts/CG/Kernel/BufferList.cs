/*
 * A growable array wrapper: Add appends into a public backing array that doubles when full, with
 * at least 32 slots. Clear, ToArray and the indexer all work on that same array without shrinking
 * or copying it, so callers should read only the first Count entries.
 */
using System.Diagnostics;
using UnityEngine;

public class BufferList<T>
{
        /// <summary>
        /// List的Buffer版本分配方式，容量大小必须为固定的
        /// 用于大量内容且固定的需要
        /// </summary>
        public T[] buffer;
        /// <summary>
        /// Number of slots in use; entries at and past this index keep whatever they held before.
        /// </summary>
        public int size=0;

        [System.Diagnostics.DebuggerHiddenAttribute()]
        public T this[int i]
        {
            get { return buffer[i]; }
            set { buffer[i] = value; }
        }

        public int Count { get { return size; } }

        void AllocateMore() 
       {
           // Grows to twice the current length but never below 32: a buffer of 10 becomes 32, and
           // one of 32 becomes 64.
           T[] newBuffer = (buffer != null) ? new T[Mathf.Max(buffer.Length << 1, 32)] : new T[32];
           if (buffer != null && size > 0) buffer.CopyTo(newBuffer, 0);
           buffer = newBuffer;
       }

        public void SetCapacity(int cap) {
            // Takes effect only before the first allocation; an existing buffer keeps its length.
            if(buffer==null) {
                buffer=new T[cap];
            }
        }


       
       /// <summary>
       /// 清理容器
       /// </summary>
       public void Clear(){
            // Resets only the count. The array and its old entries stay, and later Adds overwrite
            // them in place.
            size = 0;
       }

       /// <summary>
       /// 释放容器的空间
       /// </summary>
       public void Release() 
       {
           size = 0;
           buffer = null;
       }

       /// <summary>
       /// 添加一个对象到容器末尾
       /// </summary>

       public void Add(T item)
       {
           if (buffer == null || size == buffer.Length) AllocateMore();
           buffer[size++] = item;
       }



       
       /// <summary>
       /// 直接返回内部数组，重新返回数组，避免Trim
       /// </summary>
       /// <returns></returns>
       public T[] ToArray() { return buffer; }

       /// <summary>
       /// 将list从start到count的那些元素进行赋值
       /// </summary>
       /// <param name="start"></param>
       /// <param name="count"></param>
       public void SetValue(T v, int start, int count) 
       {
           // Writes v into slots start through start+count-1 of the backing array. These are
           // bounded by buffer.Length, not by Count.
           int end = start + count;
           for (int i = start; i < end; ++i) 
           {
               buffer[i] = v;
           }
       }
}
