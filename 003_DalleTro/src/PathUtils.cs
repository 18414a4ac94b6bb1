/*
 * Maps a tool type and edition to the file extensions that tool writes and reads, and sorts file
 * names into categories by extension. An instance holds only that pair. Each XxxExtension method
 * switches on it to produce one extension, and each ReadableXxx property gathers the extensions
 * the tool accepts, adding other tools' extensions for ELabeDesigner. GetReadableFileType walks
 * those lists in a fixed order to turn a name into a FileTypes value, and GetInstanceForProject
 * goes the other way, picking the tool whose extensions match a project's file. Static helpers
 * strip numbered name prefixes, make paths relative, append the chosen filter's extension to
 * save-dialog names and check path length.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;

using DalleTro.Language;

namespace DalleTro
{
    /// <summary>
    /// The tool type and edition are set only in the constructor, and every instance method derives
    /// its answer from them. Several methods create short-lived instances of other tool and edition
    /// pairs just to ask for those tools' extensions.
    /// </summary>
    public class PathUtils
    {
        #region Constant
        /// <summary>
        /// Relative subfolder names for the kinds of content. No method of this class combines them
        /// into paths. They are public static fields rather than const, so they hold one value per
        /// process that every caller sees.
        /// </summary>
        public static string PresetFolder = "Presets";
        public static string TableFolder = "Tables";
        public static string GraphicFolder = "Graphics";
        public static string ExCharFolder = "ExChars";
        public static string FirmwareFolder = "Firmware";
        public static string CommandFolder = "SD";
        public static string InternalFolder = "Internals";
        public static string ExpandedParameterFolder = "ExpandedParameter";

        /// <summary>
        /// Categories that GetReadableFileType can report. Unknown is its starting value and also
        /// its answer when no extension list matches.
        /// </summary>
        public enum FileTypes
        {
            Unknown,

            ProjectArchive,
            Project,
            PresetTable,
            Template,
            Layout,
            Preset,
            StringTable,
            GraphicTable,
            Graphic,
            ExChar,

            FormatArchive,

            Csv,
        }
        #endregion

        #region Private member
        /// <summary>
        /// Selects the branch of every extension switch. A value outside the listed tools falls to
        /// each switch's default, which returns the SylaRio extension (or ".spfmtz" for format
        /// archives).
        /// </summary>
        private ToolTypes mToolType;
        /// <summary>
        /// Read only in the FITool branches, where Standard and Professional get different
        /// extensions, and ignored for every other tool.
        /// </summary>
        private Editions mEdition;
        #endregion

        #region Constructor
        /// <summary>
        /// No validation is done: any enum value is accepted, and unlisted ones simply fall to the
        /// default branches of the switches.
        /// </summary>
        public PathUtils(ToolTypes toolType, Editions edition)
        {
            this.mToolType = toolType;
            this.mEdition = edition;
        }
        #endregion

        #region Property
        public ToolTypes ToolType
        {
            get { return this.mToolType; }
        }


        public Editions Edition
        {
            get { return this.mEdition; }
        }
        #endregion

        #region Static method
        /// <summary>
        /// Builds a fresh instance from LibraryConfiguration.Default on every access instead of
        /// caching one, so each call sees the configuration's current tool type and edition.
        /// </summary>
        public static PathUtils Default
        {
            get
            {
                LibraryConfiguration config = LibraryConfiguration.Default;
                PathUtils result = new PathUtils(config.ToolType, config.Edition);
                return result;
            }
        }


        /// <summary>
        /// Get PathUtils instance for the project item.
        /// </summary>
        /// <param name="project"></param>
        /// <returns></returns>
        public static PathUtils GetInstanceForProject(DalleTro.Projects.Project project)
        {
            // Create list for the supported PrathUtils.
            List<PathUtils> availablePathUtils = new List<PathUtils>();
            // The six tool and edition pairs a project can be matched against. Their extensions
            // differ in the two letters after the dot (.skproj, .sfproj, .pfproj, .stproj,
            // .spproj, .seproj/.peproj), so at most one entry matches a given file.
            availablePathUtils.Add(new PathUtils(ToolTypes.SylaRio, Editions.Standard));
            availablePathUtils.Add(new PathUtils(ToolTypes.FITool, Editions.Standard));
            availablePathUtils.Add(new PathUtils(ToolTypes.FITool, Editions.Professional));
            availablePathUtils.Add(new PathUtils(ToolTypes.BarlabeTempoTool, Editions.Standard));
            availablePathUtils.Add(new PathUtils(ToolTypes.SmaPriDesigner, Editions.Standard));
            availablePathUtils.Add(new PathUtils(ToolTypes.ELabeDesigner, Editions.Standard));

            PathUtils result = null;
            // An unsaved project is recognised by the extension of the item file it came from,
            // tested against item kinds such as templates, layouts and tables rather than against
            // project extensions.
            if (project is DalleTro.Projects.ProjectNoSave)
            {
                string fileName = ((DalleTro.Projects.ProjectNoSave)project).ItemFilePath;

                // The loop does not stop at a match. Because the extensions don't overlap, this
                // only costs the remaining checks; if two entries ever matched, the later one in
                // the list would win.
                foreach (PathUtils pathUtil in availablePathUtils)
                {
                    bool contains = IsProjectItemFileContains(fileName, pathUtil);
                    if (contains)
                    {
                        result = pathUtil;
                    }
                }
            }
            else
            {
                // A saved project is matched on its own extension, plain or archive, in either
                // preset form. Example: FilePath "a.pfproz" matches only the FITool Professional
                // entry.
                string filePath = project.FilePath;

                foreach (PathUtils pathUtil in availablePathUtils)
                {
                    bool contains = IsProjectFileContains(filePath, pathUtil);
                    if (contains)
                    {
                        result = pathUtil;
                    }
                }
            }
            // A file that matches none of the six pairs, for example one with no extension, falls
            // back to the configured tool.
            if (result == null)
            {
                result = PathUtils.Default;
            }
            return result;
        }
        #endregion

        #region Method
        /// <summary>
        /// Every XxxExtension method below has this shape: one extension per tool, FITool split by
        /// edition with isPreset ignored, ELabeDesigner split by isPreset, and any other tool value
        /// mapped to the SylaRio extension. Example: FITool Professional gives ".pfproz" whether
        /// isPreset is true or false.
        /// </summary>
        public string ProjectArchiveExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skproz";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfproz";
                            break;
                        case Editions.Professional:
                            result = ".pfproz";
                            break;
                        // Reached only by an Editions value other than Standard and Professional,
                        // which is treated as Standard.
                        default:
                            result = ".sfproz";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stproz";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spproz";
                    break;
                case ToolTypes.ELabeDesigner:
                    // ELabeDesigner is the only tool here whose result depends on isPreset. The
                    // preset form starts with ".p" and the standard one with ".s", and
                    // GetFilteringExtension relies on that letter.
                    if (isPreset)
                    {
                        result = ".peproz";
                    }
                    else
                    {
                        result = ".seproz";
                    }
                    break;
                // Unrecognised tool values reuse the SylaRio extension, so this method never
                // returns null or an empty string.
                default:
                    result = ".skproz";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists the project archive extensions this tool may open, with its own standard form
        /// first. Every tool except ELabeDesigner gets a single entry.
        /// </summary>
        public string[] ReadableProjectArchiveExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.ProjectArchiveExtension(false));
                // ELabeDesigner can also open project archives from FI Standard, FI Professional
                // and SylaRio. Its own preset archive is added last.
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    // Each foreign extension comes from a temporary instance for that tool, so the
                    // list follows any change to the switch. For ELabeDesigner the result is
                    // .seproz, .sfproz, .pfproz, .skproz, .peproz, in that order.
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.ProjectArchiveExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.ProjectArchiveExtension(false));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.ProjectArchiveExtension(false));
                    result.Add(this.ProjectArchiveExtension(true));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping as ProjectArchiveExtension, with the "proj" suffix in place of
        /// "proz".
        /// </summary>
        public string ProjectExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skproj";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfproj";
                            break;
                        case Editions.Professional:
                            result = ".pfproj";
                            break;
                        default:
                            result = ".sfproj";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stproj";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spproj";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".peproj";
                    }
                    else
                    {
                        result = ".seproj";
                    }
                    break;
                default:
                    result = ".skproj";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Unlike the archive list, ELabeDesigner's own preset form comes second, right after its
        /// standard form, giving .seproj, .peproj, .sfproj, .pfproj, .skproj. Other tools get only
        /// their own extension once.
        /// </summary>
        public string[] ReadableProjectExtensions
        {
            get
            {
                List<string> result = new List<string>();
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    result.Add(this.ProjectExtension(false));
                    result.Add(this.ProjectExtension(true));

                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.ProjectExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.ProjectExtension(false));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.ProjectExtension(false));
                }
                else
                {
                    result.Add(this.ProjectExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "klay" suffix.
        /// </summary>
        public string TemplateExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skklay";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfklay";
                            break;
                        case Editions.Professional:
                            result = ".pfklay";
                            break;
                        default:
                            result = ".sfklay";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stklay";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spklay";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".peklay";
                    }
                    else
                    {
                        result = ".seklay";
                    }
                    break;
                default:
                    result = ".skklay";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The tool's own extension in both forms comes first, then, for ELabeDesigner only, the
        /// other tools' forms. For every other tool both calls return the same string, so the array
        /// holds it twice and the matching loops in GetReadableFileType stop at the first copy.
        /// </summary>
        public string[] ReadableTemplateExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.TemplateExtension(false));
                result.Add(this.TemplateExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.TemplateExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    // FITool ignores isPreset, so passing true here still yields the Professional
                    // ".pfklay". For ELabeDesigner the list is .seklay, .peklay, .sfklay, .pfklay,
                    // .skklay.
                    result.Add(fiProfessional.TemplateExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.TemplateExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "play" suffix.
        /// </summary>
        public string LayoutExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skplay";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfplay";
                            break;
                        case Editions.Professional:
                            result = ".pfplay";
                            break;
                        default:
                            result = ".sfplay";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stplay";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spplay";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".peplay";
                    }
                    else
                    {
                        result = ".seplay";
                    }
                    break;
                default:
                    result = ".skplay";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Built the same way as ReadableTemplateExtensions. For ELabeDesigner it gives .seplay,
        /// .peplay, .sfplay, .pfplay, .skplay.
        /// </summary>
        public string[] ReadableLayoutExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.LayoutExtension(false));
                result.Add(this.LayoutExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.LayoutExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.LayoutExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.LayoutExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "pres" suffix.
        /// </summary>
        public string PresetExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skpres";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfpres";
                            break;
                        case Editions.Professional:
                            result = ".pfpres";
                            break;
                        default:
                            result = ".sfpres";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stpres";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".sppres";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".pepres";
                    }
                    else
                    {
                        result = ".sepres";
                    }
                    break;
                default:
                    result = ".skpres";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Here the preset form is added before the standard one, so ELabeDesigner gets .pepres,
        /// .sepres, .sfpres, .pfpres, .skpres. Only the order differs from the other readable
        /// lists, and the matching in GetReadableFileType doesn't depend on it.
        /// </summary>
        public string[] ReadablePresetExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.PresetExtension(true));
                result.Add(this.PresetExtension(false));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.PresetExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.PresetExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.PresetExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "pret" suffix.
        /// </summary>
        public string PresetTableExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skpret";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfpret";
                            break;
                        case Editions.Professional:
                            result = ".pfpret";
                            break;
                        default:
                            result = ".sfpret";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stpret";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".sppret";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".pepret";
                    }
                    else
                    {
                        result = ".sepret";
                    }
                    break;
                default:
                    result = ".skpret";
                    break;
            }
            return result;
        }

        /// <summary>
        /// For ELabeDesigner this gives .sepret, .pepret, .sfpret, .pfpret, .skpret. Other tools
        /// get their single extension twice.
        /// </summary>
        public string[] ReadablePresetTableExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.PresetTableExtension(false));
                result.Add(this.PresetTableExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.PresetTableExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.PresetTableExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.PresetTableExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "tabl" suffix. GetTableExtension uses it for every table
        /// type except Graphic.
        /// </summary>
        public string StringTableExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".sktabl";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sftabl";
                            break;
                        case Editions.Professional:
                            result = ".pftabl";
                            break;
                        default:
                            result = ".sftabl";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".sttabl";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".sptabl";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".petabl";
                    }
                    else
                    {
                        result = ".setabl";
                    }
                    break;
                default:
                    result = ".sktabl";
                    break;
            }
            return result;
        }

        /// <summary>
        /// For ELabeDesigner this gives .setabl, .petabl, .sftabl, .pftabl, .sktabl.
        /// GetFilteringExtension can then split that list by its preset letter.
        /// </summary>
        public string[] ReadableStringTableExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.StringTableExtension(false));
                result.Add(this.StringTableExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.StringTableExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.StringTableExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.StringTableExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// Same per-tool mapping, with the "gtbl" suffix. It is the extension GetTableExtension
        /// picks for graphic tables.
        /// </summary>
        public string GraphicTableExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skgtbl";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfgtbl";
                            break;
                        case Editions.Professional:
                            result = ".pfgtbl";
                            break;
                        default:
                            result = ".sfgtbl";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stgtbl";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spgtbl";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".pegtbl";
                    }
                    else
                    {
                        result = ".segtbl";
                    }
                    break;
                default:
                    result = ".skgtbl";
                    break;
            }
            return result;
        }

        /// <summary>
        /// For ELabeDesigner this gives .segtbl, .pegtbl, .sfgtbl, .pfgtbl, .skgtbl.
        /// </summary>
        public string[] ReadableGraphicTableExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.GraphicTableExtension(false));
                result.Add(this.GraphicTableExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.GraphicTableExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.GraphicTableExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.GraphicTableExtension(false));
                }
                return result.ToArray();
            }
        }

        /// <summary>
        /// The same for every tool and edition and absent from every readable list, so
        /// GetReadableFileType tests it on its own.
        /// </summary>
        public string GraphicExtension
        {
            get { return ".bmp"; }
        }

        /// <summary>
        /// Same per-tool mapping, with the "gaij" suffix. GetExCharExtension forwards here
        /// unchanged.
        /// </summary>
        public string ExCharExtension(bool isPreset)
        {
            string result;
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".skgaij";
                    break;
                case ToolTypes.FITool:
                    switch (this.mEdition)
                    {
                        case Editions.Standard:
                            result = ".sfgaij";
                            break;
                        case Editions.Professional:
                            result = ".pfgaij";
                            break;
                        default:
                            result = ".sfgaij";
                            break;
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".stgaij";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spgaij";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".pegaij";
                    }
                    else
                    {
                        result = ".segaij";
                    }
                    break;
                default:
                    result = ".skgaij";
                    break;
            }
            return result;
        }

        /// <summary>
        /// For ELabeDesigner this gives .segaij, .pegaij, .sfgaij, .pfgaij, .skgaij.
        /// </summary>
        public string[] ReadableExCharExtensions
        {
            get
            {
                List<string> result = new List<string>();
                result.Add(this.ExCharExtension(false));
                result.Add(this.ExCharExtension(true));
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    PathUtils fiStandard = new PathUtils(ToolTypes.FITool, Editions.Standard);
                    result.Add(fiStandard.ExCharExtension(false));
                    PathUtils fiProfessional = new PathUtils(ToolTypes.FITool, Editions.Professional);
                    result.Add(fiProfessional.ExCharExtension(true));
                    PathUtils bltStandard = new PathUtils(ToolTypes.SylaRio, Editions.Standard);
                    result.Add(bltStandard.ExCharExtension(false));
                }
                return result.ToArray();
            }
        }

        public string FormatArchiveExtension(bool isPreset)
        {
            string result;
            // Format archives use their own letters: SylaRio, BarlabeTempo and SmaPri share
            // ".spfmtz", while FITool and ELabe differ by isPreset.
            switch (this.mToolType)
            {
                case ToolTypes.SylaRio:
                    result = ".spfmtz";
                    break;
                // Unlike the other extension methods, FITool ignores its edition here and uses
                // ELabeDesigner's two values. A FITool Professional instance therefore answers
                // ".pefmtz" or ".sefmtz" depending only on isPreset.
                case ToolTypes.FITool:
                    if (isPreset)
                    {
                        result = ".pefmtz";
                    }
                    else
                    {
                        result = ".sefmtz";
                    }
                    break;
                case ToolTypes.BarlabeTempoTool:
                    result = ".spfmtz";
                    break;
                case ToolTypes.SmaPriDesigner:
                    result = ".spfmtz";
                    break;
                case ToolTypes.ELabeDesigner:
                    if (isPreset)
                    {
                        result = ".pefmtz";
                    }
                    else
                    {
                        result = ".sefmtz";
                    }
                    break;
                // Unrecognised tool values get the shared ".spfmtz".
                default:
                    result = ".spfmtz";
                    break;
            }
            return result;
        }

        /// <summary>
        /// Picks the extension for a table of the given type under the current tool. Entry, User
        /// and System, and any value not listed, take the string table extension; Graphic takes the
        /// graphic table extension.
        /// </summary>
        public string GetTableExtension(DalleTro.Projects.TableTypes tableType, DalleTro.Finder.ProjectItemFinder projectFinder, bool isPreset)
        {
            string result;
            switch (tableType)
            {
                case DalleTro.Projects.TableTypes.Entry:
                case DalleTro.Projects.TableTypes.User:
                case DalleTro.Projects.TableTypes.System:
                    result = this.StringTableExtension(isPreset); ;
                    break;
                case DalleTro.Projects.TableTypes.Graphic:
                    result = this.GraphicTableExtension(isPreset); ;
                    break;

                default:
                    result = this.StringTableExtension(isPreset); ;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns exactly what ExCharExtension returns for the same flag.
        /// </summary>
        public string GetExCharExtension(bool isPreset)
        {
            return this.ExCharExtension(isPreset);
        }

        /// <summary>
        /// Classifies a name by its extension alone and never opens the file. Path.GetExtension
        /// takes the text from the last dot, so "a.b.sftabl" is tested as ".sftabl". A name without
        /// a dot yields an empty string that matches nothing and leaves Unknown. Case is ignored,
        /// so ".SFTABL" also counts.
        /// </summary>
        public FileTypes GetReadableFileType(string fileName)
        {
            FileTypes result = FileTypes.Unknown;
            string fileExtension = Path.GetExtension(fileName);
            // Each block runs only while nothing has matched, so the first category in this order
            // that lists the extension wins. Each Readable property builds a new array, and
            // ELabeDesigner also creates helper instances, on every call.
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableProjectArchiveExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.ProjectArchive;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableProjectExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.Project;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadablePresetTableExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.PresetTable;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableTemplateExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.Template;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableLayoutExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.Layout;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadablePresetExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.Preset;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableStringTableExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.StringTable;
                        break;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableGraphicTableExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.GraphicTable;
                        break;
                    }
                }
            }
            // The bitmap extension doesn't depend on the tool, so every tool classifies ".bmp" as
            // Graphic.
            if (result == FileTypes.Unknown)
            {
                string extension = this.GraphicExtension;
                if (!string.IsNullOrEmpty(extension))
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.Graphic;
                    }
                }
            }
            if (result == FileTypes.Unknown)
            {
                foreach (string extension in this.ReadableExCharExtensions)
                {
                    if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.ExChar;
                        break;
                    }
                }
            }
            // Both format archive forms are tried. For tools whose two forms are equal, the second
            // test repeats the first and sets the same value.
            if (result == FileTypes.Unknown)
            {
                string extensionP = this.FormatArchiveExtension(true);
                string extensionS = this.FormatArchiveExtension(false);
                if (!string.IsNullOrEmpty(extensionP))
                {
                    if (string.Compare(fileExtension, extensionP, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.FormatArchive;
                    }
                }
                if (!string.IsNullOrEmpty(extensionS))
                {
                    if (string.Compare(fileExtension, extensionS, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        result = FileTypes.FormatArchive;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Narrows an extension list to one side of ELabeDesigner's preset split by the letter
        /// after the dot: ".p" counts as preset and ".s" as standard. Example with [.setabl,
        /// .petabl, .sftabl, .pftabl, .sktabl]: isPreset true keeps .petabl and .pftabl, while
        /// false keeps .setabl, .sftabl and .sktabl. For other tools the list comes back whole and
        /// in order.
        /// </summary>
        public string[] GetFilteringExtension(bool isPreset, string[] extension)
        {
            List<string> result = new List<string>();
            foreach (string ext in extension)
            {
                if (this.mToolType == ToolTypes.ELabeDesigner)
                {
                    if (isPreset)
                    {
                        if (ext.StartsWith(".p"))
                        {
                            result.Add(ext);
                        }
                    }
                    else
                    {
                        if (ext.StartsWith(".s"))
                        {
                            result.Add(ext);
                        }
                    }
                }
                else
                {
                    result.Add(ext);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Each access builds a new array, so a caller that changes its copy doesn't affect later
        /// reads. The same holds for the movie and web lists.
        /// </summary>
        public static string[] InternalImageExtensions
        {
            get { return new List<string> { ".png", ".jpg", ".jpeg", ".gif"}.ToArray(); }
        }
        public static string[] InternalMovieExtensions
        {
            get { return new List<string> { ".mp4" }.ToArray(); }
        }
        public static string[] InternalWebExtensions
        {
            get { return new List<string> { ".html", ".htm" }.ToArray(); }
        }

        /// <summary>
        /// Strips root from path when root ends at a directory boundary; otherwise path is returned
        /// unchanged. The search is ordinal and finds root anywhere in path, not only at the start,
        /// and only the first occurrence is removed.
        /// </summary>
        public static string GetRelativePath(string root, string path)
        {
            string result;
            if (root == string.Empty)
            {
                // If root path is empty, return all path.
                result = path;
            }
            else if (path.Contains(root))
            {
                // Example on Windows, where the separator is a backslash: root C:\a and path
                // C:\a\b.txt leave \b.txt, and the leading separator is then dropped to give
                // b.txt.
                result = path.Remove(path.IndexOf(root, StringComparison.Ordinal), root.Length);

                string pathSeparator = Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
                bool endWithSeparator = root.EndsWith(pathSeparator, StringComparison.Ordinal);
                bool startsWithSeparator = result.StartsWith(pathSeparator, StringComparison.Ordinal);

                // A match that doesn't end on a separator counts as no match. Root C:\a inside
                // C:\ab\c leaves b\c, which neither follows a separator-ended root nor starts with
                // one, so the full path is returned. When root already ends with the separator, as
                // C:\a\ does, the remainder is kept as it is.
                if (endWithSeparator || startsWithSeparator)
                {
                    if (startsWithSeparator)
                    {
                        result = result.Substring(1);
                    }
                }
                else
                {
                    result = path;
                }
            }
            else
            {
                result = path;
            }
            return result;
        }


        /// <summary>
        /// Get file name without number and extension (e.g. "#0001_abc.sktabl" -> "abc" )
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetFileNameWithoutNumberAndExtension(string path)
        {
            // The prefix is stripped only for layouts, templates, string and graphic tables and
            // bitmaps, as judged by the configured tool's readable extensions. Any other type,
            // including a project or an unknown extension, just loses its extension.
            string result;

            string fileName = Path.GetFileNameWithoutExtension(path);
            string extension = Path.GetExtension(path);
            PathUtils thisUtil = PathUtils.Default;
            // Uses PathUtils.Default, so a table from another tool that the configured tool can't
            // read is typed Unknown and keeps its numbered prefix.
            FileTypes type = thisUtil.GetReadableFileType(path);
            string format;
            switch (type)
            {
                case FileTypes.Layout:
                    // Every case builds the same six-character pattern "#0000_": a hash, four zero
                    // digits and an underscore. In the loop below its digits act as wildcards for
                    // any digit.
                    format = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", 0, string.Empty);
                    break;
                case FileTypes.Template:
                    format = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", 0, string.Empty);
                    break;
                case FileTypes.StringTable:
                case FileTypes.GraphicTable:
                    format = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", 0, string.Empty);
                    break;
                case FileTypes.Graphic:
                    format = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", 0, string.Empty);
                    break;
                default:
                    format = string.Empty;
                    break;
            }

            if (!string.IsNullOrEmpty(format))
            {
                // The name must be strictly longer than the pattern, so a bare "#0001_" is kept
                // whole and at least one character survives stripping. This check also keeps
                // fileName[index] inside the string.
                if (format.Length < fileName.Length)
                {
                    bool isSame = true;
                    // Compares position by position and stops at the first mismatch. Example:
                    // "#12a4_x" fails at index 3 because 'a' is not a digit, so it is returned
                    // unchanged; "#0420_x" matches and becomes "x".
                    for (int index = 0; index < format.Length && isSame != false; index++)
                    {
                        char formatCharacter = format[index];
                        if (char.IsDigit(formatCharacter))
                        {
                            if (!char.IsDigit(fileName, index))
                            {
                                isSame = false;
                            }
                        }
                        else
                        {
                            if (formatCharacter != fileName[index])
                            {
                                isSame = false;
                            }
                        }
                    }
                    if (isSame)
                    {
                        fileName = fileName.Substring(format.Length);
                    }
                }
            }

            result = fileName;
            return result;
        }

        /// <summary>
        /// Makes the dialog's FileName end with the extension of the filter the user picked, and
        /// changes the dialog in place. Filter alternates descriptions and patterns separated by
        /// '|', so the patterns sit at odd indexes. Example: Filter "Text|*.txt|All|*.*" with
        /// FilterIndex 1 and FileName "a" gives "a.txt". With FilterIndex 2 the extension is ".*",
        /// which contains '*', so nothing is added.
        /// </summary>
        public static void AddSelectedExtensionToSaveFileDialog(SaveFileDialog saveFileDialog)
        {
            string[] filter = saveFileDialog.Filter.Split(new char[] { '|' });
            List<string> extensions = new List<string>();
            int count = filter.Length;
            for (int index = 1; index < count; index += 2)
            {
                // Path.GetExtension keeps only the text from the last dot, so a pattern listing
                // several extensions such as "*.a;*.b" contributes ".b".
                extensions.Add(Path.GetExtension(filter[index]));
            }

            // FilterIndex counts from 1. An index outside the collected patterns leaves the name
            // untouched.
            int selectedIndex = saveFileDialog.FilterIndex - 1;
            string extension;
            if (selectedIndex >= 0 && selectedIndex < extensions.Count)
            {
                extension = extensions[selectedIndex];
            }
            else
            {
                extension = null;
            }

            if (!string.IsNullOrEmpty(extension) && !extension.Contains("*"))
            {
                string fileExtension = Path.GetExtension(saveFileDialog.FileName);
                // Case is ignored, so "a.TXT" is kept as it is. A different extension is not
                // replaced but appended, so "a.csv" becomes "a.csv.txt".
                if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    saveFileDialog.FileName += extension;
                }
            }
        }

        /// <summary>
        /// The same job for CommonSaveFileDialog, except that the dialog is not changed: the
        /// adjusted name is returned, and the caller must use that value. Only the first extension
        /// of the selected filter is applied.
        /// </summary>
        public static string AddSelectedExtensionToSaveFileDialog(CommonSaveFileDialog saveFileDialog)
        {
            CommonFileDialogFilter targetFilter;
            int selectedIndex = saveFileDialog.SelectedFileTypeIndex - 1;
            if (selectedIndex >= 0 && selectedIndex < saveFileDialog.Filters.Count)
            {
                targetFilter = saveFileDialog.Filters[selectedIndex];
            }
            else
            {
                targetFilter = null;
            }

            string extension;
            if (targetFilter == null)
            {
                extension = null;
            }
            else
            {
                if (targetFilter.Extensions.Count > 0)
                {
                    extension = targetFilter.Extensions[0];
                }
                else
                {
                    extension = null;
                }
            }

            // Filter extensions may be stored without a leading dot, so one is added before
            // comparing with Path.GetExtension, which includes the dot. For example, "txt" becomes
            // ".txt".
            if (!string.IsNullOrEmpty(extension) && !extension.StartsWith(".", StringComparison.Ordinal))
            {
                extension = "." + extension;
            }

            string result = saveFileDialog.FileName;
            if (!string.IsNullOrEmpty(extension) && !extension.Contains("*"))
            {
                string fileExtension = Path.GetExtension(result);
                if (string.Compare(fileExtension, extension, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    result += extension;
                }
            }
            return result;
        }

        /// <summary>
        /// True only for ".peproz", the extension ProjectArchiveExtension gives ELabeDesigner for
        /// preset archives. The switch compares exactly, so ".PEPROZ" or "peproz" without the dot
        /// returns false, as do null and empty input.
        /// </summary>
        public static bool CheckCommandLineAutoPresetImport(string extention)
        {
            bool result = false;
            if (string.IsNullOrEmpty(extention))
            {
                return result;
            }

            switch (extention)
            {
                case ".peproz":
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }


        /// <summary>
        /// This method will check path length for accessing the file.
        /// If the path length is too long, will throw an exception.
        /// </summary>
        /// <param name="fileName"></param>
        public static void CheckPathLength(string fileName)
        {
            // If ( length > 259 ) Error end.
            if (fileName.Length >= 260)
            {
                // Only the length of the string is checked, not whether the path exists or how
                // long it would be once made absolute. A null fileName fails on the Length read
                // before this point.
                throw new PathTooLongException(ErrorMessage.PathTooLongError);
            }
        }
        #endregion

        #region Private method
        /// <summary>
        /// True when filePath's extension equals any of pathUtil's project or project archive
        /// extensions, in either preset form, ignoring case. Once one comparison succeeds, each
        /// later || skips its own comparison. For tools other than ELabeDesigner the preset and
        /// standard forms are equal, so two of the four tests repeat.
        /// </summary>
        protected static bool IsProjectFileContains(string filePath, PathUtils pathUtil)
        {
            string extension = Path.GetExtension(filePath);

            bool result = false;
            result = result || string.Compare(extension, pathUtil.ProjectArchiveExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.ProjectArchiveExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.ProjectExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.ProjectExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            return result;
        }

        /// <summary>
        /// The same test over fourteen item extensions: templates, layouts, presets, preset tables,
        /// string tables, graphic tables and ExChar files, each in both forms. Bitmaps and format
        /// archives are not tested, so they never tie an unsaved project to a tool.
        /// </summary>
        protected static bool IsProjectItemFileContains(string filePath, PathUtils pathUtil)
        {
            string extension = Path.GetExtension(filePath);

            bool result = false;
            result = result || string.Compare(extension, pathUtil.TemplateExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.TemplateExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.LayoutExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.LayoutExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.PresetExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.PresetExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.PresetTableExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.PresetTableExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.StringTableExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.StringTableExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.GraphicTableExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.GraphicTableExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.ExCharExtension(false), StringComparison.OrdinalIgnoreCase) == 0;
            result = result || string.Compare(extension, pathUtil.ExCharExtension(true), StringComparison.OrdinalIgnoreCase) == 0;
            return result;
        }
        #endregion
    }
}
