using System.Windows.Forms;

namespace DalleTro.Elements
{
    /// <summary>
    /// 座標変換用変数です。
    /// </summary>
    public struct XFORM
    {
        /// <summary>
        /// 初期化されたオブジェクトを作成します。
        /// </summary>
        public static XFORM Default
        {
            get
            {
                // The identity transform: scale 1, no shear, no offset. A default(XFORM) would be
                // all zeros, which maps every point to the origin. A point (x, y) maps to (x·eM11
                // + y·eM21 + eDx, x·eM12 + y·eM22 + eDy).
                return new XFORM() { eM11 = 1, eM12 = 0, eM21 = 0, eM22 = 1, eDx = 0, eDy = 0 };
            }
        }
        /// <summary>
        /// X軸の拡大率を取得または設定します。
        /// </summary>
        public float eM11;
        /// <summary>
        /// Y軸の回転量を取得または設定します。
        /// </summary>
        public float eM12;
        /// <summary>
        /// X軸の回転量を取得または設定します。
        /// </summary>
        public float eM21;
        /// <summary>
        /// Y軸の拡大率を取得または設定します。
        /// </summary>
        public float eM22;
        /// <summary>
        /// X軸の移動量を取得または設定します。
        /// </summary>
        public float eDx;
        /// <summary>
        /// Y軸の移動量を取得または設定します。
        /// </summary>
        public float eDy;
    }
}
