/*
 * Loads every file at the top level of a given directory into one static private font collection,
 * replacing any collection from an earlier call; a missing directory leaves it empty.
 */
namespace DalleTro.PrinterInfos
{
    using System.Drawing.Text;
    using System.IO;

    public class PrinterFontCollection
    {
        #region メンバー変数
        private static PrivateFontCollection mFontCollection;
        #endregion

        #region メソッド
        public static void Load(string strPath)
        {
            mFontCollection = new PrivateFontCollection();
            if (!Directory.Exists(strPath))
            {
                return;
            }

            var files = Directory.GetFiles(strPath);
            foreach (var file in files)
            {
                // A file that cannot be added as a font is ignored, and loading continues with the
                // next file.
                try
                {
                    mFontCollection.AddFontFile(file);
                }
                catch (System.Exception)  // (2.1.0)
                {
                    // 何もしない
                }
            }
        }
        #endregion
    }
}
