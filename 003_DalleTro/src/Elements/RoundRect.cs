/*
 * Describes a rounded rectangle and draws it with GDI+. The outline is made of four corner arcs
 * and four straight edges, and the fill is made of four pie slices and five rectangles. Every
 * drawing and measuring method reads CornerRadius, which limits the stored radius to half the
 * width and half the height. As a result, a radius larger than the shape gives round ends instead
 * of overlapping corners. GetRoundRect and GetOutsideofArc give the same geometry as integer
 * rectangles and as distances from the edge.
 */
using System;
using System.Drawing;

namespace DalleTro.Elements
{
    /// <summary>
    /// 角丸四角形の情報を持ちます。
    /// </summary>
    public class RoundRect : MarshalByRefObject
    {
        protected Color mBackColor;
        /// <summary>
        /// Used directly as the outline pen. The default is the shared Pens.Black, which belongs to
        /// the system and must not be disposed.
        /// </summary>
        protected Pen mLineColor;
        protected RectangleF mRectangle;
        /// <summary>
        /// Stored exactly as set. The CornerRadius getter applies the size limits when the value is
        /// read.
        /// </summary>
        protected float mCornerRadius;
        /// <summary>
        /// Used only by GetRoundRect, as the thickness of the edge strips. The drawing methods take
        /// their line thickness from the pen instead.
        /// </summary>
        protected int mLineWidth;

        /// <summary>
        /// RoundRectクラスのコンストラクタです。
        /// </summary>
        public RoundRect()
        {
            mBackColor = Color.White;
            // The rectangle and the radius start at zero, so until they are set the corner pieces
            // are skipped and only zero-length edges are drawn.
            mLineColor = Pens.Black;

        }

        /// <summary>
        /// 角丸四角形内部の色を取得または設定します。
        /// </summary>
        public Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        /// <summary>
        /// 角丸四角形外枠のペンを取得または設定します。
        /// </summary>
        public Pen LineColor
        {
            get { return mLineColor; }
            set { mLineColor = value; }
        }

        /// <summary>
        /// 角丸四角形の位置とサイズを取得または設定します。
        /// </summary>
        public RectangleF Rectangle
        {
            get { return mRectangle; }
            set { mRectangle = value; }
        }

        /// <summary>
        /// 角丸四角形の角の半径を取得または設定します。
        /// </summary>
        public float CornerRadius
        {
            get
            {
                // Example: a radius of 20 on a 30x100 rectangle gives min(20, 15, 50) = 15, so
                // both short sides become full semicircles.
                float radius = mCornerRadius;
                radius = Math.Min(radius, mRectangle.Width / 2);
                radius = Math.Min(radius, mRectangle.Height / 2);
                return radius;
            }
            set
            {
                mCornerRadius = value;
            }
        }

        /// <summary>
        /// 角丸四角形の角の直径を取得します。
        /// </summary>
        public float CornerDiameter
        {
            get
            {
                return CornerRadius * 2;
            }
        }

        /// <summary>
        /// 角丸四角形の外枠の太さを取得または設定します。
        /// </summary>
        public int LineWidth
        {
            get { return mLineWidth; }
            set { mLineWidth = value; }
        }

