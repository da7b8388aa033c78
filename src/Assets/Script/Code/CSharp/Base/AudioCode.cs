/*
 * Moves audio sample buffers through native AngelicaMobile codec functions: mode-based compression
 * and decompression, Opus encoding and decoding, and conversion between float samples and 2-byte
 * PCM. Each wrapper pins its managed arrays with GCHandle so native code gets stable addresses. It
 * frees the handles before checking the native result and returns null on failure. Output sizes
 * come from native code first: a size query before compress or decompress, the size reported by
 * the Opus encode call before opus_get_encode_data copies the encoded bytes out, and
 * opus_get_decode_datasize before Opus decoding.
 */
using System;
using System.Runtime.InteropServices;

public static class AudioCode
{
	private const string IMPORT_NAME = "AngelicaMobile";

	[DllImport(IMPORT_NAME, EntryPoint = "AudioCode_CalcCompressSize")]
	private static extern UInt32 AudioCode_CalcCompressSize(IntPtr pDataIn, UInt32 inDataSize, int mode);
	
	[DllImport(IMPORT_NAME, EntryPoint = "AudioCode_Compress")]
		private static extern bool AudioCode_Compress(IntPtr pDataIn, UInt32 offsetOfByte, UInt32 inDataSize, IntPtr pBufferOut, ref UInt32 outSize, int mode);
	
	[DllImport(IMPORT_NAME, EntryPoint = "AudioCode_Compress_PCM")]
		private static extern bool AudioCode_Compress_PCM(IntPtr pDataIn, UInt32 offsetOfByte, UInt32 inDataSize, IntPtr pBufferOut, ref UInt32 outSize, int mode);
		

	
	[DllImport(IMPORT_NAME, EntryPoint = "AudioCode_CalcDecompressSize")]
	private static extern UInt32 AudioCode_CalcDecompressSize(IntPtr pDataIn, UInt32 inDataSize);


	[DllImport(IMPORT_NAME, EntryPoint = "AudioCode_Decompress")]
	private static extern bool AudioCode_Decompress(IntPtr pDataIn, UInt32 inSize, IntPtr pBufferOut, ref UInt32 outSize);


	[DllImport(IMPORT_NAME, EntryPoint = "opus_encode_from_pcm")]
		private static extern bool opus_encode_from_pcm(IntPtr pDataIn, int offsetOfByte, int inDataSize,ref int outSize,int bitrate);
		
	[DllImport(IMPORT_NAME, EntryPoint = "opus_encode_from_float")]
		private static extern bool opus_encode_from_float(IntPtr pDataIn, int offsetOfByte, int inDataSize,ref int outSize,int bitrate);
		
	[DllImport(IMPORT_NAME, EntryPoint = "opus_get_encode_data")]
		private static extern uint opus_get_encode_data(IntPtr pDataIn,  int inDataSize);
	
	[DllImport(IMPORT_NAME, EntryPoint = "opus_get_decode_datasize")]
		private static extern int opus_get_decode_datasize(IntPtr pDataIn,  int inDataSize);
		

	[DllImport(IMPORT_NAME, EntryPoint = "opus_decode_to_float")]
		private static extern bool opus_decode_to_float(IntPtr pDataIn, int inSize, IntPtr pBufferOut, int outSize);

	[DllImport(IMPORT_NAME, EntryPoint = "pcm_encode_from_float")]
		private static extern bool pcm_encode_from_float(IntPtr pDataIn, int offsetOfByte, int inSize, IntPtr pBufferOut, int outSize);
		

