/*
 * Builds path strings for built-in and writable storage, and appends text to named log files in a
 * Log folder under the writable path. WriteToLogFile keeps one StreamWriter per file name in a
 * static dictionary: it opens the writer on first use, reuses it afterwards, and rotates the file
 * once it passes 50 MB. Dispose flushes and closes every writer.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;
// 文件管理器
public class FileMgr
{
    /// <summary>
    /// A shared buffer for the log file path, rebuilt on every WriteToLogFile call.
    /// </summary>
    static readonly StringBuilder LogStr = new StringBuilder(string.Empty, 225); 
    /// <summary>
    /// The size is checked before each write, so a file can exceed this limit by one write before
    /// it rotates.
    /// </summary>
    private const int LogFileMaxSize = 52428800;       //50M = 50x1024x1024
    public FileMgr ()
    {
    }

    //_documentPath，可写路径，一般为"Documents"目录
    //客户端部分热门目录及说明:
    //Document为iTunes备份目录,尽量不用此目录,因为用户错误操作有可能会删除该目录导致客户端异常
    //Library/Caches 被iTunes忽略的目录,苹果建议将程序中建议的、但不是必须的数据文件(如zip包等)保存在此目录,系统不会自动删除,但是利用iTunes备份设备时不会备份,当机器存储空间不足时,可能会被系统清除

    /// <summary>
    /// 返回应用程序内置资源目录
    /// </summary>
    /// <returns>The in build path.</returns>
    public static string GetBuiltInPath()
    {
        string path = null;
                // The path points to an entry inside the application archive, which is why
                // GetBuiltInWWWPath adds a jar: scheme.
                path = Application.dataPath + "!/assets/";
        return path;
    }

    public static string GetBuiltInWWWPath()
    {
        string path = "file://" + GetBuiltInPath();
        path = "jar:" + path;
        return path;
    }

    /// <summary>
    //获得可写WWW路径
    /// </summary>
    public static string GetWritableWWWPath()
    {
        return "file://" + GetWritablePath();
    }

    /// <summary>
    ///   获得可写路径
    /// </summary>
    public static string GetWritablePath()
    {
        string path = null;

            // Log paths build on this, for example persistentDataPath + "//Log/all.log".
            path = Application.persistentDataPath + "//";
        return path;
    }

    public static bool Exists(string filePath)
    {
        return File.Exists(filePath);
    }

    public static void Init()
    {
        // Caches the writable path; WriteToLogFile fills it lazily if Init was never called.
        _documentPath = GetWritablePath();
    }

    #region 写日志

    public static string GetLogFileName()
    {
        return GetWritablePath() + "Log/all.log";
    }

    private static string _documentPath = string.Empty;
    private static readonly Dictionary<string, StreamWriter> Writers = new Dictionary<string, StreamWriter>();


    public static void Dispose()
    {
        // Exceptions are swallowed, so one failing writer does not stop the cleanup of the others.
        // After Clear, the next write reopens its file in append mode.
        foreach (string key in Writers.Keys)
        {
            Log.D("清理writer:{0}", key);
            try
            {
                Writers[key].Flush();
                Writers[key].Close();
                Writers[key].Dispose();
            }
            catch (Exception e)
            {

            }
        }
        Writers.Clear();
    }

    /// <summary>
    /// 写log日志文件
    /// </summary>
    public static bool WriteToLogFile(string file, string content)
    {
        string errMsg = string.Empty;
        if (string.IsNullOrEmpty(_documentPath))
        {
            _documentPath = GetWritablePath();
        }
        // The path becomes _documentPath + "Log/" + file + ".log", so "outLog" gives
        // <writable>//Log/outLog.log. The folder is created before the file name is appended.
        LogStr.Remove(0, LogStr.Length);
        LogStr.Append(_documentPath);
        LogStr.Append("Log");
        if (!Directory.Exists(LogStr.ToString()))
        {
            Directory.CreateDirectory(LogStr.ToString());
        }
        LogStr.Append("/" + file + ".log");

        bool isSuccess = true;
        try
        {

            StreamWriter writer = null;
            if (Writers.ContainsKey(file))
            {
                writer = Writers[file];
            }
            else
            {
                FileInfo assetPath = new FileInfo(LogStr.ToString());
                if (!assetPath.Exists)
                {
                    // 判断是否存在文件夹,若不存则新建  
                    string path = Path.GetDirectoryName(LogStr.ToString());
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    writer = assetPath.CreateText();
                }
                else
                {
                    writer = assetPath.AppendText();
                }
                Writers.Add(file, writer);
            }

            // Rotation closes the writer, renames the file with a tick suffix (outLog.log becomes
            // outLog.log.<ticks>) and starts a fresh file under the original name.
            if (writer.BaseStream.Length > LogFileMaxSize)
            {
                writer.Flush();
                writer.Close();
                writer.Dispose();

                File.Move(LogStr.ToString(),LogStr + "." + DateTime.Now.Ticks);

                FileInfo assetPath = new FileInfo(LogStr.ToString());
                writer = assetPath.CreateText();
                Writers[file] = writer;
            }
            writer.Write(content);
            // Flushing after every write keeps the content on disk even if Dispose never runs.
            writer.Flush();
        }
        catch (Exception errMessage)
        {
            // Any exception makes the method return false; the message is kept only in a local
            // variable.
            errMsg = errMessage.Message;
            isSuccess = false;
        }
        return isSuccess;
    }



    /// <summary>
    /// 保存日志文件
    /// </summary>
    /// <param name="fileContent"></param>
    public static bool WriteToLogFile(string fileContent)
    {
        // Writes to the default "outLog" file.
        return WriteToLogFile("outLog", fileContent);
    }
    #endregion
}
