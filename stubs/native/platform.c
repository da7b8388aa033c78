/* Stands in for the platform side of the maker's native library AngelicaMobile: system language, device id and MAC, the AutoMove bit image, ANativeRuntime's log, exception and Lua-state hooks, the LuaQProfiler server, and the Facebook/Kochava/quit-tips SDK calls (plain: they log). */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <math.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>
#include <netinet/in.h>
#include <sys/socket.h>
#include <lua.h>

enum { LOG_ERROR = 0, LOG_WARNING = 2, LOG_LOG = 3 };

typedef void (*UnityLogFunc)(int type, const char *log);
typedef void (*UnityExceptionFunc)(const char *log);

static UnityLogFunc unityLog;
static UnityExceptionFunc unityException;
static lua_State *luaState;
static char assetPath[1024];

static void nativeLog(int type, const char *fmt, const char *a, const char *b)
{
	char buf[1024];
	snprintf(buf, sizeof buf, fmt, a, b);
	if (unityLog)
		unityLog(type, buf);
	else
		fprintf(stderr, "%s\n", buf);
}

void setupAssetFILEWrapper(const char *path)
{
	snprintf(assetPath, sizeof assetPath, "%s", path ? path : "");
}

void exp_init_UnityLog(UnityLogFunc func)
{
	unityLog = func;
}

void exp_init_UnityException(UnityExceptionFunc func)
{
	unityException = func;
}

void exp_crash(void)
{
	if (unityException)
		unityException("exp_crash: native crash requested");
	abort();
}

void exp_setup_luastate(lua_State *L)
{
	luaState = L;
}

void exp_clear_luastate(void)
{
	luaState = NULL;
}

void exp_BILog(const char *serverId, const char *msg)
{
	nativeLog(LOG_LOG, "[bilog] %s %s", serverId ? serverId : "", msg ? msg : "");
}

void FacebookTrackEvent(const char *key)
{
	nativeLog(LOG_LOG, "[facebook] %s%s", key ? key : "", "");
}

void KochavaTrackEvent(const char *key)
{
	nativeLog(LOG_LOG, "[kochava] %s%s", key ? key : "", "");
}

void showQuitTips(void)
{
	nativeLog(LOG_LOG, "[quittips] %s%s", "press back again to quit", "");
}

/* ECLanguage.Type: Unknown, Chinese, ChineseTraditional, English, French, Japanese, Korean, Spanish, Russian, Italian, German */
int exp_GetSysLang(void)
{
	static const char *codes[] = { "en", "fr", "ja", "ko", "es", "ru", "it", "de" };
	const char *names[] = { "LC_ALL", "LC_MESSAGES", "LANG" };
	const char *lang = NULL;
	int i;
	for (i = 0; i < 3 && (!lang || !*lang); i++)
		lang = getenv(names[i]);
	if (!lang || strlen(lang) < 2)
		return 0;
	if (strncmp(lang, "zh", 2) == 0)
		return (strstr(lang, "TW") || strstr(lang, "HK") || strstr(lang, "Hant")) ? 2 : 1;
	for (i = 0; i < 8; i++)
		if (strncmp(lang, codes[i], 2) == 0)
			return i + 3;
	return 0;
}

