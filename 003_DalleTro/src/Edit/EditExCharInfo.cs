/*
 * Resolves a special-character number to a glyph bitmap for a layout field. It exposes the
 * character, its bitmap, the field's printer font size and image bytes that are built on first
 * use. Each constructor looks up a bitmap through the field's printer information, either from the
 * project's special-character definitions or from the currency symbol source. When no bitmap is
 * found, it clears the character to '\0', so callers can test ExChar or ExCharNo for zero. The two
 * static helpers map the numbers 1 to 256 onto the characters U+E000 to U+E0FF and back.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;

using DalleTro.Elements;
using DalleTro.PrinterInfos;
using DalleTro.Finder;

namespace DalleTro.Edit
{
  /// <summary>
  /// 特殊文字の情報を保持するクラス
  /// </summary>
  public class EditExCharInfo
  {
    /// <summary>ExChar</summary>
    private char mExChar;
    
    /// <summary>横倍角文字パターン</summary>
		private Bitmap mBitmap;
		
    /// <summary>数値画像作成オブジェクト</summary>
    private EditGraphic mEditGraphic;

    /// <summary>高さ</summary>
    private int mHeight;

    /// <summary>幅</summary>
    private int mWidth;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="exCharNo">文字番号</param>
		/// <param name="field">項目オブジェクト</param>
		/// <exception cref="ArgumentNullException">
		/// <para>fieldがnullの場合</para>
		/// </exception>
		public EditExCharInfo(int exCharNo, LayoutItemField field)
		{
		  // The character is set before any lookup and is cleared again at the end if no bitmap is
		  // found.
		  mExChar = ExCharNoToUnicode(exCharNo);
      // Height and Width copy the field's printer font size whatever the lookup below finds, so
      // they stay set even when the bitmap ends up null.
      mHeight = field.PrinterFontHeight;
      mWidth = field.PrinterFontWidth;
  
      ExChar exChar;
      if (field.ProjectFinder == null)
      {
        exChar = null;
      }
      else
      {
        // Without a project finder there is no definition to search, and the object ends with no
        // bitmap.
        exChar = field.ProjectFinder.GetExChar(exCharNo);
      }
      ExCharItem item;
      if (exChar == null)
      {
        item = null;
      }
      else
      {
        PrinterInfo printerInfo;
        // Only printer fonts can carry a special-character pattern; every other font type falls to
        // the default branch and gets a null item.
        switch(field.FontType)
        {
          case FontTypes.PrinterFont:
            printerInfo = field.PrinterInfo;
            if (printerInfo == null)
            {
              item = null;
            }
            else
            {
              PrinterFontInfo printerFontInfo;
              printerFontInfo = printerInfo.GetFont(field.PrinterFontNo);
              if (printerFontInfo == null)
              {
                item = null;
              }
              else
              {
                PrinterExCharInfo exCharInfo;
                exCharInfo = printerInfo.ExCharInfo;
                // The printer must know the field's font and list that font's number among its
                // special-character fonts; the pattern is then chosen by the font's width and
                // height in dots.
                if (exCharInfo.FontNos.Contains(printerFontInfo.No) == true)
                {
                  item = exChar.GetItem(
                    new Size(
                      printerFontInfo.Width,
                      printerFontInfo.Height
                    )
                  );
                }
                else
                {
                  item = null;
                }
              }//if
            }//if
            break;

          default:
            item = null;
            break;
        }
      }
      
      if (item == null)
      {
        mBitmap = null;
      }
      else
      {
        mBitmap = item.Bitmap;
      }
      // A miss at any step above leaves mBitmap null, and clearing the character here makes ExChar
      // return '\0' and ExCharNo return 0.
      if (mBitmap == null)
      {
        mExChar = '\0';
      }
		}//EditExCharInfo
    
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="price">項目オブジェクト</param>
		/// <exception cref="ArgumentNullException">
		/// <para>priceがnullの場合</para>
		/// </exception>
		public EditExCharInfo(LayoutItemField price)
		{
		  // This constructor always uses number 1 (character U+E000) and takes its bitmap from
		  // CurrencySymbol instead of the project's special-character definitions.
		  mExChar = ExCharNoToUnicode(1);
      mHeight = price.PrinterFontHeight;
      mWidth = price.PrinterFontWidth;
      
      if (price.FontType == FontTypes.PrinterFont)
      {
        int fontNo = price.PrinterFontNo;
        PrinterInfo printerInfo = price.PrinterInfo;
        PrinterFontInfo printerFontInfo;
        if (printerInfo == null)
        {
          printerFontInfo = null;
        }
        else
        {
          printerFontInfo = printerInfo.GetFont(fontNo);
        }
        if (printerFontInfo == null)
        {
          mBitmap = null;
        }
        else
        {
          Size size = new Size(printerFontInfo.Width, printerFontInfo.Height);
          // The lookup key is the field's printer font number plus that font's size, so two fonts
          // of equal size can still give different bitmaps.
          mBitmap = CurrencySymbol.GetFontBitmap(fontNo, size);
        }//if
      }
      else
      {
        mBitmap = null;
      }
  
      if (mBitmap == null)
      {
        mExChar = '\0';
      }
		}//EditExCharInfo

    /// <summary>
    /// UniCode → 文字番号 変換
    /// </summary>
    public int ExCharNo
    {
      get
      {
        int retVal = UnicodeToExCharNo(mExChar);
        return retVal;
      }
    }

    /// <summary>
    /// 特殊文字
    /// </summary>
    public char ExChar
    {
      get
      {
        return mExChar;
      }
    }

    /// <summary>
    /// 大きさ
    /// </summary>
    public Size Size
    {
      get
      {
        // This getter reads mBitmap directly, so it needs a bitmap to exist; when construction
        // found none, check Bitmap or ExChar first.
        return mBitmap.Size;
      }
    }

    /// <summary>
    /// 特殊文字の横倍角文字パターン
    /// </summary>
    public System.Drawing.Bitmap Bitmap
    {
      get
      {
        return mBitmap;
      }
    }

    /// <summary>
    /// 画像情報
    /// </summary>
    public byte[] Data
    {
      get
      {
        // The EditGraphic is built from this object on the first read and then reused, so later
        // reads return the same cached data.
        if (mEditGraphic == null)
        {
          mEditGraphic = new EditGraphic(this);
        }
        return mEditGraphic.Data;
      }
    }

    /// <summary>
    /// 高さ
    /// </summary>
    public int Height
    {
      get
      {
        return mHeight;
      }
    }
    
    /// <summary>
    /// 幅
    /// </summary>
    public int Width
    {
      get
      {
        return mWidth;
      }
    }
    
    /// <summary>
    /// 特殊文字番号 → Unicode 変換
    /// <para>範囲外の場合は '\0'(NULL) を返します</para>
    /// </summary>
    /// <param name="exCharNo">特殊文字番号</param>
    /// <returns>Unicode文字</returns>
    protected static char ExCharNoToUnicode(int exCharNo)
    {
      char retVal;
      // Example: 1 gives bytes E0 00, decoded big-endian as U+E000; 256 gives E0 FF, which is
      // U+E0FF; 0 or 257 give '\0'.
      if (exCharNo >= 1 && exCharNo <= 256)
      {
				byte[] bytes = new byte[2];
				bytes[0] = 0xe0;
				bytes[1] = (byte)(exCharNo - 1);
				char[] chars = System.Text.Encoding.BigEndianUnicode.GetChars(bytes);
				retVal = chars[0];
      }
      else
      {
        retVal = '\0';
      }
      
      return retVal;
    }
    
    /// <summary>
    /// Unicode文字 → 特殊文字番号 変換
    /// <para>範囲外の場合は0を返します</para>
    /// </summary>
    /// <param name="exChar">Unicode文字</param>
    /// <returns>特殊文字番号</returns>
    protected static int UnicodeToExCharNo(char exChar)
    {
      int retVal;
      if (exChar == 0)
      {
        retVal = 0;
      }
      else
      {
        char[] chars = {exChar};
				byte[] bytes = System.Text.Encoding.BigEndianUnicode.GetBytes(chars);
        if (bytes.Length == 2)
        {
          // Only the low byte is read and the high byte is not checked, so U+E000 maps to 1 and
          // U+E0FF maps to 256.
          retVal = bytes[1] + 1;
        }
        else
        {
          retVal = 0;
        }
      }
      
      return retVal;
    }
	}//EditExCharInfo
}//DalleTro.Edit
