/* Stand-in for Windows' user32.dll (built as libuser32.so beside the exe, where Mono looks for it):
   the calls SaveFileDialogWithEncoding's hook makes, over a small table of windows.
   Handles are ints (the C# side declares them so); positions are in the parent's client
   coordinates, screen coordinates for a window without parent. Strings are UTF-8. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define WM_GETTEXT 13
#define WM_SETFONT 48
#define WM_GETFONT 49
#define CB_ADDSTRING 323
#define CB_GETCURSEL 327
#define CB_SETCURSEL 334
#define CB_ERR (-1)
#define SWP_NOSIZE 1
#define SWP_NOMOVE 2
#define MAXWND 64
#define MAXITEMS 64

typedef struct { int Left, Top, Right, Bottom; } RECT;
typedef struct { int X, Y; } POINT;

typedef struct
{
    int used, parent, id, x, y, w, h, font, cursel, nitems;
    char *text, *items[MAXITEMS];
} Wnd;

static Wnd wnd[MAXWND];

static Wnd *W(int h)
{
    return h > 0 && h <= MAXWND && wnd[h - 1].used ? &wnd[h - 1] : NULL;
}

static void Origin(int h, int *x, int *y)
{
    *x = *y = 0;
    for (Wnd *p = W(h); p; p = W(p->parent))
    {
        *x += p->x;
        *y += p->y;
    }
}

int CreateWindowEx(int exStyle, const char *cls, const char *name, unsigned style, int x, int y,
    int w, int h, int parent, int menu, int inst, int param)
{
    for (int i = 0; i < MAXWND; i++)
    {
        if (!wnd[i].used)
        {
            wnd[i] = (Wnd){ 1, parent, menu, x, y, w, h, 0, CB_ERR, 0, strdup(name ? name : "") };
            return i + 1;
        }
    }
    return 0;
}

int DestroyWindow(int h)
{
    Wnd *p = W(h);
    if (!p)
    {
        return 0;
    }
    for (int i = 0; i < MAXWND; i++)
    {
        if (wnd[i].used && wnd[i].parent == h)
        {
            DestroyWindow(i + 1);
        }
    }
    free(p->text);
    for (int i = 0; i < p->nitems; i++)
    {
        free(p->items[i]);
    }
    p->used = 0;
    return 1;
}

int GetParent(int h)
{
    Wnd *p = W(h);
    return p ? p->parent : 0;
}

int GetDlgItem(int dlg, int id)
{
    for (int i = 0; i < MAXWND; i++)
    {
        if (wnd[i].used && wnd[i].parent == dlg && wnd[i].id == id)
        {
            return i + 1;
        }
    }
    return 0;
}

int GetWindowRect(int h, RECT *r)
{
    Wnd *p = W(h);
    if (!p)
    {
        return 0;
    }
    Origin(h, &r->Left, &r->Top);
    r->Right = r->Left + p->w;
    r->Bottom = r->Top + p->h;
    return 1;
}

int ScreenToClient(int h, POINT *pt)
{
    int x, y;
    if (!W(h))
    {
        return 0;
    }
    Origin(h, &x, &y);
    pt->X -= x;
    pt->Y -= y;
    return 1;
}

int SetWindowPos(int h, int after, int x, int y, int cx, int cy, unsigned flags)
{
    Wnd *p = W(h);
    if (!p)
    {
        return 0;
    }
    if (!(flags & SWP_NOMOVE))
    {
        p->x = x;
        p->y = y;
    }
    if (!(flags & SWP_NOSIZE))
    {
        p->w = cx;
        p->h = cy;
    }
    return 1;
}

int SetWindowText(int h, const char *s)
{
    Wnd *p = W(h);
    if (!p)
    {
        return 0;
    }
    free(p->text);
    p->text = strdup(s ? s : "");
    return 1;
}

int GetWindowTextLength(int h)
{
    Wnd *p = W(h);
    return p ? (int)strlen(p->text) : 0;
}

/* lParam is a pointer only for the messages that carry a string. */
intptr_t SendMessage(int h, int msg, int wParam, intptr_t lParam)
{
    Wnd *p = W(h);
    if (!p)
    {
        return 0;
    }
    switch (msg)
    {
        case WM_GETTEXT:
        {
            int n = (int)strlen(p->text);
            if (wParam <= 0)
            {
                return 0;
            }
            if (n > wParam - 1)
            {
                n = wParam - 1;
            }
            memcpy((char *)lParam, p->text, n);
            ((char *)lParam)[n] = 0;
            return n;
        }
        case WM_SETFONT:
            p->font = wParam;
            return 0;
        case WM_GETFONT:
            return p->font;
        case CB_ADDSTRING:
            if (p->nitems == MAXITEMS)
            {
                return -2;
            }
            p->items[p->nitems] = strdup((const char *)lParam);
            return p->nitems++;
        case CB_SETCURSEL:
            p->cursel = wParam >= 0 && wParam < p->nitems ? wParam : CB_ERR;
            return p->cursel;
        case CB_GETCURSEL:
            return p->cursel;
    }
    return 0;
}