	[DllImport(IMPORT_NAME, EntryPoint = "float_decode_from_pcm")]
		private static extern bool float_decode_from_pcm(IntPtr pDataIn, int inSize, IntPtr pBufferOut, int outSize);
		
		
	public static byte[] Compress(float[] samples, UInt32 offsetOfByte, int mode)
	{
		System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(samples, System.Runtime.InteropServices.GCHandleType.Pinned);
		// samples.LongLength is the float count, not a byte count, and is the input size for both
		// native calls; offsetOfByte goes only to the compress call. The input stays pinned across
		// both calls.
		uint compressSize = AudioCode_CalcCompressSize(handleIn.AddrOfPinnedObject(), (uint)samples.LongLength, mode);
		byte[] compressedData = new byte[compressSize];
		System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
		uint outSize = (uint)compressedData.Length;
		bool result = AudioCode_Compress(handleIn.AddrOfPinnedObject(), offsetOfByte, (uint)samples.LongLength, handleOut.AddrOfPinnedObject(), ref outSize, mode);
		handleIn.Free();
		handleOut.Free();
		if(!result)
		{
			return null;
		}
		// The array returned keeps the length from AudioCode_CalcCompressSize; the outSize written
		// by the compress call is not applied to it.
		return compressedData;
	}

	/// <summary>
	/// samples is a raw pointer and is not pinned here, so the caller keeps that memory valid for
	/// the whole call; samplesCount is the input size for both the size query and the compress
	/// call.
	/// </summary>
	public static byte[] Compress_PCM(IntPtr samples, UInt32 offsetOfByte, uint samplesCount, int mode)
	{
		uint compressSize = AudioCode_CalcCompressSize(samples, samplesCount, mode);
		byte[] compressedData = new byte[compressSize];
		System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
		uint outSize = (uint)compressedData.Length;
		bool result = AudioCode_Compress_PCM(samples, offsetOfByte, samplesCount, handleOut.AddrOfPinnedObject(), ref outSize, mode);
		handleOut.Free();
		if(!result)
		{
			return null;
		}
		return compressedData;
	}

	public static float[] Decompress(byte[] compressedData)
	{
		System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
		uint decompressedSize = AudioCode_CalcDecompressSize(handleIn.AddrOfPinnedObject(), (uint)compressedData.LongLength);
		// The decompress size query is taken as a float count: the output array holds that many
		// floats, and bufferSize starts at the same value.
		float[] decompressedData = new float[decompressedSize];
		System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(decompressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
		uint bufferSize = decompressedSize;
		bool result = AudioCode_Decompress(handleIn.AddrOfPinnedObject(), (uint)compressedData.LongLength, handleOut.AddrOfPinnedObject(), ref bufferSize);
		handleIn.Free();
		handleOut.Free();
		if(!result)
		{
			return null;
		}
		return decompressedData;
	}

    /// <summary>
    /// opus_encode_from_pcm reports the encoded size through compressSize, then
    /// opus_get_encode_data copies that many bytes into the new array. The encoded data therefore
    /// stays on the native side between the two calls, and they must run in this order. The copy
    /// runs before ret is checked, and null is returned afterwards if encoding failed.
    /// </summary>
    public static byte[] opus_Compress_PCM(IntPtr samples, int offsetOfByte, int samplesCount, int bitrate)
    {
		int compressSize = 0;
		bool ret = opus_encode_from_pcm(samples, offsetOfByte, samplesCount, ref compressSize,  bitrate);
        byte[] compressedData = new byte[compressSize];
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
		
        opus_get_encode_data(handleOut.AddrOfPinnedObject(),compressSize);
        handleOut.Free();

		if(!ret)
		{
			return null;
		}
        return compressedData;
    }

    public static byte[] opus_Compress_PCM(byte[] samples, int offsetOfByte, int bitrate)
    {
		int compressSize = 0;
		// Treats the bytes after offsetOfByte as 2-byte samples. Example: 1000 bytes with offset
		// 40 give (960)/2 = 480 samples; an odd leftover byte is dropped.
		int samplesCount = (samples.Length - offsetOfByte)/2;
		System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(samples, System.Runtime.InteropServices.GCHandleType.Pinned);//samples在内存中的地址
		bool ret= opus_encode_from_pcm(handleIn.AddrOfPinnedObject(),offsetOfByte, samplesCount, ref compressSize,  bitrate);
		// The input can be unpinned right after encoding because the encoded bytes are then
		// fetched with their own call.
		handleIn.Free();
        byte[] compressedData = new byte[compressSize];
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);//compressedData在内存中的地址
		
        opus_get_encode_data(handleOut.AddrOfPinnedObject(),compressSize);
        handleOut.Free();
		if(!ret)
		{
			return null;
		}
        return compressedData;
    }

