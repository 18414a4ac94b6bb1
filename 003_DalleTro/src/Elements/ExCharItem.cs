/*
 * Holds one character image as a bitmap of set and unset pixels, and moves it between memory,
 * plain files and a project archive. An item is created blank, loaded from a file or archive
 * entry, or read from a stream. Loaded images are binarized by threshold through Bitmap2. The
 * relative path doubles as the saved flag: an empty path means the item has no file yet, so Remove
 * and ChangeFileName do nothing. Save, SaveAs, Remove and ChangeFileName reach the archive through
 * the project finder, which is not serialized and must be assigned again after deserialization
 * before any of them is called.
 */
namespace DalleTro.Elements
{
    using DalleTro.Files;
    using DalleTro.Finder;
    using DalleTro.Language;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    [Serializable]
    public class ExCharItem : MarshalByRefObject, ICloneable
    {
        private Bitmap mBitmap;
        private string mRelativePath;
        /// <summary>
        /// Excluded from serialization, so a deserialized item has a null finder until
        /// ProjectFinder is assigned.
        /// </summary>
        [NonSerialized]
        private ProjectItemFinder mProjectFinder;

        public ExCharItem(Size size, ProjectItemFinder projectFinder)
        {
            // A new blank item uses a 1-bit indexed bitmap and an empty path, so IsSaved reports
            // false.
            this.mBitmap = new Bitmap(size.Width, size.Height, PixelFormat.Format1bppIndexed);
            this.mProjectFinder = projectFinder;
            this.mRelativePath = string.Empty;
        }

