/* Part of the Windows-PC stand-in (stubs/windows-pc.sh), not of the suite: preloaded into what
 * runs inside it. Mono's File.Delete ignores MONO_IOMAP and unlinks a Windows path such as
 * C:\Folder\x.zip as one flat name ("/C:\Folder\x.zip"). When no file has that name, this unlinks
 * the file the Windows path means, /Folder/x.zip, as the Windows PC would. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <string.h>
#include <unistd.h>

int unlink(const char *path)
{
    static int (*real_unlink)(const char *);
    if (!real_unlink)
        real_unlink = (int (*)(const char *))dlsym(RTLD_NEXT, "unlink");
    int rc = real_unlink(path);
    if (rc == 0 || errno != ENOENT || !strchr(path, '\\'))
        return rc;
    const char *p = path;
    while (*p == '/' || *p == ' ')
        p++;
    if (p[0] && p[1] == ':')
        p += 2;
    char mapped[4096] = "/";
    strncat(mapped, p, sizeof mapped - 2);
    for (char *c = mapped; *c; c++)
        if (*c == '\\')
            *c = '/';
    return real_unlink(mapped);
}
