/*
 * File-system helpers for searching a folder tree and removing folders left empty.
 */
using System.IO;

namespace VELMENEX.DevKit
{
    public class Folder
    {
        //查找文件
        public static FileInfo FindFile(DirectoryInfo root, string name)
        {
            // Searches depth-first, checking root's own files before each subfolder; the name must
            // match exactly and case-sensitively, and the result is null if nothing matches.
            foreach (FileInfo fi in root.GetFiles())
            {
                if (fi.Name == name) return fi;
            }

            foreach (DirectoryInfo di in root.GetDirectories())
            {
                FileInfo fi1 = FindFile(di, name);
                if (fi1 != null) return fi1;
            }

            return null;
        }

        //清理空文件夹
        public static void ClearEmpty(DirectoryInfo di)
        {
            if (!di.Exists) return;
            if (di.GetDirectories().Length > 0) return;

            bool bEmpty = true;
            foreach (FileInfo fi in di.GetFiles())
            {
                if (fi.Extension != ".meta")
                {
                    bEmpty = false;
                    break;
                }
            }

            // Only .meta files means empty: the folder is deleted with them, then the parent is
            // checked, since it may now be empty too.
            if (bEmpty)
            {
                di.Delete(true);
                if (di.Parent != null) ClearEmpty(di.Parent);
            }
        }
    }
}
