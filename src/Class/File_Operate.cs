/*
 * Provides two static file helpers used around an update. UnZip extracts a zip archive entry by
 * entry into a folder through SharpZipLib's ZipInputStream and reports the outcome as a bool
 * instead of throwing. Cmd launches a file through the shell from the application's startup
 * directory and does not wait for it.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;

namespace BradaVex.Class
{
    public class File_Operate
    {

        /// <summary>
        /// 解压Zip文件到指定目录
        /// </summary>
        /// <param name="fileToUnZip">Zip文件路径</param>
        /// <param name="zipedFolder">解压目录</param>
        /// <param name="password">解压密码</param>
        /// <returns>成功返回true，失败返回false</returns>
        public static bool UnZip(string fileToUnZip, string zipedFolder, string password = null)
        {
            bool result = true;
            FileStream fs = null;
            ZipInputStream zipStream = null;
            ZipEntry entry = null;
            // A missing archive returns false before any folder is created; otherwise the target
            // folder is created on demand.
            if (!File.Exists(fileToUnZip))
                return false;
            if (!System.IO.Directory.Exists(zipedFolder))
                System.IO.Directory.CreateDirectory(zipedFolder);

            try
            {
                // The root always ends with a separator, so a sibling folder that shares the same
                // prefix, such as newFile2 next to newFile, fails the StartsWith test below.
                string rootPath = Path.GetFullPath(zipedFolder);
                if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    rootPath += Path.DirectorySeparatorChar;
                zipStream = new ZipInputStream(System.IO.File.OpenRead(fileToUnZip.Trim()));
                if (!string.IsNullOrEmpty(password))
                    zipStream.Password = password;
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    if (string.IsNullOrEmpty(entry.Name)) continue;
                    string fileName = Path.Combine(zipedFolder, entry.Name);
                    fileName = fileName.Replace('/', Path.DirectorySeparatorChar);
                    string fullPath = Path.GetFullPath(fileName);
                    // An entry whose resolved path lies outside the target folder, such as ../x,
                    // stops extraction and makes the result false; files already written stay on
                    // disk.
                    if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                    {
                        result = false;
                        break;
                    }

                    // Entries that end in a separator are directory records, so they only create
                    // the folder.
                    if (fileName.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        Directory.CreateDirectory(fileName);
                        continue;
                    }
                    // Parent folders are created for every file, so archives without explicit
                    // directory entries still extract.
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    using (fs = File.Create(fileName))
                    {
                        int size = 5120;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            size = zipStream.Read(data, 0, data.Length);
                            if (size > 0)
                                fs.Write(data, 0, size);
                            else
                                break;
                        }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a wrong password, ends extraction with false;
                // the message is read but never returned.
                string str = ex.Message;
                result = false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
                if (zipStream != null)
                {
                    zipStream.Close();
                    zipStream.Dispose();
                }
                if (entry != null)
                {
                    entry = null;
                }
                GC.Collect();
                GC.Collect(1);
            }
            return result;
        }

        //通过打开批处理程序来执行CMD命令
        public static void Cmd(String bat)
        {
            System.Diagnostics.Process Proc = new System.Diagnostics.Process();
            Proc.StartInfo.FileName = bat;
            Proc.StartInfo.WorkingDirectory = System.Windows.Forms.Application.StartupPath;
            Proc.StartInfo.UseShellExecute = true;                //模拟系统shell，可用explorer
            Proc.StartInfo.RedirectStandardInput = false;         //以下三个表示不重定向输入输出和错误
            Proc.StartInfo.RedirectStandardOutput = false;
            Proc.StartInfo.RedirectStandardError = false;
            Proc.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            Proc.StartInfo.CreateNoWindow = false;                //直接使用系统shell时为false
            Proc.Start();
            // Close releases only this Process object. The started program keeps running and is
            // not waited for, so Cmd returns at once.
            Proc.Close();
        }
    }
}