    // 把radio机制的流压缩成opus格式
    public static byte[] opus_Compress_floatArray(float[] samples, int offsetOfByte, int bitrate)
    {
        int compressSize = 0;
        // offsetOfByte is in bytes, so /4 turns it into floats to skip. Example: 1024 floats with
        // offset 64 give 1024 - 16 = 1008 samples.
        int samplesCount = samples.Length - offsetOfByte/4;
        //将会话数据丢给iOS的opus
        System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(samples, System.Runtime.InteropServices.GCHandleType.Pinned);
        bool ret = opus_encode_from_float(handleIn.AddrOfPinnedObject(), offsetOfByte, samplesCount, ref compressSize, bitrate);
        handleIn.Free();
        //给压缩后的数据分配空间
        byte[] compressedData = new byte[compressSize];
        //将压缩好的数据回吐
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
        opus_get_encode_data(handleOut.AddrOfPinnedObject(), compressSize);
        handleOut.Free();

        if (!ret)
        {
            return null;
        }
        return compressedData;
    }

    //把opus流解压成raidio机制流
    public static float[] opus_Decompress(byte[] compressedData)
    {
        //把需要解压的opus格式数据压到iOS的opus模块里
        System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(compressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
        //根据压好的opus数据查询解码需要的数据空间大小
        int decompressedSize = opus_get_decode_datasize(handleIn.AddrOfPinnedObject(),compressedData.Length);
        //申请一块数据用于接收解码后的raidio机制流数据
        float[] decompressedData = new float[decompressedSize];
        // decompressedSize, from opus_get_decode_datasize above, counts floats. The same count is
        // passed by value to opus_decode_to_float as the output size.
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(decompressedData, System.Runtime.InteropServices.GCHandleType.Pinned);
        
        int bufferSize = decompressedSize;
        //解压执行
        bool result = opus_decode_to_float(handleIn.AddrOfPinnedObject(), compressedData.Length, handleOut.AddrOfPinnedObject(), bufferSize);
        handleIn.Free();
        handleOut.Free();
        if (!result)
        {
            return null;
        }
        return decompressedData;
    }

    public static byte[] float_to_pcm(float[] samples, int offsetOfByte)
    {
        // The same byte-to-float offset rule as opus_Compress_floatArray; each remaining float
        // becomes 2 PCM bytes. Example: 100 floats with offset 0 give a 200-byte array.
        int samplesCount = samples.Length - offsetOfByte / 4;
        byte[] pcmData = new byte[samplesCount * 2];
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(pcmData, System.Runtime.InteropServices.GCHandleType.Pinned);
        System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(samples, System.Runtime.InteropServices.GCHandleType.Pinned);
        // Both inSize and outSize are given as the sample count, not as byte counts.
        bool result = pcm_encode_from_float(handleIn.AddrOfPinnedObject(),offsetOfByte, samplesCount, handleOut.AddrOfPinnedObject(), samplesCount);
        handleIn.Free();
        handleOut.Free();
        if (!result)
        {
            return null;
        }
        return pcmData;
    }

    public static float[] pcm_to_float(byte[] samples)
    {
        // Two bytes per sample, so an odd trailing byte is ignored. Example: 201 bytes give 100
        // floats, and both sizes passed below are 100.
        int samplesCount = samples.Length / 2;
        float[] floatData = new float[samplesCount];
        System.Runtime.InteropServices.GCHandle handleIn = System.Runtime.InteropServices.GCHandle.Alloc(samples, System.Runtime.InteropServices.GCHandleType.Pinned);
        System.Runtime.InteropServices.GCHandle handleOut = System.Runtime.InteropServices.GCHandle.Alloc(floatData, System.Runtime.InteropServices.GCHandleType.Pinned);
        bool result = float_decode_from_pcm(handleIn.AddrOfPinnedObject(),samplesCount, handleOut.AddrOfPinnedObject(), samplesCount);
        handleIn.Free();
        handleOut.Free();
        if (!result)
        {
            return null;
        }

        return floatData;
    }
	
}
