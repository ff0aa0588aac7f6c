/* STAND-IN for the Windows shell's shfolder.dll, which Mono cannot load. SHGetFolderPath writes
   the user's home folder into the caller's buffer for every folder id. App.config maps
   shfolder.dll to the libshfolder.so that the build makes from this file with gcc. */
#include <stdlib.h>
#include <string.h>

int SHGetFolderPath(void *owner, int folder, void *token, int flags, char *path)
{
    const char *home = getenv("HOME");
    if (home == NULL)
        home = "/tmp";
    strncpy(path, home, 259);
    path[259] = '\0';
    return 0;
}
