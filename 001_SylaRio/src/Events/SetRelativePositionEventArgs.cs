/*
 * Carries the settings for placing something at a vertical position: whether Y is given relative
 * to a base, the name of the underline used as that base, a base position kind, a decimal distance
 * from the base and an absolute Y coordinate. It is a plain data holder with a parameterless
 * constructor. Each setter only compares and assigns, raising no notification, so the values can
 * be set in any order.
 */
using System;
using System.Windows.Forms;

namespace SylaRio.Events
{
    /// <summary>
    /// 相対座標を設定で使用します
    /// </summary>
    public class SetRelativePositionEventArgs : EventArgs
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SetRelativePositionEventArgs()
        {
        }

        private bool mIsSpecifyVerticalPositionAsRelativePosition;
        /// <summary>
        /// 位置を相対位置で指定します(Y)
        /// </summary>
        public bool IsSpecifyVerticalPositionAsRelativePosition
        {
            get { return mIsSpecifyVerticalPositionAsRelativePosition; }
            set
            {
                if (this.mIsSpecifyVerticalPositionAsRelativePosition != value)
                {
                    this.mIsSpecifyVerticalPositionAsRelativePosition = value;
                }
            }
        }

        /// <summary>
        /// Holds a name, not an object reference, even though the property is called
        /// UnderlyingObject; it may be null.
        /// </summary>
        private string mUnderlyingObjectName;
        /// <summary>
        /// 基準とする下線の名前
        /// </summary>
        public string UnderlyingObject
        {
            get { return mUnderlyingObjectName; }
            set
            {
                // The static String.Equals treats two nulls as equal and null against a non-null
                // as different, so assigning null needs no extra check.
                if (System.String.Equals(value, mUnderlyingObjectName) == false)
                {
                    mUnderlyingObjectName = value;
                }
            }
        }

        private DalleTro.Files.BasePositionTypes mBasePositionType;
        /// <summary>
        /// 基準位置
        /// </summary>
        public DalleTro.Files.BasePositionTypes BasePositionType
        {
            get { return mBasePositionType; }
            set
            {
                if (value != this.mBasePositionType)
                {
                    this.mBasePositionType = value;
                }
            }
        }

        /// <summary>
        /// Decimal keeps the distance exact; this class does not fix its unit.
        /// </summary>
        private decimal mRelativeValue;
        /// <summary>
        /// 基準位置からの距離
        /// </summary>
        public decimal RelativeValue
        {
            get { return mRelativeValue; }
            set
            {
                if (value != this.mRelativeValue)
                {
                    this.mRelativeValue = value;
                }
            }
        }

        /// <summary>
        /// Absolute coordinate kept alongside the relative settings; nothing here ties it to
        /// RelativeValue.
        /// </summary>
        private int mPositionY;
        /// <summary>
        /// Y座標位置
        /// </summary>
        public int PositionY
        {
            get { return mPositionY; }
            set
            {
                if (value != this.mPositionY)
                {
                    this.mPositionY = value;
                }
            }
        }
    }
}
