/*
 * Stand-in for the user32.dll entry points that CaltaTia and MorningDiary import (Mono has none;
 * a dllmap in CaltaTia.dll.config and MorningDiary.exe.config points "user32.dll" and "user32 " at
 * this libuser32.so, built by CaltaTia.csproj with gcc).
 * GetLastInputInfo does the real work on the X display: the time of the last key or mouse input
 * comes from the XScreenSaver extension, on the clock of Mono's Environment.TickCount
 * (CLOCK_MONOTONIC_COARSE, milliseconds), so it is never ahead of a later TickCount.
 * RegisterHotKey grabs its key on the root window of the X display (letters A-Z and digits 0-9,
 * with Alt, Control, Shift and Windows); one thread, on a display
 * connection of its own, waits for the grabbed key presses and, once the modifier keys are let go
 * (their releases reach the focused window as usual), posts WM_HOTKEY with the hotkey's id to the
 * window that registered it, the way Mono's X11 driver posts a message: a ClientMessage of type
 * _SWF_PostMessageAtom holding { hWnd, message, wParam, lParam }. UnregisterHotKey lets the key go.
 * LockWorkStation, GetScrollPos and SetScrollPos are a plain stand-in of the Windows desktop: the
 * desktop is not locked (a line on stderr tells of the call), scroll positions are 0.
 */
#include <stdio.h>
#include <stdint.h>
#include <time.h>
#include <poll.h>
#include <pthread.h>
#include <X11/Xlib.h>
#include <X11/extensions/scrnsaver.h>

typedef struct
{
    uint32_t cbSize;
    uint32_t dwTime;
} LASTINPUTINFO;

static Display *_pDisplay = NULL;

/* 最后一次键盘或鼠标输入的时间（与 Environment.TickCount 同一时钟） */
int GetLastInputInfo(LASTINPUTINFO *plii)
{
    static XScreenSaverInfo *pInfo = NULL;
    struct timespec ts;
    int nEvent, nError;
    if (_pDisplay == NULL && (_pDisplay = XOpenDisplay(NULL)) == NULL)
    {
        return 0;
    }
    if (!XScreenSaverQueryExtension(_pDisplay, &nEvent, &nError))
    {
        return 0;
    }
    if (pInfo == NULL && (pInfo = XScreenSaverAllocInfo()) == NULL)
    {
        return 0;
    }
    if (!XScreenSaverQueryInfo(_pDisplay, DefaultRootWindow(_pDisplay), pInfo))
    {
        return 0;
    }
    clock_gettime(CLOCK_MONOTONIC_COARSE, &ts);
    plii->dwTime = (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000 - pInfo->idle);
    return 1;
}

#define WM_HOTKEY 0x0312
#define MAX_HOTKEY 32
#define HOTKEY_MODS (Mod1Mask | ControlMask | ShiftMask | Mod4Mask)

typedef struct
{
    Window hWnd;
    int id;
    KeyCode keycode;
    unsigned int mods;
} HOTKEY;

static Display *_pHotKeyDisplay = NULL;
static pthread_mutex_t _mutexHotKey = PTHREAD_MUTEX_INITIALIZER;
static HOTKEY _arrHotKey[MAX_HOTKEY];
static int _nHotKeyCount = 0;
static Atom _atomPostMessage;
static XErrorHandler _pfnOtherError = NULL;
static int _nHotKeyError = 0;

/* NumLock 和 CapsLock 开着时按下的热键也要收到 */
static const unsigned int _arrLockMask[] = { 0, LockMask, Mod2Mask, LockMask | Mod2Mask };

/* 热键连接上的错误（键已被别的程序占用、窗口已不在）记下并忽略，其他连接的错误交给原来的处理 */
static int HotKeyError(Display *pDisplay, XErrorEvent *pError)
{
    if (pDisplay != _pHotKeyDisplay)
    {
        return _pfnOtherError(pDisplay, pError);
    }
    _nHotKeyError = pError->error_code;
    return 0;
}

