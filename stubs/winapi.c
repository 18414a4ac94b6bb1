/*
 * Stand-in for the Windows DLLs the suite P/Invokes (kernel32, user32, gdi32, msimg32, shell32 and
 * winspool.drv), which do not exist on Linux. Built into libwinapi.so by stubs/Stubs.csproj and
 * mapped to those DLL names by the dllmap entries of DalleTro.dll.config, LorveVelEmu.exe.config and
 * SylaRio.exe.config, so only the suite's own P/Invokes reach it (Mono's Windows Forms keeps its own
 * maps). Exactly the entry points the code declares. Strings come as UTF-8 (Mono marshals
 * CharSet.Ansi and CharSet.Auto so); the text buffers and structures that the declarations make
 * UTF-16 (GDI text, TEXTMETRIC, SHFILEINFO) stay UTF-16. Win32 error codes are left in errno, which
 * is what Marshal.GetLastWin32Error returns under Mono.
 *
 * Real work where it is small: file search over the directory API, INI reads, DBCS lead bytes of
 * the ANSI code page (WINAPI_ACP, default 932), an empty message queue, device-path I/O on files
 * or FIFOs (so that a stand-in printer can answer the USB frames), the fonts folder
 * (WINAPI_FONTS_DIR), file type names, and a spooler whose printers (WINSPOOL_PRINTERS, entries
 * "name=folder" separated by ';'; a printer's driver name is its name) write each raw job into their
 * folder as "<job id>_<document>.prn"; a job is queued while it is being written (as ".tmp"), and
 * cancelling it then drops it. GDI text output hands on to libgdiplus, which Mono's System.Drawing
 * has loaded: under Mono the HDC of a Graphics is libgdiplus' GpGraphics and an HBITMAP from
 * GetHbitmap a GpBitmap. The device contexts keep their state here; TextOut draws with the selected
 * font (face, else the monospace family for a fixed pitch, else the plainest family of
 * WINAPI_FONTS_DIR; height, width, weight, italic, underline, strike-out), text colour, background
 * mode and world transform through GdipDrawString; extents, metrics and ABC widths come from
 * GdipMeasureString and the family's metrics; BitBlt, StretchBlt and TransparentBlt copy from the
 * bitmap selected into a memory DC (with a colour key for TransparentBlt). DrawText only measures
 * (DT_CALCRECT).
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <fnmatch.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

typedef int BOOL;
typedef uint32_t DWORD;
typedef uint16_t WCHAR;
typedef void *HANDLE;
#define TRUE 1
#define FALSE 0
#define INVALID_HANDLE_VALUE ((HANDLE)(intptr_t)-1)

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_HANDLE 6
#define ERROR_NO_MORE_FILES 18
#define ERROR_GEN_FAILURE 31
#define ERROR_FILE_EXISTS 80
#define ERROR_INVALID_PARAMETER 87
#define ERROR_BROKEN_PIPE 109
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_INVALID_PRINTER_NAME 1801

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int win32_error(int e)
{
	switch (e) {
	case ENOENT: case ENXIO: case ENODEV: return ERROR_FILE_NOT_FOUND;
	case ENOTDIR: return ERROR_PATH_NOT_FOUND;
	case EACCES: case EPERM: case EROFS: return ERROR_ACCESS_DENIED;
	case EEXIST: return ERROR_FILE_EXISTS;
	case EPIPE: return ERROR_BROKEN_PIPE;
	default: return ERROR_GEN_FAILURE;
	}
}

/* A path with Windows separators: backslashes become slashes (the caller frees it). */
static char *unix_path(const char *path)
{
	char *p = strdup(path ? path : ""), *c;
	for (c = p; *c; c++)
		if (*c == '\\')
			*c = '/';
	return p;
}

/* UTF-8 to UTF-16 into out (at most max units with the terminator); returns the units written. */
static size_t wide_from_utf8(const char *s, WCHAR *out, size_t max)
{
	size_t o = 0;
	const unsigned char *p = (const unsigned char *)s;
	while (*p && o + 1 < max) {
		uint32_t c = *p++;
		if (c >= 0xF0 && p[0] && p[1] && p[2]) {
			c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
			p += 3;
		} else if (c >= 0xE0 && p[0] && p[1]) {
			c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
			p += 2;
		} else if (c >= 0xC0 && p[0]) {
			c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
			p += 1;
		}
		if (c >= 0x10000) {
			if (o + 2 >= max)
				break;
			c -= 0x10000;
			out[o++] = (WCHAR)(0xD800 + (c >> 10));
			out[o++] = (WCHAR)(0xDC00 + (c & 0x3FF));
		} else {
			out[o++] = (WCHAR)c;
		}
	}
	if (max > 0)
		out[o] = 0;
	return o;
}

