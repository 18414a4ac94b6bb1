/*
 * Lets command text carry arbitrary payloads. Each Add call appends the data and its kind to two
 * parallel lists, and returns a placeholder holding the list index between the markers U+E000 and
 * U+E001. The GetFirst methods later scan a command string with Find and take the first
 * placeholder of the wanted kind whose index is registered. They return its data with the text
 * before and after it. A placeholder resolves only in the table that made it, and only until Clear
 * restarts the numbering at 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// コマンド文字列に埋め込むデータ（バイナリ、文字列、XML、コマンド）の表です。
	/// </summary>
	/// <remarks>
	/// 各 Add メソッドはデータを保持し、コマンド文字列中でそのデータを表すプレースホルダ文字列を返します。
	/// プレースホルダは私用領域の文字 U+E000 と U+E001 で囲まれ、印字データにも書式指定にも現れません。
	/// </remarks>
	public class BinaryCommandTable
	{
		#region 列挙型

		/// <summary>
		/// プレースホルダが表すデータの種類
		/// </summary>
		public enum DataTypes
		{
			/// <summary>データなし</summary>
			NoData,
			/// <summary>バイナリデータ</summary>
			BinaryData,
			/// <summary>文字列データ</summary>
			StringData,
			/// <summary>XMLデータ</summary>
			XmlData,
			/// <summary>コマンドデータ</summary>
			CommandData,
		}

		#endregion

		#region メンバ変数

		/// <summary>プレースホルダの開始文字</summary>
		private const char PlaceholderStart = '\uE000';
		/// <summary>プレースホルダの終了文字</summary>
		private const char PlaceholderEnd = '\uE001';

		/// <summary>登録したデータ（番号順）</summary>
		private List<object> mData = new List<object>();
		/// <summary>登録したデータの種類（番号順）</summary>
		private List<DataTypes> mDataTypes = new List<DataTypes>();

		#endregion

		#region メソッド

		/// <summary>
		/// 登録したデータをすべて消去します。
		/// </summary>
		public void Clear()
		{
			// Both lists must stay the same length, since one index addresses both.
			mData.Clear();
			mDataTypes.Clear();
		}

		/// <summary>
		/// バイナリデータを登録し、そのプレースホルダを返します。
		/// </summary>
		public string AddBinary(byte[] data)
		{
			// Null is stored as an empty array; each Add method stores empty data in place of
			// null, so a null from GetFirst always means not found.
			return Add(DataTypes.BinaryData, data ?? new byte[0]);
		}

		/// <summary>
		/// 文字列データを登録し、そのプレースホルダを返します。
		/// </summary>
		public string AddString(string data)
		{
			return Add(DataTypes.StringData, data ?? string.Empty);
		}

		/// <summary>
		/// XMLデータを登録し、そのプレースホルダを返します。XMLデータは再びプレースホルダを含むことができます。
		/// </summary>
		public string AddXml(string data)
		{
			return Add(DataTypes.XmlData, data ?? string.Empty);
		}

		/// <summary>
		/// コマンドデータを登録し、そのプレースホルダを返します。
		/// </summary>
		public string AddCommand(string data)
		{
			return Add(DataTypes.CommandData, data ?? string.Empty);
		}

		/// <summary>
		/// コマンド文字列中の最初のプレースホルダの種類を返します。プレースホルダがなければ NoData です。
		/// </summary>
		public DataTypes GetFirstDataType(string command)
		{
			int start, end, index;
			// A null kind makes Find accept the first registered placeholder of any kind.
			if (Find(command, null, out start, out end, out index))
			{
				return mDataTypes[index];
			}
			return DataTypes.NoData;
		}

		/// <summary>
		/// コマンド文字列中の最初のバイナリデータを返します。見つからなければ null です。
		/// </summary>
		/// <param name="command">コマンド文字列</param>
		/// <param name="prefix">プレースホルダより前の文字列</param>
		/// <param name="suffix">プレースホルダより後の文字列</param>
		public byte[] GetFirstBinaryData(string command, out string prefix, out string suffix)
		{
			return (byte[])GetFirst(command, DataTypes.BinaryData, out prefix, out suffix);
		}

		/// <summary>
		/// コマンド文字列中の最初の文字列データを返します。見つからなければ null です。
		/// </summary>
		public string GetFirstStringData(string command, out string prefix, out string suffix)
		{
			return (string)GetFirst(command, DataTypes.StringData, out prefix, out suffix);
		}

		/// <summary>
		/// コマンド文字列中の最初のXMLデータを返します。見つからなければ null です。
		/// </summary>
		public string GetFirstXmlData(string command, out string prefix, out string suffix)
		{
			return (string)GetFirst(command, DataTypes.XmlData, out prefix, out suffix);
		}

		/// <summary>
		/// コマンド文字列中の最初のコマンドデータを返します。見つからなければ null です。
		/// </summary>
		public string GetFirstCommandData(string command, out string prefix, out string suffix)
		{
			return (string)GetFirst(command, DataTypes.CommandData, out prefix, out suffix);
		}

		// データを登録してプレースホルダを作る
		private string Add(DataTypes dataType, object data)
		{
			// The index is the position the new entry takes in both lists; the third Add returns
			// U+E000, "2", U+E001.
			int index = mData.Count;
			mData.Add(data);
			mDataTypes.Add(dataType);
			return PlaceholderStart + index.ToString(CultureInfo.InvariantCulture) + PlaceholderEnd;
		}

		// 指定した種類（null はすべて）の最初のプレースホルダのデータを取り出す
		private object GetFirst(string command, DataTypes dataType, out string prefix, out string suffix)
		{
			int start, end, index;
			if (Find(command, dataType, out start, out end, out index))
			{
				// Example: for "ab", U+E000, "1", U+E001, "cd", start is 2 and end is 4, so prefix
				// is "ab" and suffix is "cd".
				prefix = command.Substring(0, start);
				suffix = command.Substring(end + 1);
				return mData[index];
			}
			prefix = null;
			suffix = null;
			return null;
		}

		// 指定した種類（null はすべて）の最初のプレースホルダを探す
		private bool Find(string command, DataTypes? dataType, out int start, out int end, out int index)
		{
			start = -1;
			end = -1;
			index = -1;
			if (string.IsNullOrEmpty(command))
			{
				return false;
			}
			int pos = 0;
			// Each pass looks for a start marker at or after pos; a placeholder of another kind,
			// or one with bad or unknown digits, is passed over by moving pos one past its start.
			while ((start = command.IndexOf(PlaceholderStart, pos)) >= 0)
			{
				end = command.IndexOf(PlaceholderEnd, start + 1);
				if (end < 0)
				{
					// A start marker with no end marker after it ends the search, since no later
					// start marker can have an end marker either.
					break;
				}
				// NumberStyles.None takes digits only, so a sign or spaces between the markers
				// fail, and the bound check keeps the lookup inside the lists.
				if (int.TryParse(command.Substring(start + 1, end - start - 1), NumberStyles.None, CultureInfo.InvariantCulture, out index)
					&& index < mData.Count
					&& (dataType == null || mDataTypes[index] == dataType.Value))
				{
					return true;
				}
				pos = start + 1;
			}
			// The loop has overwritten the out values, so they are reset to -1 for a miss.
			start = -1;
			end = -1;
			index = -1;
			return false;
		}

		#endregion
	}
}
