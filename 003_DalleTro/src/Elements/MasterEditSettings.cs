/*
 * Wraps a Files.ProjectFileMasterEditSettings object and exposes its fields as properties. These
 * cover a preset table, ten kanji tables and a store table, each with a use flag, a cell range,
 * and lower and upper bounds. Every getter reads straight from the wrapped object. Every setter
 * writes into it only when the new value differs, and then raises mIsChanged. Callers read
 * IsChanged to learn whether anything was edited and must reset it themselves, because only the
 * IsChanged setter ever lowers it. Clone returns a copy that holds its own clone of the wrapped
 * object.
 */
using System;

namespace DalleTro.Elements
{
	[Serializable()]
	public class MasterEditSettings : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// Backing store for every property. It is protected, so subclasses can change it directly
		/// without raising mIsChanged.
		/// </summary>
		protected Files.ProjectFileMasterEditSettings mProjectFileMasterEditSettings;
		/// <summary>
		/// Excluded from serialization, so an instance created by deserialization starts with this
		/// flag at false whatever the source held.
		/// </summary>
		[NonSerialized]
		private bool mIsChanged;

		public MasterEditSettings()
		{
			// Starts from a fresh wrapped object, so every value begins at that type's defaults
			// and mIsChanged at false.
			mProjectFileMasterEditSettings = new Files.ProjectFileMasterEditSettings();
		}

		public MasterEditSettings(Files.ProjectFileMasterEditSettings projectFileMasterEditSettings)
		{
			// Keeps the caller's object itself rather than a copy. Setters here write into it, and
			// changes made to it elsewhere show through the getters. A null argument makes every
			// getter and setter throw NullReferenceException.
			mProjectFileMasterEditSettings = projectFileMasterEditSettings;
		}

        public object Clone()
        {
            // MarshalByRefObject.MemberwiseClone(false) makes a shallow copy with a new remoting
            // identity. mIsChanged is carried over as it is, so a copy of an edited instance also
            // reports a change.
            MasterEditSettings masterEditSettings = (MasterEditSettings)this.MemberwiseClone(false);
			if (mProjectFileMasterEditSettings != null)
			{
				// Swaps the shared reference for the wrapped object's own Clone, so the copy no
				// longer holds the same reference as this instance. The null check lets a copy of
				// an instance built with null keep null instead of throwing.
				masterEditSettings.mProjectFileMasterEditSettings = (Files.ProjectFileMasterEditSettings)mProjectFileMasterEditSettings.Clone();
			}
            return masterEditSettings;
        }

