/*
 * Shows a modal form with two previews of one image, one made black-and-white by threshold and one
 * by error diffusion. The user picks a method with a radio button or by clicking its preview. The
 * constructor lays out every control from the two constants, and the caller reads
 * BinarizationMethodType after the dialog closes with OK. Each preview disposes the converted
 * image it shows when it is disposed itself, while the source bitmap is left to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DalleTro.Language;

namespace DalleTro.Elements
{
    /// <summary>
    /// 画像を白黒にする方法(しきい値・誤差拡散)を、それぞれの結果を見比べて選ぶダイアログです。
    /// 自動判別で白黒にできなかった画像を登録するときに表示します。
    /// </summary>
    public class BinarizationMethodSelectionDialog : Form
    {
        private RadioButton mRadioThreshold;
        private RadioButton mRadioErrorDiffusion;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="bitmap">白黒にする画像</param>
        public BinarizationMethodSelectionDialog(Bitmap bitmap)
        {
            // All positions derive from these two values. With margin 12 and previewSize 200, the
            // client area is 12*3+200*2 = 436 wide, and the previews' tops sit at 12+28 = 40,
            // leaving 28 pixels for the radio row.
            const int margin = 12;
            const int previewSize = 200;

            Text = LibraryConfiguration.Default.ApplicationTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            mRadioThreshold = new RadioButton();
            mRadioThreshold.Text = DisplayString.BinarizationMethodTypesThreshold;
            mRadioThreshold.Location = new Point(margin, margin);
            mRadioThreshold.Size = new Size(previewSize, 24);
            // Threshold starts selected, so closing with OK without touching the options yields
            // Threshold.
            mRadioThreshold.Checked = true;

            mRadioErrorDiffusion = new RadioButton();
            mRadioErrorDiffusion.Text = DisplayString.BinarizationMethodTypesErrorDiffusion;
            mRadioErrorDiffusion.Location = new Point(margin * 2 + previewSize, margin);
            mRadioErrorDiffusion.Size = new Size(previewSize, 24);

            PictureBox pictureThreshold = CreatePreview(bitmap, Bitmap2.BinarizationMethodTypes.Threshold,
                new Point(margin, margin + 28), previewSize, mRadioThreshold);
            PictureBox pictureErrorDiffusion = CreatePreview(bitmap, Bitmap2.BinarizationMethodTypes.ErrorDiffusion,
                new Point(margin * 2 + previewSize, margin + 28), previewSize, mRadioErrorDiffusion);

            Button buttonOK = new Button();
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            // Places OK with its right edge 6 pixels left of Cancel: x = 24+400-166 = 258, ending
            // at 338, and y = 40+200+12 = 252, one margin below the previews.
            buttonOK.Location = new Point(margin * 2 + previewSize * 2 - 160 - 6, margin + 28 + previewSize + margin);
            buttonOK.Size = new Size(80, 26);

            Button buttonCancel = new Button();
            buttonCancel.Text = "Cancel";
            buttonCancel.DialogResult = DialogResult.Cancel;
            // Cancel spans 344 to 424, so its right edge lies one margin inside the 436-wide
            // client area.
            buttonCancel.Location = new Point(margin * 2 + previewSize * 2 - 80, buttonOK.Top);
            buttonCancel.Size = new Size(80, 26);

            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            // The height is 252+26+12 = 290, one margin below the buttons.
            ClientSize = new Size(margin * 3 + previewSize * 2, buttonOK.Bottom + margin);
            Controls.AddRange(new Control[] { mRadioThreshold, mRadioErrorDiffusion, pictureThreshold, pictureErrorDiffusion, buttonOK, buttonCancel });
        }

        /// <summary>
        /// 選ばれた白黒にする方法
        /// </summary>
        public Bitmap2.BinarizationMethodTypes BinarizationMethodType
        {
            get
            {
                return mRadioErrorDiffusion.Checked
                    ? Bitmap2.BinarizationMethodTypes.ErrorDiffusion
                    : Bitmap2.BinarizationMethodTypes.Threshold;
            }
        }

        /// <summary>
        /// 指定した方法で白黒にした画像の見本を作ります。見本をクリックするとその方法を選びます。
        /// </summary>
        private static PictureBox CreatePreview(Bitmap bitmap, Bitmap2.BinarizationMethodTypes method, Point location, int size, RadioButton radio)
        {
            PictureBox picture = new PictureBox();
            picture.Location = location;
            picture.Size = new Size(size, size);
            picture.BorderStyle = BorderStyle.FixedSingle;
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.Image = Bitmap2.TransformFormat(bitmap, method);
            // The handler captures the radio button, so selecting by preview goes through the same
            // radio pair that BinarizationMethodType reads.
            picture.Click += delegate { radio.Checked = true; };
            picture.Disposed += delegate
            {
                if (picture.Image != null)
                {
                    picture.Image.Dispose();
                }
            };
            return picture;
        }
    }
}
