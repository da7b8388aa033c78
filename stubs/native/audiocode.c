/* Stands in for the voice codec of the maker's native library AngelicaMobile (AudioCode): AMR-NB through Debian's libopencore-amrnb0 and Opus through libopus0, loaded when first used; 8 kHz mono, 20 ms frames. Opus streams are packets each led by a 2-byte little-endian length. */
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

#define OPUS_OK 0
#define OPUS_APPLICATION_VOIP 2048
#define OPUS_SET_BITRATE_REQUEST 4002

static void *opusFn[8], *amrFn[6];
static const char *const opusNames[8] = { "opus_encoder_create", "opus_encoder_ctl", "opus_encode_float", "opus_encoder_destroy",
	"opus_decoder_create", "opus_decode_float", "opus_decoder_destroy", "opus_packet_get_nb_samples" };
static const char *const amrNames[6] = { "Encoder_Interface_init", "Encoder_Interface_Encode", "Encoder_Interface_exit",
	"Decoder_Interface_init", "Decoder_Interface_Decode", "Decoder_Interface_exit" };

#define opus_encoder_create ((void *(*)(int, int, int, int *))opusFn[0])
#define opus_encoder_ctl ((int (*)(void *, int, ...))opusFn[1])
#define opus_encode_float ((int (*)(void *, const float *, int, unsigned char *, int))opusFn[2])
#define opus_encoder_destroy ((void (*)(void *))opusFn[3])
#define opus_decoder_create ((void *(*)(int, int, int *))opusFn[4])
#define opus_decode_float ((int (*)(void *, const unsigned char *, int, float *, int, int))opusFn[5])
#define opus_decoder_destroy ((void (*)(void *))opusFn[6])
#define opus_packet_get_nb_samples ((int (*)(const unsigned char *, int, int))opusFn[7])
#define Encoder_Interface_init ((void *(*)(int))amrFn[0])
#define Encoder_Interface_Encode ((int (*)(void *, int, const short *, unsigned char *, int))amrFn[1])
#define Encoder_Interface_exit ((void (*)(void *))amrFn[2])
#define Decoder_Interface_init ((void *(*)(void))amrFn[3])
#define Decoder_Interface_Decode ((void (*)(void *, const unsigned char *, short *, int))amrFn[4])
#define Decoder_Interface_exit ((void (*)(void *))amrFn[5])

static int bindLibrary(const char *soname, const char *const *names, void **fns, int count)
{
	void *lib;
	int i;
	if (fns[count - 1])
		return 1;
	if (!(lib = dlopen(soname, RTLD_NOW | RTLD_LOCAL)))
		return 0;
	for (i = 0; i < count; i++)
		if (!(fns[i] = dlsym(lib, names[i])))
			return 0;
	return 1;
}

#define HAVE_OPUS bindLibrary("libopus.so.0", opusNames, opusFn, 8)
#define HAVE_AMR bindLibrary("libopencore-amrnb.so.0", amrNames, amrFn, 6)

#define SAMPLE_RATE 8000
#define FRAME 160
#define MAX_PACKET 1276

/* bytes of an AMR-NB storage frame (TOC included) by frame type; 0 marks an invalid type */
static const int amrFrameBytes[16] = { 13, 14, 16, 18, 20, 21, 27, 32, 6, 0, 0, 0, 0, 0, 0, 1 };

static short toPcm(float f)
{
	f *= 32768.0f;
	return (short)(f > 32767.0f ? 32767.0f : f < -32768.0f ? -32768.0f : f);
}

static unsigned int amrCompress(const void *in, int isFloat, unsigned int count, unsigned char *out, unsigned int *outSize, int mode)
{
	void *enc;
	short frame[FRAME];
	unsigned int pos = 0, done = 0, i;
	if (mode < 0 || mode > 7 || !HAVE_AMR || !(enc = Encoder_Interface_init(0)))
		return 0;
	while (done < count) {
		for (i = 0; i < FRAME; i++, done++)
			frame[i] = done >= count ? 0 : isFloat ? toPcm(((const float *)in)[done]) : ((const short *)in)[done];
		if (pos + amrFrameBytes[mode] > *outSize)
			break;
		pos += (unsigned int)Encoder_Interface_Encode(enc, mode, frame, out + pos, 0);
	}
	Encoder_Interface_exit(enc);
	*outSize = pos;
	return done >= count;
}

unsigned int AudioCode_CalcCompressSize(const void *in, unsigned int count, int mode)
{
	(void)in;
	return mode < 0 || mode > 7 ? 0 : (count + FRAME - 1) / FRAME * (unsigned int)amrFrameBytes[mode];
}

int AudioCode_Compress(const unsigned char *in, unsigned int offsetOfByte, unsigned int count, unsigned char *out, unsigned int *outSize, int mode)
{
	return (int)amrCompress(in + offsetOfByte, 1, count - offsetOfByte / 4, out, outSize, mode);
}

int AudioCode_Compress_PCM(const unsigned char *in, unsigned int offsetOfByte, unsigned int count, unsigned char *out, unsigned int *outSize, int mode)
{
	return (int)amrCompress(in + offsetOfByte, 0, count - offsetOfByte / 2, out, outSize, mode);
}

