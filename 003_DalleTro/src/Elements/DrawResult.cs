/*
 * Holds what one draw produced: a background colour, a foreground colour and a label, all fixed at
 * construction, plus a list of tag bitmaps that can only grow through AddTagBitmap.
 */
using System.Collections.Generic;
using DalleTro.PropertyDisplay;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Edit;
using DalleTro.Files;
using System.Drawing;

namespace DalleTro.Elements
{
    public class DrawResult
    {
        private Color mBackColor;
        private Color mForeColor;
        private string mLabel;
        private List<Bitmap> mTagBitmaps;

        public DrawResult(Color backColor, Color foreColor, string label)
        {
            mBackColor = backColor;
            mForeColor = foreColor;
            mLabel = label;
            mTagBitmaps = new List<Bitmap>();
        }

        public Color BackColor
        {
            get { return mBackColor; }
        }

        public Color ForeColor
        {
            get { return mForeColor; }
        }

        public string Label
        {
            get { return mLabel; }
        }

        public IList<Bitmap> TagBitmaps
        {
            // AsReadOnly wraps the live list instead of copying it. Callers holding this view see
            // bitmaps added later, but they cannot add or remove any themselves.
            get { return mTagBitmaps.AsReadOnly(); }
        }

        public void AddTagBitmap(Bitmap tagBitmap)
        {
            // Nothing here checks for null or duplicates, so the same bitmap can appear more than
            // once.
            mTagBitmaps.Add(tagBitmap);
        }
    }
}
