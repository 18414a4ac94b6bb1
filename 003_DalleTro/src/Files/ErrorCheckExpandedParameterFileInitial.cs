/*
 * Maps the initial element of the errorCheck section, which holds the ttsSpeak setting as text.
 */
using System;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    /// 拡張パラメタファイルerrorCheckのinitial要素をXMLファイルから取得する型
    /// </summary>
    [Serializable]
    public class ErrorCheckExpandedParameterFileInitial : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// ttsSpeak要素
        /// (true:音声で読み上げ有り/false:音声で読み上げ無し)
        /// </summary>
        [XmlElement(ElementName = "ttsSpeak")]
        public string TtsSpeak;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ErrorCheckExpandedParameterFileInitial()
        {
            // Defaults to the text "true", so a file without ttsSpeak keeps that value. The value
            // is kept as a string, and nothing here checks that it is "true" or "false".
            TtsSpeak = "true";
        }

        /// <summary>
        /// メンバ変数の値を複製して返すメソッド
        /// </summary>
        /// <returns>メンバ変数の値が複製されたオブジェクト</returns>
        public virtual object Clone()
        {
            object copy = this.MemberwiseClone(false);
            return copy;
        }
    }
}
