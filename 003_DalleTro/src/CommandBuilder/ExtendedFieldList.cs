/*
 * Keeps an ordered list of field records, each pairing a name, a sequence number, a node kind and
 * a push command, plus pop command strings filled in later. ExtendedFieldList.Add and AddArray
 * hand out numbers from a shared counter that starts at 1 and stops at the maximum given to the
 * constructor. Reference and LCD entries take number 0 and use no counter slot. The Set methods
 * and SearchFieldNo all go through Search, which rebuilds the stored name with the same Join
 * suffix rule Add applied, so callers look fields up by their plain name and node. Clear empties
 * the list and resets the counter to 1.
 */
namespace DalleTro.CommandBuilder
{
    using System.Collections.Generic;

    /// <summary>
    /// 拡張フィールド情報。
    /// </summary>
    public class ExtendedField
    {
        private string mName;
        private int mNo;
        /// <summary>
        /// Node kind decides, in ExtendedFieldList, whether the field was numbered and whether its
        /// stored name carries a -1, -2 or -3 suffix.
        /// </summary>
        private FieldNode mNode;
        private string mPushCommand;
        /// <summary>
        /// The push command is fixed at construction, while the four pop commands are filled only
        /// through the list's Set methods once the field is found by name.
        /// </summary>
        private string mPopCommand;
        private string mPopCommandOcr;
        private string mPopCommandQuantity;
        private string mPopCommandLength;

        /// <summary>
        /// Initializes a new instance of the ExtendedField class.
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="fieldNo">フィールドNo。</param>
        /// <param name="node">親ノードフラグ。</param>
        /// <param name="pushCommand">Pushコマンド。</param>
        public ExtendedField(string fieldName, int fieldNo, FieldNode node, string pushCommand)
        {
            this.mName = fieldName;
            this.mNo = fieldNo;
            this.mNode = node;
            this.mPushCommand = pushCommand;
            // Pop commands start as empty strings rather than null, so readers get an empty string
            // for any command never set.
            this.mPopCommand = string.Empty;
            this.mPopCommandOcr = string.Empty;
            this.mPopCommandQuantity = string.Empty;
            this.mPopCommandLength = string.Empty;
        }

        /// <summary>
        /// フィールド名。
        /// </summary>
        /// <value>フィールド名。</value>
        public string FieldName
        {
            get { return this.mName; }
        }

        /// <summary>
        /// フィールドNo。
        /// </summary>
        /// <value>フィールドNo。</value>
        public int FieldNo
        {
            get { return this.mNo; }
        }

        /// <summary>
        /// 親ノードフラグ。
        /// </summary>
        /// <value>親ノードフラグ。</value>
        public FieldNode Node
        {
            get { return this.mNode; }
        }

        /// <summary>
        /// Pushコマンド。
        /// </summary>
        /// <value>Pushコマンド。</value>
        public string PushCommand
        {
            get { return this.mPushCommand; }
        }

        /// <summary>
        /// Popコマンド。
        /// </summary>
        /// <value>Popコマンド。</value>
        public string PopCommand
        {
            get { return this.mPopCommand; }
            set { this.mPopCommand = value; }
        }

        /// <summary>
        /// Popコマンド(OCR)。
        /// </summary>
        /// <value>Popコマンド。</value>
        public string PopCommandOcr
        {
            get { return this.mPopCommandOcr; }
            set { this.mPopCommandOcr = value; }
        }
        
        /// <summary>
        /// Popコマンド(読み取り個数)。
        /// </summary>
        /// <value>Popコマンド。</value>
        public string PopCommandQuantity
        {
            get { return this.mPopCommandQuantity; }
            set { this.mPopCommandQuantity = value; }
        }

        /// <summary>
        /// Popコマンド(LCDバイト数)。
        /// </summary>
        /// <value>Popコマンド(LCDバイト数)。</value>
        public string PopCommandLength
        {
            get { return this.mPopCommandLength; }
            set { this.mPopCommandLength = value; }
        }
    }

    /// <summary>
    /// 拡張フィールド一覧。
    /// </summary>
    public class ExtendedFieldList
    {
        /// <summary>
        /// Entries are kept in insertion order, and Search returns the first whose stored name
        /// matches, so a repeated name hides any later entry with it.
        /// </summary>
        private List<ExtendedField> mExtendedFields;
        /// <summary>
        /// Upper bound on numbers: with fieldMax 3, numbered adds get 1, 2 and 3, and the fourth
        /// returns false.
        /// </summary>
        private int mFieldMax;
        /// <summary>
        /// Next number to hand out; it starts at 1 and rises only when a numbered entry or an array
        /// is added.
        /// </summary>
        private int mFieldNo;

        /// <summary>
        /// Initializes a new instance of the ExtendedFieldList class.
        /// </summary>
        /// <param name="fieldMax">フィールド最大数。</param>
        public ExtendedFieldList(int fieldMax)
        {
            this.mExtendedFields = new List<ExtendedField>();
            this.mFieldMax = fieldMax;
            this.mFieldNo = 1;
        }

        /// <summary>
        /// 拡張フィールド一覧。
        /// </summary>
        /// <value>拡張フィールド一覧。</value>
        public List<ExtendedField> Fields
        {
            get
            {
                return mExtendedFields;
            }
        }

        /// <summary>
        /// フィールドNo。
        /// </summary>
        /// <value>フィールドNo。</value>
        public int FieldNo
        {
            get
            {
                // Number the next numbered Add will use, so FieldNo - 1 numbers are already taken.
                return this.mFieldNo;
            }
        }

        /// <summary>
        /// クリアします。
        /// </summary>
        public void Clear()
        {
            this.mExtendedFields.Clear();
            // The counter goes back to 1 along with the list, so numbering restarts after a clear.
            this.mFieldNo = 1;
        }

