using System;
using System.Drawing;

namespace MaskFit02
{
    /// <summary>
    /// The four unit channels; ENUM_MAX counts them and CH_NON means "no channel".
    /// </summary>
    public enum UnitEnum
    {
        CH1 = 0,
        CH2,
        CH3,
        CH4,
        ENUM_MAX,
        CH_NON
    }

    /// <summary>
    /// Reply kinds. CommUnit matches the names as line prefixes in this order, and RealTimeData
    /// indexes CommandRecvFlag by the numbers of AF, AF_DATA and AREPORT.
    /// </summary>
    public enum RecvKindEnum
    {
        NONE = 0,
        ER_COMMAND = 1,
        ER_PARAMETER = 2,
        AC,
        AMACRO,
        AN,
        AREALTIME,
        AF = 7,
        AF_DATA = 8,
        BV,
        DATAOTHER,
        H,
        AREPORT = 12,
        MSTOPOK,
        PGT,
        REMOTEOK,
        STATUSOK,
        VALVEOK,
        WSER,
        RECV_END
    }

    public struct RecvKindStruct
    {
        public RecvKindEnum No;
        public string Str;
        public bool RecvFlag;
    }

    /// <summary>
    /// Measurement phases; the numbers are the ones RealTimeData's status texts use.
    /// </summary>
    public enum SeqStatusEnum
    {
        Init = 0,
        AmbientPurge = 1,
        AmbientSample = 2,
        MaskPurge = 3,
        MaskSample = 4,
        ENUM_MAX
    }

    public enum MsrKindEnum
    {
        CHECK_NON,
        REALTIME_CHECK,
        Defeat
    }

    public enum PrintStyleKindEnum
    {
        Normal,
        Next_Due,
        Past_Due,
        Test_Card,
        Test_Report
    }

    [Flags]
    public enum ActionModeBitEnum
    {
    }

    public enum EnumEditKind
    {
        CREATE,
        EDIT
    }

    /// <summary>
    /// One printed item of PrintPmp.PrtList: text, position in millimetres and style.
    /// </summary>
    [Serializable]
    public class PrintStruct
    {
        public string PrintStr;
        public float PosX;
        public float PosY;
        public Color ForeColor;
        public string Font;
        public float FontSize;
        public bool Underline;
        public bool Bold;
        public bool Diagonal;
        public int TextAlign;
        public float StringLengthLimit;
        public bool AfterFooterLine;
        public bool AfterNewPage;
    }

    /// <summary>
    /// The values of Setting.LangKind.
    /// </summary>
    public static class Language
    {
        public const int English = 0;
        public const int Spain = 1;
        public const int France = 2;
        public const int Portugal = 3;
        public const int Japanese = 4;
        public const int SCHINESE = 5;
        public const int TCHINESE = 6;
        public const int KorVersion = 7;
    }
}
