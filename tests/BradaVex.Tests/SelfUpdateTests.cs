/*
 * Runs the program's self-update path end to end against a throwaway FTP server. Each test builds
 * a temp folder, starts python3's pyftpdlib on a free loopback port to serve it, points
 * Program.update_self.ftpClient at it and starts the update thread, answering that thread's
 * message boxes from the test thread through Answer. The tests share the program's static state
 * (ftpClient, global_data fields, the current directory), so each saves what it changes and
 * restores it in finally, where it also kills the server and deletes the folder. A third test
 * checks File_Operate.UnZip alone on an archive with files in subfolders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using BradaVex.Class;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace BradaVex.Tests
{
    public class SelfUpdateTests
    {
        /// <summary>
        /// The folder under the FTP root that FTPHelper is given, so the zips are written inside
        /// it.
        /// </summary>
        private const string Dir = "NOVA-Human-Computer-standard";
        // Debian's pyftpdlib. Mono's FtpWebRequest sends SIZE without the TYPE I that .NET Framework's
        // sends first, and pyftpdlib refuses SIZE in ASCII mode, so SIZE is answered as in binary mode.
        private const string Server = "-c \"import runpy, pyftpdlib.handlers as h; size = h.FTPHandler.ftp_SIZE; "
            + "h.FTPHandler.ftp_SIZE = lambda self, path: (setattr(self, '_current_type', 'i'), size(self, path)); "
            + "runpy.run_module('pyftpdlib', run_name='__main__')\"";

        [Fact]
        public void NewerZipOnTheServerIsOfferedDownloadedAndUnpacked()
        {
            // A GUID-named root keeps runs apart: server is the FTP root, content is what gets
            // zipped and work is the scratch directory for the download.
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selfupdate-" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(Path.Combine(root, "server", Dir));
            Directory.CreateDirectory(Path.Combine(root, "content"));
            Directory.CreateDirectory(Path.Combine(root, "work"));
            File.WriteAllText(Path.Combine(root, "content", "BradaVex.txt"), "new build");
            // The program's assembly version is 1.0.0.0 (csproj <Version>); the server holds 1.0.0.1.
            string zip = Path.Combine(root, "server", Dir, "NOVA-Human-Computer_V1.0.0.1_test.zip");
            // recurse is false because content holds only BradaVex.txt, so the zip has that single
            // top-level entry; the null filter takes every file.
            new FastZip().CreateZip(zip, Path.Combine(root, "content"), false, null);

            // Binding port 0 makes the OS pick a free port, which is read and released so python3
            // can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string password = Guid.NewGuid().ToString("N");
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", Server + $" -i 127.0.0.1 -p {port} -d \"{root}/server\" -u tester -P {password}")
            { UseShellExecute = false, RedirectStandardError = true });
            // stderr is read and dropped asynchronously so the server's log cannot fill the pipe
            // and stall it.
            server.BeginErrorReadLine();

            // The static values this test overwrites, restored in finally.
            FTPHelper saved = Program.update_self.ftpClient;
            bool savedNova = Program.global_data.isShowNova;
            string cwd = Environment.CurrentDirectory;
            try
            {
                Program.update_self.ftpClient = new FTPHelper("127.0.0.1:" + port, Dir, "tester", password);
                Program.global_data.isShowNova = true;
                // Polls CheckFtp up to 50 times at 100 ms, about 5 seconds, while the server
                // starts; a timeout does not fail here, only the asserts that follow do.
                for (int i = 0; i < 50 && !Program.update_self.ftpClient.CheckFtp(); i++) Thread.Sleep(100);

                // Newer on the server: the update thread asks; answering No ends it.
                Program.update_self.Process_Update_Winform_Thread();
                // Answer returns false if no box with that title appears within about 10 seconds.
                Assert.True(Answer("提示更新", "No"));
                // Update_Self.t is the thread the call started; the 5-second Join proves that
                // answering No made it end.
                Assert.True(Update_Self.t.Join(5000));
                Assert.Equal("V1.0.0.0", Program.global_data.local_Version);
                Assert.Equal("V1.0.0.1", Program.global_data.Ftp_version);

                // What a Yes runs next (Update_Self.cs:101-104), in a scratch working directory.
                Environment.CurrentDirectory = Path.Combine(root, "work");
                // Download and UnZip take paths relative to the current directory, which is why it
                // was switched to work first.
                string name = Path.GetFileName(zip);
                Program.update_self.ftpClient.Download(name, name);
                Assert.True(File_Operate.UnZip(name, "newFile"));
                Assert.Equal("new build", File.ReadAllText(Path.Combine(root, "work", "newFile", "BradaVex.txt")));
                // The two progress fields are expected to end equal once the download and unpack
                // have run.
                Assert.Equal(Program.global_data.Firmware_Self_Maximum, Program.global_data.Firmware_Self_Value);

                // The same version as the program: nothing is asked and the thread ends by itself.
                File.Move(zip, zip.Replace("V1.0.0.1", "V1.0.0.0"));
                Program.update_self.Process_Update_Winform_Thread();
                Assert.True(Update_Self.t.Join(5000));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                Program.update_self.ftpClient = saved;
                Program.global_data.isShowNova = savedNova;
                // Both progress fields are zeroed so later tests start as a fresh program would.
                Program.global_data.Firmware_Self_Value = Program.global_data.Firmware_Self_Maximum = 0;
                // The server is killed before the folder it serves is deleted.
                server.Kill();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AFailedDownloadIsReportedAndTheProgramGoesOn()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "selfupdate-" + Guid.NewGuid().ToString("N"))).FullName;
            // The file is plain text, not an archive; the download fails before that would matter.
            File.WriteAllText(Directory.CreateDirectory(Path.Combine(root, Dir)).FullName + "/NOVA-Human-Computer_V1.0.0.1_test.zip", "zip");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Plain pyftpdlib: it refuses the SIZE that Mono sends in ASCII mode, so the download fails.
            var server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -d \"{root}\" -u tester -P pw") { UseShellExecute = false, RedirectStandardError = true });
            server.BeginErrorReadLine();
            FTPHelper saved = Program.update_self.ftpClient;
            try
            {
                Program.update_self.ftpClient = new FTPHelper("127.0.0.1:" + port, Dir, "tester", "pw");
                Program.global_data.isShowNova = true;
                for (int i = 0; i < 50 && !Program.update_self.ftpClient.CheckFtp(); i++) Thread.Sleep(100);
                Program.update_self.Process_Update_Winform_Thread();
                // Yes sends the update thread on to the download, which fails against this server.
                Assert.True(Answer("提示更新", "Yes"));
                Form box = null;
                // Polls up to about 5 seconds for the failure box; the sleep sits in the
                // increment, so the first check runs at once.
                for (int i = 0; i < 50 && box == null; i++, Thread.Sleep(100)) box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "失败提示");
                Assert.NotNull(box);
                // The box belongs to the update thread, so it is closed through Invoke; closing it
                // lets that thread run on and end.
                box.Invoke(new Action(box.Close));
                Assert.True(Update_Self.t.Join(5000));
            }
            finally
            {
                Program.update_self.ftpClient = saved;
                Program.global_data.isShowNova = false;
                server.Kill();
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ZipWithFilesInSubfoldersAndNoFolderEntriesUnpacks()
        {
            string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unzip-" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(Path.Combine(root, "content", "DLL", "ZLG"));
            File.WriteAllText(Path.Combine(root, "content", "DLL", "ZLG", "ControlCAN.dll"), "driver");
            // As most archivers write a folder tree: entries for the files only.
            new FastZip().CreateZip(Path.Combine(root, "u.zip"), Path.Combine(root, "content"), true, null);
            // UnZip has to create DLL and ZLG itself, since the archive holds no entries for them.
            Assert.True(File_Operate.UnZip(Path.Combine(root, "u.zip"), Path.Combine(root, "newFile")));
            Assert.Equal("driver", File.ReadAllText(Path.Combine(root, "newFile", "DLL", "ZLG", "ControlCAN.dll")));
            Directory.Delete(root, true);
        }

        /// <summary>Waits for the message box titled title (shown on the update thread) and clicks its button.</summary>
        private static bool Answer(string title, string button)
        {
            // 100 tries at 100 ms give the update thread about 10 seconds to show the box.
            for (int i = 0; i < 100; i++)
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title);
                if (box != null)
                {
                    // WinForms controls must be used on the thread that owns them, so the click
                    // runs through Invoke; First throws if the box has no button with that text.
                    box.Invoke(new Action(() => box.Controls.OfType<Button>().First(b => b.Text == button).PerformClick()));
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }
    }
}