/* MD5 (RFC 1321) for the hashed device id */
static void md5(const unsigned char *msg, size_t len, unsigned char out[16])
{
	static const uint32_t K[64] = {
		0xd76aa478, 0xe8c7b756, 0x242070db, 0xc1bdceee, 0xf57c0faf, 0x4787c62a, 0xa8304613, 0xfd469501,
		0x698098d8, 0x8b44f7af, 0xffff5bb1, 0x895cd7be, 0x6b901122, 0xfd987193, 0xa679438e, 0x49b40821,
		0xf61e2562, 0xc040b340, 0x265e5a51, 0xe9b6c7aa, 0xd62f105d, 0x02441453, 0xd8a1e681, 0xe7d3fbc8,
		0x21e1cde6, 0xc33707d6, 0xf4d50d87, 0x455a14ed, 0xa9e3e905, 0xfcefa3f8, 0x676f02d9, 0x8d2a4c8a,
		0xfffa3942, 0x8771f681, 0x6d9d6122, 0xfde5380c, 0xa4beea44, 0x4bdecfa9, 0xf6bb4b60, 0xbebfbc70,
		0x289b7ec6, 0xeaa127fa, 0xd4ef3085, 0x04881d05, 0xd9d4d039, 0xe6db99e5, 0x1fa27cf8, 0xc4ac5665,
		0xf4292244, 0x432aff97, 0xab9423a7, 0xfc93a039, 0x655b59c3, 0x8f0ccc92, 0xffeff47d, 0x85845dd1,
		0x6fa87e4f, 0xfe2ce6e0, 0xa3014314, 0x4e0811a1, 0xf7537e82, 0xbd3af235, 0x2ad7d2bb, 0xeb86d391 };
	static const int R[16] = { 7, 12, 17, 22, 5, 9, 14, 20, 4, 11, 16, 23, 6, 10, 15, 21 };
	uint32_t h[4] = { 0x67452301, 0xefcdab89, 0x98badcfe, 0x10325476 };
	size_t total = ((len + 8) / 64 + 1) * 64, off;
	unsigned char *buf = calloc(total, 1);
	uint64_t bits = (uint64_t)len * 8;
	int i;
	memcpy(buf, msg, len);
	buf[len] = 0x80;
	for (i = 0; i < 8; i++)
		buf[total - 8 + i] = (unsigned char)(bits >> (8 * i));
	for (off = 0; off < total; off += 64) {
		uint32_t w[16], a = h[0], b = h[1], c = h[2], d = h[3];
		for (i = 0; i < 16; i++)
			w[i] = buf[off + i * 4] | buf[off + i * 4 + 1] << 8 | buf[off + i * 4 + 2] << 16 | (uint32_t)buf[off + i * 4 + 3] << 24;
		for (i = 0; i < 64; i++) {
			uint32_t f, t;
			int g;
			if (i < 16) { f = (b & c) | (~b & d); g = i; }
			else if (i < 32) { f = (d & b) | (~d & c); g = (5 * i + 1) % 16; }
			else if (i < 48) { f = b ^ c ^ d; g = (3 * i + 5) % 16; }
			else { f = c ^ (b | ~d); g = (7 * i) % 16; }
			t = d;
			d = c;
			c = b;
			f += a + K[i] + w[g];
			b += (f << R[i / 16 * 4 + i % 4]) | (f >> (32 - R[i / 16 * 4 + i % 4]));
			a = t;
		}
		h[0] += a; h[1] += b; h[2] += c; h[3] += d;
	}
	free(buf);
	for (i = 0; i < 16; i++)
		out[i] = (unsigned char)(h[i / 4] >> (8 * (i % 4)));
}

static int readLine(const char *path, char *buf, size_t size)
{
	FILE *f = fopen(path, "r");
	size_t n;
	if (!f)
		return 0;
	n = fgets(buf, (int)size, f) ? strcspn(buf, "\r\n") : 0;
	buf[n] = 0;
	fclose(f);
	return n > 0;
}

/* the returned strings are freed by the marshaller (free) */
char *exp_GetDeviceId(int hashed)
{
	char id[256], *ret;
	unsigned char digest[16];
	int i;
	if (!readLine("/etc/machine-id", id, sizeof id) && !readLine("/var/lib/dbus/machine-id", id, sizeof id))
		gethostname(id, sizeof id);
	if (!hashed)
		return strdup(id);
	md5((const unsigned char *)id, strlen(id), digest);
	ret = malloc(33);
	for (i = 0; i < 16; i++)
		sprintf(ret + i * 2, "%02x", digest[i]);
	return ret;
}

char *exp_GetMacAddress(void)
{
	char path[512], mac[64] = "00:00:00:00:00:00";
	DIR *dir = opendir("/sys/class/net");
	struct dirent *e;
	while (dir && (e = readdir(dir)) != NULL) {
		char addr[64];
		if (e->d_name[0] == '.' || strcmp(e->d_name, "lo") == 0)
			continue;
		snprintf(path, sizeof path, "/sys/class/net/%s/address", e->d_name);
		if (readLine(path, addr, sizeof addr) && strcmp(addr, "00:00:00:00:00:00") != 0) {
			strcpy(mac, addr);
			break;
		}
	}
	if (dir)
		closedir(dir);
	return strdup(mac);
}

/* AutoMove's bit image: a set bit marks a blocked cell; the last image made is the one exp_GetPixel reads. Saved as binary PBM (P4). */
typedef struct {
	int width, height;
	unsigned char *bits;
} BitImage;