        /// <summary>
        /// フィールドを追加します。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <param name="pushCommand">Pushコマンド。</param>
        /// <returns>成功(true)、失敗(false)。</returns>
        public bool Add(string fieldName, FieldNode node, string pushCommand)
        {
            // Reference and LCD entries are unnumbered; every other node kind takes the next
            // counter value.
            var number = false;
            switch (node)
            {
                case FieldNode.Reference:
                case FieldNode.LCD:
                {
                    number = false;
                    break;
                }

                default:
                {
                    number = true;
                    break;
                }
            }
            // Only numbered adds can fail on the cap, so an unnumbered Reference or LCD add still
            // succeeds after the counter passes the maximum.
            if (number && this.mFieldNo > this.mFieldMax)
            {
                return false;
            }

            // The name is stored with its Join suffix, e.g. "Price" with Join2 becomes "Price-2",
            // which is why Search must apply the same rule before comparing.
            fieldName = this.JoinFieldName(fieldName, node);

            ExtendedField field;
            if (number)
            {
                field = new ExtendedField(fieldName, this.mFieldNo, node, pushCommand);
            }
            else
            {
                // Unnumbered entries carry 0, the same value SearchFieldNo returns for a name it
                // cannot find.
                field = new ExtendedField(fieldName, 0, node, pushCommand);
            }
            this.mExtendedFields.Add(field);

            if (number)
            {
                // The counter moves after the entry is added, so the number just given is mFieldNo
                // - 1.
                ++this.mFieldNo;
            }

            return true;
        }

        /// <summary>
        /// フィールド(配列)を追加します。
        /// </summary>
        /// <param name="fieldNames">フィールド名の配列。</param>
        /// <returns>成功(true)、失敗(false)。</returns>
        public bool AddArray(string[] fieldNames)
        {
            // Same cap check as Add, made once for the whole array rather than per name.
            if (this.mFieldNo > this.mFieldMax)
            {
                return false;
            }

            // Every name gets the same number and the Child node, with no Join suffix and an empty
            // push command; e.g. three names added at counter 4 all get 4 and the counter becomes
            // 5. An empty array still uses up a number.
            foreach (var fieldName in fieldNames)
            {
                this.mExtendedFields.Add(new ExtendedField(fieldName, this.mFieldNo, FieldNode.Child, string.Empty));
            }
            ++this.mFieldNo;

            return true;
        }

        /// <summary>
        /// Popコマンドをセットします。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <param name="popCommand">Popコマンド。</param>
        public void SetCommand(string fieldName, FieldNode node, string popCommand)
        {
            // Nothing happens when no field matches, and the other Set methods below behave the
            // same way.
            var extendedField = this.Search(fieldName, node);
            if (extendedField != null)
            {
                extendedField.PopCommand = popCommand;
            }
        }

        /// <summary>
        /// OCRコマンドをセットします。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <param name="popCommandOcr">Popコマンド。</param>
        public void SetCommandOCR(string fieldName, FieldNode node, string popCommandOcr)
        {
            var extendedField = this.Search(fieldName, node);
            if (extendedField != null)
            {
                extendedField.PopCommandOcr = popCommandOcr;
            }
        }

        /// <summary>
        /// Popコマンド(読み取り個数)をセットします。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <param name="popCommandQuantity">Popコマンド。</param>
        public void SetCommandQuantity(string fieldName, FieldNode node, string popCommandQuantity)
        {
            var extendedField = this.Search(fieldName, node);
            if (extendedField != null)
            {
                extendedField.PopCommandQuantity = popCommandQuantity;
            }
        }

        /// <summary>
        /// Popコマンド(LCDバイト数)をセットします。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <param name="popCommandLength">Popコマンド(LCDバイト数)。</param>
        public void SetCommandLength(string fieldName, FieldNode node, string popCommandLength)
        {
            var extendedField = this.Search(fieldName, node);
            if (extendedField != null)
            {
                extendedField.PopCommandLength = popCommandLength;
            }
        }

        /// <summary>
        /// フィールドを検索します。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <returns>拡張フィールド情報。</returns>
        public ExtendedField Search(string fieldName, FieldNode node)
        {
            // Null or empty names match nothing, so the Set methods do nothing and SearchFieldNo
            // returns 0 for them.
            if (string.IsNullOrEmpty(fieldName))
            {
                return null;
            }

            // The suffix is added before comparing because Add stored names with it.
            fieldName = this.JoinFieldName(fieldName, node);

            foreach (var extendedField in this.mExtendedFields)
            {
                // String equality here is ordinal and case-sensitive.
                if (extendedField.FieldName == fieldName)
                {
                    return extendedField;
                }
            }

            return null;
        }

        /// <summary>
        /// フィールドを検索します。
        /// </summary>
        /// <param name="fieldName">フィールド名。</param>
        /// <param name="node">ノード情報。</param>
        /// <returns>フィールドNo。</returns>
        public int SearchFieldNo(string fieldName, FieldNode node)
        {
            var field = this.Search(fieldName, node);
            if (field == null)
            {
                // A result of 0 does not tell a missing field apart from an unnumbered Reference
                // or LCD field.
                return 0;
            }

            return field.FieldNo;
        }

        /// <summary>
        /// Only the three Join kinds get a suffix; every other node kind returns the name
        /// unchanged.
        /// </summary>
        private string JoinFieldName(string fieldName, FieldNode node)
        {
            if (node == FieldNode.Join1)
            {
                fieldName += "-1";
            }
            else if (node == FieldNode.Join2)
            {
                fieldName += "-2";
            }
            else if (node == FieldNode.Join3)
            {
                fieldName += "-3";
            }

            return fieldName;
        }
    }
}
