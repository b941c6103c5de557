/*
 * Talks to an FTP server through FtpWebRequest for the self-update flow. The constructor fixes one
 * base URI and publishes the server and URI into Program.global_data, and every later request
 * appends a file name to that URI and uses the same credentials. CheckFtp probes the server with a
 * directory listing, GetFileDirctoryList filters the listing lines, and Download calls GetFileSize
 * first and then streams the file to disk while advancing the shared Firmware_Self progress values
 * in global data. Listing, size and download failures surface as a new Exception that carries only
 * the original message; CheckFtp alone turns failures into false.
 */
using BradaVex.ConnectStyle_CAN;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace BradaVex.Class
{
    public class FTPHelper
    {
        private string ftpURI;
        private string ftpUserID;
        private string ftpServerIP;
        private string ftpPassword;
        private string ftpRemotePath;
        public FTPHelper(string FtpServerIP, string FtpRemotePath, string FtpUserID, string FtpPassword)
        {
            //设置服务器IP和端口
            ftpServerIP = FtpServerIP;
            //设置服务器目录

            ftpRemotePath = FtpRemotePath;
            //设置用户名和密码
            ftpUserID = FtpUserID;
            ftpPassword = FtpPassword;
            //设置链接FTP服务器Url地址
            ftpURI = "ftp://" + ftpServerIP + "/" + ftpRemotePath + "/";
            // These are written into global data for other code to read, and every new FTPHelper
            // overwrites them.
            Program.global_data.Update_Address = ftpServerIP;
            Program.global_data.Update_Downlod = ftpURI;
        }

        public string Get_Local_File_Version()
        {
            // Reads the version of the running assembly, which gives a four-part string such as
            // 1.2.3.4.
            Assembly assembly = Assembly.GetExecutingAssembly();

            // 获取AssemblyName对象，该对象包含了程序集版本信息
            string version = assembly.GetName().Version.ToString();
            return version;
        }
        //测试能否连接FTP服务器
        public bool CheckFtp()
        {
            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(ftpURI));
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
                // The 3000 ms timeout keeps an unreachable server from blocking for long; any
                // exception, including a timeout or a rejected login, makes the method return
                // false.
                reqFTP.Timeout = 3000;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                response.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }



        //从 FTP 服务器下载文件，指定本地路径和文件名,文件下载目录默认为FTP的目录（也就是说用户通过FTP的方式可以看到的那个文件的路径，根目录就是ftp协议的默认目录，如“ftp://192.168.0.1/test”是文件“test”在服务器上的路径）
        public void Download(string localfilename, string ftpfileName)
        {
            // A size of 0 or less skips both the progress setup and the transfer, so no file is
            // written and no error is raised.
            long filesize = GetFileSize(ftpfileName);
            if (filesize > 0)
            {
                // Progress is set up only while the value is still 0, so a count that is already
                // running is not reset. Maximum is one step per 2048-byte block plus one: a
                // 5000-byte file gives 5000/2048 = 2, and then 3.
                if (Program.global_data.Firmware_Self_Value == 0)
                {
                    Program.global_data.Firmware_Self_Maximum = Convert.ToInt32(filesize / 2048);
                    Program.global_data.Firmware_Self_Maximum = Program.global_data.Firmware_Self_Maximum + 1;
                    Program.global_data.Firmware_Self_Minimum = 0;
                    Program.global_data.Firmware_Self_Value = 0;
                }
            }
            if (filesize > 0)
            {
                FileStream outputStream = null;
                FtpWebResponse response = null;
                try
                {
                    // FileMode.Create truncates any existing local file with this name.
                    outputStream = new FileStream(localfilename, FileMode.Create);
                    FtpWebRequest reqFTP;
                    reqFTP = (FtpWebRequest)FtpWebRequest.Create(new System.Uri(ftpURI + ftpfileName));
                    reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                    reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                    reqFTP.UseBinary = true;
                    response = (FtpWebResponse)reqFTP.GetResponse();

                    Stream ftpStream = response.GetResponseStream();
                    int bufferSize = 2048;

                    int readCount;
                    byte[] buffer = new byte[bufferSize];
                    // A read may return fewer than 2048 bytes, so the number of steps can be
                    // larger than Maximum; the check in the loop holds Value at Maximum instead of
                    // letting it pass.
                    readCount = ftpStream.Read(buffer, 0, bufferSize);

                    while (readCount > 0)

                    {
                        outputStream.Write(buffer, 0, readCount);
                        if (Program.global_data.Firmware_Self_Value != Program.global_data.Firmware_Self_Maximum)
                            Program.global_data.Firmware_Self_Value = Program.global_data.Firmware_Self_Value + 1;
                        readCount = ftpStream.Read(buffer, 0, bufferSize);

                    }

                    ftpStream.Close();
                    outputStream.Close();
                    response.Close();
                }
                catch (Exception ex)
                {
                    if (outputStream != null)
                        outputStream.Close();
                    if (response != null)
                        response.Close();
                    // The partial local file is removed before the error is rethrown, so a failed
                    // download leaves no file at localfilename.
                    File.Delete(localfilename);
                    throw new Exception(ex.Message);
                }
            }

        }

        /// <summary>
        /// //获取目录下文件（包括文件夹）列表
        /// </summary>
        /// <param name="ListType">列表类型 1文件 2目录 3全部</param>
        /// <param name="Detail">详细</param>
        /// <param name="Keyword">关键字 1为* 2为*.*</param>
        /// <returns></returns>
        public List<string> GetFileDirctoryList(int ListType, bool Detail, string Keyword)
        {
            List<string> filesDirectorys = new List<string>();
            WebResponse response = null;

            try
            {
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpURI));
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                // Detail requests full listing lines instead of bare names; the dot tests below
                // then run against the whole line.
                if (Detail)
                    reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                else
                    reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;

                response = reqFTP.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream());
                string line = reader.ReadLine();
                while (line != null)
                {
                    // Types 1 and 2 split entries by whether the line contains a dot, so a
                    // directory name with a dot counts as a file and a file without one counts as
                    // a directory. Keyword must not be null for these types because it is trimmed.
                    // An empty keyword or a wildcard keeps every line; any other keyword is a
                    // substring match. Type 3 never reads Keyword, which is why null is accepted
                    // there. Any other type returns an empty list.
                    if (ListType == 1)
                    {
                        if (line.Contains("."))
                        {
                            if (Keyword.Trim() == "*.*" || Keyword.Trim() == "")
                            {
                                filesDirectorys.Add(line);
                            }
                            else if (line.IndexOf(Keyword.Trim()) > -1)
                            {
                                filesDirectorys.Add(line);
                            }
                        }
                    }
                    else if (ListType == 2)
                    {
                        if (!line.Contains("."))
                        {
                            if (Keyword.Trim() == "*" || Keyword.Trim() == "")
                            {
                                filesDirectorys.Add(line);
                            }
                            else if (line.IndexOf(Keyword.Trim()) > -1)
                            {
                                filesDirectorys.Add(line);
                            }
                        }
                    }
                    else if (ListType == 3)
                    {
                        filesDirectorys.Add(line);
                    }

                    line = reader.ReadLine();
                }
                reader.Close();
                response.Close();
                return filesDirectorys;
            }
            catch (Exception ex)
            {
                if (response != null)
                    response.Close();
                throw new Exception(ex.Message);
            }
        }

        //获取文件大小
        public long GetFileSize(string ftpfileName)
        {
            long filesize = 0;
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(ftpURI + ftpfileName));
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                // The size comes from the response's ContentLength; the stream is opened only so
                // that it can be closed.
                filesize = response.ContentLength;
                ftpStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return filesize;
        }
    }
}
