/*
 * Decides which properties of a frame item are shown and which are read-only, passing other values
 * and other property names to the base LayoutItemConverter. The pattern properties are shown only
 * while the frame allows a pattern. The corner radius is editable only while it is enabled, and
 * the height options are editable only for a variable label.
 */
using System.ComponentModel;
using DalleTro.PropertyDisplay;
using DalleTro.Language;
using System.Windows.Forms;
using DalleTro.Undo;
namespace DalleTro.Elements
{
    /// <summary>
    /// ラベル編集オブジェクトのプロパティ編集用コンバータクラスです。
    /// </summary>
    public class LayoutItemFrameConverter : LayoutItemConverter
    {
        #region パブリック メソッド

        /// <summary>
        /// 引数のプロパティ表示記述子を基に、対象プロパティを判断する。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        /// <returns></returns>
        public override bool IsBrowsableProperty(object value, PropertyDescriptor propertyDescriptor)
        {
            bool ret;

            // Any value that is not a frame is handled entirely by the base converter.
            LayoutItemFrame frame = value as LayoutItemFrame;
            if (frame == null)
            {
                ret = base.IsBrowsableProperty(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    // Both forms of the pattern property, the value and its hex string, share one
                    // visibility rule.
                    case "Pattern":
                    case "PatternHexString":
                        // パターンの切替
                        ret = frame.IsEnabledPattern;
                        break;
                    default:
                        ret = base.IsBrowsableProperty(value, propertyDescriptor);
                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 引数のプロパティ表示記述子を基に、プロパティ記述子を変更します。
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyDescriptor"></param>
        public override void ChangePropertyDescription(object value, DynamicPropertyDescriptor propertyDescriptor)
        {
            LayoutItemFrame designFrame = value as LayoutItemFrame;
            if (designFrame == null)
            {
                base.ChangePropertyDescription(value, propertyDescriptor);
            }
            else
            {
                switch (propertyDescriptor.Name)
                {
                    case "CornerRadius":        // 角の丸み半径
                        // Read-only whenever the frame does not enable a corner radius.
                        propertyDescriptor.SetReadOnly(!designFrame.IsEnabledCornerRadius);
                        break;
                    // These three height properties are read-only unless the frame is a variable
                    // label.
                    case "IsSpecifyHeightAsRelativePosition":   // 座標による指定の可変タイプ選択
                        propertyDescriptor.SetReadOnly(!designFrame.IsVariableLabel);
                        break;
                    case "UnderlyingObjectHeight":      // データ編集オブジェクトの高さ
                    case "RelativeValueHeight":         // 相対値の高さ
                        propertyDescriptor.SetReadOnly(!designFrame.IsVariableLabel);
                        break;
                    default:
                        base.ChangePropertyDescription(value, propertyDescriptor);
                        break;
                }
            }

        }

        #endregion
    }
}