unsigned int AudioCode_CalcDecompressSize(const unsigned char *in, unsigned int size)
{
	unsigned int pos = 0, frames = 0;
	while (pos < size && amrFrameBytes[(in[pos] >> 3) & 15] > 0 && pos + amrFrameBytes[(in[pos] >> 3) & 15] <= size) {
		pos += amrFrameBytes[(in[pos] >> 3) & 15];
		frames++;
	}
	return frames * FRAME;
}

int AudioCode_Decompress(const unsigned char *in, unsigned int size, float *out, unsigned int *outSize)
{
	void *dec;
	short frame[FRAME];
	unsigned int pos = 0, written = 0, i;
	if (!HAVE_AMR || !(dec = Decoder_Interface_init()))
		return 0;
	while (pos < size && amrFrameBytes[(in[pos] >> 3) & 15] > 0 && pos + amrFrameBytes[(in[pos] >> 3) & 15] <= size && written + FRAME <= *outSize) {
		Decoder_Interface_Decode(dec, in + pos, frame, 0);
		for (i = 0; i < FRAME; i++)
			out[written++] = frame[i] / 32768.0f;
		pos += amrFrameBytes[(in[pos] >> 3) & 15];
	}
	Decoder_Interface_exit(dec);
	*outSize = written;
	return pos == size;
}

static unsigned char *encoded;
static int encodedSize;

static int opusEncode(const void *in, int isFloat, int count, int *outSize, int bitrate)
{
	int err = -1, done = 0, i;
	void *enc = HAVE_OPUS ? opus_encoder_create(SAMPLE_RATE, 1, OPUS_APPLICATION_VOIP, &err) : NULL;
	free(encoded);
	encoded = malloc((size_t)((count + FRAME - 1) / FRAME) * (MAX_PACKET + 2) + 1);
	encodedSize = 0;
	*outSize = 0;
	if (!enc || !encoded) {
		if (enc)
			opus_encoder_destroy(enc);
		return 0;
	}
	if (bitrate > 0)
		opus_encoder_ctl(enc, OPUS_SET_BITRATE_REQUEST, bitrate);
	while (done < count && err == OPUS_OK) {
		float frame[FRAME];
		int n;
		for (i = 0; i < FRAME; i++, done++)
			frame[i] = done >= count ? 0.0f : isFloat ? ((const float *)in)[done] : ((const short *)in)[done] / 32768.0f;
		n = opus_encode_float(enc, frame, FRAME, encoded + encodedSize + 2, MAX_PACKET);
		if (n < 0) {
			err = n;
			break;
		}
		encoded[encodedSize] = (unsigned char)(n & 255);
		encoded[encodedSize + 1] = (unsigned char)(n >> 8);
		encodedSize += n + 2;
	}
	opus_encoder_destroy(enc);
	*outSize = encodedSize;
	return err == OPUS_OK;
}

int opus_encode_from_pcm(const unsigned char *in, int offsetOfByte, int count, int *outSize, int bitrate)
{
	return opusEncode(in + offsetOfByte, 0, count, outSize, bitrate);
}

int opus_encode_from_float(const unsigned char *in, int offsetOfByte, int count, int *outSize, int bitrate)
{
	return opusEncode(in + offsetOfByte, 1, count, outSize, bitrate);
}

unsigned int opus_get_encode_data(unsigned char *out, int size)
{
	int n = size < encodedSize ? size : encodedSize;
	if (n > 0)
		memcpy(out, encoded, (size_t)n);
	return n > 0 ? (unsigned int)n : 0;
}

int opus_get_decode_datasize(const unsigned char *in, int size)
{
	int pos = 0, samples = 0;
	while (HAVE_OPUS && pos + 2 <= size) {
		int len = in[pos] | in[pos + 1] << 8, n;
		if (len <= 0 || pos + 2 + len > size || (n = opus_packet_get_nb_samples(in + pos + 2, len, SAMPLE_RATE)) < 0)
			break;
		samples += n;
		pos += 2 + len;
	}
	return samples;
}

int opus_decode_to_float(const unsigned char *in, int size, float *out, int outSize)
{
	int err = -1, pos = 0, written = 0;
	void *dec = HAVE_OPUS ? opus_decoder_create(SAMPLE_RATE, 1, &err) : NULL;
	if (!dec)
		return 0;
	while (err == OPUS_OK && pos + 2 <= size) {
		int len = in[pos] | in[pos + 1] << 8, n;
		if (len <= 0 || pos + 2 + len > size)
			break;
		n = opus_decode_float(dec, in + pos + 2, len, out + written, outSize - written, 0);
		if (n < 0)
			err = n;
		else
			written += n;
		pos += 2 + len;
	}
	opus_decoder_destroy(dec);
	return err == OPUS_OK && pos == size;
}

int pcm_encode_from_float(const unsigned char *in, int offsetOfByte, int count, short *out, int outSize)
{
	const float *samples = (const float *)(in + offsetOfByte);
	int i;
	if (count > outSize)
		return 0;
	for (i = 0; i < count; i++)
		out[i] = toPcm(samples[i]);
	return 1;
}

int float_decode_from_pcm(const short *in, int count, float *out, int outSize)
{
	int i;
	if (count > outSize)
		return 0;
	for (i = 0; i < count; i++)
		out[i] = in[i] / 32768.0f;
	return 1;
}
