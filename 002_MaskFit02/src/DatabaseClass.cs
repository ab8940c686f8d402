/*
 * Data contracts for a database file with no logic of their own: DatabaseClass is the root, and
 * its lists hold records for people, respirators, protocols, fit tests, daily checks and custom
 * settings. Each class is marked DataContract, so a data contract serializer writes only the
 * DataMember fields, keyed by field name unless Name overrides it. A serializer walks the whole
 * tree from the root. On load it fills fields directly without running constructors or field
 * initializers, so a key absent from the input leaves its field null, zero or false.
 */
using System;
using System.Collections.Generic;

namespace MaskFit02
{
    /// <summary>
    /// Database file classes
    /// </summary>
    [Serializable()] // enable to this class can be serailized
    [System.Runtime.Serialization.DataContract]
    public class DatabaseClass
    {
        /// <summary>
        /// A note field rather than data: its fixed text is written under the key "*1", which no
        /// other member uses, so the text rides along in the output without clashing with real
        /// values. Deserializing overwrites it with whatever the file holds under that key, or null
        /// if the key is absent.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "*1")]
        public string c1 = "JSONにはコメントを含めることができないため、JSON objectに無関係のキー・値を追加することでコメント代わりに使用できます";


        /// <summary>
        /// Every class here writes a fixed label under "#Type", so each serialized object names its
        /// model type. The key starts with '#', so in an ordinal name sort it comes before the "*"
        /// note keys and every letter-keyed member, because members without an Order are serialized
        /// sorted by name rather than in declaration order.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.Database";


        /// <summary>
        /// Plain DataMember without Name, so the JSON key is the field name itself; renaming the
        /// field changes the file format and stops existing files from filling it.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string DatabaseName;

        /// <summary>
        /// Defaults to false for new objects and for files lacking the key; nothing in these
        /// classes enforces it, so any write protection depends on code that reads this flag.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool ReadOnly;

        /// <summary>
        /// These four note slots start as null, unlike c1, so they appear in the output with a null
        /// value until something assigns text.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "*2")]
        public string c2;

        [System.Runtime.Serialization.DataMember(Name = "*3")]
        public string c3;

        [System.Runtime.Serialization.DataMember(Name = "*4")]
        public string c4;

        [System.Runtime.Serialization.DataMember(Name = "*5")]
        public string c5;

        /// <summary>
        /// The list initializers run only for objects built with new; a deserialized root whose
        /// file omits a list key keeps that field null, so readers should null-check before
        /// enumerating or adding.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<People_Datas> People_Data = new List<People_Datas>();

        [System.Runtime.Serialization.DataMember]
        public List<Respirator_Datas> Respirator_Data = new List<Respirator_Datas>();

        [System.Runtime.Serialization.DataMember]
        public List<Protocol_Datas> Protocol_Data = new List<Protocol_Datas>();

        [System.Runtime.Serialization.DataMember]
        public List<FitTest_Datas> FitTest_Data = new List<FitTest_Datas>();

        [System.Runtime.Serialization.DataMember]
        public List<Daily_Datas>  Daily_Data = new List<Daily_Datas>();

        /// <summary>
        /// Custom_Data is a list even though a Custom_Datas holds one set of settings; the types
        /// here put no limit on how many entries it has, and an empty list serializes as an empty
        /// array.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public List<Custom_Datas> Custom_Data = new List<Custom_Datas>();
    }

    /// <summary>
    /// One person record; FitTest_Datas copies many of these same fields, so each test record
    /// stands alone and does not depend on a People entry later changing.
    /// </summary>
    [Serializable()] // enable to this class can be serailized
    [System.Runtime.Serialization.DataContract]
    public class People_Datas
    {
        [System.Runtime.Serialization.DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.People";

        [System.Runtime.Serialization.DataMember]
        public string FirstName;

        [System.Runtime.Serialization.DataMember]
        public string MiddleName;

        [System.Runtime.Serialization.DataMember]
        public string LastName;

        [System.Runtime.Serialization.DataMember]
        public string Furikana;

        [System.Runtime.Serialization.DataMember]
        public string IdNumber;

        /// <summary>
        /// Stored as free text, not as a reference into Respirator_Data, so nothing here keeps this
        /// value in step with the respirator list.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Respirator;

        [System.Runtime.Serialization.DataMember]
        public string MaskSize;
                
        [System.Runtime.Serialization.DataMember]
        public string Company;

        [System.Runtime.Serialization.DataMember]
        public string Location;

        [System.Runtime.Serialization.DataMember]
        public string PeopleNote;

        /// <summary>
        /// Label and data travel in pairs, numbered one to four; the fixed count means a fifth
        /// custom field needs new members in this class and in FitTest_Datas.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Custom1Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom1Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom2Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom2Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom3Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom3Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom4Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom4Data;

        /// <summary>
        /// Defaults to false, so records from files without this key load as active.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool Inactive;

        /// <summary>
        /// Dates are kept as strings, so the serializer neither parses nor checks them, and sorting
        /// or comparing them depends on the text format chosen by whoever writes them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string DueDate;

        [System.Runtime.Serialization.DataMember]
        public string TestDate;

        [System.Runtime.Serialization.DataMember]
        public bool MedicalClearance;

        /// <summary>
        /// A bool here, while FitTest_Datas has a string field with the same name, so the two
        /// cannot be copied across by name alone.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool Operator;

        /// <summary>
        /// Serialized like every other DataMember, so this int is written to the file and restored
        /// on load rather than kept only in memory.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int LocalTempVal;
    }
    /// <summary>
    /// One daily check record, one per serial number and date as far as its fields go; nothing here
    /// enforces uniqueness, so duplicates are possible in Daily_Data.
    /// </summary>
    [Serializable()] // enable to this class can be serailized
    [System.Runtime.Serialization.DataContract]
    public class Daily_Datas
    {
        /// <summary>
        /// Another note field, keyed "*****Date" so that in the name-sorted output it lands after
        /// "#Type" and ahead of the letter-keyed members, including Date. Its text is documentation
        /// only; no code here applies any date format.
        /// </summary>
        [System.Runtime.Serialization.DataMember(Name = "*****Date")]
        public string c1 = "データベースに保存する場合の日付は常にyyyy-MM-ddに正規化する";

