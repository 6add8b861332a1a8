/*
 * Deletes files and whole folder trees, and copies folder trees. Deletion walks each folder's
 * entries, clears the read-only flag on each file before deleting it, recurses into subfolders,
 * then removes the emptied folder; any error is logged, not thrown. Copying creates the target
 * folder and overwrites each top-level file. It then recurses through CopyDirectory for every
 * subfolder, so each level builds its own ZS_FileCatchData with the state and the exception
 * message.
 */
using UnityEngine;

using System;

using System.IO;

/// <summary>
/// 文件捕获类
/// 用来正确的 捕获文件异常情况
/// </summary>
public class ZS_FileCatchData {

    //携带的数据

    public   object data;

    //操作文件/路径  是否成功

    public   bool    state      = true;

    //操作文件/路径  的  错误信息 

    public   string  message    = string.Empty;

    public ZS_FileCatchData()
    {

    }
}

/// <summary>
/// 文件修改
/// </summary>
public class ZS_FileEditTool {

    public ZS_FileEditTool()
    {

    }

    /// <summary>
    /// 删除文件
    /// </summary>

    public static void DeleteFile(string path)
    {
        // A missing path is skipped silently rather than treated as an error.
        if (!File.Exists(path))

            return;

        File.Delete(path);
    }

    /// <summary>
    /// 删除文件夹
    /// </summary>

    public static void DeleteDirectory(string path)
    {
        try
        {
            if (!Directory.Exists(path))

                return;

            //将文件夹像字符串数组 储存 进来

            var fileArr = Directory.GetFileSystemEntries(path);

            //删除 文件及 下目录

            for (int i = 0; i < fileArr.Length; i++)
            {
                var filePath = fileArr[i];

                //如果是文件

                if (File.Exists(filePath))
                {
                    // File.Delete throws on a read-only file, so the flag is cleared first.
                    ChangeFileAttribute(filePath);

                    File.Delete(filePath);
                }

                //递归操作

                else DeleteDirectory(filePath);
            }

            //删除目录

            DirectoryInfo folder = new DirectoryInfo(path);

            if (folder.Exists)
            {
                folder.Attributes = System.IO.FileAttributes.Normal & System.IO.FileAttributes.Directory;

                folder.Delete(true);
            }
        }
        catch
        {
            Debug.LogError("Delect Directory failure!!!" + path);
        }
    }

    private static void ChangeFileAttribute(string _filePath)
    {
        FileInfo fi = new FileInfo(_filePath);

        // Matches the flag by name inside the attribute text, such as "ReadOnly, Archive"; any
        // match resets every attribute to Normal.
        if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)

            fi.Attributes = FileAttributes.Normal;
    }

    /// <summary>
    /// 文件夹拷贝
    /// </summary>

    public static ZS_FileCatchData CopyDirectory(string from, string to)
    {
        ZS_FileCatchData data = new ZS_FileCatchData ();

        try
        {
            // The target is created even when the source folder is missing, and the call then
            // still reports success.
            if (!Directory.Exists(to))

                Directory.CreateDirectory(to);

            if (Directory.Exists(from))
            {
                DirectoryInfo rootInfo = new DirectoryInfo(from);

                CopyFile(rootInfo, to); CopyDir(rootInfo, from, to);
            }

            data.state = true;
        }
        catch(Exception e)
        {
            data.state   = false;

            data.message = e.Message;
        }

        return data;
    }

    //拷贝文件

    private static void CopyFile(DirectoryInfo _info, string _to)
    {
        FileInfo[] infos = _info.GetFiles();
        for (int i = 0; i < infos.Length; i++)
        {
            string tempPath = Path.Combine(_to, infos[i].Name);

            // FileInfo.CopyTo without an overwrite flag throws when the file exists, so the old
            // copy is deleted first.
            DeleteFile(tempPath);

            infos[i].CopyTo(tempPath);
        }
    }

    //拷贝文件夹

    private static void CopyDir(DirectoryInfo _info, string _from, string _to)
    {
        DirectoryInfo[] infos = _info.GetDirectories();
        for (int i = 0; i < infos.Length; i++)
        {
            string dir_from = Path.Combine(_from, infos[i].Name);

            string dir_to = Path.Combine(_to, infos[i].Name);

            // A failed subfolder result is raised again here, so it reaches the caller's result.
            ZS_FileCatchData sub = CopyDirectory(dir_from, dir_to);

            if (!sub.state) throw new IOException(sub.message);
        }
    }
}
