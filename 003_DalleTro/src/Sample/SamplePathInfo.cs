/*
 * Holds one sample entry read from XML: a printer number, a project file path and a graphic
 * directory. Read fills an instance from a SamplePath element. ProjectFile and GraphicDirectory
 * turn the stored strings into usable paths, resolving a leading ".\" against the application base
 * directory. Fields missing from the XML keep their defaults, which are zero for the printer
 * number and empty strings for the paths.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using DalleTro.Files;
using DalleTro.Projects;

namespace DalleTro.Sample
{
    /// <summary>
    /// サンプル（対応するプロジェクトファイル名、対象とする画像ディレクトリ）
    /// </summary>
    public class SamplePathInfo
    {
        #region constants.
        /// <summary>
        /// These are the element names Read looks for. Only the outer element name is public.
        /// </summary>
        public const string TAG_SamplePath = "SamplePath";
        private const string TAG_PrinterNo = "PrinterNo";
        private const string TAG_ProjectFile = "ProjectFile";
        private const string TAG_GraphicDirectory = "GraphicDirectory";
        #endregion

        #region data members.
        private int mPrinterNo;
        private string mProjectFile;
        private string mGraphicDirectory;
        #endregion

        #region constructors.
        /// <summary>
        /// Starting from empty strings lets the path members use IsNullOrEmpty and StartsWith
        /// without null checks when Read finds no matching child.
        /// </summary>
        public SamplePathInfo()
        {
            this.mProjectFile = string.Empty;
            this.mGraphicDirectory = string.Empty;
        }
        #endregion

        #region properties.
        public int PrinterNo
        {
            get
            {
                return this.mPrinterNo;
            }
        }

        public string ProjectFile(Project project, bool isPreset)
        {
            string result;
            // With no project file configured, the result is empty and no extension is added.
            if (string.IsNullOrEmpty(this.mProjectFile))
            {
                result = string.Empty;
            }
            else
            {
                string basePath;
                string relativePath;
                // A path starting with ".\" is taken relative to the application's base directory,
                // so ".\Samples\demo" becomes the base directory joined with "Samples\demo". Any
                // other string is used as written.
                if (this.mProjectFile.StartsWith(".\\", StringComparison.Ordinal)) {
                    basePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                    relativePath = this.mProjectFile.Substring(2);
                    result = Path.Combine(basePath, relativePath);
                }
                else {
                    result = this.mProjectFile;
                }

                string ext = Path.GetExtension(result);

                //VST.KBSにファイル名指定されていた場合のみ拡張子をつけておく
                //こうしておけば、下位バージョンからのサンプル利用などもOKだと思う
                if (string.IsNullOrEmpty(ext))
                {
                    // The extension added depends on isPreset, so a bare name such as "demo"
                    // receives either the preset extension or the normal project extension.
                    result += PathUtils.Default.ProjectExtension(isPreset);
                }
            }

            return result;
        }

        public string GraphicDirectory
        {
            get
            {
                string result;
                // The result is empty whenever no project file is set. Otherwise the graphic
                // directory is resolved with the same ".\" rule as ProjectFile.
                if (string.IsNullOrEmpty(this.mProjectFile))
                {
                    result = string.Empty;
                }
                else
                {
                    if (this.mGraphicDirectory.StartsWith(".\\", StringComparison.Ordinal))
                    {
                        string basePath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                        string relativePath = this.mGraphicDirectory.Substring(2);

                        result = Path.Combine(basePath, relativePath);
                    }
                    else
                    {
                        result = this.mGraphicDirectory;
                    }
                }
                return result;
            }
        }
        #endregion

        #region public methods.
        public static SamplePathInfo Read(XmlReader reader)
        {
            SamplePathInfo result = new SamplePathInfo();

            // If the reader is not on a SamplePath start tag, it moves to the next descendant with
            // that name. If none is found, ReadStartElement then throws.
            if (!reader.IsStartElement(TAG_SamplePath))
            {
                reader.ReadToDescendant(TAG_SamplePath);
            }
            reader.ReadStartElement(TAG_SamplePath);

            // Loops over the children until the matching end tag or the end of input. Each known
            // child is read with a ReadElementContent call, which also moves the reader past that
            // child.
            while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_SamplePath) &&
                !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_PrinterNo:
                            result.mPrinterNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_ProjectFile:
                            result.mProjectFile = reader.ReadElementContentAsString();
                            break;
                        case TAG_GraphicDirectory:
                            result.mGraphicDirectory = reader.ReadElementContentAsString();
                            break;
                        default:
                            // Unknown start tags are stepped over one node at a time.
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    // Text, whitespace and other non-element nodes are likewise stepped over one
                    // node at a time.
                    reader.Read();
                }
            }

            // Consumes the closing SamplePath tag, leaving the reader after this entry.
            reader.ReadEndElement();

            return result;
        }
        #endregion
    }
}