		/// <summary>
		/// プリセット表を使うか
		/// </summary>
		public bool UsePresetTable
		{
			get
			{
				// Reads through on every call. Getters never touch mIsChanged, so reading for
				// display leaves the change state alone.
				return mProjectFileMasterEditSettings.UsePresetTable;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UsePresetTable;
				// Only a real change marks the settings as edited. For example, setting true while
				// true is stored does nothing. Going false to true and back to false leaves the
				// flag raised, even though the value has returned to where it started.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UsePresetTable = value;
					// Setters only ever raise the flag. Lowering it is left to the IsChanged
					// setter.
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// プリセット表を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange PresetTableRange
		{
			get
			{
				return mProjectFileMasterEditSettings.PresetTableRange;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.PresetTableRange;
				// Ranges are compared with the != operator, so whether two equal-looking ranges
				// count as a change depends on how MasterEditTableRange defines equality.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.PresetTableRange = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// プリセット表を指定する下限値
		/// </summary>
		public int PresetTableRangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.PresetTableRangeLower;
			}
			set
			{
				// Nothing ties Lower to Upper or to the range. Any int is stored, including a
				// negative value or one above PresetTableRangeUpper.
				int oldValue = mProjectFileMasterEditSettings.PresetTableRangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.PresetTableRangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// プリセット表を指定する上限値
		/// </summary>
		public int PresetTableRangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.PresetTableRangeUpper;
			}
			set
			{
				// Neither bound setter reads the other bound, so Lower and Upper can be assigned
				// in either order without one rejecting or adjusting the other.
				int oldValue = mProjectFileMasterEditSettings.PresetTableRangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.PresetTableRangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表１を使うか
		/// </summary>
		public bool UseKanjiTable1
		{
			get
			{
				// Kanji tables 1 to 10 repeat the preset table's four properties exactly. Each
				// maps to the same-named field of the wrapped object, with the same
				// compare-then-flag setter.
				return mProjectFileMasterEditSettings.UseKanjiTable1;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable1;
				// The use flag and the range are independent. Turning a table off keeps its range
				// and bounds in the wrapped object, and turning it back on finds them unchanged.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable1 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表１を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable1Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable1Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable1Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable1Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表１を指定する下限値
		/// </summary>
		public int KanjiTable1RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable1RangeLower;
			}
			set
			{
				// Each table's bounds are separate fields, so table 1's lower value has no bearing
				// on table 2's or any other table's.
				int oldValue = mProjectFileMasterEditSettings.KanjiTable1RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable1RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表１を指定する上限値
		/// </summary>
		public int KanjiTable1RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable1RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable1RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable1RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表２を使うか
		/// </summary>
		public bool UseKanjiTable2
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable2;
			}
			set
			{
				// A single mIsChanged serves all twelve tables, so it cannot tell which table or
				// which property changed. A caller that needs that must compare values itself.
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable2;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable2 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表２を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable2Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable2Range;
			}
			set
			{
				// Assigning a range equal to the stored one under != leaves both the stored range
				// and the flag untouched.
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable2Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable2Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表２を指定する下限値
		/// </summary>
		public int KanjiTable2RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable2RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable2RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable2RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表２を指定する上限値
		/// </summary>
		public int KanjiTable2RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable2RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable2RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable2RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表３を使うか
		/// </summary>
		public bool UseKanjiTable3
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable3;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable3;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable3 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表３を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable3Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable3Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable3Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable3Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表３を指定する下限値
		/// </summary>
		public int KanjiTable3RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable3RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable3RangeLower;
				// For example, with 3 stored, setting 3 changes nothing. Setting 7 stores 7 and
				// raises the flag. Setting 3 afterwards stores 3 and leaves the flag raised.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable3RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表３を指定する上限値
		/// </summary>
		public int KanjiTable3RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable3RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable3RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable3RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表４を使うか
		/// </summary>
		public bool UseKanjiTable4
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable4;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable4;
				// As with every use flag, switching it writes only the bool. The table's range and
				// bounds are neither cleared nor checked here.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable4 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表４を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable4Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable4Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable4Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable4Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表４を指定する下限値
		/// </summary>
		public int KanjiTable4RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable4RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable4RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable4RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表４を指定する上限値
		/// </summary>
		public int KanjiTable4RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable4RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable4RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable4RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表５を使うか
		/// </summary>
		public bool UseKanjiTable5
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable5;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable5;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable5 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表５を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable5Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable5Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable5Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable5Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表５を指定する下限値
		/// </summary>
		public int KanjiTable5RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable5RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable5RangeLower;
				// Bounds are plain ints with no clamping or validation. Whatever the caller passes
				// is what the wrapped object ends up holding.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable5RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表５を指定する上限値
		/// </summary>
		public int KanjiTable5RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable5RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable5RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable5RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表６を使うか
		/// </summary>
		public bool UseKanjiTable6
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable6;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable6;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable6 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表６を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable6Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable6Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable6Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable6Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表６を指定する下限値
		/// </summary>
		public int KanjiTable6RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable6RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable6RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable6RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表６を指定する上限値
		/// </summary>
		public int KanjiTable6RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable6RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable6RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable6RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表７を使うか
		/// </summary>
		public bool UseKanjiTable7
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable7;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable7;
				// Writes go into the wrapped object itself. Any other holder of that same
				// ProjectFileMasterEditSettings reference sees the new value at once, with no
				// change flag of its own.
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable7 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表７を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable7Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable7Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable7Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable7Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表７を指定する下限値
		/// </summary>
		public int KanjiTable7RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable7RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable7RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable7RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表７を指定する上限値
        /// </summary>
		public int KanjiTable7RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable7RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable7RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable7RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表８を使うか
		/// </summary>
		public bool UseKanjiTable8
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable8;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable8;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable8 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表８を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable8Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable8Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable8Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable8Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表８を指定する下限値
		/// </summary>
		public int KanjiTable8RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable8RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable8RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable8RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表８を指定する上限値
		/// </summary>
		public int KanjiTable8RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable8RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable8RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable8RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表９を使うか
		/// </summary>
		public bool UseKanjiTable9
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable9;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable9;
				if(oldValue != value)
				{
					// The same value-compare guard applies here, so toggling on and then off again
					// still counts as an edit.
					mProjectFileMasterEditSettings.UseKanjiTable9 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表９を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable9Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable9Range;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable9Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable9Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表９を指定する下限値
		/// </summary>
		public int KanjiTable9RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable9RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable9RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable9RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表９を指定する上限値
		/// </summary>
		public int KanjiTable9RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable9RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable9RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable9RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表10を使うか
		/// </summary>
		public bool UseKanjiTable10
		{
			get
			{
				return mProjectFileMasterEditSettings.UseKanjiTable10;
			}
			set
			{
				bool oldValue = mProjectFileMasterEditSettings.UseKanjiTable10;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseKanjiTable10 = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表10を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange KanjiTable10Range
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable10Range;
			}
			set
			{
				// The range for the last kanji table. The store table's four properties below
				// follow the same pattern.
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.KanjiTable10Range;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable10Range = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表10を指定する下限値
		/// </summary>
		public int KanjiTable10RangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable10RangeLower;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable10RangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable10RangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 漢字表10を指定する上限値
		/// </summary>
		public int KanjiTable10RangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.KanjiTable10RangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.KanjiTable10RangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.KanjiTable10RangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 格納表を使うか
		/// </summary>
		public bool UseStoreTable
		{
			get
			{
				return mProjectFileMasterEditSettings.UseStoreTable;
			}
			set
			{
				// Same pattern as the kanji tables, for the store table's use flag. Its range and
				// bounds come next.
				bool oldValue = mProjectFileMasterEditSettings.UseStoreTable;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.UseStoreTable = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 格納表を指定するセル範囲
		/// </summary>
		public Files.MasterEditTableRange StoreTableRange
		{
			get
			{
				return mProjectFileMasterEditSettings.StoreTableRange;
			}
			set
			{
				Files.MasterEditTableRange oldValue = mProjectFileMasterEditSettings.StoreTableRange;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.StoreTableRange = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 格納表を指定する下限値
		/// </summary>
		public int StoreTableRangeLower
		{
			get
			{
				return mProjectFileMasterEditSettings.StoreTableRangeLower;
			}
			set
			{
				// Lower bound of the store table, stored without checking it against
				// StoreTableRangeUpper or StoreTableRange.
				int oldValue = mProjectFileMasterEditSettings.StoreTableRangeLower;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.StoreTableRangeLower = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 格納表を指定する上限値
		/// </summary>
		public int StoreTableRangeUpper
		{
			get
			{
				return mProjectFileMasterEditSettings.StoreTableRangeUpper;
			}
			set
			{
				int oldValue = mProjectFileMasterEditSettings.StoreTableRangeUpper;
				if(oldValue != value)
				{
					mProjectFileMasterEditSettings.StoreTableRangeUpper = value;
					mIsChanged = true;
				}
			}
		}

		/// <summary>
		/// 変更フラグ
		/// </summary>
		public bool IsChanged
		{
			get
			{
				// True once any setter above has changed a value since construction, since the
				// last time this was set to false, or when copied already true by Clone.
				return mIsChanged;
			}
			set
			{
				// Writes the flag directly with no comparison, so callers can clear it or force it
				// on. Setting false does not undo any value changes in the wrapped object.
				mIsChanged = value;
			}
		}
	}
}
