/*
 * STAND-IN, not the real scanner control and not Windows' ole32.
 *
 * There is no COM and no scanner on Linux. Mono creates DSDLib.DsdClass by calling
 * CoCreateInstance from "ole32.dll", which it finds as libole32.so on LD_LIBRARY_PATH.
 * This file answers that call with a small native object that has the control's
 * _DDsd vtable and an IConnectionPointContainer with one connection point for
 * _DDsdEvents, so that DSDLib's own code runs against it. No image is really taken:
 * the device keeps its settings, counts its scans and reports what a scan would give.
 *
 * Build: gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c
 */
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define E_NOTIMPL ((HRESULT)0x80004001)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define CONNECT_E_NOCONNECTION ((HRESULT)0x80040200)

static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IDispatch = { 0x00020400, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID__DDsd = { 0xF56A37C3, 0x7049, 0x11D0, { 0x9A, 0x3F, 0x00, 0xC0, 0x95, 0xED, 0x7D, 0xD4 } };
static const GUID IID__DDsdEvents = { 0xF56A37C4, 0x7049, 0x11D0, { 0x9A, 0x3F, 0x00, 0xC0, 0x95, 0xED, 0x7D, 0xD4 } };
static const GUID CLSID_Dsd = { 0xF56A37C5, 0x7049, 0x11D0, { 0x9A, 0x3F, 0x00, 0xC0, 0x95, 0xED, 0x7D, 0xD4 } };
static const GUID IID_IConnectionPointContainer = { 0xB196B284, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };

/* The device's own answers. */
#define STATUS_CLOSED 0
#define STATUS_OPEN 1
#define ERR_NOT_OPEN 1
#define ERR_BAD_PIXEL_SIZE 2
#define ERR_NO_IMAGE 3
#define SCAN_GOOD 0
#define SENSOR_WIDTH_UM 36000
#define SENSOR_HEIGHT_UM 24000
#define MAX_PIXEL_VALUE 4095
#define DEFAULT_PIXEL_SIZE_UM 20
#define STANDIN_VERSION 100
#define STANDIN_SERIAL "STANDIN-0001"

/* A string the device keeps: its own copy of UTF-16 units. */
typedef struct { uint16_t *units; uint32_t count; } Text;

typedef struct { uint32_t cookie; void **sink; } Sink;

typedef struct Control {
	void **dsd_vtbl;        /* IUnknown, IDispatch, _DDsd */
	void **container_vtbl;  /* IConnectionPointContainer */
	void **point_vtbl;      /* IConnectionPoint, the one for _DDsdEvents */
	uint32_t refs;
	int open, scanner_type;
	Text image_store, patient_name;
	int pixel_size, image_format, image_count, image_waiting;
	Sink *sinks;
	uint32_t sink_count, next_cookie;
} Control;

#define FROM(ptr, field) ((Control *)((char *)(ptr) - offsetof(Control, field)))
#define CALL(obj, slot, type) ((type)((*(void ***)(obj))[slot]))

static int same(const GUID *a, const GUID *b) { return memcmp(a, b, sizeof(GUID)) == 0; }

static void text_set(Text *t, const uint16_t *units, uint32_t count)
{
	free(t->units);
	t->units = malloc((count + 1) * sizeof(uint16_t));
	if (count)
		memcpy(t->units, units, count * sizeof(uint16_t));
	t->count = count;
}

static void text_set_bstr(Text *t, BSTR b)
{
	text_set(t, b, b ? ((uint32_t *)b)[-1] / 2 : 0);
}

static void text_add(Text *t, const uint16_t *units, uint32_t count)
{
	t->units = realloc(t->units, (t->count + count + 1) * sizeof(uint16_t));
	if (count)
		memcpy(t->units + t->count, units, count * sizeof(uint16_t));
	t->count += count;
}

static void text_add_ascii(Text *t, const char *s)
{
	while (*s) {
		uint16_t unit = (uint8_t)*s++;
		text_add(t, &unit, 1);
	}
}

/* A returned BSTR is malloc'd as byte count, units and a 0 unit; Mono frees it. */
static BSTR text_bstr(const Text *t)
{
	uint32_t *block = malloc(4 + t->count * 2 + 2);
	BSTR b = (BSTR)(block + 1);
	block[0] = t->count * 2;
	if (t->count)
		memcpy(b, t->units, t->count * 2);
	b[t->count] = 0;
	return b;
}

static BSTR ascii_bstr(const char *s)
{
	Text t = { 0 };
	BSTR b;
	text_add_ascii(&t, s);
	b = text_bstr(&t);
	free(t.units);
	return b;
}

/* ---- events: every advised sink is asked for _DDsdEvents and called at its slot ---- */

typedef void (*IntEvent)(void *, int);
typedef void (*IntBstrEvent)(void *, int, BSTR);
typedef HRESULT (*QueryFn)(void *, const GUID *, void **);
typedef uint32_t (*RefFn)(void *);

static void fire(Control *c, int slot, int value, const Text *text)
{
	/* The sinks are held for the whole round, so a handler may unadvise while it runs. */
	uint32_t i, n = c->sink_count;
	void ***sinks = malloc((n ? n : 1) * sizeof(void **));
	BSTR b = text ? text_bstr(text) : NULL;
	for (i = 0; i < n; i++) {
		sinks[i] = c->sinks[i].sink;
		CALL(sinks[i], 1, RefFn)(sinks[i]);
	}
	for (i = 0; i < n; i++) {
		void *events = NULL;
		if (CALL(sinks[i], 0, QueryFn)(sinks[i], &IID__DDsdEvents, &events) == S_OK && events) {
			if (text)
				CALL(events, slot, IntBstrEvent)(events, value, b);
			else
				CALL(events, slot, IntEvent)(events, value);
			CALL(events, 2, RefFn)(events);
		}
		CALL(sinks[i], 2, RefFn)(sinks[i]);
	}
	if (b)
		free((uint32_t *)b - 1);
	free(sinks);
}

#define END_OF_IMAGE 7
#define STATUS_EVENT 8
#define MC_STATUS_EVENT 9

/* ---- IUnknown of the control, shared by all three of its interfaces ---- */

static HRESULT query(Control *c, const GUID *iid, void **out)
{
	if (same(iid, &IID_IUnknown) || same(iid, &IID_IDispatch) || same(iid, &IID__DDsd))
		*out = &c->dsd_vtbl;
	else if (same(iid, &IID_IConnectionPointContainer))
		*out = &c->container_vtbl;
	else {
		*out = NULL;
		return E_NOINTERFACE;
	}
	c->refs++;
	return S_OK;
}

static uint32_t add_ref(Control *c) { return ++c->refs; }

static uint32_t release(Control *c)
{
	uint32_t i, left = --c->refs;
	if (left == 0) {
		for (i = 0; i < c->sink_count; i++)
			CALL(c->sinks[i].sink, 2, RefFn)(c->sinks[i].sink);
		free(c->sinks);
		free(c->image_store.units);
		free(c->patient_name.units);
		free(c);
	}
	return left;
}

static HRESULT not_implemented() { return E_NOTIMPL; }

/* ---- _DDsd ---- */

static HRESULT dsd_query(void *self, const GUID *iid, void **out) { return query(FROM(self, dsd_vtbl), iid, out); }
static uint32_t dsd_add_ref(void *self) { return add_ref(FROM(self, dsd_vtbl)); }
static uint32_t dsd_release(void *self) { return release(FROM(self, dsd_vtbl)); }

#define DEVICE Control *c = FROM(self, dsd_vtbl)

static void set_open(Control *c, int open)
{
	int changed = c->open != open;
	c->open = open;
	if (changed)
		fire(c, STATUS_EVENT, open ? STATUS_OPEN : STATUS_CLOSED, NULL);
}

static int OpenScanner(void *self, int scanner_type, int options, BSTR work_dir)
{
	DEVICE;
	(void)options;
	(void)work_dir;
	c->scanner_type = scanner_type;
	set_open(c, 1);
	return 0;
}

static int CloseScanner(void *self)
{
	DEVICE;
	set_open(c, 0);
	return 0;
}

/* Setup, the service menu and reserving all need an open scanner and do nothing more here. */
static int needs_open(void *self, int options)
{
	DEVICE;
	(void)options;
	return c->open ? 0 : ERR_NOT_OPEN;
}

static int GetScannerStatus(void *self)
{
	DEVICE;
	return c->open ? STATUS_OPEN : STATUS_CLOSED;
}

static BSTR GetScannerLabel(void *self)
{
	char label[64];
	DEVICE;
	snprintf(label, sizeof label, "Stand-in scanner, type %d", c->scanner_type);
	return ascii_bstr(label);
}

static int SetImageStore(void *self, BSTR image_store)
{
	DEVICE;
	text_set_bstr(&c->image_store, image_store);
	return 0;
}

static BSTR GetImageStore(void *self)
{
	DEVICE;
	return text_bstr(&c->image_store);
}

static int GetScannerVersion(void *self)
{
	(void)self;
	return STANDIN_VERSION;
}

static Text image_id(Control *c)
{
	char number[16];
	Text id = { 0 };
	snprintf(number, sizeof number, "-%d", c->image_count);
	text_add(&id, c->patient_name.units, c->patient_name.count);
	text_add_ascii(&id, number);
	return id;
}

static int ActivateScan(void *self, int options)
{
	Text id;
	DEVICE;
	(void)options;
	if (!c->open)
		return ERR_NOT_OPEN;
	c->image_count++;
	c->image_waiting = 1;
	id = image_id(c);
	fire(c, END_OF_IMAGE, SCAN_GOOD, NULL);
	fire(c, MC_STATUS_EVENT, c->image_count, &id);
	free(id.units);
	return 0;
}

static int GetImageStatus(void *self)
{
	DEVICE;
	return c->image_waiting;
}

static int GetImageSize(void *self)
{
	DEVICE;
	return (SENSOR_WIDTH_UM / c->pixel_size) * (SENSOR_HEIGHT_UM / c->pixel_size);
}

static int GetPixelRange(void *self)
{
	(void)self;
	return MAX_PIXEL_VALUE;
}

static int GetImageFormat(void *self)
{
	DEVICE;
	return c->image_format;
}

static int SetPixelSize(void *self, int pixel_size)
{
	DEVICE;
	if (pixel_size <= 0)
		return ERR_BAD_PIXEL_SIZE;
	c->pixel_size = pixel_size;
	return 0;
}

static int GetPixelSize(void *self)
{
	DEVICE;
	return c->pixel_size;
}

static int SetImageFormat(void *self, int image_format)
{
	DEVICE;
	c->image_format = image_format;
	return 0;
}

static int DiscardImage(void *self)
{
	DEVICE;
	if (!c->image_waiting)
		return ERR_NO_IMAGE;
	c->image_waiting = 0;
	return 0;
}

static BSTR GetImageId(void *self)
{
	BSTR b;
	Text id;
	DEVICE;
	id = image_id(c);
	b = text_bstr(&id);
	free(id.units);
	return b;
}

static BSTR GetImageParms(void *self)
{
	char parms[128] = "";
	DEVICE;
	if (c->image_waiting)
		snprintf(parms, sizeof parms, "pixelsize=%dum format=%d width=%d height=%d", c->pixel_size,
			c->image_format, SENSOR_WIDTH_UM / c->pixel_size, SENSOR_HEIGHT_UM / c->pixel_size);
	return ascii_bstr(parms);
}

static BSTR GetDeviceSerialNumber(void *self)
{
	(void)self;
	return ascii_bstr(STANDIN_SERIAL);
}

static int SetPatientName(void *self, BSTR patient_name)
{
	DEVICE;
	text_set_bstr(&c->patient_name, patient_name);
	return 0;
}

/* Slots 0-6 are IUnknown's and IDispatch's, then _DDsd's methods in DispId order. */
static void *dsd_vtbl[] = {
	dsd_query, dsd_add_ref, dsd_release,
	not_implemented, not_implemented, not_implemented, not_implemented,
	OpenScanner, CloseScanner, needs_open, GetScannerStatus, GetScannerLabel, SetImageStore,
	GetImageStore, GetScannerVersion, ActivateScan, GetImageStatus, GetImageSize, GetPixelRange,
	GetImageFormat, SetPixelSize, GetPixelSize, needs_open, SetImageFormat, DiscardImage,
	GetImageId, GetImageParms, GetDeviceSerialNumber, needs_open, SetPatientName,
};

/* ---- IConnectionPointContainer ---- */

static HRESULT container_query(void *self, const GUID *iid, void **out) { return query(FROM(self, container_vtbl), iid, out); }
static uint32_t container_add_ref(void *self) { return add_ref(FROM(self, container_vtbl)); }
static uint32_t container_release(void *self) { return release(FROM(self, container_vtbl)); }

static HRESULT FindConnectionPoint(void *self, const GUID *iid, void **point)
{
	Control *c = FROM(self, container_vtbl);
	if (!same(iid, &IID__DDsdEvents)) {
		*point = NULL;
		return CONNECT_E_NOCONNECTION;
	}
	*point = &c->point_vtbl;
	add_ref(c);
	return S_OK;
}

static void *container_vtbl[] = {
	container_query, container_add_ref, container_release, not_implemented, FindConnectionPoint,
};

/* ---- IConnectionPoint: its references count on the control that owns it ---- */

static HRESULT point_query(void *self, const GUID *iid, void **out)
{
	Control *c = FROM(self, point_vtbl);
	if (!same(iid, &IID_IUnknown) && !same(iid, &IID_IConnectionPoint)) {
		*out = NULL;
		return E_NOINTERFACE;
	}
	*out = self;
	add_ref(c);
	return S_OK;
}

static uint32_t point_add_ref(void *self) { return add_ref(FROM(self, point_vtbl)); }
static uint32_t point_release(void *self) { return release(FROM(self, point_vtbl)); }

static HRESULT Advise(void *self, void **sink, uint32_t *cookie)
{
	Control *c = FROM(self, point_vtbl);
	CALL(sink, 1, RefFn)(sink);
	c->sinks = realloc(c->sinks, (c->sink_count + 1) * sizeof(Sink));
	c->sinks[c->sink_count].cookie = *cookie = c->next_cookie++;
	c->sinks[c->sink_count++].sink = sink;
	return S_OK;
}

static HRESULT Unadvise(void *self, uint32_t cookie)
{
	Control *c = FROM(self, point_vtbl);
	uint32_t i;
	for (i = 0; i < c->sink_count; i++) {
		if (c->sinks[i].cookie == cookie) {
			void **sink = c->sinks[i].sink;
			memmove(c->sinks + i, c->sinks + i + 1, (--c->sink_count - i) * sizeof(Sink));
			CALL(sink, 2, RefFn)(sink);
			return S_OK;
		}
	}
	return CONNECT_E_NOCONNECTION;
}

static void *point_vtbl[] = {
	point_query, point_add_ref, point_release, not_implemented, not_implemented, Advise, Unadvise,
	not_implemented,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, unsigned context, const GUID *iid, void **out)
{
	Control *c;
	HRESULT hr;
	(void)outer;
	(void)context;
	if (!same(clsid, &CLSID_Dsd)) {
		*out = NULL;
		return REGDB_E_CLASSNOTREG;
	}
	c = calloc(1, sizeof(Control));
	c->dsd_vtbl = dsd_vtbl;
	c->container_vtbl = container_vtbl;
	c->point_vtbl = point_vtbl;
	c->pixel_size = DEFAULT_PIXEL_SIZE_UM;
	c->next_cookie = 1;
	c->refs = 1;
	hr = query(c, iid, out);
	release(c);
	return hr;
}
