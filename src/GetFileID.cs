/*
 * Opens the file read-only while letting others keep reading and writing, asks Windows for its
 * by-handle information, and joins the two 32-bit index halves into one 64-bit file identifier.
 */
using System.IO;

public class GetFileID
{
    public ulong FileID(string path)
    {
        WinAPI.BY_HANDLE_FILE_INFORMATION objectFileInfo;

        FileInfo fileInformation = new FileInfo(path);
        FileStream fileStream = fileInformation.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

        WinAPI.GetFileInformationByHandle(fileStream.Handle, out objectFileInfo);
        fileStream.Close();

        ulong fileIndex = ((ulong)objectFileInfo.FileIndexHigh << 32) + objectFileInfo.FileIndexLow;

        return fileIndex;
    }
}
