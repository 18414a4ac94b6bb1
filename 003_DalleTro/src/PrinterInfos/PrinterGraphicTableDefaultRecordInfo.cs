/*
 * Represents one factory-registered graphic entry read from a GraphicTableDefaultRecord XML
 * element: a registration number, a name and a stored path. Read fills the three fields, and the
 * name goes through PrinterInfo.ReadElementContentAsLanguage. GraphicPath resolves the stored path
 * against the application's startup folder each time it is read.
 */
using System;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    /// <summary>
    /// <para>グラフィックテーブル出荷時登録情報クラス</para>
    /// </summary>
    public class PrinterGraphicTableDefaultRecordInfo
    {
        #region 定数
        /// <summary>
        /// <para>XMLタグ：出荷時登録情報設定値タグ名</para>
        /// <para>TAG: Tag Name of Graphic Default Record</para>
        /// </summary>
        public const string TAG_GraphicTableDefaultRecordInfo = "GraphicTableDefaultRecord";
        /// <summary>
        /// <para>XMLタグ：出荷時登録で使用する、付属アプリの内部的な登録番号</para>
        /// <para>出荷時設定の付属アプリケーションのZip圧縮されたデータを登録する時</para>
        /// <para>登録可能な登録番号を指定します</para>
        /// <para>
        /// TAG: RegistrationNo
        /// </para>
        /// </summary>
        private const string TAG_RegistrationNo = "RegistrationNo";
        /// <summary>
        /// <para>XMLタグ：App Data.txt [AppName]情報を定義</para>
        /// <para>TAG: Tag Name of Graphic Name.</para>
        /// </summary>
        private const string TAG_GraphicName = "GraphicName";
        /// <summary>
        /// <para>XMLタグ：出荷時間スパックファイル名</para>
        /// </summary>
        private const string TAG_GraphicPath = "GraphicPath";
        #endregion

        #region 変数
        /// <summary>
        /// <para>印刷者内部で定義している、付属アプリのID番号 </para>
        /// </summary>
        private int mRegistrationNo;
        /// <summary>
        /// <para>付属アプリの名称</para>
        /// </summary>
        private string mGraphicName;

        /// <summary>
        /// <para>付属アプリのスパック相対パス</para>
        /// </summary>
        private string mGraphicPath;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// <para>コンストラクタ</para>
        /// </summary>
        public PrinterGraphicTableDefaultRecordInfo()
        {
			// The strings start empty, so GraphicPath can call StartsWith before anything is read.
			// RegistrationNo stays 0 when its element is absent.
			this.mGraphicName = string.Empty;
			this.mGraphicPath = string.Empty;
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// <para>付属アプリの登録番号（0～）</para>
        /// <para>Number of attached application registration</para>
        /// </summary>
        public int RegistrationNo
        {
        	get { return this.mRegistrationNo; }
        }
        /// <summary>
        /// <para>付属アプリケーションの名称</para>
        /// <para>Name of attached application</para>
        /// </summary>
        public string GraphicName
        {
        	get { return this.mGraphicName; }
        }
        /// <summary>
        /// GraphicPath
        /// </summary>
        public string GraphicPath
        {
        	get
        	{
				// A leading '.\' is stripped before combining. For example, '.\data\a.zip' with
				// startup folder C:\App becomes C:\App\data\a.zip.
				const string AppLocalPath = ".\\";
				string AppPath;
				// Application.StartupPath is the folder of the running executable, so the result
				// does not depend on the current working directory.
				string currentPath = System.Windows.Forms.Application.StartupPath;
				
				if (this.mGraphicPath.StartsWith(AppLocalPath, StringComparison.Ordinal))
				{
						AppPath = this.mGraphicPath.Substring(AppLocalPath.Length);
				}
				else
				{
      				// Other relative paths are combined as they are. A rooted stored path makes
      				// Path.Combine return it unchanged, ignoring the startup folder, and an empty
      				// one yields the startup folder itself.
      				AppPath = this.mGraphicPath;
				}
				string path = System.IO.Path.Combine(currentPath, AppPath);
				
                return path;
        	}
        }
        #endregion

        #region パブリック スタティック メソッド
        /// <summary>
        /// <para>XMLファイルから読み込む</para>
        /// <para>Read from XML file.</para>
        /// </summary>
        /// <param name="reader">Read content</param>
        /// <returns>グラフィックテーブル出荷時登録情報</returns>
        public static PrinterGraphicTableDefaultRecordInfo Read(XmlReader reader)
        {
            PrinterGraphicTableDefaultRecordInfo AttachedApplication = new PrinterGraphicTableDefaultRecordInfo();
            // When the reader is not already on the record's start tag, it moves to the first
            // matching descendant. If none is found, ReadStartElement throws XmlException.
            if (!reader.IsStartElement(TAG_GraphicTableDefaultRecordInfo))
            {
                reader.ReadToDescendant(TAG_GraphicTableDefaultRecordInfo);
            }
            reader.ReadStartElement(TAG_GraphicTableDefaultRecordInfo);
            // Children are dispatched by name until this element's end tag. Unknown nodes are
            // stepped over one Read at a time, and a later child of the same name overwrites an
            // earlier one.
            while (reader.NodeType != XmlNodeType.EndElement || reader.Name != TAG_GraphicTableDefaultRecordInfo)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_RegistrationNo:
                            AttachedApplication.mRegistrationNo = reader.ReadElementContentAsInt();
                            break;
                        case TAG_GraphicName:
                            // The shared helper PrinterInfo.ReadElementContentAsLanguage must
                            // leave the reader past GraphicName, like ReadElementContentAsString
                            // does, for the loop to continue correctly.
                            AttachedApplication.mGraphicName = PrinterInfo.ReadElementContentAsLanguage(reader);
                            break;
                        case TAG_GraphicPath:
                            AttachedApplication.mGraphicPath = reader.ReadElementContentAsString();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }

                // End of input ends the loop instead of repeating Read forever.
                if (reader.EOF)
                {
                    break;
                }
            }
            // Consumes the closing tag so the caller continues after this record.
            reader.ReadEndElement();
            return AttachedApplication;
        }
        #endregion
    }
}