        [System.Runtime.Serialization.DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.Daily";

        [System.Runtime.Serialization.DataMember]
        public string SerialNumber;

        [System.Runtime.Serialization.DataMember]
        public string Date;

        /// <summary>
        /// The measured values are doubles with no range checks; a value missing from the file
        /// deserializes as 0.0, which cannot be told apart from a real reading of zero.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double Particle;

        [System.Runtime.Serialization.DataMember]
        public double Zero;

        [System.Runtime.Serialization.DataMember]
        public double MaximumFitFactor;

        [System.Runtime.Serialization.DataMember]
        public double Ambient;

        [System.Runtime.Serialization.DataMember]
        public double Sample;

        [System.Runtime.Serialization.DataMember]
        public double MinimumFitFactor;

        [System.Runtime.Serialization.DataMember]
        public string DbInfo;

        /// <summary>
        /// Extra string slots with no meaning assigned in these classes; they are written as null
        /// until set.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Future1;

        [System.Runtime.Serialization.DataMember]
        public string Future2;

        [System.Runtime.Serialization.DataMember]
        public bool N95Compliant;

        [System.Runtime.Serialization.DataMember]
        public bool Pass;
    }
    /// <summary>
    /// Holds the choices offered for people records. Companies and Locations are single strings, so
    /// any list format inside them is up to the code that fills them.
    /// </summary>
    [Serializable()] // enable to this class can be serailized
    [System.Runtime.Serialization.DataContract]
    public class Custom_Datas
    {
        [System.Runtime.Serialization.DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.Custom";

        [System.Runtime.Serialization.DataMember]
        public string MaskSize;

        [System.Runtime.Serialization.DataMember]
        public string Companies;

        [System.Runtime.Serialization.DataMember]
        public string Locations;

        [System.Runtime.Serialization.DataMember]
        public string Custom1Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom2Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom3Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom4Label;
    }
    /// <summary>
    /// One completed fit test, flattened into fixed fields: test subject, respirator, protocol
    /// settings, exercise list and results all sit together so the record can be read without other
    /// lists.
    /// </summary>
    [Serializable()] // enable to this class can be serailized
    [System.Runtime.Serialization.DataContract]
    public class FitTest_Datas
    {
        [System.Runtime.Serialization.DataMember(Name = "#Type")]
        public string TypeName = "MaskFit.Models.Database.FitTest";

        [System.Runtime.Serialization.DataMember]
        public string FirstName;

        [System.Runtime.Serialization.DataMember]
        public string MiddleName;

        [System.Runtime.Serialization.DataMember]
        public string LastName;

        [System.Runtime.Serialization.DataMember]
        public string IdNumber;

        [System.Runtime.Serialization.DataMember]
        public string Company;

        [System.Runtime.Serialization.DataMember]
        public string Location;

        [System.Runtime.Serialization.DataMember]
        public string PeopleNote;

        [System.Runtime.Serialization.DataMember]
        public string Custom1Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom1Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom2Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom2Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom3Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom3Data;

        [System.Runtime.Serialization.DataMember]
        public string Custom4Label;

        [System.Runtime.Serialization.DataMember]
        public string Custom4Data;

        [System.Runtime.Serialization.DataMember]
        public string Manufacturer;

        [System.Runtime.Serialization.DataMember]
        public string Model;

        [System.Runtime.Serialization.DataMember]
        public string MaskStyle;

        [System.Runtime.Serialization.DataMember]
        public string Approval;

        /// <summary>
        /// Compared against nothing in these classes; Pass1 to Pass12 and OverallPass are stored
        /// values, not computed here from this level.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double FitFactorPassLevel;

