/* Stand-in for Windows' winspool.drv (GetDefaultPrinter, SetDefaultPrinter) over CUPS.
 * The user's default printer is the "Default" line of ~/.cups/lpoptions, as lp and lpstat read
 * it; without one, CUPS's own default destination applies. Strings arrive as UTF-8
 * (CharSet.Auto under Mono). Built by gcc during 004's build; mapped in 004's App.config. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <sys/stat.h>

/* Copies the default destination that `lpstat -d` reports into buf; size is in characters. */
int GetDefaultPrinter(char *buf, int *size)
{
    char line[1024], *name;
    FILE *p = popen("lpstat -d 2>/dev/null", "r");
    int found = 0;
    if (!p)
        return 0;
    if (fgets(line, sizeof line, p) && (name = strstr(line, ": ")) != NULL) {
        name += 2;
        name[strcspn(name, "\r\n")] = 0;
        if ((int)strlen(name) < *size) {
            strcpy(buf, name);
            found = 1;
        }
        *size = (int)strlen(name) + 1;
    }
    pclose(p);
    return found;
}

/* Makes name the user's default printer; an empty name goes back to CUPS's default. */
int SetDefaultPrinter(const char *name)
{
    char path[4096];
    FILE *f;
    const char *home = getenv("HOME");
    if (!home)
        return 0;
    snprintf(path, sizeof path, "%s/.cups", home);
    mkdir(path, 0700);
    strncat(path, "/lpoptions", sizeof path - strlen(path) - 1);
    if (!name || !*name)
        return unlink(path) == 0;
    if (!(f = fopen(path, "w")))
        return 0;
    fprintf(f, "Default %s\n", name);
    return fclose(f) == 0;
}
