/*
 * Packs files into an Open Packaging Conventions archive with System.IO.Packaging and unpacks such
 * archives back to disk. Each file becomes one package part whose URI is its directory path with
 * the drive root removed, plus its file name, so the folder layout is kept inside the archive.
 * UncompressFile hands every part to ExtractPart, which writes it under a target folder. The
 * public methods return false when their input does not exist and wrap other failures in an
 * Exception naming the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;

namespace SolnoVo.Modules.LogService.Helper
{
    /// <summary>
    /// 压缩技术
    /// </summary>
    class ZipHelper
    {
        /// <summary>
        /// 压缩文件夹
        /// </summary>
        /// <param name="folderName">被压缩的目标目录</param>
        /// <param name="compressedFileName">保存路径</param>
        /// <returns></returns>
        public static bool CompressFolder(string folderName, string compressedFileName)
        {
            // Trailing backslashes are removed before the existence check, so "C:\logs\" is tested
            // as "C:\logs". A missing folder returns false without creating an archive.
            folderName = folderName.TrimEnd(new char[] { '\\' });
            if (!Directory.Exists(folderName)) return false;
            try
            {
                // FileMode.Create replaces any existing archive, so the result holds only the
                // files found in this run.
                using (Package zip = Package.Open(compressedFileName, FileMode.Create))
                {
                    IEnumerable<string> files = Directory.EnumerateFiles(folderName, "*", System.IO.SearchOption.AllDirectories);
                    foreach (string file in files)
                    {
                        // path是压缩后所需要保存在包中的路径和名称
                        string path = Path.GetDirectoryName(file).Substring(Path.GetPathRoot(file).Length) + "/" + Path.GetFileName(file);

                        // For "C:\data\a\b.txt" the root "C:\" is removed, giving "data\a" + "/" +
                        // "b.txt" as the relative path that becomes the part URI.
                        Uri fileUri = PackUriHelper.CreatePartUri(new Uri(path, UriKind.Relative));//将文件路径转换成URI标识
                        PackagePart packagePart = zip.CreatePart(fileUri, "", CompressionOption.Maximum);


                        //开始读入流
                        using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            fileStream.CopyTo(packagePart.GetStream());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The caught exception is kept as the inner exception.
                throw new Exception("Error zipping folder " + folderName, e);
            }
            return true;
        }

        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="compressedFileName"></param>
        /// <returns></returns>
        public static bool CompressFile(string fileName, string compressedFileName)
        {
            // A missing source returns false before the archive is opened, so no empty archive is
            // created.
            if (!File.Exists(fileName)) return false;
            try
            {
                string path = Path.GetDirectoryName(fileName).Substring(Path.GetPathRoot(fileName).Length) + "/" + Path.GetFileName(fileName);
                Uri fileUri = PackUriHelper.CreatePartUri(new Uri(path, UriKind.Relative));//将文件路径转换成URI标识

                // OpenOrCreate keeps the parts already in the archive, so repeated calls collect
                // many files into one archive.
                using (Package zip = Package.Open(compressedFileName, FileMode.OpenOrCreate))
                {

                    // CreatePart does not accept a URI that already exists, so the old part is
                    // removed first. Compressing the same file again leaves only its latest
                    // content.
                    if (zip.PartExists(fileUri)) zip.DeletePart(fileUri);

                    PackagePart packagePart = zip.CreatePart(fileUri, "", CompressionOption.Maximum);
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        fileStream.CopyTo(packagePart.GetStream());
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error zipping file " + fileName, e);
            }
            return true;
        }

        /// <summary>
        /// 解压缩文件
        /// </summary>
        /// <param name="folderName"></param>
        /// <param name="compressedFileName"></param>
        /// <param name="overrideExisting"></param>
        /// <returns></returns>
        public static bool UncompressFile(string folderName, string compressedFileName, bool overrideExisting)
        {
            try
            {
                // This check sits inside the try but returns directly, so a missing archive gives
                // false rather than an exception.
                if (!File.Exists(compressedFileName)) return false;
                // If folderName is blank, no folder is created and ExtractPart resolves paths
                // against the process's current directory.
                if (!string.IsNullOrWhiteSpace(folderName) && !Directory.Exists(folderName)) Directory.CreateDirectory(folderName);
                using (Package zip = Package.Open(compressedFileName, FileMode.Open, FileAccess.Read))
                {
                    foreach (PackagePart packagePart in zip.GetParts())
                    {
                        ExtractPart(packagePart, folderName, overrideExisting);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error unzipping file " + compressedFileName, e);
            }
            return true;
        }


        /// <summary>
        /// Writes one part to disk under targetDirectory, creating its parent folder first. An
        /// existing file is left as is when overrideExisting is false; otherwise it is truncated
        /// and rewritten.
        /// </summary>
        static void ExtractPart(PackagePart packagePart, string targetDirectory, bool overrideExisting)
        {
            // The part URI is combined with targetDirectory, so a trailing separator is optional;
            // "out" and "/a/b.txt" give "out/a/b.txt".
            string targetPath = Path.Combine(targetDirectory ?? "", packagePart.Uri.ToString().Replace('\\', '/').TrimStart(new char[] { '/' }));
            string directory = Path.GetDirectoryName(targetPath);
            // The parent folder is created even when the file is then skipped because it already
            // exists.
            if (!string.IsNullOrWhiteSpace(directory) && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
            //文件存在且不重载，则返回
            if (!overrideExisting && File.Exists(targetPath)) return;

            using (FileStream targetFileStream = new FileStream(targetPath, FileMode.Create))
            {
                packagePart.GetStream().CopyTo(targetFileStream);
            }
        }
    }
}
