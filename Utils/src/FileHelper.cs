using System;
using System.Data;
using System.IO;

namespace Utils
{
    /// <summary>
    /// 文件列表
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// 目录下的文件，按修改时间从新到旧；每行有 name（文件名）、size（字节）、time（修改时间）。目录不存在时为空
        /// </summary>
        public static DataRow[] GetFilesByTime(string directory)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("size", typeof(long));
            dt.Columns.Add("time", typeof(DateTime));
            if (Directory.Exists(directory))
            {
                // Only files directly in the directory are listed, not subdirectories.
                foreach (FileInfo f in new DirectoryInfo(directory).GetFiles())
                {
                    dt.Rows.Add(f.Name, f.Length, f.LastWriteTime);
                }
            }
            // A missing or empty directory gives an empty array. Times are local modification
            // times.
            return dt.Select("", "time desc");
        }
    }
}
