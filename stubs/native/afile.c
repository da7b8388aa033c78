/* Stands in for the file layer (exp_af_*) of the maker's native engine library AngelicaMobile: layers are folders, a package is a folder standing for the .pck file. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define AF_MAX_LAYERS 16
#define AF_MAX_PATH 1024

typedef struct AFPackage {
	int layer;
	char dir[AF_MAX_PATH];
	char folder[AF_MAX_PATH];
	struct AFPackage *next;
} AFPackage;

typedef struct {
	char dir[AF_MAX_PATH];
	int used, allowSepFile, readOnly, keepFullPath;
} AFLayer;

static AFLayer layers[AF_MAX_LAYERS];
static AFPackage *packages;
static int algorithmId;

static void normalize(char *dst, const char *src)
{
	size_t i;
	for (i = 0; i + 1 < AF_MAX_PATH && src[i]; i++)
		dst[i] = src[i] == '\\' ? '/' : src[i];
	while (i > 1 && dst[i - 1] == '/')
		i--;
	dst[i] = 0;
}

static int join(char *dst, const char *dir, const char *rel)
{
	return snprintf(dst, AF_MAX_PATH, "%s/%s", dir, rel) < AF_MAX_PATH;
}

static int isfile(const char *path)
{
	struct stat st;
	return stat(path, &st) == 0 && S_ISREG(st.st_mode);
}

static int isdir(const char *path)
{
	struct stat st;
	return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

static int validlayer(int layer)
{
	return layer >= 0 && layer < AF_MAX_LAYERS;
}

/* layer by layer: its packages, then its folder if it allows separate files; last the path itself */
static int resolve(const char *path, char *real, int usePackages, int *inPackage)
{
	char p[AF_MAX_PATH];
	int i;
	normalize(p, path);
	*inPackage = 0;
	if (p[0] != '/') {
		for (i = 0; i < AF_MAX_LAYERS; i++) {
			AFPackage *pk;
			for (pk = usePackages ? packages : NULL; pk; pk = pk->next) {
				size_t n = strlen(pk->folder);
				if (pk->layer != i || (n && (strncasecmp(p, pk->folder, n) != 0 || p[n] != '/')))
					continue;
				if (join(real, pk->dir, n ? p + n + 1 : p) && isfile(real)) {
					*inPackage = 1;
					return 1;
				}
			}
			if (layers[i].used && layers[i].allowSepFile && join(real, layers[i].dir, p) && isfile(real))
				return 1;
		}
	}
	strcpy(real, p);
	return isfile(real);
}

static int readall(const char *path, void **data, int *length)
{
	FILE *f = fopen(path, "rb");
	char *buf = NULL;
	long n = -1;
	if (f && fseek(f, 0, SEEK_END) == 0)
		n = ftell(f);
	if (n >= 0 && fseek(f, 0, SEEK_SET) == 0)
		buf = malloc(n ? n : 1);
	if (buf && fread(buf, 1, n, f) != (size_t)n) {
		free(buf);
		buf = NULL;
	}
	if (f)
		fclose(f);
	if (!buf)
		return 0;
	*data = buf;
	*length = (int)n;
	return 1;
}

static int readfile(const char *path, void **data, int *length, int usePackages)
{
	char real[AF_MAX_PATH];
	int inPackage;
	*data = NULL;
	*length = 0;
	return path && resolve(path, real, usePackages, &inPackage) && readall(real, data, length);
}

int exp_af_Initialize(void)
{
	return 1;
}

void exp_af_CloseAllFilePackages(void)
{
	while (packages) {
		AFPackage *next = packages->next;
		free(packages);
		packages = next;
	}
}

int exp_af_Finalize(void)
{
	exp_af_CloseAllFilePackages();
	memset(layers, 0, sizeof layers);
	return 1;
}

int exp_af_InitPackageLayer(int layer, const char *dir, int allowSepFile)
{
	if (!validlayer(layer) || !dir)
		return 0;
	normalize(layers[layer].dir, dir);
	layers[layer].used = 1;
	layers[layer].allowSepFile = allowSepFile;
	return 1;
}

void exp_af_SetReadOnly(int layer, int b)
{
	if (validlayer(layer))
		layers[layer].readOnly = b;
}

void exp_af_SetKeepFullPath(int layer, int b)
{
	if (validlayer(layer))
		layers[layer].keepFullPath = b;
}

void exp_af_SetAlgorithmID(int id)
{
	algorithmId = id;
}

int exp_af_OpenFilePackage(int layer, const char *pckFile, int pckFileLen, const char *folder, int folderLen)
{
	char pck[AF_MAX_PATH];
	AFPackage *pk;
	(void)pckFileLen;
	(void)folderLen;
	if (!validlayer(layer) || !pckFile || !(pk = calloc(1, sizeof *pk)))
		return 0;
	normalize(pck, pckFile);
	if (pck[0] != '/' && layers[layer].used)
		join(pk->dir, layers[layer].dir, pck);
	else
		strcpy(pk->dir, pck);
	normalize(pk->folder, folder ? folder : "");
	if (!isdir(pk->dir)) {
		free(pk);
		return 0;
	}
	pk->layer = layer;
	pk->next = packages;
	packages = pk;
	return 1;
}

int exp_af_ReadFileAllBytes(const char *path, int pathLen, void **data, int *length)
{
	(void)pathLen;
	return readfile(path, data, length, 1);
}

int exp_af_ReadSepFileAllBytes(const char *path, int pathLen, void **data, int *length)
{
	(void)pathLen;
	return readfile(path, data, length, 0);
}

void exp_af_ReleaseFileBuffer(void *buffer)
{
	free(buffer);
}

int exp_af_IsFileExist(const char *path)
{
	char real[AF_MAX_PATH];
	int inPackage;
	return path && resolve(path, real, 1, &inPackage);
}

int exp_af_GetFileInfoInRealPckFile(const char *path, char *pckFileName, long long *offset, unsigned char *isCompressed)
{
	char real[AF_MAX_PATH];
	int inPackage;
	*offset = 0;
	*isCompressed = 0;
	if (!path || !resolve(path, real, 1, &inPackage) || !inPackage)
		return 0;
	strcpy(pckFileName, real);
	return 1;
}
