/*
 * Deletes items from a project and pastes copied items into it, keeping the item lists, the change
 * flag and the saved archive in step. Most delete methods detach the item with its own Remove,
 * drop it from the matching list and set mIsChanged, then write the project and archive only when
 * saveProjectAndArchive is true. Most paste methods first check a device or printer entry limit
 * and bind the item to this project through a new ProjectItemFinder. Layout, category and table
 * pastes then adapt the item to DeviceInfo with ChangePrinter before adding and saving it. Helpers
 * renumber and rename pasted layouts, check and de-duplicate internal resource paths, reorder
 * top-level categories and apply new tax rates to every layout.
 */
namespace DalleTro.Projects {
    using DalleTro.Elements;
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.PrinterInfos;
    using DalleTro.Language;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    /// <summary>
    /// プロジェクトのクラスです。
    /// </summary>
    public partial class Project : ICloneable {
        /// <summary>
        /// Checks that an internal resource, and recursively all of its sub resources, would get a
        /// valid name below rootInternal, or below the project's default directory when
        /// rootInternal is null. A null inputInternal does nothing. Any failure other than an
        /// ArgumentException is reported as an ArgumentException carrying the maximum name length
        /// message.
        /// </summary>
        public void CheckInputInternalName(ProjectInternal inputInternal, ProjectInternal rootInternal) {
            try {
                //ファイルまたはフォルダー名のチェック
                if (inputInternal != null) {
                    string top;
                    if (rootInternal != null) {
                        // The parent's relative path is the folder the entry would live in;
                        // without a parent the default directory is derived from the project Name.
                        top = rootInternal.RelativePath;
                    } else {
                        top = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);
                    }
                    string relativePath = Path.Combine(top, inputInternal.FileName);
                    // The project name prefix is stripped so the check sees the path relative to
                    // the temporary directory, which is then split into its folder part and its
                    // last name part.
                    string relativePathWoProjectName =
                        ProjectInternal.GetRelativePathWoProjectName(relativePath);
                    string directoryName = Path.GetDirectoryName(relativePathWoProjectName);
                    string entryName = Path.GetFileName(relativePathWoProjectName);
                    // PropertyInputCheck receives the temporary directory and default directory
                    // together with the split path, so the name is judged in its final location
                    // rather than alone.
                    PropertyInputCheck.CheckInputInternalName(true, ProjectArchive.TemporaryDirectory,
                        ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName(),
                        directoryName, entryName, PrinterInfo);
                    //サブファイルまたはフォルダーのチェック
                    if (inputInternal.SubInternals != null && 0 < inputInternal.SubInternals.Count) {
                        foreach(ProjectInternal subInternal in inputInternal.SubInternals) {
                            // Each child is checked with inputInternal as its root, so the child's
                            // path is built from the parent's RelativePath one level deeper.
                            CheckInputInternalName(subInternal, inputInternal);
                        }
                    }
                }
            } catch(ArgumentException e) {
                // ArgumentException is passed on as it is, so a specific message from the name
                // check reaches the caller unchanged.
                throw e;
            } catch {
                // Any other exception, such as one raised while combining or splitting a path, is
                // reported as the name being over PropertyInputCheck.MAXLENGTH_INTERNALNAME
                // characters.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedInternalNameMaximumDigitsError,
                    PropertyInputCheck.MAXLENGTH_INTERNALNAME);
                throw new ArgumentException(message);
            }
        }
        
        /// <summary>
        /// 内部リソース用のパスをチェックして、必要なら変更します。
        /// </summary>
        /// <param name="sourceInternal">元の内部リソース。</param>
        /// <param name="rootInternal">作成先の親の内部リソース。</param>
        /// <returns>作成した内部リソースを返します。</returns>
        public ProjectInternal CheckInternalPath(ProjectInternal sourceInternal,
            ProjectInternal rootInternal) {
            //作成するファイル名を取得する。
            string top;
            // Same choice of base folder as in CheckInputInternalName: the parent's path, or the
            // default directory when pasting at the top.
            if (rootInternal != null) {
                top = rootInternal.RelativePath;
            } else {
                top = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);
            }
            string relativePath = Path.Combine(top, sourceInternal.FileName);
            // The combined path is replaced by the one GetNoDuplicatInternalPath returns for this
            // parent and entry type, and only that final path is checked.
            relativePath = GetNoDuplicatInternalPath(relativePath, rootInternal,
                    sourceInternal.IsTypeFile);
            //作成するファイル名をチェックする。
            CheckInputInternalName(relativePath, sourceInternal, rootInternal);
            // The new entry keeps the source's SourcePath but gets the adjusted relative path; it
            // is returned without being added to any list, so the caller decides where it goes.
            ProjectFileInternal newProjectFile =
                new ProjectFileInternal(relativePath, sourceInternal.IsTypeFile);
            //内部リソースを作成する。
            ProjectInternal newProjectInternal = new ProjectInternal(
                sourceInternal.SourcePath, newProjectFile, new ProjectItemFinder(this), false);
            return newProjectInternal;
        }

        #region 削除
        /// <summary>
        /// Removes the preset layout's own data first, then drops it from mPresetLayouts and marks
        /// the project changed.
        /// </summary>
        public void DeletePresetLayout(ProjectPresetLayout presetLayout, bool saveProjectAndArchive) {
            presetLayout.Remove();
            mPresetLayouts.Remove(presetLayout);
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Always deletes index 0 until the list is empty, without saving in between; for a
        /// top-level category DeleteCategory removes it from mCategories, which shrinks the list
        /// each pass.
        /// </summary>
        public void DeleteAllCategory() {
            while (mCategories.Count > 0) {
                DeleteCategory(mCategories[0], false);
            }
        }

        /// <summary>
        /// A top-level category is detached here and taken out of mCategories; a sub category is
        /// handed to its parent's DeleteSubCategory, also without saving, so the single save below
        /// covers both cases.
        /// </summary>
        public void DeleteCategory(ProjectCategory category, bool saveProjectAndArchive) {
            ProjectCategory parent = category.Parent;
            if (parent == null) {
                category.Remove();
                mCategories.Remove(category);
            } else {
                parent.DeleteSubCategory(category, false);
            }
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// The template and each layout are deleted without saving, so the whole group is written
        /// at most once at the end.
        /// </summary>
        public void DeleteGroup(ProjectGroup group, bool saveProjectAndArchive) {
            //内容のレイアウトファイルを削除する。
            if (group.Template != null) {
                group.DeleteTemplate(false);
            }
            // The loop runs over a copy so that it stays valid if DeleteLayout removes entries
            // from group.Layouts.
            List<ProjectLayout> layouts = new List<ProjectLayout>(group.Layouts);
            foreach(ProjectLayout layout in layouts) {
                group.DeleteLayout(layout, false);
            }
            //グループを削除する。
            mGroups.Remove(group);
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Detaches the table's own data, then drops it from mTables and marks the project changed.
        /// </summary>
        public void DeleteTable(ProjectTable table, bool saveProjectAndArchive) {
            table.Remove();
            mTables.Remove(table);
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Detaches the graphic's own data, then drops it from mGraphics and marks the project
        /// changed.
        /// </summary>
        public void DeleteGraphic(ProjectGraphic graphic, bool saveProjectAndArchive) {
            graphic.Remove();
            mGraphics.Remove(graphic);
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Detaches the external character's own data, then drops it from mExChars and marks the
        /// project changed.
        /// </summary>
        public void DeleteExChar(ProjectExChar exChar, bool saveProjectAndArchive) {
            exChar.Remove();
            mExChars.Remove(exChar);
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Removes an internal resource from the list that holds it: its parent's SubInternals for
        /// a nested entry, or mInternals for a top-level one.
        /// </summary>
        public void DeleteInternal(ProjectInternal projectInternal, bool saveProjectAndArchive) {
            IList<ProjectInternal> imagineInternals = null;
            if (projectInternal.Parent != null) {
                imagineInternals = projectInternal.Parent.SubInternals;
            } else {
                imagineInternals = mInternals;
            }
            //内部リソースを削除する。
            if (imagineInternals != null && imagineInternals.Contains(projectInternal)) {
                imagineInternals.Remove(projectInternal);
                projectInternal.Remove();
                mIsChanged = true;
            }
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// 内部リソースを削除する（ファイルを更新する時に使用します）。
        /// </summary>
        /// <param name="pathBelowProjectName">プロジェクト名の下の一時ディレクトリからの
        /// 相対パス。</param>
        /// <param name="saveProjectAndArchive">true: 即座に書き込みを行う。
        /// false: 即座に書き込みを行わない。</param>
        public void DeleteInternal(string pathBelowProjectName, bool saveProjectAndArchive) {
            // Starts the recursive search at the top-level list mInternals.
            DeleteInternal(pathBelowProjectName, mInternals, saveProjectAndArchive);
        }

        /// <summary>
        /// 内部リソースを削除する（ファイルを更新する時に使用します）。
        /// </summary>
        /// <param name="pathBelowProjectName">プロジェクト名の下の一時ディレクトリからの
        /// 相対パス。</param>
        /// <param name="saveProjectAndArchive">true: 即座に書き込みを行う。
        /// false: 即座に書き込みを行わない。</param>
        public void DeleteInternal(string pathBelowProjectName, IList<ProjectInternal> internals,
            bool saveProjectAndArchive) {
            // Searches internals and every nested SubInternals list for entries whose temporary
            // path, made relative to the temporary directory, equals pathBelowProjectName ignoring
            // case, and removes each match from the list that holds it. A null list, as for an
            // entry without children, ends that branch.
            if (internals != null) {
                List<ProjectInternal> deletedInternals = new List<ProjectInternal>();
                foreach(ProjectInternal internl in internals) {
                    string filePath = ProjectInternal.GetPathBelowProjectName(internl.TemporaryPath,
                            mProjectArchive.TemporaryDirectory);
                    if (filePath.Equals(pathBelowProjectName,
                            StringComparison.CurrentCultureIgnoreCase)) {
                        // Matches are only collected here, because removing from internals inside
                        // this foreach would break the enumeration.
                        deletedInternals.Add(internl);
                    }
                    // Each entry's children are searched too, even when the entry itself matched,
                    // before the entry is taken out below.
                    DeleteInternal(pathBelowProjectName, internl.SubInternals, saveProjectAndArchive);
                }
                foreach(ProjectInternal deletedInternal in deletedInternals) {
                    internals.Remove(deletedInternal);
                    deletedInternal.Remove();
                    mIsChanged = true;
                }
            }
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }

        /// <summary>
        /// Removes every internal resource and sets mInternals to null, so later code sees no
        /// internal folder at all rather than an empty one. With mInternals already null nothing is
        /// changed or saved.
        /// </summary>
        public void DeleteInternalFolder(bool saveProjectAndArchive) {
            if (mInternals != null) {
                foreach(ProjectInternal internl in mInternals) {
                    internl.Remove();
                }
                mInternals = null;
                mIsChanged = true;
                if (saveProjectAndArchive) {
                    SaveProjectAndArchive();
                }
            }
        }

        /// <summary>
        /// Does nothing, not even a save, when the project has no firmware.
        /// </summary>
        public void DeleteFirmware(bool saveProjectAndArchive) {
            if (mFirmware == null) {
                return;
            }
            mFirmware.Remove();
            mFirmware = null;
            mIsChanged = true;
            if (saveProjectAndArchive) {
                SaveProjectAndArchive();
            }
        }
        #endregion 削除

        #region 貼り付け
        /// <summary>
        /// Pastes a preset layout. With 10 as PresetFormatNoMax and 10 preset layouts already
        /// present the paste is refused; with no input device info there is no limit.
        /// </summary>
        public OperationMessageCollection PastePresetLayout(ProjectPresetLayout projectPresetLayout) {
            InputDeviceInfo inputKey = InputDeviceInfo;
            if (inputKey != null && inputKey.FormatInfo.PresetFormatNoMax <= PresetLayouts.Count) {
                throw new ExceededMaximumNumberOfItemException();
            }
            // The finder must point at this project before SetDelegate and GetLayout, so the
            // layout is loaded in the context of the target project.
            projectPresetLayout.ProjectFinder = new ProjectItemFinder(this);
            //デリゲートを初期化する。
            projectPresetLayout.SetDelegate();
            //ファイルの初期化のためにレイアウトファイルを取得するとき。
            Layout sourceLayout = projectPresetLayout.GetLayout();
            // The loaded layout gets a finder tied to its new owner before ChangePrinter adapts it
            // to this project's DeviceInfo.
            sourceLayout.ConstructLayoutFinder(projectPresetLayout);
            //プリンターの設定の変更
            OperationMessageCollection changeMessages = projectPresetLayout.ChangePrinter(DeviceInfo);
            //リストに追加して保存
            AddPresetLayout(projectPresetLayout, false);
            SaveLayout(projectPresetLayout, false);
            //リソースの場合はコピー元のレイアウト参照を解放する。
            if (sourceLayout.IsSaved) {
                // When the source layout already counts as saved, the in-memory copy is dropped
                // after SaveLayout has written it, so later access goes through the project's
                // stored file.
                projectPresetLayout.LayoutReference = null;
            }
            return changeMessages;
        }

        /// <summary>
        /// Pastes a category under parent, or at the top when parent is null; there is no count
        /// limit and nothing is written to the archive here.
        /// </summary>
        public OperationMessageCollection PasteCategory(ProjectCategory projectCategory,
                ProjectCategory parent) {
            projectCategory.ProjectFinder = new ProjectItemFinder(this);
            OperationMessageCollection changeMessages = projectCategory.ChangePrinter(DeviceInfo);
            AddCategory(projectCategory, parent);
            return changeMessages;
        }

        /// <summary>
        /// Pastes a whole group. The template and every layout are loaded and given finders first,
        /// then all are adapted to DeviceInfo together, renumbered, added and saved one by one.
        /// </summary>
        public OperationMessageCollection PasteGroup(ProjectGroup projectGroup) {
            projectGroup.ProjectFinder = new ProjectItemFinder(this);
            ProjectTemplate srcTemplate = projectGroup.Template;
            if (srcTemplate != null) {
                srcTemplate.SetDelegate();
                Layout sourceLayout = srcTemplate.GetLayout();
                sourceLayout.ConstructLayoutFinder(srcTemplate);
            }
            foreach(ProjectLayout layout in projectGroup.Layouts) {
                layout.SetDelegate();
                Layout sourceLayout = layout.GetLayout();
                sourceLayout.ConstructLayoutFinder(layout);
            }
            //プリンターの設定の変更
            OperationMessageCollection changeMessages = projectGroup.ChangePrinter(DeviceInfo);
            //名前、No.の設定
            SetLayoutNameAndNo(projectGroup);
            //リストに追加して保存
            AddGroup(projectGroup);
            if (srcTemplate != null) {
                SaveLayout(srcTemplate, false);
                // LayoutReference is checked for null here because, unlike in the single-item
                // pastes, the reference is read again after SaveLayout.
                Layout sourceLayout = srcTemplate.LayoutReference;
                if (sourceLayout != null && sourceLayout.IsSaved) {
                    srcTemplate.LayoutReference = null;
                }
            }
            foreach(ProjectLayout layout in projectGroup.Layouts) {
                SaveLayout(layout, false);
                Layout sourceLayout = layout.LayoutReference;
                if (sourceLayout != null && sourceLayout.IsSaved) {
                    layout.LayoutReference = null;
                }
            }
            return changeMessages;
        }

        /// <summary>
        /// Pastes a template with its presets; there is no count limit check, only a renumber when
        /// the template's No is already in use.
        /// </summary>
        public OperationMessageCollection PasteTemplate(ProjectTemplate projectTemplate) {
            projectTemplate.ProjectFinder = new ProjectItemFinder(this);
            //デリゲートを初期化する。
            projectTemplate.SetDelegate();
            Layout sourceLayout = projectTemplate.GetLayout();
            sourceLayout.ConstructLayoutFinder(projectTemplate);
            //プリンターの設定の変更
            OperationMessageCollection changeMessages = projectTemplate.ChangePrinter(DeviceInfo);
            foreach(ProjectPreset preset in projectTemplate.Presets) {
                LayoutPreset lp = preset.LayoutPresetReference;
                if (lp != null) {
                    // Each preset that still holds its layout preset in memory has its data table
                    // rebuilt after the printer change, before the presets are saved below.
                    lp.RecreateDataTable();
                }
            }
            //リストに追加して保存
            if (IsExistLayoutNo(projectTemplate.No)) {
                // A clashing number is replaced by one from GetNotInUseTemplateLayoutNo, so the
                // pasted template never shares a number with an existing layout.
                projectTemplate.FileLayout.No = GetNotInUseTemplateLayoutNo();
            }
            foreach(ProjectPreset preset in projectTemplate.Presets) {
                // Presets are linked to the pasted template and this project before AddTemplate
                // and before their data is saved with SavePresetData.
                preset.ProjectTemplate = projectTemplate;
                preset.ProjectFinder = new ProjectItemFinder(this);
            }
            AddTemplate(projectTemplate);
            SaveLayout(projectTemplate, false);
            foreach(ProjectPreset preset in projectTemplate.Presets) {
                SavePresetData(preset, projectTemplate, false);
            }
            //リソースの場合はコピー元のレイアウト参照を解放する。
            if (sourceLayout.IsSaved) {
                projectTemplate.LayoutReference = null;
            }
            foreach(ProjectPreset preset in projectTemplate.Presets) {
                if (preset.IsSaved) {
                    // Saved presets drop their in-memory layout preset after SavePresetData has
                    // written them, as the template does with its layout above.
                    preset.LayoutPresetReference = null;
                }
            }
            return changeMessages;
        }

        /// <summary>
        /// Pastes one layout into group. With 50 as PrintFormatNoMax and 50 layouts in the project
        /// the paste is refused before anything changes.
        /// </summary>
        public OperationMessageCollection PasteLayout(ProjectLayout projectLayout,
                ProjectGroup group) {
            InputDeviceInfo inputKey = InputDeviceInfo;
            if (inputKey != null && inputKey.FormatInfo.PrintFormatNoMax <= Layouts.Count) {
                throw new ExceededMaximumNumberOfItemException();
            }
            projectLayout.ProjectFinder = new ProjectItemFinder(this);
            //デリゲートを初期化する。
            projectLayout.SetDelegate();
            //ファイルの初期化のためにレイアウトファイルを取得するとき。
            Layout sourceLayout = projectLayout.GetLayout();
            sourceLayout.ConstructLayoutFinder(projectLayout);
            //プリンターの設定の変更
            OperationMessageCollection changeMessages = projectLayout.ChangePrinter(DeviceInfo);
            //リストに追加して保存
            AddLayout(projectLayout, group);
            SaveLayout(projectLayout, false);
            //リソースの場合はコピー元のレイアウト参照を解放する。
            if (sourceLayout.IsSaved) {
                projectLayout.LayoutReference = null;
            }
            return changeMessages;
        }

        public OperationMessageCollection PasteTable(ProjectTable projectTable) {
            // The table count check runs outside the try block, so a limit or unsupported-format
            // error reaches the caller as an exception and no table is added.
            CheckAddingTableCount(projectTable.TableType, 1);
            projectTable.ProjectFinder = new ProjectItemFinder(this);
            OperationMessageCollection messages = new OperationMessageCollection();
            // Failures while adapting, adding or saving the table are not thrown; they come back
            // as one Error message naming the table, next to any printer change messages.
            try {
                //プリンターの設定の変更
                OperationMessageCollection changeMessages =
                    projectTable.ChangePrinter(DeviceInfo);
                messages.AddRange(changeMessages);
                //リストに追加して保存
                bool useUserTable = (projectTable.TableType != TableTypes.Entry);
                AddTable(projectTable, useUserTable);
                SaveTable(projectTable, false);
            } catch(Exception message) {
                string name = projectTable.ToString();
                OperationMessage mes = new OperationMessage(MessageSeverity.Error,
                    MessageFileTypes.Table, name, string.Empty, string.Empty, message.Message);
                messages.Add(mes);
            }
            return messages;
        }

        /// <summary>
        /// Pastes a graphic; the limit comes from the input device's function info, and there is no
        /// printer change step.
        /// </summary>
        public void PasteGraphic(ProjectGraphic projectGraphic) {
            InputDeviceInfo inputKey = InputDeviceInfo;
            if (inputKey != null && inputKey.FunctionInfo.GraphicEntryMax <= Graphics.Count) {
                throw new ExceededMaximumNumberOfItemException();
            }
            projectGraphic.ProjectFinder = new ProjectItemFinder(this);
            AddGraphic(projectGraphic, false);
            SaveGraphic(projectGraphic, false);
        }

        /// <summary>
        /// Pastes an external character; the limit comes from PrinterInfo rather than from the
        /// input device info.
        /// </summary>
        public void PasteExChar(ProjectExChar projectExChar) {
            PrinterInfo printKey = PrinterInfo;
            if (printKey != null && printKey.ExCharInfo.EntryMax <= ExChars.Count) {
                throw new ExceededMaximumNumberOfItemException();
            }
            projectExChar.ProjectFinder = new ProjectItemFinder(this);
            AddExChar(projectExChar, false);
            SaveExChar(projectExChar, false);
        }

        /// <summary>
        /// Pastes an internal resource and, recursively, its sub resources below pasteRootInternal,
        /// or below the default directory when it is null. An EntryMax of 0 means no limit, so the
        /// count check is skipped.
        /// </summary>
        public void PasteInternal(ProjectInternal sourceInternal, ProjectInternal pasteRootInternal,
                bool fileCheck) {
            PrinterInfo printKey = PrinterInfo;
            if (printKey != null && printKey.InternalInfo.EntryMax != 0 &&
                    printKey.InternalInfo.EntryMax <= Internals.Count) {
                throw new ExceededMaximumNumberOfItemException();
            }
            //貼り付けを行ったときに作成されるファイル
            //名前と個数をチェックする。
            string top;
            if (pasteRootInternal != null) {
                top = pasteRootInternal.RelativePath;
            } else {
                top = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);
            }
            string relativePath = Path.Combine(top, sourceInternal.FileName);
            // The path before de-duplication is kept to find out whether GetNoDuplicatInternalPath
            // changed it.
            string presentRelativePath = relativePath;
            relativePath = GetNoDuplicatInternalPath(relativePath, pasteRootInternal,
                    sourceInternal.IsTypeFile);
            //不正な名前で保存されていないかをチェックする。
            string relativePathWoProjectName =
                ProjectInternal.GetRelativePathWoProjectName(relativePath);
            // The name check runs when fileCheck asks for it or when the path was changed; for
            // example a source named a.png pasted where the returned path differs is checked,
            // while an unchanged path with fileCheck false is not.
            if (fileCheck || !relativePath.Equals(presentRelativePath,
                    StringComparison.CurrentCultureIgnoreCase)) {
                CheckInputInternalName(relativePath, pasteRootInternal);
            }
            //内部ファイルを作る。
            ProjectFileInternal newProjectFile =
                new ProjectFileInternal(relativePath, sourceInternal.IsTypeFile);
            ProjectInternal newProjectInternal = new ProjectInternal(sourceInternal.SourcePath,
                    newProjectFile, new ProjectItemFinder(this), false);
            //ファイルの場合は、内部ファイルを初期化する。
            if (sourceInternal.IsTypeFile) {
                // Only files have content to copy into the archive; a folder gets just its entry
                // and temporary data below.
                ProjectArchive.CopyFileFrom(sourceInternal.SourcePath, relativePath,
                        relativePathWoProjectName);
            }
            newProjectInternal.SaveTemporary(sourceInternal.SourcePath);
            //内部リソースフォルダーとして保存する。
            AddInternalDataFile(newProjectInternal, pasteRootInternal);
            //サブ内部リソース
            foreach(ProjectInternal sourceSubInternal in sourceInternal.SubInternals) {
                PasteInternal(sourceSubInternal, newProjectInternal, fileCheck);
            }
        }

        /// <summary>
        /// Pastes sourceInternal into an existing target entry pasteInternal, or into a new one
        /// when pasteInternal is null. This overload does no name check; a null sourceInternal does
        /// nothing.
        /// </summary>
        public void PasteInternal(ProjectInternal sourceInternal, ProjectInternal pasteInternal,
            ProjectInternal pasteRootInternal) {
            if (sourceInternal != null) {
                PrinterInfo printKey = PrinterInfo;
                if (printKey != null && printKey.InternalInfo.EntryMax != 0 &&
                        printKey.InternalInfo.EntryMax <= Internals.Count) {
                    throw new ExceededMaximumNumberOfItemException();
                }
                //フォルダーの場合
                if (pasteInternal == null) {
                    //貼り付けを行ったときに作成されるファイル
                    //名前と個数をチェックする。
                    string top;
                    if (pasteRootInternal != null) {
                        top = pasteRootInternal.RelativePath;
                    } else {
                        top = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);
                    }
                    string relativePath = Path.Combine(top, sourceInternal.FileName);
                    relativePath = GetNoDuplicatInternalPath(relativePath, pasteRootInternal,
                            sourceInternal.IsTypeFile);
                    //内部ファイルを作る。
                    ProjectFileInternal newProjectFile =
                        new ProjectFileInternal(relativePath, sourceInternal.IsTypeFile);
                    pasteInternal = new ProjectInternal(sourceInternal.SourcePath, newProjectFile,
                            new ProjectItemFinder(this), false);
                }
                //ファイルの場合は、内部ファイルをコピーする。
                string relativePath1 = pasteInternal.RelativePath;
                string relativePathWoProjectName =
                    ProjectInternal.GetRelativePathWoProjectName(relativePath1);
                if (sourceInternal.IsTypeFile) {
                    ProjectArchive.CopyFileFrom(sourceInternal.SourcePath, relativePath1,
                            relativePathWoProjectName);
                }
                pasteInternal.SaveTemporary(sourceInternal.SourcePath);
                //内部リソースフォルダーとして保存する。
                AddInternalDataFile(pasteInternal, pasteRootInternal);
                //サブ内部リソース
                foreach(ProjectInternal sourceSubInternal in sourceInternal.SubInternals) {
                    // Children always get a null target, so each one becomes a new entry under
                    // pasteInternal with its own de-duplicated path.
                    PasteInternal(sourceSubInternal, null, pasteInternal);
                }
            }
        }

        /// <summary>
        /// Collects from the flat mInternals list the entries at or below rootInternal, matching by
        /// RelativePath.
        /// </summary>
        public IList<ProjectInternal> GetSubInternals(ProjectInternal rootInternal, bool rootInclude) {
            List<ProjectInternal> subInternals = new List<ProjectInternal>();
            string rootPath = rootInternal.RelativePath;
            string subPath = string.Empty;
            if (rootInternal.IsTypeFolder) {
                // A trailing separator makes the prefix match whole folder names: for a folder
                // root Res\img, Res\img\a.png matches but Res\img2 does not. For a file root
                // subPath stays empty, so only the root itself can be returned.
                subPath = rootPath + Path.DirectorySeparatorChar;
            }
            foreach(ProjectInternal internl in mInternals) {
                // The root is matched ignoring case, while the prefix test uses StartsWith with
                // the current culture and is case-sensitive.
                if (rootInclude && internl.RelativePath.Equals(rootPath,
                        StringComparison.CurrentCultureIgnoreCase)) {
                    subInternals.Add(internl);
                } else if (!string.IsNullOrEmpty(subPath) &&
                        internl.RelativePath.StartsWith(subPath)) {
                    subInternals.Add(internl);
                }
            }
            return subInternals;
        }
        #endregion 貼り付け
        #region レイアウト更新
        /// <summary>
        /// Throws when adding a table of tableType would exceed the input device's table limits;
        /// without input device info every type is accepted. The count argument is not used in the
        /// checks.
        /// </summary>
        public void CheckAddingTableCount(TableTypes tableType, int count) {
            InputDeviceInfo inputDevice = InputDeviceInfo;
            if (inputDevice != null) {
                InputDeviceTableInfo tableInfo = inputDevice.TableInfo;
                int max = tableInfo.EntryMax;
                // For the ELabeDesigner tool 10 entries are taken off the limit when it is at
                // least 10: an EntryMax of 30 becomes 20, while an EntryMax of 5 stays 5.
                if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner &&
                    10 <= max) {
                    max = max - 10;
                }
                switch(tableType) {
                    // Graphic tables are not counted against any limit.
                    case TableTypes.Graphic:
                        break;
                    case TableTypes.Entry:
                        // A limit of 0 or less means the device has no entry tables, which is
                        // reported as an unsupported table rather than as a full list.
                        if (max <= 0) {
                            throw new NotSupportedFormatException(ErrorMessage.NotSupportedTable);
                        }
                        if (max <= EntryTables.Count) {
                            throw new ExceededMaximumNumberOfItemException();
                        }
                        break;
                    case TableTypes.User:
                        // A user table is refused only when the device defines no user tables and
                        // the entry tables already reach the limit.
                        if (tableInfo.UserTables.Count <= 0 &&
                            max <= EntryTables.Count) {
                            throw new ExceededMaximumNumberOfItemException();
                        }
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }
        }

        /// <summary>
        /// Renumbers and renames a pasted group's layouts so that no number clashes with a layout
        /// in the project or with one already handled from this group, after checking that the
        /// combined count stays within PrintFormatNoMax.
        /// </summary>
        private void SetLayoutNameAndNo(ProjectGroup group) {
            List<ProjectLayout> newLayouts = new List<ProjectLayout>(group.Layouts);
            newLayouts.Sort();
            InputDeviceInfo inputKey = InputDeviceInfo;
            if (inputKey != null && Layouts.Count + newLayouts.Count >
                    inputKey.FormatInfo.PrintFormatNoMax) {
                throw new ExceededMaximumNumberOfItemException();
            }
            int max;
            if (inputKey == null) {
                max = int.MaxValue;
            } else {
                max = inputKey.FormatInfo.PrintFormatNoMax;
            }
            // New numbers continue from the highest number in use. With layouts 1 to 5 in the
            // project, a limit of 10 and pasted layouts 3 and 8, layout 3 clashes and becomes 6,
            // while 8 keeps its number.
            int no = GetMaxInUseLayoutNo();
            List<ProjectLayout> supprotLayouts = new List<ProjectLayout>();
            foreach (ProjectLayout layout in newLayouts) {
                int n = layout.FileLayout.No;
                bool isExist = IsExistLayoutNo(n);
                if (!isExist) {
                    foreach(ProjectLayout l in supprotLayouts) {
                        if (l.No == n) {
                            isExist = true;
                            break;
                        }
                    }
                }
                if (isExist) {
                    // Once the running number has reached the limit, a clashing layout takes a
                    // free number from GetNotInUseLayoutNo, which is given the layouts already
                    // placed.
                    if (no >= max) {
                        n = GetNotInUseLayoutNo(supprotLayouts);
                    } else {
                        no++;
                        n = no;
                    }
                }
                string name = layout.Name;
                layout.FileLayout.No = n;
                // The file name is the number padded to four digits plus the old name, so number 6
                // with name Menu gives #0006_Menu.
                string newName = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}", n, name);
                layout.SetFileName(newName);
                // Every handled layout is remembered, so a later layout in the same group with the
                // same number is treated as a clash.
                supprotLayouts.Add(layout);
            }
            ProjectTemplate newTemplate = group.Template;
            if (newTemplate != null) {
                if (IsExistLayoutNo(newTemplate.No)) {
                    newTemplate.FileLayout.No = GetNotInUseTemplateLayoutNo();
                }
            }
        }
        #endregion レイアウト更新
        #region テキストコピー
        /// <summary>
        /// Renames a copied item by adding (1), (2) and so on until its name no longer matches an
        /// item of the same kind in the project. Nothing happens when printer or input device info
        /// is missing; an unsupported item type throws.
        /// </summary>
        public void SetCopyName(ProjectBase projectItem) {
            PrinterInfo printKey = mSettings.PrinterInfo;
            InputDeviceInfo inputKey = mSettings.InputDeviceInfo;
            if (printKey == null || inputKey == null) {
                return;
            }
            Encoding enc = printKey.Encoding;
            if (enc == null) {
                // Without a printer encoding the system default encoding is used to count bytes,
                // since name limits are in bytes.
                enc = Encoding.Default;
            }
            int nameLengthMax;
            if (projectItem is ProjectTable) {
                int no = ((ProjectTable)projectItem).No;
                // Tables have a name limit that depends on their number; all other items use the
                // format name limit.
                nameLengthMax = inputKey.TableInfo.GetTableNameLengthMax(no);
            } else {
                nameLengthMax = inputKey.FormatInfo.FormatNameLengthMax;
            }
            // The original name is kept so that each new suffix replaces the last one: the second
            // try gives Sale(2), not Sale(1)(2).
            string itemName = projectItem.Name;
            int number = 1;
            bool isAdding = true;
            while (isAdding) {
                string newName = projectItem.Name;
                if (projectItem is ProjectPresetLayout) {
                    isAdding = false;
                    foreach(ProjectPresetLayout preset in mPresetLayouts) {
                        int cp = string.Compare(preset.Name, newName,
                            StringComparison.OrdinalIgnoreCase);
                        if (cp == 0) {
                            isAdding = true;
                            break;
                        }
                    }
                } else if (projectItem is ProjectGroup) {
                    // A group name counts as taken when GetGroup finds a group with it.
                    ProjectGroup group = GetGroup(newName);
                    isAdding = (group != null);
                } else if (projectItem is ProjectTable) {
                    isAdding = false;
                    foreach(ProjectTable table in mTables) {
                        int cp = string.Compare(table.Name, newName,
                            StringComparison.OrdinalIgnoreCase);
                        if (cp == 0) {
                            isAdding = true;
                            break;
                        }
                    }
                } else if (projectItem is ProjectGraphic) {
                    isAdding = false;
                    foreach(ProjectGraphic graphic in mGraphics) {
                        int cp = string.Compare(graphic.Name, newName,
                            StringComparison.OrdinalIgnoreCase);
                        if (cp == 0) {
                            isAdding = true;
                            break;
                        }
                    }
                } else if (projectItem is ProjectExChar) {
                    isAdding = false;
                    foreach(ProjectExChar exChar in mExChars) {
                        int cp = string.Compare(
                            exChar.Name, newName, StringComparison.OrdinalIgnoreCase);
                        if (cp == 0) {
                            isAdding = true;
                            break;
                        }
                    }
                } else {
                    throw new NotSupportedException();
                }
                if (isAdding) {
                    string n = number.ToString(CultureInfo.InvariantCulture);
                    string num_name = "(" + n + ")";
                    // The suffix's byte length is taken off the limit before trimming: with a
                    // limit of 20 bytes, (1) takes 3 bytes, so the name is trimmed to 17 bytes and
                    // then gets (1).
                    int length = nameLengthMax - enc.GetByteCount(num_name);
                    string trimName = printKey.TrimByte(itemName, length, true) + num_name;
                    if (projectItem is ProjectPresetLayout) {
                        // Numbered items keep their number prefix, so a table numbered 3 named
                        // Sale becomes #0003_Sale(1); groups get the trimmed name with the suffix
                        // only.
                        newName = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}",
                            ((ProjectPresetLayout)projectItem).No, trimName);
                    } else if (projectItem is ProjectTable) {
                        newName = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}",
                            ((ProjectTable)projectItem).No, trimName);
                    } else if (projectItem is ProjectGraphic) {
                        newName = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}",
                            ((ProjectGraphic)projectItem).No, trimName);
                    } else if (projectItem is ProjectExChar) {
                        newName = string.Format(CultureInfo.InvariantCulture, "#{0:D4}_{1}",
                            ((ProjectExChar)projectItem).No, trimName);
                    } else {
                        newName = trimName;
                    }
                    // The next pass of the loop compares projectItem.Name again, so the loop ends
                    // once that name no longer matches an existing item.
                    projectItem.SetFileName(newName);
                    number++;
                }
            }
        }
        /// <summary>
        /// Moves the selected categories one place up among their siblings. Top-level categories
        /// are moved here only when all of them are in mCategories; sub categories are handed to
        /// their parent. The first selected category's parent decides which case applies.
        /// </summary>
        public void MoveUpCategories(IList<ProjectCategory> movingCategories) {
            if (movingCategories.Count > 0) {
                ProjectCategory parent = movingCategories[0].Parent;
                if (parent == null) {
                    List<ProjectCategory> categories = new List<ProjectCategory>(mCategories);
                    bool exist = true;
                    foreach(ProjectCategory cate in movingCategories) {
                        if (!categories.Contains(cate)) {
                            exist = false;
                            break;
                        }
                    }
                    if (exist) {
                        // Walking a snapshot from the top swaps each selected category with the
                        // one above, so neighbouring selections move as a block: in A, B, C, D,
                        // moving B and C gives B, C, A, D.
                        foreach(ProjectCategory cate in categories) {
                            if (movingCategories.Contains(cate)) {
                                int i = mCategories.IndexOf(cate);
                                if (i - 1 < 0) {
                                    // When a selected category is already first, the loop stops,
                                    // so a selection of A and C in A, B, C, D moves nothing.
                                    break;
                                }
                                mCategories.RemoveAt(i);
                                mCategories.Insert(i - 1, cate);
                                IsChanged = true;
                            }
                        }
                    }
                } else {
                    parent.MoveUpSubCategories(movingCategories);
                }
            }
        }
        /// <summary>
        /// Moves the selected categories one place down, the mirror of MoveUpCategories, with the
        /// same top-level and parent cases.
        /// </summary>
        public void MoveDownCategories(IList<ProjectCategory> movingCategories) {
            if (movingCategories.Count > 0) {
                ProjectCategory parent = movingCategories[0].Parent;
                if (parent == null) {
                    List<ProjectCategory> categories = new List<ProjectCategory>(mCategories);
                    bool exist = true;
                    foreach(ProjectCategory cate in movingCategories) {
                        if (!categories.Contains(cate)) {
                            exist = false;
                            break;
                        }
                    }
                    if (exist) {
                        // The snapshot is walked from the bottom so neighbouring selections move
                        // as a block: in A, B, C, D, moving B and C gives A, D, B, C; a selection
                        // that includes the last category moves nothing.
                        categories.Reverse();
                        foreach(ProjectCategory cate in categories) {
                            if (movingCategories.Contains(cate)) {
                                int i = mCategories.IndexOf(cate);
                                if (i + 1 >= mCategories.Count) {
                                    break;
                                }
                                mCategories.RemoveAt(i);
                                mCategories.Insert(i + 1, cate);
                                IsChanged = true;
                            }
                        }
                    }
                } else {
                    parent.MoveDownSubCategories(movingCategories);
                }
            }
        }

        /// <summary>
        /// Stores both tax rates in the settings, applies them to every preset layout, template and
        /// group layout, and saves the project once. Errors from single layouts are collected and
        /// returned rather than thrown; any other failure sets the error status and is thrown
        /// again.
        /// </summary>
        public List<BatchConversionError> ChangeTaxRate(decimal newTaxRate, decimal newTaxRate2,
                IProgress progress) {
            List<BatchConversionError> errors = new List<BatchConversionError>();
            mSettings.TaxRate = newTaxRate;
            mSettings.TaxRate2 = newTaxRate2;
            try {
                if (progress != null) {
                    progress.Minimum = 0;
                    progress.Maximum = 100;
                    progress.Step = 1;
                    progress.Value = 0;
                    // The progress range of 100 is a starting value; it is replaced by the number
                    // of layouts once the list is built.
                    progress.Text = DisplayString.StatusChangingTaxRate;
                    progress.Show();
                }
                //ファイルのリストを作る。
                List<ProjectLayout> layouts = new List<ProjectLayout>();
                // The work order is sorted preset layouts, then sorted templates, then each
                // group's sorted layouts in group order.
                List<ProjectPresetLayout> presetLayouts = new List<ProjectPresetLayout>(
                    PresetLayouts);
                presetLayouts.Sort();
                foreach(ProjectPresetLayout layout in presetLayouts) {
                    layouts.Add(layout);
                }
                List<ProjectTemplate> templates = new List<ProjectTemplate>(Templates);
                templates.Sort();
                foreach(ProjectTemplate template in templates) {
                    layouts.Add(template);
                }
                foreach(ProjectGroup group in mGroups) {
                    List<ProjectLayout> groupLayouts = new List<ProjectLayout>(group.Layouts);
                    groupLayouts.Sort();
                    foreach(ProjectLayout layout in groupLayouts) {
                        layouts.Add(layout);
                    }
                }
                //カウンターの設定
                if (progress != null) {
                    progress.Maximum = layouts.Count;
                }
                foreach(ProjectLayout layout in layouts) {
                    try {
                        layout.ChangeTaxRate(newTaxRate, newTaxRate2);
                    } catch(Exception e) {
                        // A failing template is recorded alone; any other layout is recorded with
                        // its group when GetGroup finds one, otherwise alone.
                        if(layout is ProjectTemplate) {
                            errors.Add(new BatchConversionError(layout, e.Message));
                        } else {
                            ProjectGroup group = GetGroup(layout);
                            if (group == null) {
                                errors.Add(new BatchConversionError(layout, e.Message));
                            } else {
                                errors.Add(new BatchConversionError(group, layout, e.Message));
                            }
                        }
                    }
                    if (progress != null) {
                        progress.PerformStep();
                    }
                }
                // The project is saved even when some layouts failed, so the layouts that changed
                // are kept.
                SaveProjectAndArchive();
                if (progress != null) {
                    if (errors.Count > 0) {
                        progress.Text = DisplayString.StatusChangingTaxRateError;
                    } else {
                        progress.Text = DisplayString.StatusChangingTaxRateCompleted;
                    }
                }
            } catch {
                if (progress != null) {
                    progress.Text = DisplayString.StatusChangingTaxRateError;
                }
                throw;
            } finally {
                if (progress != null) {
                    // The progress display is hidden on every path, including after a thrown
                    // error.
                    progress.Hide();
                }
            }
            return errors;
        }
    #endregion テキストコピー
    }
}
