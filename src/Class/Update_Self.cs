/*
 * Runs the self-update check on a background thread. It reads the local assembly version, lists
 * the FTP directory, finds the first entry with the expected package prefix and compares the two
 * version numbers. When the server version differs, is not older and the user agrees, it shows the
 * progress form on a second thread, downloads the package into the working directory, unzips it
 * into newFile, launches reboot.bat and kills the current process. Every exit path ends by
 * aborting the worker thread held in the static field t.
 */
using BradaVex.ConnectStyle_CAN;
using BradaVex.Forms;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace BradaVex.Class
{
    public class Update_Self
    {
        public static Thread t;
        public static Thread winformThread;
        private List<string> FileList = new List<string>();
        /// <summary>
        /// Built for each instance from the AppSettings FtpServer and FtpPort joined with a colon,
        /// FtpDirectory as the remote path, and FtpUser and FtpPassword; constructing it also
        /// overwrites the update address in global data.
        /// </summary>
        public FTPHelper ftpClient = new FTPHelper(ConfigurationManager.AppSettings["FtpServer"] + ":" + ConfigurationManager.AppSettings["FtpPort"], File_path[0], ConfigurationManager.AppSettings["FtpUser"], ConfigurationManager.AppSettings["FtpPassword"]);
        public static string[] File_path = { ConfigurationManager.AppSettings["FtpDirectory"], "NOVA-Human-Client" };
        /// <summary>
        /// Index of the matched entry in FileList, shared statically; after the search it equals
        /// FileList.Count when nothing matched.
        /// </summary>
        public static int File_Num = 0;
        public void Process_Update_Winform_Thread()
        {
            t = new Thread(Process_Update);
            t.IsBackground = true;
            t.Start();
        }
        static long ConvertToLong(string[] data)
        {
            long value = 0;
            foreach (string dataStr in data)
            {
                value = value * 100 + int.Parse(dataStr);
            }

            return value;
        }
        public void Process_Update()
        {
            string local_Version = "V" + ftpClient.Get_Local_File_Version();
            Program.global_data.local_Version = local_Version;
            // When the update feature is turned off, the thread ends without contacting the
            // server.
            if (!Program.global_data.isShowNova)
            {

                t.Abort();
            }
            else if (ftpClient.CheckFtp())
            {
                // Type 3 returns every line unfiltered, so the null keyword is never read.
                FileList = ftpClient.GetFileDirctoryList(3, false, null);
                String[] Ftp_BradaVex = null;
                File_Num = 0;

                while (File_Num < FileList.Count)
                {
                    Ftp_BradaVex = FileList[File_Num].Split('_');
                    // Only the text before the first underscore is compared, and the first match
                    // wins.
                    if (Ftp_BradaVex[0] != "NOVA-Human-Computer")
                    {
                        File_Num++;
                    }
                    else
                    {
                        break;
                    }
                }
                if (File_Num >= FileList.Count)
                {
                    Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，服务器上无上位机更新版本，请联系相关技术人员处理！", Sunny.UI.UIStyle.Red);
                    t.Abort();
                }
                String[] File_Name = FileList[File_Num].Split('_');
                String[] Ftp_Version = File_Name[1].Split('_');
                string ftp_Version = Ftp_Version[0];
                string[] localVersion = Program.global_data.local_Version.Split('V')[1].Split('.');
                string[] ftpVersion = ftp_Version.Split('V')[1].Split('.');
                long localNumericVersion = ConvertToLong(localVersion);
                long ftpNumericVersion = ConvertToLong(ftpVersion);


                // A newer local build skips the update. Equal numbers fall through to the exact
                // text comparison below, which also stops the update when the two strings match
                // ignoring case.
                if (localNumericVersion > ftpNumericVersion)
                {
                    t.Abort();
                }
                else
                {
                    Program.global_data.Ftp_version = ftp_Version;
                    if (string.Compare(ftp_Version, Program.global_data.local_Version, true) != 0)
                    {
                        DialogResult result = DialogResult.None;
                        if (Program.global_data.Language == (int)Program.languageData.English)
                        {
                            result = MessageBox.Show("The upper computer software of the latest version is detected on the server. Whether to update it to the latest version？", "Tips Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        else
                        {
                            result = MessageBox.Show("检测到服务器上有最新版本上位机软件，是否更新至最新版本？", "提示更新", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        }
                        if (DialogResult.Yes == result)
                        {
                            winformThread = new Thread(Process_Update_Winform);
                            winformThread.IsBackground = true;
                            winformThread.Start();
                            try
                            {
                                // The remote name doubles as the local file name, so the package
                                // lands in the working directory under its server name while the
                                // progress form runs on its own thread.
                                Program.update_self.ftpClient.Download(FileList[File_Num], FileList[File_Num]);
                            }
                            catch
                            {
                                Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", Language.SelectLanguage("UCAN_下载文件失败"), Sunny.UI.UIStyle.Red);
                                t.Abort();
                            }
                            // Only a successful unzip into newFile deletes the package and
                            // restarts through reboot.bat; if the unzip fails, the package stays
                            // on disk and the thread simply returns.
                            if (File_Operate.UnZip(FileList[File_Num],
                                              "newFile"))
                            {
                                File.Delete(FileList[File_Num]);
                                File_Operate.Cmd("reboot.bat");
                                System.Diagnostics.Process.GetCurrentProcess().Kill();
                                t.Abort();
                            }
                        }
                        else
                        {
                            t.Abort();
                        }
                    }
                    else
                    {
                        t.Abort();
                    }


                }
            }

            else
            {
                Process_CAN_Data.uIPage.ShowErrorDialog("失败提示", "很抱歉，服务器登录失败，无法进行版本升级；请检查设备联网状态，并稍后重试！", Sunny.UI.UIStyle.Red);


                t.Abort();
            }
        }

        /// <summary>
        /// ShowDialog runs its own message loop on this separate thread and returns when the form
        /// closes.
        /// </summary>
        public void Process_Update_Winform()
        {
            Update_Self_Form update_Self_Form = new Update_Self_Form();
            update_Self_Form.ShowDialog();
        }
    }
}
