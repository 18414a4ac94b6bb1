/*
 * An EventArgs that carries one Rectangle, set once in the constructor and read through Rect.
 */
using System;
namespace DalleTro.Elements
{
    /// <summary>
    /// RectObject の概要の説明です
    /// </summary>
    public class RectObject : EventArgs
    {
        /// <summary>コンストラクト</summary>
        public RectObject(System.Drawing.Rectangle Rect)
        {
            mRect = Rect;
        }

        /// <summary>座標プロパティ</summary>
        public System.Drawing.Rectangle Rect
        {
            get
            {
                return this.mRect;
            }
        }


        protected System.Drawing.Rectangle mRect;
    }
}
