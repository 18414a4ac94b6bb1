/*
 * Inserts records into a shared table keyed by record number, as an undoable command. Every
 * existing record at or after an insertion point moves up one number per insertion. Execute
 * records each moved record's old and new copies, and Undo uses them to put the table back. A
 * record's RecordNo is assumed to equal its key, since records are removed by RecordNo.
 */
using System;
using System.Collections.Generic;
using DalleTro.Elements;

namespace DalleTro.Undo
{
	/// <summary>
	/// グラフィック文字テーブルレコードの挿入コマンド。
	/// </summary>
	public class GraphicTableInsertRecordsCommand : UndoCommand
	{
		/// <summary>
		/// This shared dictionary is changed in place by Execute and Undo.
		/// </summary>
		IDictionary<int, GraphicTableRecord> mRecords;

		List<GraphicTableRecord> mInsertedRecords;

		List<GraphicTableRecord> mOldRecords;
		List<GraphicTableRecord> mNewRecords;

		/// <summary>
		/// グラフィック文字テーブルレコードの挿入コマンドを初期化します。
		/// </summary>
		/// <param name="records">元となるデータ。</param>
		/// <param name="insertedRecords">挿入されるデータ。</param>
		public GraphicTableInsertRecordsCommand(IDictionary<int, GraphicTableRecord> records,
												ICollection<GraphicTableRecord> insertedRecords)
		{
			mRecords = records;

			// Copying the collection keeps later changes by the caller out of this command.
			mInsertedRecords = new List<GraphicTableRecord>(insertedRecords);
			mOldRecords = new List<GraphicTableRecord>();
			mNewRecords = new List<GraphicTableRecord>();
		}

		/// <summary>
		/// データを元に戻します。
		/// </summary>
		public override void Undo()
		{
			// The inserted and shifted numbers are removed first, then the originals are restored,
			// so a restored record is not removed by a number shared with an inserted one.
			foreach (GraphicTableRecord record in mInsertedRecords)
			{
				mRecords.Remove(record.RecordNo);
			}

			foreach (GraphicTableRecord record in mNewRecords)
			{
				mRecords.Remove(record.RecordNo);
			}

			foreach (GraphicTableRecord record in mOldRecords)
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

			List<GraphicTableRecord> gttSortedInsertedRecords = new List<GraphicTableRecord>(mInsertedRecords);
			// An ascending order matters because each comparison uses the number already moved by
			// earlier insertions.
			gttSortedInsertedRecords.Sort(delegate(GraphicTableRecord x, GraphicTableRecord y) { return x.RecordNo - y.RecordNo; });

			foreach (GraphicTableRecord record in mRecords.Values)
			{
				int newRecordNo = record.RecordNo;
				// For existing records 0, 1 and 2, inserting 1 and 2 moves 1 to 3 and 2 to 4,
				// while 0 stays. Checking 2 before 1 would move record 1 only to 2, where it would
				// collide.
				foreach (GraphicTableRecord insertedRecord in gttSortedInsertedRecords)
				{
					if (insertedRecord.RecordNo <= newRecordNo)
					{
						newRecordNo++;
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
			foreach (GraphicTableRecord record in mOldRecords)
			{
				// The originals are removed before anything is placed, so shifted and inserted
				// records can land on freed keys.
				bool removed = mRecords.Remove(record.RecordNo);
				if (removed)
				{
					result = true;
				}
			}

			foreach (GraphicTableRecord record in mInsertedRecords)
			{
				// An empty record is not stored, but its number still shifts the others and leaves
				// a gap.
				if (!record.IsEmpty)
				{
					mRecords[record.RecordNo] = record;
					result = true;
				}
			}

			foreach (GraphicTableRecord record in mNewRecords)
			{
				if (!record.IsEmpty)
				{
					mRecords[record.RecordNo] = record;
					result = true;
				}
			}

			// The result is false when nothing was removed or stored.
			return result;
		}

	}
}