        /// <summary>
        /// 角丸四角形の外枠を描画します。
        /// </summary>
        /// <param name="g"></param>
        public void DrawRoundRect(Graphics g)
        {
            PointF[] points = new PointF[2];    // 直線の始点と終点をここに格納して使います。
            float diameter = CornerDiameter;    // こことに少し便利な関数の返り値を格納しておきます。
            float radius = CornerRadius;

            // 左上角の円弧を描画

            RectangleF leftTop = new RectangleF(mRectangle.Left, mRectangle.Top, diameter, diameter);
            // A zero radius gives zero-size corner boxes. These are skipped, which leaves square
            // corners formed by the straight edges.
            if (leftTop.Width > 0 && leftTop.Height > 0)
                g.DrawArc(mLineColor, leftTop, 178.0f, 94.0f);

            // 左下角の円弧を描画

            RectangleF leftBottom = new RectangleF(mRectangle.Left, mRectangle.Bottom - diameter, diameter, diameter);
            if (leftBottom.Width > 0 && leftBottom.Height > 0)
                g.DrawArc(mLineColor, leftBottom, 88.0f, 94.0f);

            // 右上角の円弧を描画

            RectangleF rightTop = new RectangleF(mRectangle.Right - diameter, mRectangle.Top, diameter, diameter);
            if (rightTop.Width > 0 && rightTop.Height > 0)
                g.DrawArc(mLineColor, rightTop, 268.0f, 94.0f);

            // 右下角の円弧を描画

            RectangleF rightBottom = new RectangleF(mRectangle.Right - diameter, mRectangle.Bottom - diameter, diameter, diameter);
            if (rightBottom.Width > 0 && rightBottom.Height > 0)
                g.DrawArc(mLineColor, rightBottom, 358.0f, 94f);

            // 上線を描く
            points[0] = new PointF(mRectangle.Left + radius, mRectangle.Top);
            // Each edge is lengthened by one pixel at one end: the top edge to the right, the left
            // edge upward, the bottom edge to the left and the right edge downward. This closes
            // gaps where the edges meet the arcs.
            points[1] = new PointF(mRectangle.Right - radius + 1, mRectangle.Top);
            g.DrawLines(mLineColor, points);

            // 左線を描く
            points[0] = new PointF(mRectangle.Left, mRectangle.Top + radius - 1);
            points[1] = new PointF(mRectangle.Left, mRectangle.Bottom - radius);
            g.DrawLines(mLineColor, points);

            // 下線を描く
            points[0] = new PointF(mRectangle.Left + radius - 1, mRectangle.Bottom);
            points[1] = new PointF(mRectangle.Right - radius, mRectangle.Bottom);
            g.DrawLines(mLineColor, points);

            // 右線を描く
            points[0] = new PointF(mRectangle.Right, mRectangle.Top + radius);
            points[1] = new PointF(mRectangle.Right, mRectangle.Bottom - radius + 1);
            g.DrawLines(mLineColor, points);
        }

        /// <summary>
        /// 角丸四角形の背景を塗りつぶします。
        /// </summary>
        /// <param name="g"></param>
        public void FillRoundRect(Graphics g)
        {
            // The brush is created on each call and disposed at the end, because only the colour
            // is stored.
            using (Brush brush = new SolidBrush(mBackColor))
            {
                float diameter = CornerDiameter;    // ここいちいち算出するのが面倒臭いので格納用変数です。
                float radius = CornerRadius;

                // 左上角の円弧を塗りつぶす

                RectangleF leftTop = new RectangleF(mRectangle.Left, mRectangle.Top, diameter, diameter);
                if (leftTop.Width > 0 && leftTop.Height > 0)
                    g.FillPie(brush, leftTop.X, leftTop.Y, leftTop.Width, leftTop.Height, 180, 90);

                // 左下角の円弧を塗りつぶす

                RectangleF leftBottom = new RectangleF(mRectangle.Left, mRectangle.Bottom - diameter, diameter, diameter);
                if (leftBottom.Width > 0 && leftBottom.Height > 0)
                    g.FillPie(brush, leftBottom.X, leftBottom.Y, leftBottom.Width, leftBottom.Height, 90, 90);

                // 右上角の円弧を塗りつぶす

                RectangleF rightTop = new RectangleF(mRectangle.Right - diameter, mRectangle.Top, diameter, diameter);
                if (rightTop.Width > 0 && rightTop.Height > 0)
                    g.FillPie(brush, rightTop.X, rightTop.Y, rightTop.Width, rightTop.Height, 270, 90);

                // 右下角の円弧を塗りつぶす

                RectangleF rightBottom = new RectangleF(mRectangle.Right - diameter, mRectangle.Bottom - diameter, diameter, diameter);
                if(rightBottom.Width > 0 && rightBottom.Height > 0)
                    g.FillPie(brush, rightBottom.X, rightBottom.Y, rightBottom.Width, rightBottom.Height, 0, 90);

                // 細長い四角形を塗りつぶす

                g.FillRectangle(brush, mRectangle.Left + radius,  mRectangle.Top,                    mRectangle.Width - diameter, radius);
                g.FillRectangle(brush, mRectangle.Left,           mRectangle.Top + radius,           radius,                      mRectangle.Height - diameter);
                g.FillRectangle(brush, mRectangle.Left + radius,  mRectangle.Bottom - radius,        mRectangle.Width - diameter, radius);
                g.FillRectangle(brush, mRectangle.Right - radius, mRectangle.Top + radius,           radius,                      mRectangle.Height - diameter);

                // 残りの部分を塗りつぶす

                g.FillRectangle(brush, mRectangle.Left + radius, mRectangle.Top + radius, mRectangle.Width - diameter, mRectangle.Height - diameter);
            }
        }

