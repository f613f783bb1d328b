/*
 * Stand-in for Windows CE's coredll.dll, for running the task manager under Mono on X11.
 * It holds only the functions that src/Interop.cs declares, and does their work on the real
 * top-level windows (the children of the root window) of the X server in $DISPLAY.
 * Window handles are X window ids. Strings cross as UTF-16, as coredll's do.
 *
 * Build: gcc -shared -fPIC -o stubs/coredll/libcoredll.so stubs/coredll/coredll.c -lX11
 * Mono loads it for "coredll.dll" when stubs/coredll is on LD_LIBRARY_PATH.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <iconv.h>
#include <stdint.h>
#include <string.h>

#define WM_CLOSE 16
#define SWP_SHOWWINDOW 0x40
#define SWP_HIDEWINDOW 0x80
#define TEXT 1024 /* bytes of UTF-8 text: room for the 256 characters Form1 asks for */

typedef int (*Callback)(void *hwnd, int64_t lParam);

static Display *dpy;
static int failed;
static int (*previous)(Display *, XErrorEvent *);

static int on_error(Display *d, XErrorEvent *e)
{
    failed = 1;
    return 0;
}

/* Errors from the calls between begin and end (a window that is gone) are caught here
   instead of ending the process; Mono's own error handler is put back afterwards. */
static void begin(void)
{
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    failed = 0;
    previous = XSetErrorHandler(on_error);
}

/* Returns 1 when no call since begin failed. */
static int end(void)
{
    XSync(dpy, False);
    XSetErrorHandler(previous);
    return !failed;
}

static size_t convert(const char *to, const char *from, char *in, size_t inlen, char *out, size_t outlen)
{
    iconv_t cd = iconv_open(to, from);
    size_t left = outlen;
    iconv(cd, &in, &inlen, &out, &left); /* stops when out is full: the text is truncated */
    iconv_close(cd);
    return outlen - left;
}

/* A UTF-16 string from the caller, as UTF-8 in out (TEXT bytes). */
static void utf8(const uint16_t *s, char *out)
{
    size_t n = 0;
    while (s[n])
        n++;
    out[convert("UTF-8", "UTF-16LE", (char *)s, n * 2, out, TEXT - 1)] = 0;
}

/* The window's title (_NET_WM_NAME, else WM_NAME) as UTF-8 in out (TEXT bytes); 0 when it has none. */
static int title(Window w, char *out)
{
    XTextProperty prop;
    char **list = NULL;
    int n = 0;
    out[0] = 0;
    begin();
    if (XGetTextProperty(dpy, w, &prop, XInternAtom(dpy, "_NET_WM_NAME", False)) || XGetWMName(dpy, w, &prop)) {
        if (Xutf8TextPropertyToTextList(dpy, &prop, &list, &n) >= Success && n > 0) {
            strncat(out, list[0], TEXT - 1);
            XFreeStringList(list);
        }
        XFree(prop.value);
    }
    return end() && out[0];
}

int EnumWindows(Callback cb, int64_t lParam)
{
    Window root, parent, *children = NULL;
    unsigned int n = 0;
    begin();
    XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &children, &n);
    end();
    /* XQueryTree lists bottom to top: the topmost window is called back first. */
    while (n > 0 && cb((void *)children[n - 1], lParam))
        n--;
    if (children)
        XFree(children);
    return 1;
}

/* The window a top-level window is transient for (its owner), else 0. */
void *GetParent(void *hwnd)
{
    Window owner = 0;
    begin();
    if (!XGetTransientForHint(dpy, (Window)hwnd, &owner))
        owner = 0;
    end();
    return (void *)owner;
}

int GetWindowText(void *hwnd, uint16_t *buf, int max)
{
    char text[TEXT];
    size_t n = 0;
    if (max <= 0)
        return 0;
    if (title((Window)hwnd, text))
        n = convert("UTF-16LE", "UTF-8", text, strlen(text), (char *)buf, (max - 1) * 2) / 2;
    buf[n] = 0;
    return n;
}

int SetForegroundWindow(void *hwnd)
{
    begin();
    XRaiseWindow(dpy, (Window)hwnd);
    XSetInputFocus(dpy, (Window)hwnd, RevertToParent, CurrentTime);
    return end();
}

/* Only WM_CLOSE is posted: the window is asked to close (WM_DELETE_WINDOW). */
int PostMessage(void *hwnd, unsigned int msg, void *wParam, void *lParam)
{
    XWindowAttributes attributes;
    XEvent ev;
    if (msg != WM_CLOSE)
        return 0;
    begin();
    if (!XGetWindowAttributes(dpy, (Window)hwnd, &attributes)) {
        end();
        return 0;
    }
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.message_type = XInternAtom(dpy, "WM_PROTOCOLS", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = XInternAtom(dpy, "WM_DELETE_WINDOW", False);
    ev.xclient.data.l[1] = CurrentTime;
    XSendEvent(dpy, (Window)hwnd, False, NoEventMask, &ev);
    return end();
}

static char wantClass[TEXT], wantTitle[TEXT];
static Window found;

/* Keeps FindWindow's search going (returns 1) until a window matches what is wanted. */
static int match(void *hwnd, int64_t lParam)
{
    char text[TEXT];
    XClassHint hint;
    int ok = 1;
    if (wantClass[0]) {
        begin();
        ok = XGetClassHint(dpy, (Window)hwnd, &hint);
        end();
        if (ok) {
            ok = !strcmp(hint.res_name, wantClass) || !strcmp(hint.res_class, wantClass);
            XFree(hint.res_name);
            XFree(hint.res_class);
        }
    }
    if (ok && wantTitle[0])
        ok = title((Window)hwnd, text) && !strcmp(text, wantTitle);
    if (ok)
        found = (Window)hwnd;
    return !ok;
}

/* The top-level window whose WM_CLASS (name or class) and title match those given; NULL matches any. */
void *FindWindow(const uint16_t *className, const uint16_t *windowName)
{
    wantClass[0] = wantTitle[0] = 0;
    if (className)
        utf8(className, wantClass);
    if (windowName)
        utf8(windowName, wantTitle);
    found = 0;
    EnumWindows(match, 0);
    return (void *)found;
}

/* SWP_HIDEWINDOW unmaps, SWP_SHOWWINDOW maps; the window takes x, y and, unless zero, cx by cy. */
int SetWindowPos(void *hwnd, void *insertAfter, int x, int y, int cx, int cy, unsigned int flags)
{
    Window w = (Window)hwnd;
    begin();
    if (cx > 0 && cy > 0)
        XMoveResizeWindow(dpy, w, x, y, cx, cy);
    else
        XMoveWindow(dpy, w, x, y);
    if (flags & SWP_HIDEWINDOW)
        XUnmapWindow(dpy, w);
    if (flags & SWP_SHOWWINDOW)
        XMapWindow(dpy, w);
    return end();
}