        public ExCharItem(string relativePath, ProjectItemFinder projectFinder, ProjectArchive projectArchive)
        {
            Stream stream;
            // Without an archive the path is opened as an ordinary file for shared reading. With
            // an archive the entry is read from it and is later released by name through CloseFile
            // rather than by closing the stream.
            if (projectArchive == null)
            {
                stream = new FileStream(relativePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            else
            {
                stream = projectArchive.OpenFile(relativePath, true);
            }
            try
            {
                // The decoded image is disposed after conversion; only the thresholded result from
                // Bitmap2.TransformFormat is kept.
                using (Bitmap bitmap = new Bitmap(stream))
                {
                    this.mBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.Threshold);
                }
            }
            finally
            {
                if (projectArchive == null)
                {
                    stream.Close();
                }
                else
                {
                    projectArchive.CloseFile(relativePath);
                }
            }
            this.mProjectFinder = projectFinder;
            // The path is kept only when a finder exists. Without a finder the item counts as
            // unsaved, because Save and Remove reach the archive only through the finder.
            if (projectFinder == null)
            {
                this.mRelativePath = string.Empty;
            }
            else
            {
                this.mRelativePath = relativePath;
            }
        }

        /// <summary>
        /// No path is known for stream input, so the item starts unsaved.
        /// </summary>
        public ExCharItem(Stream stream, ProjectItemFinder projectFinder)
        {
            using (Bitmap bitmap = new Bitmap(stream))
            {
                this.mBitmap = Bitmap2.TransformFormat(bitmap, Bitmap2.BinarizationMethodTypes.Threshold);
            }
            this.mProjectFinder = projectFinder;
            this.mRelativePath = string.Empty;
        }

        public object Clone()
        {
            // MemberwiseClone(false) gives the copy its own remoting identity. The bitmap is then
            // cloned so that pixel edits on one item do not show in the other. The path is cleared
            // so the copy is unsaved and Remove on it does nothing to the original's file.
            ExCharItem item = (ExCharItem)this.MemberwiseClone(false);
            if (this.mBitmap != null)
            {
                item.mBitmap = (Bitmap)this.mBitmap.Clone();
            }
            item.mRelativePath = string.Empty;
            return item;
        }

        public Bitmap Bitmap
        {
            get
            {
                return this.mBitmap;
            }
        }

        public string RelativePath
        {
            get
            {
                return this.mRelativePath;
            }
            set
            {
                this.mRelativePath = value;
            }
        }

        public ProjectItemFinder ProjectFinder
        {
            get
            {
                return this.mProjectFinder;
            }
            set
            {
                this.mProjectFinder = value;
            }
        }

        /// <summary>
        /// True exactly when a relative path is set; the blank and stream constructors and Clone
        /// all leave it empty.
        /// </summary>
        public bool IsSaved
        {
            get
            {
                return !string.IsNullOrEmpty(this.mRelativePath);
            }
        }

        /// <summary>
        /// The array is indexed [x, y] with the bitmap's width and height. A pixel is true whenever
        /// it is anything other than pure opaque white, so a grey or transparent pixel also reads
        /// as set.
        /// </summary>
        public bool[,] Data
        {
            get
            {
                Size size = this.mBitmap.Size;
                bool[,] flagArray = new bool[size.Width, size.Height];
                using (Bitmap2 bitmap = new Bitmap2(this.mBitmap))
                {
                    for (int i = 0; i < size.Width; i++)
                    {
                        for (int j = 0; j < size.Height; j++)
                        {
                            Color pixel = bitmap.GetPixel(i, j);
                            flagArray[i, j] = (pixel.ToArgb() != Color.White.ToArgb()) ? true : false;
                        }
                    }
                }
                return flagArray;
            }
            // The assigned array must be at least width by height, or an IndexOutOfRangeException
            // is raised partway through. True pixels are written black and false ones white
            // through a Bitmap2 wrapped around the current bitmap.
            set
            {
                Size size = this.mBitmap.Size;
                using (Bitmap2 bitmap = new Bitmap2(this.mBitmap))
                {
                    for (int i = 0; i < size.Width; i++)
                    {
                        for (int j = 0; j < size.Height; j++)
                        {
                            if (value[i, j])
                            {
                                bitmap.SetPixel(i, j, Color.Black);
                            }
                            else
                            {
                                bitmap.SetPixel(i, j, Color.White);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires a finder with an archive and a non-empty path. Write failures are rethrown as
        /// InvalidOperationException carrying ErrorMessage.FileSaveError, and the entry is closed
        /// in every case once it has been created. A failure inside CreateFile itself is not
        /// wrapped.
        /// </summary>
        public void Save()
        {
            ProjectArchive projectArchive = this.mProjectFinder.ProjectArchive;
            Stream stream = projectArchive.CreateFile(this.mRelativePath);
            try
            {
                this.mBitmap.Save(stream, ImageFormat.Bmp);
            }
            catch (Exception exception)
            {
                throw new InvalidOperationException(ErrorMessage.FileSaveError, exception);
            }
            finally
            {
                projectArchive.CloseFile(this.mRelativePath);
            }
        }

        /// <summary>
        /// Deletes the file under the old path first, ignoring any failure, and then saves under
        /// the new path. For an unsaved item the removal step does nothing.
        /// </summary>
        public void SaveAs(string relativePath)
        {
            try
            {
                this.Remove();
            }
            catch
            {
            }
            this.mRelativePath = relativePath;
            this.Save();
        }

        /// <summary>
        /// Encodes the bitmap as BMP in memory; the stream is rewound before reading so the copy
        /// starts at the first byte.
        /// </summary>
        public byte[] GetFileData()
        {
            byte[] buffer;
            using (MemoryStream stream = new MemoryStream())
            {
                this.mBitmap.Save(stream, ImageFormat.Bmp);
                stream.Seek(0L, SeekOrigin.Begin);
                buffer = new byte[stream.Length];
                stream.Read(buffer, 0, buffer.Length);
            }
            return buffer;
        }

        public void Remove()
        {
            if (!string.IsNullOrEmpty(this.mRelativePath))
            {
                this.mProjectFinder.ProjectArchive.RemoveFile(this.mRelativePath);
            }
        }

        /// <summary>
        /// Renames only when the item already has a path; for an unsaved item the new name is
        /// dropped. The delayed flag is passed to the archive unchanged.
        /// </summary>
        public void ChangeFileName(string newRelativePath, bool delayed)
        {
            string relativePath = this.RelativePath;
            if (!string.IsNullOrEmpty(relativePath))
            {
                this.mProjectFinder.ProjectArchive.ChangeFileName(relativePath, newRelativePath, delayed);
                this.RelativePath = newRelativePath;
            }
        }
    }
}
