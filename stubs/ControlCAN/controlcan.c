/* Stand-in for the ControlCAN USB-CAN adapter library (the ZLG VCI_* API that src/USB_CAN.cs
 * imports as "controlcan.dll") and for the battery pack on the bus behind it. Mono loads it as
 * libcontrolcan.so from the program's folder.
 *
 * The pack answers what the program sends (Process_Data_Task and the pages) from a values file:
 * the path in BMS_VALUES, else pack.values in the working directory (format of stubs/pack.values,
 * re-read when its modification time changes). What the program writes is kept in memory and
 * overrides the file's value until the file changes again. Keys besides those of pack.values:
 * bms_name, software_child_version, project, imei, iccid, charge_k, discharge_k,
 * cumulative_charge, cumulative_discharge (Ah), par_version (29 characters: name 8, type 2,
 * version 5, yyyyMMddHHmmss), history_run / history_alarm (records separated by ';') with
 * history_run_header / history_alarm_header, and can_silent = 1 (the pack answers nothing).
 * Text sent in 5-character pieces (history, par_version) is padded with spaces.
 * A firmware image received on 0x7FF is written to CAN_FW_OUT, else can_firmware.bin. */
#include <math.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

typedef struct { uint32_t AccCode, AccMask, Reserved; uint8_t Filter, Timing0, Timing1, Mode; } VCI_INIT_CONFIG;
typedef struct { uint32_t ID, TimeStamp; uint8_t TimeFlag, SendType, RemoteFlag, ExternFlag, DataLen, Data[8], Reserved[3]; } VCI_CAN_OBJ;
typedef struct { uint8_t ErrInterrupt, regMode, regStatus, regALCapture, regECCapture, regEWLimit, regRECounter, regTECounter, Reserved[4]; } VCI_CAN_STATUS;
typedef struct { uint32_t ErrCode; uint8_t Passive_ErrData1, Passive_ErrData2, Passive_ErrData3, ArLost_ErrData; } VCI_ERR_INFO;
typedef struct __attribute__((packed)) {
    uint16_t hw_Version, fw_Version, dr_Version, in_Version, irq_Num;
    uint8_t can_Num;
    char str_Serial_Num[20], str_hw_Type[40];
    uint8_t Reserved[8];
} VCI_BOARD_INFO;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t arrived = PTHREAD_COND_INITIALIZER;
static int opened, started;
static struct timespec t0;

/* ---- receive queue ---- */
#define QLEN 8192
static VCI_CAN_OBJ q[QLEN];
static unsigned qhead, qcount;

static void put(uint32_t id, const uint8_t *d)
{
    if (qcount == QLEN) return; /* full: the frame is lost, as on an overflowing adapter */
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    VCI_CAN_OBJ *o = &q[(qhead + qcount++) % QLEN];
    memset(o, 0, sizeof *o);
    o->ID = id;
    o->TimeStamp = (uint32_t)((t.tv_sec - t0.tv_sec) * 10000 + (t.tv_nsec - t0.tv_nsec) / 100000);
    o->TimeFlag = 1;
    o->DataLen = 8;
    memcpy(o->Data, d, 8);
    pthread_cond_broadcast(&arrived);
}
#define PUT(id, ...) put(id, (const uint8_t[8]){__VA_ARGS__})
#define ACK(id) PUT(id, 'N', 'V', 1)

/* ---- values: the file's and the written ones ---- */
#define MAXKV 512
struct kv { char *key, *val; };
static struct kv filev[MAXKV], memv[MAXKV];
static int nfile, nmem;
static struct timespec mtime;
static char loaded_path[1024];

