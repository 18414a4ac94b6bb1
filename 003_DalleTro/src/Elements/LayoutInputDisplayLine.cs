/*
 * Represents one editable line of the input display and keeps its data in a
 * LayoutFileInputDisplayLine record that every property reads and writes. Each setter opens an
 * input transaction from the finder's UndoManager, runs change commands through it and commits it
 * in a finally block. With no finder or undo manager, commands run directly and cannot be undone.
 * Any command that reports success sets mIsChanged. Field names are stored in file form and
 * converted through the finder on each access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Undo;

namespace DalleTro.Elements
{
	/// <summary>
	/// 入力項目表示の1行(入力機のLCDの1行)を表します。
	/// 固定の文字列と、表示するフィールドの開始位置・桁数・埋め方を持ちます。
	/// </summary>
	[Serializable]
	public class LayoutInputDisplayLine : MarshalByRefObject, ICloneable
	{
		#region Constructors

		/// <summary>
		/// レイアウトファイルの行情報からインスタンスを初期化します。
		/// </summary>
		/// <param name="layoutFinder">レイアウト検索クラス</param>
		/// <param name="fileInputDisplayLine">行情報</param>
		/// <param name="index">表示行番号(0から)</param>
		public LayoutInputDisplayLine(LayoutItemFinder layoutFinder, LayoutFileInputDisplayLine fileInputDisplayLine, int index)
		{
			mLayoutFinder = layoutFinder;
			mLayoutFileInputDisplayLine = fileInputDisplayLine;
			// The line number is fixed here and has no setter, so it changes only by creating a
			// new instance.
			mDispLineNo = index;
			mIsChanged = false;
		}

		/// <summary>
		/// 空の行としてインスタンスを初期化します。
		/// </summary>
		/// <param name="layoutFinder">レイアウト検索クラス</param>
		/// <param name="lineNo">表示行番号(0から)</param>
		public LayoutInputDisplayLine(LayoutItemFinder layoutFinder, int lineNo)
			: this(layoutFinder, new LayoutFileInputDisplayLine(), lineNo)
		{
		}

		#endregion

		#region ICloneable メンバ

		public object Clone()
		{
			// MemberwiseClone(false) gives the copy its own remoting identity. The finder and line
			// number are shared, but the record is cloned, so edits to the copy do not reach the
			// original.
			LayoutInputDisplayLine result = (LayoutInputDisplayLine)MemberwiseClone(false);
			if (mLayoutFileInputDisplayLine != null)
			{
				result.mLayoutFileInputDisplayLine = (LayoutFileInputDisplayLine)mLayoutFileInputDisplayLine.Clone();
			}
			return result;
		}

		#endregion

		#region Property

		/// <summary>ファインダを取得/設定します。</summary>
		[Browsable(false)]
		public LayoutItemFinder LayoutFinder
		{
			get { return mLayoutFinder; }
			set { mLayoutFinder = value; }
		}

		/// <summary>表示行番号(0から、入力機のLCDの行)を取得します。</summary>
		[Browsable(false)]
		public int DispLineNo
		{
			get { return mDispLineNo; }
		}

		/// <summary>表示するフィールドの名前(表示用の名前)を取得/設定します。</summary>
		public string FieldName
		{
			get { return LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mLayoutFileInputDisplayLine.FieldName, mLayoutFinder); }
			set
			{
				string fileName = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(value, mLayoutFinder);
				// Compares in file form, so two display names that map to the same file name cause
				// no change and no undo entry.
				if (mLayoutFileInputDisplayLine.FieldName != fileName)
				{
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					try
					{
						SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "FieldName", fileName);
					}
					finally
					{
						CommitTransaction(undoTransaction, "FieldName");
					}
				}
			}
		}

		/// <summary>固定で表示する文字列を取得/設定します。</summary>
		public string Text
		{
			get { return mLayoutFileInputDisplayLine.Text ?? string.Empty; }
			set
			{
				// Null is stored and compared as the empty string, so setting null on an empty
				// line does nothing.
				if (Text != (value ?? string.Empty))
				{
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					try
					{
						SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "Text", value ?? string.Empty);
					}
					finally
					{
						CommitTransaction(undoTransaction, "Text");
					}
				}
			}
		}

		/// <summary>フィールドを表示する開始位置(1から)を取得/設定します。</summary>
		public int StartPos
		{
			get { return mLayoutFileInputDisplayLine.StartPos; }
			set
			{
				if (StartPos != value)
				{
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					try
					{
						// The check runs inside the try. If it throws, the finally still commits
						// the transaction before the exception reaches the caller, and the value
						// stays unchanged.
						PropertyInputCheck.CheckInputDisplayLineStartPos(value, this, PropertyInputCheck.GetParameterName(TypeDescriptorUtility.GetProperty(this, "StartPos")));
						SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "StartPos", value);
					}
					finally
					{
						CommitTransaction(undoTransaction, "StartPos");
					}
				}
			}
		}

		/// <summary>フィールドを表示する桁数を取得/設定します。</summary>
		public int Count
		{
			get { return mLayoutFileInputDisplayLine.Count; }
			set
			{
				if (Count != value)
				{
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					try
					{
						// Same order as StartPos: an invalid count throws before SetFieldValue
						// runs, and the transaction is still committed.
						PropertyInputCheck.CheckInputDisplayLineCount(value, this, TypeDescriptorUtility.GetProperty(this, "Count"));
						SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "Count", value);
					}
					finally
					{
						CommitTransaction(undoTransaction, "Count");
					}
				}
			}
		}

		/// <summary>フィールドの埋め方を取得/設定します。</summary>
		public FillingTypes Filling
		{
			get { return mLayoutFileInputDisplayLine.Filling; }
			set
			{
				if (Filling != value)
				{
					LayoutInputUndoTransaction undoTransaction = StartTransaction();
					try
					{
						SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "Filling", value);
					}
					finally
					{
						CommitTransaction(undoTransaction, "Filling");
					}
				}
			}
		}

		/// <summary>値が変更されたかを取得/設定します。</summary>
		[Browsable(false)]
		public bool IsChanged
		{
			get { return mIsChanged; }
			set { mIsChanged = value; }
		}

		#endregion

		#region Method

		/// <summary>
		/// 表示するフィールドと、その開始位置・桁数を1回の操作で設定します。
		/// 開始位置と桁数に負の値を渡すとフィールドとの結び付けを解き、どちらも0にします。
		/// </summary>
		/// <param name="fieldName">フィールドの名前(表示用、空で解除)</param>
		/// <param name="startPos">開始位置(1から)</param>
		/// <param name="count">桁数</param>
		public void SetFieldName(string fieldName, int startPos, int count)
		{
			// All three changes go into one transaction, committed under FieldName, so a single
			// undo reverts them together.
			LayoutInputUndoTransaction undoTransaction = StartTransaction();
			try
			{
				string fileName = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(fieldName, mLayoutFinder);
				SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "FieldName", fileName);
				// Negative values are clamped, so -1 gives 0. Unlike the setters, no range check
				// or equality test is made here.
				SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "StartPos", Math.Max(startPos, 0));
				SetFieldValue(undoTransaction, mLayoutFileInputDisplayLine, "Count", Math.Max(count, 0));
			}
			finally
			{
				CommitTransaction(undoTransaction, "FieldName");
			}
		}

		/// <summary>
		/// レイアウトファイルの表示項目に、この行を格納します。
		/// </summary>
		public void SetLayoutFile(LayoutFileInputDisplay layoutFileInputDisplay)
		{
			// Adds this line's record itself rather than a copy, so the file object and this line
			// share it.
			layoutFileInputDisplay.Lines.Add(mLayoutFileInputDisplayLine);
		}

		/// <summary>
		/// 表示するフィールドと、そのデータの元になるフィールドの一覧を取得します。
		/// </summary>
		public IList<LayoutItemField> GetDataSourceFields()
		{
			List<LayoutItemField> result = new List<LayoutItemField>();
			// The field is looked up by display name. When the finder is null or the name does not
			// resolve to a field, the list stays empty.
			LayoutItemField field = (mLayoutFinder == null) ? null : mLayoutFinder.GetLayoutItem(FieldName) as LayoutItemField;
			if (field != null)
			{
				result.Add(field);
				// The displayed field comes first, then its sources in their order, with
				// duplicates dropped.
				foreach (LayoutItemField source in field.GetDataSourceFields())
				{
					if (!result.Contains(source))
					{
						result.Add(source);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// プリンタを変更します。桁数と開始位置を、新しい入力機のLCDの行に収まるようにします。
		/// </summary>
		public void ChangePrinter(DeviceInfo newDeviceInfo)
		{
			InputDeviceInfo inputDeviceInfo = (newDeviceInfo == null) ? null : newDeviceInfo.InputDeviceInfo;
			// Lines past the new device's LCD rows, and devices without input info, keep their
			// values.
			if (inputDeviceInfo == null || mDispLineNo >= inputDeviceInfo.LcdInfo.LcdRowCount)
			{
				return;
			}
			int rowLength = inputDeviceInfo.LcdInfo.LcdRows[mDispLineNo].Length;
			int count = Math.Min(Count, rowLength);
			// Shrinks the count to fit the row, then moves the start left until the field fits.
			// With row length 16, count 10 and start 10, the start becomes min(10, 16-10+1) = 7,
			// covering columns 7 to 16. A count of 20 becomes 16 with start 1.
			int startPos = Math.Min(StartPos, Math.Max(rowLength - count + 1, 1));
			// No transaction is passed, so these changes apply directly and cannot be undone,
			// though they still set the changed flag.
			SetFieldValue(null, mLayoutFileInputDisplayLine, "Count", count);
			SetFieldValue(null, mLayoutFileInputDisplayLine, "StartPos", startPos);
		}

		/// <summary>
		/// 指定したフィールドをこの行が表示するかを返します。
		/// </summary>
		public bool IsDisplayField(LayoutItemField field)
		{
			// Compares file-form names, so the field's FileFieldName must match exactly what is
			// stored.
			return mLayoutFileInputDisplayLine.FieldName == field.FileFieldName;
		}

		/// <summary>
		/// 開始位置と桁数を検査し、問題がある場合は例外を返します。
		/// </summary>
		/// <exception cref="ArgumentException">開始位置・桁数が表示行に収まらない</exception>
		public void CheckAll()
		{
			// The property name goes into ParamName, so the input screen can point at the column.
			try
			{
				PropertyInputCheck.CheckInputDisplayLineStartPos(StartPos, this, PropertyInputCheck.GetParameterName(TypeDescriptorUtility.GetProperty(this, "StartPos")));
			}
			catch (ArgumentException ex)
			{
				// The message and the original exception are kept. StartPos is checked first, so a
				// Count problem is reported only when StartPos passes.
				throw new ArgumentException(ex.Message, "StartPos", ex);
			}
			try
			{
				PropertyInputCheck.CheckInputDisplayLineCount(Count, this, TypeDescriptorUtility.GetProperty(this, "Count"));
			}
			catch (ArgumentException ex)
			{
				throw new ArgumentException(ex.Message, "Count", ex);
			}
		}

		/// <summary>
		/// 参照しているフィールドの名前の変更を反映します。
		/// </summary>
		public void ChangeReferenceFieldName(UndoTransaction undoTransaction, string oldValue, string newValue)
		{
			if (mLayoutFileInputDisplayLine.FieldName == oldValue)
			{
				// Uses LayoutChangeItemFieldCommand inside the caller's transaction rather than
				// opening an input transaction of its own; with no transaction, the rename runs
				// directly.
				LayoutChangeItemFieldCommand undoCommand = new LayoutChangeItemFieldCommand(mLayoutFileInputDisplayLine, "FieldName", newValue);
				bool result = (undoTransaction == null) ? undoCommand.Execute() : undoTransaction.ExecuteCommand(undoCommand);
				if (result)
				{
					mIsChanged = true;
				}
			}
		}

		protected LayoutInputUndoTransaction StartTransaction()
		{
			LayoutUndoManager undoManager = (mLayoutFinder == null) ? null : mLayoutFinder.UndoManager;
			return (undoManager == null) ? null : undoManager.StartInputTransaction();
		}

		protected void CommitTransaction(LayoutInputUndoTransaction undoTransaction, string propertyName)
		{
			if (undoTransaction == null)
			{
				return;
			}
			// The transaction is tagged with this line and the property name before the undo
			// manager commits it.
			undoTransaction.SelectedObject = this;
			undoTransaction.PropertyName = propertyName;
			LayoutUndoManager undoManager = (mLayoutFinder == null) ? null : mLayoutFinder.UndoManager;
			if (undoManager != null)
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		protected void SetFieldValue(LayoutInputUndoTransaction undoTransaction, object target, string fieldName, object value)
		{
			LayoutInputChangeItemFieldCommand command = new LayoutInputChangeItemFieldCommand(target, fieldName, value);
			bool result = (undoTransaction == null) ? command.Execute() : undoTransaction.ExecuteCommand(command);
			if (result)
			{
				// The flag is set only when the command returns true, so a command that did not
				// apply leaves IsChanged as it was.
				mIsChanged = true;
			}
		}

		#endregion

		#region Private Member

		private LayoutFileInputDisplayLine mLayoutFileInputDisplayLine;
		/// <summary>
		/// The finder and the changed flag are not serialized. A deserialized line has no finder,
		/// so its edits run without undo, and IsChanged starts false.
		/// </summary>
		[NonSerialized]
		private LayoutItemFinder mLayoutFinder;
		private int mDispLineNo;
		[NonSerialized]
		private bool mIsChanged;

		#endregion
	}
}
