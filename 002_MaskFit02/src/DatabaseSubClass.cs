/*
 * Loads, saves and seeds the database files (JSON with extension .mfdb), and defines the data
 * contracts for protocol and respirator records. Reads go through Newtonsoft.Json and
 * Msr.ObjectCopy, and can rebuild Msr.Operator_Data from the people in Msr.Db1 marked as
 * operators. Every save ends in DatabaseFileWrite, which prepares the target folder only in
 * certain drive cases and then writes indented JSON as UTF-16. CurrentDatabaseSave writes Msr.Db1,
 * while Database_CopySave and MakeDemoFile write Msr.DbClone; MakeDemoFile first fills it with
 * default people, respirators and protocols.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Windows.Forms;
using MaskFit02.Properties;

namespace MaskFit02
{
    /// <summary>
    /// A test protocol record: ambient purge and sample values, a mask purge value, then twelve
    /// numbered exercise slots. Each slot has a name, a mask sample value and an exclude flag. The
    /// record ends with period, algorithm and early-end settings.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class Protocol_Datas
    {
        /// <summary>
        /// Under the data contract this member is written with the key "#Type". Its initializer
        /// gives every new instance the same fixed type-name string.
        /// </summary>
        [DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.Protocol";
        [DataMember]
        public string ProtocolName;
        [DataMember]
        public string Model;
        [DataMember]
        public int AmbientPurge;
        [DataMember]
        public int AmbientSample;
        [DataMember]
        public int MaskPurge;
        [DataMember]
        public string Exercise1;
        [DataMember]
        public int MaskSample1;
        [DataMember]
        public bool Exclude1;
        [DataMember]
        public string Exercise2;
        [DataMember]
        public int MaskSample2;
        [DataMember]
        public bool Exclude2;
        [DataMember]
        public string Exercise3;
        [DataMember]
        public int MaskSample3;
        [DataMember]
        public bool Exclude3;
        [DataMember]
        public string Exercise4;
        [DataMember]
        public int MaskSample4;
        [DataMember]
        public bool Exclude4;
        [DataMember]
        public string Exercise5;
        [DataMember]
        public int MaskSample5;
        [DataMember]
        public bool Exclude5;
        [DataMember]
        public string Exercise6;
        [DataMember]
        public int MaskSample6;
        [DataMember]
        public bool Exclude6;
        [DataMember]
        public string Exercise7;
        [DataMember]
        public int MaskSample7;
        [DataMember]
        public bool Exclude7;
        [DataMember]
        public string Exercise8;
        [DataMember]
        public int MaskSample8;
        [DataMember]
        public bool Exclude8;
        [DataMember]
        public string Exercise9;
        [DataMember]
        public int MaskSample9;
        [DataMember]
        public bool Exclude9;
        [DataMember]
        public string Exercise10;
        [DataMember]
        public int MaskSample10;
        [DataMember]
        public bool Exclude10;
        [DataMember]
        public string Exercise11;
        [DataMember]
        public int MaskSample11;
        [DataMember]
        public bool Exclude11;
        [DataMember]
        public string Exercise12;
        [DataMember]
        public int MaskSample12;
        [DataMember]
        public bool Exclude12;
        [DataMember]
        public int Period;
        [DataMember]
        public bool EndOnExFitFactorFail;
        [DataMember]
        public int Algorithm;
        [DataMember]
        public int LocalTempVal;   

    }


    /// <summary>
    /// A respirator record with a fit factor pass level held as a double. It follows the same
    /// "#Type" convention as Protocol_Datas, with its own type-name string.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class Respirator_Datas
    {
        [DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.Respirator";
        [DataMember]
        public string Manufacturer;
        [DataMember]
        public string Model;
        [DataMember]
        public string MaskStyle;
        [DataMember]
        public string Approval;
        [DataMember]
        public Double FitFactorPassLevel;
        [DataMember]
        public string Description;
        [DataMember]
        public string DbInfo;
        [DataMember]
        public bool AutoDescription;
        [DataMember]
        public string Future2;
        [DataMember]
        public bool Class;
        [DataMember]
        public int LocalTempVal;
        
    }
    
    /// <summary>
    /// Static helpers only; they share state through the Msr fields Db1, DbClone, Operator_Data and
    /// Setting rather than through instances.
    /// </summary>
    public class DatabaseSubClass
    {
        //Database FileRead
        public static bool DatabaseFileRead(ref DatabaseClass rd, String FullPassFname,bool Flg)
        {
            DatabaseClass rd2 = new DatabaseClass();
            string FileBuff;
            try
            {
                // Any read or parse failure, such as a missing file or malformed JSON, is caught
                // below and returns false.
                FileBuff = System.IO.File.ReadAllText(FullPassFname);
                rd2 = Newtonsoft.Json.JsonConvert.DeserializeObject<DatabaseClass>(FileBuff);

            }
            catch(Exception)
            {
                return false;
            }
            // An empty file (e.g. after an interrupted write) parses as null: no database is read.
            if (rd2 == null)
            {
                return false;
            }
            // rd is assigned only after a successful, non-null parse, so on every false return the
            // caller's database is left as it was.
            rd = Msr.ObjectCopy<DatabaseClass>(rd2);
            if (Flg)
            {
                // The operator list is rebuilt from Msr.Db1, the database just read.
                Msr.Operator_Data.Clear();
                DatabaseSubClass.OperatorList_Chg();
            }
            return true;
        }   

        //OperatorList_Chg
        public static void OperatorList_Chg()
        {
            // Appends without clearing, so calling it twice without Msr.Operator_Data.Clear()
            // lists each operator twice. Each entry is a new object carrying only the fields
            // copied below; any member not copied keeps the value the constructor gives it.
            foreach (People_Datas pd in Msr.Db1.People_Data)
            {
                if (pd.Operator == true)
                {
                    People_Datas pd1 = new People_Datas();
                    pd1.Company = pd.Company;
                    pd1.Custom1Data = pd.Custom1Data;
                    pd1.Custom2Data = pd.Custom2Data;
                    pd1.Custom3Data = pd.Custom3Data;
                    pd1.Custom4Data = pd.Custom4Data;
                    pd1.Custom1Label = pd.Custom1Label;
                    pd1.Custom2Label = pd.Custom2Label;
                    pd1.Custom3Label = pd.Custom3Label;
                    pd1.Custom4Label = pd.Custom4Label;
                    pd1.DueDate = pd.DueDate;
                    pd1.FirstName = pd.FirstName;
                    pd1.Furikana = pd.Furikana;
                    pd1.IdNumber = pd.IdNumber;
                    pd1.Inactive = pd.Inactive;
                    pd1.LastName = pd.LastName;
                    pd1.Location = pd.Location;
                    pd1.MedicalClearance = pd.MedicalClearance;
                    pd1.MiddleName = pd.MiddleName;
                    pd1.Operator = pd.Operator;
                    pd1.PeopleNote = pd.PeopleNote;
                    pd1.TestDate = pd.TestDate;
                    Msr.Operator_Data.Add(pd1);
                }
            }
        }

        //Database Json File file check
        public static bool DatabaseFilePresenceChk(String FullPassFname)
        {
            // Backslashes become the platform separator, so a Windows-style path can also be
            // checked where the separator is '/'.
            System.IO.FileInfo fileInf = new System.IO.FileInfo(FullPassFname.Replace('\\', System.IO.Path.DirectorySeparatorChar));
            // FileInfo.Exists is false for a directory of that name, so only a file counts as
            // present.
            if (fileInf.Exists == true)
            {
                return true;
            }
            return false;
        }

        //Database File Write
        public static bool DatabaseFileWrite(DatabaseClass sd, String FullPassFname, bool CopyFlg)
        {
            String drive;
            String DirectoryAddress;

            DirectoryAddress = System.IO.Path.GetDirectoryName(FullPassFname);
            drive = System.IO.Path.GetPathRoot(FullPassFname);
            System.IO.DirectoryInfo drInf = new System.IO.DirectoryInfo(DirectoryAddress);
            
            // A path starting with two backslashes is a UNC network path. Its folder is prepared
            // only when CopyFlg is set and the folder is missing. Every call in this file passes
            // false, so those calls never prepare a network folder.
            if (DirectoryAddress.Substring(0, 2) == "\\\\")
            {
                if (CopyFlg == true)
                {
                    if (drInf.Exists == false)
                    {
                        JsonFileClass.DirPresenceChk(DirectoryAddress);
                    }
                }
            }
            else
            {
                // For a local path, the drive whose name equals the path root decides, e.g. "D:\"
                // for "D:\Db\Lab.mfdb". A ready removable drive gets its folder prepared only with
                // CopyFlg; a ready fixed drive only when the folder is exactly the default public
                // documents folder. If no branch prepares a missing folder, WriteAllText below
                // throws and the method returns false.
                foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives())
                {
                    if (d.Name == drive)
                    {
                        if (d.IsReady && d.DriveType == System.IO.DriveType.Removable)
                        {
                            if (CopyFlg == true)
                            {
                                JsonFileClass.DirPresenceChk(DirectoryAddress);
                            }
                            break;
                        }

                        if (d.IsReady && d.DriveType == System.IO.DriveType.Fixed)
                        {
                            if (DirectoryAddress == @"C:\Users\Public\Documents\AccuFit9000")
                            {
                                JsonFileClass.DirPresenceChk(DirectoryAddress);
                                break;
                            }
                        }
                    }
                }
            }
            // What is written is a copy made by Msr.ObjectCopy, serialized as indented JSON.
            DatabaseClass sd2 = Msr.ObjectCopy<DatabaseClass>(sd);
            string FileBuff = Newtonsoft.Json.JsonConvert.SerializeObject(sd2, Newtonsoft.Json.Formatting.Indented);
            try
            {
                // WriteAllText replaces any existing file. Encoding.Unicode writes UTF-16 with a
                // byte order mark, which File.ReadAllText in DatabaseFileRead recognizes when
                // reading the file back.
                System.IO.File.WriteAllText(FullPassFname, FileBuff, Encoding.Unicode);
            }
            catch(Exception)
            {
                return false;
            }
            return true;
        }

        //Current Database Save
        public static bool CurrentDatabaseSave(String FilePath)
        {
            // With no current database name there is nothing to save, and that counts as success.
            if (String.IsNullOrEmpty(Msr.Setting.CurrentDatabaseFileName))
            {
                return true;
            }
            // The name stored inside the file follows the file name.
            Msr.Db1.DatabaseName = Msr.Setting.CurrentDatabaseFileName;
            // Path choice: a non-empty FilePath wins, then Setting.DatabasePath, then the default
            // public folder. For example, name "Lab", FilePath "" and DatabasePath "D:\Db" give
            // "D:\Db\Lab.mfdb".
            String FilePassName = @"C:\Users\Public\Documents\AccuFit9000\" + Msr.Setting.CurrentDatabaseFileName + ".mfdb";
            if (FilePath == "")
            {
                if ( (Msr.Setting.DatabasePath != "") && (Msr.Setting.DatabasePath != null) )
                {
                    FilePassName = Msr.Setting.DatabasePath + @"\" + Msr.Setting.CurrentDatabaseFileName + ".mfdb";
                }
            }
            else
            {
                FilePassName = FilePath + @"\" + Msr.Setting.CurrentDatabaseFileName + ".mfdb";
            }
            // save file write
            bool rt = DatabaseFileWrite(Msr.Db1, FilePassName, false);
            return rt;
        }

        //新規データベースをセーブ
        public static bool Database_CopySave(String FullPassFname, String DatabaseName)
        {
            // DbClone keeps the new name even if the write fails.
            Msr.DbClone.DatabaseName = DatabaseName;
            bool rt = DatabaseFileWrite(Msr.DbClone, FullPassFname, false);
            return rt;
        }

        //Add Default data
        public static void DatabaseAddDefaultData(ref DatabaseClass d, bool PeopleAddFlag)
        {
            // Respirators and protocols are always added; people only when PeopleAddFlag is set.
            if (PeopleAddFlag)
            {
                DatabaseAddClass.DatabaseAdd_People(ref d);
            }
             
            DatabaseAddClass.DatabaseAdd_Respirator(ref d);
            DatabaseAddClass.DatabaseAdd_Protocol(ref d);
            // The renaming loop walks Msr.DbClone.Protocol_Data, not d; in MakeDemoFile, d is
            // Msr.DbClone itself.
            for (int i = 0; i < Msr.DbClone.Protocol_Data.Count; i++)
            {
                // Names containing "JIS" are replaced by localized resource strings. The tests run
                // in order, so a name containing both "Standard" and "FFP" becomes JIS_Standard,
                // while a JIS name matching none of them keeps its text. The matching is
                // case-sensitive.
                if (Msr.DbClone.Protocol_Data[i].ProtocolName.IndexOf("JIS") != -1)
                {
                    if (Msr.DbClone.Protocol_Data[i].ProtocolName.IndexOf("Standard") != -1)
                    {
                        Msr.DbClone.Protocol_Data[i].ProtocolName = Resources.JIS_Standard;
                    }
                    else if (Msr.DbClone.Protocol_Data[i].ProtocolName.IndexOf("Full/Half") != -1)
                    {
                        Msr.DbClone.Protocol_Data[i].ProtocolName = Resources.JIS_Full_Harf;
                    }
                    else if (Msr.DbClone.Protocol_Data[i].ProtocolName.IndexOf("FFP") != -1)
                    {
                        Msr.DbClone.Protocol_Data[i].ProtocolName = Resources.JIS_FFP;
                    }
                }
            }
        }

        //初期化
        public static void DatabaseAllClear(ref DatabaseClass d)
        {
            // Leaves d as an empty, writable, unnamed database. Each of the six lists must already
            // exist, since they are cleared rather than replaced.
            d.ReadOnly = false;
            d.DatabaseName = "";
            d.People_Data.Clear();
            d.Respirator_Data.Clear();
            d.Protocol_Data.Clear();
            d.FitTest_Data.Clear();
            d.Daily_Data.Clear();
            d.Custom_Data.Clear();

        }

        //サンプルデータベースファイルを作成
        public static bool MakeDemoFile()
        {
            // Replaces any existing clone with a fresh database holding the defaults, people
            // included.
            Msr.DbClone = new DatabaseClass();
            DatabaseSubClass.DatabaseAddDefaultData(ref Msr.DbClone, true);
            Msr.DbClone.DatabaseName = "Demo";
            Newtonsoft.Json.JsonConvert.SerializeObject(Msr.DbClone, Newtonsoft.Json.Formatting.Indented);
            string FilePassName = @"C:\Users\Public\Documents\AccuFit9000\Demo.mfdb";
            if ( (Msr.Setting.DatabasePath != "") && (Msr.Setting.DatabasePath != null) )
            {
                FilePassName = Msr.Setting.DatabasePath + @"\Demo.mfdb";
            }
            else
            {
                // DatabaseFileWrite makes this folder only on a drive DriveInfo lists; where "C:"
                // is a folder under the start folder (Mono), it is made here.
                JsonFileClass.DirPresenceChk(@"C:\Users\Public\Documents\AccuFit9000");
            }
            // An existing demo file is deleted first. If deletion throws, false is returned and
            // nothing is written.
            if (DatabaseSubClass.DatabaseFilePresenceChk(FilePassName) == true)
            {
                try 
                {
                    System.IO.File.Delete(FilePassName);
                }
                catch(Exception)
                {
                    return false;
                }
            }
            // The write uses CopyFlg false, so a custom DatabasePath folder must already exist.
            // With the default path, the folder was prepared above.
            bool rt = DatabaseSubClass.DatabaseFileWrite(Msr.DbClone, FilePassName, false);
            return rt;
        }
        
    }   
}
