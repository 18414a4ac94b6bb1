using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    //***********************************************************************
    /// \ingroup LorveVel_file
    /// <summary>
    /// レイアウトファイルアイテム連番クラス
    /// </summary>
    //***********************************************************************
	[Serializable()]
	[XmlType(TypeName = "Sequence")]
	public class LayoutFileItemSequence : LayoutFileItemField
	{
		//! 加算・減算
		[XmlElement(ElementName = "Direction")]
		public SequenceDirectionTypes Direction;

		//! 加算・減算する値
		[XmlElement(ElementName = "AddAndSubSequenceValue")]
		public int AddAndSubSequenceValue;

		//! 連番のクリアタイミング
		[XmlElement(ElementName = "ClearTimingSequence")]
		public ClearTimingSequenceTypes ClearTimingSequence;

		//! シーケンス開始値
		[XmlElement(ElementName = "MinimumSequenceValue")]
		public int MinimumSequenceValue;

		//! シーケンス終了値
		[XmlElement(ElementName = "MaximumSequenceValue")]
		public int MaximumSequenceValue;

		//! 同じ番号の印字枚数
		[XmlElement(ElementName = "SequenceCountValue")]
		public int SequenceCountValue;

		//! 連番の値を保存する
		[XmlElement(ElementName = "SaveSequenceValue")]
		public bool SaveSequenceValue;

		public LayoutFileItemSequence()
		{
			// A new sequence counts up by one for each label, from 0 to the largest value its
			// length allows.
			Direction = SequenceDirectionTypes.Addition;
			AddAndSubSequenceValue = 1;
			ClearTimingSequence = ClearTimingSequenceTypes.None;
			MinimumSequenceValue = 0;
			MaximumSequenceValue = int.MaxValue;
			SequenceCountValue = 1;
			SaveSequenceValue = false;
		}
	}
}
