using System;

namespace DalleTro.Elements
{
    /// <summary>
    /// 操作オブジェクト
    /// </summary>
    public class EventSetObject : EventArgs
    {
        /// <summary>
        /// レイアウトオブジェクト
        /// </summary>
        protected object mLayoutObject;

        /// <summary>
        /// プロパティオブジェクト
        /// </summary>
        protected string msPropertyName;

        /// <summary>
        /// オペレーションタイプ
        /// </summary>
        protected OperationType mType;

        /// <summary>
        /// インデックス
        /// </summary>
        protected int miIndex;

        /// <summary>
        /// 操作開始フラグ
        /// </summary>
        protected bool mbOperationStartFlg;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Type">タイプ</param>
        /// <param name="LayoutItem">レイアウトオブジェクト</param>
        /// <param name="PropertyName">プロパティ名</param>
        /// <param name="Index">インデックス</param>
        /// <param name="startFlg">操作開始フラグ(true=開始,false=終了</param>
        public EventSetObject(OperationType Type, object LayoutItem, string PropertyName, int Index, bool startFlg)
        {
            // Values are fixed at construction; the class exposes only getters, so handlers cannot
            // change the event.
            mType = Type;
            mLayoutObject = LayoutItem;
            msPropertyName = PropertyName;
            miIndex = Index;
            // true marks the start of an operation and false its end, so handlers can pair them.
            mbOperationStartFlg = startFlg;
        }

        #region プロパティ
        /// <summary>
        /// レイアウトオブジェクトを取得する
        /// </summary>
        public object LayoutItemObject
        {
            get
            {
                return mLayoutObject;
            }
        }

        /// <summary>
        /// オペレーションタイプを取得する
        /// </summary>
        public OperationType Type
        {
            get
            {
                return mType;
            }
        }

        /// <summary>
        /// 編集要素のインデックスを取得する
        /// </summary>
        public int Index
        {
            get
            {
                return miIndex;
            }
        }

        /// <summary>
        /// プロパティー名を取得する
        /// </summary>
        public string PropertyName
        {
            get
            {
                return msPropertyName;
            }
        }

        /// <summary>
        /// 動作開始を取得する
        /// </summary>
        public bool StartFlg
        {
            get
            {
                return mbOperationStartFlg;
            }
        }
        #endregion
    }
}
