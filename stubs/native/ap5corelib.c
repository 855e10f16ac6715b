/* Stand-in for the maker's ap5corelib.dll: only the printing entry points (PrintWithSettingsNat,
 * PrintWithDefaultsNat), handing the file to CUPS's `lp` on the default destination with the
 * copies, quality, colour and orientation given. Its licensing entry points are deliberately
 * not written. Paths arrive as UTF-16LE (CharSet.Unicode). Built by gcc during 004's build;
 * mapped in 004's App.config. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/wait.h>

/* UTF-16LE to UTF-8. */
static void to_utf8(const uint16_t *s, char *out, size_t max)
{
    size_t n = 0;
    for (; *s && n + 4 < max; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

/* Runs lp with the given options and waits for it. */
static void lp(const uint16_t *wpath, const char **opts, int nopts)
{
    char path[4096];
    const char *argv[32];
    const char *title;
    int argc = 0, i, status;
    pid_t pid;
    to_utf8(wpath, path, sizeof path);
    title = strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
    argv[argc++] = "lp";
    argv[argc++] = "-t";
    argv[argc++] = title;
    for (i = 0; i < nopts; i++)
        argv[argc++] = opts[i];
    argv[argc++] = "--";
    argv[argc++] = path;
    argv[argc] = NULL;
    if ((pid = fork()) == 0) {
        execvp("lp", (char *const *)argv);
        _exit(127);
    }
    if (pid > 0)
        waitpid(pid, &status, 0);
}

/* copies: count; printqual: 1 draft .. 4 maximum; color: 1 black and white, 2 colour;
 * orient: 1 portrait, 2 landscape; 0 leaves a setting to the printer. */
void PrintWithSettingsNat(const uint16_t *path, int copies, int printqual, int color, int orient)
{
    static const char *quality[] = { NULL, "print-quality=3", "print-quality=4", "print-quality=5", "print-quality=5" };
    const char *opts[8];
    char ncopies[16];
    int n = 0;
    snprintf(ncopies, sizeof ncopies, "%d", copies > 0 ? copies : 1);
    opts[n++] = "-n";
    opts[n++] = ncopies;
    if (printqual >= 1 && printqual <= 4) { opts[n++] = "-o"; opts[n++] = quality[printqual]; }
    if (color == 1 || color == 2) { opts[n++] = "-o"; opts[n++] = color == 1 ? "print-color-mode=monochrome" : "print-color-mode=color"; }
    if (orient == 1 || orient == 2) { opts[n++] = "-o"; opts[n++] = orient == 1 ? "orientation-requested=3" : "orientation-requested=4"; }
    lp(path, opts, n);
}

void PrintWithDefaultsNat(const uint16_t *file)
{
    lp(file, NULL, 0);
}
