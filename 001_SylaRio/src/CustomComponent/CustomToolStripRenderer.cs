/*
 * Paints ToolStrip button backgrounds so that a checked button the pointer is not over gets a flat
 * light-blue fill of its content area. Every other case is left to the professional renderer's
 * default drawing, including a hovered checked button and any item that is not a button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio.CustomComponent
{
    /// <summary>
    /// ツールトリップレンダラー
    /// </summary>
    public class CustomToolStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            // The as-cast yields null for items that are not a ToolStripButton, which sends them
            // to the default branch.
            ToolStripButton button = e.Item as ToolStripButton;
            if (button != null && button.Checked)
            {
                // チェックが入っている場合
                if (button.Selected)
                {
                    // マウスが重なっている時はデフォルト動作と同じにする
                    base.OnRenderButtonBackground(e);
                }
                else
                {
                    // チェックが入っているボタンを描画
                    e.Graphics.FillRectangle(Brushes.LightBlue, e.Item.ContentRectangle);
                }
            }
            else
            {
                // チェックが入っていない場合。
                // ベースクラスのイベントを起こして、デフォルトの動作を行う
                base.OnRenderButtonBackground(e);
            }
        }
    }

}
