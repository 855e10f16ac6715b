/* Stand-in for Windows' user32.dll: PostMessageW only, for Mono's Windows Forms on X11. A
 * window handle there is an X window id; the message is sent to it as the client message that
 * Mono's own PostMessage uses (_SWF_PostMessageAtom, carrying hwnd, message, wParam, lParam),
 * so it also reaches a window of another process. Built by gcc during 004's build; mapped in
 * 004's App.config. */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>

int PostMessageW(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    XEvent ev;
    Status sent;
    Display *d = XOpenDisplay(NULL);
    if (!d)
        return 0;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.message_type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)hwnd;
    ev.xclient.data.l[1] = (long)msg;
    ev.xclient.data.l[2] = (long)wparam;
    ev.xclient.data.l[3] = (long)lparam;
    sent = XSendEvent(d, (Window)hwnd, False, NoEventMask, &ev);
    XCloseDisplay(d);
    return sent != 0;
}
