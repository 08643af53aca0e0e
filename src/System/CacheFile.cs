/*
 * Reads and writes UTF-8 cache files under RootDir, which must be set before use. Missing files or
 * folders are tolerated: Read reports false with null content, deletes skip absent targets, and
 * Save creates parent folders first.
 */
using System.IO;
using System.Text;

namespace GameClient
{
    // 本地缓存文件：路径相对 RootDir（登录后设为 <缓存根目录><服务器UUID>_<用户ID>/）
    public static class CacheFile
    {
        public static string RootDir = string.Empty;

        private static string FullPath(string path)
        {
            // Path.Combine ignores RootDir if path is itself absolute.
            return Path.Combine(RootDir, path);
        }

        public static bool Read(string path, out string content)
        {
            string file = FullPath(path);
            if (!File.Exists(file))
            {
                content = null;
                return false;
            }
            content = File.ReadAllText(file, Encoding.UTF8);
            return true;
        }

        public static void Save(string path, string content)
        {
            // A null string is saved as an empty file rather than throwing.
            Save(path, Encoding.UTF8.GetBytes(content ?? string.Empty));
        }

        public static void Save(string path, byte[] data)
        {
            string file = FullPath(path);
            string dir = Path.GetDirectoryName(file);
            // Skips creation when the combined path has no folder part.
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllBytes(file, data ?? new byte[0]);
        }

        public static bool IsFileExist(string path)
        {
            return File.Exists(FullPath(path));
        }

        public static void DeleteFile(string path)
        {
            string file = FullPath(path);
            if (File.Exists(file))
                File.Delete(file);
        }

        public static bool IsDirExist(string path)
        {
            return Directory.Exists(FullPath(path));
        }

        public static void DeleteDir(string path)
        {
            string dir = FullPath(path);
            // Recursive: removes the folder and everything inside it.
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }
    }
}
