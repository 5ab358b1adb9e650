/* Stand-in for Windows' Comdlg32.dll (built as libComdlg32.so beside the exe, where Mono looks for it).
   GetSaveFileName shows no window: it builds the save dialog in libuser32.so's window table, runs the
   hook as Windows does (WM_INITDIALOG, CDN_FILEOK through WM_NOTIFY, WM_DESTROY) and answers as a user
   who accepts what is proposed: the proposed name with the default extension, in the initial folder
   or else the working folder, with whatever the hook's controls hold. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/mman.h>

#define WM_DESTROY 2
#define WM_SETFONT 48
#define WM_NOTIFY 78
#define WM_INITDIALOG 272
#define CDN_FILEOK (-606)
#define OFN_ENABLEHOOK 32
#define CDERR_MEMALLOCFAILURE 9
#define FNERR_BUFFERTOOSMALL 0x3003

typedef int (*HookProc)(int hdlg, int msg, int wParam, int lParam);

/* The C# OPENFILENAME as Mono marshals it (strings as UTF-8). */
typedef struct
{
    int lStructSize;
    void *hwndOwner;
    int hInstance;
    char *lpstrFilter, *lpstrCustomFilter;
    int nMaxCustFilter, nFilterIndex;
    char *lpstrFile;
    int nMaxFile;
    char *lpstrFileTitle;
    int nMaxFileTitle;
    char *lpstrInitialDir, *lpstrTitle;
    int Flags;
    short nFileOffset, nFileExtension;
    char *lpstrDefExt;
    int lCustData;
    HookProc lpfnHook;
    char *lpTemplateName;
    int pvReserved, dwReserved, FlagsEx;
} OPENFILENAME;

/* NMHDR as the hook reads it: three 32-bit fields, as on 32-bit Windows, where an int lParam holds a pointer. */
typedef struct
{
    int hwndFrom, idFrom, code;
    OPENFILENAME *lpOFN;
    char *pszFile;
} OFNOTIFY;

int CreateWindowEx(int exStyle, const char *cls, const char *name, unsigned style, int x, int y,
    int w, int h, int parent, int menu, int inst, int param);
int DestroyWindow(int h);
intptr_t SendMessage(int h, int msg, int wParam, intptr_t lParam);

static int error;

int CommDlgExtendedError(void)
{
    return error;
}

/* What the hook gets through its int lParam must lie below 2 GB (the C# side sign-extends it). */
static void *LowPage(void)
{
    static void *page;
    for (uintptr_t a = 0x10000000; !page && a < 0x80000000; a += 0x10000000)
    {
        void *p = mmap((void *)a, 4096, PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, -1, 0);
        if (p != MAP_FAILED && (uintptr_t)p < 0x80000000 - 4096)
        {
            page = p;
        }
        else if (p != MAP_FAILED)
        {
            munmap(p, 4096);
        }
    }
    return page;
}

static int Control(int dlg, const char *cls, const char *text, int id, int x, int y, int w, int h)
{
    int c = CreateWindowEx(0, cls, text, 0x50000000, x, y, w, h, dlg, id, 0, 0);
    SendMessage(c, WM_SETFONT, 1, 0);
    return c;
}

static void Hook(OPENFILENAME *ofn, int hdlg, int msg, int wParam, void *lParam)
{
    if (hdlg)
    {
        ofn->lpfnHook(hdlg, msg, wParam, (int)(intptr_t)lParam);
    }
}

int GetSaveFileName(OPENFILENAME *ofn)
{
    struct { OPENFILENAME ofn; OFNOTIFY notify; } *low = LowPage();
    char dir[4096], name[8192];
    int ok = 0, n = strlen(ofn->lpstrFile), hdlg = 0, dlg;
    error = 0;
    if (!low)
    {
        error = CDERR_MEMALLOCFAILURE;
        return 0;
    }
    dlg = CreateWindowEx(0, "#32770", ofn->lpstrTitle, 0x90C80000, 160, 120, 560, 400, 0, 0, 0, 0);
    SendMessage(dlg, WM_SETFONT, 1, 0);
    Control(dlg, "STATIC", "Save as type:", 1089, 8, 322, 88, 16);
    Control(dlg, "ComboBox", "", 1136, 100, 318, 340, 21);
    if ((ofn->Flags & OFN_ENABLEHOOK) && ofn->lpfnHook)
    {
        hdlg = CreateWindowEx(0, "#32770", "", 0x40000000, 0, 0, 560, 0, dlg, 0, 0, 0);
    }
    memcpy(&low->ofn, ofn, sizeof *ofn);
    Hook(ofn, hdlg, WM_INITDIALOG, 0, &low->ofn);

    while (n > 0 && ofn->lpstrFile[n - 1] == ' ')
    {
        n--;
    }
    if (memchr(ofn->lpstrFile, '/', n))
    {
        snprintf(name, sizeof name, "%.*s", n, ofn->lpstrFile);
    }
    else
    {
        snprintf(name, sizeof name, "%s/%.*s", ofn->lpstrInitialDir && *ofn->lpstrInitialDir ? ofn->lpstrInitialDir : getcwd(dir, sizeof dir), n, ofn->lpstrFile);
    }
    char *base = strrchr(name, '/') + 1;
    if (!strchr(base, '.') && ofn->lpstrDefExt && *ofn->lpstrDefExt)
    {
        snprintf(base + strlen(base), sizeof name - (base + strlen(base) - name), ".%s", ofn->lpstrDefExt);
    }
    if (strlen(name) < (size_t)ofn->nMaxFile)
    {
        strcpy(ofn->lpstrFile, name);
        ofn->nFileOffset = base - name;
        ofn->nFileExtension = strchr(base, '.') ? strrchr(base, '.') + 1 - name : 0;
        memcpy(&low->ofn, ofn, sizeof *ofn);
        low->notify = (OFNOTIFY){ dlg, 0, CDN_FILEOK, &low->ofn, NULL };
        Hook(ofn, hdlg, WM_NOTIFY, 0, &low->notify);
        ok = 1;
    }
    else
    {
        error = FNERR_BUFFERTOOSMALL;
    }
    Hook(ofn, hdlg, WM_DESTROY, 0, NULL);
    DestroyWindow(dlg);
    return ok;
}
