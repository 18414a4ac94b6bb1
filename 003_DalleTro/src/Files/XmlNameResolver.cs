/*
 * Works out the XML namespace and element name that XmlSerializer attributes give to a class or a
 * field, so that XPath queries can be built over serialized documents. A resolver for the root
 * class is made first. Resolvers for fields and for array item types are made from a parent
 * resolver and take its namespace when their own attribute gives none. GetXPathElementName then
 * turns the result into prefix:name, using the prefixes registered in an XmlNamespaceManager.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using System.Xml;
using System.ComponentModel;

namespace DalleTro.Files
{
    /// <summary>
    /// 特定のクラスで定義されているXMLシリアライズ関係のプロパティから名前を取り出します。
    /// </summary>
    public class XmlNameResolver
    {
        private string mNamespace;
        private string mElementName;

        /// <summary>
        /// XmlNameResolverクラスのコンストラクタです。ルートとなるクラスを指定して使用します。
        /// </summary>
        /// <param name="rootClass">ルートとなるクラスの型</param>
        public XmlNameResolver(Type rootClass)
        {
            mNamespace = string.Empty;
            mElementName = string.Empty;
            // The first XmlRootAttribute found supplies both names. Without one, the namespace
            // stays empty and the class name is used.
            AttributeCollection attributes = TypeDescriptor.GetAttributes(rootClass);

            foreach (Attribute attribute in attributes)
            {
                XmlRootAttribute xra = attribute as XmlRootAttribute;
                if (xra != null)
                {
                    mNamespace = xra.Namespace;
                    mElementName = xra.ElementName;
                    break;
                }
            }
            // A root attribute that sets only the namespace still leaves the element name to fall
            // back to the class name.
            if (string.IsNullOrEmpty(mElementName)) mElementName = rootClass.Name;
        }

        /// <summary>
        /// XmlNameResolverクラスのコンストラクタです。親要素のクラスを指すフィールドから名前を作る場合使用します。
        /// </summary>
        /// <param name="fieldInfo">親要素のクラスを指すフィールドのインスタンス</param>
        /// <param name="parent">親要素のXmlNameResolverのインスタンス</param>
        public XmlNameResolver(FieldInfo fieldInfo, XmlNameResolver parent)
        {
            mNamespace = string.Empty;
            mElementName = string.Empty;
            // Only XmlElementAttribute is considered, and the first one returned supplies the
            // names.
            object[] atts = fieldInfo.GetCustomAttributes(typeof(XmlElementAttribute), true);
            foreach (object attribute in atts)
            {
                XmlElementAttribute xea = attribute as XmlElementAttribute;
                if (xea != null)
                {
                    mNamespace = xea.Namespace;
                    mElementName = xea.ElementName;
                    break;
                }
            }
            // Example: a field Speed with no attributes under a root in namespace N becomes
            // element Speed in N.
            if (string.IsNullOrEmpty(mNamespace)) mNamespace = parent.Namespace;
            if (string.IsNullOrEmpty(mElementName)) mElementName = fieldInfo.Name;
        }

        /// <summary>
        /// XmlNameResolverクラスのコンストラクタです。子要素のクラスを名前を取得できます。
        /// </summary>
        /// <param name="fieldInfo">子要素のクラスを指すフィールドのインスタンス</param>
        /// <param name="fieldType">子要素のクラスのインスタンス</param>
        /// <param name="parent">親要素のXmlNameResolverのインスタンス</param>
        public XmlNameResolver(FieldInfo fieldInfo, Type fieldType, XmlNameResolver parent)
        {
            mNamespace = string.Empty;
            mElementName = string.Empty;
            object[] atts = fieldInfo.GetCustomAttributes(typeof(XmlArrayItemAttribute), true);
            foreach (object attribute in atts)
            {
                XmlArrayItemAttribute xaia = attribute as XmlArrayItemAttribute;
                // Only an XmlArrayItemAttribute whose Type equals fieldType counts, so one array
                // field can give different item types different names. With no match, the type
                // name is used.
                if (xaia != null && xaia.Type == fieldType)
                {
                    mNamespace = xaia.Namespace;
                    mElementName = xaia.ElementName;
                    break;
                }
            }
            if (string.IsNullOrEmpty(mNamespace)) mNamespace = parent.Namespace;
            if (string.IsNullOrEmpty(mElementName)) mElementName = fieldType.Name;
        }

        /// <summary>
        /// プロパティからメンバーの名前空間を取得する。
        /// </summary>
        public string Namespace { get { return mNamespace; } }

        /// <summary>
        /// プロパティからメンバー名を取得できます。
        /// </summary>
        public string ElementName { get { return mElementName; } }

        /// <summary>
        /// XPath用ので使用できる要素名を取得できます。
        /// </summary>
        /// <param name="namespaceManager">XPathで使用する名前空間マネージャー</param>
        /// <returns></returns>
        public string GetXPathElementName(XmlNamespaceManager namespaceManager)
        {
            string prefix;
            // An empty namespace gives the bare name. An unregistered namespace also gives the
            // bare name, because LookupPrefix returns null for it, and XPath treats such a name as
            // having no namespace.
            if (string.IsNullOrEmpty(mNamespace)) prefix = null;
            else prefix = namespaceManager.LookupPrefix(mNamespace);
            string ret;
            if (string.IsNullOrEmpty(prefix)) ret = mElementName;
            else ret = prefix + ":" + mElementName;
            return ret;
        }
    }
}