/* UTF-16 to a new UTF-8 string (free it). */
static char *utf8_from_wide(const WCHAR *s)
{
	size_t o = 0, n = 0;
	char *out;
	while (s && s[n])
		n++;
	out = malloc(n * 3 + 1);
	for (size_t i = 0; i < n; i++) {
		uint32_t c = s[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
		if (c < 0x80) {
			out[o++] = (char)c;
		} else if (c < 0x800) {
			out[o++] = (char)(0xC0 | (c >> 6));
			out[o++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			out[o++] = (char)(0xE0 | (c >> 12));
			out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			out[o++] = (char)(0xF0 | (c >> 18));
			out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
			out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			out[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	out[o] = 0;
	return out;
}

/* ------------------------------------------------------------------------------------------------
 * kernel32: file search
 * --------------------------------------------------------------------------------------------- */

typedef struct { DWORD dwLowDateTime, dwHighDateTime; } FILETIME;

typedef struct {
	DWORD dwFileAttributes;
	FILETIME ftCreationTime, ftLastAccessTime, ftLastWriteTime;
	DWORD nFileSizeHigh, nFileSizeLow, dwReserved0, dwReserved1;
	char cFileName[260];
	char cAlternateFileName[14];
} WIN32_FIND_DATAA;

typedef struct {
	DIR *dir;
	char *folder;
	char *pattern;
} FIND;

static FILETIME file_time(struct timespec t)
{
	uint64_t v = ((uint64_t)t.tv_sec + 11644473600ULL) * 10000000ULL + (uint64_t)t.tv_nsec / 100;
	FILETIME f = { (DWORD)v, (DWORD)(v >> 32) };
	return f;
}

/* Fills data with the next entry of the search that matches its pattern. */
static BOOL find_next(FIND *find, WIN32_FIND_DATAA *data)
{
	struct dirent *entry;
	while ((entry = readdir(find->dir)) != NULL) {
		char *full;
		struct stat st;
		if (fnmatch(find->pattern, entry->d_name, FNM_CASEFOLD) != 0)
			continue;
		if (asprintf(&full, "%s/%s", find->folder, entry->d_name) < 0)
			continue;
		if (stat(full, &st) != 0 && lstat(full, &st) != 0) {
			free(full);
			continue;
		}
		free(full);
		memset(data, 0, sizeof(*data));
		data->dwFileAttributes = S_ISDIR(st.st_mode) ? 0x10 : 0x20;
		if (!(st.st_mode & 0222))
			data->dwFileAttributes |= 0x01;
		data->ftCreationTime = file_time(st.st_mtim);
		data->ftLastAccessTime = file_time(st.st_atim);
		data->ftLastWriteTime = file_time(st.st_mtim);
		data->nFileSizeHigh = S_ISDIR(st.st_mode) ? 0 : (DWORD)((uint64_t)st.st_size >> 32);
		data->nFileSizeLow = S_ISDIR(st.st_mode) ? 0 : (DWORD)st.st_size;
		strncpy(data->cFileName, entry->d_name, sizeof(data->cFileName) - 1);
		return TRUE;
	}
	errno = ERROR_NO_MORE_FILES;
	return FALSE;
}

EXPORT HANDLE FindFirstFile(const char *fileName, WIN32_FIND_DATAA *data)
{
	char *path = unix_path(fileName), *slash = strrchr(path, '/');
	FIND *find = calloc(1, sizeof(FIND));
	find->folder = strdup(slash ? (slash == path ? "/" : path) : ".");
	if (slash && slash != path)
		find->folder[slash - path] = 0;
	/* "*.*" matches every name, with or without a dot, as on Windows. */
	find->pattern = strdup(strcmp(slash ? slash + 1 : path, "*.*") == 0 ? "*" : (slash ? slash + 1 : path));
	free(path);
	find->dir = opendir(find->folder);
	if (!find->dir) {
		errno = errno == ENOENT ? ERROR_PATH_NOT_FOUND : win32_error(errno);
	} else if (find_next(find, data)) {
		return find;
	} else {
		closedir(find->dir);
		errno = ERROR_FILE_NOT_FOUND;
	}
	free(find->folder);
	free(find->pattern);
	free(find);
	return INVALID_HANDLE_VALUE;
}

EXPORT BOOL FindNextFile(HANDLE handle, WIN32_FIND_DATAA *data)
{
	return find_next((FIND *)handle, data);
}

EXPORT BOOL FindClose(HANDLE handle)
{
	FIND *find = handle;
	closedir(find->dir);
	free(find->folder);
	free(find->pattern);
	free(find);
	return TRUE;
}

/* ------------------------------------------------------------------------------------------------
 * kernel32: code page and INI files
 * --------------------------------------------------------------------------------------------- */

EXPORT BOOL IsDBCSLeadByte(unsigned char c)
{
	const char *acp = getenv("WINAPI_ACP");
	int cp = acp ? atoi(acp) : 932;
	switch (cp) {
	case 932: return (c >= 0x81 && c <= 0x9F) || (c >= 0xE0 && c <= 0xFC);
	case 936: case 949: case 950: return c >= 0x81 && c <= 0xFE;
	default: return FALSE;
	}
}

static char *trim(char *s)
{
	char *e;
	while (*s == ' ' || *s == '\t')
		s++;
	e = s + strlen(s);
	while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n'))
		*--e = 0;
	return s;
}

/* The value of key in section; section and key names ignore case, and quotes around the value
   are dropped. A missing file, section or key gives the default. */
EXPORT DWORD GetPrivateProfileString(const char *appName, const char *keyName, const char *defaultValue,
	char *returned, DWORD size, const char *fileName)
{
	char *path = unix_path(fileName), line[4096], *found = NULL, *copy, *value;
	FILE *file = fopen(path, "r");
	int inSection = 0;
	size_t n;
	free(path);
	if (!file)
		errno = ERROR_FILE_NOT_FOUND;
	while (file && appName && keyName && !found && fgets(line, sizeof(line), file)) {
		char *l = trim(strncmp(line, "\xEF\xBB\xBF", 3) == 0 ? line + 3 : line), *eq;
		if (*l == '[') {
			char *end = strchr(l, ']');
			if (end)
				*end = 0;
			inSection = strcasecmp(trim(l + 1), appName) == 0;
		} else if (inSection && *l != ';' && (eq = strchr(l, '=')) != NULL) {
			*eq = 0;
			if (strcasecmp(trim(l), keyName) == 0)
				found = strdup(trim(eq + 1));
		}
	}
	if (file)
		fclose(file);
	copy = found ? found : strdup(defaultValue ? defaultValue : "");
	value = trim(copy);
	n = strlen(value);
	if (found && n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
		value[n - 1] = 0;
		value++;
		n -= 2;
	}
	if (size == 0) {
		n = 0;
	} else {
		if (n > size - 1)
			n = size - 1;
		memcpy(returned, value, n);
		returned[n] = 0;
	}
	free(copy);
	return (DWORD)n;
}

/* ------------------------------------------------------------------------------------------------
 * kernel32: device paths (files or FIFOs) with overlapped I/O that completes at once
 * --------------------------------------------------------------------------------------------- */

typedef struct {
	intptr_t Internal, InternalHigh;
	DWORD Offset, OffsetHigh;
	HANDLE hEvent;
} OVERLAPPED;

#define MAX_FILES 64
#define FILE_HANDLE_BASE 0x1000
static struct { int fd; char *path; } files[MAX_FILES];

static int file_fd(HANDLE handle)
{
	intptr_t slot = (intptr_t)handle - FILE_HANDLE_BASE;
	if (slot < 0 || slot >= MAX_FILES || !files[slot].path) {
		errno = ERROR_INVALID_HANDLE;
		return -1;
	}
	return files[slot].fd;
}

/* Mono closes a SafeFileHandle without calling back here, so a handle opened with no sharing is
   dropped when the same path is opened again (the caller's port mutex keeps two users apart). */
EXPORT HANDLE CreateFile(const char *fileName, DWORD access, DWORD shareMode, void *security,
	DWORD creation, DWORD flags, HANDLE templateFile)
{
	char *path = unix_path(fileName);
	int mode = (access & 0x80000000u) && (access & 0x40000000u) ? O_RDWR : (access & 0x40000000u) ? O_WRONLY : O_RDONLY;
	int i, fd, slot = -1;
	switch (creation) {
	case 1: mode |= O_CREAT | O_EXCL; break;
	case 2: mode |= O_CREAT | O_TRUNC; break;
	case 4: mode |= O_CREAT; break;
	case 5: mode |= O_TRUNC; break;
	}
	pthread_mutex_lock(&lock);
	for (i = 0; i < MAX_FILES; i++) {
		if (files[i].path && shareMode == 0 && strcmp(files[i].path, path) == 0) {
			close(files[i].fd);
			free(files[i].path);
			files[i].path = NULL;
		}
		if (!files[i].path && slot < 0)
			slot = i;
	}
	/* Non-blocking open: a FIFO with no reader is a device that is not there. */
	fd = slot < 0 ? -1 : open(path, mode | O_NONBLOCK | O_CLOEXEC, 0666);
	if (fd < 0) {
		errno = slot < 0 ? ERROR_GEN_FAILURE : win32_error(errno);
		pthread_mutex_unlock(&lock);
		free(path);
		return INVALID_HANDLE_VALUE;
	}
	/* Writes block; reads wait in ReadFile. */
	if ((mode & O_ACCMODE) != O_RDONLY)
		fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
	files[slot].fd = fd;
	files[slot].path = path;
	pthread_mutex_unlock(&lock);
	return (HANDLE)(intptr_t)(FILE_HANDLE_BASE + slot);
}

EXPORT BOOL WriteFile(HANDLE handle, const void *buffer, DWORD count, DWORD *written, OVERLAPPED *overlapped)
{
	int fd = file_fd(handle);
	DWORD done = 0;
	if (fd < 0)
		return FALSE;
	while (done < count) {
		ssize_t n = write(fd, (const char *)buffer + done, count - done);
		if (n < 0) {
			if (errno == EINTR)
				continue;
			errno = win32_error(errno);
			return FALSE;
		}
		done += (DWORD)n;
	}
	if (written)
		*written = done;
	if (overlapped) {
		overlapped->Internal = 0;
		overlapped->InternalHigh = done;
	}
	return TRUE;
}

/* Waits up to WINAPI_READ_WAIT_MS (default 100) for data and returns what has come, possibly
   nothing; the caller's receive loop keeps its own timeout. */
EXPORT BOOL ReadFile(HANDLE handle, void *buffer, DWORD count, DWORD *bytesRead, OVERLAPPED *overlapped)
{
	int fd = file_fd(handle);
	const char *w = getenv("WINAPI_READ_WAIT_MS");
	int waitMs = w ? atoi(w) : 100, waited = 0;
	ssize_t n = 0;
	if (fd < 0)
		return FALSE;
	for (;;) {
		struct pollfd p = { fd, POLLIN, 0 };
		if (poll(&p, 1, waitMs - waited) > 0 && (p.revents & POLLIN)) {
			n = read(fd, buffer, count);
			if (n < 0 && errno != EAGAIN && errno != EINTR) {
				errno = win32_error(errno);
				return FALSE;
			}
			if (n > 0)
				break;
		}
		/* End of file or a FIFO with no writer: nothing yet. */
		n = 0;
		if (waited >= waitMs)
			break;
		usleep(10000);
		waited += 10;
	}
	if (bytesRead)
		*bytesRead = (DWORD)n;
	if (overlapped) {
		overlapped->Internal = 0;
		overlapped->InternalHigh = n;
	}
	return TRUE;
}

EXPORT BOOL GetOverlappedResult(HANDLE handle, OVERLAPPED *overlapped, DWORD *transferred, BOOL wait)
{
	*transferred = (DWORD)overlapped->InternalHigh;
	return TRUE;
}

EXPORT BOOL CancelIo(HANDLE handle)
{
	return file_fd(handle) >= 0;
}

/* ------------------------------------------------------------------------------------------------
 * user32: an empty message queue and windows without extra state
 * --------------------------------------------------------------------------------------------- */

EXPORT BOOL PeekMessage(void *msg, HANDLE hwnd, int filterMin, int filterMax, int remove)
{
	return FALSE;
}

EXPORT intptr_t DispatchMessage(const void *msg)
{
	return 0;
}

EXPORT intptr_t SendMessage(HANDLE hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	return 0;
}

/* 0 stands for the desktop: Graphics.FromHwnd(IntPtr.Zero) draws on the root window. */
EXPORT int GetDesktopWindow(void)
{
	return 0;
}

EXPORT BOOL DestroyIcon(HANDLE icon)
{
	return TRUE;
}

#define MAX_CLASS_LONGS 32
static struct { HANDLE hwnd; int index; DWORD value; } classLongs[MAX_CLASS_LONGS];

/* Class values are kept per window and index (a class starts with 0). */
EXPORT DWORD GetClassLong(HANDLE hwnd, int index)
{
	int i;
	DWORD value = 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < MAX_CLASS_LONGS; i++)
		if (classLongs[i].hwnd == hwnd && classLongs[i].index == index)
			value = classLongs[i].value;
	pthread_mutex_unlock(&lock);
	return value;
}

EXPORT DWORD SetClassLong(HANDLE hwnd, int index, DWORD value)
{
	int i, free_slot = -1;
	DWORD old = 0;
	pthread_mutex_lock(&lock);
	for (i = 0; i < MAX_CLASS_LONGS; i++) {
		if (classLongs[i].hwnd == hwnd && classLongs[i].index == index) {
			old = classLongs[i].value;
			classLongs[i].value = value;
			free_slot = -2;
			break;
		}
		if (!classLongs[i].hwnd && free_slot == -1)
			free_slot = i;
	}
	if (free_slot >= 0) {
		classLongs[free_slot].hwnd = hwnd;
		classLongs[free_slot].index = index;
		classLongs[free_slot].value = value;
	}
	pthread_mutex_unlock(&lock);
	return old;
}

/* ------------------------------------------------------------------------------------------------
 * gdi32, msimg32 and user32 text: device context state here, drawing and measuring by libgdiplus
 * --------------------------------------------------------------------------------------------- */

typedef struct { float eM11, eM12, eM21, eM22, eDx, eDy; } XFORM;
typedef struct { int cx, cy; } SIZE;
typedef struct { int abcA; unsigned abcB; int abcC; } ABC;
typedef struct { int left, top, right, bottom; } RECT;
typedef struct {
	int tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth,
		tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
	WCHAR tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
	unsigned char tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
} TEXTMETRICW;
typedef struct { float X, Y, Width, Height; } RECTF;

/* The libgdiplus calls used here, loaded from the library that Mono's System.Drawing has loaded. */
#define GDIPLUS(X) \
	X(GdiplusStartup, (uintptr_t *token, const void *input, void *output)) \
	X(GdipCreateFontFamilyFromName, (const WCHAR *name, void *collection, void **family)) \
	X(GdipGetGenericFontFamilySansSerif, (void **family)) \
	X(GdipGetGenericFontFamilyMonospace, (void **family)) \
	X(GdipGetFamilyName, (void *family, WCHAR *name, int language)) \
	X(GdipDeleteFontFamily, (void *family)) \
	X(GdipNewPrivateFontCollection, (void **collection)) \
	X(GdipPrivateAddFontFile, (void *collection, const WCHAR *file)) \
	X(GdipGetFontCollectionFamilyCount, (void *collection, int *count)) \
	X(GdipGetFontCollectionFamilyList, (void *collection, int count, void **families, int *found)) \
	X(GdipGetEmHeight, (void *family, int style, uint16_t *value)) \
	X(GdipGetCellAscent, (void *family, int style, uint16_t *value)) \
	X(GdipGetCellDescent, (void *family, int style, uint16_t *value)) \
	X(GdipGetLineSpacing, (void *family, int style, uint16_t *value)) \
	X(GdipCreateFont, (void *family, float emSize, int style, int unit, void **font)) \
	X(GdipDeleteFont, (void *font)) \
	X(GdipCreateStringFormat, (int flags, int language, void **format)) \
	X(GdipMeasureString, (void *graphics, const WCHAR *text, int count, void *font, const RECTF *layout, \
		void *format, RECTF *box, int *fitted, int *lines)) \
	X(GdipDrawString, (void *graphics, const WCHAR *text, int count, void *font, const RECTF *layout, \
		void *format, void *brush)) \
	X(GdipCreateSolidFill, (uint32_t argb, void **brush)) \
	X(GdipDeleteBrush, (void *brush)) \
	X(GdipFillRectangle, (void *graphics, void *brush, float x, float y, float width, float height)) \
	X(GdipGetDC, (void *graphics, void **hdc)) \
	X(GdipReleaseDC, (void *graphics, void *hdc)) \
	X(GdipSaveGraphics, (void *graphics, unsigned *state)) \
	X(GdipRestoreGraphics, (void *graphics, unsigned state)) \
	X(GdipSetPageUnit, (void *graphics, int unit)) \
	X(GdipSetPageScale, (void *graphics, float scale)) \
	X(GdipCreateMatrix2, (float m11, float m12, float m21, float m22, float dx, float dy, void **matrix)) \
	X(GdipDeleteMatrix, (void *matrix)) \
	X(GdipSetWorldTransform, (void *graphics, void *matrix)) \
	X(GdipCreateBitmapFromScan0, (int width, int height, int stride, int format, void *scan0, void **bitmap)) \
	X(GdipGetImageGraphicsContext, (void *image, void **graphics)) \
	X(GdipDeleteGraphics, (void *graphics)) \
	X(GdipBitmapGetPixel, (void *bitmap, int x, int y, uint32_t *argb)) \
	X(GdipBitmapSetPixel, (void *bitmap, int x, int y, uint32_t argb)) \
	X(GdipDrawImageRect, (void *graphics, void *image, float x, float y, float width, float height)) \
	X(GdipDisposeImage, (void *image))
#define GDIPLUS_DECLARE(name, args) static int (*name) args;
GDIPLUS(GDIPLUS_DECLARE)

#define UNIT_PIXEL 2
#define ARGB_FORMAT 0x26200A

/* A graphics of its own for measuring, and the string format of all text: one line, no padding,
   trailing spaces counted (the caller's lock is held). */
static void *measuring, *textFormat;

/* Loads libgdiplus once; FALSE if it is not there. */
static int gdiplus(void)
{
	static int loaded = -1;
	void *lib, *bitmap;
	uintptr_t token;
	uint32_t input[6] = { 1 };
	if (loaded >= 0)
		return loaded;
	lib = dlopen("libgdiplus.so.0", RTLD_NOW);
	loaded = lib != NULL;
#define GDIPLUS_LOAD(name, args) \
	if (lib && !(name = (int (*) args)dlsym(lib, #name))) \
		loaded = 0;
	GDIPLUS(GDIPLUS_LOAD)
	if (loaded) {
		GdiplusStartup(&token, input, NULL);
		loaded = GdipCreateBitmapFromScan0(1, 1, 0, ARGB_FORMAT, NULL, &bitmap) == 0
			&& GdipGetImageGraphicsContext(bitmap, &measuring) == 0
			&& GdipCreateStringFormat(0x800 | 0x1000 | 0x4000 | 0x4, 0, &textFormat) == 0;
	}
	if (!loaded)
		errno = ERROR_GEN_FAILURE;
	return loaded;
}

#define FACE_SIZE 32

/* A logical font; the libgdiplus font behind it is made when it is first used. */
typedef struct {
	int height, width, weight, italic, underline, strikeOut, charSet, pitchAndFamily;
	WCHAR face[FACE_SIZE];
	void *gp;
	/* em size, horizontal scale that gives the asked average width, metrics in pixels */
	float em, scale;
	int ascent, descent, leading, aveWidth, maxWidth;
} FONT;
static FONT systemFont = { -16, 0, 400, 0, 0, 0, 1 };
static FONT **fonts;
static size_t fontCount, fontCapacity;

static size_t wide_length(const WCHAR *s)
{
	size_t n = 0;
	while (s[n])
		n++;
	return n;
}

static int same_name(const WCHAR *a, const WCHAR *b)
{
	for (; *a && *b; a++, b++)
		if ((*a < 128 ? tolower(*a) : *a) != (*b < 128 ? tolower(*b) : *b))
			return FALSE;
	return *a == *b;
}

/* Advance width of the text in the font, before the font's horizontal scale. */
static float advance(FONT *font, const WCHAR *text, int count)
{
	RECTF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
	if (count > 0)
		GdipMeasureString(measuring, text, count, font->gp, &layout, textFormat, &box, NULL, NULL);
	return box.Width;
}

/* The installed family of that name, or NULL (fontconfig answers every name with its best match). */
static void *installed_family(const WCHAR *face)
{
	void *family = NULL;
	WCHAR name[FACE_SIZE] = { 0 };
	if (*face && GdipCreateFontFamilyFromName(face, NULL, &family) == 0) {
		GdipGetFamilyName(family, name, 0);
		if (same_name(name, face))
			return family;
		GdipDeleteFontFamily(family);
	}
	return NULL;
}

/* Whether the family's "i" is as wide as its "W". */
static int fixed_pitch(void *family)
{
	static const WCHAR narrow = 'i', wide = 'W';
	FONT probe = { 0 };
	int fixed = FALSE;
	if (GdipCreateFont(family, 20, 0, UNIT_PIXEL, &probe.gp) == 0) {
		fixed = advance(&probe, &narrow, 1) == advance(&probe, &wide, 1);
		GdipDeleteFont(probe.gp);
	}
	return fixed;
}

/* The family for a face that is not installed: of the installed families of the fonts in
   WINAPI_FONTS_DIR, the one of the asked pitch with the shortest name (the plainest, "DejaVu Sans"
   beside "DejaVu Sans Condensed"); the generic family of that pitch if there is none. */
static void *fallback_family(int fixedPitch)
{
	static void *families[2];
	static WCHAR best[2][FACE_SIZE];
	static int done;
	const char *folder = getenv("WINAPI_FONTS_DIR");
	WCHAR name[FACE_SIZE], path[1024];
	void *collection, **list;
	struct dirent *entry;
	DIR *dir;
	int count = 0, i;
	if (done || GdipNewPrivateFontCollection(&collection) != 0)
		return families[fixedPitch];
	done = TRUE;
	folder = folder ? folder : "/usr/share/fonts/truetype/dejavu";
	dir = opendir(folder);
	while (dir && (entry = readdir(dir)) != NULL) {
		const char *dot = strrchr(entry->d_name, '.');
		char *file;
		if (!dot || (strcasecmp(dot, ".ttf") && strcasecmp(dot, ".otf") && strcasecmp(dot, ".ttc")))
			continue;
		if (asprintf(&file, "%s/%s", folder, entry->d_name) >= 0) {
			wide_from_utf8(file, path, 1024);
			GdipPrivateAddFontFile(collection, path);
			free(file);
		}
	}
	if (dir)
		closedir(dir);
	GdipGetFontCollectionFamilyCount(collection, &count);
	list = calloc(count ? (size_t)count : 1, sizeof(void *));
	GdipGetFontCollectionFamilyList(collection, count, list, &count);
	for (i = 0; i < count; i++) {
		void *family;
		int kind;
		GdipGetFamilyName(list[i], name, 0);
		family = installed_family(name);
		if (!family)
			continue;
		kind = fixed_pitch(family);
		if (!families[kind] || wide_length(name) < wide_length(best[kind])) {
			if (families[kind])
				GdipDeleteFontFamily(families[kind]);
			families[kind] = family;
			memcpy(best[kind], name, sizeof(name));
		} else {
			GdipDeleteFontFamily(family);
		}
	}
	free(list);
	if (!families[0])
		GdipGetGenericFontFamilySansSerif(&families[0]);
	if (!families[1])
		GdipGetGenericFontFamilyMonospace(&families[1]);
	return families[fixedPitch];
}

/* The family of a face ("@" before it asks for vertical forms, which fonts here lack); whether
   the face is installed is kept for the next font of the same face (the caller's lock is held). */
static void *family_of(const WCHAR *face, int fixedPitch)
{
	static struct { WCHAR face[FACE_SIZE]; void *family; } *families;
	static size_t count;
	size_t i;
	if (*face == '@')
		face++;
	for (i = 0; i < count && !same_name(families[i].face, face); i++)
		;
	if (i == count) {
		families = realloc(families, (count + 1) * sizeof(*families));
		memcpy(families[count].face, face, sizeof(families[count].face));
		families[count++].family = installed_family(face);
	}
	return families[i].family ? families[i].family : fallback_family(fixedPitch);
}

/* The font made in libgdiplus, or NULL (the caller's lock is held). As in GDI, a negative height
   is the em height, a positive one the cell height (ascent and descent), 0 a default; the width
   is the average character width (that of "x"), 0 for the font's own; 600 and more is bold. */
static FONT *font_ready(FONT *font)
{
	static const WCHAR letterX = 'x', letterW = 'W';
	void *family;
	uint16_t emHeight, ascent, descent, spacing;
	int style = (font->weight >= 600 ? 1 : 0) | (font->italic ? 2 : 0) | (font->underline ? 4 : 0)
		| (font->strikeOut ? 8 : 0);
	float px;
	if (font->gp)
		return font;
	if (!gdiplus())
		return NULL;
	family = family_of(font->face, (font->pitchAndFamily & 3) == 1);
	if (!family || GdipGetEmHeight(family, style, &emHeight) != 0) {
		errno = ERROR_GEN_FAILURE;
		return NULL;
	}
	GdipGetCellAscent(family, style, &ascent);
	GdipGetCellDescent(family, style, &descent);
	GdipGetLineSpacing(family, style, &spacing);
	font->em = font->height < 0 ? -font->height
		: font->height > 0 ? (float)font->height * emHeight / (ascent + descent) : 16;
	if (font->em < 1)
		font->em = 1;
	if (GdipCreateFont(family, font->em, style, UNIT_PIXEL, &font->gp) != 0) {
		font->gp = NULL;
		errno = ERROR_GEN_FAILURE;
		return NULL;
	}
	px = font->em / emHeight;
	font->ascent = (int)(ascent * px + 0.5f);
	font->descent = (int)(descent * px + 0.5f);
	font->leading = spacing > ascent + descent ? (int)((spacing - ascent - descent) * px + 0.5f) : 0;
	font->scale = font->width > 0 && advance(font, &letterX, 1) > 0 ? font->width / advance(font, &letterX, 1) : 1;
	font->aveWidth = (int)(advance(font, &letterX, 1) * font->scale + 0.5f);
	font->maxWidth = (int)(advance(font, &letterW, 1) * font->scale + 0.5f);
	return font;
}

#define MAX_DCS 64
typedef struct {
	HANDLE hdc;
	int own;
	FONT *font;
	HANDLE bitmap;
	int graphicsMode, mapMode, bkMode, bkColor, textColor, charExtra, stretchMode;
	unsigned textAlign;
	XFORM xform;
} DC;
static DC dcs[MAX_DCS];
static int nextDc;

/* The bitmaps (GpBitmap copies that GetHbitmap made) selected into memory DCs, for DeleteObject. */
static HANDLE bitmaps[MAX_DCS];

/* The state of a device context; a handle seen for the first time gets the default state. */
static DC *dc_of(HANDLE hdc)
{
	int i;
	DC *dc;
	for (i = 0; i < MAX_DCS; i++)
		if (dcs[i].hdc == hdc)
			return &dcs[i];
	for (i = 0; i < MAX_DCS && dcs[i].hdc; i++)
		;
	if (i == MAX_DCS)
		i = nextDc++ % MAX_DCS;
	dc = &dcs[i];
	memset(dc, 0, sizeof(*dc));
	dc->hdc = hdc;
	dc->font = &systemFont;
	dc->graphicsMode = 1;
	dc->mapMode = 1;
	dc->bkMode = 2;
	dc->bkColor = 0xFFFFFF;
	dc->stretchMode = 1;
	dc->xform.eM11 = dc->xform.eM22 = 1;
	return dc;
}

#define DC_SET(field, value) \
	int old; \
	pthread_mutex_lock(&lock); \
	DC *dc = dc_of(hdc); \
	old = dc->field; \
	dc->field = value; \
	pthread_mutex_unlock(&lock); \
	return old;

EXPORT int SetGraphicsMode(HANDLE hdc, int mode) { DC_SET(graphicsMode, mode) }
EXPORT int SetMapMode(HANDLE hdc, int mode) { DC_SET(mapMode, mode) }
EXPORT int SetBkMode(HANDLE hdc, int mode) { DC_SET(bkMode, mode) }
EXPORT int SetBkColor(HANDLE hdc, int color) { DC_SET(bkColor, color) }
EXPORT int SetTextColor(HANDLE hdc, int color) { DC_SET(textColor, color) }
EXPORT int SetTextCharacterExtra(HANDLE hdc, int extra) { DC_SET(charExtra, extra) }
EXPORT int SetStretchBltMode(HANDLE hdc, int mode) { DC_SET(stretchMode, mode) }
EXPORT unsigned SetTextAlign(HANDLE hdc, unsigned align) { DC_SET(textAlign, align) }

EXPORT HANDLE CreateCompatibleDC(HANDLE hdc)
{
	HANDLE memory = malloc(1);
	pthread_mutex_lock(&lock);
	dc_of(memory)->own = 1;
	pthread_mutex_unlock(&lock);
	return memory;
}

EXPORT BOOL DeleteDC(HANDLE hdc)
{
	DC *dc;
	pthread_mutex_lock(&lock);
	dc = dc_of(hdc);
	if (dc->own)
		free(hdc);
	memset(dc, 0, sizeof(*dc));
	pthread_mutex_unlock(&lock);
	return TRUE;
}

EXPORT HANDLE CreateFont(int height, int width, int escapement, int orientation, int weight, DWORD italic,
	DWORD underline, DWORD strikeOut, DWORD charSet, DWORD outPrecision, DWORD clipPrecision,
	DWORD quality, DWORD pitchAndFamily, const WCHAR *face)
{
	FONT *font = calloc(1, sizeof(FONT));
	int i;
	pthread_mutex_lock(&lock);
	if (fontCount == fontCapacity) {
		fontCapacity = fontCapacity ? fontCapacity * 2 : 64;
		fonts = realloc(fonts, fontCapacity * sizeof(FONT *));
	}
	fonts[fontCount++] = font;
	pthread_mutex_unlock(&lock);
	font->height = height;
	font->width = width < 0 ? -width : width;
	font->weight = weight ? weight : 400;
	font->italic = italic != 0;
	font->underline = underline != 0;
	font->strikeOut = strikeOut != 0;
	font->charSet = (int)charSet;
	font->pitchAndFamily = (int)pitchAndFamily;
	for (i = 0; face && face[i] && i < FACE_SIZE - 1; i++)
		font->face[i] = face[i];
	return font;
}

/* Whether the object is the default font or one CreateFont made (the caller holds the lock). */
static int is_font(HANDLE object)
{
	size_t i;
	if (object == &systemFont)
		return TRUE;
	for (i = 0; object && i < fontCount; i++)
		if (fonts[i] == object)
			return TRUE;
	return FALSE;
}

/* Fonts are the objects CreateFont made; anything else is a bitmap (a GpBitmap from GetHbitmap). */
EXPORT HANDLE SelectObject(HANDLE hdc, HANDLE object)
{
	HANDLE old;
	DC *dc;
	int i, slot = -1;
	pthread_mutex_lock(&lock);
	dc = dc_of(hdc);
	if (is_font(object)) {
		old = dc->font;
		dc->font = object;
	} else {
		old = dc->bitmap;
		dc->bitmap = object;
		for (i = 0; object && dc->own && i < MAX_DCS && bitmaps[i] != object; i++)
			if (!bitmaps[i] && slot < 0)
				slot = i;
		if (i == MAX_DCS && slot >= 0)
			bitmaps[slot] = object;
	}
	pthread_mutex_unlock(&lock);
	return old;
}

/* Frees a font, or a bitmap that was selected into a memory DC (GetHbitmap's copy is the caller's);
   other objects are not this library's to free. */
EXPORT BOOL DeleteObject(HANDLE object)
{
	size_t i;
	pthread_mutex_lock(&lock);
	if (object && object != &systemFont && is_font(object)) {
		for (i = 0; i < MAX_DCS; i++)
			if (dcs[i].font == object)
				dcs[i].font = &systemFont;
		for (i = 0; i < fontCount; i++)
			if (fonts[i] == object)
				fonts[i] = fonts[--fontCount];
		if (((FONT *)object)->gp)
			GdipDeleteFont(((FONT *)object)->gp);
		free(object);
	}
	for (i = 0; object && i < MAX_DCS; i++) {
		if (bitmaps[i] == object) {
			if (gdiplus())
				GdipDisposeImage(object);
			bitmaps[i] = NULL;
		}
	}
	pthread_mutex_unlock(&lock);
	return TRUE;
}

/* Width and height of a run: the advances plus the character extra, and the cell height. */
static SIZE text_extent(DC *dc, const WCHAR *text, int count, BOOL *ok)
{
	SIZE size = { 0, 0 };
	FONT *font = font_ready(dc->font);
	*ok = font != NULL;
	if (font) {
		size.cx = (int)(advance(font, text, count) * font->scale + 0.5f) + count * dc->charExtra;
		size.cy = font->ascent + font->descent;
	}
	return size;
}

EXPORT BOOL GetTextMetrics(HANDLE hdc, TEXTMETRICW *tm)
{
	FONT *font;
	pthread_mutex_lock(&lock);
	font = font_ready(dc_of(hdc)->font);
	memset(tm, 0, sizeof(*tm));
	if (font) {
		tm->tmAscent = font->ascent;
		tm->tmDescent = font->descent;
		tm->tmHeight = font->ascent + font->descent;
		tm->tmInternalLeading = tm->tmHeight - (int)(font->em + 0.5f);
		tm->tmExternalLeading = font->leading;
		tm->tmAveCharWidth = font->aveWidth;
		tm->tmMaxCharWidth = font->maxWidth;
		tm->tmWeight = font->weight;
		tm->tmDigitizedAspectX = tm->tmDigitizedAspectY = 96;
		tm->tmFirstChar = 0x20;
		tm->tmLastChar = 0xFFFC;
		tm->tmDefaultChar = 0x30FB;
		tm->tmBreakChar = 0x20;
		tm->tmItalic = (unsigned char)font->italic;
		tm->tmUnderlined = (unsigned char)font->underline;
		tm->tmStruckOut = (unsigned char)font->strikeOut;
		tm->tmCharSet = (unsigned char)font->charSet;
	}
	pthread_mutex_unlock(&lock);
	return font != NULL;
}

EXPORT BOOL GetTextExtentPoint32(HANDLE hdc, const WCHAR *text, int count, SIZE *size)
{
	BOOL ok;
	pthread_mutex_lock(&lock);
	*size = text_extent(dc_of(hdc), text, count, &ok);
	pthread_mutex_unlock(&lock);
	return ok;
}

/* The B width is the advance; A and C (the bearings) are 0. */
EXPORT BOOL GetCharABCWidths(HANDLE hdc, unsigned first, unsigned last, ABC *abc)
{
	unsigned c;
	FONT *font;
	pthread_mutex_lock(&lock);
	font = font_ready(dc_of(hdc)->font);
	for (c = first; font && c <= last; c++) {
		WCHAR w = (WCHAR)c;
		abc[c - first].abcA = 0;
		abc[c - first].abcB = (unsigned)(advance(font, &w, 1) * font->scale + 0.5f);
		abc[c - first].abcC = 0;
	}
	pthread_mutex_unlock(&lock);
	return font != NULL;
}

static uint32_t argb(int colorref)
{
	return 0xFF000000u | (colorref & 0xFF) << 16 | (colorref & 0xFF00) | (colorref >> 16 & 0xFF);
}

/* Makes the DC's graphics draw in pixels through the world transform, after a horizontal scale;
   returns the graphics state for end. A DC's own transform replaces the one of its Graphics, as a
   Windows HDC ignores the Graphics' transform. While its HDC is out (GetHdc) the Graphics refuses
   changes, so it is let go here and taken again in end. */
static unsigned begin(DC *dc, float scale, int *busy)
{
	unsigned state = 0;
	void *matrix;
	XFORM x = dc->xform;
	*busy = GdipReleaseDC(dc->hdc, dc->hdc) == 0;
	GdipSaveGraphics(dc->hdc, &state);
	GdipSetPageUnit(dc->hdc, UNIT_PIXEL);
	GdipSetPageScale(dc->hdc, 1);
	if (GdipCreateMatrix2(x.eM11 * scale, x.eM12 * scale, x.eM21, x.eM22, x.eDx, x.eDy, &matrix) == 0) {
		GdipSetWorldTransform(dc->hdc, matrix);
		GdipDeleteMatrix(matrix);
	}
	return state;
}

static void end(DC *dc, unsigned state, int busy)
{
	void *hdc;
	GdipRestoreGraphics(dc->hdc, state);
	if (busy)
		GdipGetDC(dc->hdc, &hdc);
}

/* Draws a run at (at, y) of the DC's scaled space. libgdiplus turns and moves text with the
   transform but does not stretch it, so a font with a width of its own is drawn at the family's
   width into a bitmap, which the transform stretches. */
static void draw_run(DC *dc, FONT *font, const WCHAR *text, int n, float at, int y, void *brush)
{
	RECTF layout = { at, (float)y, 0, 0 };
	void *bitmap, *graphics;
	int width = (int)advance(font, text, n) + 2, height = font->ascent + font->descent;
	if (font->scale > 0.99f && font->scale < 1.01f) {
		GdipDrawString(dc->hdc, text, n, font->gp, &layout, textFormat, brush);
	} else if (GdipCreateBitmapFromScan0(width, height, 0, ARGB_FORMAT, NULL, &bitmap) == 0) {
		layout.X = layout.Y = 0;
		if (GdipGetImageGraphicsContext(bitmap, &graphics) == 0) {
			GdipDrawString(graphics, text, n, font->gp, &layout, textFormat, brush);
			GdipDeleteGraphics(graphics);
		}
		GdipDrawImageRect(dc->hdc, bitmap, at, (float)y, (float)width, (float)height);
		GdipDisposeImage(bitmap);
	}
}

/* Draws from the top left of the cell at (x, y) (TA_TOP | TA_LEFT, the only alignment the suite
   sets) in the text colour, on the background colour when the background mode is OPAQUE; with a
   character extra, character by character. A memory DC has no graphics to draw on. */
EXPORT BOOL TextOut(HANDLE hdc, int x, int y, const WCHAR *text, int count)
{
	DC *dc;
	FONT *font;
	void *brush;
	unsigned state;
	int i, n, busy;
	float at;
	pthread_mutex_lock(&lock);
	dc = dc_of(hdc);
	font = font_ready(dc->font);
	if (!font || dc->own || count <= 0) {
		pthread_mutex_unlock(&lock);
		return font != NULL;
	}
	state = begin(dc, font->scale, &busy);
	at = x / font->scale;
	if (dc->bkMode == 2 && GdipCreateSolidFill(argb(dc->bkColor), &brush) == 0) {
		GdipFillRectangle(hdc, brush, at, (float)y, advance(font, text, count) + count * dc->charExtra / font->scale,
			(float)(font->ascent + font->descent));
		GdipDeleteBrush(brush);
	}
	if (GdipCreateSolidFill(argb(dc->textColor), &brush) == 0) {
		for (i = 0; i < count; i += n) {
			n = dc->charExtra ? 1 : count - i;
			draw_run(dc, font, text + i, n, at, y, brush);
			at += advance(font, text + i, n) + dc->charExtra / font->scale;
		}
		GdipDeleteBrush(brush);
	}
	end(dc, state, busy);
	pthread_mutex_unlock(&lock);
	return TRUE;
}

/* Measures only: with DT_CALCRECT the rectangle takes the text's extent; the height of the text is
   returned. */
EXPORT int DrawText(HANDLE hdc, const WCHAR *text, int count, RECT *rect, unsigned format)
{
	SIZE size;
	BOOL ok;
	if (count < 0) {
		for (count = 0; text[count]; count++)
			;
	}
	pthread_mutex_lock(&lock);
	size = text_extent(dc_of(hdc), text, count, &ok);
	pthread_mutex_unlock(&lock);
	if (ok && (format & 0x400)) {
		rect->right = rect->left + size.cx;
		rect->bottom = rect->top + size.cy;
	}
	return size.cy;
}
EXPORT BOOL SetTextJustification(HANDLE hdc, int breakExtra, int breakCount)
{
	return TRUE;
}

EXPORT BOOL GetWorldTransform(HANDLE hdc, XFORM *xform)
{
	pthread_mutex_lock(&lock);
	*xform = dc_of(hdc)->xform;
	pthread_mutex_unlock(&lock);
	return TRUE;
}

/* A world transform needs the advanced graphics mode (GM_ADVANCED), as on Windows. */
EXPORT BOOL SetWorldTransform(HANDLE hdc, const XFORM *xform)
{
	BOOL result = FALSE;
	DC *dc;
	pthread_mutex_lock(&lock);
	dc = dc_of(hdc);
	if (dc->graphicsMode == 2) {
		dc->xform = *xform;
		result = TRUE;
	}
	pthread_mutex_unlock(&lock);
	return result;
}

static XFORM multiply(XFORM a, XFORM b)
{
	XFORM r;
	r.eM11 = a.eM11 * b.eM11 + a.eM12 * b.eM21;
	r.eM12 = a.eM11 * b.eM12 + a.eM12 * b.eM22;
	r.eM21 = a.eM21 * b.eM11 + a.eM22 * b.eM21;
	r.eM22 = a.eM21 * b.eM12 + a.eM22 * b.eM22;
	r.eDx = a.eDx * b.eM11 + a.eDy * b.eM21 + b.eDx;
	r.eDy = a.eDx * b.eM12 + a.eDy * b.eM22 + b.eDy;
	return r;
}

/* MWT_IDENTITY (1), MWT_LEFTMULTIPLY (2) or MWT_RIGHTMULTIPLY (3). */
EXPORT BOOL ModifyWorldTransform(HANDLE hdc, const XFORM *xform, int mode)
{
	BOOL result = TRUE;
	DC *dc;
	pthread_mutex_lock(&lock);
	dc = dc_of(hdc);
	if (dc->graphicsMode != 2) {
		result = FALSE;
	} else if (mode == 1) {
		XFORM identity = { 1, 0, 0, 1, 0, 0 };
		dc->xform = identity;
	} else if (mode == 2) {
		dc->xform = multiply(*xform, dc->xform);
	} else if (mode == 3) {
		dc->xform = multiply(dc->xform, *xform);
	} else {
		result = FALSE;
	}
	pthread_mutex_unlock(&lock);
	return result;
}

/* Copies a rectangle of the bitmap selected into the source (memory) DC onto the destination
   through its world transform, scaled by nearest neighbour, leaving out the pixels of the key
   colour when keyed. Only copying (SRCCOPY) is done. */
static BOOL blit(HANDLE dest, int x, int y, int width, int height, HANDLE source, int sx, int sy,
	int sw, int sh, int keyed, unsigned key)
{
	DC *to, *from;
	void *copy = NULL;
	unsigned state;
	int i, j, busy;
	BOOL ok = FALSE;
	pthread_mutex_lock(&lock);
	to = dc_of(dest);
	from = dc_of(source);
	if (gdiplus() && from->bitmap && !to->own && width > 0 && height > 0 && sw > 0 && sh > 0
		&& GdipCreateBitmapFromScan0(width, height, 0, ARGB_FORMAT, NULL, &copy) == 0) {
		for (j = 0; j < height; j++) {
			for (i = 0; i < width; i++) {
				uint32_t pixel = 0;
				GdipBitmapGetPixel(from->bitmap, sx + i * sw / width, sy + j * sh / height, &pixel);
				if (keyed && (pixel & 0xFFFFFF) == (argb((int)key) & 0xFFFFFF))
					pixel = 0;
				GdipBitmapSetPixel(copy, i, j, pixel);
			}
		}
		state = begin(to, 1, &busy);
		ok = GdipDrawImageRect(dest, copy, (float)x, (float)y, (float)width, (float)height) == 0;
		end(to, state, busy);
		GdipDisposeImage(copy);
	}
	if (!ok)
		errno = ERROR_INVALID_HANDLE;
	pthread_mutex_unlock(&lock);
	return ok;
}

EXPORT BOOL BitBlt(HANDLE dest, int x, int y, int width, int height, HANDLE source, int sx, int sy, DWORD rop)
{
	return blit(dest, x, y, width, height, source, sx, sy, width, height, FALSE, 0);
}

EXPORT BOOL StretchBlt(HANDLE dest, int x, int y, int width, int height, HANDLE source, int sx, int sy,
	int sw, int sh, DWORD rop)
{
	return blit(dest, x, y, width, height, source, sx, sy, sw, sh, FALSE, 0);
}

EXPORT BOOL TransparentBlt(HANDLE dest, int x, int y, int width, int height, HANDLE source, int sx, int sy,
	int sw, int sh, unsigned transparent)
{
	return blit(dest, x, y, width, height, source, sx, sy, sw, sh, TRUE, transparent);
}

/* ------------------------------------------------------------------------------------------------
 * shell32
 * --------------------------------------------------------------------------------------------- */

/* Only the fonts folder (CSIDL_FONTS) is known: WINAPI_FONTS_DIR, else Debian's TrueType fonts. */
EXPORT int SHGetFolderPath(HANDLE hwnd, int folder, HANDLE token, DWORD flags, char *path)
{
	const char *fonts = getenv("WINAPI_FONTS_DIR");
	if ((folder & 0xFF) != 0x14) {
		errno = ERROR_INVALID_PARAMETER;
		return (int)0x80070057;
	}
	snprintf(path, 260, "%s", fonts ? fonts : "/usr/share/fonts/truetype/dejavu");
	return 0;
}

typedef struct {
	HANDLE hIcon;
	intptr_t iIcon;
	DWORD dwAttributes;
	WCHAR szDisplayName[260];
	WCHAR szTypeName[80];
} SHFILEINFO_SUITE;

/* SHGFI_TYPENAME: "File folder" for a folder, "<EXT> File" for a file (as Windows names types it
   has no handler for). The path must exist unless SHGFI_USEFILEATTRIBUTES is given. */
EXPORT intptr_t SHGetFileInfo(const WCHAR *pathName, DWORD attributes, SHFILEINFO_SUITE *info, unsigned size, unsigned flags)
{
	char *utf8 = utf8_from_wide(pathName), *path = unix_path(utf8), *name = strrchr(path, '/'), *dot, type[80];
	struct stat st;
	int isDir;
	free(utf8);
	if (stat(path, &st) == 0) {
		isDir = S_ISDIR(st.st_mode);
	} else if (flags & 0x10) {
		isDir = (attributes & 0x10) != 0;
	} else {
		errno = ERROR_FILE_NOT_FOUND;
		free(path);
		return 0;
	}
	name = name ? name + 1 : path;
	dot = strrchr(name, '.');
	if (isDir) {
		snprintf(type, sizeof(type), "File folder");
	} else if (dot && dot[1]) {
		char *c;
		snprintf(type, sizeof(type), "%s File", dot + 1);
		for (c = type; *c != ' '; c++)
			if (*c >= 'a' && *c <= 'z')
				*c -= 32;
	} else {
		snprintf(type, sizeof(type), "File");
	}
	if (flags & 0x400)
		wide_from_utf8(type, info->szTypeName, 80);
	if (flags & 0x200)
		wide_from_utf8(name, info->szDisplayName, 260);
	info->dwAttributes = isDir ? 0x10 : 0x20;
	free(path);
	return 1;
}

/* ------------------------------------------------------------------------------------------------
 * winspool.drv: printers that write each raw job into a folder
 * --------------------------------------------------------------------------------------------- */

typedef struct {
	char *name;
	char *folder;
	FILE *job;
	DWORD jobId;
	char *jobPath;
} PRINTER;

/* The folder of a printer named in WINSPOOL_PRINTERS (the caller frees it), or NULL. */
static char *printer_folder(const char *name, int index, char **nameOut)
{
	const char *list = getenv("WINSPOOL_PRINTERS");
	char *copy, *entry, *save = NULL, *result = NULL;
	int i = 0;
	if (!list)
		return NULL;
	copy = strdup(list);
	for (entry = strtok_r(copy, ";", &save); entry && !result; entry = strtok_r(NULL, ";", &save)) {
		char *eq = strchr(entry, '=');
		if (!eq)
			continue;
		*eq = 0;
		if ((name && strcmp(trim(entry), name) == 0) || (!name && i == index)) {
			result = unix_path(trim(eq + 1));
			if (nameOut)
				*nameOut = strdup(trim(entry));
		}
		i++;
	}
	free(copy);
	return result;
}

static BOOL open_printer(char *name, HANDLE *printer)
{
	char *folder = name ? printer_folder(name, 0, NULL) : NULL;
	PRINTER *p;
	if (!folder) {
		free(name);
		errno = ERROR_INVALID_PRINTER_NAME;
		return FALSE;
	}
	mkdir(folder, 0777);
	p = calloc(1, sizeof(PRINTER));
	p->name = name;
	p->folder = folder;
	*printer = p;
	return TRUE;
}

EXPORT BOOL OpenPrinterA(const char *name, HANDLE *printer, void *defaults)
{
	return open_printer(name ? strdup(name) : NULL, printer);
}

/* A job's file: "<id>_<document>.tmp" while it is written, ".prn" once it is complete. */
static DWORD start_doc(PRINTER *p, const char *document)
{
	DIR *dir = opendir(p->folder);
	struct dirent *entry;
	DWORD id = 0;
	char *doc = strdup(document && *document ? document : "document"), *c;
	if (p->job) {
		free(doc);
		errno = ERROR_INVALID_PARAMETER;
		return 0;
	}
	for (c = doc; *c; c++)
		if (*c == '/' || *c == '\\')
			*c = '_';
	while (dir && (entry = readdir(dir)) != NULL) {
		DWORD n = (DWORD)strtoul(entry->d_name, NULL, 10);
		if (n > id)
			id = n;
	}
	if (dir)
		closedir(dir);
	p->jobId = id + 1;
	if (asprintf(&p->jobPath, "%s/%u_%s", p->folder, p->jobId, doc) < 0) {
		free(doc);
		return 0;
	}
	free(doc);
	{
		char *tmp;
		if (asprintf(&tmp, "%s.tmp", p->jobPath) < 0)
			return 0;
		p->job = fopen(tmp, "wb");
		free(tmp);
	}
	if (!p->job) {
		errno = win32_error(errno);
		free(p->jobPath);
		p->jobPath = NULL;
		return 0;
	}
	return p->jobId;
}

typedef struct { char *pDocName, *pOutputFile, *pDatatype; } DOC_INFO_1A;

EXPORT DWORD StartDocPrinterA(HANDLE printer, DWORD level, DOC_INFO_1A *info)
{
	return start_doc(printer, info ? info->pDocName : NULL);
}

EXPORT BOOL StartPagePrinter(HANDLE printer)
{
	return ((PRINTER *)printer)->job != NULL;
}

EXPORT BOOL EndPagePrinter(HANDLE printer)
{
	return ((PRINTER *)printer)->job != NULL;
}

EXPORT BOOL WritePrinter(HANDLE printer, const void *buffer, DWORD count, DWORD *written)
{
	PRINTER *p = printer;
	if (!p->job || fwrite(buffer, 1, count, p->job) != count) {
		errno = p->job ? win32_error(errno) : ERROR_INVALID_HANDLE;
		return FALSE;
	}
	fflush(p->job);
	if (written)
		*written = count;
	return TRUE;
}

EXPORT BOOL EndDocPrinter(HANDLE printer)
{
	PRINTER *p = printer;
	char *tmp, *done;
	if (!p->job) {
		errno = ERROR_INVALID_HANDLE;
		return FALSE;
	}
	fclose(p->job);
	p->job = NULL;
	if (asprintf(&tmp, "%s.tmp", p->jobPath) >= 0 && asprintf(&done, "%s.prn", p->jobPath) >= 0) {
		rename(tmp, done);
		free(done);
	}
	free(tmp);
	free(p->jobPath);
	p->jobPath = NULL;
	return TRUE;
}

EXPORT BOOL ClosePrinter(HANDLE printer)
{
	PRINTER *p = printer;
	if (p->job)
		EndDocPrinter(p);
	free(p->name);
	free(p->folder);
	free(p);
	return TRUE;
}

/* The strings of the structures go after them in the caller's buffer, as on Windows. A first pass
   without a buffer counts the bytes needed. */
typedef struct { char *buffer; DWORD needed; } OUT;

static void *out_string(OUT *o, const char *s)
{
	DWORD bytes = (DWORD)strlen(s) + 1;
	void *at = NULL;
	if (o->buffer) {
		at = o->buffer + o->needed;
		memcpy(at, s, bytes);
	}
	o->needed += bytes;
	return at;
}

typedef struct {
	void *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation, *pDevMode,
		*pSepFile, *pPrintProcessor, *pDatatype, *pParameters, *pSecurityDescriptor;
	DWORD Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2;

/* The driver of a printer is its name, the port its folder. */
static DWORD fill_printers(OUT *o)
{
	DWORD count = 0, i;
	char *name = NULL, *folder;
	while ((folder = printer_folder(NULL, (int)count, &name)) != NULL) {
		free(folder);
		free(name);
		count++;
	}
	o->needed = (DWORD)(sizeof(PRINTER_INFO_2) * count);
	for (i = 0; i < count; i++) {
		PRINTER_INFO_2 info;
		folder = printer_folder(NULL, (int)i, &name);
		memset(&info, 0, sizeof(info));
		info.pServerName = out_string(o, "");
		info.pPrinterName = out_string(o, name);
		info.pShareName = out_string(o, "");
		info.pPortName = out_string(o, folder);
		info.pDriverName = out_string(o, name);
		info.pComment = out_string(o, "");
		info.pLocation = out_string(o, "");
		info.pSepFile = out_string(o, "");
		info.pPrintProcessor = out_string(o, "winprint");
		info.pDatatype = out_string(o, "RAW");
		info.pParameters = out_string(o, "");
		info.Attributes = 0x40;
		if (o->buffer)
			memcpy(o->buffer + sizeof(PRINTER_INFO_2) * i, &info, sizeof(info));
		free(folder);
		free(name);
	}
	return count;
}

/* Level 2 only (PRINTER_INFO_2). */
static BOOL enum_printers(DWORD level, char *buffer, DWORD size, DWORD *needed, DWORD *returned)
{
	OUT o = { NULL, 0 };
	if (level != 2) {
		errno = ERROR_INVALID_LEVEL;
		return FALSE;
	}
	fill_printers(&o);
	*needed = o.needed;
	*returned = 0;
	if (!buffer || o.needed > size) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return FALSE;
	}
	o.buffer = buffer;
	*returned = fill_printers(&o);
	return TRUE;
}

EXPORT BOOL EnumPrintersA(DWORD flags, const char *name, DWORD level, char *buffer, DWORD size, DWORD *needed, DWORD *returned)
{
	return enum_printers(level, buffer, size, needed, returned);
}

typedef struct {
	DWORD JobId;
	void *pPrinterName, *pMachineName, *pUserName, *pDocument, *pDatatype, *pStatus;
	DWORD Status, Priority, Position, TotalPages, PagesPrinted;
	uint16_t Submitted[8];
} JOB_INFO_1;

/* The queued jobs of a printer (those still being written), by id. */
static int job_list(PRINTER *p, char ***names)
{
	struct dirent **entries;
	int n = scandir(p->folder, &entries, NULL, NULL), i, count = 0;
	*names = calloc(n > 0 ? (size_t)n : 1, sizeof(char *));
	for (i = 0; i < n; i++) {
		size_t len = strlen(entries[i]->d_name);
		if (strtoul(entries[i]->d_name, NULL, 10) > 0 && len > 4 && strcmp(entries[i]->d_name + len - 4, ".tmp") == 0)
			(*names)[count++] = strdup(entries[i]->d_name);
		free(entries[i]);
	}
	if (n > 0)
		free(entries);
	for (i = 1; i < count; i++) {
		char *name = (*names)[i];
		int j = i - 1;
		while (j >= 0 && strtoul((*names)[j], NULL, 10) > strtoul(name, NULL, 10)) {
			(*names)[j + 1] = (*names)[j];
			j--;
		}
		(*names)[j + 1] = name;
	}
	return count;
}

static DWORD fill_jobs(PRINTER *p, DWORD first, DWORD count, OUT *o)
{
	char **names;
	int total = job_list(p, &names), i;
	DWORD n = first < (DWORD)total ? (DWORD)total - first : 0;
	if (n > count)
		n = count;
	o->needed = (DWORD)(sizeof(JOB_INFO_1) * n);
	for (i = 0; i < (int)n; i++) {
		char *file = names[first + (DWORD)i], *doc = strchr(file, '_');
		size_t len = strlen(file);
		JOB_INFO_1 info;
		memset(&info, 0, sizeof(info));
		info.JobId = (DWORD)strtoul(file, NULL, 10);
		info.Status = 0x8;
		file[len - 4] = 0;
		info.pPrinterName = out_string(o, p->name);
		info.pMachineName = out_string(o, "");
		info.pUserName = out_string(o, getenv("USER") ? getenv("USER") : "");
		info.pDocument = out_string(o, doc ? doc + 1 : "");
		info.pDatatype = out_string(o, "RAW");
		info.Priority = 1;
		info.Position = first + (DWORD)i + 1;
		info.TotalPages = 1;
		if (o->buffer)
			memcpy(o->buffer + sizeof(JOB_INFO_1) * (size_t)i, &info, sizeof(info));
	}
	for (i = 0; i < total; i++)
		free(names[i]);
	free(names);
	return n;
}

/* Level 1 only (JOB_INFO_1); every queued job has the status JOB_STATUS_SPOOLING. */
static BOOL enum_jobs(PRINTER *p, DWORD first, DWORD count, DWORD level, char *buffer, DWORD size,
	DWORD *needed, DWORD *returned)
{
	OUT o = { NULL, 0 };
	if (level != 1) {
		errno = ERROR_INVALID_LEVEL;
		return FALSE;
	}
	fill_jobs(p, first, count, &o);
	*needed = o.needed;
	*returned = 0;
	if (o.needed > size || (!buffer && o.needed > 0)) {
		errno = ERROR_INSUFFICIENT_BUFFER;
		return FALSE;
	}
	o.buffer = buffer;
	*returned = buffer ? fill_jobs(p, first, count, &o) : 0;
	return TRUE;
}

EXPORT BOOL EnumJobsA(HANDLE printer, DWORD first, DWORD count, DWORD level, char *buffer, DWORD size, DWORD *needed, DWORD *returned)
{
	return enum_jobs(printer, first, count, level, buffer, size, needed, returned);
}

/* JOB_CONTROL_CANCEL (3) and JOB_CONTROL_DELETE (5) drop the job; other commands are accepted and
   change nothing. */
EXPORT BOOL SetJobA(HANDLE printer, DWORD jobId, DWORD level, void *job, DWORD command)
{
	PRINTER *p = printer;
	char **names;
	int total = job_list(p, &names), i;
	BOOL found = FALSE;
	for (i = 0; i < total; i++) {
		if (strtoul(names[i], NULL, 10) == jobId) {
			found = TRUE;
			if (command == 3 || command == 5) {
				char *path;
				if (asprintf(&path, "%s/%s", p->folder, names[i]) >= 0) {
					unlink(path);
					free(path);
				}
			}
		}
		free(names[i]);
	}
	free(names);
	if (!found)
		errno = ERROR_INVALID_PARAMETER;
	return found;
}