/* 等待抓住的按键，向注册它的窗口发 WM_HOTKEY */
static void *HotKeyThread(void *pArg)
{
    struct pollfd pfd = { ConnectionNumber(_pHotKeyDisplay), POLLIN, 0 };
    struct timespec tsWait = { 0, 20000000 };
    XEvent ev;
    Window wRoot, wChild;
    int nRootX, nRootY, nX, nY;
    unsigned int nMask;
    for (;;)
    {
        pthread_mutex_lock(&_mutexHotKey);
        while (XPending(_pHotKeyDisplay))
        {
            XNextEvent(_pHotKeyDisplay, &ev);
            if (ev.type != KeyPress)
            {
                continue;
            }
            /* 键盘在按下热键时冻结；放开它，之后的按键照常送到有焦点的窗口。等 Ctrl 等都松开了
               再发消息，窗口在隐藏之前收到它们的松开，再显示时不会以为它们还按着 */
            XUngrabKeyboard(_pHotKeyDisplay, ev.xkey.time);
            while (XQueryPointer(_pHotKeyDisplay, DefaultRootWindow(_pHotKeyDisplay), &wRoot, &wChild,
                &nRootX, &nRootY, &nX, &nY, &nMask) && (nMask & HOTKEY_MODS))
            {
                nanosleep(&tsWait, NULL);
            }
            for (int i = 0; i < _nHotKeyCount; i++)
            {
                if (_arrHotKey[i].keycode == ev.xkey.keycode && _arrHotKey[i].mods == (ev.xkey.state & HOTKEY_MODS))
                {
                    XEvent msg = { 0 };
                    msg.xclient.type = ClientMessage;
                    msg.xclient.window = _arrHotKey[i].hWnd;
                    msg.xclient.message_type = _atomPostMessage;
                    msg.xclient.format = 32;
                    msg.xclient.data.l[0] = (long)_arrHotKey[i].hWnd;
                    msg.xclient.data.l[1] = WM_HOTKEY;
                    msg.xclient.data.l[2] = _arrHotKey[i].id;
                    XSendEvent(_pHotKeyDisplay, _arrHotKey[i].hWnd, False, NoEventMask, &msg);
                }
            }
        }
        XFlush(_pHotKeyDisplay);
        pthread_mutex_unlock(&_mutexHotKey);
        poll(&pfd, 1, 100);
    }
    return NULL;
}

/* 抓住或放开热键（连同 NumLock、CapsLock 的组合） */
static void GrabHotKey(HOTKEY *pHotKey, int bGrab)
{
    for (int i = 0; i < 4; i++)
    {
        if (bGrab)
        {
            XGrabKey(_pHotKeyDisplay, pHotKey->keycode, pHotKey->mods | _arrLockMask[i],
                DefaultRootWindow(_pHotKeyDisplay), False, GrabModeAsync, GrabModeSync);
        }
        else
        {
            XUngrabKey(_pHotKeyDisplay, pHotKey->keycode, pHotKey->mods | _arrLockMask[i], DefaultRootWindow(_pHotKeyDisplay));
        }
    }
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    pthread_t thread;
    HOTKEY hk = { (Window)hWnd, id, 0, 0 };
    int bDone;
    if (!((vk >= 'A' && vk <= 'Z') || (vk >= '0' && vk <= '9')) || _nHotKeyCount >= MAX_HOTKEY)
    {
        return 0;
    }
    if (_pHotKeyDisplay == NULL)
    {
        if ((_pHotKeyDisplay = XOpenDisplay(NULL)) == NULL)
        {
            return 0;
        }
        _atomPostMessage = XInternAtom(_pHotKeyDisplay, "_SWF_PostMessageAtom", False);
        _pfnOtherError = XSetErrorHandler(HotKeyError);
        pthread_create(&thread, NULL, HotKeyThread, NULL);
    }
    hk.mods = (fsModifiers & 1 ? Mod1Mask : 0) | (fsModifiers & 2 ? ControlMask : 0)
        | (fsModifiers & 4 ? ShiftMask : 0) | (fsModifiers & 8 ? Mod4Mask : 0);
    pthread_mutex_lock(&_mutexHotKey);
    hk.keycode = XKeysymToKeycode(_pHotKeyDisplay, vk);
    _nHotKeyError = 0;
    GrabHotKey(&hk, 1);
    XSync(_pHotKeyDisplay, False);
    bDone = _nHotKeyError == 0;
    if (bDone)
    {
        _arrHotKey[_nHotKeyCount++] = hk;
    }
    else
    {
        GrabHotKey(&hk, 0);    /* 已被别的程序占用 */
    }
    pthread_mutex_unlock(&_mutexHotKey);
    return bDone;
}

int UnregisterHotKey(void *hWnd, int id)
{
    int nFound = 0;
    if (_pHotKeyDisplay == NULL)
    {
        return 0;
    }
    pthread_mutex_lock(&_mutexHotKey);
    for (int i = 0; i < _nHotKeyCount; i++)
    {
        if (_arrHotKey[i].hWnd == (Window)hWnd && _arrHotKey[i].id == id)
        {
            GrabHotKey(&_arrHotKey[i], 0);
            _arrHotKey[i--] = _arrHotKey[--_nHotKeyCount];
            nFound = 1;
        }
    }
    XFlush(_pHotKeyDisplay);
    pthread_mutex_unlock(&_mutexHotKey);
    return nFound;
}

int LockWorkStation(void)
{
    fprintf(stderr, "LockWorkStation: the desktop is not locked by this stand-in\n");
    return 1;
}

int GetScrollPos(void *hWnd, int nBar)
{
    return 0;
}

int SetScrollPos(void *hWnd, int nBar, int nPos, int bRedraw)
{
    return 0;
}
