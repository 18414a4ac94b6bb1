/*
 * Applies the layout designer's editing commands to the current selection, which is read from the
 * trackers in mListTracker: regrouping, z-order changes, swapping a field's object type, and
 * setting font and horizontal-alignment properties. Most commands follow the same order: gather
 * the affected items, start a transaction on mLayout.UndoManager, change the items, store the
 * items to reselect on the transaction, commit it, then call OnSelectedItemChanged so the rest of
 * the window refreshes. In most commands the commit sits in a finally block, so whatever changed
 * before an exception is still recorded. SetFontName is different: it commits inside try and rolls
 * back in catch. ChangeObjectType opens no transaction of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

namespace SylaRio
{
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        public void Regroup()
        {
            // The transaction starts before the try, so every exit from the try goes through the
            // finally and commits it. That includes the early return when the user declines the
            // warning, which commits with an empty selection list.
            LayoutUndoTransaction transaction = mLayout.UndoManager.StartTransaction();
            List<ILayoutLocatedItem> newItems = new List<ILayoutLocatedItem>();
            try
            {
                // This check runs only when variable labels are enabled. It looks only at selected
                // trackers whose item is a LayoutItem, and it stops at the first one whose
                // UnderlyingObject names an item that still exists in the layout.
                bool isExistUnderlyingObject = false;
                if (mLayout.Settings.IsEnabledVariableLabel)
                {
                    foreach (Tracker tracker in mListTracker)
                    {
                        if (isExistUnderlyingObject == false &&
                            tracker.LocatedItem is LayoutItem)
                        {
                            LayoutItem layoutItem = tracker.LocatedItem as LayoutItem;
                            if (layoutItem != null &&
                                (string.IsNullOrEmpty(layoutItem.UnderlyingObject) == false &&
                                    mLayout.GetItem(layoutItem.UnderlyingObject) != null))
                            {
                                isExistUnderlyingObject = true;
                                break;
                            }
                        }
                    }
                }
                if (isExistUnderlyingObject)
                {
                    // Button2 (No) is the default, so pressing Enter cancels the regroup instead
                    // of going ahead with it.
                    DialogResult retAnswer = MessageBox.Show(
                        Language.MessageString.GroupLayoutItemRefferedToUnderlyingObject,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2
                        );
                    // Returning here skips OnSelectedItemChanged, but the finally block still
                    // commits the transaction.
                    if (retAnswer != DialogResult.Yes)
                    {
                        return;
                    }
                }
                foreach (Tracker tracker in mListTracker)
                {
                    ILayoutLocatedItem oldItem = tracker.LocatedItem;
                    // Each selected item is rebuilt by RecreateGroup. When a group comes back, the
                    // group, its direct LayoutItems and its direct SubGroups are all queued for
                    // reselection. Nested items further down are not added by this loop.
                    LayoutGroup newGroup = mLayout.RecreateGroup(oldItem);
                    if (newGroup != null)
                    {
                        newItems.Add(newGroup);
                        foreach (LayoutItem layoutItem in newGroup.LayoutItems)
                        {
                            newItems.Add(layoutItem);
                        }
                        foreach (LayoutGroup layoutGroup in newGroup.SubGroups)
                        {
                            newItems.Add(layoutGroup);
                        }
                    }

                    // The old item is kept in the selection unless it already appears among the
                    // new items, which avoids duplicates. For example, selecting group G that
                    // becomes G' with items a, b and subgroup S gives [G', a, b, S, G] when G is
                    // not one of them.
                    bool exist = newItems.Contains(oldItem);
                    if (!exist)
                    {
                        newItems.Add(oldItem);
                    }
                }

                this.SelectLayoutObject(newItems);
            }
            finally
            {
                // Storing newItems on the transaction lets undo and redo restore this same
                // selection.
                transaction.SelectedLocatedItems = newItems;
                mLayout.UndoManager.CommitTransaction(transaction);
            }
            OnSelectedItemChanged();
        }

        public void SetZorderSelectedItems(ZOrderChangeType changeType)
        {
            // With nothing selected, the method returns before any undo transaction is opened.
            if (mListTracker.Count <= 0)
            {
                return;
            }

            // The switch below reads Count, Contains and IndexOf on this same list between
            // MoveItem calls, so each move sees positions left by the previous one.
            IList<LayoutItem> items = mLayout.UserItems;
            var targetItems = new List<LayoutItem>();
            // The outer loop walks the user items in list order, so targetItems keeps their
            // current stacking order. That ordering is what lets the directional loops below
            // preserve the relative order of the selection. An item counts as a target when a
            // tracker holds it directly or holds a LayoutGroup that contains it.
            foreach (LayoutItem layoutItem in items)
            {
                foreach (Tracker tracker in mListTracker)
                {
                    var target = tracker.LocatedItem;
                    if (layoutItem == target)
                    {
                        targetItems.Add(layoutItem);
                    }
                    else
                    {
                        var group = target as LayoutGroup;
                        if (group != null)
                        {
                            var exist = group.Contains(layoutItem);
                            if (exist == true)
                            {
                                targetItems.Add(layoutItem);
                            }
                        }
                    }
                }
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            {
                // Filled only from the trackers after the moves, so the selection stays as it was.
                var selectedLocatedItems = new List<ILayoutLocatedItem>();
                try
                {
                    // 最前面：逆順に、最前面を消費していく
                    // 最背面：正順に、最背面を消費していく
                    // 前面：逆順に前面に移動する。
                    // 背面：正順に背面から移動する
                    switch (changeType)
                    {
                        case ZOrderChangeType.MostForward:
                            // Targets are taken from last to first and given descending slots from
                            // the end of the list. With five items and targets B and D, D is sent
                            // to index 4 and then B to index 3, so the two end up at the top in
                            // their original order.
                            int index1 = items.Count - 1;
                            for (int i = targetItems.Count - 1; i >= 0; i--)
                            {
                                var layoutItem = targetItems[i];
                                if (layoutItem != null && items.Contains(layoutItem))
                                {
                                    mLayout.MoveItem(layoutItem, index1);
                                    index1--;
                                }
                            }
                            break;
                        case ZOrderChangeType.MostBack:
                            // This is the mirror of MostForward: targets go from first to last
                            // into slots 0, 1, 2 and so on, which keeps their order at the bottom
                            // of the list.
                            int index2 = 0;
                            for (int i = 0; i < targetItems.Count; i++)
                            {
                                var layoutItem = targetItems[i];
                                if (layoutItem != null && items.Contains(layoutItem))
                                {
                                    mLayout.MoveItem(layoutItem, index2);
                                    index2++;
                                }
                            }
                            break;
                        case ZOrderChangeType.Forward:
                            // limit is the first index a target may not move into. For example,
                            // with [A,B,C,D] and targets B and D: D is at index 3 and 4 < 4 fails,
                            // so D stays and limit becomes 3. B is at index 1 and 2 < 3 holds, so
                            // B moves to index 2 and limit becomes 2.
                            int limit = items.Count;
                            for (int i = targetItems.Count - 1; i >= 0; i--)
                            {
                                var layoutItem = targetItems[i];
                                if (layoutItem != null)
                                {
                                    var index = items.IndexOf(layoutItem);
                                    // An item already at the top (index Count-1), or right under a
                                    // selected item that stays, stays where it is. A missing item
                                    // (index -1) is ignored.
                                    if (index >= 0 && index + 1 < limit)
                                    {
                                        mLayout.MoveItem(layoutItem, index + 1);
                                        limit = index + 1;
                                    }
                                    else if (index >= 0)
                                    {
                                        limit = index;
                                    }
                                }
                            }
                            break;
                        case ZOrderChangeType.Back:
                            // Targets are processed from first to last, and each one whose index
                            // is above 0 moves one step down. An item already at index 0 is left
                            // where it is.
                            for (int i = 0; i < targetItems.Count; i++)
                            {
                                var layoutItem = targetItems[i];
                                if (layoutItem != null)
                                {
                                    var index = items.IndexOf(layoutItem);
                                    if (index - 1 >= 0)
                                    {
                                        mLayout.MoveItem(layoutItem, index - 1);
                                    }
                                }
                            }
                            break;

                        default:
                            break;
                    }

                    // The reselection list is rebuilt from the trackers, so the same objects stay
                    // selected after the reorder.
                    foreach (Tracker tracker in mListTracker)
                    {
                        selectedLocatedItems.Add(tracker.LocatedItem);
                    }
                }
                finally
                {
                    undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                    undoManager.CommitTransaction(undoTransaction);
                }

                OnSelectedItemChanged();
            }
        }

        public void ChangeObjectType()
        {
            // The command does nothing while the inline text box is visible, so a field that is
            // being edited in place is not replaced.
            if (this.textBoxInput.Visible == true)
            {
                return;
            }

            // Exactly one selected item is required, and it must be a LayoutItemField; any other
            // selection returns silently.
            if (mListTracker.Count != 1)
            {
                return;
            }
            LayoutItemField layoutFromItem = mListTracker[0].LocatedItem as LayoutItemField;
            if (layoutFromItem == null)
            {
                return;
            }

            // Only Text and Numeric fields can change type. Every other DataType returns without a
            // message.
            switch (layoutFromItem.DataType)
            {
                case DataTypes.Text:
                case DataTypes.Numeric:
                    break;
                default:
                    return;
            }

            // Search barcodes are refused with an error and never reach the dialog.
            if (layoutFromItem.IsSearchBarcode == true)
            {
                MessageBox.Show(
                    Language.ErrorMessage.ChangeSearchBarcodeObjectType,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            // This warning has only an OK button, so it informs the user but gives no way to
            // cancel; cancelling happens in the dialog.
            MessageBox.Show(
                Language.MessageString.ChangeObjectType,
                Properties.Settings.Default.ApplicationTitle,
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            using (frmChangeObjectType dialog = new frmChangeObjectType(layoutFromItem))
            {
                DialogResult dialogResult = dialog.ShowDialog();
                LayoutItemField layoutToItem = dialog.ChangedField;
                // The field is swapped only when the dialog returns OK and ChangedField is
                // non-null. The new field then becomes the only selection, so the trackers follow
                // the replacement instead of the removed field.
                if (dialogResult == DialogResult.OK
                    && layoutToItem != null)
                {
                    mLayout.SwapItem(layoutFromItem, dialog.ChangedField);
                    List<ILayoutLocatedItem> afterfocusableItem = new List<ILayoutLocatedItem>();
                    afterfocusableItem.Add(dialog.ChangedField);
                    SelectLayoutObject(afterfocusableItem);
                }
            }
        }

        /// <summary>
        /// フォント名を変更します。
        /// </summary>
        public void SetFontName(string fontName)
        {
            // GetSelectedFieldsHavingFont supplies the targets. When it returns none, no
            // transaction is started and nothing is refreshed.
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                // The two flags gather results across all fields, so each warning appears at most
                // once per call however many fields trigger it.
                bool warningWindowsFond = false;
                bool warningFilling = false;
                foreach (LayoutItemField field in fields)
                {
                    // FontType and Proportional are read before and after FontNameForGui is set,
                    // because setting the name can change both of them. The warnings below depend
                    // on those changes.
                    FontTypes oldType = field.FontType;
                    bool oldProportional = field.Proportional;
                    field.FontNameForGui = fontName;
                    FontTypes newType = field.FontType;
                    bool newProportional = field.Proportional;
                    selectedLocatedItems.Add(field);

                    // 標準フォントからWindowsフォントに変わるときのみWindowsフォントへの変更警告メッセージを表示
                    // また、すでにWindowsフォントだった場合はメッセージを出さない
                    if (oldType != newType && newType == FontTypes.WindowsFont)
                    {
                        warningWindowsFond = true;
                    }

                    // 拡大縮小可能フォントの場合、プロポーショナルになるのを無視する
                    // 可変ドットフォントはプロポーショナルでもそのまま設定出来た方が使いまわしも楽のため。
                    if (!oldProportional)
                    {
                        if (newProportional)
                        {
                            bool isCaution = false;
                            // A caution is due when the field's own Filling is right-aligned with
                            // spaces or zeros. For LayoutItemDateTime fields, the hour or minute
                            // filling is checked as well.
                            switch (field.Filling)
                            {
                                case FillingTypes.AlignRightWithSpace:
                                case FillingTypes.AlignRightWithZero:
                                    isCaution = true;
                                    break;
                            }
                            var dt = field as LayoutItemDateTime;
                            if (dt != null)
                            {
                                switch (dt.HourFilling)
                                {
                                    case FillingTypes.AlignRightWithSpace:
                                    case FillingTypes.AlignRightWithZero:
                                        isCaution = true;
                                        break;

                                }
                                switch (dt.MinuteFilling)
                                {
                                    case FillingTypes.AlignRightWithSpace:
                                    case FillingTypes.AlignRightWithZero:
                                        isCaution = true;
                                        break;
                                }
                            }
                            var barcode = field as LayoutItemBarcode;
                            // noOcr is true only for a barcode whose OCR is off. The warning
                            // therefore fires for non-barcode fields and for barcodes with OCR on,
                            // and only when the font is not scalable.
                            var noOcr = barcode == null ? false : !barcode.OCR;
                            if (field.IsScalableFont == false)
                            {
                                if (isCaution && noOcr == false)
                                {
                                    warningFilling = true;
                                }
                            }
                        }
                    }

                }
                {
                    var settings = mLayout.Settings;
                    // A null Settings is treated as font embedding being off.
                    var fontEmbedding = settings == null ? false : settings.FontEmbedding;

                    // フォント情報にWindowsフォントの情報があって、プリンタ側に
                    // フォント情報が反映されていない場合は警告メッセージを表示する
                    // また、フォント情報をプリンタに反映してる場合はメッセージ変更
                    if (warningWindowsFond && fontEmbedding == false)
                    {
                        // When embedding is off, the Windows-font notice is chosen by
                        // IsEnabledFontEmbedding: one wording when embedding can be enabled,
                        // another when it cannot.
                        var msg = (settings == null ? false : settings.IsEnabledFontEmbedding)
                            ? Language.MessageString.WindowsFontConfirmationFontEmbeddingEnabled
                            : Language.MessageString.WindowsFontConfirmation;
                        MessageBox.Show(msg,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }

                    // 縦倍率印字可能フォントで右詰印字、左右ゼロ詰印字の場合はメッセージ変更
                    if (warningFilling)
                    {
                        MessageBox.Show(Language.MessageString.FillingRightAndProportional,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }

                    // The commit is inside the try, so it happens only when every field and every
                    // message completed without throwing.
                    undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                    undoManager.CommitTransaction(undoTransaction);
                }
            }
            catch (Exception ex)
            {
                // On any exception the message is shown to the user and the transaction is rolled
                // back instead of committed. OnSelectedItemChanged still runs afterwards.
                MessageBox.Show(ex.Message,
                    Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                undoManager.RollbackTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォント高さを変更します。
        /// </summary>
        /// <param name="fontHeight"> フォント高さ </param>
        public void SetFontHeightPt(string fontHeight)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                // decimal.Parse uses the current culture. If it throws, the finally block commits
                // an empty transaction, the exception leaves the method, and OnSelectedItemChanged
                // is skipped.
                decimal value = decimal.Parse(fontHeight);
                foreach (LayoutItemField field in fields)
                {
                    field.FontHeightPt = value;
                    selectedLocatedItems.Add(field);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォント高さを変更します。
        /// </summary>
        /// <param name="fontHeight"> フォント高さ </param>
        public void SetFontHeightPtTimes(string fontHeight)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                // This parses with the current culture, exactly like SetFontHeightPt, but the
                // value goes to the FontHeightPtTimes multiplier rather than the point height.
                decimal value = decimal.Parse(fontHeight);
                foreach (LayoutItemField field in fields)
                {
                    field.FontHeightPtTimes = value;
                    selectedLocatedItems.Add(field);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォント幅を変更します。
        /// </summary>
        public void SetFontWidthPt(string fontWidth)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                // The TypeConverter is taken from the FontWidthPt property of the first field, and
                // the converted value is then applied to every selected field.
                var property = TypeDescriptorUtility.GetProperty(fields[0], "FontWidthPt", false);
                var converter = property == null ? null : property.Converter;
                // Without a property or converter, no field changes, but the finally block still
                // commits the transaction with an empty selection list.
                if (converter != null)
                {
                    var c = new TypeDescriptorContext(
                        Site,
                        fields[0],
                        property);
                    // The text is converted with the invariant culture through a descriptor
                    // context built from the form's Site, the first field and the property. The
                    // result is cast to decimal, so the converter has to produce a decimal.
                    var value = (decimal)converter.ConvertFrom(c, System.Globalization.CultureInfo.InvariantCulture, fontWidth);
                    foreach (LayoutItemField field in fields)
                    {
                        field.FontWidthPt = value;
                        selectedLocatedItems.Add(field);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォント幅を変更します。
        /// </summary>
        /// <param name="fontWidth"> フォント幅 </param>
        public void SetFontWidthPtTimes(string fontWidth)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                // This follows SetFontWidthPt, but the converter comes from the FontWidthPtTimes
                // property and the result is written to that multiplier.
                var property = TypeDescriptorUtility.GetProperty(fields[0], "FontWidthPtTimes", false);
                var converter = property == null ? null : property.Converter;
                if (converter != null)
                {
                    var c = new TypeDescriptorContext(
                        Site,
                        fields[0],
                        property);
                    var value = (decimal)converter.ConvertFrom(c, System.Globalization.CultureInfo.InvariantCulture, fontWidth);
                    foreach (LayoutItemField field in fields)
                    {
                        field.FontWidthPtTimes = value;
                        selectedLocatedItems.Add(field);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォントピッチを変更します。
        /// </summary>
        /// <param name="fontPitch"> フォントピッチ </param>
        public void SetFontPitch(decimal fontPitch)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                foreach (LayoutItemField field in fields)
                {
                    // Fields that do not allow a character pitch keep their current pitch. All
                    // fields are still added to the reselection list, unlike the bold, italic and
                    // underline setters.
                    if (field.IsEnabledCharPitch)
                    {
                        field.CharPitchPt = fontPitch;
                    }
                    selectedLocatedItems.Add(field);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォントの太字を変更します。
        /// </summary>
        /// <param name="bold"> フォントを太字にするか</param>
        public void SetFaceBold(bool bold)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                foreach (LayoutItemField field in fields)
                {
                    // Only fields that allow bold are changed, and only those are recorded for
                    // reselection on undo.
                    if (field.IsEnabledBold)
                    {
                        field.Bold = bold;
                        selectedLocatedItems.Add(field);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォントの斜体を変更します。
        /// </summary>
        /// <param name="italic"> フォントを斜体にするか</param>
        public void SetFaceItalic(bool italic)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                foreach (LayoutItemField field in fields)
                {
                    // Same pattern as SetFaceBold: fields that do not allow italic are left
                    // unchanged and are not recorded.
                    if (field.IsEnabledItalic)
                    {
                        field.Italic = italic;
                        selectedLocatedItems.Add(field);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォントの下線を変更します。
        /// </summary>
        /// <param name="underline"> フォントに下線を付けるか</param>
        public void SetFaceUnderline(bool underline)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                foreach (LayoutItemField field in fields)
                {
                    // Same pattern again: fields that do not allow underline are skipped and are
                    // not recorded.
                    if (field.IsEnabledFontUnderline)
                    {
                        field.FontUnderline = underline;
                        selectedLocatedItems.Add(field);
                    }
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        /// <summary>
        /// フォントのプロポーショナルを変更します。
        /// </summary>
        /// <param name="proportional"> フォントを文字間隔付きでプロポーショナル印字を行うかどうか </param>
        public void SetFaceProportional(bool proportional)
        {
            IList<LayoutItemField> fields = GetSelectedFieldsHavingFont();

            if (fields.Count <= 0)
            {
                return;
            }

            LayoutUndoManager undoManager = mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            var selectedLocatedItems = new List<ILayoutLocatedItem>();
            try
            {
                bool warningCaution = false;
                foreach (LayoutItemField field in fields)
                {
                    // Fields that do not allow proportional spacing are skipped and are left out
                    // of the reselection list.
                    if (field.IsEnabledProportional)
                    {
                        field.Proportional = proportional;

                        // 拡大縮小可能フォントの場合、プロポーショナルになるのを無視する
                        // 可変ドットフォントはプロポーショナルでもそのまま設定出来た方が使いまわしも楽のため。
                        if (field.Proportional && !field.IsScalableFont)
                        {
                            switch (field.Filling)
                            {
                                case FillingTypes.AlignRightWithSpace:
                                case FillingTypes.AlignRightWithZero:
                                    warningCaution = true;
                                    break;
                            }
                        }
                        selectedLocatedItems.Add(field);
                    }
                }

                // The message is shown inside the try, before the transaction is committed in the
                // finally block.
                if (warningCaution)
                {
                    MessageBox.Show(Language.MessageString.FillingRightAndProportional,
                        Properties.Settings.Default.ApplicationTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }
            finally
            {
                undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                undoManager.CommitTransaction(undoTransaction);
            }
            OnSelectedItemChanged();
        }

        public void SetHorizontalAlignment(HorizontalAlignmentTypes horizontalAlignmentType)
        {
            // Two sources feed this list: selected font fields allowed the requested alignment,
            // and selected graphics that allow horizontal alignment at all.
            var onHorizontalAlignmentItems = new List<LayoutItem>();

            IList<LayoutItemField> selectedFields = GetSelectedFieldsHavingFont();
            foreach (LayoutItemField field in selectedFields)
            {
                // Each alignment value is gated by its own IsEnabledHorizontalAlignmentForGui
                // flag. Inside the switch, continue moves on to the next field. An enum value with
                // no case adds nothing.
                switch (horizontalAlignmentType)
                {
                    case HorizontalAlignmentTypes.Left:
                        if (field.IsEnabledHorizontalAlignmentForGuiLeft == false)
                        {
                            continue;
                        }
                        onHorizontalAlignmentItems.Add(field);
                        break;
                    case HorizontalAlignmentTypes.Center:
                        if (field.IsEnabledHorizontalAlignmentForGuiCenter == false)
                        {
                            continue;
                        }
                        onHorizontalAlignmentItems.Add(field);
                        break;
                    case HorizontalAlignmentTypes.Right:
                        if (field.IsEnabledHorizontalAlignmentForGuiRight == false)
                        {
                            continue;
                        }
                        onHorizontalAlignmentItems.Add(field);
                        break;
                    case HorizontalAlignmentTypes.Even:
                        if (field.IsEnabledHorizontalAlignmentForGuiEven == true)
                        {
                            onHorizontalAlignmentItems.Add(field);
                        }
                        break;
                }
            }

            IList<LayoutItem> selectedLayoutItems = GetSelectedLayoutItems();
            foreach (LayoutItem item in selectedLayoutItems)
            {
                // Graphics are added whenever IsEnabledHorizontalAlignment is true, whichever
                // alignment was requested.
                LayoutItemGraphic g = item as LayoutItemGraphic;
                if (g != null && g.IsEnabledHorizontalAlignment == true)
                {
                    onHorizontalAlignmentItems.Add(g);
                }
            }

            // When nothing can take the alignment, the method returns before a transaction is
            // started, so no empty undo step is recorded.
            if (onHorizontalAlignmentItems.Count <= 0)
            {
                return;
            }
            LayoutUndoManager undoManager = this.mLayout.UndoManager;
            LayoutUndoTransaction undoTransaction = undoManager.StartTransaction();
            {
                var selectedLocatedItems = new List<ILayoutLocatedItem>();
                try
                {
                    foreach (LayoutItem layoutItem in onHorizontalAlignmentItems)
                    {
                        // Fields receive the value through HorizontalAlignmentForGui, while
                        // graphics take it through HorizontalAlignment. Both are recorded for
                        // reselection.
                        if (layoutItem is LayoutItemField)
                        {
                            LayoutItemField field = (LayoutItemField)layoutItem;
                            field.HorizontalAlignmentForGui = horizontalAlignmentType;
                            selectedLocatedItems.Add(field);
                        }
                        else if (layoutItem is LayoutItemGraphic)
                        {
                            LayoutItemGraphic graphic = (LayoutItemGraphic)layoutItem;
                            graphic.HorizontalAlignment = horizontalAlignmentType;
                            selectedLocatedItems.Add(graphic);
                        }
                    }
                }
                finally
                {
                    undoTransaction.SelectedLocatedItems = selectedLocatedItems;
                    undoManager.CommitTransaction(undoTransaction);
                }
                OnSelectedItemChanged();
            }
        }
    }
}
