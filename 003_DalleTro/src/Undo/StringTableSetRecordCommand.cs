/*
 * Undo command that sets one record in a dictionary keyed by record number. Execute remembers and
 * removes any record already at the new record's number, then stores the new record unless it is
 * empty. It returns true when anything changed. For example, {3: A} with an empty record 3 removes
 * A and returns true, and Undo puts A back. With no old record and an empty new one, Execute
 * returns false.
 */
using System.Collections.Generic;

using DalleTro.Elements;


namespace DalleTro.Undo
{
	/// <summary>文字列設定テーブルのレコードを設定する操作のUndo情報クラス</summary>
	public class StringTableSetRecordCommand : UndoCommand
	{
		private IDictionary<int, StringTableRecord> mRecords;
		private StringTableRecord mOldRecord;
		private StringTableRecord mNewRecord;


		/// <summary>コンストラクタ</summary>
		/// <param name="records">文字列設定テーブルのレコードのリスト</param>
		/// <param name="newRecord">新規レコード</param>
		public StringTableSetRecordCommand(IDictionary<int, StringTableRecord> records, StringTableRecord newRecord)
		{
			mRecords = records;
			mNewRecord = newRecord;
		}


		/// <summary>操作を取り消す。</summary>
		public override void Undo()
		{
			// Removing a key that is absent does nothing, so this is harmless when the new record
			// was empty and never stored.
			mRecords.Remove(mNewRecord.RecordNo);
			if (mOldRecord != null)
				mRecords[mOldRecord.RecordNo] = mOldRecord;
		}

		/// <summary>操作を実行する。</summary>
		/// <param name="redo">再検証の場合true</param>
		/// <returns>操作を実行した場合はtrueを返す。</returns>
		protected override bool Execute(bool redo)
		{
			bool result = false;

			// 変更レコード番号を計算
			int recordNo = mNewRecord.RecordNo;

			// 既にレコードが設定されている場合は削除する。
			if (mRecords.ContainsKey(recordNo))
			{
				// Overwritten on each execution, including redo, so Undo always restores whatever
				// held that number just before the last Execute.
				mOldRecord = mRecords[recordNo];
				mRecords.Remove(recordNo);
				result = true;
			}
			else
			{
				mOldRecord = null;
			}

			// このレコードが空でない場合は新規追加
			if (!mNewRecord.IsEmpty)
			{
				mRecords[recordNo] = mNewRecord;
				result = true;
			}

			return result;
		}
	}
}
