/*
 * Loads XML into an XmlDocument and checks it against the public instance fields and XML
 * serialization attributes of the root type. It removes each attribute, element or list item whose
 * text cannot be read as its field's type, then lets XmlSerializer build the object from the
 * pruned tree, so removed values keep the class defaults. Deserialize drives the flow:
 * CorrectElement handles one object level and hands wrapped lists to CorrectArray, which recurses
 * back into CorrectElement for complex items. The Find* helpers map XML names to fields, and
 * IsValidValue and IsValidEnumValue decide whether a string parses. Instance state is only the
 * root type, its serializer and the flag from the last call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// XMLファイルを読み込み、値が型に合わない要素(知らない列挙値、数値でない数値など)を取り除いてから
    /// デシリアライズするクラスです。取り除いた要素のフィールドは、クラスの既定値のままになります。
    /// </summary>
    public class XmlCorrectingDeserializer
    {
        /// <summary>
        /// Root type used to map the document element; the serializer on the next line is built
        /// once for it in the constructor and reused on every call.
        /// </summary>
        private readonly Type mType;
        private readonly XmlSerializer mSerializer;
        /// <summary>
        /// Set by each Deserialize call that gets past loading the XML, so it reflects only the
        /// most recent stream.
        /// </summary>
        private bool mErrorCorrected;

        /// <summary>
        /// ルートとなるクラスを指定して、XmlCorrectingDeserializer クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="type">ルートとなるクラスの型</param>
        public XmlCorrectingDeserializer(Type type)
        {
            mType = type;
            mSerializer = new XmlSerializer(type);
        }

        /// <summary>
        /// 最後のデシリアライズで、値を訂正したかどうかを取得します。
        /// </summary>
        public bool ErrorCorrected
        {
            get { return mErrorCorrected; }
        }

        /// <summary>
        /// ストリームの現在位置から XML を読み込み、訂正してからオブジェクトを作成します。
        /// </summary>
        /// <param name="stream">XMLを読み込むストリーム</param>
        /// <returns>作成されたオブジェクト</returns>
        /// <exception cref="InvalidOperationException">XMLとして読めない場合</exception>
        public object Deserialize(Stream stream)
        {
            XmlDocument document = new XmlDocument();
            // Without this, XmlDocument drops whitespace-only text nodes, so a string value made
            // only of spaces would reach the serializer empty.
            document.PreserveWhitespace = true;
            try
            {
                document.Load(stream);
            }
            catch (XmlException ex)
            {
                // XmlSerializer reports unreadable XML the same way.
                throw new InvalidOperationException(ex.Message, ex);
            }

            // The flag is stored before deserializing, so it is already set even if the serializer
            // then throws.
            mErrorCorrected = CorrectElement(document.DocumentElement, mType);
            // XmlNodeReader reads the corrected in-memory tree, so the serializer never sees the
            // removed nodes; the reader is disposed once the object is returned.
            using (XmlNodeReader reader = new XmlNodeReader(document))
            {
                return mSerializer.Deserialize(reader);
            }
        }

        #region 訂正

        /// <summary>
        /// 指定した型を表す要素の属性と子要素を調べ、型に合わない値を取り除きます。
        /// </summary>
        /// <returns>取り除いたものがあれば true</returns>
        private static bool CorrectElement(XmlElement element, Type type)
        {
            // Simple types have no attributes or child fields to check; their text is validated by
            // the caller instead, so recursion stops here.
            if (element == null || IsSimpleType(type))
            {
                return false;
            }
            bool corrected = false;

            // Attributes are copied to a list first because removing from element.Attributes while
            // enumerating it would break the enumeration.
            List<XmlAttribute> attributes = new List<XmlAttribute>();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                attributes.Add(attribute);
            }
            foreach (XmlAttribute attribute in attributes)
            {
                // Attributes that map to no XmlAttribute field, such as namespace declarations or
                // unknown names, give null and are left untouched.
                FieldInfo field = FindAttributeField(type, attribute.LocalName);
                if (field != null && !IsValidValue(field.FieldType, attribute.Value))
                {
                    element.Attributes.Remove(attribute);
                    corrected = true;
                }
            }

            // Children are snapshotted for the same reason, because RemoveChild below changes
            // ChildNodes; text, comment and whitespace nodes are not collected.
            List<XmlElement> children = new List<XmlElement>();
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child != null)
                {
                    children.Add(child);
                }
            }
            foreach (XmlElement child in children)
            {
                bool isArray;
                // Unknown element names give null and are kept as they are.
                Type childType = FindElementType(type, child.LocalName, out isArray);
                if (childType == null)
                {
                    continue;
                }
                if (isArray)
                {
                    // A wrapped list is checked item by item against the owner's field; the list
                    // element itself is never removed.
                    corrected |= CorrectArray(child, type, child.LocalName);
                }
                else if (IsSimpleType(childType))
                {
                    // Example: for an int field, <Count>abc</Count> or <Count></Count> fails to
                    // parse, so the element is removed and Count keeps its default.
                    if (!IsValidValue(childType, child.InnerText))
                    {
                        element.RemoveChild(child);
                        corrected = true;
                    }
                }
                else
                {
                    // A complex child is corrected in place; a bad nested value removes only that
                    // nested node, not the child.
                    corrected |= CorrectElement(child, childType);
                }
            }
            return corrected;
        }

        /// <summary>
        /// 配列(リスト)の要素の各項目を調べます。
        /// </summary>
        private static bool CorrectArray(XmlElement arrayElement, Type ownerType, string arrayName)
        {
            // The field is looked up again by XmlArray name, or field name, to read its
            // XmlArrayItem attributes; with no match the items are left unchecked.
            FieldInfo field = FindField(ownerType, arrayName, typeof(XmlArrayAttribute));
            if (field == null)
            {
                return false;
            }
            bool corrected = false;
            List<XmlElement> items = new List<XmlElement>();
            foreach (XmlNode node in arrayElement.ChildNodes)
            {
                XmlElement item = node as XmlElement;
                if (item != null)
                {
                    items.Add(item);
                }
            }
            // Item type from T[] or the first generic argument; null if the field type is neither,
            // and then only XmlArrayItem entries that name a Type can resolve items.
            Type defaultItemType = GetItemType(field.FieldType);
            foreach (XmlElement item in items)
            {
                Type itemType = null;
                // An XmlArrayItem entry matches by its ElementName, or without one by the short
                // name of its Type or of the field's item type; the first match wins.
                foreach (XmlArrayItemAttribute attribute in field.GetCustomAttributes(typeof(XmlArrayItemAttribute), true))
                {
                    string name = string.IsNullOrEmpty(attribute.ElementName)
                        ? (attribute.Type ?? defaultItemType).Name : attribute.ElementName;
                    if (name == item.LocalName)
                    {
                        itemType = attribute.Type ?? defaultItemType;
                        break;
                    }
                }
                // When no XmlArrayItem matched, a complex default item type is accepted only if
                // the element name equals its XmlType name or class name, so items under other
                // names are skipped.
                if (itemType == null && defaultItemType != null && !IsSimpleType(defaultItemType))
                {
                    itemType = GetXmlTypeName(defaultItemType) == item.LocalName ? defaultItemType : null;
                }
                // For a simple item type any element name is accepted, so every item of an int
                // array must parse while every item of a string array is kept.
                if (itemType == null && defaultItemType != null && IsSimpleType(defaultItemType))
                {
                    itemType = defaultItemType;
                }
                if (itemType == null)
                {
                    continue;
                }
                if (IsSimpleType(itemType))
                {
                    if (!IsValidValue(itemType, item.InnerText))
                    {
                        // Removing an invalid item drops it from the resulting list; for example
                        // int items 1, x, 3 come back as 1 and 3.
                        arrayElement.RemoveChild(item);
                        corrected = true;
                    }
                }
                else
                {
                    corrected |= CorrectElement(item, itemType);
                }
            }
            return corrected;
        }

        /// <summary>
        /// 要素名に対応するフィールドの型を取得します。見つからない場合は null。
        /// </summary>
        private static Type FindElementType(Type type, string elementName, out bool isArray)
        {
            // isArray stays false unless a list field wrapped in its own element is matched.
            isArray = false;
            foreach (FieldInfo field in GetXmlFields(type))
            {
                // Ignored fields and attribute-mapped fields are never written as elements, so
                // they are excluded from name matching.
                if (field.IsDefined(typeof(XmlIgnoreAttribute), true) || field.IsDefined(typeof(XmlAttributeAttribute), true))
                {
                    continue;
                }
                object[] arrayAttributes = field.GetCustomAttributes(typeof(XmlArrayAttribute), true);
                // Fields with XmlArray or XmlArrayItem are wrapped lists: the element name is the
                // XmlArray ElementName, or the field name when that is empty.
                if (arrayAttributes.Length > 0 || field.IsDefined(typeof(XmlArrayItemAttribute), true))
                {
                    string name = arrayAttributes.Length > 0 ? ((XmlArrayAttribute)arrayAttributes[0]).ElementName : null;
                    if ((string.IsNullOrEmpty(name) ? field.Name : name) == elementName)
                    {
                        isArray = true;
                        return field.FieldType;
                    }
                    continue;
                }
                object[] elementAttributes = field.GetCustomAttributes(typeof(XmlElementAttribute), true);
                // Without XmlElement the field name is the element name; a T[] or List<T> field is
                // then a wrapped list, while byte[] counts as a simple base64 value.
                if (elementAttributes.Length == 0)
                {
                    if (field.Name == elementName)
                    {
                        isArray = IsListType(field.FieldType);
                        return field.FieldType;
                    }
                    continue;
                }
                // Each XmlElement attribute can give the field a different element name and Type;
                // the first attribute whose name matches decides.
                foreach (XmlElementAttribute attribute in elementAttributes)
                {
                    string name = string.IsNullOrEmpty(attribute.ElementName) ? field.Name : attribute.ElementName;
                    if (name == elementName)
                    {
                        // Returning the item type of such a list with isArray left false makes
                        // each repeated element be checked like a single field.
                        Type elementType = attribute.Type ?? field.FieldType;
                        // A list field with XmlElement holds its items directly under the owner.
                        return IsListType(elementType) ? GetItemType(elementType) : elementType;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 属性名に対応するフィールドを取得します。
        /// </summary>
        private static FieldInfo FindAttributeField(Type type, string attributeName)
        {
            // Matches by XmlAttribute AttributeName, or the field name when that is empty; fields
            // without XmlAttribute never match, so ordinary fields are not checked as attributes.
            foreach (FieldInfo field in GetXmlFields(type))
            {
                foreach (XmlAttributeAttribute attribute in field.GetCustomAttributes(typeof(XmlAttributeAttribute), true))
                {
                    string name = string.IsNullOrEmpty(attribute.AttributeName) ? field.Name : attribute.AttributeName;
                    if (name == attributeName)
                    {
                        return field;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first public instance field whose XmlArray ElementName, or else its own
        /// name, equals elementName; fields without the attribute match on their name alone.
        /// </summary>
        private static FieldInfo FindField(Type type, string elementName, Type attributeType)
        {
            foreach (FieldInfo field in GetXmlFields(type))
            {
                object[] attributes = field.GetCustomAttributes(attributeType, true);
                string name = attributes.Length > 0 ? ((XmlArrayAttribute)attributes[0]).ElementName : null;
                if ((string.IsNullOrEmpty(name) ? field.Name : name) == elementName)
                {
                    return field;
                }
            }
            return null;
        }

        /// <summary>
        /// Only public instance fields are mapped; properties are not examined, so values bound to
        /// properties pass unchecked.
        /// </summary>
        private static IEnumerable<FieldInfo> GetXmlFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        private static string GetXmlTypeName(Type type)
        {
            // Inherited XmlType attributes are not considered, so a derived class without its own
            // attribute is matched by its class name.
            object[] attributes = type.GetCustomAttributes(typeof(XmlTypeAttribute), false);
            if (attributes.Length > 0 && !string.IsNullOrEmpty(((XmlTypeAttribute)attributes[0]).TypeName))
            {
                return ((XmlTypeAttribute)attributes[0]).TypeName;
            }
            return type.Name;
        }

        private static bool IsListType(Type type)
        {
            // Example: int[] and List<string> are lists; byte[] is not, because it is written as
            // one base64 string.
            return type.IsArray && type != typeof(byte[])
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        private static Type GetItemType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType)
            {
                // Any generic type yields its first type argument here, not only List<T>.
                return type.GetGenericArguments()[0];
            }
            return null;
        }

        /// <summary>
        /// 値として文字列で書かれる型かどうか。
        /// </summary>
        private static bool IsSimpleType(Type type)
        {
            // These are the types whose value is the element's or attribute's text; every other
            // type is treated as a nested object.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(byte[]) || type == typeof(Guid);
        }

        /// <summary>
        /// 文字列が XmlSerializer で指定した型に読める値かどうか。
        /// </summary>
        private static bool IsValidValue(Type type, string value)
        {
            // Any string is a valid string, and complex types are checked by recursion instead, so
            // both pass.
            if (type == typeof(string) || !IsSimpleType(type))
            {
                return true;
            }
            try
            {
                if (type.IsEnum)
                {
                    return IsValidEnumValue(type, value);
                }
                if (type == typeof(byte[]))
                {
                    Convert.FromBase64String(value);
                }
                else if (type == typeof(bool))
                {
                    XmlConvert.ToBoolean(value);
                }
                else if (type == typeof(DateTime))
                {
                    XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
                }
                else if (type == typeof(Guid))
                {
                    XmlConvert.ToGuid(value);
                }
                else if (type == typeof(char))
                {
                    // char is checked as a 16-bit unsigned number, so "65" passes and "A" fails.
                    XmlConvert.ToUInt16(value);
                }
                else if (type == typeof(float))
                {
                    XmlConvert.ToSingle(value);
                }
                else if (type == typeof(double))
                {
                    XmlConvert.ToDouble(value);
                }
                else if (type == typeof(decimal))
                {
                    XmlConvert.ToDecimal(value);
                }
                else if (type == typeof(long) || type == typeof(ulong) || type == typeof(uint))
                {
                    // These types cannot be range-checked through a long, so each is parsed
                    // directly.
                    if (type == typeof(long)) XmlConvert.ToInt64(value);
                    else if (type == typeof(ulong)) XmlConvert.ToUInt64(value);
                    else XmlConvert.ToUInt32(value);
                }
                else
                {
                    // The other integer types must parse and fit the type.
                    long number = XmlConvert.ToInt64(value);
                    // Example: for byte, "300" parses as a long but ChangeType throws
                    // OverflowException, so the value is rejected; "abc" fails earlier with
                    // FormatException.
                    Convert.ChangeType(number, type, CultureInfo.InvariantCulture);
                }
                return true;
            }
            catch (FormatException)
            {
                // Only format and range failures count as an invalid value; other exceptions from
                // the converters are not caught here.
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>
        /// 列挙型の値(XmlEnum の名前またはメンバー名。Flags の場合は空白区切り)が定義されているかどうか。
        /// </summary>
        private static bool IsValidEnumValue(Type type, string value)
        {
            // Ordinal comparison: enum text must match the XmlEnum name or member name exactly,
            // including case.
            HashSet<string> names = new HashSet<string>(StringComparer.Ordinal);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                object[] attributes = field.GetCustomAttributes(typeof(XmlEnumAttribute), false);
                // Each public static field of an enum is a member; its XmlEnum Name replaces the
                // member name when present.
                names.Add(attributes.Length > 0 ? ((XmlEnumAttribute)attributes[0]).Name : field.Name);
            }
            if (type.IsDefined(typeof(FlagsAttribute), false))
            {
                // Example: with members Bold and Italic, "Bold Italic" passes and "Bold Under"
                // fails; an empty or all-space value yields no tokens and passes.
                foreach (string name in value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!names.Contains(name))
                    {
                        return false;
                    }
                }
                return true;
            }
            // A non-Flags enum needs one exact name, so "Bold Italic" fails here.
            return names.Contains(value);
        }

        #endregion
    }
}
