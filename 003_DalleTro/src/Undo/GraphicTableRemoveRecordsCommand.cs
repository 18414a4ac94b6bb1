/*
 * Removes records from a shared table keyed by record number, as an undoable command. Records
 * after each removed number move down one per removal. Execute records the old and new copies of
 * each moved record, and Undo uses them, with the removed records, to put the table back. A
 * record's RecordNo is assumed to equal its key.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
	/// <summary>
	/// グラフィック文字テーブルレコードの削除コマンド。
	/// </summary>
	public class GraphicTableRemoveRecordsCommand : UndoCommand
	{
		IDictionary<int, GraphicTableRecord> mRecords;

		List<GraphicTableRecord> mRemovedRecords;

		List<GraphicTableRecord> mOldRecords;
		List<GraphicTableRecord> mNewRecords;

		/// <summary>
		/// グラフィック文字テーブルレコードの削除コマンドを初期化します。
		/// </summary>
		/// <param name="records">元となるデータ。</param>
		/// <param name="removedRecords">削除されるデータ。</param>
		public GraphicTableRemoveRecordsCommand(IDictionary<int, GraphicTableRecord> records,
												ICollection<GraphicTableRecord> removedRecords)
		{
			mRecords = records;

			mRemovedRecords = new List<GraphicTableRecord>(removedRecords);
			mOldRecords = new List<GraphicTableRecord>();
			mNewRecords = new List<GraphicTableRecord>();
		}

		/// <summary>
		/// データを元に戻します。
		/// </summary>
		public override void Undo()
		{
			// The shifted copies are removed before the originals and removed records are
			// restored, so keys they shared are not lost.
			foreach (GraphicTableRecord record in mNewRecords)
			{
				mRecords.Remove(record.RecordNo);
			}

			foreach (GraphicTableRecord record in mOldRecords)
			{
				mRecords[record.RecordNo] = record;
			}

			foreach (GraphicTableRecord record in mRemovedRecords)
			{
				mRecords[record.RecordNo] = record;
			}
		}

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <param name="redo">再実行のフラグ。</param>
		/// <returns>結果。</returns>
		protected override bool Execute(bool redo)
		{
			mOldRecords.Clear();
			mNewRecords.Clear();

			List<GraphicTableRecord> gttSortedRemovedRecords = new List<GraphicTableRecord>(mRemovedRecords);
			// A descending order makes every removal above a record pass without change, so a
			// record that is being removed finds its match before any decrement.
			gttSortedRemovedRecords.Sort(delegate(GraphicTableRecord x, GraphicTableRecord y) { return y.RecordNo - x.RecordNo; });

			foreach (GraphicTableRecord record in mRecords.Values)
			{
				int oldRecordNo = record.RecordNo;
				int newRecordNo = record.RecordNo;
				// For records 0 to 4, removing 1 and 3 gives the sorted order 3, 1. Record 4
				// becomes 2, record 2 becomes 1, and record 0 stays. Records 1 and 3 match
				// themselves and keep their numbers. Ascending order would map 4 to 3.
				foreach (GraphicTableRecord removedRecord in gttSortedRemovedRecords)
				{
					int removedRecordNo = removedRecord.RecordNo;
					if (removedRecordNo == oldRecordNo)
					{
						newRecordNo = oldRecordNo;
						break;
					}
					else if (removedRecordNo < newRecordNo)
					{
						newRecordNo--;
					}
				}

				if (newRecordNo != record.RecordNo)
				{
					GraphicTableRecord newRecord = new GraphicTableRecord(newRecordNo, record);
					mOldRecords.Add(record);
					mNewRecords.Add(newRecord);
				}
			}


			bool result = false;
			// Removed and shifted originals are cleared before the new copies are placed, so the
			// new copies land on free keys.
			foreach(GraphicTableRecord record in mRemovedRecords)
			{
				 bool removed = mRecords.Remove(record.RecordNo);
				 if(removed)
				 {
					 result = true;
				 }
			}

			foreach (GraphicTableRecord record in mOldRecords)
			{
				bool removed = mRecords.Remove(record.RecordNo);
				if (removed)
				{
					result = true;
				}
			}

			foreach (GraphicTableRecord record in mNewRecords)
			{
				// An empty shifted record is not stored, which leaves its number free.
				if (!record.IsEmpty)
				{
					mRecords[record.RecordNo] = record;
					result = true;
				}
			}

			return result;
		}

	}
}
