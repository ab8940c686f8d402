/*
 * Seeds a DatabaseClass with built-in sample data: two people, four respirators and eighteen
 * fit-test protocols, each list filled by its own method. Each filling method clears its target
 * list before appending, so calling it again replaces that list instead of growing it. The methods
 * share no state beyond the DatabaseClass passed in, so they can be called in any order or on
 * their own. Person text follows Msr.Setting.LangKind at the moment of the call, and protocol
 * exercise names are read from Properties.Resources. Respirator descriptions are built by
 * MakeRespiratorDescription once a record's other fields are set.
 */
using System;

namespace MaskFit02
{
    /// <summary>
    /// Holds only static methods and no fields, so nothing carries over between calls except what
    /// is written into the DatabaseClass argument.
    /// </summary>
    public class DatabaseAddClass
    {
        /// <summary>
        /// Rebuilds People_Data with exactly two sample people. Each record first gets English
        /// defaults, and a language check then overrides some of them. Any LangKind other than
        /// Japanese, SCHINESE, TCHINESE or KorVersion keeps the English values. The method only
        /// changes the list reached through d and never assigns d itself.
        /// </summary>
        public static void DatabaseAdd_People(ref DatabaseClass d)
        {

            // Clearing first keeps the result at exactly two entries even when the method runs
            // more than once, for example after a language change.
            d.People_Data.Clear();
            // The same variable is reused for both records, and it is given a new instance before
            // each one is filled.
            People_Datas pd;


            // Every field of the record is assigned below, including the empty ones, so nothing is
            // left to the type's own defaults.
            pd = new People_Datas();
            pd.FirstName = "John";
            pd.MiddleName = "";
            pd.LastName = "Doe";
            pd.Furikana = "";
            // The name override is one if/else-if chain, so at most one language branch runs. With
            // LangKind Japanese, first, last and kana name are all replaced. Both Chinese kinds
            // share one branch, and Korean is a third branch. Any other value skips the chain and
            // keeps the English name set just above.
            if (Msr.Setting.LangKind == Language.Japanese) {
                pd.FirstName = "太郎";
                pd.MiddleName = "";
                pd.LastName = "佐藤";
                pd.Furikana = "さとうたろう";
            } else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE) {
                pd.FirstName = "梓萌";
                pd.MiddleName = "";
                pd.LastName = "吴";
            } else if (Msr.Setting.LangKind == Language.KorVersion) {
                pd.FirstName = "길동";
                pd.MiddleName = "";
                pd.LastName = "홍";
            }
            // The two sample records use different IdNumber values, which keeps them apart in any
            // lookup keyed on this field.
            pd.IdNumber = "1357";
            pd.Respirator = "";
            pd.MaskSize = "";
            // Company is chosen by a second chain with the same four conditions as the name chain.
            // The language checks are repeated rather than merged, so a new language must be added
            // to every chain to be localised consistently.
            pd.Company = "Sample Works";
            if (Msr.Setting.LangKind == Language.Japanese) {
                pd.Company = "サンプル商事";
            } else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE) {
                pd.Company = "有限公司";
            } else if (Msr.Setting.LangKind == Language.KorVersion) {
                pd.Company = "주식회사";
            }
            pd.Location = "";
            pd.Custom1Data = "";
            pd.Custom2Data = "";
            pd.Custom3Data = "";
            pd.Custom4Data = "";
            // The note is localised by a third chain. The Chinese branch sets it to an empty
            // string, so Chinese users see no note, while English, Japanese and Korean users see a
            // note in their language.
            pd.PeopleNote = "Wears glasses";
            if (Msr.Setting.LangKind == Language.Japanese) {
                pd.PeopleNote = "眼鏡着用";
            } else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE) {
                pd.PeopleNote = "";
            } else if (Msr.Setting.LangKind == Language.KorVersion) {
                pd.PeopleNote = "안경을 쓴다";
            }
            // Custom labels and custom data are all empty for both sample people.
            pd.Custom1Label = "";
            pd.Custom2Label = "";
            pd.Custom3Label = "";
            pd.Custom4Label = "";
            // Dates are kept as text in year-month-day order. In this record the due date falls
            // two years after the test date.
            pd.DueDate = "2019-06-02";
            pd.TestDate = "2017-06-02";
            // The first person is cleared medically and the second is not, which gives the sample
            // data both states of this flag.
            pd.MedicalClearance = true;

            // The record is added only after every field, including the language-dependent ones,
            // has been set.
            d.People_Data.Add(pd);

            // The second sample person starts here. It follows the same pattern, but it has an
            // English middle name that every language branch replaces with an empty string.
            pd = new People_Datas();
            pd.FirstName = "Linda";
            pd.MiddleName = "M.";
            pd.LastName = "Smith";
            pd.Furikana = "";
            // The same three-way language split as the first person decides first, middle and last
            // name. Furikana is filled only for Japanese.
            if (Msr.Setting.LangKind == Language.Japanese) {
                pd.FirstName = "花子";
                pd.MiddleName = "";
                pd.LastName = "鈴木";
                pd.Furikana = "すずきはなこ";
            } else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE) {
                pd.FirstName = "浩宇";
                pd.MiddleName = "";
                pd.LastName = "王";
            } else if (Msr.Setting.LangKind == Language.KorVersion) {
                pd.FirstName = "영숙";
                pd.MiddleName = "";
                pd.LastName = "김";
            }
            pd.IdNumber = "2468";
            pd.Respirator = "";
            pd.MaskSize = "";
            // The company is localised the same way as for the first person, so both samples
            // belong to the same company in every language.
            pd.Company = "Sample Works";
            if (Msr.Setting.LangKind == Language.Japanese) {
                pd.Company = "サンプル商事";
            } else if (Msr.Setting.LangKind == Language.SCHINESE || Msr.Setting.LangKind == Language.TCHINESE) {
                pd.Company = "有限公司";
            } else if (Msr.Setting.LangKind == Language.KorVersion) {
                pd.Company = "주식회사";
            }
            pd.Location = "";
            pd.Custom1Data = "";
            pd.Custom2Data = "";
            pd.Custom3Data = "";
            pd.Custom4Data = "";
            // No language chain follows this assignment, so the second person has an empty note in
            // every language.
            pd.PeopleNote = "";
            pd.Custom1Label = "";
            pd.Custom2Label = "";
            pd.Custom3Label = "";
            pd.Custom4Label = "";
            // Both dates are left empty, so this sample has no recorded test and no due date,
            // unlike the first person.
            pd.DueDate = "";
            pd.TestDate = "";
            pd.MedicalClearance = false;

            // After this add, People_Data holds exactly two records in fixed order: the person
            // with the notes first, the one without dates second.
            d.People_Data.Add(pd);

        }

        /// <summary>
        /// Rebuilds Respirator_Data with four sample respirators. For each record the Description
        /// is computed last, because MakeRespiratorDescription reads Manufacturer, Model and
        /// MaskStyle. Computing it earlier would give a string made from unset fields.
        /// </summary>
        public static void DatabaseAdd_Respirator(ref DatabaseClass d)
        {
            // Clearing first keeps the list at exactly four entries after any number of calls.
            d.Respirator_Data.Clear();
            Respirator_Datas rd;


            // Each respirator starts from a new instance, and every field is then assigned
            // explicitly.
            rd = new Respirator_Datas();
            // Every respirator record carries this same TypeName text. Each protocol record carries a
            // matching one with Protocol in place of Respirator.
            rd.TypeName = "MaskFit.Models.Database.Respirator";
            rd.Manufacturer = "3M";
            rd.Model = "8210";
            rd.MaskStyle = "DISPOSABLE";
            rd.Approval = "";
            // Three of the four respirators use a pass level of 100. Only the full-face model at
            // the third entry uses 500.
            rd.FitFactorPassLevel = 100;
            rd.DbInfo = "";
            // AutoDescription is false only for this first respirator. Its Description is still
            // generated below, because this method stores the flag but never reads it.
            rd.AutoDescription = false;
            rd.Future2 = "";
            // Class is false for the first three respirators and true only for the fourth.
            rd.Class = false;
            // For this record the description becomes the manufacturer, model and mask style
            // joined by single spaces, for example "3M 8210 DISPOSABLE".
            rd.Description = MakeRespiratorDescription(rd);

            // The record is added only after its description has been derived.
            d.Respirator_Data.Add(rd);

            // The second respirator uses the same manufacturer as the third but a different model
            // and mask style, so their descriptions still differ.
            rd = new Respirator_Datas();
            rd.TypeName = "MaskFit.Models.Database.Respirator";
            rd.Manufacturer = "MSA";
            rd.Model = "COMFO II";
            rd.MaskStyle = "HALF MASK";
            rd.Approval = "";
            rd.FitFactorPassLevel = 100;
            rd.DbInfo = "";
            rd.AutoDescription = true;
            rd.Future2 = "";
            rd.Class = false;
            rd.Description = MakeRespiratorDescription(rd);

            d.Respirator_Data.Add(rd);

            // The third respirator is the only one with a non-empty Approval, and the only one
            // with a pass level of 500.
            rd = new Respirator_Datas();
            rd.TypeName = "MaskFit.Models.Database.Respirator";
            rd.Manufacturer = "MSA";
            rd.Model = "ULTRA ELITE";
            rd.MaskStyle = "FULL FACE";
            // Approval is not part of the generated description, so this value does not appear in
            // the description text.
            rd.Approval = "Approval";
            rd.FitFactorPassLevel = 500;
            rd.DbInfo = "";
            rd.AutoDescription = true;
            rd.Future2 = "";
            rd.Class = false;
            rd.Description = MakeRespiratorDescription(rd);

            d.Respirator_Data.Add(rd);


            // The fourth respirator has MaskStyle "N95 MASK" and is the only one with Class set to
            // true.
            rd = new Respirator_Datas();
            rd.TypeName = "MaskFit.Models.Database.Respirator";
            rd.Manufacturer = "3M";
            rd.Model = "1870+";
            rd.MaskStyle = "N95 MASK";
            rd.Approval = "";
            rd.FitFactorPassLevel = 100;
            rd.DbInfo = "";
            rd.AutoDescription = true;
            rd.Future2 = "";
            rd.Class = true;
            rd.Description = MakeRespiratorDescription(rd);
            // After this add, Respirator_Data holds the four entries in the order they were
            // written here.
            d.Respirator_Data.Add(rd);

        }

        /// <summary>
        /// Builds a display string by joining Manufacturer, Model and MaskStyle with one space
        /// between each, in that fixed order. No other fields are used. Example: Manufacturer
        /// "MSA", Model "COMFO II" and MaskStyle "HALF MASK" give "MSA COMFO II HALF MASK". An
        /// empty or null field still leaves its separating spaces, so an empty Model gives "MSA
        /// HALF MASK" with two spaces, because C# string concatenation treats null as empty.
        /// </summary>
        public static string MakeRespiratorDescription(Respirator_Datas p)
        {
            // The result starts from Manufacturer and grows by appending, so the output order
            // matches the order of these statements.
            string s_out = p.Manufacturer;

            s_out += " ";
            s_out += p.Model;
            s_out += " ";
            s_out += p.MaskStyle;
            return s_out;
        }

    /// <summary>
    /// Rebuilds Protocol_Data with eighteen protocols in a fixed order. Each protocol has twelve
    /// numbered exercise slots, each with a name, a MaskSample value and an Exclude flag. In every
    /// record the used slots run from slot 1 without gaps. Unused slots get an empty name and a
    /// MaskSample of 0. Model, AmbientSample and MaskPurge are the same in all eighteen records.
    /// AmbientPurge, Period, EndOnExFitFactorFail and Algorithm vary, as noted at each record.
    /// </summary>
    public static void DatabaseAdd_Protocol(ref DatabaseClass d)
        {
            // Clearing first keeps the list at exactly eighteen entries after repeated calls.
            d.Protocol_Data.Clear();
            Protocol_Datas p;


            // The first protocol uses seven exercises of 10 each. Normal breathing is both the
            // first and the last exercise.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "ANSI/AIHA Z80.10-2001";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            // Exercise names are taken from Properties.Resources, so the stored text is whatever
            // the resource string holds when this method runs, not a fixed literal.
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALK_OUT_LOUD;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 10;
            p.Exclude6= false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            // Slots 8 to 12 are unused here: empty name, zero sample, not excluded.
            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            // Period is 12 for every protocol in this file except the two CSA records, which use
            // 24.
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            // Algorithm is 0 here. It is 1 only for the six four-exercise protocols whose names
            // contain "Fast".
            p.Algorithm = 0;

            // The record is appended after all twelve slots and the trailing settings are set.
            d.Protocol_Data.Add(p);

            // The N95 variant keeps the first protocol's exercise list and settings but raises
            // every MaskSample from 10 to 40.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "ANSI/AIHA Z80.10-2001(N95)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 40;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 40;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 40;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 40;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALK_OUT_LOUD;
            p.MaskSample5 = 40;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 40;
            p.Exclude6 = false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 40;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            // The four Z88.10-2010 records, A through D, share slots 1 to 6. They put bending over
            // in slot 5 and talking in slot 6, the reverse of the Z80.10 order. Only slot 7
            // differs: jogging in place for A, stepping for B, grimace with normal breathing for
            // C, and vigorous head shake for D.
            p.ProtocolName = "ANSI/AIHA Z88.10-2010(A)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample6 = 10;
            p.Exclude6 = false;

            // This record uses the EXERCISE_JOG_IN_PLACE resource, which is a different key from
            // EXER_JOGGING_IN_PLACE used by the fast protocols further down.
            p.Exercise7 = Properties.Resources.EXERCISE_JOG_IN_PLACE;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "ANSI/AIHA Z88.10-2010(B)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample6 = 10;
            p.Exclude6 = false;

            // This record differs from record A only in this seventh exercise.
            p.Exercise7 = Properties.Resources.EXERCISE_STEPPING;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "ANSI/AIHA Z88.10-2010(C)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample6 = 10;
            p.Exclude6 = false;

            // This record differs from records A and B only in this seventh exercise.
            p.Exercise7 = Properties.Resources.EXERCISE_GRIMACE_NORMAL_REATHING;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "ANSI/AIHA Z88.10-2010(D)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample6 = 10;
            p.Exclude6 = false;

            // This record differs from records A, B and C only in this seventh exercise.
            p.Exercise7 = Properties.Resources.EXERCISE_VIGOROUS_HEAD_SHAKE;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            // The CSA record has the same exercise order as the first Z80.10 record. Slots 3 and 4
            // use the TURN_HEAD and NOD_HEAD resource keys instead of the HEAD_SIDE_TO_SIDE and
            // HEAD_UP_AND_DOWN keys.
            p.ProtocolName = "CSA Z94.4-2018";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 10;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 10;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_TURN_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 10;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_NOD_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 10;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALK_OUT_LOUD;
            p.MaskSample5 = 10;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 10;
            p.Exclude6 = false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 10;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            // 24 here instead of the 12 used by most protocols. Only the two CSA records use this
            // value.
            p.Period = 24;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            // The CSA N95 variant copies the CSA record, including Period 24, with every
            // MaskSample raised from 10 to 40.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "CSA Z94.4-2018(N95)";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 40;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 40;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_TURN_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 40;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_NOD_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 40;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALK_OUT_LOUD;
            p.MaskSample5 = 40;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 40;
            p.Exclude6 = false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 40;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 24;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            // INDG 479 uses the Z80.10 exercise order with 60 for every used slot.
            p.ProtocolName = "INDG 479";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 60;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 60;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 60;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 60;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALK_OUT_LOUD;
            p.MaskSample5 = 60;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 60;
            p.Exclude6 = false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 60;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            // This is the only protocol in the list with EndOnExFitFactorFail set to true.
            p.EndOnExFitFactorFail = true;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            // This first fast protocol has only four exercises of 30 each: bending over, jogging,
            // head side to side and head up and down. Slots 5 to 12 are left empty.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "OSHA Fast Full/Half 2019";
            p.Model = "1234";
            // AmbientPurge is 7 for the OSHA fast and KOSHA fast records, and 4 for every other
            // record, including the JIS fast ones.
            p.AmbientPurge = 7;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXER_JOGGING_IN_PLACE;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            // Algorithm 1 marks this record as one of the six fast protocols.
            p.Algorithm = 1;

            d.Protocol_Data.Add(p);

            // This record is the same as the previous one except that slot 2 is talking instead of
            // jogging in place. The JIS and KOSHA FFP and FFR records follow the same pattern.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "OSHA Fast FFP 2019";
            p.Model = "1234";
            p.AmbientPurge = 7;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 1;

            d.Protocol_Data.Add(p);

            // This protocol uses eight exercises, more than any other record, so slot 8 is filled
            // here.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "OSHA 29CFR1910.134";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 40;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 40;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 40;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 40;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample5 = 40;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_GRIMACE;
            // Grimace has a MaskSample of 15 instead of 40 for the other slots.
            p.MaskSample6 = 15;
            // This is the only exercise slot in the whole file with Exclude set to true.
            p.Exclude6 = true;

            p.Exercise7 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample7 = 40;
            p.Exclude7 = false;

            p.Exercise8 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample8 = 40;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            // The JIS fast Full/Half record has the same four exercises and sample values as the
            // OSHA fast Full/Half record, but AmbientPurge is 4 instead of 7.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "JIS T 8150:2021 Fast Full/Half";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXER_JOGGING_IN_PLACE;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 1;

            d.Protocol_Data.Add(p);

            // The JIS fast FFP record mirrors the OSHA fast FFP record, with talking in slot 2,
            // and also uses AmbientPurge 4.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "JIS T 8150:2021 Fast FFP";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 1;

            d.Protocol_Data.Add(p);

            // JIS Standard uses seven exercises of 60. Slot 5 is plain talking rather than the
            // talk-out-loud resource used by INDG 479.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "JIS T 8150:2021 Standard";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 60;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 60;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 60;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 60;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample5 = 60;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample6 = 60;
            p.Exclude6 = false;

            p.Exercise7 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample7 = 60;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            // The GB record has six exercises of 60 and ends with normal breathing in slot 6,
            // leaving slots 7 to 12 empty.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            // The slash in this name is a full-width character, not the ASCII '/'. Code that finds
            // a protocol by exact name must use the same character.
            p.ProtocolName = "GB／T2428-1998";
            p.Model = "1234";
            p.AmbientPurge = 4;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample1 = 60;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_DEEP_BREATHING;
            p.MaskSample2 = 60;
            p.Exclude2 = false;

            // Slots 3 and 4 use the _GB variants of the head-movement resources, so their text can
            // differ from the plain HEAD_SIDE_TO_SIDE and HEAD_UP_AND_DOWN strings.
            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE_GB;
            p.MaskSample3 = 60;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN_GB;
            p.MaskSample4 = 60;
            p.Exclude4 = false;

            p.Exercise5 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample5 = 60;
            p.Exclude5 = false;

            p.Exercise6 = Properties.Resources.EXERCISE_NORMAL_BREATHING;
            p.MaskSample6 = 60;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 0;

            d.Protocol_Data.Add(p);

            // The first KOSHA fast record matches the OSHA fast Full/Half record in exercises,
            // samples, AmbientPurge 7 and Algorithm 1. Only the name differs.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "KOSHA H-82-2020 Fast‐Half/Full";
            p.Model = "1234";
            p.AmbientPurge = 7;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXER_JOGGING_IN_PLACE;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 1;

            d.Protocol_Data.Add(p);

            // The second KOSHA fast record matches the OSHA fast FFP record, with talking in slot
            // 2.
            p = new Protocol_Datas();
            p.TypeName = "MaskFit.Models.Database.Protocol";
            p.ProtocolName = "KOSHA H-82-2020 Fast-FFR";
            p.Model = "1234";
            p.AmbientPurge = 7;
            p.AmbientSample = 5;
            p.MaskPurge = 11;
            p.Exercise1 = Properties.Resources.EXERCISE_BENDING_OVER;
            p.MaskSample1 = 30;
            p.Exclude1 = false;

            p.Exercise2 = Properties.Resources.EXERCISE_TALKING;
            p.MaskSample2 = 30;
            p.Exclude2 = false;

            p.Exercise3 = Properties.Resources.EXERCISE_HEAD_SIDE_TO_SIDE;
            p.MaskSample3 = 30;
            p.Exclude3 = false;

            p.Exercise4 = Properties.Resources.EXERCISE_HEAD_UP_AND_DOWN;
            p.MaskSample4 = 30;
            p.Exclude4 = false;

            p.Exercise5 = "";
            p.MaskSample5 = 0;
            p.Exclude5 = false;

            p.Exercise6 = "";
            p.MaskSample6 = 0;
            p.Exclude6 = false;

            p.Exercise7 = "";
            p.MaskSample7 = 0;
            p.Exclude7 = false;


            p.Exercise8 = "";
            p.MaskSample8 = 0;
            p.Exclude8 = false;

            p.Exercise9 = "";
            p.MaskSample9 = 0;
            p.Exclude9 = false;

            p.Exercise10 = "";
            p.MaskSample10 = 0;
            p.Exclude10 = false;

            p.Exercise11 = "";
            p.MaskSample11 = 0;
            p.Exclude11 = false;

            p.Exercise12 = "";
            p.MaskSample12 = 0;
            p.Exclude12 = false;
            p.Period = 12;
            p.EndOnExFitFactorFail = false;
            p.Algorithm = 1;

            // This final add leaves Protocol_Data with eighteen records in the order written, so a
            // protocol's list index follows from its position in this method.
            d.Protocol_Data.Add(p);

        }

    }
}
