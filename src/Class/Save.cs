/*
 * Writes files for the application. WriteLog appends one text line and echoes it to the console.
 * SavePar stores a byte list as a .bin file under record/<today> beside the executable, named from
 * Program.bms_rev_basic_info.BmsParVersion, and relies on SaveListToBinFile, GetAppBasePath and
 * ContainsInvalidPathChars to do so. Every method reports failures on the console instead of
 * throwing, and only a successful SavePar shows a tip on the UI.
 */
using BradaVex.ConnectStyle_CAN;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BradaVex.Class
{
    public class Save
    {
        /// <summary>
        /// 写入日志文件
        /// </summary>
        /// <param name="filePath">文件路径（如 "log.txt" 或 "C:\logs\system.log"）</param>
        /// <param name="log">要写入的内容</param>
        public static void WriteLog(string filePath, string log)
        {
            try
            {
                // 追加模式写入，自动处理换行
                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    // A null log writes an empty line instead of failing. Each call opens and
                    // closes the file, so separate calls are never buffered together.
                    writer.WriteLine(log ?? "");
                }
                Console.WriteLine(log ?? "");
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error writing to file: {ex.Message}");
            }
        }
        public static void SavePar(List<byte> data)
        {
            try
            {
                // 1. 获取应用程序基础路径（exe所在目录）
                string appBasePath = GetAppBasePath();

                // 2. 创建当日日期的子文件夹（按年-月-日命名）
                string todayFolder = DateTime.Now.ToString("yyyy-MM-dd"); // 如：2025-09-16
                // All data saved on the same day goes to one folder, so a later save under the
                // same version name overwrites the earlier file.
                string folderPath = Path.Combine(appBasePath, "record", todayFolder); // 拼接完整文件夹路径

                // 3. 确保文件夹存在（若不存在则创建）
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath); // 递归创建文件夹
                }

                // 4. 拼接Bin文件名和完整路径
                string binFileName =  Program.bms_rev_basic_info.BmsParVersion.Replace("\0", "") + ".bin";
                string fullBinPath = Path.Combine(folderPath, binFileName); // 完整Bin文件路径

                // 5. 调用方法保存Bin文件
                bool saveSuccess = SaveListToBinFile(fullBinPath, data);

                // 6. 输出保存结果
                if (saveSuccess)
                {
                    Console.WriteLine($"Bin文件保存成功！路径：{fullBinPath}");
                    // 弹窗提示用户
                    Process_CAN_Data.uIPage.ShowInfoTip($"Bin文件保存成功！路径：{fullBinPath}", 2000);

                }
                else
                {
                    Console.WriteLine("Bin文件保存失败！");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"SavePar执行失败：{ex.Message}");
            }
        }

        /// <summary>
        /// 将List<byte>保存为Bin文件
        /// </summary>
        /// <param name="filePath">文件完整路径（如 "C:\MyData\test.bin"）</param>
        /// <param name="byteList">要保存的字节列表（不能为null）</param>
        /// <returns>成功返回true，失败返回false</returns>
        public static bool SaveListToBinFile(string filePath, List<byte> byteList)
        {
            try
            {
                // 1. 验证入参合法性
                if (byteList == null)
                {
                    Console.WriteLine("错误：字节列表为null！");
                    return false;
                }
                // The list is checked before the path, so a null list is the error reported first;
                // both checks return false without touching the disk.
                if (string.IsNullOrWhiteSpace(filePath) || ContainsInvalidPathChars(filePath))
                {
                    Console.WriteLine($"错误：文件路径不合法！路径：{filePath}");
                    return false;
                }

                // 2. 将List<byte>转为字节数组（要保存的Bin数据）
                byte[] binData = byteList.ToArray();
                // An empty list is only warned about and still produces a zero-length file.
                if (binData.Length == 0)
                {
                    Console.WriteLine("警告：字节列表为空，保存的文件将是空白文件！");
                    // 空列表仍可创建空Bin文件
                }

                // 3. 写入数据到Bin文件（覆盖原有文件，不存在则自动创建）
                File.WriteAllBytes(filePath, binData);
                // File.WriteAllBytes 会自动处理文件流的创建、写入和关闭

                return true; // 保存成功
            }
            catch (DirectoryNotFoundException)
            {
                Console.WriteLine($"错误：保存路径不存在！路径：{filePath}");
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                Console.WriteLine($"错误：没有权限写入文件！路径：{filePath}");
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"保存失败：{ex.Message}");
                return false;
            }
        }

        // ------------------- 辅助方法 -------------------

        /// <summary>
        /// 获取应用程序基础路径（exe所在目录）
        /// </summary>
        /// <returns>exe所在目录（结尾带斜杠，如"C:\Program Files\MyApp\"）</returns>
        private static string GetAppBasePath()
        {
            try
            {
                // The fallback is used only if reading AppContext.BaseDirectory throws.
                return AppContext.BaseDirectory;
            }
            catch
            {
                return AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            }
        }
        /// <summary>
        /// 检查文件路径是否包含非法字符（避免保存失败）
        /// </summary>
        private static bool ContainsInvalidPathChars(string path)
        {
            // GetInvalidFileNameChars is a larger set than GetInvalidPathChars and includes
            // separators and ':', which a full path may contain, so it is applied only to the
            // file-name part.
            return path.IndexOfAny(Path.GetInvalidPathChars()) != -1 ||
                   Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) != -1;
        }
    }
}
