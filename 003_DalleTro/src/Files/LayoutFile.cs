/*
 * Reads, upgrades, clones and writes the XML label layout of a project, and edits single values in
 * stored layouts without loading them into objects. Open picks either a plain file or a project
 * archive entry as the stream and hands it to Create. Create deserializes with error correction,
 * rebuilds versions 0 to 2 from the older LayoutFileOld2 schema, and then runs Upgrade followed by
 * Correct on every file. The mIsErrorCorrected flag set during loading lasts until
 * GetErrorCorrected resets it or WriteFile saves. The direct-edit methods instead load the raw
 * document, build an XPath from the serialization names of the class and its members, and rewrite
 * the entry only when a value actually changed.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Files
{
    /// <summary>
    /// Root element Layout in its own XML namespace. XmlSerializer maps the public fields below to
    /// elements and attributes, so renaming a field or changing an ElementName changes the file
    /// format. It also changes the XPath built by the direct-edit methods, because they resolve
    /// names from these same attributes.
    /// </summary>
    [Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName = "Layout", Namespace = "http://www.labelprinter.example/SylaRio/LayoutFile")]
    public class LayoutFile : XmlFormattedFile
    {
        #region フィールド
        /// <summary>
        /// Written as the xml:space attribute with the value preserve, so whitespace inside text
        /// content is kept when the document is read back.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "xml:space")]
        public string xmlspace = "preserve";
        /// <summary>
        /// Version stamped by WriteFile and by the non-default constructors, and the value
        /// CompareVersion measures against. Because it is a constant it is never serialized; the
        /// XmlIgnore only makes that explicit.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public const int CurrentFileVersion = 29;
        /// <summary>
        /// CreatorProductName and CreatorProductVersion are overwritten from Application on each
        /// save. Upgrade reads them back, parsing the version with System.Version, to decide
        /// product-specific corrections.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "CreatorProductName")]
        public string CreatorProductName;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "CreatorProductVersion")]
        public string CreatorProductVersion;
        /// <summary>
        /// When a document has no FileVersion element the value stays 0, which Create handles as
        /// one of the oldest formats.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "FileVersion")]
        public int FileVersion;
        [System.Xml.Serialization.XmlElement(ElementName = "Settings")]
        public LayoutFileSettings Settings;
        /// <summary>
        /// Each XmlArrayItem ties one element name to one item subclass. Only Items lists Quantity
        /// elements. Upgrade and ChangeDateTimeItemDirectly work on this list alone.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemPrintQuantity), ElementName = "Quantity")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemText), ElementName = "Text")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemBarcode), ElementName = "Barcode")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemPrice), ElementName = "Price")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemDateTime), ElementName = "DateTime")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemSequence), ElementName = "Sequence")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemGraphicField), ElementName = "GraphicField")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemGraphic), ElementName = "Graphic")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemLine), ElementName = "Line")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemFrame), ElementName = "Frame")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemTable), ElementName = "Table")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemCommandField), ElementName = "CommandField")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemCommand), ElementName = "Command")]
        public List<LayoutFileItem> Items;
        /// <summary>
        /// Uses the same element mapping as Items except Quantity. Clone deep-copies this list, but
        /// Upgrade neither resizes its joins nor shifts its coordinates.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemText), ElementName = "Text")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemBarcode), ElementName = "Barcode")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemPrice), ElementName = "Price")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemDateTime), ElementName = "DateTime")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemSequence), ElementName = "Sequence")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemGraphicField), ElementName = "GraphicField")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemGraphic), ElementName = "Graphic")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemLine), ElementName = "Line")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemFrame), ElementName = "Frame")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemTable), ElementName = "Table")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemCommandField), ElementName = "CommandField")]
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileItemCommand), ElementName = "Command")]
        public List<LayoutFileItem> AnotherItems;
        /// <summary>
        /// Clone copies Groups and AnotherGroups entry by entry, keeping null entries in place.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileGroup), ElementName = "Group")]
        public List<LayoutFileGroup> Groups;
        [System.Xml.Serialization.XmlArrayItem(typeof(LayoutFileGroup), ElementName = "Group")]
        public List<LayoutFileGroup> AnotherGroups;
        /// <summary>
        /// None of the constructors here creates TextMerge, Input, PrintHistory or ConditionTable
        /// directly. They stay null unless the document contains them or a caller sets them, which
        /// is why Clone checks each for null.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "TextMerge")]
        public LayoutFileTextMerge TextMerge;
        [System.Xml.Serialization.XmlElement(ElementName = "Input")]
        public LayoutFileInput Input;
        [System.Xml.Serialization.XmlElement(ElementName = "PrintHistory")]
        public LayoutFilePrintHistory PrintHistory;
        [System.Xml.Serialization.XmlElement(ElementName = "ConditionTable")]
        public LayoutFileConditionTable ConditionTable;
        /// <summary>
        /// Private, so XmlSerializer neither reads nor writes it. It records whether the last
        /// deserialization had to correct the XML.
        /// </summary>
        private bool mIsErrorCorrected;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// Parameterless constructor, as XmlSerializer requires one. It passes no archive and
        /// leaves FileVersion at 0, so a document without a FileVersion element is read as version
        /// 0.
        /// </summary>
        public LayoutFile()
            : base(null)
        {
            Settings = new LayoutFileSettings();
            Items = new List<LayoutFileItem>();
            AnotherItems = new List<LayoutFileItem>();
            Groups = new List<LayoutFileGroup>();
            AnotherGroups = new List<LayoutFileGroup>();
        }

        /// <summary>
        /// Builds an empty layout at the current version, bound to an archive. The LayoutFileOld2
        /// constructor also reaches this one through Activator to obtain default values.
        /// </summary>
        public LayoutFile(ProjectArchive projectArchive)
            : base(projectArchive)
        {
            FileVersion = CurrentFileVersion;

            Settings = new LayoutFileSettings();
            Items = new List<LayoutFileItem>();
            AnotherItems = new List<LayoutFileItem>();
            Groups = new List<LayoutFileGroup>();
            AnotherGroups = new List<LayoutFileGroup>();
        }

        public LayoutFile(LayoutFileSettings settings, ProjectArchive projectArchive)
            : base(projectArchive)
        {
            FileVersion = CurrentFileVersion;

            Settings = settings;
            Items = new List<LayoutFileItem>();
            AnotherItems = new List<LayoutFileItem>();
            Groups = new List<LayoutFileGroup>();
            AnotherGroups = new List<LayoutFileGroup>();
        }

        public LayoutFile(LayoutFileOld2 old, ProjectArchive projectArchive)
            : base(projectArchive)
        {
            // Converts a file read with the older schema. A freshly built instance supplies the
            // current defaults, which are copied into this object first. The old object's fields
            // are copied afterwards, so its values take precedence wherever both set a field.
            Type type = GetType();
            object another = Activator.CreateInstance(type, projectArchive);
            FieldCopyUtility.CopyFields(another, this);
            FieldCopyUtility.CopyFields(old, this);

            // Older item types are swapped for their current counterparts. Only Text, Barcode,
            // Price and DateTime have converters; any other item stays as copied. Each test runs
            // after a possible swap, so a replaced item fails the tests that follow.
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i] is LayoutFileItemTextOld2)
                {
                    Items[i] = new LayoutFileItemText(((LayoutFileItemTextOld2)Items[i]));
                }
                if (Items[i] is LayoutFileItemBarcodeOld2)
                {
                    Items[i] = new LayoutFileItemBarcode(((LayoutFileItemBarcodeOld2)Items[i]));
                }
                if (Items[i] is LayoutFileItemPriceOld2)
                {
                    Items[i] = new LayoutFileItemPrice(((LayoutFileItemPriceOld2)Items[i]));
                }
                if (Items[i] is LayoutFileItemDateTimeOld2)
                {
                    Items[i] = new LayoutFileItemDateTime(((LayoutFileItemDateTimeOld2)Items[i]));
                }
            }
        }
        #endregion
        #region メソッド
        /// <summary>
        /// Deep copy on top of base.Clone. Every non-null member is replaced with its own clone,
        /// and each list is rebuilt entry by entry with null entries kept at the same index. When a
        /// source member is null, the result keeps whatever base.Clone gave it.
        /// </summary>
        public override object Clone()
        {
            LayoutFile result = (LayoutFile)base.Clone();

            if (this.Settings != null)
            {
                result.Settings = (LayoutFileSettings)Settings.Clone();
            }
            if (Items != null)
            {
                result.Items = new List<LayoutFileItem>();
                foreach (LayoutFileItem o in Items)
                {
                    if (o == null)
                    {
                        result.Items.Add(null);
                    }
                    else
                    {
                        LayoutFileItem another = (LayoutFileItem)o.Clone();
                        result.Items.Add(another);
                    }
                }
            }
            if (AnotherItems != null)
            {
                result.AnotherItems = new List<LayoutFileItem>();
                foreach (LayoutFileItem o in AnotherItems)
                {
                    if (o == null)
                    {
                        result.AnotherItems.Add(null);
                    }
                    else
                    {
                        LayoutFileItem another = (LayoutFileItem)o.Clone();
                        result.AnotherItems.Add(another);
                    }
                }
            }
            if (Groups != null)
            {
                result.Groups = new List<LayoutFileGroup>();
                foreach (LayoutFileGroup o in Groups)
                {
                    if (o == null)
                    {
                        result.Groups.Add(null);
                    }
                    else
                    {
                        LayoutFileGroup another = (LayoutFileGroup)o.Clone();
                        result.Groups.Add(another);
                    }
                }
            }
            if (AnotherGroups != null)
            {
                result.AnotherGroups = new List<LayoutFileGroup>();
                foreach (LayoutFileGroup o in AnotherGroups)
                {
                    if (o == null)
                    {
                        result.AnotherGroups.Add(null);
                    }
                    else
                    {
                        LayoutFileGroup another = (LayoutFileGroup)o.Clone();
                        result.AnotherGroups.Add(another);
                    }
                }
            }
            if (TextMerge != null)
            {
                result.TextMerge = (LayoutFileTextMerge)TextMerge.Clone();
            }
            if (Input != null)
            {
                result.Input = (LayoutFileInput)Input.Clone();
            }
            if (PrintHistory != null)
            {
                result.PrintHistory = (LayoutFilePrintHistory)PrintHistory.Clone();
            }
            if (ConditionTable != null)
            {
                result.ConditionTable = (LayoutFileConditionTable)ConditionTable.Clone();
            }

            return result;
        }

        /// <summary>
        /// Without an archive, relativePath is used as a file system path. The FileStream stays
        /// open in the result's Stream, and other openers may only read it. With an archive, the
        /// entry is opened through the archive and the result keeps the archive and the path.
        /// readOnly chooses Read or ReadWrite access for a plain file and is passed through
        /// unchanged to the archive.
        /// </summary>
        public static LayoutFile Open(string relativePath, ProjectArchive projectArchive, bool readOnly)
        {
            LayoutFile result;

            try
            {
                Stream stream;
                if (projectArchive == null)
                {
                    FileStream fileStream;
                    if (readOnly)
                    {
                        fileStream = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    else
                    {
                        fileStream = new FileStream(relativePath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
                    }
                    stream = fileStream;
                }
                else
                {
                    stream = projectArchive.OpenFile(relativePath, readOnly);
                }
                // If parsing fails, the stream or archive entry is released before the exception
                // is rethrown, so a file that cannot be read is not left open.
                try
                {
                    result = Create(stream);
                    if (projectArchive == null)
                    {
                        // The cast holds because the branch without an archive always creates a
                        // FileStream.
                        result.Stream = (FileStream)stream;
                    }
                    else
                    {
                        result.ProjectArchive = projectArchive;
                        result.RelativePath = relativePath;
                    }
                }
                catch
                {
                    if (projectArchive == null)
                    {
                        if (stream != null)
                        {
                            stream.Dispose();
                        }
                    }
                    else
                    {
                        projectArchive.CloseFile(relativePath);
                    }

                    throw;
                }
            }
            catch (FileNotFoundException ex)
            {
                // FileNotFoundException must be caught before IOException because it derives from
                // it. In the other order, the file-not-found message would never be used.
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            catch (InvalidOperationException ex)
            {
                // XmlSerializer reports unreadable XML as InvalidOperationException, so such files
                // surface with the FailedToLoadFile message and the parser error as the inner
                // exception.
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (IOException ex)
            {
                throw new IOException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (Exception ex)
            {
                // Any exception not matched above, such as one from the archive, leaves unwrapped.
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Deserializes a layout and brings it to the current in-memory form. The stream must be
        /// seekable, because files of version 0 to 2 are read a second time from the start.
        /// </summary>
        public static LayoutFile Create(Stream stream)
        {
            XmlCorrectingDeserializer xmlCorrectingDeserializer = new XmlCorrectingDeserializer(typeof(LayoutFile));
            LayoutFile layoutFile = (LayoutFile)xmlCorrectingDeserializer.Deserialize(stream);
            // For the oldest versions this flag is replaced below by the flag from the second
            // pass.
            layoutFile.mIsErrorCorrected = xmlCorrectingDeserializer.ErrorCorrected;
            switch (layoutFile.FileVersion)
            {
                case 0:
                case 1:
                case 2:
                    //現行のLayoutFileのReadOnlyプロパティが使えない為、
                    //LayoutFileOld2を一度デシリアライズし、現行のLayoutFileのプロパティを設定している
                    XmlCorrectingDeserializer xmlCorrectingDeserializer2 = new XmlCorrectingDeserializer(typeof(LayoutFileOld2));
                    // The second pass reads the same stream again from the start; files of
                    // version 0 to 2 are rebuilt from the older schema because the current class
                    // cannot carry their read-only properties.
                    stream.Seek(0, SeekOrigin.Begin);
                    LayoutFileOld2 layoutFileOld2 = (LayoutFileOld2)xmlCorrectingDeserializer2.Deserialize(stream);
                    // The rebuilt object has no archive. Open assigns the archive and path
                    // afterwards.
                    layoutFile = new LayoutFile(layoutFileOld2, null);
                    layoutFile.mIsErrorCorrected = xmlCorrectingDeserializer2.ErrorCorrected;
                    break;
            }
            // Upgrade runs before Correct, so corrections apply to already upgraded settings. Both
            // run for every version, including files already at the current version.
            layoutFile.Upgrade();
            layoutFile.Correct();
            return layoutFile;
        }

        /// <summary>
        /// Returns FileVersion minus CurrentFileVersion: negative for an older file, 0 for a
        /// current one, positive for a newer one. For a file at version 23 it returns 23 - 29 = -6.
        /// With reset set to true, FileVersion becomes 29, so a second call returns 0.
        /// </summary>
        public int CompareVersion(bool reset)
        {
            int result = FileVersion - CurrentFileVersion;
            if (reset)
            {
                FileVersion = LayoutFile.CurrentFileVersion;
            }
            return result;
        }

        /// <summary>
        /// Read-and-clear accessor. It reports whether loading had to correct the XML, and with
        /// reset set to true it clears the flag so the condition is reported only once.
        /// </summary>
        public bool GetErrorCorrected(bool reset)
        {
            bool result = mIsErrorCorrected;
            if (reset)
            {
                mIsErrorCorrected = false;
            }
            return result;
        }
        #region 保存
        /// <summary>
        /// Stamps the running application's name and version and the current file version into this
        /// object before serializing, so these fields change in memory on every save. The
        /// correction flag is cleared because the written document is now the corrected form.
        /// </summary>
        protected override void WriteFile(TextWriter writer)
        {
            CreatorProductName = Application.ProductName;
            CreatorProductVersion = Application.ProductVersion;
            FileVersion = CurrentFileVersion;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(LayoutFile));
            // シリアル化    
            xmlSerializer.Serialize(writer, this);
            mIsErrorCorrected = false;
        }

        /// <summary>
        /// Writes the same content as WriteFile, then restores the four values WriteFile
        /// overwrites. A backup therefore neither makes the in-memory layout look freshly saved nor
        /// hides a pending correction notice.
        /// </summary>
        protected override void WriteBackupFile(TextWriter writer)
        {
            string creatorProductName = CreatorProductName;
            string creatorProductVersion = CreatorProductVersion;
            int fileVersion = FileVersion;
            bool isErrorCorrected = mIsErrorCorrected;
            WriteFile(writer);
            CreatorProductName = creatorProductName;
            CreatorProductVersion = creatorProductVersion;
            FileVersion = fileVersion;
            mIsErrorCorrected = isErrorCorrected;
        }
        #endregion
        #region 直接変更
        /// <summary>
        /// Renames the archive entry from the current RelativePath and then updates RelativePath.
        /// It needs ProjectArchive to be set, as it is for a layout opened from an archive; delayed
        /// is passed to the archive unchanged.
        /// </summary>
        public void ChangeFileName(string relativePath, bool delayed)
        {
            ProjectArchive arc = ProjectArchive;
            arc.ChangeFileName(RelativePath, relativePath, delayed);
            RelativePath = relativePath;
        }

        /// <summary>
        /// Changes the text of one child element of Settings inside a stored layout without
        /// deserializing it. The rest of the document is saved as loaded by XmlDocument, not
        /// regenerated by the serializer. fieldName must name a public field of LayoutFileSettings
        /// exactly as declared.
        /// </summary>
        public static void ChangeSettingsDirectly(string relativePath, ProjectArchive projectArchive, string fieldName, object value)
        {
            try
            {
                Stream stream = projectArchive.OpenFile(relativePath, false);
                try
                {
                    bool modified;
                    XmlDocument doc = new XmlDocument();
                    // Seeks to 0 so the whole document is loaded whatever the stream's current
                    // position is.
                    stream.Seek(0, SeekOrigin.Begin);
                    doc.Load(stream);
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    // LayoutFile
                    XmlNameResolver layout = new XmlNameResolver(typeof(LayoutFile));
                    {
                        // A prefix is registered only for a non-empty namespace that the manager
                        // does not already map. The same rule repeats for each level of the path
                        // below.
                        string lsAlt = layout.Namespace;
                        if (!string.IsNullOrEmpty(lsAlt))
                        {
                            string ls = nsmgr.LookupPrefix(lsAlt);
                            if (ls == null)
                            {
                                nsmgr.AddNamespace("layout", lsAlt);
                            }
                        }
                    }

                    {
                        // Reflection is used so that the XPath follows the same names the
                        // serializer writes. If the field is renamed, this lookup fails with
                        // SpecifiedFieldNotFoundError.
                        FieldInfo fi = typeof(LayoutFile).GetField("Settings");
                        if (fi == null)
                        {
                            throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                        }

                        XmlNameResolver fieldOrPropertyMemberName = new XmlNameResolver(fi, layout);
                        string fomnsAlt = fieldOrPropertyMemberName.Namespace;
                        if (!string.IsNullOrEmpty(fomnsAlt))
                        {
                            string fomns = nsmgr.LookupPrefix(fomnsAlt);
                            if (fomns == null)
                            {
                                nsmgr.AddNamespace("settings", fomnsAlt);
                            }
                        }

                        {
                            FieldInfo schemaMember = typeof(LayoutFileSettings).GetField(fieldName);
                            if (schemaMember == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }

                            XmlNameResolver xnr2 = new XmlNameResolver(schemaMember, fieldOrPropertyMemberName);
                            string xnr2nsAlt = xnr2.Namespace;
                            if (!string.IsNullOrEmpty(xnr2nsAlt))
                            {
                                string xnr2ns = nsmgr.LookupPrefix(xnr2nsAlt);
                                if (xnr2ns == null)
                                {
                                    nsmgr.AddNamespace("field", xnr2nsAlt);
                                }
                            }

                            // The path has three steps: the document root, the Settings element,
                            // and then the requested field's element.
                            string xpath = string.Empty;
                            xpath += "/" + layout.GetXPathElementName(nsmgr);
                            xpath += "/" + fieldOrPropertyMemberName.GetXPathElementName(nsmgr);
                            xpath += "/" + xnr2.GetXPathElementName(nsmgr);
                            // Only the first matching node is edited. When nothing matches,
                            // SpecifiedFieldNotFoundError is thrown, and the outer handler wraps
                            // it under FailedToLoadFile.
                            System.Xml.XmlNode node = doc.SelectSingleNode(xpath, nsmgr);
                            if (node == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }

                            // bool.ToString gives True or False, while XML serialization writes
                            // true or false, so booleans are lowercased: true becomes True and
                            // then true. Other values use ToString as is, so numbers follow the
                            // current culture.
                            string newValue = value.ToString();
                            if (value is bool)
                            {
                                newValue = newValue.ToLowerInvariant();
                            }
                            // Comparing first avoids rewriting the archive entry when the stored
                            // text already matches.
                            if (node.InnerText == newValue)
                            {
                                modified = false;
                            }
                            else
                            {
                                node.InnerText = newValue;
                                modified = true;
                            }
                        }
                    }

                    if (modified)
                    {
                        // The entry is closed before it is recreated. SetLength(0) empties the new
                        // stream so that no tail of a longer old document remains after Save.
                        projectArchive.CloseFile(relativePath);
                        Stream tmpStream = projectArchive.CreateFile(relativePath);
                        tmpStream.SetLength(0);
                        doc.Save(tmpStream);
                    }
                }
                finally
                {
                    // Closes the entry by path on every exit, including the not-found throws
                    // above.
                    projectArchive.CloseFile(relativePath);
                }
            }
            catch (FileNotFoundException ex)
            {
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            catch (InvalidOperationException ex)
            {
                // The not-found errors thrown above arrive here and are wrapped under
                // FailedToLoadFile, so callers see the field problem only as the inner exception.
                // An XmlException from Load matches none of these specific catches and is rethrown
                // as is.
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (IOException ex)
            {
                throw new IOException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the text of one Settings child from a stored layout, building the path the same
        /// way as ChangeSettingsDirectly. The raw InnerText is returned, so booleans come back as
        /// true or false and other values in their serialized form. The entry is opened with
        /// readOnly set to false even though nothing is written.
        /// </summary>
        public static string getValueSettingsDirectly(string relativePath, ProjectArchive projectArchive, string fieldName)
        {
            try
            {
                Stream stream = projectArchive.OpenFile(relativePath, false);
                try
                {
                    XmlDocument doc = new XmlDocument();
                    stream.Seek(0, SeekOrigin.Begin);
                    doc.Load(stream);
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    // LayoutFile
                    XmlNameResolver layout = new XmlNameResolver(typeof(LayoutFile));
                    {
                        string lsAlt = layout.Namespace;
                        if (!string.IsNullOrEmpty(lsAlt))
                        {
                            string ls = nsmgr.LookupPrefix(lsAlt);
                            if (ls == null)
                            {
                                nsmgr.AddNamespace("layout", lsAlt);
                            }
                        }
                    }

                    {
                        FieldInfo fi = typeof(LayoutFile).GetField("Settings");
                        if (fi == null)
                        {
                            throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                        }

                        XmlNameResolver fieldOrPropertyMemberName = new XmlNameResolver(fi, layout);
                        string fomnsAlt = fieldOrPropertyMemberName.Namespace;
                        if (!string.IsNullOrEmpty(fomnsAlt))
                        {
                            string fomns = nsmgr.LookupPrefix(fomnsAlt);
                            if (fomns == null)
                            {
                                nsmgr.AddNamespace("settings", fomnsAlt);
                            }
                        }

                        {
                            FieldInfo schemaMember = typeof(LayoutFileSettings).GetField(fieldName);
                            if (schemaMember == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }

                            XmlNameResolver xnr2 = new XmlNameResolver(schemaMember, fieldOrPropertyMemberName);
                            string xnr2nsAlt = xnr2.Namespace;
                            if (!string.IsNullOrEmpty(xnr2nsAlt))
                            {
                                string xnr2ns = nsmgr.LookupPrefix(xnr2nsAlt);
                                if (xnr2ns == null)
                                {
                                    nsmgr.AddNamespace("field", xnr2nsAlt);
                                }
                            }

                            string xpath = string.Empty;
                            xpath += "/" + layout.GetXPathElementName(nsmgr);
                            xpath += "/" + fieldOrPropertyMemberName.GetXPathElementName(nsmgr);
                            xpath += "/" + xnr2.GetXPathElementName(nsmgr);
                            System.Xml.XmlNode node = doc.SelectSingleNode(xpath, nsmgr);
                            if (node == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }
                            // Returning inside the try still runs the finally, so the entry is
                            // closed before the value reaches the caller.
                            return node.InnerText;
                        }
                    }
                }
                finally
                {
                    projectArchive.CloseFile(relativePath);
                }
            }
            catch (FileNotFoundException ex)
            {
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (IOException ex)
            {
                throw new IOException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets one field on every DateTime item under Items in a stored layout. The path adds a
        /// fourth step, the DateTime element, between Items and the field, so items in AnotherItems
        /// are not matched. fieldName must be a public field of LayoutFileItemDateTime.
        /// </summary>
        public static void ChangeDateTimeItemDirectly(string relativePath, ProjectArchive projectArchive, string fieldName, object value)
        {
            try
            {
                Stream stream = projectArchive.OpenFile(relativePath, false);
                try
                {
                    XmlDocument doc = new XmlDocument();
                    stream.Seek(0, SeekOrigin.Begin);
                    doc.Load(stream);
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    // LayoutFile
                    XmlNameResolver layout = new XmlNameResolver(typeof(LayoutFile));
                    {
                        string lsAlt = layout.Namespace;
                        if (!string.IsNullOrEmpty(lsAlt))
                        {
                            string ls = nsmgr.LookupPrefix(lsAlt);
                            if (ls == null)
                            {
                                nsmgr.AddNamespace("layout", lsAlt);
                            }
                        }
                    }

                    {
                        FieldInfo fi = typeof(LayoutFile).GetField("Items");
                        if (fi == null)
                        {
                            throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                        }

                        XmlNameResolver fieldOrPropertyMemberName = new XmlNameResolver(fi, layout);
                        string fomnsAlt = fieldOrPropertyMemberName.Namespace;
                        if (!string.IsNullOrEmpty(fomnsAlt))
                        {
                            string fomns = nsmgr.LookupPrefix(fomnsAlt);
                            if (fomns == null)
                            {
                                nsmgr.AddNamespace("items", fomnsAlt);
                            }
                        }

                        {
                            // Resolves the element name that the Items field uses for
                            // LayoutFileItemDateTime entries, which is DateTime in the
                            // XmlArrayItem list above.
                            XmlNameResolver derivedTypeMemberName = new XmlNameResolver(fi, typeof(LayoutFileItemDateTime), fieldOrPropertyMemberName);
                            string dtmnsAlt = derivedTypeMemberName.Namespace;
                            if (!string.IsNullOrEmpty(dtmnsAlt))
                            {
                                string dtmns = nsmgr.LookupPrefix(dtmnsAlt);
                                if (dtmns == null)
                                {
                                    nsmgr.AddNamespace("datetime", fomnsAlt);
                                }
                            }

                            FieldInfo schemaMember = typeof(LayoutFileItemDateTime).GetField(fieldName);
                            if (schemaMember == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }

                            XmlNameResolver xnr2 = new XmlNameResolver(schemaMember, derivedTypeMemberName);
                            string xnr2nsAlt = xnr2.Namespace;
                            if (!string.IsNullOrEmpty(xnr2nsAlt))
                            {
                                string xnr2ns = nsmgr.LookupPrefix(xnr2nsAlt);
                                if (xnr2ns == null)
                                {
                                    nsmgr.AddNamespace("field", xnr2nsAlt);
                                }
                            }

                            string xpath = string.Empty;
                            xpath += "/" + layout.GetXPathElementName(nsmgr);
                            xpath += "/" + fieldOrPropertyMemberName.GetXPathElementName(nsmgr);
                            xpath += "/" + derivedTypeMemberName.GetXPathElementName(nsmgr);
                            xpath += "/" + xnr2.GetXPathElementName(nsmgr);
                            // Every matching node is edited, one for each DateTime item that
                            // stores this field. When no item matches, the loop does nothing and
                            // the entry is not rewritten.
                            XmlNodeList xnl = doc.SelectNodes(xpath, nsmgr);
                            if (xnl == null)
                            {
                                throw new InvalidOperationException(ErrorMessage.SpecifiedFieldNotFoundError);
                            }
                            // With three DateTime items of which one already holds the new text,
                            // two nodes change and isModified becomes true. If all three already
                            // match, it stays false and the archive is left alone.
                            bool isModified = false;
                            string newValue = value.ToString();
                            if (value is bool)
                            {
                                newValue = newValue.ToLowerInvariant();
                            }
                            foreach (XmlNode node in xnl)
                            {
                                if (node.InnerText != newValue)
                                {
                                    node.InnerText = newValue;
                                    isModified = true;
                                }
                            }
                            if (isModified)
                            {
                                // The same close, recreate, truncate and save sequence as in
                                // ChangeSettingsDirectly. The finally below then closes the entry
                                // by path.
                                projectArchive.CloseFile(relativePath);
                                Stream tmpStream = projectArchive.CreateFile(relativePath);
                                tmpStream.SetLength(0);
                                doc.Save(tmpStream);
                            }
                        }
                    }
                }
                finally
                {
                    projectArchive.CloseFile(relativePath);
                }
            }
            catch (FileNotFoundException ex)
            {
                throw new FileNotFoundException(ErrorMessage.FileNotFound, ex);
            }
            catch (InvalidOperationException ex)
            {
                throw new InvalidOperationException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (IOException ex)
            {
                throw new IOException(ErrorMessage.FailedToLoadFile, ex);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region 版別処理
        /// <summary>
        /// Migrates values in place according to FileVersion and the creator recorded in the file.
        /// Settings.Upgrade runs for every file, while the version-gated steps run only for files
        /// older than 16, 21 and 23. The creator checks apply item by item. FileVersion itself is
        /// not changed here; WriteFile or CompareVersion(true) sets it.
        /// </summary>
        protected void Upgrade()
        {
            LayoutFileSettings settings = Settings;
            settings.Upgrade();

            if (FileVersion < 16)
            {
                settings.UpgradeDepthCommandForSG600R();
                // For backward printing, items are moved right by the smaller of the label gap and
                // the printer's right non-printable area, converted from millimetres to dots. For
                // example, a gap of 2 mm and an area of 1.5 mm give a shift of MmToDot(1.5).
                if (settings.PrintDirection == PrintDirections.Backward)
                {
                    DeviceInfo deviceInfo = DeviceInfo.GetDeviceInfo(settings.PrinterNo, settings.InputDeviceType);
                    // When the device or printer is unknown, shift stays 0 and no item moves.
                    PrinterInfo printerInfo = (deviceInfo == null) ? null : deviceInfo.PrinterInfo;
                    int shift = 0;
                    if (printerInfo != null)
                    {
                        decimal labelGap;
                        // Only I-mark and gap labels use LabelGapL. For any other sheet type
                        // labelGap is 0, so min cannot exceed 0, and the shift > 0 guard below
                        // moves items only for a positive dot count.
                        switch (settings.SheetType)
                        {
                            case SheetTypes.ImarkLabel:
                            case SheetTypes.GapLabel:
                                labelGap = settings.LabelGapL;
                                break;
                            default:
                                labelGap = 0;
                                break;
                        }
                        PrinterBasicInfo basicInfo = printerInfo.BasicInfo;
                        // The right-hand area is used only when BasePoint(false) is 0; otherwise
                        // it counts as 0.
                        decimal invalidRight = (basicInfo.BasePoint(false) == 0) ? printerInfo.AreaInfo.InvalidRight(false) : 0;
                        decimal min = Math.Min(labelGap, invalidRight);
                        shift = basicInfo.MmToDot((float)min);
                    }
                    if (shift > 0)
                    {
                        foreach (LayoutFileItem layoutFileItem in Items)
                        {
                            // Only Items are shifted; AnotherItems and groups keep their
                            // coordinates.
                            layoutFileItem.X += shift;
                        }
                    }
                }
            }
            if (FileVersion < 21)
            {
                settings.UpgradeNonSeparatorLabel();
            }
            bool buggyELabeDesigner;
            // A missing or unparsable CreatorProductVersion makes the Version constructor throw,
            // and the catch treats that file as not affected.
            try
            {
                if (CreatorProductName == "e-Labe Designer")
                {
                    Version creatorProductVersion = new Version(CreatorProductVersion);
                    Version version1_0_0_0 = new Version(1, 0, 0, 0);
                    int i = creatorProductVersion.CompareTo(version1_0_0_0);
                    buggyELabeDesigner = i <= 0;
                }
                else
                {
                    buggyELabeDesigner = (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner) ? CreatorProductName == "SylaRio" : false;
                }
            }
            catch
            {
                buggyELabeDesigner = false;
            }
            bool version1_13_0 = false;
            try
            {
                if (CreatorProductName == "e-Labe Designer")
                {
                    Version creatorProductVersion = new Version(CreatorProductVersion);
                    Version version1_13_0_0 = new Version(1, 13, 0, 0);
                    version1_13_0 = creatorProductVersion.CompareTo(version1_13_0_0) == 0;
                }
            }
            catch
            {
                version1_13_0 = false;
            }
            foreach (LayoutFileItem o in Items)
            {
                if (o is LayoutFileItemField && !(o is LayoutFileItemSequence))
                {
                    LayoutFileItemField fieldItem = (LayoutFileItemField)o;
                    // Join arrays of field items, except sequences, are resized to JoinCount.
                    // Existing entries keep their indexes, missing slots get a new
                    // LayoutFileItemJoin, and entries beyond JoinCount are dropped. For example,
                    // two stored joins and a larger JoinCount keep joins 0 and 1 and fill the
                    // rest.
                    if (fieldItem.Join.Length != LayoutFileItemField.JoinCount)
                    {
                        LayoutFileItemJoin[] existingValues = fieldItem.Join;
                        fieldItem.Join = new LayoutFileItemJoin[LayoutFileItemField.JoinCount];
                        for (int i = 0; i < LayoutFileItemField.JoinCount; i++)
                        {
                            if (i < existingValues.Length)
                            {
                                fieldItem.Join[i] = existingValues[i];
                            }
                            else
                            {
                                fieldItem.Join[i] = new LayoutFileItemJoin();
                            }
                        }
                    }
                }
                // Date-time items from the affected creator versions have RealTimeData switched
                // off.
                if (buggyELabeDesigner && (o is LayoutFileItemDateTime))
                {
                    LayoutFileItemDateTime datetimeItem = (LayoutFileItemDateTime)o;
                    datetimeItem.RealTimeData = false;
                }
                if (version1_13_0 && (o is LayoutFileItemText))
                {
                    LayoutFileItemText textItem = o as LayoutFileItemText;
                    // Text items that meet all four conditions are marked for compatibility text
                    // editing: no automatic line feed, 0 characters per line, an empty line-feed
                    // string and character wrap.
                    if (!textItem.AutoLineFeed && textItem.CharsPerLine == 0 && string.Equals(string.Empty, textItem.LineFeedString) && textItem.LineFeedType == LineFeedTypes.CharacterWrap)
                    {
                        textItem.TextEditingForLorveVelCompatibility = true;
                    }
                }
            }
            if (FileVersion < 23)
            {
                // Files older than 23 get layout-based used-rate settings and new sequence
                // defaults.
                settings.UsedRateType = UsedRateTypes.Layout;
                foreach (LayoutFileItem o in Items)
                {
                    if (o is LayoutFileItemField && o is LayoutFileItemSequence)
                    {
                        LayoutFileItemSequence sequenceItem = (LayoutFileItemSequence)o;
                        // The step is set to 1 for every direction.
                        switch (sequenceItem.Direction)
                        {
                            case SequenceDirectionTypes.Addition:
                                sequenceItem.AddAndSubSequenceValue = 1;
                                break;
                            case SequenceDirectionTypes.Subtraction:
                                sequenceItem.AddAndSubSequenceValue = 1;
                                break;
                            default:
                                sequenceItem.AddAndSubSequenceValue = 1;
                                break;
                        }
                        // Numeric sequences take their length from the current text, so a Text of
                        // 0001 gives Length 4.
                        if (sequenceItem.DataType == DataTypes.Number)
                        {
                            sequenceItem.Length = sequenceItem.Text.Length;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to Settings.Correct. Create calls this after Upgrade on every load.
        /// </summary>
        protected void Correct()
        {
            Settings.Correct();
        }
        #endregion
        #endregion
    }
}
