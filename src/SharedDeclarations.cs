/*
 * Enumerations shared across the program: document kinds, declaration and file-kind codes, a
 * two-value mode and message severity.
 */
using System.Windows.Forms;

namespace eDeklaracjeKlasyka
{
    /// <summary>
    /// Config stores this as its integer value, so the numbers must stay fixed.
    /// </summary>
    public enum TypDokumentow
    {
        Deklaracje = 0,
        PlikiJPK = 1
    }

    public enum TypDeklaracji
    {
        Brak = 0,
        PIT4RK = 1,
        PIT4RP = 2,
        PIT8AR = 3,
        PIT11 = 4,
        PIT40 = 5,
        IFT1 = 6,
        IFT1R = 7,
        VAT7 = 19,
        VAT7K = 20,
        VAT7D = 21,
        VATUE = 22,
        VATUE_A = 23,
        VATUE_B = 24,
        VATUE_C = 25,
        VAT27 = 26,
        VAT27K = 27
    }

    public enum TypJPK
    {
        Brak = 0,
        JPK_KR = 1,
        JPK_FA = 2,
        JPK_MAG = 3,
        JPK_VAT = 4,
        JPK_WB = 5
    }

    /// <summary>
    /// Starts at 1, so default(Tryb), which is 0, is not a named member.
    /// </summary>
    public enum Tryb
    {
        deklaracje = 1,
        jpk = 2
    }

    /// <summary>
    /// Utils maps these to display colours, and AddLogEntry ranks Error above Warning when
    /// colouring a parent node.
    /// </summary>
    public enum InfoType
    {
        Info = 0, Warning = 1, Error = 2
    }
}
