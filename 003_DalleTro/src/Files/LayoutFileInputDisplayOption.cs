/*
 * Holds the five input display settings of a layout file as public fields, each written as an XML
 * element of a type named InputDisplayOption. The constructor sets the image, movie and web
 * formats to Preview and turns both movie flags off. LayoutInputDisplayOption wraps an instance of
 * this class and edits its fields through undoable commands.
 */
namespace DalleTro.Files
{
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// レイアウトファイルの入力表示オプションを格納するクラスです。
	/// </summary>
	[Serializable()]
	[XmlType(TypeName = "InputDisplayOption")]
	public class LayoutFileInputDisplayOption : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// メディア画像の表示モード。
		/// </summary>
		[XmlElement(ElementName = "MediaImageDisplayFormat")]
		public MediaDisplayFormats MediaImageDisplayFormat;

		/// <summary>
		/// メディア動画の表示モード。
		/// </summary>
		[XmlElement(ElementName = "MediaMovieDisplayFormat")]
		public MediaDisplayFormats MediaMovieDisplayFormat;

		/// <summary>
		/// メディア動画の自動再生。
		/// </summary>
		[XmlElement(ElementName = "MediaMovieAutoPlay")]
		public bool MediaMovieAutoPlay;

		/// <summary>
		/// メディア動画の音声再生。
		/// </summary>
		[XmlElement(ElementName = "MediaMoviePlaySound")]
		public bool MediaMoviePlaySound;

		/// <summary>
		/// メディアWebの表示モード。
		/// </summary>
		[XmlElement(ElementName = "MediaWebDisplayFormat")]
		public MediaDisplayFormats MediaWebDisplayFormat;

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public LayoutFileInputDisplayOption()
		{
			// XmlSerializer creates objects through this constructor, so an element missing from a
			// saved file keeps these defaults.
			this.MediaImageDisplayFormat = MediaDisplayFormats.Preview;
			this.MediaMovieDisplayFormat = MediaDisplayFormats.Preview;
			this.MediaMovieAutoPlay = false;
			this.MediaMoviePlaySound = false;
			this.MediaWebDisplayFormat = MediaDisplayFormats.Preview;
		}

		/// <summary>
		/// 値の複製
		/// </summary>
		/// <returns>値の複製を返します</returns>
		public object Clone()
		{
			LayoutFileInputDisplayOption layoutFileInputDisplayOption;

			// LayoutInputDisplayOption.Clone relies on this copy to give each of its clones a
			// separate option object.
			layoutFileInputDisplayOption =  (LayoutFileInputDisplayOption) this.MemberwiseClone(false);

			return layoutFileInputDisplayOption;
		}
	}
}
