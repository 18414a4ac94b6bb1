using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using DalleTro.Files;
using DalleTro.Language;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	/// <summary>
	/// Class for representing a condition table of a layout.
	/// </summary>
	[Serializable]
	public class LayoutConditionTable : MarshalByRefObject, ICloneable
	{
		private LayoutFileConditionTable mLayoutFileConditionTable;
		/// <summary>
		/// Records are keyed by record number, which is also each item's RecordNo; numbering starts
		/// at 1 when loaded from a file.
		/// </summary>
		private Dictionary<int, LayoutConditionTableItem> mRecords;
		[NonSerialized]
		private DalleTro.Finder.LayoutItemFinder mLayoutFinder;
		private DalleTro.Projects.ProjectDataColumnSettings mDataColumnSettings;

		[NonSerialized]
		private bool mIsChanged;

		[NonSerialized]
		private ConditionTableUndoManager mUndoManager;

		/// <summary>
		/// Create an instance of DalleTro.Elements.LayoutConditionTable class.
		/// </summary>
		/// <param name="layoutFinder">Instance of DalleTro.Finder.LayoutItemFinder.</param>
		public LayoutConditionTable(DalleTro.Finder.LayoutItemFinder layoutFinder)
		{
			this.mLayoutFinder = layoutFinder;
			this.mLayoutFileConditionTable = new LayoutFileConditionTable();
			this.mRecords = new Dictionary<int, LayoutConditionTableItem>();
			this.mDataColumnSettings = new DalleTro.Projects.ProjectDataColumnSettings(this.mLayoutFileConditionTable.DataColumnSettings);
		}

		/// <summary>
		/// Create an instance of DalleTro.Elements.LayoutConditionTable class.
		/// </summary>
		/// <param name="fileConditionTable">Instance of DalleTro.Files.LayoutFileConditionTable.</param>
		/// <param name="layoutFinder">Instance of DalleTro.Finder.LayoutItemFinder.</param>
		public LayoutConditionTable(DalleTro.Files.LayoutFileConditionTable fileConditionTable,
			DalleTro.Finder.LayoutItemFinder layoutFinder)
		{
			this.mLayoutFinder = layoutFinder;
			this.mLayoutFileConditionTable = fileConditionTable;
			this.mRecords = new Dictionary<int, LayoutConditionTableItem>();

			// Record numbers are assigned 1, 2, 3... in the file's item order, so the first file
			// item becomes record 1.
			int count = 1;
			foreach (LayoutFileConditionTableItem item in fileConditionTable.Items) {
				this.mRecords.Add(count, new LayoutConditionTableItem(count, this, layoutFinder, item));
				count++;
			}
			// Actions are wired only after every record exists, because Items builds its list from
			// the full dictionary.
			for (int i = 0; i < this.Items.Count; i++) {
				this.Items[i].LayoutConditionTableAction = new LayoutConditionTableAction(
					new LayoutFileConditionTableAction(this.Items[i].Actions), this.Items[i].LayoutFinder);
			}

			// A freshly loaded table starts unchanged, even though building the records touched
			// it.
			this.mIsChanged = false;
			this.mDataColumnSettings = new DalleTro.Projects.ProjectDataColumnSettings(this.mLayoutFileConditionTable.DataColumnSettings);
		}

		#region property and inspector functions

		/// <summary>
		/// Get the object that is a copy of the current instance.
		/// </summary>
		/// <returns>The new System.Object that is a copy of the current instance.</returns>
		public object Clone()
		{
			// The shallow copy shares reference fields, so the table, records and column settings
			// are replaced with their own copies below.
			LayoutConditionTable conditionTable = (LayoutConditionTable)this.MemberwiseClone(false);
			if (this.mLayoutFileConditionTable != null) {
				conditionTable.mLayoutFileConditionTable = (LayoutFileConditionTable)this.mLayoutFileConditionTable.Clone();
			}
			if (this.mRecords != null) {
				conditionTable.mRecords = new Dictionary<int, LayoutConditionTableItem>();
				foreach (LayoutConditionTableItem record in this.mRecords.Values) {
					// Each clone keeps the source RecordNo as its key, so gaps in numbering carry
					// over to the copy.
					conditionTable.mRecords.Add(record.RecordNo, (LayoutConditionTableItem)record.Clone());
				}
			}
			if (this.mDataColumnSettings != null) {
				conditionTable.mDataColumnSettings = (DalleTro.Projects.ProjectDataColumnSettings)this.mDataColumnSettings.Clone();
			}
			// The copy starts with no undo history; a new manager is created on first use of
			// UndoManager.
			conditionTable.mUndoManager = null;

			return conditionTable;
		}

		/// <summary>
		/// Instance of DalleTro.Finder.LayoutItemFinder.
		/// </summary>
		public DalleTro.Finder.LayoutItemFinder LayoutFinder
		{
			get { return this.mLayoutFinder; }
			set
			{
				this.mLayoutFinder = value;
				// Every record must follow the new finder, or records would resolve items against
				// the old layout.
				foreach (LayoutConditionTableItem record in this.mRecords.Values) {
					if (record != null) {
						record.LayoutFinder = value;
					}
				}
			}
		}

		/// <summary>
		/// Get a maximum number of this condition table. 
		/// </summary>
		public int RecordCountMax
		{
			get
			{
				DalleTro.PrinterInfos.InputDeviceFormatInfo formatInfo =
					this.InputDeviceInfo == null ? null : this.InputDeviceInfo.FormatInfo;
				// The limit comes from the input device format; with no device or no format info
				// it is 0, which leaves RemoveAllUnavailableItems with nothing to scan.
				return formatInfo == null ? 0 : formatInfo.ConditionTableFieldLengthMax;
			}
		}

		/// <summary>
		/// Instance of DalleTro.PrinterInfos.InputDeviceInfo.
		/// </summary>
		public DalleTro.PrinterInfos.InputDeviceInfo InputDeviceInfo
		{
			get { return this.mLayoutFinder == null ? null : this.mLayoutFinder.Settings == null ? null : this.mLayoutFinder.Settings.InputDeviceInfo; }
		}

		/// <summary>
		/// Instance of DalleTro.PrinterInfos.PrinterInfo.
		/// </summary>
		public DalleTro.PrinterInfos.PrinterInfo PrinterInfo
		{
			get { return this.mLayoutFinder == null ? null : this.mLayoutFinder.Settings == null ? null : this.mLayoutFinder.Settings.PrinterInfo; }
		}

		/// <summary>
		/// Get the name of this condition table.
		/// </summary>
		public string Name
		{
			get
			{
				string name = DisplayString.DisplayNameConditionTable;
				return name;
			}
		}

		/// <summary>
		/// Get the list of LayoutConditionTableItem object.
		/// </summary>
		public IList<LayoutConditionTableItem> Items
		{
			get
			{
				// A new list is built on every call and sorted by RecordNo, so the order never
				// depends on dictionary order. For example, keys 3, 1, 2 come back as 1, 2, 3.
				List<LayoutConditionTableItem> items = new List<LayoutConditionTableItem>();

				foreach (LayoutConditionTableItem item in this.mRecords.Values) {
					if (item != null) {
						// Each record's Parent is reset to this table on every read, so records
						// that arrived through undo commands or cloning point back here.
						item.Parent = this;
					}
					items.Add(item);
				}
				items.Sort(delegate(LayoutConditionTableItem x, LayoutConditionTableItem y) {
					return x.RecordNo - y.RecordNo;
				});

				return items.AsReadOnly();
			}
		}

		/// <summary>
		/// Get or set a value indicating whether this projct is changed or not.
		/// </summary>
		public bool IsChanged
		{
			get
			{
				// The table counts as changed if its own flag is set or any record reports a
				// change.
				bool isChanged = this.mIsChanged;

				if (isChanged == false) {
					foreach (LayoutConditionTableItem item in this.mRecords.Values) {
						if (item != null && item.IsChanged) {
							isChanged = true;
							break;
						}
					}
				}

				return isChanged;
			}
			set
			{
				if (true == value) {
					this.mIsChanged = true;
				} else {
					// Clearing resets every record as well, or IsChanged would at once read true
					// again from a changed record.
					this.mIsChanged = false;
					foreach (LayoutConditionTableItem item in this.mRecords.Values) {
						if (item != null) {
							item.IsChanged = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Get a data column settings.
		/// </summary>
		[Browsable(false)]
		public DalleTro.Projects.ProjectDataColumnSettings DataColumnSettings
		{
			get { return this.mDataColumnSettings; }
		}

		#endregion

		#region public functions

		/// <summary>
		/// Add new LayoutConditionTableItem object.
		/// </summary>
		/// <param name="recordNo">Record No.</param>
		/// <param name="fieldName">Name of the FieldName property.</param>
		/// <param name="orignal">Instance of original LayoutConditionTableItem for making new one. 
		/// If no need, set null.</param>
		/// <returns>New LayoutConditionTableItem object.</returns>
		public LayoutConditionTableItem AddNewItem(int recordNo, string fieldName, LayoutConditionTableItem orignal)
		{
			// An existing record with the same number is replaced, not kept alongside the new one.
			if (this.mRecords.ContainsKey(recordNo)) {
				this.mRecords.Remove(recordNo);
			}

			LayoutConditionTableItem item;
			if (orignal != null) {
				item = new LayoutConditionTableItem(recordNo, orignal);
			} else {
				item = new LayoutConditionTableItem(recordNo, this, this.mLayoutFinder);
			}
			if (!string.IsNullOrEmpty(fieldName)) {
				item.FieldName = fieldName;
				// A field name sets a default judgment: Equals for strings, between-values for
				// numbers; other format types keep their current condition.
				switch (item.JudgmentFormatType) {
					case ConditionTableJudgmentFormatTypes.CharacterString:
						item.JudgmentCondition = ConditionTableJudgmentConditionTypes.Equals;
						break;
					case ConditionTableJudgmentFormatTypes.Value:
						item.JudgmentCondition = ConditionTableJudgmentConditionTypes.BetweenFollowingValues;
						break;
				}
			}

			this.mRecords.Add(recordNo, item);
			this.mIsChanged = true;
			return item;
		}

		/// <summary>
		/// Get the LayoutConditionTableItem of the specified record No.
		/// </summary>
		/// <param name="recordNo">Record No.</param>
		/// <returns>Instance of LayoutConditionTableItem.</returns>
		public LayoutConditionTableItem GetRecord(int recordNo)
		{
			LayoutConditionTableItem record;
			// A missing record is created and stored on read, so asking for a number always adds
			// it to the table.
			if (this.mRecords.ContainsKey(recordNo)) {
				record = this.mRecords[recordNo];
			} else {
				record = new LayoutConditionTableItem(recordNo, this, this.mLayoutFinder);
				this.mRecords[recordNo] = record;
			}
			return record;
		}

		/// <summary>
		/// Remove the items which are unavailable at the end of the list.
		/// </summary>
		public void RemoveLastUnavailableItems()
		{
			bool isAvailable = false;

			while (this.mRecords.Values.Count > 0 && isAvailable == false) {
				// The highest record number is found from the keys, so gaps and 1-based
				// numbering are handled.
				int lastRecordNo = int.MinValue;
				foreach (int key in this.mRecords.Keys) {
					if (key > lastRecordNo) {
						lastRecordNo = key;
					}
				}
				LayoutConditionTableItem item = this.mRecords[lastRecordNo];
				isAvailable = (item == null ? false : item.IsAvailable);
				if (!isAvailable) {
					this.mRecords.Remove(lastRecordNo);
					this.mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// Remove all unavailable items.
		/// </summary>
		public void RemoveAllUnavailableItems()
		{
			int count = 0;
			List<LayoutConditionTableItem> targetRecords = new List<LayoutConditionTableItem>();
			// Records 1 to RecordCountMax are read through GetRecord, which creates any missing
			// ones so that they can be gathered as unavailable and removed.
			for (; count < (this.RecordCountMax); count++) {
				LayoutConditionTableItem item = this.GetRecord(count + 1);
				bool isAvailable = (item == null ? false : item.IsAvailable);
				if (!isAvailable) {
					targetRecords.Add(item);
					this.mIsChanged = true;
				}
			}
			// The removal goes through RemoveRecords, so it is recorded as one undoable
			// transaction.
			this.RemoveRecords(targetRecords, null);
		}

		/// <summary>
		/// Set instance of LayoutFile to the property of LayoutFileConditionTable
		/// for saving the condition.
		/// </summary>
		/// <param name="layoutFile">Instance of LayoutFile.</param>
		public void SetLayoutFile(LayoutFile layoutFile)
		{
			layoutFile.ConditionTable = this.mLayoutFileConditionTable;
			// The file table is rebuilt from the current records each time, so earlier file items
			// never stay behind.
			this.mLayoutFileConditionTable.Items.Clear();
			List<int> recordNos = new List<int>(this.mRecords.Keys);
			recordNos.Sort();
			foreach (int recordNo in recordNos) {
				LayoutConditionTableItem item = this.mRecords[recordNo];
				if (item != null) {
					item.SetLayoutFile(this.mLayoutFileConditionTable);
				}
			}

			// Column settings are written back last, after the items.
			this.mLayoutFileConditionTable.DataColumnSettings = this.DataColumnSettings.FileDataColumnSettings;
		}

		/// <summary>
		/// Change the printer of instance of LayoutConditionTableItem object.
		/// </summary>
		/// <param name="newDeviceInfo">Instance of the new DeviceInfo.</param>
		public void ChangePrinter(DalleTro.PrinterInfos.DeviceInfo newDeviceInfo)
		{
			foreach (LayoutConditionTableItem item in this.mRecords.Values) {
				if (item != null) {
					item.ChangePrinter(newDeviceInfo);
				}
			}
		}

		/// <summary>
		/// Validate LayoutConditionTableItem objects.
		/// </summary>
		public void Validate()
		{
			foreach (LayoutConditionTableItem item in this.mRecords.Values) {
				// Only available records are validated; unavailable ones are skipped.
				if(item != null && item.IsAvailable){
					item.Validate();
				}
			}
		}
		#endregion

		#region undoable functions

		/// <summary>
		/// Get the UndoManager object.
		/// </summary>
		public ConditionTableUndoManager UndoManager
		{
			get
			{
				// The manager is created lazily, as it is not serialized and a clone drops it.
				if (this.mUndoManager == null) {
					this.mUndoManager = new ConditionTableUndoManager();
				}
				return this.mUndoManager;
			}
		}

		/// <summary>
		/// Set the LayoutConditionTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void SetRecord(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			// The transaction is committed in finally, so a failing command still closes the
			// transaction that was started.
			try {
				foreach (LayoutConditionTableItem record in records) {
					ConditionTableSetRecordCommand command =
						new ConditionTableSetRecordCommand(this.mRecords, record);
					// The table is marked changed only when at least one command reports success.
					bool success = transaction.ExecuteCommand(command);
					if (success) {
						this.mIsChanged = true;
					}
				}
				// The selected rows are kept with the transaction, presumably so undo can restore
				// the grid selection.
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Insert the LayoutConditionTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void InsertRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				ConditionTableInsertRecordsCommand command =
					new ConditionTableInsertRecordsCommand(this.mRecords, records);
				bool success = transaction.ExecuteCommand(command);
				if (success) {
					this.mIsChanged = true;
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Delete the LayoutConditionTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void DeleteRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				foreach (LayoutConditionTableItem record in records) {
					ConditionTableDeleteRecordCommand command =
						new ConditionTableDeleteRecordCommand(this.mRecords, record);
					bool success = transaction.ExecuteCommand(command);
					if (success) {
						this.mIsChanged = true;
					}
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Move up the LayoutConditioTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void upRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				ConditionTableUpRecordCommand command =
					new ConditionTableUpRecordCommand(this.mRecords, records);
				bool success = transaction.ExecuteCommand(command);
				if (success) {
					this.mIsChanged = true;
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Move down the LayoutConditioTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void downRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				ConditionTableDownRecordCommand command =
					new ConditionTableDownRecordCommand(this.mRecords, records);
				bool success = transaction.ExecuteCommand(command);
				if (success) {
					this.mIsChanged = true;
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Remove the LayoutConditioTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void RemoveRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				ConditionTableRemoveRecordsCommand command =
					new ConditionTableRemoveRecordsCommand(this.mRecords, records);
				bool success = transaction.ExecuteCommand(command);
				if (success) {
					this.mIsChanged = true;
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}

		/// <summary>
		/// Clear the LayoutConditioTableItems.
		/// </summary>
		/// <param name="records">List of LayoutConditionTableItem objects.</param>
		/// <param name="selectedRows">List of selected DataGridViewRows.</param>
		public void ClearRecords(IList<LayoutConditionTableItem> records, IList<DataGridViewRow> selectedRows)
		{
			ConditionTableUndoManager undoManager = this.UndoManager;
			ConditionTableUndoTransaction transaction = undoManager.StartTransaction();

			try {
				// This runs the same delete command for each record as DeleteRecords.
				foreach (LayoutConditionTableItem record in records) {
					ConditionTableDeleteRecordCommand command =
						new ConditionTableDeleteRecordCommand(this.mRecords, record);
					bool success = transaction.ExecuteCommand(command);
					if (success) {
						this.mIsChanged = true;
					}
				}
				transaction.SelectedRows = selectedRows;
			} finally {
				undoManager.CommitTransaction(transaction);
			}
		}
		#endregion
	}
}
