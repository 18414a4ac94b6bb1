/*
 * Keeps the ordered list of input-side objects for a layout: per-field input items, display
 * objects and smart display objects. They are held as plain objects and told apart by runtime type
 * checks throughout. One constructor builds the list from the layout finder's items through
 * Refresh; the other rebuilds it from saved file data, and SetLayoutFile writes it back into a
 * LayoutFile. The public add, remove and move methods run as commands inside an undo transaction
 * whenever the finder supplies an undo manager. GetAllInputDisplayItems works out the display
 * order: the scan data set field first, print quantity possibly at the end, and each entry after
 * the entries that supply its data sources. Refresh adopts that order.
 */
using System;
using System.Collections.Generic;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Finder;
using System.Windows.Forms;

namespace DalleTro.Elements
{
    /// <summary>
    /// 入力編集オブジェクトのコレクションクラスです。
    /// </summary>
    [Serializable]
    public class LayoutInput : MarshalByRefObject, ICloneable
    {
        #region メンバ変数

        /// <summary>
        /// LayoutFileInput
        /// </summary>
        private LayoutFileInput mFileInput;

        /// <summary>
        /// 入力編集オブジェクトのリストです。
        /// </summary>
        private List<object> mItems;

        /// <summary>
        /// LayoutItemFinder
        /// </summary>
		[NonSerialized]
		private LayoutItemFinder mLayoutFinder;

