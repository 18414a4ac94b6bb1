/*
 * Extension method that finds a property descriptor by name. It first looks through the object's
 * type converter, whose GetProperties returns null when the converter does not support properties.
 * It then falls back to TypeDescriptor.GetProperties. A name exposed only by the converter is
 * therefore found, and the plain type properties serve as the backup.
 */
using System.ComponentModel;

namespace DalleTro
{
	/// <summary>TypeDescriptor関連のユーティリティクラス</summary>
	public static class TypeDescriptorUtility
	{
		/// <summary>コンポーネントのプロパティ記述子を名前で検索する。</summary>
		/// <param name="component">対象のコンポーネント</param>
		/// <param name="name">プロパティ名</param>
		/// <param name="ignoreCase">大文字小文字を区別しない場合true</param>
		/// <returns>見つかったプロパティ記述子。見つからない場合はnull</returns>
		public static PropertyDescriptor GetProperty(this object component, string name, bool ignoreCase = false)
		{
			PropertyDescriptorCollection properties;
			PropertyDescriptor property;

			// コンバータからプロパティを取得
			TypeConverter converter = TypeDescriptor.GetConverter(component);
			if (converter == null)
				properties = null;
			else
				properties = converter.GetProperties(component);

			if (properties == null)
				property = null;
			else
				property = properties.Find(name, ignoreCase);

			// 見つからない場合は型情報から検索
			if (property == null)
			{
				// Also reached when the converter's collection exists but lacks the name. Null is
				// returned when neither source has it.
				properties = TypeDescriptor.GetProperties(component);
				if (properties != null)
					property = properties.Find(name, ignoreCase);
			}

			return property;
		}
	}
}
