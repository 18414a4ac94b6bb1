/*
 * Holds GDI stretch mode values 1 to 4 together with their STRETCH_ alias names.
 */
namespace DalleTro.Elements
{
    /// <summary>
    /// StretchBltメソッドの伸長・圧縮の動作モード
    /// </summary>
    public enum StretchBltModes
    {
        /// <summary>フィルタリング時に残す色はバックグランドカラー。</summary>
        BLACKONWHITE = 1,
        /// <summary>フィルタリング時に残す色はソースカラー。</summary>
        WHITEONBLACK = 2,
        COLORONCOLOR = 3,
        HALFTONE = 4,
        /// <summary>
        /// This shares the value 4 with HALFTONE, so converting 4 to a name may return either one.
        /// </summary>
        MAXSTRETCHBLTMODE = 4,

        /// <summary>
        /// The aliases share values with the modes above, so they compare equal to them.
        /// </summary>
        STRETCH_ANDSCANS = BLACKONWHITE,
        STRETCH_ORSCANS = WHITEONBLACK,
        STRETCH_DELETESCANS = COLORONCOLOR,
        STRETCH_HALFTONE = HALFTONE
    }
}