		/// <summary>
		/// 変更済みかどうかを示すフラグです。
		/// </summary>
		[NonSerialized]
		private bool mIsChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        public LayoutInput(LayoutItemFinder layoutFinder)
        {
            // The finder is stored before Refresh runs, because Refresh reads it through
            // GetAllInputDisplayItems; passing true lets the scan data set field get an input item
            // as well.
            mLayoutFinder = layoutFinder;

            mFileInput = new LayoutFileInput();
            mItems = new List<object>();

            // Every item Refresh adds sets mIsChanged, so a new instance built this way reports
            // IsChanged true as soon as it holds any input item.
            Refresh(layoutFinder.AllItems, true);
        }

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        /// <param name="fileInput">LayoutFileInput</param>
        /// <param name="layoutFinder">LayoutItemFinder</param>
        public LayoutInput(LayoutFileInput fileInput, LayoutItemFinder layoutFinder)
        {
            // Rebuilds the list from saved file data without calling Refresh, so the saved order
            // is kept and this constructor never sets mIsChanged.
            mLayoutFinder = layoutFinder;

            mFileInput = fileInput;
            mItems = new List<object>();

            foreach (object obj in fileInput.Items)
            {
                if (obj is LayoutFileInputItem)
                {
                    LayoutFileInputItem fileItem = (LayoutFileInputItem)obj;

                    // デザイン編集オブジェクトを検索する。
                    LayoutItem layoutItem = null;
                    // Takes the first layout item whose FileFieldName equals the saved field name;
                    // a saved item with no match, or whose match is no longer an input item, is
                    // dropped without notice.
                    foreach (LayoutItem item in layoutFinder.AllItems)
                    {
                        string fieldName = item.FileFieldName;
                        if (fieldName == fileItem.FieldName)
                        {
                            layoutItem = item;
                            break;
                        }
                    }

                    // 見つかったときはパターンバインダに追加する。
                    if (layoutItem != null && layoutItem.IsInputItem)
                    {
                        mItems.Add(new LayoutInputItem(fileItem, layoutItem));
                    }
                }
                else if (obj is LayoutFileInputDisplay)
                {
                    // Display and smart display entries are rebuilt against the finder; saved
                    // entries of any other type are skipped.
                    mItems.Add(new LayoutInputDisplay(layoutFinder, (LayoutFileInputDisplay)obj));
                }
                else if (obj is LayoutFileInputSmartDisplay)
                {
                    mItems.Add(new LayoutInputSmartDisplay(layoutFinder, (LayoutFileInputSmartDisplay)obj));
                }
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 入力編集オブジェクトのリストを取得します。
        /// </summary>
        public IList<object> Items { get { return mItems.AsReadOnly(); } }

        /// <summary>
        /// LayoutItemFinderを取得／設定します。
        /// </summary>
        public LayoutItemFinder LayoutFinder
        {
            get { return mLayoutFinder; }
            // Pushes the new finder down to every child of the three known types; this is how a
            // clone, whose finder field is left null, is attached again.
            set
            {
                mLayoutFinder = value;
                foreach (object obj in mItems)
                {
                    if (obj is LayoutInputItem)
                    {
                        ((LayoutInputItem)obj).LayoutFinder = value;
                    }
                    else if (obj is LayoutInputDisplay)
                    {
                        ((LayoutInputDisplay)obj).LayoutFinder = value;
                    }
                    else if (obj is LayoutInputSmartDisplay)
                    {
                        ((LayoutInputSmartDisplay)obj).LayoutFinder = value;
                    }
                }
            }
        }

        /// <summary>
        /// 変更済みかどうかを示すフラグを取得／設定します。
        /// </summary>
        public bool IsChanged
        {
            get
            {
                // The collection counts as changed when its own flag is set or any child reports a
                // change; the loop stops at the first changed child.
                bool ret = mIsChanged;
                for (int i = mItems.Count, idx = 0; idx < i && !ret; idx++)
                {
                    if (mItems[idx] is LayoutInputItem)
                    {
                        if (((LayoutInputItem)mItems[idx]).IsChanged) { ret = true; }
                    }
                    else if (mItems[idx] is LayoutInputDisplay)
                    {
                        if (((LayoutInputDisplay)mItems[idx]).IsChanged) { ret = true; }
                    }
                    else if (mItems[idx] is LayoutInputSmartDisplay)
                    {
                        if (((LayoutInputSmartDisplay)mItems[idx]).IsChanged) { ret = true; }
                    }
                }
                return ret;
            }
            set
            {
                // Setting true marks only this collection; setting false also clears every child's
                // flag, so the getter returns false until something changes again.
                if (value)
                {
                    mIsChanged = true;
                }
                else
                {
                    mIsChanged = false;
                    for (int i = 0; i < mItems.Count; i++)
                    {
                        if (mItems[i] is LayoutInputItem)
                        {
                            ((LayoutInputItem)mItems[i]).IsChanged = false;
                        }
                        else if (mItems[i] is LayoutInputDisplay)
                        {
                            ((LayoutInputDisplay)mItems[i]).IsChanged = false;
                        }
                        else if (mItems[i] is LayoutInputSmartDisplay)
                        {
                            ((LayoutInputSmartDisplay)mItems[i]).IsChanged = false;
                        }
                    }
                }
            }
        }

        #endregion

        #region パブリック メソッド

        /// <summary>
        /// Clone
        /// </summary>
        public object Clone()
        {
            // The clone gets its own copy of the file input and of every child, but no finder;
            // LayoutFinder must be set before calling methods that read it, such as
            // GetAllInputDisplayItems or AddLayoutItemDisplay.
            LayoutInput obj = (LayoutInput)MemberwiseClone(false);
            obj.mLayoutFinder = null;

            if (mFileInput != null)
            {
                obj.mFileInput = (LayoutFileInput)mFileInput.Clone();
            }

            if (mItems != null)
            {
                obj.mItems = new List<object>();
                foreach (object item in mItems)
                {
                    if (item is LayoutInputItem)
                    {
                        obj.mItems.Add(((LayoutInputItem)item).Clone());
                    }
                    else if (item is LayoutInputDisplay)
                    {
                        obj.mItems.Add(((LayoutInputDisplay)item).Clone());
                    }
                    else if (item is LayoutInputSmartDisplay)
                    {
                        obj.mItems.Add(((LayoutInputSmartDisplay)item).Clone());
                    }
                    else
                    {
                        // An entry of an unknown type becomes null, so the clone keeps the same
                        // count and positions.
                        obj.mItems.Add(null);
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// 編集オブジェクトのリストを基に入力編集オブジェクトを更新します。
        /// </summary>
        /// <param name="layoutItems">編集オブジェクトのリスト</param>
        /// <param name="isAddScanDataField">スキャンデータ項目を追加するかどうか</param>
        public void Refresh(IList<LayoutItem> layoutItems, bool isAddScanDataField)
        {
            // デザイン編集オブジェクトで見つからないものを削除子リストに登録する。
            List<LayoutItem> lstDesignItem = new List<LayoutItem>();
            // First pass: an input item is marked for deletion when its layout item is null,
            // missing from layoutItems, already seen in this pass, or no longer an input item.
            // Display objects are not checked here, and deletion is deferred because mItems cannot
            // change inside the foreach.
            List<object> lstDelete = new List<object>();

            foreach (object obj in mItems)
            {
                LayoutInputItem pic = obj as LayoutInputItem;
                if (pic != null)
                {
                    // 削除判断
                    bool flagRemove = false;

                    // デザイン編集オブジェクトを取得する。
                    LayoutItem item = pic.Item;
                    if (item == null)
                    {
                        flagRemove = true;
                    }
                    else
                    {
                        flagRemove = false;
                        if (!flagRemove && !layoutItems.Contains(item)) { flagRemove = true; }
                        if (!flagRemove && lstDesignItem.Contains(item)) { flagRemove = true; }
                        if (!flagRemove && !item.IsInputItem) { flagRemove = true; }

                        // The item is recorded even when it is being removed, so any later
                        // duplicate of it is removed too.
                        lstDesignItem.Add(item);
                    }

                    // 編集オブジェクトが見つからないパターンバインダ、ダブりの場合は削除する。
                    if (flagRemove)
                    {
                        lstDelete.Add(obj);
                    }
                }
            }

            foreach (object obj in lstDelete)
            {
                mItems.Remove(obj);
                // Each removal marks the collection changed.
                this.mIsChanged = true;
            }

            LayoutInputItem layoutInputItemQuantity = null;

            // INPUTの印字枚数編集オブジェクトを一時的に取出す。
            {
                if (mItems.Count > 0)
                {
                    // The print quantity input item is recognised only when it is the last entry;
                    // it is held aside so that the items added below land ahead of it.
                    LayoutInputItem pic = mItems[mItems.Count - 1] as LayoutInputItem;
                    if (pic != null && pic.Item is LayoutItemPrintQuantity)
                    {
                        layoutInputItemQuantity = pic;
                        mItems.Remove(pic);
                    }
                }
            }

            LayoutItem layoutItemQuantity = null;

            // パターンバインダに追加する。
            foreach (LayoutItem layoutItem in layoutItems)
            {
                // The layout's print quantity item is not added in this loop; it is remembered and
                // added last, after the reordering.
                if (layoutItem is LayoutItemPrintQuantity)
                {
                    layoutItemQuantity = layoutItem;
                    continue;
                }
                // Adds a new input item only for input layout items that have none yet; each
                // addition sets mIsChanged.
                this.AddLayoutItem(layoutItem, isAddScanDataField);
            }

            if (layoutInputItemQuantity != null)
            {
                mItems.Add(layoutInputItemQuantity);
            }

            // Reads the ordered view of the current list. It draws on mLayoutFinder.AllItems
            // rather than layoutItems, so it can hold fresh input items that were never in mItems.
            IList<object> pictureObjs = GetAllInputDisplayItems(true);

            // 不正となったデータ編集オブジェクトを削除する。
            List<object> items = new List<object>(pictureObjs);
            int i = 0;
            // Keeps only entries already present in mItems, so the order from
            // GetAllInputDisplayItems is adopted without adopting any object it created. Example:
            // mItems [A, B, Q] with B a data source of A ends as [B, A, Q].
            while (i < items.Count)
            {
                if (!mItems.Contains(items[i]))
                {
                    items.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }
            mItems.Clear();
            mItems.AddRange(items);
            // GetAllInputDisplayItems drops the held print quantity item when neither device flag
            // nor a reference needs it, so it is appended again here to keep it.
            if (layoutInputItemQuantity != null && !mItems.Contains(layoutInputItemQuantity))
            {
                mItems.Add(layoutInputItemQuantity);
            }

            if (layoutItemQuantity != null)
            {
                // Adds a print quantity input item only when none exists yet and the item is an
                // input item, which puts it at the end.
                AddLayoutItem(layoutItemQuantity, isAddScanDataField);
            }
        }

        /// <summary>
        /// 入力項目に関連付けをするデータ編集オブジェクトのリストを取得する。
        /// </summary>
        /// <returns>編集オブジェクトのリスト。</returns>
        /// <remarks>一覧の入力ドキュメントの印刷枚数は、入力できない代わりに
        /// 印刷枚数は備え付けの印刷枚数を使う。そこで、後部にまとめて入力ドキュメントの
        /// 印刷枚数を表示するために印刷枚数が参照されている場合のみ
        /// 後部に配置するようにしている。
        /// 不正なデータ編集項目は排除する。</remarks>
        public IList<object> GetAllInputDisplayItems(bool includingInvalidDisplayItem)
        {
            // データ編集オブジェクトのリストを作成する。
            List<object> items = new List<object>();
            // Works on a copy; mItems itself is not modified by this method.
            items.AddRange(mItems);

            // INPUTの印刷枚数編集オブジェクトを一時的に取出す。
            LayoutInputItem layoutInputItemQuantity = null;
            {
                if (items.Count > 0)
                {
                    // As in Refresh, the print quantity item is pulled out only when it is last,
                    // and it is put back below only if it is still needed.
                    LayoutInputItem pic = items[items.Count - 1] as LayoutInputItem;
                    if (pic != null && pic.Item is LayoutItemPrintQuantity)
                    {
                        layoutInputItemQuantity = pic;
                        items.Remove(pic);
                    }
                }
            }

            LayoutItemScanDataSetField fieldScanDataSetField = null;
            LayoutItemPrintQuantity fieldQuantity = null;

            // 追加がある場合。
            if (mLayoutFinder != null)
            {
                List<object> input_list = new List<object>();
                // Collects input items for finder items that have none in the list yet; they are
                // inserted together at the front, ahead of all existing entries.
                foreach (LayoutItem item in mLayoutFinder.AllItems)
                {
                    bool is_add_input = false;

                    if (item is LayoutItemPrintQuantity)
                    {
                        // 印刷枚数は後部に配置して、LayoutInputItemでないものを追加しないようにする。
                        fieldQuantity = item as LayoutItemPrintQuantity;
                        is_add_input = false;
                    }
                    else if (item is LayoutItemBaseDate)
                    {
                        // 印刷履歴のみ表示する。
                        bool isFound = false;
                        // A base date item gets an input item only when some print history entry
                        // refers to it.
                        foreach (LayoutPrintHistoryItem itemPrintHistory in mLayoutFinder.PrintHistoryItems)
                        {
                            if (itemPrintHistory.Field == item)
                            {
                                // 印刷履歴時はINPUTの編集オブジェクトにする。
                                isFound = true;
                            }
                        }
                        is_add_input = isFound;
                    }
                    else if (item is DalleTro.Elements.LayoutItemScanDataSetField)
                    {
                        // システム確認データは表示しますので出力リストには登録しない
                        fieldScanDataSetField = item as LayoutItemScanDataSetField;
                        is_add_input = false;
                    }
                    else
                    {
                        // 備考、ダミーは表示しない。
                        is_add_input = item.FieldType != FieldTypes.None;
                    }

                    // Items whose FieldType is None are excluded; print quantity and the scan data
                    // set field are handled after this loop.
                    if (is_add_input)
                    {
                        // まだ追加されてない場合は追加する。
                        int index = IndexOfInput(item, items);
                        if (index < 0)
                        {
                            LayoutInputItem newLayoutInputItem = new LayoutInputItem(item);
                            input_list.Add(newLayoutInputItem);
                        }
                    }
                }
                // InsertRange at 0 keeps finder order among the new items, e.g. existing [X] with
                // new [P, Q] gives [P, Q, X].
                items.InsertRange(0, input_list);
            }

            bool flagNecessaryPrintQuantity;
            bool flagNecessaryPrintQuantityValueCommand;

            // 印刷枚数は、1部だけしか印刷しない時以外なので、後部にINPUTの印刷枚数編集オブジェクトを作成する。
            {
                // With no input device info both device flags are false, so the print quantity
                // item is kept only if IsReferredTo is true.
                InputDeviceInfo deviceInfo = mLayoutFinder.Settings.InputDeviceInfo;
                if (deviceInfo == null)
                {
                    flagNecessaryPrintQuantity = false;
                    flagNecessaryPrintQuantityValueCommand = false;
                }
                else
                {
                    InputDeviceExtendedCommandInfo extendedCommandInfo = deviceInfo.ExtendedCommandInfo;
                    flagNecessaryPrintQuantity = extendedCommandInfo.IsNecessaryPrintQuantity;
                    flagNecessaryPrintQuantityValueCommand = extendedCommandInfo.IsNecessaryPrintQuantityValueCommand;
                }
                if (fieldQuantity != null)
                {
                    int index = IndexOfInput(fieldQuantity, items);
                    if (index < 0)
                    {
                        // A print quantity input item missing from the list is appended when the
                        // device needs a print quantity or a print quantity value command, or when
                        // another item refers to it; the object held aside is reused so its
                        // settings survive.
                        if (flagNecessaryPrintQuantity || flagNecessaryPrintQuantityValueCommand || fieldQuantity.IsReferredTo)
                        {
                            LayoutInputItem pic = layoutInputItemQuantity;
                            if (pic == null)
                            {
                                pic = new LayoutInputItem(fieldQuantity);
                            }
                            items.Add(pic);
                        }
                    }
                }
            }

            // 後部に印刷枚数を配置する。
            if (fieldQuantity != null)
            {
                // Only the print quantity flag forces the item to the end; this moves it when it
                // sits at an earlier position.
                if (flagNecessaryPrintQuantity)
                {
                    int index = IndexOfInput(fieldQuantity, items);
                    if (index >= 0)
                    {
                        object obj = items[index];
                        items.Remove(obj);
                        items.Add(obj);
                    }
                }
            }

            if (fieldScanDataSetField != null)
            {
                // The scan data set field's input item, when present, is moved to the very front,
                // ahead of the items inserted above.
                int index = IndexOfInput(fieldScanDataSetField, items);
                if (index >= 0)
                {
                    object obj = items[index];
                    items.Remove(obj);
                    items.Insert(0, obj);
                }
            }

            // 依存関係を整理する。
            {
                int index = 0;
                IList<LayoutItemField> allFields = mLayoutFinder.AllFields;
                // Dependency ordering: each entry is moved just after the furthest entry that
                // supplies one of its data source fields. After a move the same index is checked
                // again, because another entry has shifted into it; otherwise the index advances.
                while (index < items.Count)
                {
                    object obj = items[index];
                    IList<LayoutItemField> dataSrcFields;
                    IList<LayoutItemField> dataDstDirectFields;
                    // Input items take sources and direct destinations from their field; displays
                    // and smart displays take sources only; anything else has neither and keeps
                    // its place.
                    if (obj is LayoutInputItem)
                    {
                        LayoutInputItem pic = (LayoutInputItem)obj;
                        LayoutItemField field = pic.Item as LayoutItemField;
                        if (field == null)
                        {
                            dataSrcFields = new List<LayoutItemField>();
                            dataDstDirectFields = new List<LayoutItemField>();
                        }
                        else
                        {
                            dataSrcFields = field.GetDataSourceFields(allFields);
                            dataDstDirectFields = field.GetDataDestinationDirectFields(allFields);
                        }
                    }
                    else if (obj is LayoutInputDisplay)
                    {
                        LayoutInputDisplay pid = (LayoutInputDisplay)obj;
                        dataSrcFields = pid.GetDataSourceFields();
                        dataDstDirectFields = new List<LayoutItemField>();
                    }
                    else if (obj is LayoutInputSmartDisplay)
                    {
                        LayoutInputSmartDisplay smart = (LayoutInputSmartDisplay)obj;
                        dataSrcFields = smart.GetDataSourceFields();
                        dataDstDirectFields = new List<LayoutItemField>();
                    }
                    else
                    {
                        dataSrcFields = new List<LayoutItemField>();
                        dataDstDirectFields = new List<LayoutItemField>();
                    }

                    int moveIndex = index;
                    bool isFind = false;
                    // If any source field is also one of the entry's direct destinations, the
                    // entry is not moved at all. A source field with no input item gives -1, which
                    // Math.Max ignores.
                    foreach (LayoutItemField field in dataSrcFields)
                    {
                        if (dataDstDirectFields.Contains(field))
                        {
                            isFind = true;
                        }
                        else
                        {
                            int findIndex = IndexOfInput(field, items);
                            moveIndex = Math.Max(moveIndex, findIndex);
                        }
                    }

                    // Example: [A, B] with B a source of A. At index 0, B is found at 1, so A
                    // moves to 1, giving [B, A]. B has no sources, so index becomes 1; A's source
                    // is at 0, moveIndex stays 1, and the loop ends.
                    if (moveIndex > index && !isFind)
                    {
                        obj = items[index];
                        items.RemoveAt(index);
                        items.Insert(moveIndex, obj);
                    }
                    else
                    {
                        index++;
                    }
                }
            }

            // With false, any display or smart display whose CheckAll throws is left out of the
            // result.
            if (includingInvalidDisplayItem)
            {
                return items;
            }
            else
            {
                return RemoveInvalidDisplayItem(items);
            }
        }

        /// <summary>
        /// 指定されたレイアウトファイルに、入力編集オブジェクトのリストを設定する。
        /// </summary>
        /// <param name="layoutFile">レイアウトファイル</param>
        public void SetLayoutFile(LayoutFile layoutFile)
        {
            // Hands this instance's own LayoutFileInput to the file, discards its previous entries
            // and refills it from mItems in list order, so the file follows the current order.
            layoutFile.Input = mFileInput;
            mFileInput.Items.Clear();
            foreach (object obj in mItems)
            {
				if (obj is LayoutInputItem)
                {
					((LayoutInputItem)obj).SetLayoutFile(mFileInput);
				}
				else if (obj is LayoutInputDisplay)
                {
					((LayoutInputDisplay)obj).SetLayoutFile(mFileInput);
                }
                else if (obj is LayoutInputSmartDisplay)
                {
                    ((LayoutInputSmartDisplay)obj).SetLayoutFile(mFileInput);
                }
            }
        }

        /// <summary>
        /// 入力編集オブジェクトのコレクションにデータ編集オブジェクトを追加する。
        /// </summary>
        /// <returns>追加したオブジェクトです。</returns>
        public LayoutInputDisplay AddLayoutItemDisplay()
        {
            LayoutInputDisplay inputDisplay = new LayoutInputDisplay(mLayoutFinder);

            // 表示行数に応じたの入力編集オブジェクトを作成する。
            InputDeviceInfo deviceInfo = mLayoutFinder.Settings.InputDeviceInfo;
            int deviceInfoLcdRowCount = deviceInfo.LcdInfo.LcdRowCount;
            for (int row = 0; row < deviceInfoLcdRowCount; row++)
            {
                inputDisplay.AddInputDispLine(row);
            }

            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = this.StartTransaction();
            // Without a transaction the command runs directly; either way mIsChanged is set only
            // when the command reports that it ran. The commit in finally closes the transaction
            // even if the command throws and records the display as the selected object.
            try
            {
                // 入力編集オブジェクト追加コマンド
                LayoutInputAddDisplayCommand cmd = new LayoutInputAddDisplayCommand(mItems, inputDisplay);

                // 入力編集オブジェクト追加コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                this.CommitTransaction(undoTransaction, inputDisplay);
            }

            // The display is returned even when the command did not add it.
            return inputDisplay;
        }

        /// <summary>
        /// 入力編集オブジェクトのコレクションからデータ編集オブジェクトを削除する。
        /// </summary>
        /// <param name="inputDisplay"></param>
        public void RemoveLayoutItemDisplay(LayoutInputDisplay inputDisplay)
        {
            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = StartTransaction();
            // Same pattern as adding: the removal runs as a command over mItems, inside the undo
            // transaction when one exists.
            try
            {
                // 入力編集オブジェクト削除コマンド
                LayoutInputRemoveDisplayCommand cmd
                    = new LayoutInputRemoveDisplayCommand(mItems, inputDisplay);

                // 入力編集オブジェクト削除コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                CommitTransaction(undoTransaction, inputDisplay);
            }
        }

        /// <summary>
        /// 入力編集オブジェクトのコレクションにスマート編集オブジェクトを追加する。
        /// </summary>
        /// <returns>追加したオブジェクトです。</returns>
        public LayoutInputSmartDisplay AddLayoutItemSmartDisplay(string fieldName)
        {
            LayoutInputSmartDisplay inputSmartDisplay = null;

            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = this.StartTransaction();
            try
            {
                // The smart display is created inside try, so a failure here still reaches the
                // commit, with a null selected object.
                inputSmartDisplay = new LayoutInputSmartDisplay(mLayoutFinder);
                inputSmartDisplay.FieldName = fieldName;

                // 入力編集オブジェクト追加コマンド
                LayoutInputAddDisplayCommand cmd = new LayoutInputAddDisplayCommand(mItems, inputSmartDisplay);

                // 入力編集オブジェクト追加コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                this.CommitTransaction(undoTransaction, inputSmartDisplay);
            }

            return inputSmartDisplay;
        }

        /// <summary>
        /// 入力編集オブジェクトのコレクションからスマート編集オブジェクトを削除する。
        /// </summary>
        /// <param name="inputSmartDisplay"></param>
        public void RemoveLayoutItemSmartDisplay(LayoutInputSmartDisplay inputSmartDisplay)
        {
            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = StartTransaction();
            try
            {
                // 入力編集オブジェクト削除コマンド
                LayoutInputRemoveDisplayCommand cmd
                    = new LayoutInputRemoveDisplayCommand(mItems, inputSmartDisplay);

                // 入力編集オブジェクト削除コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                CommitTransaction(undoTransaction, inputSmartDisplay);
            }
        }

        /// <summary>
        /// 入力編集オブジェクトのリストで入力項目を１つ上へ移動する。
        /// </summary>
        /// <param name="inputItem"></param>
        public void UpInputItem(object inputItem)
        {
            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = StartTransaction();
            // The move is done by a command over mItems; the command decides whether a move at the
            // top edge counts as executed, and only then is the collection marked changed.
            try
            {
                // 入力編集オブジェクトリストで入力項目を１つ上へ移動コマンド
                LayoutInputMoveUpItemCommand cmd
                    = new LayoutInputMoveUpItemCommand(mItems, inputItem);

                // 入力編集オブジェクトのリストで入力項目を１つ上へ移動コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                CommitTransaction(undoTransaction, inputItem);
            }
        }

        /// <summary>
        /// 入力編集オブジェクトのリストで入力項目を１つ下へ移動する。
        /// </summary>
        /// <param name="inputItem"></param>
        public void DownInputItem(object inputItem)
        {
            // Undo/Redo開始
            LayoutInputUndoTransaction undoTransaction = StartTransaction();
            // Mirrors UpInputItem, moving the entry one place toward the end.
            try
            {
                //入力編集オブジェクトのリストで入力項目を１つ下へ移動コマンド
                LayoutInputMoveDownItemCommand cmd
                    = new LayoutInputMoveDownItemCommand(mItems, inputItem);

                // 入力編集オブジェクトのリストで入力項目を１つ下へ移動コマンドを実行
                bool isCommandExecuted = undoTransaction == null ? cmd.Execute() : undoTransaction.ExecuteCommand(cmd);

                // 変更フラグを"変更有"にする
                if (isCommandExecuted)
                {
                    this.mIsChanged = true;
                }
            }
            finally
            {
                // Undo/Redoコミット
                CommitTransaction(undoTransaction, inputItem);
            }
        }

        /// <summary>
        /// Undo/Redo開始
        /// </summary>
        protected LayoutInputUndoTransaction StartTransaction()
        {
            // With no finder or undo manager, this returns null; commands then run without a
            // transaction, and CommitTransaction ignores it.
            return this.LayoutFinder?.UndoManager?.StartInputTransaction();
        }

        /// <summary>
        /// Undo/Redoコミット
        /// </summary>
        /// <param name="undoTransaction"></param>
        /// <param name="selectedObject"></param>
        protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, object selectedObject)
        {
            // A null transaction means the command ran directly, so there is nothing to commit.
            // The selected object is stored first, and the commit is skipped if the finder or undo
            // manager is gone by now.
            if (undoTransaction == null) return;
            undoTransaction.SelectedObject = selectedObject;
            LayoutItemFinder layoutFinder = this.LayoutFinder;
            if (layoutFinder == null) return;
            LayoutUndoManager undoManager = layoutFinder.UndoManager;
            if (undoManager == null) return;
            undoManager.CommitTransaction(undoTransaction);
        }

        /// <summary>
        /// 合致する帳票編集オブジェクトを検索して返す。
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public List<LayoutInputDisplay> GetInputDisplays(LayoutItemField field)
        {
            List<LayoutInputDisplay> list = new List<LayoutInputDisplay>();
            foreach (object obj in mItems)
            {
                if (obj is LayoutInputDisplay)
                {
                    LayoutInputDisplay inputDisplay = (LayoutInputDisplay)obj;
                    // A display matches when at least one of its lines refers to the field; each
                    // display is added once at most.
                    if (inputDisplay.GetInputDisplayLines(field).Count > 0)
                    {
                        list.Add(inputDisplay);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 合致するスマート編集オブジェクトを検索して返す。
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public List<LayoutInputSmartDisplay> GetInputSmartDisplays(LayoutItemField field)
        {
            List<LayoutInputSmartDisplay> list = new List<LayoutInputSmartDisplay>();
            foreach (object obj in mItems)
            {
                if (obj is LayoutInputSmartDisplay)
                {
                    LayoutInputSmartDisplay inputSmartDisplay = (LayoutInputSmartDisplay)obj;
                    // Smart displays are matched through IsDisplayField; plain displays and input
                    // items are ignored.
                    if (inputSmartDisplay.IsDisplayField(field))
                    {
                        list.Add(inputSmartDisplay);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 印刷機を変更した時の表示非表示の変更
        /// </summary>
        /// <param name="newDeviceInfo"></param>
        public void ChangePrinter(DeviceInfo newDeviceInfo)
        {
            // Builds a new list in the same order and swaps it in at the end; this change does not
            // go through the undo manager and does not set mIsChanged.
            List<object> items = new List<object>();

            // スマート表示の指定が変更された場合の移行処理
            bool isSmartDisplay = newDeviceInfo.InputDeviceInfo.LcdInfo.SmartDisplay;
            foreach (object obj in mItems)
            {
                if (obj is LayoutInputDisplay)
                {
                    // On a smart display device each plain display is replaced, at its position,
                    // by the smart displays it converts to, possibly none.
                    if (isSmartDisplay)
                    {
                        IList<LayoutInputSmartDisplay> inputSmartDisplays
                            = ((LayoutInputDisplay)obj).ConvertToInputSmartDisplay(newDeviceInfo);
                        foreach (LayoutInputSmartDisplay smartDisplay in inputSmartDisplays)
                        {
                            items.Add(smartDisplay);
                        }
                    }
                    else
                    {
                        ((LayoutInputDisplay)obj).ChangePrinter(newDeviceInfo);
                        items.Add(obj);
                    }
                }
                else if (obj is LayoutInputSmartDisplay)
                {
                    if (isSmartDisplay)
                    {
                        ((LayoutInputSmartDisplay)obj).ChangePrinter(newDeviceInfo);
                        items.Add(obj);
                    }
                    else
                    {
                        // 有効一覧がない場合は、削除対象とする
                        LayoutInputDisplay inputDisplay
                            = ((LayoutInputSmartDisplay)obj).ConvertToInputDisplay(newDeviceInfo);
                        // On a device without smart display a smart display is converted back; a
                        // null result means nothing valid remains, and the object is dropped.
                        if (inputDisplay != null)
                        {
                            items.Add(inputDisplay);
                        }
                    }
                }
                else
                {
                    // Input items pass through unchanged.
                    items.Add(obj);
                }
            }
            mItems.Clear();
            mItems.AddRange(items);
        }

        public void CheckAll()
        {
        }

        #endregion

        #region プライベート　メソッド

        /// <summary>
        /// 指定された編集オブジェクトを入力編集オブジェクトに追加する。
        /// </summary>
        /// <param name="layoutItem">LayoutItem</param>
        /// <param name="isAddScanDataField">スキャンデータ項目を追加するかどうか</param>
        protected bool AddLayoutItem(LayoutItem layoutItem, bool isAddScanDataField)
        {
            // Runs the static overload on mItems and marks the collection changed only when
            // something was added.
            bool ret = AddLayoutItem(layoutItem, mItems, isAddScanDataField);
            if (ret) { mIsChanged = true; }
            return ret;
        }

        /// <summary>
        /// 指定された編集オブジェクトから入力編集オブジェクトを作成して指定されたリストに追加する。
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <param name="inputDisplayItems"></param>
        /// <param name="isAddScanDataField"></param>
        /// <returns></returns>
        protected static bool AddLayoutItem(LayoutItem layoutItem, List<object> inputDisplayItems, bool isAddScanDataField)
        {
            bool isAdded;
            // Non-input items, scan data set fields when isAddScanDataField is false, and items
            // that already have an input item all return false and leave the list unchanged.
            if (layoutItem.IsInputItem)
            {
                if (!isAddScanDataField && layoutItem is LayoutItemScanDataSetField)
                {
                    return false;
                }
                // まだ追加されてない場合は追加する。
                int index = IndexOfInput(layoutItem, inputDisplayItems);
                if (index < 0)
                {
                    LayoutInputItem newLayoutInputItem = new LayoutInputItem(layoutItem);
                    // A new input item is always appended to the end of the list.
                    inputDisplayItems.Add(newLayoutInputItem);
                    isAdded = true;
                }
                else
                {
                    isAdded = false;
                }
            }
            else
            {
                isAdded = false;
            }
            return isAdded;
        }

        /// <summary>
        /// ラベルのオブジェクトから編集オブジェクトの入力編集オブジェクトのリスト上のインデックスを返す。
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <returns></returns>
        protected int IndexOfInput(LayoutItem layoutItem)
        {
            return IndexOfInput(layoutItem, mItems);
        }

        /// <summary>
        /// ラベルのオブジェクトから編集オブジェクトの入力編集オブジェクトのリスト上のインデックスを返す。
        /// </summary>
        /// <param name="layoutItem"></param>
        /// <param name="inputDisplayItems"></param>
        /// <returns></returns>
        protected static int IndexOfInput(LayoutItem layoutItem, List<object> inputDisplayItems)
        {
            int indexFound = -1;
            // Linear search comparing each input item's Item with ==; display objects are skipped,
            // the first match ends the loop, and -1 means none was found.
            for (int i = inputDisplayItems.Count, idx = 0; idx < i && indexFound < 0; idx++)
            {
                LayoutInputItem pic = inputDisplayItems[idx] as LayoutInputItem;
                if (pic != null)
                {
                    if (pic.Item == layoutItem)
                    {
                        indexFound = idx;
                    }
                }
            }
            return indexFound;
        }

        /// <summary>
        /// 不正となった編集オブジェクトを排除する。
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        protected static IList<object> RemoveInvalidDisplayItem(IList<object> items)
        {
            // Builds a new list in the same order. A display or smart display is kept only if its
            // CheckAll returns without throwing, and any exception drops it without notice; all
            // other entries are kept.
            List<object> ret = new List<object>();
            foreach (object item in items)
            {
                if (item is LayoutInputDisplay)
                {
                    try
                    {
                        ((LayoutInputDisplay)item).CheckAll();
                        ret.Add(item);
                    }
                    catch { }
                }
                else if (item is LayoutInputSmartDisplay)
                {
                    try
                    {
                        ((LayoutInputSmartDisplay)item).CheckAll();
                        ret.Add(item);
                    }
                    catch { }
                }
                else
                {
                    ret.Add(item);
                }
            }
            return ret;
        }

        #endregion
    }
}
