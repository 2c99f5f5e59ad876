/*
 * Stand-in for the user32.dll entry points that CaltaTia and MorningDiary import (Mono has none;
 * a dllmap in CaltaTia.dll.config and MorningDiary.exe.config points "user32.dll" and "user32 " at
 * this libuser32.so, built by CaltaTia.csproj with gcc).
 * GetLastInputInfo does the real work on the X display: the time of the last key or mouse input
 * comes from the XScreenSaver extension, on the clock of Mono's Environment.TickCount
 * (CLOCK_MONOTONIC, milliseconds). RegisterHotKey, UnregisterHotKey, LockWorkStation, GetScrollPos
 * and SetScrollPos are a plain stand-in of the Windows desktop: no global hotkey is delivered, the
 * desktop is not locked (a line on stderr tells of the call), scroll positions are 0.
 */
#include <stdio.h>
#include <stdint.h>
#include <time.h>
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
    clock_gettime(CLOCK_MONOTONIC, &ts);
    plii->dwTime = (uint32_t)((uint64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000 - pInfo->idle);
    return 1;
}

int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    return 1;
}

int UnregisterHotKey(void *hWnd, int id)
{
    return 1;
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