static BitImage *currentImage;

BitImage *exp_CreateBitImage(int width, int height)
{
	BitImage *img;
	if (width <= 0 || height <= 0)
		return NULL;
	img = malloc(sizeof *img);
	img->width = width;
	img->height = height;
	img->bits = calloc((size_t)(width + 7) / 8 * height, 1);
	currentImage = img;
	return img;
}

void exp_SetBitImagePixel(BitImage *img, int u, int v, int set)
{
	unsigned char *byte;
	if (!img || u < 0 || v < 0 || u >= img->width || v >= img->height)
		return;
	byte = img->bits + (size_t)v * ((img->width + 7) / 8) + u / 8;
	if (set)
		*byte |= (unsigned char)(0x80 >> (u % 8));
	else
		*byte &= (unsigned char)~(0x80 >> (u % 8));
}

int exp_SaveBitImage(BitImage *img, const char *path)
{
	FILE *f;
	size_t size;
	int ok;
	if (!img || !path || !(f = fopen(path, "wb"))) {
		nativeLog(LOG_ERROR, "exp_SaveBitImage: cannot write %s%s", path ? path : "(null)", "");
		return 0;
	}
	size = (size_t)(img->width + 7) / 8 * img->height;
	ok = fprintf(f, "P4\n%d %d\n", img->width, img->height) > 0 && fwrite(img->bits, 1, size, f) == size;
	return fclose(f) == 0 && ok;
}

void exp_ReleaseBitImage(BitImage *img)
{
	if (!img)
		return;
	if (img == currentImage)
		currentImage = NULL;
	free(img->bits);
	free(img);
}

int exp_GetPixel(float x, float z)
{
	int u = (int)floorf(x), v = (int)floorf(z);
	if (!currentImage)
		return 1;
	if (u < 0 || v < 0 || u >= currentImage->width || v >= currentImage->height)
		return 0;
	return !(currentImage->bits[(size_t)v * ((currentImage->width + 7) / 8) + u / 8] & (0x80 >> (u % 8)));
}

/* LuaQProfiler: a TCP server on 127.0.0.1 that sends each connected client a line per frame with the Lua heap of the state set up */
#define QPROFILER_MAX_CLIENTS 8

static int profilerSocket = -1;
static int profilerClients[QPROFILER_MAX_CLIENTS];
static int profilerClientCount;

int exp_lua_qprofiler_listen(int port)
{
	struct sockaddr_in addr;
	int one = 1, s;
	if (profilerSocket >= 0)
		return 1;
	s = socket(AF_INET, SOCK_STREAM, 0);
	if (s < 0)
		return 0;
	setsockopt(s, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
	memset(&addr, 0, sizeof addr);
	addr.sin_family = AF_INET;
	addr.sin_port = htons((unsigned short)port);
	addr.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
	if (bind(s, (struct sockaddr *)&addr, sizeof addr) != 0 || listen(s, 4) != 0) {
		close(s);
		return 0;
	}
	fcntl(s, F_SETFL, fcntl(s, F_GETFL, 0) | O_NONBLOCK);
	profilerSocket = s;
	return 1;
}

void exp_lua_qprofiler_update(int frameCount)
{
	char line[128];
	int c, i, len;
	if (profilerSocket < 0)
		return;
	while (profilerClientCount < QPROFILER_MAX_CLIENTS && (c = accept(profilerSocket, NULL, NULL)) >= 0)
		profilerClients[profilerClientCount++] = c;
	len = snprintf(line, sizeof line, "frame %d luamem %d\n", frameCount, luaState ? lua_gc(luaState, LUA_GCCOUNT, 0) : 0);
	for (i = 0; i < profilerClientCount; i++) {
		if (send(profilerClients[i], line, (size_t)len, MSG_NOSIGNAL | MSG_DONTWAIT) < 0 && errno != EAGAIN) {
			close(profilerClients[i]);
			profilerClients[i--] = profilerClients[--profilerClientCount];
		}
	}
}

void exp_lua_qprofiler_shudown(void)
{
	while (profilerClientCount > 0)
		close(profilerClients[--profilerClientCount]);
	if (profilerSocket >= 0)
		close(profilerSocket);
	profilerSocket = -1;
}
