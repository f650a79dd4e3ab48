/*
 * Stand-in for Windows' mpr library (the network redirector), built on non-Windows systems only;
 * on Windows the real mpr is used. .NET there reads \\srv\LV_C$ as a folder of that very name in
 * the working folder, so such a folder stands in for the share. The user name and password are
 * not checked: sign-in is not rebuilt.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define ERROR_BAD_NET_NAME 67
#define ERROR_ALREADY_ASSIGNED 85
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_NOT_CONNECTED 2250

typedef struct
{
    unsigned int dwScope;
    unsigned int dwType;
    unsigned int dwDisplayType;
    unsigned int dwUsage;
    char *lpLocalName;
    char *lpRemoteName;
    char *lpComment;
    char *lpProvider;
} NETRESOURCE;

typedef struct Connection
{
    char *localName;
    char *remoteName;
    struct Connection *next;
} Connection;

static Connection *connections;

static int SameName(const char *a, const char *b)
{
    return a != NULL && b != NULL && strcasecmp(a, b) == 0;
}

int WNetAddConnection3(void *hwndOwner, NETRESOURCE *lpNetResource, const char *lpPassword,
                       const char *lpUserName, unsigned int dwFlags)
{
    struct stat share;
    const char *localName = lpNetResource->lpLocalName;
    Connection *item;

    if (lpNetResource->lpRemoteName == NULL || stat(lpNetResource->lpRemoteName, &share) != 0
        || !S_ISDIR(share.st_mode))
        return ERROR_BAD_NET_NAME;

    if (localName != NULL && localName[0] != '\0')
    {
        for (item = connections; item != NULL; item = item->next)
            if (SameName(item->localName, localName))
                return ERROR_ALREADY_ASSIGNED;
    }
    else
        localName = NULL;

    item = malloc(sizeof(Connection));
    if (item == NULL)
        return ERROR_NOT_ENOUGH_MEMORY;
    item->localName = localName != NULL ? strdup(localName) : NULL;
    item->remoteName = strdup(lpNetResource->lpRemoteName);
    item->next = connections;
    connections = item;
    return 0;
}

int WNetCancelConnection2(const char *lpName, unsigned int dwFlags, int fForce)
{
    Connection **link;
    Connection *item;

    for (link = &connections; *link != NULL; link = &(*link)->next)
    {
        item = *link;
        if (SameName(item->localName, lpName) || SameName(item->remoteName, lpName))
        {
            *link = item->next;
            free(item->localName);
            free(item->remoteName);
            free(item);
            return 0;
        }
    }
    return ERROR_NOT_CONNECTED;
}
