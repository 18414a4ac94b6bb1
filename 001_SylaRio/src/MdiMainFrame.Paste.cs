/*
 * Copies project items to the Windows clipboard and pastes copied items into the active project.
 * The copy and cut helpers either wrap ProjectGraphic, ProjectExChar or ProjectInternal items in a
 * data object stored under their own data type, or put one relative path on the clipboard as text;
 * they return the items they handled. The paste helpers share one pattern: return an empty message
 * collection when no project is open, check item limits or printer compatibility against one
 * reference layout, paste each non-null item while collecting its check and registration messages,
 * and save the project and archive once if anything was pasted. PasteTemplates and
 * PastePresetLayouts turn items into each other's type when the project kind does not match and
 * hand them over, so each list is pasted in the form the project uses.
 */
using DalleTro;
using DalleTro.ClipboardData;
using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio;
using SylaRio.Language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    public partial class MdiMainFrame : Form, IProgress
    {
        /// <summary>
        /// Returns the graphics produced by ProjectGraphicData.SetGraphics, not the input list. The
        /// result is empty, and the clipboard is left untouched, when no project is active or
        /// SetGraphics returns null.
        /// </summary>
        private IList<ProjectGraphic> CopyGraphics(IList<ProjectGraphic> graphics)
        {
            var tmpGraphics = new List<ProjectGraphic>();

            Project project = ActiveProject;
            if (null != project)
            {
                // The input is copied into a new list before ToArray, so SetGraphics works on a
                // separate array and not on the caller's list.
                var graphicsToBind = new List<ProjectGraphic>(graphics);

                var data = new ProjectGraphicData();
                var pastedGraphics = data.SetGraphics(
                    graphicsToBind.ToArray(), project.LayoutSettings, project.ProjectArchive);

                // The clipboard is only replaced when SetGraphics produced a result, so a failed
                // conversion leaves the previous clipboard content in place.
                if (null != pastedGraphics)
                {
                    tmpGraphics.AddRange(pastedGraphics);

                    var obj = new DataObject();
                    // SetData with a Type stores the object under that type's full name as the
                    // format, so a reader must ask for the same ProjectGraphicData type to get it
                    // back.
                    obj.SetData(typeof(ProjectGraphicData), data);
                    Clipboard.SetDataObject(obj);
                }
            }
            return tmpGraphics;
        }

        /// <summary>
        /// Works the same way as CopyGraphics, but uses ProjectExCharData and its SetExChars. It
        /// returns the items SetExChars produced, or an empty list when there is no project or
        /// SetExChars returns null.
        /// </summary>
        private IList<ProjectExChar> CopyExChars(IList<ProjectExChar> exChars)
        {
            var tmpExChars = new List<ProjectExChar>();

            Project project = ActiveProject;
            if (null != project)
            {
                var exCharsToBind = new List<ProjectExChar>(exChars);

                var data = new ProjectExCharData();
                var pastedExChars = data.SetExChars(
                    exCharsToBind.ToArray(), project.LayoutSettings, project.ProjectArchive);

                if (null != pastedExChars)
                {
                    tmpExChars.AddRange(pastedExChars);

                    var obj = new DataObject();
                    obj.SetData(typeof(ProjectExCharData), data);
                    Clipboard.SetDataObject(obj);
                }
            }
            return tmpExChars;
        }

        /// <summary>
        /// Unlike the graphics and ProjectExChar helpers, this returns the input items themselves,
        /// in input order, rather than converted copies. It returns an empty list when there is no
        /// project or the input is null.
        /// </summary>
        private IList<ProjectInternal> CopyInternals(IList<ProjectInternal> projectInternals)
        {
            var tmpInternals = new List<ProjectInternal>();

            // プロジェクトがあること
            var project = ActiveProject;
            if (null != project)
            {
                if (null != projectInternals)
                {
                    // コピーするパスを作成する。
                    var tmpPathList = new List<string>();
                    // TemporaryPath values are gathered only so that the count check below can
                    // run; the paths themselves are not put on the clipboard.
                    foreach (ProjectInternal tmpProjectInternal in projectInternals)
                    {
                        tmpPathList.Add(tmpProjectInternal.TemporaryPath);
                        tmpInternals.Add(tmpProjectInternal);
                    }

                    // バイナリデータ返却用
                    var data = new ProjectInternalData();

                    // ファイルパスからファイルを探して返却用へ
                    data.SetInternals(tmpInternals.ToArray(), true);

                    // ファイルをコピーする。
                    if (0 < tmpPathList.Count)
                    {
                        var obj = new DataObject();
                        obj.SetData(typeof(ProjectInternalData), data);
                        Clipboard.SetDataObject(obj);
                    }
                }
            }
            return tmpInternals;
        }

        /// <summary>
        /// Copies a path as plain text instead of binary data. Every input item is returned, but
        /// only the first item's path reaches the clipboard.
        /// </summary>
        private IList<ProjectInternal> CopyPathInternals(IList<ProjectInternal> projectInternals)
        {
            var tmpInternals = new List<ProjectInternal>();

            // プロジェクトがあること
            Project project = ActiveProject;
            if (null != project)
            {
                if (null != projectInternals)
                {
                    // コピーするパスを作成する。
                    var tmpPathList = new List<string>();
                    foreach (ProjectInternal tmpProjectInternal in projectInternals)
                    {
                        // The relative path is cut using the Name of the mProject field, not the
                        // project local read from ActiveProject above.
                        tmpPathList.Add(tmpProjectInternal.substringDefaultRelativeDirectoryPath(mProject.Name));
                        tmpInternals.Add(tmpProjectInternal);
                    }

                    // ファイルパスをコピーする。
                    if (0 < tmpPathList.Count)
                    {
                        var obj = new DataObject();
                        // Only the first path is used. Backslashes become forward slashes, so for
                        // example "dir\sub\a.png" is copied as "dir/sub/a.png".
                        var path = tmpPathList[0];
                        char x = '/', y = '\\';
                        obj.SetText(path.Replace(y, x));
                        Clipboard.SetDataObject(obj);
                    }
                }
            }
            return tmpInternals;
        }

        /// <summary>
        /// Same steps as CopyInternals; only the false flag given to SetInternals differs, so the
        /// cut and copy variants put differently prepared ProjectInternalData on the clipboard.
        /// </summary>
        private IList<ProjectInternal> CutInternals(IList<ProjectInternal> projectInternals)
        {
            var tmpInternals = new List<ProjectInternal>();

            // プロジェクトがあること
            Project project = ActiveProject;
            if (project != null)
            {
                if (null != projectInternals)
                {
                    // コピーするパスを作成する。
                    var tmpPathList = new List<string>();
                    foreach (ProjectInternal tmpProjectInternal in projectInternals)
                    {
                        tmpPathList.Add(tmpProjectInternal.TemporaryPath);
                        tmpInternals.Add(tmpProjectInternal);
                    }

                    // バイナリデータ返却用
                    var data = new ProjectInternalData();

                    // ファイルパスからファイルを探して返却用へ
                    data.SetInternals(tmpInternals.ToArray(), false);

                    // ファイルをコピーする。
                    if (0 < tmpPathList.Count)
                    {
                        var obj = new DataObject();
                        obj.SetData(typeof(ProjectInternalData), data);
                        Clipboard.SetDataObject(obj);
                    }
                }
            }
            return tmpInternals;
        }

        /// <summary>
        /// Pastes preset layouts and returns the messages gathered for each one. The result is
        /// empty when the paste is skipped, either because no project is open, the printer check
        /// fails or the user cancels.
        /// </summary>
        private OperationMessageCollection PastePresetLayouts(IList<ProjectPresetLayout> presetLayouts)
        {
            var messages = new OperationMessageCollection();

            var project = this.ActiveProject;
            if (null == project)
            {
                return messages;
            }

            // プリセット無しのプロジェクトの場合
            if (!project.IsPresetTableProject)
            {
                var templates = new List<ProjectTemplate>();

                foreach (var preset in presetLayouts)
                {
                    var template = new ProjectTemplate(preset.FileLayout, preset.ProjectFinder);

                    var layout = preset.LayoutReference;
                    template.LayoutReference = layout;
                    // Swaps the preset number and name fields with the layout number and name
                    // fields, so the values held as preset fields move into the fields a template
                    // uses. PasteTemplates performs the reverse swap.
                    layout.SwapReferenceFieldDirectly(layout.ItemPresetNo, layout.ItemLayoutNo);
                    layout.SwapReferenceFieldDirectly(layout.ItemPresetName, layout.ItemLayoutName);

                    template.SetFileName(preset.Name);
                    templates.Add(template);
                }

                messages = PasteTemplates(templates);
                return messages;
            }

            Layout refLayout = null;
            // Looks for the first non-null preset with a LayoutReference. One reference is enough
            // because the printer check below compares only that layout with the project.
            foreach (var preset in presetLayouts)
            {
                if( null!= preset )
                {
                    refLayout = preset.LayoutReference;
                }

                if( null!=refLayout )
                {
                    break;
                }
            }

            if( null!=refLayout )
            {
                LayoutSettings projectSettings = project.LayoutSettings;
                int projectPrinterNo = projectSettings.PrinterNo;
                String projectInputDeviceType = projectSettings.InputDeviceType;
                // If the project's own printer and input device type give no DeviceInfo, the paste
                // is dropped silently with an empty result.
                DeviceInfo projectDeviceInfo = DeviceInfo.GetDeviceInfo(projectPrinterNo, projectInputDeviceType);
                if (null == projectDeviceInfo)
                {
                    return messages;
                }

                LayoutSettings layoutSettings = refLayout.Settings;
                int layoutPrinterNo = layoutSettings.PrinterNo;
                String layoutInputDeviceType = layoutSettings.InputDeviceType;
                DeviceInfo layoutDeviceInfo = DeviceInfo.GetDeviceInfo(layoutPrinterNo, layoutInputDeviceType);

                // A reference layout whose printer is unknown is rejected with a message box, and
                // nothing is pasted.
                if (null == layoutDeviceInfo)
                {
                    MessageBox.Show(
                        ErrorMessage.NotSupportedPrinterData,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return messages;
                }

                // A different printer number or input device type does not block the paste; the
                // user is asked, and only OK lets it continue.
                if (layoutPrinterNo != projectPrinterNo || layoutInputDeviceType != projectInputDeviceType)
                {
                    string layoutPrinterName = layoutDeviceInfo.PrinterInfo.Name;
                    string projectPrinterName = projectDeviceInfo.PrinterInfo.Name;
                    string message = string.Format(
                        CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter,
                            layoutPrinterName, projectPrinterName);
                    DialogResult result = MessageBox.Show(
                        message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    if (DialogResult.OK != result)
                    {
                        return messages;
                    }
                }
            }

            bool changed = false;
            // Null presets are skipped. For each remaining preset, the check messages come before
            // the registration messages, and all of them are tagged with the preset's ToString
            // text before they are merged.
            foreach( var preset in presetLayouts )
            {
                if (null != preset)
                {
                    var tmpMessages = new OperationMessageCollection();

                    var checkMessages = CheckLayoutForPaste(preset);
                    tmpMessages.AddRange(checkMessages);

                    // ツリーへ登録する
                    var registMessages = project.PastePresetLayout(preset);
                    tmpMessages.AddRange(registMessages);
                    changed = true;
                    tmpMessages.SetFileInfo(MessageFileTypes.PresetLayout, ((object)preset).ToString());
                    messages.AddRange(tmpMessages);
                }
            }
            // Saving happens once after the loop, and only if at least one preset was pasted.
            if( changed )
            {
                project.SaveProjectAndArchive();
            }
            return messages;
        }

        /// <summary>
        /// Checks the category limit before anything is pasted, so an
        /// ExceededMaximumNumberOfItemException leaves the project unchanged. The returned
        /// collection is always empty.
        /// </summary>
        private OperationMessageCollection PasteCategories(IList<ProjectCategory> categories, ProjectCategory parent)
        {
            var messages = new OperationMessageCollection();

            var project = this.ActiveProject;
            if (null == project)
            {
                return messages;
            }

            var tmpSetting = project.InputDeviceInfo;
            // When the project has no InputDeviceInfo, no limits are checked and the categories
            // are pasted without any check.
            if( null!=tmpSetting )
            {
                var maxCategoryCount = tmpSetting.CategoryInfo.EntryMax;
                int projectCategoryCount;
                // A null parent means the categories go to the top level, so the project's root
                // category count is the one compared with the limit.
                if ( null==parent )
                {
                    projectCategoryCount = project.Categories.Count;
                }
                else
                {
                    projectCategoryCount = parent.SubCategories.Count;
                }

                // Example: with EntryMax 10, 8 existing categories and 3 pasted ones, 8 + 3 = 11
                // is more than 10, so the method throws. The count includes any null entries in
                // the list.
                if (maxCategoryCount < (projectCategoryCount + categories.Count))
                {
                    throw new ExceededMaximumNumberOfItemException();
                }

                // 階層のチェック
                foreach (var category in categories)
                {
                    CheckSubCategoryCount(category, maxCategoryCount);
                }
            }

            bool changed = false;
            foreach( var category in categories )
            {
                if( null!= category )
                {
                    project.PasteCategory( category, parent );
                    changed = true;
                }
            }

            if (changed)
            {
                project.SaveProjectAndArchive();
            }

            return messages;
        }

        /// <summary>
        /// Walks the category tree depth first and throws at the first category whose direct
        /// subcategories number more than maxCategoryCount. Each level is checked on its own, so a
        /// tree can hold more categories in total than the limit.
        /// </summary>
        private void CheckSubCategoryCount(ProjectCategory category, int maxCategoryCount)
        {
            var subCategories = category.SubCategories;

            if (maxCategoryCount < subCategories.Count)
            {
                throw new ExceededMaximumNumberOfItemException();
            }

            foreach (var sub in subCategories)
            {
                CheckSubCategoryCount(sub, maxCategoryCount);
            }
        }

        /// <summary>
        /// Pastes groups together with their template and ordinary layouts. The layout limit is
        /// checked before any dialog or paste, and an ExceededMaximumNumberOfItemException leaves
        /// the project unchanged.
        /// </summary>
        private OperationMessageCollection PasteGroups(IList<ProjectGroup> groups)
        {
            var messages = new OperationMessageCollection();

            var project = this.ActiveProject;
            if (null == project)
            {
                return messages;
            }

            // プロジェクトの型と貼り付け元の型は一致しているであろう想定
            var deviceInfo = project.InputDeviceInfo;
            int layoutCount;

            // 1プロジェクト出力可能枚数を超えないかのチェック
            if (null != deviceInfo)
            {
                // Example: PrintFormatEntryMax 100, 95 layouts in the project, and groups holding
                // 3 and 4 layouts give 102, which is more than 100, so the method throws.
                layoutCount = project.Layouts.Count;
                foreach( var tmpGroup in groups )
                {
                    layoutCount += tmpGroup.Layouts.Count;
                }

                if (deviceInfo.FormatInfo.PrintFormatEntryMax < layoutCount)
                {
                    throw new ExceededMaximumNumberOfItemException();
                }
            }

            // 型チェック
            Layout refLayout = null;

            // The reference layout is the template's layout of the first group that has one;
            // otherwise it is the first non-null layout in that group's Layouts. The search stops
            // at the first group that yields a reference.
            foreach( var tmpGroup in groups )
            {
                if (null != tmpGroup)
                {
                    // テンプレート用
                    var template = tmpGroup.Template;
                    if (null==refLayout && null != template)
                    {
                        refLayout = template.LayoutReference;
                    }

                    // 途中レイアウトデータ
                    foreach (var tmpLayout in tmpGroup.Layouts)
                    {
                        if (null == refLayout && null != tmpLayout)
                        {
                            refLayout = tmpLayout.LayoutReference;
                        }
                    }
                }

                if (null != refLayout)
                {
                    break;
                }
            }

            if (null != refLayout)
            {
                LayoutSettings projectSettings = project.LayoutSettings;
                int projectPrinterNo = projectSettings.PrinterNo;
                String projectInputDeviceType = projectSettings.InputDeviceType;
                DeviceInfo projectDeviceInfo = DeviceInfo.GetDeviceInfo(projectPrinterNo, projectInputDeviceType);

                if (null == projectDeviceInfo)
                {
                    return messages;
                }

                LayoutSettings layoutSettings = refLayout.Settings;
                int layoutPrinterNo = layoutSettings.PrinterNo;
                String layoutInputDeviceType = layoutSettings.InputDeviceType;
                DeviceInfo layoutDeviceInfo = DeviceInfo.GetDeviceInfo(
                    layoutPrinterNo, layoutInputDeviceType);

                if (null == layoutDeviceInfo)
                {
                    MessageBox.Show(
                        ErrorMessage.NotSupportedPrinterData,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return messages;
                }

                if (layoutPrinterNo != projectPrinterNo || layoutInputDeviceType != projectInputDeviceType)
                {
                    string layoutPrinterName = layoutDeviceInfo.PrinterInfo.Name;
                    string projectPrinterName = projectDeviceInfo.PrinterInfo.Name;
                    string message = string.Format(
                        CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter,
                        layoutPrinterName, projectPrinterName);
                    DialogResult result = MessageBox.Show(
                        message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    if (DialogResult.OK != result)
                    {
                        return messages;
                    }
                }
            }

            // 貼り付け処理
            bool changed = false;
            foreach (var group in groups)
            {
                if (null != group)
                {
                    ProjectGroup tmpGroup;
                    var template = group.Template;
                    // A group without a template is pasted as a new empty group with the same
                    // name, and its ordinary layouts are then added to that new group.
                    if (null == template)
                    {
                        // テンプレート未設定なので空のグループとして貼り付け
                        tmpGroup = new ProjectGroup(group.Name, null);
                        project.PasteGroup(tmpGroup);
                        changed = true;
                    }
                    else
                    {
                        var tmpMessages = new OperationMessageCollection();

                        var checkMessages = CheckLayoutForPaste(template);
                        tmpMessages.AddRange(checkMessages);

                        var registMessages = project.PasteTemplate(template);
                        tmpMessages.AddRange(registMessages);
                        changed = true;
                        tmpMessages.SetFileInfo(MessageFileTypes.Template, ((object)template).ToString());
                        messages.AddRange(tmpMessages);

                        // 貼り付けたテンプレートを含むグループを取得する
                        tmpGroup = template.ProjectFinder.GetProjectGroupByTemplate(template);
                    }

                    // 途中経過ファイルも取得する (テンプレート以外で)
                    foreach (var tmpLayout in group.Layouts)
                    {
                        // Templates and preset layouts in the group's list are skipped here, so
                        // only ordinary layouts go through PasteLayout.
                        if ((null != tmpLayout) &&
                            !(tmpLayout is ProjectTemplate) &&
                            !(tmpLayout is ProjectPresetLayout))
                        {
                            var tmpMessages = new OperationMessageCollection();

                            var checkMessages = CheckLayoutForPaste(tmpLayout);
                            tmpMessages.AddRange(checkMessages);

                            // グループに登録する
                            var registMessages = project.PasteLayout(tmpLayout, tmpGroup);
                            tmpMessages.AddRange(registMessages);
                            changed = true;
                            tmpMessages.SetFileInfo(MessageFileTypes.Layout, ((object)tmpLayout).ToString());
                            messages.AddRange(tmpMessages);
                        }
                    }
                }
            }
            if( changed )
            {
                project.SaveProjectAndArchive();
                // CheckLayoutEntryMax runs only when a reference layout was found, so pasting
                // groups that have no layouts at all skips it.
                if( null != refLayout )
                {
                    CheckLayoutEntryMax();
                }
            }
            return messages;
        }

        /// <summary>
        /// Pastes templates, or hands them to PastePresetLayouts as preset layouts when the project
        /// has a preset table. Empty results have the same causes as in PastePresetLayouts.
        /// </summary>
        private OperationMessageCollection PasteTemplates(IList<ProjectTemplate> templates)
        {
            var messages = new OperationMessageCollection();

            var project = this.ActiveProject;
            if (null == project)
            {
                return messages;
            }

            // プリセット付きのプロジェクトの場合
            if( project.IsPresetTableProject )
            {
                var presetLayouts = new List<ProjectPresetLayout>();

                foreach (var template in templates)
                {
                    // ここで削除しておかないとクラシック型の一時ファイルが残ってしまう。
                    template.FileLayout.Presets.Clear();

                    // Each preset is built on the template's own FileLayout and ProjectFinder. The
                    // reference layout's number and name fields are then swapped in the opposite
                    // direction to PastePresetLayouts.
                    var preset = new ProjectPresetLayout(template.FileLayout, template.ProjectFinder);

                    var layout = template.LayoutReference;
                    preset.LayoutReference = layout;
                    layout.SwapReferenceFieldDirectly(layout.ItemLayoutNo, layout.ItemPresetNo);
                    layout.SwapReferenceFieldDirectly(layout.ItemLayoutName, layout.ItemPresetName);

                    presetLayouts.Add(preset);
                }

                messages = PastePresetLayouts(presetLayouts);
                return messages;
            }

            Layout refLayout = null;
            // Null templates are skipped, and the first template that has a LayoutReference
            // decides the printer check.
            foreach (var template in templates)
            {
                if (null != template)
                {
                    refLayout = template.LayoutReference;
                }
                // どれか1つの型の情報があればいいので
                if (null != refLayout)
                {
                    break;
                }
            }

            if (null != refLayout)
            {
                // プロジェクトタイプが違うとエラー
                LayoutSettings projectSettings = project.LayoutSettings;
                int projectPrinterNo = projectSettings.PrinterNo;
                String projectInputDeviceType = projectSettings.InputDeviceType;
                DeviceInfo projectDeviceInfo = DeviceInfo.GetDeviceInfo(
                    projectPrinterNo, projectInputDeviceType);
                if (null == projectDeviceInfo)
                {
                    return messages;
                }

                LayoutSettings layoutSettings = refLayout.Settings;
                int layoutPrinterNo = layoutSettings.PrinterNo;
                String layoutInputDeviceType = layoutSettings.InputDeviceType;
                DeviceInfo layoutDeviceInfo = DeviceInfo.GetDeviceInfo(
                    layoutPrinterNo, layoutInputDeviceType);

                if (null == layoutDeviceInfo)
                {
                    MessageBox.Show(
                        ErrorMessage.NotSupportedPrinterData,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    return messages;
                }

                if (layoutPrinterNo != projectPrinterNo || layoutInputDeviceType != projectInputDeviceType)
                {
                    // プリンタが違うと聞く。
                    string layoutPrinterName = layoutDeviceInfo.PrinterInfo.Name;
                    string projectPrinterName = projectDeviceInfo.PrinterInfo.Name;
                    string message = string.Format(
                        CultureInfo.InvariantCulture, MessageString.PasteObjectDifferentPrinter,
                            layoutPrinterName, projectPrinterName);
                    DialogResult result = MessageBox.Show(
                        message, Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                    if (DialogResult.OK != result)
                    {
                        return messages;
                    }
                }
            }

            bool changed = false;
            // 登録
            foreach (var template in templates)
            {
                if (null != template)
                {
                    var tmpMessages = new OperationMessageCollection();

                    var checkMessages = CheckLayoutForPaste(template);
                    tmpMessages.AddRange(checkMessages);

                    // ツリーへ登録する
                    var registMessages = project.PasteTemplate(template);
                    tmpMessages.AddRange(registMessages);
                    changed = true;
                    tmpMessages.SetFileInfo(MessageFileTypes.Template, ((object)template).ToString());
                    messages.AddRange(tmpMessages);
                }
            }

            // The project and archive are saved once, and only when at least one template was
            // registered.
            if (changed )
            {
                project.SaveProjectAndArchive();
            }
            return messages;
        }
    }
}
