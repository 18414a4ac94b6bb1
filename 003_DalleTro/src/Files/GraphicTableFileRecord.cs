/*
 * Holds one graphic dictionary record for XML serialization: a record number, a registration
 * number, a name and a Bitmap. XmlSerializer skips the Bitmap itself. The GraphicData property
 * carries it instead, turning the image into BinaryFormatter bytes that are written as hexBinary
 * and rebuilding it from those bytes on read. Clone uses the same round trip to give the copy its
 * own Bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace DalleTro.Files
{
    /// <summary>
    ///  グラフィック辞書（オブジェクト辞書）情報のゲッター・セッターを定義するクラスです。
    /// </summary>
    [Serializable]
    [XmlTypeAttribute(TypeName = "Record")]
    public class GraphicTableFileRecord : MarshalByRefObject, ICloneable
    {
        //グラフィック辞書情報
        [XmlElement(ElementName = "RecordNo")]
        public int RecordNo;

        [XmlElement(ElementName = "RegistrationNo")]
        public string RegistrationNo;

        [XmlElement(ElementName = "GraphicName")]
        public string GraphicName;

        [XmlIgnore]
        public Bitmap Graphic;

        /// <summary>
        /// Graphicデータ(Bitmap)をバイナリにし、XMLで読み書きできる形に変換します
        /// </summary>
        /// <returns>Bmpデータ</returns>
        [XmlElement(ElementName = "GraphicData", DataType = "hexBinary")]
        public Byte[] GraphicData
        {
            // Returns null when there is no Graphic, and XmlSerializer then leaves the element
            // out. Otherwise the bytes are the BinaryFormatter serialization of the Bitmap object,
            // not an image file format.
            get
            {
                byte[] byy = null;
                if (this.Graphic != null)
                {
                    var bf = new BinaryFormatter();
                    using (var stream = new MemoryStream())
                    {
                        bf.Serialize(stream, this.Graphic);
                        byy = stream.ToArray();
                    }
                }
                return byy;
            }
            set
            {
                // A null value clears Graphic instead of trying to deserialize.
                if (value == null)
                {
                    this.Graphic = null;
                    return;
                }

                // ここからグラフィックデータを作成
                var bf = new BinaryFormatter();
                // The binder makes Deserialize throw SerializationException for any type it is
                // asked to bind whose full name is not Bitmap's.
                bf.Binder = new BitmapOnlyBinder();
                var dtStream = new MemoryStream(value);
                this.Graphic = (Bitmap)bf.Deserialize(dtStream);
            }
        }

        public GraphicTableFileRecord()
        {
            this.RegistrationNo = string.Empty;
            this.GraphicName = string.Empty;
        }

        public virtual object Clone()
        {
            // MemberwiseClone(false) copies every field, including the Graphic reference, and
            // gives the copy no remoting identity of its own. The next line then replaces that
            // reference with a Bitmap rebuilt from serialized bytes, so the two records hold
            // separate images.
            var obj = (GraphicTableFileRecord)base.MemberwiseClone(false);
            obj.GraphicData = this.GraphicData;
            return obj;
        }

        /// <summary>
        /// Bitmap 以外の型の復元を拒否するバインダー
        /// </summary>
        private sealed class BitmapOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is compared. The assembly name passed in is not used, and the
                // Bitmap type this code references is returned.
                if (typeName == typeof(Bitmap).FullName)
                {
                    return typeof(Bitmap);
                }

                throw new SerializationException("Unexpected type in graphic data: " + typeName);
            }
        }
    }
}
