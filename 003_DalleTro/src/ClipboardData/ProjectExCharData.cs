/*
 * Stores project extended characters in this clipboard object and rebuilds them from it.
 * SetExChars writes each character's item bitmaps into the inherited FileData, each as its own
 * zip-compressed entry keyed by "character name/item file name". It also writes the project
 * metadata, layout settings included, into the inherited ProjectData. GetExChars reverses this: it
 * parses ProjectData and gives each listed character the FileData entries whose directory equals
 * its name and whose extension matches. GetExChars returns null until ProjectData has been set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Projects;

namespace DalleTro.ClipboardData
{
	[Serializable]
	public class ProjectExCharData : ProjectItemData
	{
		/// <summary>
		/// Returns only the characters whose ExChar loaded and whose items were all stored. Any
		/// other character is skipped without an error.
		/// </summary>
		public ProjectExChar[] SetExChars(ProjectExChar[] exChars, LayoutSettings layoutSettings, ProjectArchive projectArchive)
		{
			List<ProjectExChar> result = new List<ProjectExChar>();

			PathUtils pathUtil = PathUtility;

			ProjectFile projectFile = new ProjectFile();
			// The layout settings go into the same ProjectFile as the characters, so both end up
			// in ProjectData.
			layoutSettings.SetProjectFile(projectFile);

			// The finally block uses oldReferences to reset ExCharReference to null for characters
			// that had none on entry, so a reference loaded during this call does not stay
			// attached to them.
			Dictionary<ProjectExChar, ExChar> oldReferences = new Dictionary<ProjectExChar, ExChar>();
			Dictionary<ProjectExChar, ExChar> references = new Dictionary<ProjectExChar, ExChar>();

			foreach (ProjectExChar exChar in exChars)
			{
				oldReferences[exChar] = exChar.ExCharReference;
				try
				{
					// A character whose GetExChar throws gets no entry in references and is
					// skipped below.
					references[exChar] = exChar.GetExChar();
				}
				catch
				{
				}
			}

			try
			{
				foreach (ProjectExChar exChar in exChars)
				{
					try
					{
						ExChar reference;
						if (references.ContainsKey(exChar))
						{
							reference = references[exChar];
						}
						else
						{
							reference = null;
						}

						if (reference != null)
						{
							foreach (ExCharItem item in reference.Items)
							{
								byte[] itemData = item.GetFileData();
								string itemName = ExChar.GetExCharFileName(exChar.Name, item.Bitmap.Size, pathUtil.ExCharExtension(item.ProjectFinder.IsPresetTableProject));
								// The key puts the item under a directory named after the
								// character. GetExChars relies on this, because
								// Path.GetDirectoryName of the key gives back exChar.Name.
								string fileName = Path.Combine(exChar.Name, itemName);
								byte[] fileData = CompressDataToZip(fileName, itemData);
								// An existing entry with the same key is overwritten.
								FileData[fileName] = fileData;

							}

							// A character is registered in projectFile and returned only after
							// every one of its items has been stored. An exception in any item
							// skips it.
							exChar.SetProjectFile(projectFile);
							result.Add(exChar);
						}
					}
					catch
					{
					}
				}

				// ProjectData is read after the loop so it holds the layout settings and every
				// registered character.
				ProjectData = projectFile.GetData();
			}
			finally
			{
				// This runs even when GetData throws.
				foreach (ProjectExChar exChar in oldReferences.Keys)
				{
					ExChar oldReference = oldReferences[exChar];
					if (oldReference == null)
					{
						exChar.ExCharReference = null;
					}
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Returns null when ProjectData is null; otherwise it returns an array, which may be
		/// empty.
		/// </summary>
		public ProjectExChar[] GetExChars(ProjectItemFinder projectFinder)
		{
			List<ProjectExChar> result = new List<ProjectExChar>();
			PathUtils pathUtil = PathUtility;

			byte[] projectData = ProjectData;
			IDictionary<string, byte[]> fileData = FileData;

			ProjectFile projectFile = null;
			if (projectData == null)
			{
				return null;
			}
			using (MemoryStream stream = new MemoryStream(projectData))
			{
				stream.Seek(0, System.IO.SeekOrigin.Begin);
				projectFile = ProjectFile.Create(stream);
			}


			foreach (ProjectFileExChar projectFileExChar in projectFile.ExChars)
			{
				ProjectExChar exChar = new ProjectExChar(projectFileExChar, projectFinder);
				ExChar reference;
				try
				{
					reference = null;
					// Every FileData key is scanned for each character, so the cost is characters
					// times entries.
					foreach (string exCharItemPath in fileData.Keys)
					{
						string itemPath = Path.GetDirectoryName(exCharItemPath);
						string itemExt = Path.GetExtension(exCharItemPath);
						// The extension comes from the target projectFinder, not from the project
						// the data was written in. Entries only match when both use the same
						// extension.
						string exCharExt = pathUtil.ExCharExtension(projectFinder.IsPresetTableProject);

						// The directory must equal the name exactly, with a case-sensitive
						// comparison; the extension is compared ignoring case. For the key
						// Path.Combine("Star", itemName), the directory is "Star".
						if (itemPath == exChar.Name && string.Compare(itemExt, exCharExt, StringComparison.OrdinalIgnoreCase) == 0)
						{
							byte[] compressedData = fileData[exCharItemPath];
							byte[] uncompressData;
							if (compressedData == null)
							{
								uncompressData = null;
							}
							else
							{
								uncompressData = UncompressDataFromZip(exCharItemPath, compressedData);
							}
							
							ExCharItem item;
							if (uncompressData == null)
							{
								item = null;
							}
							else
							{
								using (MemoryStream bitmapStream = new MemoryStream(uncompressData))
								{
									bitmapStream.Seek(0, SeekOrigin.Begin);
									item = new ExCharItem(bitmapStream, projectFinder);
								}
							}

							if (item != null)
							{
								// The ExChar is created only on the first readable item, so a
								// character with no matching entries keeps a null reference and is
								// dropped.
								if (reference == null)
								{
									reference = new ExChar(projectFinder);
								}
								reference.AddItem(item);
							}
						}
					}
				}
				catch
				{
					// Any failure discards the whole character, including items already read.
					reference = null;
				}

				if (reference != null)
				{
					exChar.RelativeDirectoryPath = string.Empty;
					exChar.ExCharReference = reference;

					result.Add(exChar);
				}
			}

			return result.ToArray();
		}
	}
}