static void clear(struct kv *v, int *n)
{
    for (int i = 0; i < *n; i++) { free(v[i].key); free(v[i].val); }
    *n = 0;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

static void load(void)
{
    const char *path = getenv("BMS_VALUES");
    if (!path || !*path) path = "pack.values";
    struct stat st;
    struct timespec m = {0, 0};
    if (stat(path, &st) == 0) m = st.st_mtim;
    if (m.tv_sec == mtime.tv_sec && m.tv_nsec == mtime.tv_nsec && strcmp(path, loaded_path) == 0) return;
    mtime = m;
    snprintf(loaded_path, sizeof loaded_path, "%s", path);
    clear(filev, &nfile);
    clear(memv, &nmem);
    FILE *f = fopen(path, "r");
    if (!f) return;
    char line[8192];
    while (fgets(line, sizeof line, f) && nfile < MAXKV) {
        char *c = strchr(line, '#'), *eq;
        if (c) *c = 0;
        if (!(eq = strchr(line, '='))) continue;
        *eq = 0;
        filev[nfile].key = strdup(trim(line));
        filev[nfile++].val = strdup(trim(eq + 1));
    }
    fclose(f);
}

static const char *str(const char *key)
{
    for (int i = 0; i < nmem; i++) if (!strcmp(memv[i].key, key)) return memv[i].val;
    for (int i = 0; i < nfile; i++) if (!strcmp(filev[i].key, key)) return filev[i].val;
    return "";
}

static double num(const char *key) { return atof(str(key)); }

static void set(const char *key, const char *fmt, ...)
{
    char val[8192];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(val, sizeof val, fmt, ap);
    va_end(ap);
    int i = 0;
    while (i < nmem && strcmp(memv[i].key, key)) i++;
    if (i == MAXKV) return;
    if (i == nmem) { memv[nmem++].key = strdup(key); } else free(memv[i].val);
    memv[i].val = strdup(val);
}

static int list(const char *key, int *out, int max)
{
    const char *s = str(key);
    int n = 0;
    while (*s && n < max) {
        out[n++] = atoi(s);
        const char *c = strchr(s, ',');
        if (!c) break;
        s = c + 1;
    }
    return n;
}

/* Parameter <id>: par.<id>; id 124 (design capacity in hundredths) falls back to design_capacity. */
static uint32_t par(int id)
{
    char key[16];
    snprintf(key, sizeof key, "par.%d", id);
    if (!*str(key) && id == 0x7C) return (uint32_t)lround(num("design_capacity") * 100);
    return (uint32_t)strtoll(str(key), NULL, 0);
}

/* Sends text as frames [d0, k, five characters], k = 1, 2, ... */
static void text(uint32_t id, uint8_t d0, const char *s, size_t len)
{
    for (size_t k = 0; k * 5 < len; k++) {
        uint8_t d[8] = {d0, (uint8_t)(1 + k % 255), ' ', ' ', ' ', ' ', ' ', 0};
        for (size_t i = 0; i < 5 && k * 5 + i < len; i++) d[2 + i] = (uint8_t)s[k * 5 + i];
        put(id, d);
    }
}

/* The n-th ';'-separated record of a list (n from 0), into out. */
static int record(const char *s, unsigned n, char *out, size_t max)
{
    unsigned i = 0;
    for (;;) {
        const char *e = strchr(s, ';');
        size_t len = e ? (size_t)(e - s) : strlen(s);
        if (len && i++ == n) {
            if (len >= max) len = max - 1;
            memcpy(out, s, len);
            out[len] = 0;
            return 1;
        }
        if (!e) return 0;
        s = e + 1;
    }
}

/* ---- the pack ---- */
static void status(void)
{
    int cells[50], temps[21], nc = list("cells", cells, 50), nt = list("temps", temps, 21);
    unsigned v = (unsigned)lround(num("voltage") * 100), i = (unsigned)(lround(num("current") * 100) + 30000);
    int mx = 0, mn = 0, tx = 0, tn = 0;
    for (int k = 0; k < nc; k++) { if (cells[k] > cells[mx]) mx = k; if (cells[k] < cells[mn]) mn = k; }
    for (int k = 0; k < nt; k++) { if (temps[k] > temps[tx]) tx = k; if (temps[k] < temps[tn]) tn = k; }
    int cmx = nc ? cells[mx] : 0, cmn = nc ? cells[mn] : 0;
    uint32_t a1 = (uint32_t)num("alarm1"), a2 = (uint32_t)num("alarm2");
    unsigned rem = (unsigned)lround(num("remaining") * 100);
    uint32_t chg = (uint32_t)lround(num("cumulative_charge") * 100), dis = (uint32_t)lround(num("cumulative_discharge") * 100);
    PUT(0x600, 0x09, 1, v >> 8, v, v >> 8, v); /* precision code 1: hundredths */
    PUT(0x600, 0x02, v >> 8, v, i >> 8, i, (uint8_t)num("soc"), (uint8_t)num("soh"));
    PUT(0x600, 0x03, cmx >> 8, cmx, mx + 1, cmn >> 8, cmn, mn + 1);
    PUT(0x600, 0x04, nt ? temps[tx] : 0, tx + 1, nt ? temps[tn] : 0, tn + 1);
    PUT(0x600, 0x05, a1 >> 8, a1, a2 >> 8, a2, (uint8_t)num("input"), (uint8_t)num("output"));
    PUT(0x600, 0x06, a1 >> 24, a1 >> 16, a2 >> 24, a2 >> 16, (uint8_t)num("alarm_level"));
    PUT(0x600, 0x07, rem >> 8, rem, chg >> 24, chg >> 16, chg >> 8, chg);
    PUT(0x600, 0x08, dis >> 24, dis >> 16, dis >> 8, dis);
    PUT(0x600, 0x0A, nc, nt);
    /* Cells: int16 LE, 7 bytes a frame; the program rebuilds the cells when frame 7 arrives, so it goes last. */
    uint8_t cb[112] = {0}, tb[21] = {0};
    for (int k = 0; k < nc; k++) { cb[2 * k] = (uint8_t)cells[k]; cb[2 * k + 1] = (uint8_t)(cells[k] >> 8); }
    int last = (2 * nc + 6) / 7 > 7 ? (2 * nc + 6) / 7 : 7;
    for (int g = 1; g <= last + 1; g++) {
        int f = g == last + 1 ? 7 : g; /* 1..6, 8..last, then 7 */
        uint8_t *c = cb + (f - 1) * 7;
        if (g != 7) PUT(0x601, f, c[0], c[1], c[2], c[3], c[4], c[5], c[6]);
    }
    for (int k = 0; k < nt; k++) tb[k] = (uint8_t)temps[k];
    for (int f = 0; f * 7 < (nt ? nt : 1); f++) {
        uint8_t *c = tb + f * 7;
        PUT(0x601, 0x11 + f, c[0], c[1], c[2], c[3], c[4], c[5], c[6]);
    }
}

static uint8_t *fw;
static size_t fwlen, fwcap;
static int fwstate; /* 0 idle, 1 update requested, 2 receiving data */
static char packsn[64], parversion[32];

static void firmware(const uint8_t *d)
{
    if (!memcmp(d, "NOVA", 4) && d[6] == 'D' && d[7] == 'L') {
        fwstate = 1;
        PUT(0x6FF, 0, 0);
    } else if (!memcmp(d, "NOVAFS", 6)) {
        fwstate = 2;
        fwlen = 0;
        PUT(0x6FF, 0, 0);
    } else if (fwstate == 2 && !memcmp(d, "NOVAOVER", 8)) {
        const char *path = getenv("CAN_FW_OUT");
        FILE *f = fopen(path && *path ? path : "can_firmware.bin", "wb");
        if (f) { fwrite(fw, 1, fwlen, f); fclose(f); }
        fwstate = 0;
    } else if (fwstate == 2) {
        if (fwlen + 8 > fwcap) fw = realloc(fw, fwcap = fwcap ? fwcap * 2 : 65536);
        memcpy(fw + fwlen, d, 8);
        fwlen += 8;
        unsigned n = (unsigned)(fwlen / 8);
        if (n % 10 == 0) PUT(0x6FF, n >> 8, n);
    }
}

static void bus(uint32_t id, const uint8_t *d)
{
    char s[8192];
    switch (id) {
    case 0x600: if (d[0] == 1) status(); break;
    case 0x754: { const char *n = str("bms_name"); size_t l = strlen(n);
        PUT(0x654, (uint8_t)num("software_version"), (uint8_t)num("software_child_version"),
            l > 0 ? n[0] : 0, l > 1 ? n[1] : 0, l > 2 ? n[2] : 0, l > 3 ? n[3] : 0, l > 4 ? n[4] : 0); break; }
    case 0x755: { uint32_t sn = (uint32_t)num("sn"); PUT(0x655, 'N', sn >> 24, sn >> 16, sn >> 8, sn); break; }
    case 0x75C: { unsigned hw = (unsigned)num("hardware_version"), boot = (unsigned)num("boot_version");
        PUT(0x65C, 'N', 'V', hw, hw >> 8, boot, boot >> 8); break; }
    case 0x75D: { uint8_t b[8] = {0}; strncpy((char *)b, str("pcb_batch"), 6); put(0x65D, b); break; }
    case 0x761: { uint32_t v = par(d[2]); PUT(0x661, 0x56, d[2], 4, v, v >> 8, v >> 16, v >> 24); break; }
    case 0x765: { unsigned dk = (unsigned)num("discharge_k"), ck = (unsigned)num("charge_k");
        PUT(0x665, 'N', dk >> 8, dk, ck >> 8, ck); break; }
    case 0x766: PUT(0x666, 'N', 'V', (uint8_t)num("factory_mode")); break;
    case 0x768: { unsigned c = (unsigned)num("cycles"); PUT(0x668, 'N', 'V', c, c >> 8); break; }
    case 0x76A: { const char *p = str("pack_sn"); size_t l = strlen(p);
        for (size_t k = 0; k * 5 < l && k < 12; k++) {
            uint8_t b[8] = {(uint8_t)l, (uint8_t)(k + 1)};
            for (size_t j = 0; j < 5 && k * 5 + j < l; j++) b[2 + j] = (uint8_t)p[k * 5 + j];
            put(0x66A, b);
        }
        break; }
    case 0x76C: { int Y = 2000, M = 1, D = 1, h = 0, m = 0, sec = 0;
        sscanf(str("rtc"), "%d-%d-%d %d:%d:%d", &Y, &M, &D, &h, &m, &sec);
        PUT(0x66C, 'N', Y - 2000, M, D, h, m, sec); break; }
    case 0x779: case 0x77A: { int chunks = id == 0x779 ? 4 : 2; /* ICCID / IMEI, 6 characters a frame */
        const char *p = str(id == 0x779 ? "iccid" : "imei");
        size_t l = strlen(p);
        for (int k = 0; k < chunks; k++) {
            uint8_t b[8] = {(uint8_t)(k + 1)};
            for (size_t j = 0; j < 6 && k * 6 + j < l; j++) b[1 + j] = (uint8_t)p[k * 6 + j];
            put(id - 0x100, b);
        }
        break; }
    case 0x77F: { const char *p = str("project"); size_t l = strlen(p);
        PUT(0x67F, 'N', 'V', l > 0 ? p[0] : 0, l > 1 ? p[1] : 0, l > 2 ? p[2] : 0, l > 3 ? p[3] : 0, l > 4 ? p[4] : 0); break; }
    case 0x784: { unsigned m[6] = {0}; sscanf(str("mac"), "%x:%x:%x:%x:%x:%x", &m[0], &m[1], &m[2], &m[3], &m[4], &m[5]);
        PUT(0x684, 'N', m[0], m[1], m[2], m[3], m[4], m[5]); break; }
    /* setters */
    case 0x751: set("soc", "%u", d[2]); ACK(0x651); break;
    case 0x752: set("current", "0"); ACK(0x652); break; /* static current calibration: the present current is zero */
    case 0x753: set("rtc", "%d-%02d-%02d %02d:%02d:%02d", 2000 + d[1], d[2], d[3], d[4], d[5], d[6]); ACK(0x653); break;
    case 0x756: /* Pack SN: [length, piece 1.., five characters] */
        if (d[1] >= 1 && d[1] <= 12 && d[0] < sizeof packsn) {
            memcpy(packsn + (d[1] - 1) * 5, d + 2, 5);
            if (d[1] == (d[0] + 4) / 5) { packsn[d[0]] = 0; set("pack_sn", "%s", packsn); }
        }
        break;
    case 0x758: { int cells[50], nc = list("cells", cells, 50), n = 0; /* offset = target - measured */
        if (d[2] < nc) cells[d[2]] += (int16_t)(d[3] | d[4] << 8);
        for (int k = 0; k < nc; k++) n += snprintf(s + n, sizeof s - n, k ? ",%d" : "%d", cells[k]);
        set("cells", "%s", s);
        PUT(0x658, 'N', 'V', d[2] < nc, d[2]); break; }
    case 0x75B: set("sn", "%u", (unsigned)(d[2] | d[3] << 8 | d[4] << 16 | (uint32_t)d[5] << 24)); ACK(0x65B); break;
    case 0x75E: set("pcb_batch", "%.6s", (const char *)d); ACK(0x65E); break;
    case 0x760: { char key[16]; snprintf(key, sizeof key, "par.%d", d[1]);
        set(key, "%d", (int32_t)(d[3] | d[4] << 8 | d[5] << 16 | (uint32_t)d[6] << 24));
        PUT(0x660, 0x56, d[1], 4, 1); break; }
    case 0x764: if (d[0] == 1) set("charge_k", "%u", d[3] | d[4] << 8); else set("discharge_k", "%u", d[1] | d[2] << 8);
        ACK(0x664); break;
    case 0x767: set("factory_mode", "%u", d[2]); ACK(0x667); break;
    case 0x769: set("cycles", "%u", d[2] | d[3] << 8); ACK(0x669); break;
    /* history: [01] → count and header line, [02 i] → record i */
    case 0x762: case 0x763: { const char *k = id == 0x762 ? "history_run" : "history_alarm";
        if (d[0] == 1) {
            unsigned n = 0;
            while (record(str(k), n, s, sizeof s)) n++;
            PUT(id - 0x100, 1, 0, n, n >> 8, n >> 16, n >> 24);
            snprintf(s, sizeof s, "%s_header", k);
            text(id - 0x100, 1, str(s), strlen(str(s)));
        } else if (d[0] == 2 && record(str(k), (unsigned)(d[3] << 24 | d[4] << 16 | d[1] << 8 | d[2]), s, sizeof s)) {
            text(id - 0x100, 2, s, strlen(s));
        }
        break; }
    case 0x780: /* parameter version: [52] read → six pieces; [57 k five characters] writes piece k */
        if (d[0] == 0x52) {
            snprintf(s, 31, "%-30s", str("par_version"));
            text(0x680, 0x52, s, 30);
        } else if (d[0] == 0x57 && d[1] >= 1 && d[1] <= 6) {
            memcpy(parversion + (d[1] - 1) * 5, d + 2, 5);
            if (d[1] == 6) { parversion[29] = 0; set("par_version", "%s", parversion); }
        }
        break;
    case 0x781: /* factory reset: scope 0 all, 1 system, 2 protection (the par.<id> table) */
        for (int i = nmem - 1; i >= 0; i--) {
            int p = !strncmp(memv[i].key, "par.", 4);
            if (d[0] == 0 || (d[0] == 1 && !p) || (d[0] == 2 && p)) {
                free(memv[i].key); free(memv[i].val);
                memv[i] = memv[--nmem];
            }
        }
        break;
    case 0x7FF: firmware(d); break;
    }
}

/* ---- the VCI_* entry points ---- */
uint32_t VCI_OpenDevice(uint32_t type, uint32_t ind, uint32_t reserved)
{
    if (type < 1 || type > 29) return 0;
    pthread_mutex_lock(&mu);
    opened = 1;
    clock_gettime(CLOCK_MONOTONIC, &t0);
    pthread_mutex_unlock(&mu);
    return 1;
}

uint32_t VCI_CloseDevice(uint32_t type, uint32_t ind)
{
    pthread_mutex_lock(&mu);
    opened = started = 0;
    qcount = 0;
    pthread_cond_broadcast(&arrived);
    pthread_mutex_unlock(&mu);
    return 1;
}

uint32_t VCI_InitCAN(uint32_t type, uint32_t ind, uint32_t can, VCI_INIT_CONFIG *cfg) { return opened; }

uint32_t VCI_ReadBoardInfo(uint32_t type, uint32_t ind, VCI_BOARD_INFO *info)
{
    memset(info, 0, sizeof *info);
    info->hw_Version = info->fw_Version = info->dr_Version = info->in_Version = 0x0100;
    info->can_Num = 2;
    strcpy(info->str_Serial_Num, "STANDIN0001");
    strcpy(info->str_hw_Type, "USBCAN stand-in");
    return opened;
}

uint32_t VCI_ReadErrInfo(uint32_t type, uint32_t ind, uint32_t can, VCI_ERR_INFO *err)
{
    memset(err, 0, sizeof *err);
    return 1;
}

uint32_t VCI_ReadCANStatus(uint32_t type, uint32_t ind, uint32_t can, VCI_CAN_STATUS *st)
{
    memset(st, 0, sizeof *st);
    return opened;
}

uint32_t VCI_GetReference(uint32_t type, uint32_t ind, uint32_t can, uint32_t ref, uint8_t *data) { return opened; }
uint32_t VCI_SetReference(uint32_t type, uint32_t ind, uint32_t can, uint32_t ref, uint8_t *data) { return opened; }

uint32_t VCI_StartCAN(uint32_t type, uint32_t ind, uint32_t can)
{
    pthread_mutex_lock(&mu);
    started = opened;
    pthread_mutex_unlock(&mu);
    return (uint32_t)started;
}

uint32_t VCI_ResetCAN(uint32_t type, uint32_t ind, uint32_t can)
{
    pthread_mutex_lock(&mu);
    qcount = 0;
    pthread_mutex_unlock(&mu);
    return opened;
}

uint32_t VCI_GetReceiveNum(uint32_t type, uint32_t ind, uint32_t can)
{
    pthread_mutex_lock(&mu);
    uint32_t n = qcount;
    pthread_mutex_unlock(&mu);
    return n;
}

uint32_t VCI_ClearBuffer(uint32_t type, uint32_t ind, uint32_t can) { return VCI_ResetCAN(type, ind, can); }

uint32_t VCI_Transmit(uint32_t type, uint32_t ind, uint32_t can, VCI_CAN_OBJ *send, uint32_t len)
{
    pthread_mutex_lock(&mu);
    if (!started) { pthread_mutex_unlock(&mu); return 0; }
    load();
    for (uint32_t k = 0; k < len; k++) {
        uint8_t d[8] = {0};
        memcpy(d, send[k].Data, send[k].DataLen < 8 ? send[k].DataLen : 8);
        if (num("can_silent") != 1) bus(send[k].ID, d);
    }
    pthread_mutex_unlock(&mu);
    return len;
}

uint32_t VCI_Receive(uint32_t type, uint32_t ind, uint32_t can, VCI_CAN_OBJ *recv, uint32_t len, int32_t wait)
{
    pthread_mutex_lock(&mu);
    if (!opened) { pthread_mutex_unlock(&mu); return 0xFFFFFFFF; }
    if (!qcount && wait != 0) {
        struct timespec until;
        clock_gettime(CLOCK_REALTIME, &until);
        until.tv_sec += wait / 1000;
        until.tv_nsec += (long)(wait % 1000) * 1000000;
        if (until.tv_nsec >= 1000000000) { until.tv_sec++; until.tv_nsec -= 1000000000; }
        while (!qcount && opened)
            if ((wait < 0 ? pthread_cond_wait(&arrived, &mu) : pthread_cond_timedwait(&arrived, &mu, &until))) break;
    }
    uint32_t n = 0;
    for (; n < len && qcount; n++, qcount--, qhead = (qhead + 1) % QLEN) recv[n] = q[qhead];
    pthread_mutex_unlock(&mu);
    return n;
}
