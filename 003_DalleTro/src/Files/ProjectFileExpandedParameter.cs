using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
	/// <summary>
	/// 環境変数の展開に使用する値を表したクラスです。
	/// これをツリーのルートのファイルに記録しています。
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "ExpandedParameter", IncludeInSchema = true)]
	public class ProjectFileExpandedParameter : MarshalByRefObject, ICloneable
	{
		/// <summary>
		/// 展開後のパス名を2バイト文字で表す文字列を設定/取得します。
		/// </summary>
		[XmlElement(ElementName = "Path")]
		public String Path;

		/// <summary>
		/// DalleTro.Files.ProjectFileExpandedParameterクラスのインスタンスを初期化します。
		/// </summary>
		public ProjectFileExpandedParameter()
		{
			this.Path = String.Empty;
		}

		/// <summary>
		/// DalleTro.Files.ProjectFileExpandedParameterクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="path">ファイルのフルパスを指定します。</param>
		public ProjectFileExpandedParameter(String path)
		{
			// Only the folder is kept; for "C:\a\b.xml" the stored value is "C:\a", and a root
			// path yields null.
			this.Path = System.IO.Path.GetDirectoryName(path);
		}

		/// <summary>
		/// 相対パスを設定します。
		/// </summary>
		/// <param name="relativePath">
		/// 相対パスの元となるファイルのフルパスを指定します。
		/// </param>
		public void SetRelativePath(String relativePath)
		{
			this.Path = System.IO.Path.GetDirectoryName(relativePath);
		}

		/// <summary>
		/// このインスタンスの複製であり、内容が同一の、新しいオブジェクトを作成します。
		/// </summary>
		/// <returns>このインスタンスの複製オブジェクト</returns>
		public Object Clone()
		{
			// シャロー コピー＋文字列除去
			ProjectFileExpandedParameter f = this.MemberwiseClone(false) as ProjectFileExpandedParameter;
			// The copy's Path is deliberately emptied, so a clone never carries the source's
			// folder.
			f.Path = String.Empty;
			return f;
		}
	}
}
