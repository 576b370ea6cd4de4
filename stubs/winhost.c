/*
 * Stand-in for the Windows host (user32, gdi32, kernel32 and opengl32's wgl calls) on X11.
 * It is not Windows: only the entry points that the program calls, done with Xlib and GLX.
 * A window's device context is its X window id; a GL context handle is a small number.
 * Built by RWorld.csproj with gcc and mapped to the Windows names by App.config (Mono's dllmap).
 */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <GL/glx.h>
#include <dlfcn.h>
#include <string.h>

typedef struct { int left, top, right, bottom; } RECT;

static Display *dpy;
static GLXContext contexts[64];
static int context_count;
static unsigned char toggled[256], was_down[256];

static Display *display(void)
{
	if (!dpy) dpy = XOpenDisplay(NULL);
	return dpy;
}

unsigned int GetDC(unsigned int hwnd)
{
	return hwnd;
}

Window GetDesktopWindow(void)
{
	return display() ? DefaultRootWindow(dpy) : 0;
}

int GetWindowRect(Window hwnd, RECT *rect)
{
	XWindowAttributes a;
	if (!display() || !XGetWindowAttributes(dpy, hwnd, &a)) return 0;
	rect->left = a.x;
	rect->top = a.y;
	rect->right = a.x + a.width;
	rect->bottom = a.y + a.height;
	return 1;
}

static KeySym virtual_key_to_keysym(unsigned char vk)
{
	if (vk >= 0x41 && vk <= 0x5A) return XK_a + (vk - 0x41);
	switch (vk)
	{
	case 0x20: return XK_space;
	case 0x24: return XK_Home;
	case 0x2C: return XK_Print;
	case 0xA0: return XK_Shift_L;
	case 0xA2: return XK_Control_L;
	}
	return NoSymbol;
}

/* Bit 0x80 while the key is down; bit 0x01 flips on each press seen by a call. */
unsigned char GetKeyState(unsigned char vk)
{
	char keys[32];
	KeySym sym = virtual_key_to_keysym(vk);
	KeyCode code;
	int down;
	if (sym == NoSymbol || !display()) return 0;
	code = XKeysymToKeycode(dpy, sym);
	if (!code) return 0;
	XQueryKeymap(dpy, keys);
	down = (keys[code / 8] >> (code % 8)) & 1;
	if (down && !was_down[vk]) toggled[vk] ^= 1;
	was_down[vk] = down;
	return (down ? 0x80 : 0) | toggled[vk];
}

/* The descriptor's first fields: nSize, nVersion, dwFlags, then the byte counts. */
#pragma pack(push, 1)
typedef struct
{
	unsigned short nSize, nVersion;
	unsigned int dwFlags;
	unsigned char iPixelType, cColorBits, rest[13], cDepthBits;
} PIXELFORMATDESCRIPTOR;
#pragma pack(pop)

/* Format 1 is the window's own visual; 0 when GLX offers no visual with the asked depth. */
int ChoosePixelFormat(unsigned int hdc, PIXELFORMATDESCRIPTOR *pfd)
{
	int attributes[] = { GLX_RGBA, GLX_DEPTH_SIZE, pfd->cDepthBits, (pfd->dwFlags & 1) ? GLX_DOUBLEBUFFER : None, None };
	XVisualInfo *vi;
	if (!display()) return 0;
	vi = glXChooseVisual(dpy, DefaultScreen(dpy), attributes);
	if (!vi) return 0;
	XFree(vi);
	return 1;
}

unsigned int SetPixelFormat(unsigned int hdc, int format, PIXELFORMATDESCRIPTOR *pfd)
{
	return format == 1;
}

unsigned int LoadLibrary(const char *name)
{
	return dlopen(strcmp(name, "opengl32.dll") == 0 ? "libGL.so.1" : name, RTLD_NOW | RTLD_GLOBAL) != NULL;
}

unsigned int wglCreateContext(unsigned int hdc)
{
	XWindowAttributes a;
	XVisualInfo template, *vi;
	int n;
	if (!display() || context_count == 64 || !XGetWindowAttributes(dpy, hdc, &a)) return 0;
	template.visualid = XVisualIDFromVisual(a.visual);
	vi = XGetVisualInfo(dpy, VisualIDMask, &template, &n);
	if (!vi) return 0;
	contexts[context_count] = glXCreateContext(dpy, vi, NULL, True);
	XFree(vi);
	return contexts[context_count] ? ++context_count : 0;
}

unsigned int wglMakeCurrent(unsigned int hdc, unsigned int hglrc)
{
	if (!display()) return 0;
	if (hglrc == 0) return glXMakeCurrent(dpy, None, NULL);
	if (hglrc > (unsigned int)context_count) return 0;
	return glXMakeCurrent(dpy, hdc, contexts[hglrc - 1]);
}

unsigned int SwapBuffers(unsigned int hdc)
{
	if (!display()) return 0;
	glXSwapBuffers(dpy, hdc);
	return 1;
}