        /// <summary>
        /// 角丸四角形のRectangleF構造体を取得します。
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public Rectangle GetRoundRect(RoundRectPosType position)
        {
            RectangleF pos;
            // Corner boxes are one radius square, not one diameter, so they cover only the
            // quarter-circle area. Edge strips are LineWidth thick. The bottom and right strips
            // use +1, so their last pixel row or column falls on Bottom or Right, where
            // DrawRoundRect draws those edges.
            float radius = CornerRadius;
            float dia = CornerDiameter;
            int wid = LineWidth;

            switch (position)
            {
                case RoundRectPosType.TopLeft:
                    pos = new RectangleF(mRectangle.Left, mRectangle.Top, radius, radius);
                    break;
                case RoundRectPosType.BottomLeft:
                    pos = new RectangleF(mRectangle.Left, mRectangle.Bottom - radius, radius, radius);
                    break;
                case RoundRectPosType.TopRight:
                    pos = new RectangleF(mRectangle.Right - radius, mRectangle.Top, radius, radius);
                    break;
                case RoundRectPosType.BottomRight:
                    pos = new RectangleF(mRectangle.Right - radius, mRectangle.Bottom - radius, radius, radius);
                    break;
                case RoundRectPosType.Top:
                    pos = new RectangleF(mRectangle.Left + radius, mRectangle.Top, mRectangle.Right - mRectangle.Left - (2 * radius), wid);
                    break;
                case RoundRectPosType.Left:
                    pos = new RectangleF(mRectangle.Left, mRectangle.Top + radius, wid, mRectangle.Bottom - mRectangle.Top - (2 * radius));
                    break;
                case RoundRectPosType.Bottom:
                    pos = new RectangleF(mRectangle.Left + radius, mRectangle.Bottom - wid + 1, mRectangle.Right - mRectangle.Left - (2 * radius), wid);
                    break;
                case RoundRectPosType.Right:
                    pos = new RectangleF(mRectangle.Right - wid + 1, mRectangle.Top + radius, wid, mRectangle.Bottom - mRectangle.Top - (2 * radius));
                    break;
                case RoundRectPosType.LeftSemicircle:
                    // Semicircle pieces exist only when the rectangle is exactly one diameter
                    // high, or wide for the top and bottom cases; otherwise an empty rectangle is
                    // returned. For example, 100x30 with a stored radius of 20 clamps to 15, so
                    // the diameter is 30 and the left piece is (Left, Top, 15, 30).
                    if (mRectangle.Height == dia)
                        pos = new RectangleF(mRectangle.Left, mRectangle.Top, radius, dia);
                    else pos = new Rectangle();
                    break;
                case RoundRectPosType.RightSemicircle:
                    if (mRectangle.Height == dia)
                        pos = new RectangleF(mRectangle.Right - radius, mRectangle.Top, radius, dia);
                    else pos = new Rectangle();
                    break;
                case RoundRectPosType.TopSemicircle:
                    if (mRectangle.Width == dia)
                        pos = new RectangleF(mRectangle.Left, mRectangle.Top, dia, radius);
                    else pos = new Rectangle();
                    break;
                case RoundRectPosType.BottomSemicircle:
                    if (mRectangle.Width == dia)
                        pos = new RectangleF(mRectangle.Left, mRectangle.Bottom - radius, dia, radius);
                    else pos = new RectangleF();
                    break;
                default:
                    pos = new RectangleF();
                    break;
            }
            // The int casts drop fractions toward zero, so 12.7 becomes 12.
            return new Rectangle((int)pos.X, (int)pos.Y, (int)pos.Width, (int)pos.Height);
        }

        /// <summary>
        /// X座標の数値を渡すと該当する位置が四角形のアウトサイド上にあっ場合
        /// 四角形のアウトサイドとの距離を返す。四角形の上部であれば上辺のY座標
        /// 四角形の下部であれば下辺のY座標までの距離を返す。
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public float GetOutsideofArc(float x)
        {
            float ret;
            float radius = CornerRadius;
            // x is measured from the rectangle's left edge. Outside the open range from 0 to Width
            // the stored radius is returned. In the straight middle the result is 0. In a corner
            // the result is the gap between the edge and the arc. Example: radius 10 and x = 4
            // give 10 - sqrt(100 - 36) = 2.
            if (mRectangle.Width <= x || x <= 0) ret = mCornerRadius;
            else if (x >= radius && x <= mRectangle.Width - radius) ret = 0;
            else if (x < radius) ret = (float)(radius - Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(radius - x, 2)));
            else
            {
                // m is how far x reaches into the right corner, mirroring the left case. For
                // example, width 100, radius 10 and x = 96 give m = 6 and the same result, 2.
                float m = radius - (mRectangle.Width - x);
                ret = (float)(radius - Math.Sqrt(Math.Pow(radius, 2) - Math.Pow(m, 2)));
            }
            return ret;
        }
    }
}
