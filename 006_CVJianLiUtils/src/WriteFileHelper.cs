/*
 * Appends an object's ToString text to a per-day file named yyyyMMdd.txt (local date) in a fixed
 * directory, creating the directory and file when missing.
 */
namespace CVJianLi.Utils
{
    using System.IO;
    using System.Text;

    public class WriteFileHelper
    {
        /// <summary>
        /// The lock belongs to each instance, so only writes through the same WriteFileHelper are
        /// serialized.
        /// </summary>
        private object obj = new object();
        public void WriteLock(object objInfo)
        {
            lock (obj)
            {
                // A null object writes nothing and creates no file.
                if (objInfo != null)
                {
                    string path = @"E:\aaaaaa";
                    if (Directory.Exists(path) == false)
                        Directory.CreateDirectory(path);

                    path = path + @"\" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt";
                    if (File.Exists(path) == false)
                        File.Create(path).Close();

                    // No separator or newline is added, so consecutive writes run together in the
                    // file.
                    using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
                    using (StreamWriter streamWriter = new StreamWriter(fs, Encoding.UTF8))
                    {
                        //开始写入
                        streamWriter.Write(objInfo.ToString());
                        //清空缓冲区
                        streamWriter.Close();
                        //关闭流
                        streamWriter.Dispose();
                        fs.Close();
                        fs.Dispose();
                    }
                }
            }
        }
    }
}
