/*
 * Builds and caches information about the fonts in the Windows Fonts folder. The folder path comes
 * from SHGetFolderPath, and each .ttf or .ttc file is parsed into OpenTypeFontInfo entries keyed
 * by file path, skipping files that fail. Prepare starts this scan on a background thread, while
 * FontInfos runs it on the calling thread if the cache is still empty. Both check the cache under
 * one lock, so only the first caller to get the lock scans. GetFontInfo then filters the cached
 * list by family name and stores each result per name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Globalization;
using System.ComponentModel;

namespace DalleTro.FontInfo
{
    public class SystemFontInfo
    {
        /// <summary>
        /// Keyed by font file path. A .ttc collection gives several entries in one array. Stays
        /// null until a scan completes.
        /// </summary>
        private static IDictionary<string, OpenTypeFontInfo[]> mSystemFontFiles = null;
        /// <summary>
        /// Filled by GetFontInfo. Empty results are stored too, so a name that was not found is not
        /// searched again.
        /// </summary>
        private static IDictionary<string, OpenTypeFontInfo[]> mSystemFontFamilyNames = null;
        private static object mSystemFontFilesLock = new object();
        private const int CSIDL_FONTS = 0x14;
        private const uint SHGFP_TYPE_CURRENT = 0;
        private const int MAX_PATH = 260;

        [DllImport("shell32.dll", EntryPoint = "SHGetFolderPath")]
        private static extern int SHGetFolderPath(
            IntPtr hwndOwner, int nFolder, IntPtr hToken,
            uint dwFlags, [Out] StringBuilder pszPath);

        public static void Prepare()
        {
            lock (mSystemFontFilesLock)
            {
                // Once the scan has finished, further calls start no thread. A call made before it
                // finishes may start another thread, which then finds the cache filled and does
                // nothing.
                if (mSystemFontFiles == null)
                {
                    ThreadStart start = new ThreadStart(ThreadMain);
                    // A background thread, so a scan that is still running does not keep the
                    // process alive at exit.
                    Thread t = new Thread(start) { IsBackground = true };
                    t.Start();
                }
            }
        }

        public static IList<OpenTypeFontInfo> FontInfos
        {
            get
            {
                List<OpenTypeFontInfo> list = new List<OpenTypeFontInfo>();
                lock (mSystemFontFilesLock)
                {
                    if (mSystemFontFiles == null)
                    {
                        // Runs the scan on this thread when no background scan has filled the
                        // cache. If the background thread holds the lock, this waits for it and
                        // then finds the cache filled.
                        mSystemFontFiles = GetAllSystemFontInfo();
                    }

                    foreach (OpenTypeFontInfo[] infos in mSystemFontFiles.Values)
                    {
                        list.AddRange(infos);
                    }
                }
                // A new list is built on each call, so callers get a snapshot of all entries.
                return list.AsReadOnly();
            }
        }

        public static OpenTypeFontInfo[] GetFontInfo(string familyName)
        {
            if (mSystemFontFamilyNames == null)
            {
                mSystemFontFamilyNames = new Dictionary<string, OpenTypeFontInfo[]>();
            }

            OpenTypeFontInfo[] result;
            if (mSystemFontFamilyNames.ContainsKey(familyName))
            {
                result = mSystemFontFamilyNames[familyName];
            }
            else
            {
                List<OpenTypeFontInfo> list = new List<OpenTypeFontInfo>();
                IList<OpenTypeFontInfo> infoList = FontInfos;
                CultureInfo ci = CultureInfo.InstalledUICulture;
                // The first pass matches only the name recorded for the installed UI culture. If
                // that finds nothing, the second pass accepts the name in any language, and the
                // break adds each font at most once.
                if (list.Count <= 0)
                {
                    foreach (OpenTypeFontInfo info in infoList)
                    {
                        IDictionary<CultureInfo, string> dict = info.FamilyNames;
                        if (dict.ContainsKey(ci) && dict[ci] == familyName)
                        {
                            list.Add(info);
                        }
                    }
                }
                if (list.Count <= 0)
                {
                    foreach (OpenTypeFontInfo info in infoList)
                    {
                        IDictionary<CultureInfo, string> dict = info.FamilyNames;
                        foreach (string name in dict.Values)
                        {
                            if (name == familyName)
                            {
                                list.Add(info);
                                break;
                            }
                        }
                    }
                }
                result = list.ToArray();
                // Results, including empty ones, are stored under the exact familyName, so lookups
                // are case-sensitive and fonts installed later are not seen.
                mSystemFontFamilyNames.Add(familyName, result);
            }
            return result;
        }

        public static OpenTypeFontInfo GetFontInfo(string familyName, bool bold, bool italic)
        {
            OpenTypeFontInfo[] infos = GetFontInfo(familyName);
            OpenTypeFontInfo info = null;
            FontNatureTypes types;
            foreach (OpenTypeFontInfo i in infos)
            {
                types = i.Selection;
                // Returns the first font whose Bold and Italic flags both match exactly, or null
                // if none does. For example, bold true with italic false skips a Bold Italic face.
                bool isBold = (types & FontNatureTypes.Bold) == FontNatureTypes.Bold;
                bool isItalic = (types & FontNatureTypes.Italic) == FontNatureTypes.Italic;
                if (isBold == bold && isItalic == italic)
                {
                    info = i;
                    break;
                }
            }
            return info;
        }

        private static IDictionary<string, OpenTypeFontInfo[]> GetAllSystemFontInfo()
        {
            Dictionary<string, OpenTypeFontInfo[]> dict = new Dictionary<string, OpenTypeFontInfo[]>();
            string folderPath = GetFontsFolderPath();
            string[] files = Directory.GetFiles(folderPath);
            foreach (string path in files)
            {
                try
                {
                    string ext = Path.GetExtension(path);
                    // Extensions are compared without case, so ".TTF" matches. Other files, such
                    // as .otf, are not read.
                    bool isTtf = 0 == string.Compare(ext, ".ttf", true);
                    bool isTtc = 0 == string.Compare(ext, ".ttc", true);
                    if (isTtf || isTtc)
                    {
                        OpenTypeFontInfo[] infos = OpenTypeFontInfo.GetInfo(path, false);
                        // If a file fails to parse, the catch below swallows the error, so that
                        // file is simply missing from the result.
                        dict[path] = infos;
                    }
                }
                catch
                {
                }
            }
            return dict;
        }

        private static string GetFontsFolderPath()
        {
            StringBuilder pszPath = new StringBuilder(MAX_PATH);
            // Asks for the current Fonts folder path into a buffer of MAX_PATH characters.
            int result = SHGetFolderPath(IntPtr.Zero, CSIDL_FONTS, IntPtr.Zero, SHGFP_TYPE_CURRENT, pszPath);

            // A non-zero result raises a Win32Exception. That exception reaches callers of
            // FontInfos, but on the background thread it is swallowed and the cache stays null.
            if (result != 0)
            {
                int lastError = Marshal.GetLastWin32Error();
                throw new Win32Exception(lastError);
            }
            else
            {
                string path = pszPath.ToString();
                return path;
            }
        }

        [STAThread]
        private static void ThreadMain()
        {
            try
            {
                lock (mSystemFontFilesLock)
                {
                    // Checked again under the lock, because FontInfos may have filled the cache
                    // while this thread was starting.
                    if (mSystemFontFiles == null)
                    {
                        mSystemFontFiles = GetAllSystemFontInfo();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
