/*
 * Stand-in for Windows' kernel32.dll on Linux: only GetFileInformationByHandle, the one function
 * src/WinAPI.cs imports. The handle is a file descriptor (on Linux a FileStream's Handle is one);
 * the structure is filled from fstat(): file index from the inode, volume from the device, size and
 * number of links. The build compiles it into the bot's output folder as libkernel32.dll.so.
 */
#include <stdint.h>
#include <string.h>
#include <sys/stat.h>

typedef struct
{
    uint32_t dwLowDateTime;
    uint32_t dwHighDateTime;
} FILETIME;

typedef struct
{
    uint32_t dwFileAttributes;
    FILETIME ftCreationTime;
    FILETIME ftLastAccessTime;
    FILETIME ftLastWriteTime;
    uint32_t dwVolumeSerialNumber;
    uint32_t nFileSizeHigh;
    uint32_t nFileSizeLow;
    uint32_t nNumberOfLinks;
    uint32_t nFileIndexHigh;
    uint32_t nFileIndexLow;
} BY_HANDLE_FILE_INFORMATION;

int GetFileInformationByHandle(intptr_t hFile, BY_HANDLE_FILE_INFORMATION *info)
{
    struct stat st;
    if (fstat((int)hFile, &st) != 0)
    {
        return 0;
    }
    memset(info, 0, sizeof(*info));
    info->dwVolumeSerialNumber = (uint32_t)st.st_dev;
    info->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
    info->nFileSizeLow = (uint32_t)st.st_size;
    info->nNumberOfLinks = (uint32_t)st.st_nlink;
    info->nFileIndexHigh = (uint32_t)((uint64_t)st.st_ino >> 32);
    info->nFileIndexLow = (uint32_t)st.st_ino;
    return 1;
}
