/*
 * Converts arbitrary GDI+ bitmaps into 1-bit-per-pixel black-and-white bitmaps and gives
 * pixel-level access to them. Bitmap2 locks a 1bpp bitmap when it is constructed and edits a
 * managed copy of its rows. On Dispose it writes that copy back and unlocks, so its edits reach
 * the Bitmap only after disposal. TransformFormat is the entry point. A 1bpp source is copied with
 * its row order and palette polarity reconciled. Any other source goes first through a lightness
 * pass that accepts only near black-and-white images, then through a threshold pass, an
 * error-diffusion pass or a user dialog; each of these reads a locked 24bpp copy of the source and
 * writes through a temporary Bitmap2.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DalleTro.Elements
{
	/// <summary>
	/// 国内で利用される感熱プリンタは、"0"（ゼロ）が白、"1"（イチ）が黒 である事が多いため、画像が正しく表示されないことがあります。<br />
	/// また、このクラスはBitmapDataを元に直接画素値を操作していますが、GDI+で保持しているbyte配列の順番は Blue, Green, Red の順です（Red, Green, Blue ではありません）。<br />
	/// index0番目のパレットカラーは、白・黒２間立てで白色よりも黒色がindex0番目に来ています。<br />
	/// </summary>

	public class Bitmap2 : IDisposable
	{
		/// <summary>
		/// Chooses what TransformFormat does when the automatic pass rejects an image; Inquire, or
		/// any value other than the two named methods, shows a selection dialog and then uses the
		/// type the user picked.
		/// </summary>
		public enum BinarizationMethodTypes
		{
			Inquire,
			Threshold,
			ErrorDiffusion,
		}
		#region Fields
		bool mDisposed;
		/// <summary>
		/// Kept locked from construction until Dispose.
		/// </summary>
		Bitmap mBitmap;
		BitmapData mBitmapData;
		/// <summary>
		/// Every scan line, padding included, in ascending address order, so for a bottom-up bitmap
		/// (negative stride) the last image row comes first; GetPixel and SetPixel index it to
		/// match.
		/// </summary>
		byte[] mBytesData;
		/// <summary>
		/// True when palette index 0 is not black; a set bit then means black and a clear bit
		/// white.
		/// </summary>
		bool mReverseBit;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// Locks the whole bitmap read-write and snapshots its bits into a buffer of Height ×
		/// |Stride| bytes; the lock stays held until Dispose.
		/// </summary>
		public Bitmap2(Bitmap bitmap)
		{
			mDisposed = false;
			mBitmap = bitmap;
			Rectangle rectangle =
				new Rectangle(0, 0, mBitmap.Width, mBitmap.Height);
			mBitmapData = mBitmap.LockBits(
				rectangle,
				ImageLockMode.ReadWrite,
				PixelFormat.Format1bppIndexed);
			IntPtr ptr = GetScanHead(mBitmapData);
			mBytesData = new byte[mBitmapData.Height * Math.Abs(mBitmapData.Stride)];
			Marshal.Copy(ptr, mBytesData, 0, mBytesData.Length);
			// 左上がパレット index 0 番目、右上がパレット index 1 番目
			mReverseBit = (mBitmap.Palette.Entries[0].ToArgb() != Color.Black.ToArgb());
		}

		/// <summary>
		/// The finalizer path also copies the buffer back and unlocks, since Dispose(bool) does not
		/// look at its flag.
		/// </summary>
		~Bitmap2()
		{
			Dispose(false);
		}

		/// <summary>
		/// Explicit implementation, so it is reached through IDisposable, as the using blocks in
		/// this file do.
		/// </summary>
		void IDisposable.Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The copy back must come before UnlockBits or every Fill and SetPixel change is lost;
		/// mDisposed limits this to the first call, and errors from UnlockBits are swallowed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if ((!mDisposed) && (mBitmapData != null))
			{
				IntPtr ptr = GetScanHead(mBitmapData);
				Marshal.Copy(mBytesData, 0, ptr, mBytesData.Length);
				try
				{
					mBitmap.UnlockBits(mBitmapData);
				}
				catch
				{ }
			}
			mDisposed = true;
		}
		#endregion

		/// <summary>
		/// Sets every byte, padding included, so all pixels become one colour; lightness below 128
		/// picks the bit value that SetPixel uses for black (0x00 normally, 0xff when reversed).
		/// </summary>
		public void Fill(Color color)
		{
			byte offValue;
			byte onValue;
			if (mReverseBit)
			{
				offValue = 0xff;
				onValue = 0x00;
			}
			else
			{
				offValue = 0x00;
				onValue = 0xff;
			}
			byte colorValue;
			int lightness = GetLightness(color);
			if (lightness < 128)
			{
				colorValue = offValue;
			}
			else
			{
				colorValue = onValue;
			}
			for (int i = 0, length = mBytesData.Length; i < length; i++)
			{
				mBytesData[i] = colorValue;
			}
		}

		/// <summary>
		/// 指定座標のビットマップにある色を取得します。
		/// （Format32BppArgb や Format24BppRgb では、色全体で[黒色や白色]なものはなく、
		/// 　そういった色に近づけるのに疲れたので Format１Bpp 形式にて[完全な黒=RGB(0, 0, 0)]、
		/// 　[完全な白=RGB(255, 255, 255)]のみのビットマップを作成することにしました。<br />
		///		Format1Bppの場合は0で黒、1で白）
		/// </summary>
		/// <param name="x">座標X。</param>
		/// <param name="y">座標Y。</param>
		/// <returns>指定座標にある色。</returns>
		public Color GetPixel(int x, int y)
		{
			int stride = mBitmapData.Stride;
			int index;
			// For a bottom-up bitmap row y lies at (Height - y - 1) × |Stride|; e.g. Height 4,
			// Stride -8, y 0 gives offset 24.
			if (stride < 0)
			{
				index = (mBitmapData.Height - y - 1) * Math.Abs(stride);
			}
			else
			{
				index = y * stride;
			}
			index += x / 8;
			byte colorValue = mBytesData[index];
			// Eight pixels per byte with the leftmost in the high bit: x 10 reads byte 1 with mask
			// 0x01 << 5 = 0x20.
			byte maskValue = (byte)0x01;
			// ビットマスクの左１が左端に合わさるようにビットシフトする
			maskValue <<= (7 - (x % 8));
			Color color;
			if ((colorValue & maskValue) == 0x00)
			{
				if (mReverseBit)
				{
					color = Color.White;
				}
				else
				{
					color = Color.Black;
				}
			}
			else
			{
				if (mReverseBit)
				{
					color = Color.Black;
				}
				else
				{
					color = Color.White;
				}
			}
			return color;
		}

		/// <summary>
		/// 指定座標のビットマップにある色を設定します。
		/// （Format32BppArgb や Format24BppRgb では、色全体で[黒色や白色]なものはなく、
		/// 　そういった色に近づけるのに疲れたので Format１Bpp 形式にて[完全な黒=RGB(0, 0, 0)]、
		/// 　[完全な白=RGB(255, 255, 255)]のみのビットマップを作成することにしました。<br />
		///		Format1Bppの場合は0で黒、1で白）
		/// </summary>
		/// <param name="x">座標X。</param>
		/// <param name="y">座標Y。</param>
		/// <param name="color">指定座標に設定する色。</param>
		/// <returns>指定した色と画素値との誤差。</returns>
		public float SetPixel(int x, int y, Color color)
		{
			int index;
			float errorRatio;
			int stride = mBitmapData.Stride;
			if (stride < 0)
			{
				index = (mBitmapData.Height - y - 1) * Math.Abs(stride);
			}
			else
			{
				index = y * stride;
			}
			index += x / 8;
			byte colorValue = mBytesData[index];
			byte maskValue = (byte)0x01;
			// ビットマスクの左１が左端に合わさるようにビットシフトする
			maskValue <<= (7 - (x % 8));
			// Dark colours (lightness below 128) become black and return lightness / 255, which is
			// never negative; light ones become white and return (lightness - 255) / 255, which is
			// zero or negative. E.g. RGB(200,100,50) has lightness 125, turns black and returns
			// about 0.49.
			int lightness = GetLightness(color);
			if (lightness < 128)
			{
				if (mReverseBit)
				{
					colorValue |= maskValue;
				}
				else
				{
					// Clears only this pixel's bit and keeps the other seven pixels sharing the
					// byte.
					colorValue &= (byte)~maskValue;
				}
				errorRatio = lightness;
			}
			else
			{
				if (mReverseBit)
				{
					colorValue &= (byte)~maskValue;
				}
				else
				{
					colorValue |= maskValue;
				}
				errorRatio = lightness - 255;
			}
			mBytesData[index] = colorValue;

			return errorRatio / 255;
		}
		#region 関数

		/// <summary>
		/// RGBの最大値と最小値の平均から明度を取得する。
		/// </summary>
		/// <returns></returns>
		public static int GetLightness(Color color)
		{
			// Lightness as in HSL: the mean of the largest and smallest channel, ignoring alpha.
			// E.g. RGB(255,0,0) gives (255 + 0) / 2 = 127, just under the 128 cut, so pure red
			// maps to black.
			int max = 0;
			max = Math.Max(max, (int)color.B);
			max = Math.Max(max, (int)color.G);
			max = Math.Max(max, (int)color.R);
			int min = 0xff;
			min = Math.Min(min, (int)color.B);
			min = Math.Min(min, (int)color.G);
			min = Math.Min(min, (int)color.R);
			int lightness = (min + max) / 2; // 0 から 255 の範囲

			return lightness;
		}

		/// <summary>
		/// RGBをYCbCrの情報量Yに変換する。
		/// </summary>
		/// <returns></returns>
		private static int GetBrightnessInt(Color color)
		{
			// Rec. 601 luma weights scaled by 1000, giving 0 to 255000; pure red gives 76245.
			int brightness = 299 * color.R + 587 * color.G + 114 * color.B;
			return brightness;
		}

		/// <summary>
		/// Returns a new 1bpp bitmap, or null if the user cancels the dialog; the source is only
		/// locked read-only.
		/// </summary>
		public static Bitmap TransformFormat(Bitmap bitmap, BinarizationMethodTypes binarizationMethod)
		{
			Bitmap newBitmap;
			// 効率化のために先に1Bppかどうか判定
			if (bitmap.PixelFormat == PixelFormat.Format1bppIndexed)
			{
				// 生成
				newBitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
				// 白黒反転フラグ
				bool reverseBit =
					((bitmap.Palette.Entries.Length == 2) &&
					 (newBitmap.Palette.Entries.Length == 2) &&
					 (bitmap.Palette.Entries[0] == newBitmap.Palette.Entries[1]) &&
					 (bitmap.Palette.Entries[1] == newBitmap.Palette.Entries[0]));
				// reverseBit holds when both palettes have two entries in swapped order; each
				// pixel bit must then be inverted to keep the same colours.
				Rectangle sourceRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
				BitmapData sourceBitmapData = bitmap.LockBits(sourceRectangle, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
				try
				{
					// ずれ変換の準備
					int arrayWidth = Math.Abs(sourceBitmapData.Stride);
					IntPtr sourceScanHead = GetScanHead(sourceBitmapData);
					byte[] sourceBytesData = new byte[sourceBitmapData.Height * arrayWidth];
					Marshal.Copy(sourceScanHead, sourceBytesData, 0, sourceBytesData.Length);
					// 処理
					Rectangle newRectangle = new Rectangle(0, 0, newBitmap.Width, newBitmap.Height);
					BitmapData newBitmapData = newBitmap.LockBits(
						newRectangle, ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
					try
					{
						int height = sourceBitmapData.Height;
						// StrideよりDIBが上下逆さの状態で返される
						if (sourceBitmapData.Stride * newBitmapData.Stride < 0)
						{
							// Opposite stride signs mean one bitmap is bottom-up and the other
							// top-down, so rows are reversed in place by swapping row j with row
							// height - j - 1; the middle row of an odd height stays put.
							byte[] tmpBytesData = new byte[Math.Abs(sourceBitmapData.Stride)];
							for (int j = 0; j < height / 2; j++)
							{
								Array.Copy(sourceBytesData, tmpBytesData.Length * j, tmpBytesData, 0, tmpBytesData.Length);
								Array.Copy(sourceBytesData, tmpBytesData.Length * (height - j - 1), sourceBytesData, tmpBytesData.Length * j, tmpBytesData.Length);
								Array.Copy(tmpBytesData, 0, sourceBytesData, tmpBytesData.Length * (height - j - 1), tmpBytesData.Length);
							}
						}
						// 白黒反転
						if (reverseBit)
						{
							// Inverts every byte but restores the padding bits past the image
							// width, so only real pixels flip.
							for (int y = 0; y < height; y++)
							{
								for (int x = 0; x < arrayWidth; x++)
								{
									int index = x + y * arrayWidth;
									byte value = (byte)~sourceBytesData[index];
									// 扱う画素が外の場合
									int suffix = (x + 1) * 8 - sourceBitmapData.Width;
									// suffix counts the bits of byte x past the right edge, which
									// are the low bits. E.g. width 10, byte 1: suffix 6, mask 0xff
									// >> 2 = 0x3f keeps six padding bits and flips pixels 8 and 9;
									// a byte wholly past the edge (suffix 8 or more) is kept as
									// is.
									if (suffix > 0)
									{
										byte viewMask;
										if (suffix >= 8)
										{
											viewMask = (byte)0xff;
										}
										else
										{
											viewMask = (byte)(0xff >> (8 - suffix));
										}
										value = (byte)((value & ~viewMask) | (sourceBytesData[index] & viewMask));
									}
									sourceBytesData[index] = value;
								}
							}
						}
						// 画像処理完了
						IntPtr ptr = GetScanHead(newBitmapData);
						// Writes the adjusted buffer into the new bitmap starting at its lowest
						// address, matching the order it was read in.
						Marshal.Copy(sourceBytesData, 0, ptr, sourceBytesData.Length);
					}
					finally
					{
						// Both unlocks sit in finally blocks so the locks are released even if a
						// copy throws.
						newBitmap.UnlockBits(newBitmapData);
					}
				}
				finally
				{
					bitmap.UnlockBits(sourceBitmapData);
				}
			}
			else
			{
				// 1ピクセルしかないビットマップが渡ってくる事があります（不思議です☆）
				if ((bitmap.Width * bitmap.Height) <= 1)
				{
					// An image of at most one pixel goes straight to the threshold pass, skipping
					// the automatic check and any dialog.
					newBitmap = TransformFormatByThreshold(bitmap);
				}
				// ビットマップオブジェクトでは、二値化が失敗する場合があります
				else
				{
					// Set when the user closes the dialog without OK; the loop then ends with a
					// null result.
					bool canceledBinaryzation = false;
					// 自動判別
					newBitmap = TransformFormatByAutomatic(bitmap);
					// Repeats until a converter yields a bitmap or the user cancels. The Threshold
					// and ErrorDiffusion passes always return one, while the dialog only stores
					// the chosen method for the next iteration; a method that falls into the
					// default branch shows the dialog again.
					do
					{
						// 自動判別か変換方法設定で失敗したら、ユーザーが判別する
						if (newBitmap == null)
						{
							switch (binarizationMethod)
							{
								case BinarizationMethodTypes.Threshold:
									newBitmap = TransformFormatByThreshold(bitmap);
									break;
								case BinarizationMethodTypes.ErrorDiffusion:
									newBitmap = TransformFormatByErrorDiffusion(bitmap);
									break;
								default:
									using (BinarizationMethodSelectionDialog dlg = new BinarizationMethodSelectionDialog(bitmap))
									{
										System.Windows.Forms.DialogResult dlgResult = dlg.ShowDialog();
										if (dlgResult == System.Windows.Forms.DialogResult.OK)
										{
											binarizationMethod = dlg.BinarizationMethodType;
										}
										else
										{
											canceledBinaryzation = true;
										}
									}
									break;
							}
						}
					}
					while ((newBitmap == null) && (!canceledBinaryzation));
				}
			}
			return newBitmap;
		}

		/// <summary>
		/// 変換方法指定なしで、二値化を可能にするメソッド
		/// </summary>
		/// <param name="bitmap"></param>
		/// <returns></returns>
		private static Bitmap TransformFormatByAutomatic(Bitmap bitmap)
		{
			Bitmap newBitmap =
				new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
			// 取得領域全体を指定
			Rectangle oldRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			// 読み込み、書込用に画素データをロック
			BitmapData oldBitmapData =
				bitmap.LockBits(oldRectangle, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			// Binarizes by lightness through SetPixel and keeps the result only if the summed
			// absolute error stays below 5% of the pixel count.
			try
			{
				// スキャン行頭のポインタを取得
				IntPtr oldPtr = GetScanHead(oldBitmapData);
				// 画素データがパディングされた横幅に高さを掛けてバイト配列を算出
				byte[] oldBytesData = new byte[oldBitmapData.Height * Math.Abs(oldBitmapData.Stride)];
				// カラービット用の画素データをバイト配列にコピー
				Marshal.Copy(oldPtr, oldBytesData, 0, oldBytesData.Length);
				// 誤差量初期化
				float errorValue = 0;
				// 変換
				using (Bitmap2 bitmap2 = new Bitmap2(newBitmap))
				{
					for (int x = 0; x < bitmap.Width; x++)
					{
						for (int y = 0; y < bitmap.Height; y++)
						{
							// 取得
							Color color = GetPixelFrom24BppBitmapData(oldBitmapData, oldBytesData, x, y);
							// 設定
							float error = bitmap2.SetPixel(x, y, color);
							// 誤差量合計（負の場合があるので絶対値を取る）
							errorValue += Math.Abs(error);
						}
					}
				}
				// E.g. 100×100 pixels allows a total below 500; an all-grey image of lightness 128
				// adds about 0.498 per pixel, around 4980, and is rejected, while a pure
				// black-and-white image totals 0. The using block has already written the bits
				// back before this check.
				if (errorValue >= (bitmap.Width * bitmap.Height * 0.05)) // エラーすれば波線になります
				{
					newBitmap.Dispose();
					newBitmap = null;
				}
			}
			finally
			{
				bitmap.UnlockBits(oldBitmapData);
			}
			return newBitmap;
		}

		/// <summary>
		/// 色の明るさの値が固定値以上だったら白に変換
		/// </summary>
		/// <param name="bitmap"></param>
		/// <returns></returns>
		private static Bitmap TransformFormatByThreshold(Bitmap bitmap)
		{
			Bitmap newBitmap =
				new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
			// 取得領域全体を指定
			Rectangle oldRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			// 読み込み、書込用に画素データをロック
			BitmapData oldBitmapData =
				bitmap.LockBits(oldRectangle, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				// スキャン行頭のポインタを取得
				IntPtr oldPtr = GetScanHead(oldBitmapData);
				// 画素データがパディングされた横幅に高さを掛けてバイト配列を算出
				byte[] oldBytesData =
					new byte[oldBitmapData.Height * Math.Abs(oldBitmapData.Stride)];
				// カラービット用の画素データをバイト配列にコピー
				Marshal.Copy(oldPtr, oldBytesData, 0, oldBytesData.Length);
				// Half of the 0 to 255000 luma range; RGB(127,127,127) gives 127000 and turns
				// black, RGB(128,128,128) gives 128000 and turns white.
				int threshold = (255 * 1000 / 2); // 255 * 1000 / 2 (127500)
				// Disposing bitmap2 at the end of this block copies the bits into newBitmap and
				// unlocks it, so the block must close before newBitmap is returned.
				using (Bitmap2 bitmap2 = new Bitmap2(newBitmap))
				{
					// 読み込みオブジェクトの左から順に書込オブジェクトの左へ転写
					for (int x = 0; x < bitmap.Width; x++)
					{
						// 読み込みオブジェクトの上から順に書込オブジェクトの上へ転写
						for (int y = 0; y < bitmap.Height; y++)
						{
							Color newColor;
							// 取得
							Color bitColor = GetPixelFrom24BppBitmapData(oldBitmapData, oldBytesData, x, y);
							// 明るさの合計判断
							int brightness = GetBrightnessInt(bitColor);
							if (brightness < threshold)
							{
								newColor = Color.Black;
							}
							else
							{
								newColor = Color.White;
							}
							// 設定
							bitmap2.SetPixel(x, y, newColor);
						}
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(oldBitmapData);
			}
			return newBitmap;
		}

		/// <summary>
		/// 拡散式２値（おそろしく処理の重い２値化処理）<br />
		/// </summary>
		/// <param name="bitmap"></param>
		/// <returns></returns>
		private static Bitmap TransformFormatByErrorDiffusion(Bitmap bitmap)
		{
			Bitmap newBitmap = new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format1bppIndexed);
			// 取得領域全体を指定
			Rectangle oldRectangle = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
			// 読み込み、書込用に画素データをロック
			BitmapData oldBitmapData = bitmap.LockBits(oldRectangle, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			try
			{
				int width = oldBitmapData.Width;
				int height = oldBitmapData.Height;
				// スキャン行頭のポインタを取得
				IntPtr oldPtr = GetScanHead(oldBitmapData);
				// 画素データがパディングされた横幅に高さを掛けてバイト配列を算出
				byte[] oldBytesData = new byte[height * Math.Abs(oldBitmapData.Stride)];
				// カラービット用の画素データをバイト配列にコピー
				Marshal.Copy(oldPtr, oldBytesData, 0, oldBytesData.Length);

				// Working luma per pixel at x + y × width; diffusion adds signed errors here, so
				// values can leave the 0 to 255000 range.
				int[] brightnessValues = new int[height * width];
				// 明るさ（最大値は 255 * 1000 => 255000）を調査する
				for (int x = 0; x < width; x++)
				{
					for (int y = 0; y < height; y++)
					{
						// 取得
						Color bitColor = GetPixelFrom24BppBitmapData(oldBitmapData, oldBytesData, x, y);
						brightnessValues[x + y * width] = GetBrightnessInt(bitColor);
					}
				}
				// 変換
				using (Bitmap2 newBitmap2 = new Bitmap2(newBitmap))
				{
					float threshold = (255 * 1000 / 2); // 255 * 1000 / 2 (127500)
					// 読み込みオブジェクトの左から順に書込オブジェクトの左へ転写
					for (int x = 0; x < width; x++)
					{
						// 読み込みオブジェクトの上から順に書込オブジェクトの上へ転写
						for (int y = 0; y < height; y++)
						{
							// 量子化
							Color newColor;
							int error;
							int brightness = brightnessValues[x + y * width];
							// error is the luma lost by the chosen colour: positive after black,
							// zero or negative after white.
							if (brightness < threshold)
							{
								newColor = Color.Black;
								error = brightness;
							}
							else
							{
								newColor = Color.White;
								error = brightness - 255 * 1000;
							}
							// 輪郭が波波することを防止。左と下どちらかが同値でないか
							if (((y % 2) == 1) &&
									((x % 2) == 1) &&
									(((255 * 1000) / 3) < brightness) &&
									(brightness < ((255 * 2 * 1000) / 3)))
							{
								// Runs only at odd x and odd y with luma strictly between 85000
								// and 170000, so x - 1 and y - 1 are never negative. If
								// leftBottom, read at (x, y - 1), differs from the new colour
								// while (x - 1, y - 1) matches it and (x - 1, y) matches the new
								// colour, the two vertical pixels swap colours.
								Color leftBottom = newBitmap2.GetPixel(x, y - 1);
								if (newColor != leftBottom)
								{
									Color leftLeftBottom = newBitmap2.GetPixel(x - 1, y - 1);
									Color leftMiddleBottom = newBitmap2.GetPixel(x - 1, y);
									if ((leftLeftBottom == leftBottom) && (leftMiddleBottom == newColor))
									{
										newBitmap2.SetPixel(x, y - 1, newColor);
										newColor = leftBottom;
									}
								}
							}
							// 量子化した値を設定
							newBitmap2.SetPixel(x, y, newColor);

							// 以下４つの２値化前の値に誤差を足して、輝度を変更する
							if (y + 1 < height)
								brightnessValues[x + (y + 1) * width] += (error * 7 / 16);
							// Pixels are visited column by column, so the pixel below is next; it
							// takes 7/16 of the error, and the next column gets 3/16 at y - 1,
							// 5/16 at y and 1/16 at y + 1, the Floyd–Steinberg weights turned for
							// this order. Integer division truncates: error 100000 passes 43750
							// down and 18750, 31250 and 6250 to the right.
							if (x + 1 < width)
							{
								if (0 <= y - 1)
									brightnessValues[(x + 1) + (y - 1) * width] += (error * 3 / 16);
								brightnessValues[(x + 1) + (y) * width] += (error * 5 / 16);
								if (y + 1 < height)
									brightnessValues[(x + 1) + (y + 1) * width] += (error / 16);
							}
						}
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(oldBitmapData);
			}
			return newBitmap;
		}
		/// <summary>
		/// Returns the lowest address of the locked block so that one Marshal.Copy covers all rows.
		/// With a negative stride Scan0 is the top row at the highest address; e.g. Height 3,
		/// Stride -8 gives Scan0 - 16.
		/// </summary>
		private static IntPtr GetScanHead(BitmapData bitmapData)
		{
			IntPtr scanHead;
			int stride = bitmapData.Stride;
			if (stride < 0)
			{
				scanHead = new IntPtr(
					bitmapData.Scan0.ToInt64() - (bitmapData.Height - 1) * Math.Abs(stride));
			}
			else
			{
				scanHead = bitmapData.Scan0;
			}
			return scanHead;
		}

		/// <summary>
		/// Uses the same bottom-up row mapping as GetPixel with three bytes per pixel; index + 2
		/// holds red, and the returned colour has alpha 255.
		/// </summary>
		private static Color GetPixelFrom24BppBitmapData(BitmapData bitmapData, byte[] bytesData, int x, int y)
		{
			int index;
			int stride = bitmapData.Stride;
			if (stride < 0)
			{
				index = (bitmapData.Height - y - 1) * Math.Abs(stride);
			}
			else
			{
				index = y * stride;
			}
			index += x * 3;
			return Color.FromArgb(bytesData[index + 2], bytesData[index + 1], bytesData[index]);
		}
		#endregion
	}
}
