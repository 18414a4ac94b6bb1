/*
 * Holds one preset-table import error: a column number and a list of text lines, serialized as XML
 * and cloneable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using DalleTro.Elements;

namespace DalleTro.Files
{
	/// <summary>
	/// プリセットテーブルのインポートエラーのレコードを格納するクラスです。
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "PresetTableImportErrorRecord")]
	public class PresetTableImportErrorRecord : MarshalByRefObject, ICloneable
	{
		[XmlElement(ElementName = "ColumnNumber")]
		public Int32 ColumnNumber;
		[XmlArray(ElementName = "DefinitionToString")]
		public List<string> DefinitionToString;

		/// <summary>
		/// 標準のコンストラクタです
		/// </summary>
		public PresetTableImportErrorRecord()
		{
			ColumnNumber = 0;
			DefinitionToString = new List<string>();
		}
		/// <summary>
		/// インスタンスの複製を作成します。
		/// </summary>
		/// <returns>このインスタンスの複製</returns>
		public virtual object Clone()
		{
			// A shallow copy: the clone shares the same DefinitionToString list object with the
			// original.
			PresetTableImportErrorRecord presetTableImportErrorRecord = (PresetTableImportErrorRecord)MemberwiseClone(false);
			return presetTableImportErrorRecord;
		}
	}
}
