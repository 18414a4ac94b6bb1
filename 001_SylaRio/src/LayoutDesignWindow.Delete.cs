/*
 * Deletes layout items from the design window in two ways: by the user's selection, with
 * confirmation prompts, or in bulk by set-print count. Delete flattens the selected items and
 * groups into one candidate list. It then checks each candidate against everything that refers to
 * it by name: data destinations, date limits, underlying objects, input displays, the search
 * barcode, print history, condition tables and joins. Each hit raises a Yes/No/Cancel prompt, and
 * any answer of No restarts the pass. DeleteSetPrintItems removes items above a set-print count,
 * and CombineCell sets table cell joins inside one committed undo transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using SylaRio.Properties;
using SylaRio.Language;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Undo;

namespace SylaRio
{
    /// <summary>
    /// レイアウト設計画面。
    /// </summary>
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        #region 公開メソッド

        /// <summary>
        /// 選択している項目を削除する。
        /// </summary>
        public void Delete()
        {
            // Nothing is deleted while textBoxInput is visible or when no tracker is selected.
            if (this.textBoxInput.Visible || this.mListTracker.Count <= 0)
            {
                return;
            }

            // Flat list of every candidate item. A selected group contributes all of its items, so
            // each one can be checked and prompted for on its own.
            List<LayoutItem> layoutLocatedItemList = new List<LayoutItem>();
            // Selected groups are kept apart so that, after the prompts, each group can be deleted
            // as a whole or left out entirely.
            List<LayoutGroup> layoutGroupList = new List<LayoutGroup>();

            // アイテムを集める。
            foreach (Tracker tracker in this.mListTracker)
            {
                // Each tracker holds a single located item, which is either a plain item or a
                // group; other kinds are not collected.
                ILayoutLocatedItem locatedItem = tracker.LocatedItem;

                if (locatedItem is LayoutItem)
                {
                    // 項目。
                    layoutLocatedItemList.Add((LayoutItem) locatedItem);
                }
                else if (locatedItem is LayoutGroup)
                {
                    // グループ。
                    LayoutGroup group = (LayoutGroup) locatedItem;

                    // AllLayoutItems is used for the whole group, so items that are reached only
                    // through the group are checked as well.
                    foreach (LayoutItem item in group.AllLayoutItems)
                    {
                        layoutLocatedItemList.Add(item);
                    }

                    // The group is recorded even though its items are already in the flat list;
                    // the decision about the group comes later.
                    layoutGroupList.Add(group);
                }
            }

            // 削除の確認が済んだ項目（再度のパスでは確認を行わない）。
            List<LayoutItem> confirmedItemList = new List<LayoutItem>();
            // Outer pass. It repeats whenever the user answers No, because removing a candidate
            // can make another candidate's references point outside the deletion set.
            bool isRetry = true;

            while (isRetry)
            {
                // Cleared at the start of each pass; only a No answer in this pass sets it again.
                isRetry = false;
                int i = 0;

                // i is advanced only on None or Yes. On No the element at i is removed, so the
                // same index already holds the next candidate.
                while (i < layoutLocatedItemList.Count)
                {
                    LayoutItem layoutLocatedItem = layoutLocatedItemList[i];
                    // Null for items that are not field items. Only field items carry destination
                    // fields and special fields.
                    LayoutItemField fieldItem = layoutLocatedItem as LayoutItemField;

                    IList<LayoutItemSpecialField> specialFieldItems;

                    // Non-field items get an empty special-field list, so the later loops over
                    // special fields do nothing for them.
                    if (fieldItem == null)
                    {
                        // 項目。
                        specialFieldItems = new List<LayoutItemSpecialField>();
                    }
                    else
                    {
                        // フィールド項目。
                        specialFieldItems = fieldItem.SpecialFields;
                    }

                    // Reset for each candidate. None means no prompt was shown, and the candidate
                    // is kept without confirmation.
                    DialogResult showMessageBoxResult = DialogResult.None;

                    // Items answered Yes in an earlier pass skip every check. The result stays
                    // None, so a later pass does not ask about them again.
                    if (!confirmedItemList.Contains(layoutLocatedItem))
                    {
                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、代入元フィールド項目が削除対象に含まれていないことを確認する。

                            List<LayoutItemField> targetFieldItemList = new List<LayoutItemField>();

                            if (fieldItem != null)
                            {
                                // Destination fields that take data directly from this item. Those
                                // of its special fields are added below, because removing the item
                                // also removes them.
                                IList<LayoutItemField> fields = fieldItem.GetDataDestinationDirectFields();

                                targetFieldItemList.AddRange(fields);
                            }

                            foreach (LayoutItemSpecialField specialField in specialFieldItems)
                            {
                                IList<LayoutItemField> fields = specialField.GetDataDestinationDirectFields();

                                targetFieldItemList.AddRange(fields);
                            }

                            // Index-based loop with a manual increment, so RemoveAt does not skip
                            // the element that moves into slot j.
                            for (int j = 0; j < targetFieldItemList.Count;)
                            {
                                LayoutItemField targetFieldItem = targetFieldItemList[j];

                                // Destinations that are being deleted too, or that are special
                                // fields, do not count. Only references from items that would
                                // survive the deletion trigger the warning.
                                if (layoutLocatedItemList.Contains(targetFieldItem) || (targetFieldItem is LayoutItemSpecialField))
                                {
                                    targetFieldItemList.RemoveAt(j);
                                }
                                else
                                {
                                    ++j;
                                }
                            }

                            // These flags are set only for field items whose own finder settings
                            // use a reference-type date limit.
                            bool isRefferedToUpperLimit = false;
                            bool isRefferedToLowerLimit = false;

                            // The match uses Contains, a substring test. For example, a Name of "
                            // DATE1" matches a reference name of "DATE1".
                            if (fieldItem != null)
                            {
                                // 上限チェックにおいて、日付加算値かつ基準日項目に依存しているか
                                if (fieldItem.LayoutFinder.Settings.UpperLimitCheck &&
                                    fieldItem.LayoutFinder.Settings.UpperLimitCheckType == DateTimeAddValueInputRangeTypes.Reference &&
                                    !string.IsNullOrEmpty(fieldItem.LayoutFinder.Settings.UpperLimitReferenceFieldName) &&
                                    fieldItem.Name.Contains(fieldItem.LayoutFinder.Settings.UpperLimitReferenceFieldName))
                                {
                                    isRefferedToUpperLimit = true;
                                }

                                // 下限チェックにおいて、日付加算値かつ基準日項目に依存しているか
                                if (fieldItem.LayoutFinder.Settings.LowerLimitCheck &&
                                   fieldItem.LayoutFinder.Settings.LowerLimitCheckType == DateTimeAddValueInputRangeTypes.Reference &&
                                   !string.IsNullOrEmpty(fieldItem.LayoutFinder.Settings.LowerLimitReferenceFieldName) &&
                                   fieldItem.Name.Contains(fieldItem.LayoutFinder.Settings.LowerLimitReferenceFieldName))
                                {
                                    isRefferedToLowerLimit = true;
                                }
                            }

                            // 他の項目の基準オブジェクトになっているか
                            bool isRefferedToUnderlyingObject = false;

                            // Scans every user item of the same finder. It looks for one whose
                            // underlying object, frame height object or line length object names
                            // this item, again by substring.
                            if (layoutLocatedItem != null)
                            {
                                foreach (LayoutItem userItem in layoutLocatedItem.LayoutFinder.UserItems)
                                {
                                    if (!string.IsNullOrEmpty(userItem.UnderlyingObject))
                                    {
                                        // A non-empty UnderlyingObject takes precedence. In that
                                        // case the frame and line branches below are not examined
                                        // for that user item.
                                        if (layoutLocatedItem.Name.Contains(userItem.UnderlyingObject))
                                        {
                                            isRefferedToUnderlyingObject = true;
                                        }
                                    }
                                    else if (userItem is LayoutItemFrame)
                                    {
                                        // フレーム項目。
                                        LayoutItemFrame frame = userItem as LayoutItemFrame;

                                        // Frame items without an UnderlyingObject are checked
                                        // through their height reference.
                                        if (!string.IsNullOrEmpty(frame.UnderlyingObjectHeight) && layoutLocatedItem.Name.Contains(frame.UnderlyingObjectHeight))
                                        {
                                            isRefferedToUnderlyingObject = true;
                                        }
                                    }
                                    else if (userItem is LayoutItemLine)
                                    {
                                        // ライン項目。
                                        LayoutItemLine line = userItem as LayoutItemLine;

                                        // Line items without an UnderlyingObject are checked
                                        // through their length reference.
                                        if (!string.IsNullOrEmpty(line.UnderlyingObjectLength) && layoutLocatedItem.Name.Contains(line.UnderlyingObjectLength))
                                        {
                                            isRefferedToUnderlyingObject = true;
                                        }
                                    }
                                }
                            }

                            // Exactly one prompt is shown for this group of checks, even when
                            // several conditions hold at once.
                            if (targetFieldItemList.Count > 0 || isRefferedToUpperLimit || isRefferedToLowerLimit || isRefferedToUnderlyingObject)
                            {
                                // Leading spaces are stripped only for the message text. All
                                // comparisons use the untrimmed Name.
                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');

                                // 代入元になっているものは削除を確認する。
                                if (targetFieldItemList.Count > 0)
                                {
                                    // Only the first remaining destination is inspected. If it is
                                    // a date-time item whose add-value upper or lower limit names
                                    // this item, a more specific message is chosen than the
                                    // generic one.
                                    if (targetFieldItemList[0] is LayoutItemDateTime && ((LayoutItemDateTime) targetFieldItemList[0]).AddValueUpperLimitReferenceFieldName != null && ((LayoutItemDateTime) targetFieldItemList[0]).AddValueUpperLimitReferenceFieldName.Contains(deleteItemName))
                                    {
                                        showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToAddValueUpperLimit, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                    }
                                    else if (targetFieldItemList[0] is LayoutItemDateTime && ((LayoutItemDateTime) targetFieldItemList[0]).AddValueLowerLimitReferenceFieldName != null && ((LayoutItemDateTime) targetFieldItemList[0]).AddValueLowerLimitReferenceFieldName.Contains(deleteItemName))
                                    {
                                        showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToAddValueLowerLimit, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                    }
                                    else
                                    {
                                        showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToOtherItemConfirmation, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                    }
                                }
                                else if (isRefferedToLowerLimit)
                                {
                                    // Destination references win over limits, the lower limit wins
                                    // over the upper, and both win over underlying-object use.
                                    showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToBaseDateLowerLimit, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                }
                                else if (isRefferedToUpperLimit)
                                {
                                    showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToBaseDateUpperLimit, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                }
                                else if (isRefferedToUnderlyingObject)
                                {
                                    showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToUnderlyingObject, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                }
                                else
                                {
                                    showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToOtherItemConfirmation, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                                }
                            }
                        }

                        // Each further check runs only while the result is None or Yes. After a
                        // Yes the user can be asked again by a later check, while No or Cancel
                        // stops the checks for this item.
                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、表示アイテム項目が削除対象に含まれていないことを確認する。

                            bool isRefferedToInput = false;

                            // Input display lines and smart displays refer to fields by exact
                            // name, either the item's name or the name of one of its special
                            // fields.
                            LayoutInput input = this.mLayout.GetInput();
                            foreach (object item in input.Items)
                            {
                                if (item is LayoutInputDisplay)
                                {
                                    IList<LayoutInputDisplayLine> displayLines = ((LayoutInputDisplay) item).Lines;
                                    foreach (LayoutInputDisplayLine displayLine in displayLines)
                                    {
                                        string fieldName = displayLine.FieldName;
                                        if (fieldName == layoutLocatedItem.Name)
                                        {
                                            isRefferedToInput = true;
                                        }
                                        else
                                        {
                                            // A display line that names one of the item's special
                                            // fields counts as a reference to the item itself.
                                            foreach (LayoutItemSpecialField specialField in specialFieldItems)
                                            {
                                                if (fieldName == specialField.Name)
                                                {
                                                    isRefferedToInput = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // Stops at the first matching line. The outer break below
                                        // then leaves the item scan.
                                        if (isRefferedToInput)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else if (item is LayoutInputSmartDisplay)
                                {
                                    string fieldName = ((LayoutInputSmartDisplay) item).FieldName;
                                    if (fieldName == layoutLocatedItem.Name)
                                    {
                                        isRefferedToInput = true;
                                    }
                                    else
                                    {
                                        foreach (LayoutItemSpecialField specialField in specialFieldItems)
                                        {
                                            if (fieldName == specialField.Name)
                                            {
                                                isRefferedToInput = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (isRefferedToInput)
                                {
                                    break;
                                }
                            }

                            if (isRefferedToInput)
                            {
                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');

                                showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemReferredToDisplayItemConfirmation, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }

                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、検索バーコード項目が削除対象に含まれていないことを確認する。

                            bool isRefferedToSearchBarcodeField;

                            // 検索バーコード。
                            string searchBarcodeFieldName = this.mProjectLayout.SearchBarcodeFieldName;

                            // Only field items can be the search barcode field. An empty
                            // SearchBarcodeFieldName turns the check off.
                            if ((layoutLocatedItem is LayoutItemField) && !string.IsNullOrEmpty(searchBarcodeFieldName))
                            {
                                isRefferedToSearchBarcodeField = (searchBarcodeFieldName == layoutLocatedItem.Name);
                            }
                            else
                            {
                                isRefferedToSearchBarcodeField = false;
                            }

                            if (isRefferedToSearchBarcodeField)
                            {
                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');
                                showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemReferredToSearchBarcodeConfirmation, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }

                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、生成履歴出力項目が削除対象に含まれていないことを確認する。

                            ProjectItemFinder projectItemFinder = this.mProjectLayout.ProjectFinder;
                            // A missing ProjectFinder is treated as print history output being
                            // off, so the print history is not consulted.
                            bool isPrintHistoryOutput = projectItemFinder == null ? false : projectItemFinder.PrintHistoryOutput;

                            bool isPrintHistoryFieldItem = false;

                            // 生成履歴出力が「する」になっている場合のみチェックを行う。
                            if (isPrintHistoryOutput)
                            {
                                // Print history entries are matched by exact name against the item
                                // and its special fields.
                                LayoutPrintHistory printHistory = this.mLayout.GetPrintHistory();
                                foreach (LayoutPrintHistoryItem printHistoryItem in printHistory.Items)
                                {
                                    if (printHistoryItem.FieldName == layoutLocatedItem.Name)
                                    {
                                        isPrintHistoryFieldItem = true;
                                    }
                                    else
                                    {
                                        foreach (LayoutItemSpecialField specialField in specialFieldItems)
                                        {
                                            if (printHistoryItem.FieldName == specialField.Name)
                                            {
                                                isPrintHistoryFieldItem = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isPrintHistoryFieldItem)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (isPrintHistoryFieldItem)
                            {
                                string cmdOutputTitle;

                                // The message names the output screen that the parent window uses.
                                // ParentForm is cast to MdiMainFrame here.
                                switch (((MdiMainFrame) this.ParentForm).DataOutputType)
                                {
                                case MdiMainFrame.CommandOutputType.General:
                                // Unlisted output types fall back to the general data-output title
                                // together with General.
                                default:
                                    cmdOutputTitle = Strings.DataOutputTitle;
                                    break;
                                case MdiMainFrame.CommandOutputType.SdCardOutput:
                                    cmdOutputTitle = Strings.SdCardOutputTitle;
                                    break;
                                case MdiMainFrame.CommandOutputType.UsbDownload:
                                    cmdOutputTitle = Strings.UsbDownloadTitle;
                                    break;
                                }

                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');

                                showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemReferredToPrintHistoryConfirmation, deleteItemName, cmdOutputTitle), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }

                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、条件反映表出力項目が削除対象に含まれていないことを確認する。

                            ProjectItemFinder projectItemFinder = this.mProjectLayout.ProjectFinder;
                            // Same gating as print history. A null ProjectFinder or the option
                            // being off skips the condition table check.
                            bool isConditionTableOutput = projectItemFinder == null ? false : projectItemFinder.ConditionTableOutput;

                            bool isConditionTableFieldItem = false;

                            // 条件反映表出力が「する」になっている場合のみチェックを行う。
                            if (isConditionTableOutput)
                            {
                                // Each condition table entry is checked first by its own field
                                // name and then by the action items it drives.
                                LayoutConditionTable conditionTable = this.mLayout.GetConditionTable();
                                foreach (LayoutConditionTableItem conditionTableItem in conditionTable.Items)
                                {
                                    if (conditionTableItem.FieldName == layoutLocatedItem.Name)
                                    {
                                        isConditionTableFieldItem = true;
                                    }
                                    else
                                    {
                                        foreach (LayoutItemSpecialField specialField in specialFieldItems)
                                        {
                                            if (conditionTableItem.FieldName == specialField.Name)
                                            {
                                                isConditionTableFieldItem = true;
                                                break;
                                            }
                                        }
                                    }
                                    // Action items are scanned only when the entry's own field did
                                    // not already match.
                                    if (!isConditionTableFieldItem)
                                    {
                                        if (conditionTableItem.LayoutConditionTableAction != null)
                                        {
                                            // An entry without an action list is treated as having
                                            // no action references.
                                            foreach (LayoutConditionTableActionItem actionItem in conditionTableItem.LayoutConditionTableAction.Items)
                                            {
                                                if (actionItem.ActionItemName == layoutLocatedItem.Name)
                                                {
                                                    isConditionTableFieldItem = true;
                                                }
                                                else
                                                {
                                                    foreach (LayoutItemSpecialField specialField in specialFieldItems)
                                                    {
                                                        if (actionItem.ActionItemName == specialField.Name)
                                                        {
                                                            isConditionTableFieldItem = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (isConditionTableFieldItem)
                                    {
                                        break;
                                    }
                                }
                            }

                            if (isConditionTableFieldItem)
                            {
                                string cmdOutputTitle;

                                switch (((MdiMainFrame) this.ParentForm).DataOutputType)
                                {
                                case MdiMainFrame.CommandOutputType.General:
                                default:
                                    cmdOutputTitle = Strings.DataOutputTitle;
                                    break;
                                case MdiMainFrame.CommandOutputType.SdCardOutput:
                                    cmdOutputTitle = Strings.SdCardOutputTitle;
                                    break;
                                case MdiMainFrame.CommandOutputType.UsbDownload:
                                    cmdOutputTitle = Strings.UsbDownloadTitle;
                                    break;
                                }

                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');

                                showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemReferredToConditionTableConfirmation, deleteItemName, cmdOutputTitle), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }

                        if (showMessageBoxResult == DialogResult.None || showMessageBoxResult == DialogResult.Yes)
                        {
                            // 削除を伴う場合、結合項目が削除対象に含まないことを確認する。

                            bool isJoinedOtherItem = false;

                            // Looks for field items whose enabled join slots use this item as
                            // copy/compare data or as a calculation operand.
                            foreach (LayoutItem item in layoutLocatedItem.LayoutFinder.UserItems)
                            {
                                LayoutItemField itemField = item as LayoutItemField;
                                if (itemField != null)
                                {
                                    // Special fields are never reported as join sources, so this
                                    // check is skipped for them.
                                    if (layoutLocatedItem is LayoutItemSpecialField == false)
                                    {
                                        // Join slots are read in order until the first disabled
                                        // one. Slots after a false entry are not examined.
                                        bool[] isJoineds = itemField.JoinEnabled;
                                        for (int j = 0; j < isJoineds.Length; j++)
                                        {
                                            if (isJoineds[j] == false)
                                            {
                                                break;
                                            }

                                            string joinFieldName = itemField.JoinFieldName[j];
                                            List<string> copyCompareDataList = itemField.JoinFieldCopyCompareDataList[j];
                                            // Field names used by the slot's calculation operators
                                            // are added to its copy/compare list if absent, so a
                                            // single Contains covers both kinds of use.
                                            foreach (LayoutFileItemCalculateOperator layoutCalcOperator in itemField.JoinFieldCalculateSettings[j].CalculateOperators)
                                            {
                                                if (!string.IsNullOrEmpty(layoutCalcOperator.FieldName))
                                                {
                                                    if (!copyCompareDataList.Contains(layoutCalcOperator.FieldName))
                                                    {
                                                        copyCompareDataList.Add(layoutCalcOperator.FieldName);
                                                    }
                                                }
                                            }

                                            // A slot whose join field is the item itself ends the
                                            // scan of this user item without raising a warning.
                                            if (joinFieldName.Equals(layoutLocatedItem.Name))
                                            {
                                                break;
                                            }

                                            // Assigned rather than OR-ed, which is safe because
                                            // the loop breaks as soon as the value becomes true.
                                            isJoinedOtherItem = copyCompareDataList.Contains(layoutLocatedItem.Name);

                                            if (isJoinedOtherItem)
                                            {
                                                break;
                                            }
                                        }
                                        if (isJoinedOtherItem)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            if (isJoinedOtherItem)
                            {
                                string deleteItemName = layoutLocatedItem.Name.TrimStart(' ');

                                showMessageBoxResult = MessageBox.Show(string.Format(CultureInfo.InvariantCulture, MessageString.DeleteLayoutItemRefferedToOtherItemConfirmation, deleteItemName), Settings.Default.ApplicationTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            }
                        }
                    }

                    // Applies the outcome of this candidate's checks to the pass.
                    switch (showMessageBoxResult)
                    {
                    case DialogResult.None:
                        // No prompt: keep the item and move on.
                        i += 1;
                        break;
                    case DialogResult.Yes:
                        // Remembered so that later passes do not prompt for this item again.
                        confirmedItemList.Add(layoutLocatedItem);
                        i += 1;
                        break;
                    case DialogResult.No:
                        // The item is dropped from deletion, and another pass is requested so the
                        // other items are checked again against the smaller set.
                        layoutLocatedItemList.RemoveAt(i);
                        isRetry = true;
                        break;
                    case DialogResult.Cancel:
                    default:
                        // Cancel, or closing the dialog, empties the list. The inner loop ends,
                        // and nothing selected is deleted.
                        layoutLocatedItemList.Clear();
                        break;
                    }
                }
            }

            // 削除する項目（グループの一部のアイテム）。
            List<ILayoutLocatedItem> deletingLocatedItemList = new List<ILayoutLocatedItem>();
            
            // A group is deleted as one unit only if every one of its items survived the prompts.
            foreach (LayoutGroup layoutGroup in layoutGroupList)
            {
                IList<LayoutItem> layoutItems = layoutGroup.AllLayoutItems;

                bool ok = true;

                foreach (LayoutItem layoutLocatedItem in layoutItems)
                {
                    // Any of the group's items dropped by No, or all of them after Cancel, make
                    // the group incomplete.
                    bool isSelected = layoutLocatedItemList.Contains(layoutLocatedItem);
                    if (!isSelected)
                    {
                        ok = false;
                        break;
                    }
                }

                // 削除対象のアイテム群全体が削除の対象になっていれば、削除対象のリストに追加する。
                if (ok)
                {
                    // Only the group is queued. Its items stay in the flat list but are removed
                    // with the group.
                    deletingLocatedItemList.Add(layoutGroup);
                }
                else
                {
                    // 削除するアイテム群は、削除対象から除外する。
                    foreach (LayoutItem layoutLocatedItem in layoutItems)
                    {
                        // An incomplete group is kept whole, so even its items that were answered
                        // Yes are taken out of the deletion list.
                        layoutLocatedItemList.Remove(layoutLocatedItem);
                    }
                }
            }

            // 削除する項目（残りのアイテム）。
            foreach (LayoutItem layoutLocatedItem in layoutLocatedItemList)
            {
                // Items that remain here are either standalone selections or members of groups
                // already queued above.
                deletingLocatedItemList.Add(layoutLocatedItem);
            }

            // 削除処理を実行する。
            if (deletingLocatedItemList.Count > 0)
            {
                // All removals go through a single RemoveItems call. It is skipped when nothing
                // survived.
                this.mLayout.RemoveItems(deletingLocatedItemList);
            }

            // Selection handling and repaint run even when nothing was deleted, for example after
            // Cancel.
            this.OnAfterSelect();

            this.Invalidate();
        }

        /// <summary>
        /// 組文削除項目を消去する。
        /// </summary>
        /// <param name="deleteSetPrintCount">削除する組文</param>
        /// <param name="isDeleteHeadLabel">先頭ラベル削除有無</param>
        /// <param name="isDeleteTailLabel">後尾ラベル削除有無</param>
        /// <returns>true:設定あり / false:設定なし</returns>
        public bool DeleteSetPrintItems(int deleteSetPrintCount, bool isDeleteHeadLabel, bool isDeleteTailLabel)
        {
            // The items are collected first and removed afterwards, so LocatedItems is not changed
            // while it is being enumerated.
            List<ILayoutLocatedItem> deletingLocatedItemList = new List<ILayoutLocatedItem>();
            foreach (ILayoutLocatedItem layoutLocatedItem in this.mLayout.LocatedItems)
            {
                // Head and tail label items are governed only by their flags. Their SetPrintCount
                // is never compared.
                if (layoutLocatedItem.HeadLabelItem)
                {
                    if (isDeleteHeadLabel)
                    {
                        deletingLocatedItemList.Add(layoutLocatedItem);
                    }
                }
                else if (layoutLocatedItem.TailLabelItem)
                {
                    if (isDeleteTailLabel)
                    {
                        deletingLocatedItemList.Add(layoutLocatedItem);
                    }
                }
                else if (layoutLocatedItem is LayoutItem)
                {
                    LayoutItem item = layoutLocatedItem as LayoutItem;

                    // Keeps counts up to the limit. For example, with deleteSetPrintCount 2, items
                    // with a count of 3 or more are removed and those with 1 or 2 stay.
                    if (item.SetPrintCount > deleteSetPrintCount)
                    {
                        deletingLocatedItemList.Add(layoutLocatedItem);
                    }
                }
                else if (layoutLocatedItem is LayoutGroup)
                {
                    LayoutGroup group = layoutLocatedItem as LayoutGroup;

                    if (group.SetPrintCount > deleteSetPrintCount)
                    {
                        deletingLocatedItemList.Add(layoutLocatedItem);
                    }
                }
            }
            // The return value reports whether anything was removed. Selection refresh and repaint
            // happen only in that case.
            bool isSelected = deletingLocatedItemList.Count > 0;
            
            // 削除処理を実行する。
            if (isSelected)
            {
                this.mLayout.RemoveItems(deletingLocatedItemList);

                this.OnAfterSelect();

                this.Invalidate();
            }
            return isSelected;
        }
        #endregion

        #region 公開メソッド(終了予定)

        /// <summary>
        /// 枠サイズを再設定する。
        /// </summary>
        public void setSize()
        {
            // PBXRefresh is detached while every item recomputes its size, so Refresh events
            // raised in that time do not reach it. It is reattached afterwards.
            this.mLayout.Refresh -= this.PBXRefresh;
            foreach (LayoutItem item in mLayout.AllItems)
            {
                item.SetSize();
            }
            this.mLayout.Refresh += this.PBXRefresh;
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// セル結合をする。
        /// </summary>
        /// <param name="combine">セル結合有無</param>
        public void CombineCell(bool combine)
        {
            // Without a selection no undo transaction is opened.
            if (this.mListTracker.Count <= 0)
            {
                // 未選択の場合は操作しない。
                return;
            }
            
            // アンドゥアクションを開始する。
            LayoutUndoManager undoManager = this.mLayout.UndoManager;
            // Every change below belongs to this transaction. It is committed in finally, so a
            // partial change is still recorded.
            LayoutUndoTransaction transaction = undoManager.StartTransaction();

            List<ILayoutLocatedItem> selectedLocatedItemList = new List<ILayoutLocatedItem>();

            try
            {
                foreach (Tracker tracker in this.mListTracker)
                {
                    LayoutItemTable table = tracker.LocatedItem as LayoutItemTable;
                    if (table != null)
                    {
                        // テーブルにおいて。

                        Tracker.SelectingTableCellRange selecting = tracker.SelectingTableCell;
                        // A single selected cell has no neighbour inside the range, so such a
                        // table is left unchanged and not recorded.
                        if (selecting.SelectedRowCount > 1 || selecting.SelectedColCount > 1)
                        {
                            // 1行以上、または1列以上選択している場合。


                            // 下連結についての設定。

                            bool[] items = table.LowerCombine;

                            // 縦方向のセルかつ、選択しているセルを、「下連結する」／「下連結しない」に設定する。
                            // （選択している範囲の一番上の行には、下に連結するセルが無いため、入れないようにする。）
                            for (int r = selecting.SelectedRowStartIndex; r < selecting.SelectedRowEndIndex; ++r)
                            {
                                // LowerCombine holds one flag per cell, row-major, with ColCount
                                // entries per row. The loop over r stops before
                                // SelectedRowEndIndex, so the last row of the range is never
                                // joined downward.
                                for (int l = selecting.SelectedColStartIndex; l <= selecting.SelectedColEndIndex; ++l)
                                {
                                    // For example, with ColCount 4 and a selection of rows 1–3 and
                                    // columns 0–1, indices 4, 5, 8 and 9 are set.
                                    items[r * table.ColCount + l] = combine;
                                }
                            }

                            table.LowerCombine = items;


                            // 右連結についての設定。

                            bool[] itemsRight = table.RightCombine;

                            // 横方向のセルかつ、選択しているセルを、「右連結する」／「右連結しない」に設定する。
                            // （選択している範囲の一番右の列には、隣に連結するセルが無いため、入れないようにする。）
                            for (int l = selecting.SelectedColStartIndex; l < selecting.SelectedColEndIndex; ++l)
                            {
                                // RightCombine has ColCount - 1 flags per row, one for each gap
                                // between neighbouring columns. The loop over l stops before
                                // SelectedColEndIndex.
                                for (int r = selecting.SelectedRowStartIndex; r <= selecting.SelectedRowEndIndex; ++r)
                                {
                                    // For example, with ColCount 4 there are 3 flags per row, so
                                    // row 2, column 1 maps to 2 * 3 + 1 = 7.
                                    itemsRight[r * (table.ColCount - 1) + l] = combine;
                                }
                            }

                            // Assigning back makes the change go through the property setter,
                            // whatever array the getter returned.
                            table.RightCombine = itemsRight;
                            selectedLocatedItemList.Add(table);
                        }
                    }
                }
            }
            finally
            {
                // 選択位置を書いておく。
                transaction.SelectedLocatedItems = selectedLocatedItemList;

                // The tables changed in this call are stored as the transaction's selection before
                // it is committed.
                undoManager.CommitTransaction(transaction);
            }

            // Raised after the commit, including when no table qualified.
            this.OnSelectedItemChanged();
        }
        #endregion
    }
}
