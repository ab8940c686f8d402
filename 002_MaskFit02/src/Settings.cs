/*
 * Loads, repairs and saves the application's settings as indented JSON. Msr.Setting is the shared
 * in-memory copy that every method reads, fills or replaces. OpenFileRead is the entry point: if
 * the file exists, FileRead parses it, replaces out-of-range or zero values with defaults and
 * rewrites the file when anything changed. Otherwise CreateDefaultData fills Msr.Setting and
 * FileWrite saves it. Password is passed through CryptClass on its way to disk and back, and is
 * put back into its prior form in memory after each write.
 */
namespace MaskFit02
{
    using Newtonsoft.Json;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    public class Settings
    {
        /// <summary>
        /// Writes each default into the existing Msr.Setting object rather than creating a new one,
        /// so Msr.Setting must already be non-null. ReportPrinter and CardPrinter are not touched
        /// and keep whatever they held.
        /// </summary>
        public static void CreateDefaultData()
        {
            Msr.Setting.CurrentDatabaseFileName = "";
            Msr.Setting.ProtocolNo = 0;
            Msr.Setting.Current_NicAdapterName = "";
            Msr.Setting.CurrentIP_PortNo = 9000;
            Msr.Setting.CommunicationKind = CommunicationSetup.EnumCommunicationKind.Serial_USB;
            Msr.Setting.TerminateFittestEarly = true;
            Msr.Setting.AutomaticPrint = false;
            Msr.Setting.PrintCoppies = 1;
            Msr.Setting.Password = "";
            Msr.Setting.UsePassword = false;
            Msr.Setting.LangKind = 0;
            // LangKind becomes 4 only when the culture name is exactly ja-JP; every other culture
            // keeps 0.
            if (CultureInfo.CurrentCulture.Name == "ja-JP")
            {
                Msr.Setting.LangKind = 4;
            }
            Msr.Setting.AutoSaveKind1 = 0;
            // 30000, the same upper bound ValChk_Generator accepts.
            Msr.Setting.HighConcWarningLevel = 30000;
            // Each default lies inside its ValChk_ range, so FileRead leaves a freshly written
            // file unchanged. For example, ZeroCountPassLevel 30 is the top of 1..30, and
            // MaxFFPassLevel 10000 is the lowest value ValChk_MaxFF_PassLevel accepts.
            Msr.Setting.ValidationCheckParameter.MinParticlePassLevel = 1000;
            Msr.Setting.ValidationCheckParameter.ZeroCountPassLevel = 30;
            Msr.Setting.ValidationCheckParameter.MaxFFPassLevel = 10000;
            Msr.Setting.ValidationCheckParameter.MinParticlePassLevel_N95 = 30;
            Msr.Setting.ValidationCheckParameter.ZeroCountPassLevel_N95 = 30;
            Msr.Setting.ValidationCheckParameter.MaxFFPassLevel_N95 = 200;
            Msr.Setting.DatabasePath = "";
            Msr.Setting.GeneratorUse = false;
            // 3000/5000 and 100/500 all fall inside the 100..30000 that ValChk_Generator accepts.
            Msr.Setting.GenaratorON = 3000;
            Msr.Setting.GenaratorOFF = 5000;
            Msr.Setting.GenaratorONN95 = 100;
            Msr.Setting.GenaratorOFFN95 = 500;
            Msr.Setting.GeneratorControl = 0;
            Msr.Setting.Generator_LAN = false;
            Msr.Setting.Generator_WiFi = true;
            Msr.Setting.Generator_IPAddr = "192.168.2.2";
            Msr.Setting.SoundNo_JPN = "_C";
            Msr.Setting.SoundNo_ENG = "_E";
            Msr.Setting.APTime = 4;
            Msr.Setting.ASTime = 3;
            Msr.Setting.MPTime = 11;
            Msr.Setting.MSTime = 6;
            Msr.Setting.PassLevel = 5.0;
            Msr.Setting.SoundON = true;
        }

        /// <summary>
        /// Loads the file into Msr.Setting. If reading or parsing throws, or the file is empty, it
        /// returns at once and Msr.Setting keeps whatever it held before.
        /// </summary>
        public static void FileRead(string FullPassFname)
        {
            SettingClass1 parsed;
            try
            {
                string str = File.ReadAllText(FullPassFname);
                parsed = JsonConvert.DeserializeObject<SettingClass1>(str);
            }
            catch (Exception)
            {
                return;
            }
            // An empty file (e.g. after an interrupted write) parses as null: read as no settings.
            if (parsed == null)
            {
                return;
            }
            // flag records whether any value was repaired below; only then is the file rewritten
            // at the end.
            bool flag = false;
            // A file lacking the ValidationCheckParameter key still gets the object built by the
            // SettingClass1 constructor, holding zeros, so each check fails and substitutes its
            // default. For example, MinParticlePassLevel 0 is below 500 and becomes 1000.
            if (!ValChk_MinAmbientPassLevel(parsed.ValidationCheckParameter.MinParticlePassLevel))
            {
                parsed.ValidationCheckParameter.MinParticlePassLevel = 1000;
                flag = true;
            }
            if (!ValChk_ZeroCountPassLevel(parsed.ValidationCheckParameter.ZeroCountPassLevel))
            {
                parsed.ValidationCheckParameter.ZeroCountPassLevel = 30;
                flag = true;
            }
            if (!ValChk_MaxFF_PassLevel(parsed.ValidationCheckParameter.MaxFFPassLevel))
            {
                parsed.ValidationCheckParameter.MaxFFPassLevel = 10000;
                flag = true;
            }
            if (!ValChk_MinAmbientPassLevel_N95(parsed.ValidationCheckParameter.MinParticlePassLevel_N95))
            {
                parsed.ValidationCheckParameter.MinParticlePassLevel_N95 = 30;
                flag = true;
            }
            if (!ValChk_ZeroCountPassLevel_N95(parsed.ValidationCheckParameter.ZeroCountPassLevel_N95))
            {
                parsed.ValidationCheckParameter.ZeroCountPassLevel_N95 = 30;
                flag = true;
            }
            if (!ValChk_MaxFF_PassLevel_N95(parsed.ValidationCheckParameter.MaxFFPassLevel_N95))
            {
                parsed.ValidationCheckParameter.MaxFFPassLevel_N95 = 200;
                flag = true;
            }
            // The copy is taken after the validation fixes on parsed; the repairs that follow act
            // on Msr.Setting directly.
            Msr.Setting = Msr.ObjectCopy<SettingClass1>(parsed);
            // Password is stored on disk in its CryptClass form and turned back here. Because this
            // sets flag, any file with a non-empty password is rewritten on every load.
            if (Msr.Setting.Password != "")
            {
                Msr.Setting.Password = CryptClass.DecryptString(Msr.Setting.Password, "ENCRYPTION_KEY_PLACEHOLDER");
                flag = true;
            }
            // A zero is read as a value absent from the file, since a missing int key deserializes
            // to 0. For example, a file without GenaratorON gets 3000.
            if (Msr.Setting.GenaratorON == 0)
            {
                Msr.Setting.GenaratorON = 3000;
                flag = true;
            }
            if (Msr.Setting.GenaratorOFF == 0)
            {
                Msr.Setting.GenaratorOFF = 5000;
                flag = true;
            }
            if (Msr.Setting.GenaratorONN95 == 0)
            {
                Msr.Setting.GenaratorONN95 = 100;
                flag = true;
            }
            if (Msr.Setting.GenaratorOFFN95 == 0)
            {
                Msr.Setting.GenaratorOFFN95 = 500;
                flag = true;
            }
            // Ensures at least one of the two generator connection kinds is selected, falling back
            // to WiFi.
            if (!Msr.Setting.Generator_LAN && !Msr.Setting.Generator_WiFi)
            {
                Msr.Setting.Generator_WiFi = true;
                flag = true;
            }
            // Both null and empty count as missing.
            if ((Msr.Setting.Generator_IPAddr == "") || (Msr.Setting.Generator_IPAddr == null))
            {
                Msr.Setting.Generator_IPAddr = "192.168.2.2";
                flag = true;
            }
            if (string.IsNullOrEmpty(Msr.Setting.SoundNo_JPN))
            {
                Msr.Setting.SoundNo_JPN = "_C";
                flag = true;
            }
            if (string.IsNullOrEmpty(Msr.Setting.SoundNo_ENG))
            {
                Msr.Setting.SoundNo_ENG = "_E";
                flag = true;
            }
            if (Msr.Setting.APTime == 0)
            {
                Msr.Setting.APTime = 4;
                flag = true;
            }
            if (Msr.Setting.ASTime == 0)
            {
                Msr.Setting.ASTime = 5;
                flag = true;
            }
            if (Msr.Setting.MPTime == 0)
            {
                Msr.Setting.MPTime = 11;
                flag = true;
            }
            if (Msr.Setting.MSTime == 0)
            {
                Msr.Setting.MSTime = 10;
                flag = true;
            }
            if (Msr.Setting.PassLevel == 0.0)
            {
                Msr.Setting.PassLevel = 5.0;
                flag = true;
            }
            // The rewrite goes to Msr.SettingFullPassFileName, not to FullPassFname, so repairs
            // land there even when a different path was read.
            if (flag)
            {
                FileWrite(Msr.SettingFullPassFileName);
            }
        }

        /// <summary>
        /// Calls JsonFileClass.DirPresenceChk on the file's directory first. It then tests the file
        /// itself, with backslashes turned into the platform's separator, and returns true only if
        /// it exists.
        /// </summary>
        public static bool FilePresenceChk(string FullPassFname)
        {
            JsonFileClass.DirPresenceChk(Path.GetDirectoryName(FullPassFname));
            FileInfo info = new FileInfo(FullPassFname.Replace('\\', Path.DirectorySeparatorChar));
            if (info.Exists)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Swaps Password to its EncryptString form and copies Msr.Setting while it holds that
        /// form, so the JSON carries it. It then restores Password through DecryptString on both
        /// the success and failure paths. Returns false only when File.WriteAllText throws;
        /// exceptions from copying or serializing are not caught here.
        /// </summary>
        public static bool FileWrite(string FullPassFname)
        {
            if (Msr.Setting.Password != "")
            {
                Msr.Setting.Password = CryptClass.EncryptString(Msr.Setting.Password, "ENCRYPTION_KEY_PLACEHOLDER");
            }
            JsonFileClass.DirPresenceChk(Path.GetDirectoryName(FullPassFname));
            SettingClass1 copy = Msr.ObjectCopy<SettingClass1>(Msr.Setting);
            string json = JsonConvert.SerializeObject(copy, Formatting.Indented);
            try
            {
                // Encoding.Unicode writes UTF-16 with a byte-order mark, which File.ReadAllText in
                // FileRead detects when loading.
                File.WriteAllText(FullPassFname, json, Encoding.Unicode);
            }
            catch (Exception)
            {
                Msr.Setting.Password = CryptClass.DecryptString(Msr.Setting.Password, "ENCRYPTION_KEY_PLACEHOLDER");
                return false;
            }
            Msr.Setting.Password = CryptClass.DecryptString(Msr.Setting.Password, "ENCRYPTION_KEY_PLACEHOLDER");
            return true;
        }

        /// <summary>
        /// Saves only when the user picks OK; the bool returned by FileWrite is not passed on.
        /// </summary>
        public static void FileWriteOKCancel(string FullPassFname)
        {
            DialogResult result = MessageBox.Show("設定 保存しますか?", MaskFit02.Properties.Resources.ExitStr2, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (result != DialogResult.OK)
            {
                return;
            }
            FileWrite(FullPassFname);
        }

        /// <summary>
        /// Same flow as FileWriteOKCancel with Yes/No buttons; only Yes saves.
        /// </summary>
        public static void FileWriteYesNo(string FullPassFname)
        {
            DialogResult result = MessageBox.Show("設定 保存しますか?", MaskFit02.Properties.Resources.ExitStr2, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
            if (result != DialogResult.Yes)
            {
                return;
            }
            FileWrite(FullPassFname);
        }

        /// <summary>
        /// When the file exists, FileRead fills Msr.Setting, and a null Password afterwards turns
        /// password use off and saves an empty one. When it does not exist, defaults are created
        /// and written, so the next call finds a file.
        /// </summary>
        public static void OpenFileRead(string FullPassFname)
        {
            if (FilePresenceChk(FullPassFname))
            {
                FileRead(FullPassFname);
                if (Msr.Setting.Password == null)
                {
                    Msr.Setting.UsePassword = false;
                    Msr.Setting.Password = "";
                    FileWrite(FullPassFname);
                }
            }
            else
            {
                CreateDefaultData();
                FileWrite(FullPassFname);
            }
        }

        /// <summary>
        /// Accepts 500 and above with no upper bound; FileRead replaces a failing value with 1000.
        /// </summary>
        public static bool ValChk_MinAmbientPassLevel(int v)
        {
            if (v >= 500)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 1 to 30 inclusive; 0 or 31 fail and FileRead substitutes 30.
        /// </summary>
        public static bool ValChk_ZeroCountPassLevel(int v)
        {
            if ((v >= 1) && (30 >= v))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 10000 and above; failing values become 10000 in FileRead.
        /// </summary>
        public static bool ValChk_MaxFF_PassLevel(int v)
        {
            if (v >= 10000)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 10 and above; failing values become 30 in FileRead.
        /// </summary>
        public static bool ValChk_MinAmbientPassLevel_N95(int v)
        {
            if (v >= 10)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same 1..30 inclusive range as the non-N95 check; failing values become 30.
        /// </summary>
        public static bool ValChk_ZeroCountPassLevel_N95(int v)
        {
            if ((v >= 1) && (30 >= v))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 100 and above; failing values become 200 in FileRead.
        /// </summary>
        public static bool ValChk_MaxFF_PassLevel_N95(int v)
        {
            if (v >= 100)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts 100 to 30000 inclusive, so both bounds pass.
        /// </summary>
        public static bool ValChk_Generator(int v)
        {
            if ((v >= 100) && (30000 >= v))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Json.NET maps each public field by its name. Renaming a field leaves its stored value
        /// unread and the field at its default, which FileRead may then replace.
        /// </summary>
        [Serializable]
        public class SettingClass1
        {
            public string CurrentDatabaseFileName;
            public int ProtocolNo;
            public string Current_NicAdapterName;
            public int CurrentIP_PortNo;
            public CommunicationSetup.EnumCommunicationKind CommunicationKind;
            public bool TerminateFittestEarly;
            public bool AutomaticPrint;
            public int PrintCoppies;
            public string Password;
            public bool UsePassword;
            public int LangKind;
            public int HighConcWarningLevel;
            public int AutoSaveKind1;
            public string ReportPrinter;
            public string CardPrinter;
            public string DatabasePath;
            public bool GeneratorUse;
            public int GenaratorON;
            public int GenaratorOFF;
            public int GenaratorONN95;
            public int GenaratorOFFN95;
            public int GeneratorControl;
            public bool Generator_LAN;
            public bool Generator_WiFi;
            public string Generator_IPAddr;
            public string SoundNo_JPN;
            public string SoundNo_ENG;
            public int APTime;
            public int ASTime;
            public int MPTime;
            public int MSTime;
            public double PassLevel;
            public bool SoundON;
            public Settings.ValidationCheckParameters ValidationCheckParameter;

            /// <summary>
            /// Allocating the nested object here gives both new instances and files without that
            /// key a non-null ValidationCheckParameter for FileRead's checks.
            /// </summary>
            public SettingClass1()
            {
                this.ValidationCheckParameter = new Settings.ValidationCheckParameters();
            }
        }

        /// <summary>
        /// Holds two sets of three limits, plain and _N95, each checked by the matching ValChk_
        /// method when a file is read.
        /// </summary>
        [Serializable]
        public class ValidationCheckParameters
        {
            public int MinParticlePassLevel;
            public int ZeroCountPassLevel;
            public int MaxFFPassLevel;
            public int MinParticlePassLevel_N95;
            public int ZeroCountPassLevel_N95;
            public int MaxFFPassLevel_N95;
        }
    }
}
