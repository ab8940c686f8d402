/*
 * Provides static helpers for a folder of .mfdb database files and for removable drives. Some
 * folder checks create a missing folder as a side effect and report its absence as false or -1.
 * DatabaseFileCreate serializes a new default DatabaseClass to JSON and writes it to the folder,
 * under the given name with its extension replaced by mfdb. The drive methods scan
 * DriveInfo.GetDrives and look only at ready removable drives. USB_DriveCheckExist depends on
 * USB_DriveStrGet returning an empty string when no such drive exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Runtime.Serialization.Json;
// ReSharper disable All

using System.IO;

namespace MaskFit02
{
    class JsonFileClass
    {
        /// <summary>
        /// Returns true only when the directory already existed; otherwise it creates it and
        /// returns false, so false means just created, not failure, while a failed Create throws
        /// instead.
        /// </summary>
        public static bool DirPresenceChk(string DirName)
        {
            // Mono (MONO_IOMAP) reads "\" as a separator when it opens, reads and writes a file,
            // not in Exists or Create: those get the path in this system's separators.
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(DirName.Replace('\\', Path.DirectorySeparatorChar));
            if (di.Exists)
            {
                return true;
            }
            else
            {
                di.Create();
                return false;
            }
        }

        public static bool DatabaseFileListGet(string DirName, ref List<string> FileList)
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(DirName.Replace('\\', Path.DirectorySeparatorChar));
            // A missing folder gives false with nothing added; it is created here only when it is
            // exactly the default public documents path, so any other missing folder stays
            // missing.
            if (!di.Exists)
            {
                if (DirName == "C:\\Users\\Public\\Documents\\AccuFit9000")
                {
                    di.Create();
                }
                return false;
            }
            // An empty folder returns false with the list untouched; otherwise names are appended,
            // so entries already in FileList are kept.
            int FileNum = di.GetFiles("*.mfdb").Length;
            if (FileNum == 0)
            {
                return false;
            }
            foreach (System.IO.FileInfo fi in
                                    di.GetFiles("*.mfdb"))
            {
                string buf0;
                // Adds bare names, so "Fit.mfdb" becomes "Fit", the form DatabaseFileCreate
                // accepts.
                buf0 = Path.GetFileNameWithoutExtension(fi.Name);
                FileList.Add(buf0);
            }

            return true;

        }
        /// <summary>
        /// Returns the count of .mfdb files, or -1 when the folder was missing; a failed Create is
        /// swallowed, so -1 comes back either way.
        /// </summary>
        public static int DatabaseFileVolGet(string DirName)
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(DirName);
            if (!di.Exists)
            {
                try
                {
                    di.Create();
                }
                catch { }
                return -1;
            }
            int FileNum = di.GetFiles("*.mfdb").Length;
            return FileNum;

        }
        public static bool DatabaseFileCreate(string DirName,
                                                string DatabaseName)
        {
            DatabaseClass DcS = new DatabaseClass();
            string dMfdbFileName1 = "";
            string buf0;
            // Example: DirName D:\Data with DatabaseName Fit.txt builds D:\Data\Fit.mfdb, because
            // the given extension is dropped before mfdb is added.
            dMfdbFileName1 = DirName + "\\";
            buf0 = System.IO.Path.GetFileNameWithoutExtension(DatabaseName);
            buf0 += ".";
            buf0 += "mfdb";
            dMfdbFileName1 += buf0;
            DataContractJsonSerializer serializer =
                 new DataContractJsonSerializer(typeof(DatabaseClass));
            try
            {
                // ファイルストリーム（streamファイル作成・書込も同時に行う）
                FileStream stream = new FileStream(dMfdbFileName1,
                                                           FileMode.Create);
                try
                {
                    serializer.WriteObject(stream, DcS);
                }
                finally
                {
                    stream.Close();
                }
            }
            catch
            {
                // The folder is missing or read-only, or the disk is full: no file was written.
                return false;
            }
            return true;

        }

        /// <summary>
        /// OS上に設定されているドライブ情報を列挙する
        /// </summary>
        private void USB_MEMORY_TEST()
        {
            // OS上に設定されているドライブ情報を取得
            foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
            {
                if (d.IsReady == true)
                { }

            }
        }
        /// <summary>
        /// USBフラッシュメモリのドライブ文字列を取得
        /// </summary>
        /// <returns>"?:\"の形式</returns>
        public static string USB_DriveStrGet()
        {

            // OS上に設定されているドライブ情報を取得
            foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
            {
                // ドライブの種類判別
                if (d.IsReady == true && d.DriveType == System.IO.DriveType.Removable)
                {
                    // ドライブ文字列を返す  
                    return d.Name;
                }

            }
            // Reaching here means no ready removable drive was found; otherwise the first one in
            // GetDrives order was returned, in the form E:\.
            return "";
        }
        /// <summary>
        /// USBのドライブの存在確認
        /// </summary>
        /// <returns></returns>
        public static bool USB_DriveCheckExist()
        {//   USBのドライブがあるか確認
            string buf;
            buf = USB_DriveStrGet();
            if (buf.Length > 0)
            {
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// Clears both lists, then fills them in step so index i of each refers to the same drive;
        /// returns false when no ready removable drive exists.
        /// </summary>
        public static bool USB_DriveListGet(ref List<string> DriveNameList, ref List<string> VolumeLabelList)
        {
            DriveNameList.Clear();
            VolumeLabelList.Clear();
            foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
            {
                // ドライブの種類判別
                if (d.IsReady == true && d.DriveType == System.IO.DriveType.Removable)
                {
                    DriveNameList.Add(d.Name);
                    VolumeLabelList.Add(d.VolumeLabel);
                }

            }
            if (DriveNameList.Count < 1) return false;
            else
                return true;
        }
    }
}