        [System.Runtime.Serialization.DataMember]
        public string Description;

        [System.Runtime.Serialization.DataMember]
        public bool Class;

        [System.Runtime.Serialization.DataMember]
        public string ProtocolName;

        [System.Runtime.Serialization.DataMember]
        public string ProtocolModel;

        /// <summary>
        /// Timing values for the protocol, stored as ints; zero is both the default for missing
        /// keys and a possible real setting.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int AmbientPurge;

        [System.Runtime.Serialization.DataMember]
        public int AmbientSample;

        [System.Runtime.Serialization.DataMember]
        public int MaskPurge;

        /// <summary>
        /// Exercise, sample and exclude flag repeat as numbered triples for slots one to twelve; a
        /// protocol with fewer exercises leaves the unused slots as null, 0 and false, and more
        /// than twelve cannot be stored.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Exercise1;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample1;

        /// <summary>
        /// Exclude flags default to false, so a file that omits them treats every exercise as
        /// included.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool Exclude1;

        [System.Runtime.Serialization.DataMember]
        public string Exercise2;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample2;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude2;

        [System.Runtime.Serialization.DataMember]
        public string Exercise3;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample3;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude3;

        [System.Runtime.Serialization.DataMember]
        public string Exercise4;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample4;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude4;

        [System.Runtime.Serialization.DataMember]
        public string Exercise5;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample5;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude5;

        [System.Runtime.Serialization.DataMember]
        public string Exercise6;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample6;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude6;

        [System.Runtime.Serialization.DataMember]
        public string Exercise7;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample7;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude7;

        [System.Runtime.Serialization.DataMember]
        public string Exercise8;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample8;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude8;

        [System.Runtime.Serialization.DataMember]
        public string Exercise9;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample9;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude9;

        [System.Runtime.Serialization.DataMember]
        public string Exercise10;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample10;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude10;

        [System.Runtime.Serialization.DataMember]
        public string Exercise11;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample11;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude11;

        [System.Runtime.Serialization.DataMember]
        public string Exercise12;

        [System.Runtime.Serialization.DataMember]
        public int MaskSample12;

        [System.Runtime.Serialization.DataMember]
        public bool Exclude12;

        /// <summary>
        /// Stored as plain ints; these classes define no named values for them.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int Period;

        [System.Runtime.Serialization.DataMember]
        public int Algorithm;

        /// <summary>
        /// TestDate and TestTime are separate strings, so building a full timestamp means joining
        /// two texts whose formats are set elsewhere.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string TestDate;

        [System.Runtime.Serialization.DataMember]
        public string TestTime;

        [System.Runtime.Serialization.DataMember]
        public string DueDate;

        [System.Runtime.Serialization.DataMember]
        public string Operator;

        [System.Runtime.Serialization.DataMember]
        public string MaskSize;

        /// <summary>
        /// Fit factor and pass flag repeat per exercise slot, matching the twelve Exercise slots by
        /// number; slot 3 results belong to Exercise3.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double FitFactor1;

        [System.Runtime.Serialization.DataMember]
        public bool Pass1;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor2;

        [System.Runtime.Serialization.DataMember]
        public bool Pass2;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor3;

        [System.Runtime.Serialization.DataMember]
        public bool Pass3;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor4;

        [System.Runtime.Serialization.DataMember]
        public bool Pass4;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor5;

        [System.Runtime.Serialization.DataMember]
        public bool Pass5;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor6;

        [System.Runtime.Serialization.DataMember]
        public bool Pass6;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor7;

        [System.Runtime.Serialization.DataMember]
        public bool Pass7;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor8;

        [System.Runtime.Serialization.DataMember]
        public bool Pass8;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor9;

        [System.Runtime.Serialization.DataMember]
        public bool Pass9;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor10;

        [System.Runtime.Serialization.DataMember]
        public bool Pass10;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor11;

        [System.Runtime.Serialization.DataMember]
        public bool Pass11;

        [System.Runtime.Serialization.DataMember]
        public double FitFactor12;

        [System.Runtime.Serialization.DataMember]
        public bool Pass12;

        /// <summary>
        /// Summary values are stored alongside the per-slot results rather than derived on load, so
        /// editing a FitFactor or Pass value does not update these.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public double AverageAmbient;

        [System.Runtime.Serialization.DataMember]
        public double OverallFitFactor;

        [System.Runtime.Serialization.DataMember]
        public bool OverallPass;

        [System.Runtime.Serialization.DataMember]
        public string SerialNumber;

        /// <summary>
        /// The empty-string initializer applies only to new objects; a record loaded from a file
        /// without a "Note" key gets null here, since deserialization skips initializers.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Note = "";
        
        /// <summary>
        /// Same rule as Note: "" for new records, null for loaded ones whose file predates this
        /// key.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string OperatorCompany = "";
    }
}
