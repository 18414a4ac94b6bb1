/*
 * Holds the limits and allowed data types of a sequence item, which the static Read fills from a
 * SequenceItem element. The fields have no setters, so Read is the only place they change. Child
 * elements that are absent leave their defaults, 0 for the counts and false for the flags.
 */
using System.Xml;
using DalleTro.Elements;


namespace DalleTro.PrinterInfos {
	/// <summary>
	/// InputDeviceInfo.xmlの&lt;SequenceItem&gt;要素をもたらすデータクラス
	/// </summary>
	public class InputDeviceSequenceItemInfo {
		public const string TAG_SequenceItem = "SequenceItem";

		private const string TAG_FieldLengthMax = "FieldLengthMax";
		private const string TAG_FieldCountMax = "FieldCountMax";
		private const string TAG_IsAvailableDataTypeInput = "IsAvailableDataTypeInput";
		private const string TAG_IsAvailableDataTypeJoined = "IsAvailableDataTypeJoined";
		private const string TAG_IsAvailableDataTypeReference = "IsAvailableDataTypeReference";

		private int mFieldLengthMax;
		private int mFieldCountMax;
		private bool mIsAvailableDataTypeInput;
		private bool mIsAvailableDataTypeJoined;
		private bool mIsAvailableDataTypeReference;


		public InputDeviceSequenceItemInfo() { }


		/// <summary>
		/// 最大フィールド文字数
		/// </summary>
		public int FieldLengthMax {
			get {
				return mFieldLengthMax;
			}
		}

		/// <summary>
		/// 最大フィールド数
		/// </summary>
		public int FieldCountMax {
			get {
				return mFieldCountMax;
			}
		}

		/// <summary>
		/// 入力データの使うの有無
		/// </summary>
		public bool IsAvailableDataTypeInput {
			get {
				return mIsAvailableDataTypeInput;
			}
		}

		/// <summary>
		/// 結合データと改行データの使うの有無
		/// </summary>
		public bool IsAvailableDataTypeJoined {
			get {
				return mIsAvailableDataTypeJoined;
			}
		}

		/// <summary>
		/// 参照データの使うの有無
		/// </summary>
		public bool IsAvailableDataTypeReference {
			get {
				return mIsAvailableDataTypeReference;
			}
		}


		/// <summary>
		/// Moves the reader to SequenceItem if it is not already there, then reads known children
		/// by name. An empty element returns right after its start tag is consumed, because there
		/// is no end tag to read. Each ReadElementContentAs call consumes its whole child element.
		/// The loop ends at &lt;/SequenceItem&gt; or at end of file, and ReadEndElement then
		/// consumes the closing tag.
		/// </summary>
		public static InputDeviceSequenceItemInfo Read(XmlReader reader) {
			InputDeviceSequenceItemInfo retval = new InputDeviceSequenceItemInfo();

			if (!reader.IsStartElement(TAG_SequenceItem)) {
				reader.ReadToDescendant(TAG_SequenceItem);
			}
			bool isEmpty = reader.IsEmptyElement;
			reader.ReadStartElement(TAG_SequenceItem);
			if (isEmpty) {
				return retval;
			}
			// Both the node type and the name are tested because the end tag of a child element is
			// also an EndElement.
			while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_SequenceItem) {
				if (!reader.EOF) {
					if (reader.IsStartElement()) {
						string name = reader.Name;
						switch (name) {
							case(TAG_FieldLengthMax):
								retval.mFieldLengthMax = reader.ReadElementContentAsInt();
								break;
							case(TAG_FieldCountMax):
								retval.mFieldCountMax = reader.ReadElementContentAsInt();
								break;
							case(TAG_IsAvailableDataTypeInput):
								retval.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean();
								break;
							case(TAG_IsAvailableDataTypeJoined):
								retval.mIsAvailableDataTypeJoined = reader.ReadElementContentAsBoolean();
								break;
							case(TAG_IsAvailableDataTypeReference):
								retval.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean();
								break;
							default:
								// Unknown elements advance by one node only, so their child
								// elements are then visited by the same loop, and any child with a
								// known name is read as well.
								reader.Read();
								break;
						}
					} else {
						reader.Read();
					}
				} else {
					break;
				}
			}
			reader.ReadEndElement();

			return retval;
		}
	}
}
