/* Stands in for the maker's sea physics in AngelicaMobile (GamePhisics): open sea with no hills unless a hill data file is loaded; hills block the line of sight and lift the ground; shells fly a plain ballistic arc. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>

/* A hill file is text, one hill a line: "height x1 z1 x2 z2 ..." (a polygon on the sea plane). */
typedef struct { float x, y; } Vec2;
typedef struct { float height; int count; Vec2 *v; } Hill;
typedef struct HillSet { int num; Hill *hills; struct HillSet *next; } HillSet;

static HillSet *loaded;

static int insidePoly(const Hill *h, float x, float z)
{
	int i, j, in = 0;
	for (i = 0, j = h->count - 1; i < h->count; j = i++) {
		const Vec2 *a = &h->v[i], *b = &h->v[j];
		if ((a->y > z) != (b->y > z) && x < (b->x - a->x) * (z - a->y) / (b->y - a->y) + a->x)
			in = !in;
	}
	return in;
}

static float cross(Vec2 o, Vec2 a, Vec2 b)
{
	return (a.x - o.x) * (b.y - o.y) - (a.y - o.y) * (b.x - o.x);
}

static int segmentsCross(Vec2 p1, Vec2 p2, Vec2 q1, Vec2 q2)
{
	float d1 = cross(q1, q2, p1), d2 = cross(q1, q2, p2);
	float d3 = cross(p1, p2, q1), d4 = cross(p1, p2, q2);
	return ((d1 > 0) != (d2 > 0)) && ((d3 > 0) != (d4 > 0));
}

int exp_WSPUpdate(float t)
{
	(void)t;
	return 0;
}

int exp_WSPhysicsShipsVisible(float x1, float y1, float x2, float y2)
{
	Vec2 a = { x1, y1 }, b = { x2, y2 };
	HillSet *s;
	int i, k;
	for (s = loaded; s; s = s->next)
		for (i = 0; i < s->num; i++) {
			Hill *h = &s->hills[i];
			if (h->count < 3)
				continue;
			if (insidePoly(h, x1, y1) || insidePoly(h, x2, y2))
				return 0;
			for (k = 0; k < h->count; k++)
				if (segmentsCross(a, b, h->v[k], h->v[(k + 1) % h->count]))
					return 0;
		}
	return 1;
}

float exp_WSPhysicsGetMissileFlyTime(float v, float attrMax, float attrAng, float posx, float posz, float dstx, float dstz)
{
	float dx = dstx - posx, dz = dstz - posz;
	float d = sqrtf(dx * dx + dz * dz), ang, maxAng;
	if (v <= 0)
		return 0;
	if (attrMax <= 0)
		return d / v;
	ang = 0.5f * asinf(d >= attrMax ? 1.0f : d / attrMax);
	maxAng = attrAng * (float)M_PI / 180.0f;
	if (maxAng > 0 && ang > maxAng)
		ang = maxAng;
	return d / (v * cosf(ang));
}

float exp_WSPhysicsGetHillHeight(float x, float z)
{
	float best = 0;
	HillSet *s;
	int i;
	for (s = loaded; s; s = s->next)
		for (i = 0; i < s->num; i++)
			if (s->hills[i].count >= 3 && s->hills[i].height > best && insidePoly(&s->hills[i], x, z))
				best = s->hills[i].height;
	return best;
}

static void freeSet(HillSet *s)
{
	int i;
	for (i = 0; i < s->num; i++)
		free(s->hills[i].v);
	free(s->hills);
	free(s);
}

void *exp_WSPhysicsGetHillData(const char *fileName, int *hillNum, int *hillPolyPos)
{
	FILE *f = fileName ? fopen(fileName, "r") : NULL;
	HillSet *s;
	char line[8192];
	*hillNum = 0;
	*hillPolyPos = 0;
	if (!f)
		return NULL;
	s = calloc(1, sizeof *s);
	while (fgets(line, sizeof line, f)) {
		Hill h = { 0, 0, NULL };
		char *p = line, *end;
		float x, z;
		h.height = strtof(p, &end);
		if (end == p)
			continue;
		for (p = end;; p = end) {
			x = strtof(p, &end);
			if (end == p)
				break;
			p = end;
			z = strtof(p, &end);
			if (end == p)
				break;
			h.v = realloc(h.v, (h.count + 1) * sizeof *h.v);
			h.v[h.count].x = x;
			h.v[h.count].y = z;
			h.count++;
		}
		s->hills = realloc(s->hills, (s->num + 1) * sizeof *s->hills);
		s->hills[s->num++] = h;
		*hillPolyPos += h.count;
	}
	fclose(f);
	if (s->num == 0) {
		freeSet(s);
		return NULL;
	}
	s->next = loaded;
	loaded = s;
	*hillNum = s->num;
	return s;
}

void exp_WSPhysicsReleaseHillData(void *hill)
{
	HillSet **p;
	for (p = &loaded; *p; p = &(*p)->next)
		if (*p == hill) {
			*p = ((HillSet *)hill)->next;
			freeSet(hill);
			return;
		}
}

int exp_WSPhysicsHillVertexCount(void *hill, int index)
{
	HillSet *s = hill;
	if (!s || index < 0 || index >= s->num)
		return 0;
	return s->hills[index].count;
}

void exp_WSPhysicsHillVertexData(void *hill, int index, Vec2 *v)
{
	HillSet *s = hill;
	int i;
	if (!s || !v || index < 0 || index >= s->num)
		return;
	for (i = 0; i < s->hills[index].count; i++)
		v[i] = s->hills[index].v[i];
}
