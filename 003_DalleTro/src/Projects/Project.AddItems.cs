using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Finder;

namespace DalleTro.Projects
{
	public partial class Project : ICloneable
	{
		public virtual ProjectGraphic CreateLoadGraphic(string fileName)
		{
			ProjectGraphic graphic;
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			if (inputDeviceInfo != null)
			{
				// The limit is checked only when a device is set; with no device any count is
				// allowed.
				if (inputDeviceInfo.FunctionInfo.GraphicEntryMax <= this.Graphics.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}
			string name = PathUtils.GetFileNameWithoutNumberAndExtension(fileName);
			// The bitmap is disposed when this block ends, so the graphic must take what it needs
			// from it inside the block.
			using (Bitmap bitmap = new Bitmap(fileName))
			{
				ProjectItemFinder itemFinder = new ProjectItemFinder(this);
				graphic = new ProjectGraphic(0, name, itemFinder, bitmap);
			}
			AddGraphic(graphic, false);
			// The in-memory reference is dropped only after a successful save, so later reads load
			// the image from the saved file.
			SaveGraphic(graphic, true);
			if (graphic.IsSaved)
			{
				graphic.GraphicReference = null;
			}
			return graphic;
		}

		public ProjectExChar CreateExChar(bool addToProject)
		{
			PrinterInfo prnInfo = this.PrinterInfo;
			if (prnInfo != null)
			{
				if (prnInfo.ExCharInfo.EntryMax <= this.ExChars.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}
			ProjectItemFinder itemFinder = new ProjectItemFinder(this);
			ProjectExChar exChar = new ProjectExChar(0, null, itemFinder);
			if (addToProject)
			{
				AddExChar(exChar, false);
			}
			else
			{
				PrepareToAddExChar(exChar, false);
			}
			return exChar;
		}

		public virtual ProjectExChar CreateLoadExChar(string[] fileNames)
		{
			string suffix;
			PrinterInfo prnInfo = this.PrinterInfo;
			if (prnInfo != null)
			{
				if (prnInfo.ExCharInfo.EntryMax <= this.ExChars.Count)
				{
					throw new ExceededMaximumNumberOfItemException();
				}
			}
			ProjectItemFinder itemFinder = new ProjectItemFinder(this);
			List<ExCharItem> charItems = new List<ExCharItem>();
			foreach (string fileName in fileNames)
			{
				charItems.Add(new ExCharItem(fileName, itemFinder, null));
			}
			
			// The size suffix comes from the first file only, and an empty array throws here. The
			// suffix is cut from the first file name so the character is named without it.
			if (charItems[0].Bitmap != null)
			{
				suffix = ExChar.GetFileNameSuffix(charItems[0].Bitmap.Size);
			}
			else
			{
				suffix = string.Empty;
			}

			{
				string name = Path.GetFileNameWithoutExtension(fileNames[0]);
				if (string.IsNullOrEmpty(suffix) == false)
				{
					if (name.EndsWith(suffix, StringComparison.Ordinal))
					{
						name = name.Substring(0, name.Length - suffix.Length);
					}
				}
				
				{
					// The character is added first so it gets its number and file name before the
					// items are attached and it is saved.
					ProjectExChar exChar = new ProjectExChar(0, name, itemFinder);
					AddExChar(exChar, false);
					foreach (ExCharItem item in charItems)
					{
						exChar.ExCharReference.AddItem(item);
					}
					SaveExChar(exChar, true);
					if (exChar.IsSaved)
					{
						exChar.ExCharReference = null;
					}
					return exChar;
				}
			}
		}

		public IList<ProjectInternal> CreateInternals()
		{
			if (mInternals == null)
			{
				mInternals = new List<ProjectInternal>();
			}
			return mInternals;
		}

		public IList<ProjectInternal> CreateLoadInternalDataFile(string[] fileNames, ProjectInternal rootInternal)
		{
			ProjectItemFinder itemFinder = new ProjectItemFinder(this);
			List<ProjectInternal> projectInternals = new List<ProjectInternal>();
			foreach (string fileName in fileNames)
			{
				ProjectInternal projectInternal = new ProjectInternal(fileName, itemFinder);
				// Each path is checked and adjusted before any file is added, so a bad name throws
				// before the project changes.
				projectInternal = CheckInternalPath(projectInternal, rootInternal);
								
				projectInternals.Add(projectInternal);
			}

			foreach (ProjectInternal projectInternal in projectInternals)
			{
				AddInternalDataFile(projectInternal, rootInternal);
				SaveInternalDataFile(projectInternal, rootInternal, false, false);
			}
			
			// Count is never below zero, so the list is returned even when it is empty.
			if (projectInternals == null || projectInternals.Count < 0)
				projectInternals = null;

			return projectInternals;
		}

		public ProjectInternal CreateLoadInternalDataFolder(string folderName, ProjectInternal rootInternal)
		{
			string defaultRelativeDirectoryPath;
			ProjectInternal folderInternal = null;

			if (rootInternal != null)
				defaultRelativeDirectoryPath = rootInternal.RelativePath;
			else
				defaultRelativeDirectoryPath = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);

			string path = Path.Combine(defaultRelativeDirectoryPath, folderName);
			// The folder path gets a " (n)" suffix when needed so it does not match another entry
			// under the same parent.
			path = GetNoDuplicatInternalPath(path, rootInternal, false);

			string relativePath;
			string relativeDirectoryPath;
			string internalName;

			// The name is checked only when the project has an archive.
			if (this.ProjectArchive != null)
			{
				relativePath = ProjectInternal.GetRelativePathWoProjectName(path);
				relativeDirectoryPath = Path.GetDirectoryName(relativePath);
				internalName = Path.GetFileNameWithoutExtension(relativePath);
				
				PropertyInputCheck.CheckInputInternalName(false, ProjectArchive.TemporaryDirectory,  ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName(), relativeDirectoryPath, internalName, PrinterInfo);
			}
			
			ProjectFileInternal fileInternal = new ProjectFileInternal(path, false);
			ProjectItemFinder itemFinder = new ProjectItemFinder(this);
			folderInternal = new ProjectInternal("", fileInternal, itemFinder, true);

            AddInternalDataFolder(folderInternal, rootInternal);
			
			return folderInternal;
		}
		
		public ProjectFirmware CreateLoadFirmware(string fileName)
		{
			string mainFilePath;
			InputDeviceInfo prnInfo = this.mSettings.InputDeviceInfo;
			if (prnInfo == null)
			{
				mainFilePath = string.Empty;
			}
			else
			{
				string directoryName=Path.GetFileName(prnInfo.FirmwareDirectory);
				mainFilePath = Path.Combine(directoryName, prnInfo.FirmwareMainFile);
			}
			var relativeDirectoryPath = ProjectFirmware.GetDefaultRelativeDirectoryPath(Name);
			var itemFinder = new ProjectItemFinder(this);
			ProjectFirmware value = ProjectFirmware.Load(fileName, mainFilePath, relativeDirectoryPath, itemFinder);
			mFirmware = value;
			mIsChanged= true;

			// A firmware load replaces any earlier firmware and saves the project at once.
			this.SaveProjectAndArchive();

			return value;
		}

		public void SetTemporaryExpandedParameterFile(TemporaryExpandedParameterFile value, bool saveProjectAndArchive)
		{
			if (mExpandedParameter != null)
			{
				// An existing parameter file is kept unless the new value is set and marked as
				// changed. Only then is the old one removed before loading the new one.
				if (value == null || value.IsChanged == false)
				{
					return;
				}
				mExpandedParameter.Remove();
			}
			if (value != null && string.IsNullOrEmpty(value.FileName) == false)
			{
				CreateLoadProjectExpandedParameter(value.FileName, saveProjectAndArchive);
			}
		}

		public ProjectExpandedParameter CreateLoadProjectExpandedParameter(string fileName, bool saveProjectAndArchive)
		{
			var itemFinder = new ProjectItemFinder(this);
			ProjectExpandedParameter expandedParameter = new ProjectExpandedParameter(fileName, itemFinder);
			mExpandedParameter = expandedParameter;
			mIsChanged = true;
			SaveExpandedParameter(mExpandedParameter, saveProjectAndArchive);
			return expandedParameter;
		}

		public ProjectTemplate CreateTemplateFromIssue(ProjectLayout layout)
		{
			ProjectTemplate template = new ProjectTemplate(layout);
			// The number is cleared and the file name set to null so the template gets a fresh
			// negative number and a new name.
			template.FileLayout.No = 0;
			template.SetFileName(null);
			AddTemplate(template);
			// The template is saved only when the project has a file path; its read-only flag is
			// copied after that save.
			if (string.IsNullOrEmpty(FilePath) == false)
			{
				SaveLayout(template, false);
				template.ReadOnly = layout.ReadOnly;
				SaveProjectAndArchive();
			}
			return template;
		}

		public void AddPresetLayout(ProjectPresetLayout presetLayout, bool canDuplicateName)
		{
			PrepareToAddPresetLayout(presetLayout, canDuplicateName);
			mPresetLayouts.Add(presetLayout);
			mIsChanged = true;
		}

		/// <summary>
		/// Prepares the specified preset layout to add to the project.
		/// </summary>
		public void PrepareToAddPresetLayout(ProjectPresetLayout presetLayout, bool canDuplicateName)
		{
			// Sets the name to the specified conversion name when the specified name is duplicated.
			if (canDuplicateName == false)
			{
				SetCopyName(presetLayout);
			}
			// Sets the number when it is not used.
			int no = presetLayout.No;
			string name = presetLayout.Name;
			if (no <= 0 || IsExistPresetLayoutNo(no))
			{
				int noMax;
				InputDeviceInfo inputDeviceInfo = mSettings.InputDeviceInfo;
				if (inputDeviceInfo == null)
				{
					noMax = int.MaxValue;
				}
				else
				{
					noMax = inputDeviceInfo.FormatInfo.PresetFormatNoMax;
				}
				// One above the highest number is tried first; the gap search runs only when that
				// is above the device limit. With no device there is no limit.
				no = GetMaxInUsePresetLayoutNo() + 1;
				if (no > noMax)
				{
					no = GetNotInUsePresetLayoutNo();
				}
				presetLayout.FileLayout.No = no;
			}
			// Sets the name when it is absent.
			if (name == null)
			{
				string numberName = no.ToString(System.Globalization.CultureInfo.InvariantCulture);
				name = ObjectStrings.PresetLayout + numberName;
			}
			// Sets the file name.
			string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, name);
			presetLayout.SetFileName(fileName);
		}

		public void AddCategory(ProjectCategory category, ProjectCategory parent)
		{
			if (category.Name == null)
			{
				// Sets the new category name when it is new.
				int categoryNo;
				List<ProjectCategory> parentCategories = new List<ProjectCategory>();
				if (parent == null)
				{
					// The first candidate is one above the number of siblings. The loop then walks
					// up until the full ancestor path plus this name is free.
					categoryNo = mCategories.Count + 1;
				}
				else
				{
					categoryNo = parent.SubCategories.Count + 1;
					IList<ProjectCategory> ancestors = parent.Ancestors;
					if (ancestors != null)
					{
						parentCategories.AddRange(ancestors);
					}
					parentCategories.Add(parent);
				}
				// The name array holds the names from the root down, and the new name is last.
				string[] categoryNames = new string[parentCategories.Count + 1];
				for (int index = 0; index < parentCategories.Count; index++)
				{
					categoryNames[index] = parentCategories[index].Name;
				}
				string numberName = categoryNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
				categoryNames[categoryNames.Length - 1] = ObjectStrings.Category + numberName;
				while (GetCategory(categoryNames) != null)
				{
					categoryNo++;
					numberName = categoryNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
					categoryNames[categoryNames.Length - 1] = ObjectStrings.Category + numberName;
				}
				category.SetFileName(categoryNames[categoryNames.Length - 1]);
			}
			else
			{
				// Sets the conversion name when the name is duplicated and it is old.
				IList<ProjectCategory> categories;
				if (parent == null)
				{
					categories = mCategories;
				}
				else
				{
					categories = parent.SubCategories;
				}
				ProjectItemFinder itemFinder = new ProjectItemFinder(this);
				ProjectCategory.SetCopyName(category, categories, itemFinder);
			}
			// It is added finally.
			if (parent == null)
			{
				mCategories.Add(category);
				mIsChanged = true;
			}
			else
			{
				parent.AddSubCategory(category);
			}
		}

		public void AddGroup(ProjectGroup group)
		{
			group.SetDelegateAll();
			string objName;
			// When categories are supported, groups take the folder name, otherwise the group
			// name.
			if (this.IsCategorySupported)
			{
				objName = ObjectStrings.Folder;
			}
			else
			{
				objName = ObjectStrings.Group;
			}
			if (group.Name == null)
			{
				// Sets the new group name when it is new.
				int groupNo = mGroups.Count + 1;
				string numberName = groupNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
				string groupName = objName + numberName;
				while (GetGroup(groupName) != null)
				{
					groupNo++;
					numberName = groupNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
					groupName = objName + numberName;
				}
				group.SetFileName(groupName);
			}
			else
			{
				// Sets the conversion name when the name is duplicated and it is old.
				SetCopyName(group);
			}
			// It is added finally.
			mGroups.Add(group);
			mIsChanged = true;
		}

		public void AddTemplate(ProjectTemplate template)
		{
			// Gets the layout number that is not used.
			int layoutNo = GetNotInUseTemplateLayoutNo();
			// Sets the number when it is not used.
			template.FileLayout.No = layoutNo;
			// Sets the name when it is absent.
			if (template.Name == null)
			{
				// Sets the new template name when it is new.
				int templateNo = Templates.Count + 1;
				string numberName = templateNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
				string templateName = ObjectStrings.Template + numberName;
				// The clash test looks for a group with this name because each template is wrapped
				// in a group of the same name below.
				while (GetGroup(templateName) != null)
				{
					templateNo++;
					numberName = templateNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
					templateName = ObjectStrings.Template + numberName;
				}
				template.SetFileName(templateName);
			}
			ProjectItemFinder itemFinder = new ProjectItemFinder(this);
			// The wrapper group is named after the template, so the template name must be set
			// first.
			ProjectGroup group = new ProjectGroup(template.Name, itemFinder);
			// It is added finally.
			group.SetTemplate(template);
			AddGroup(group);
		}

		public void AddLayout(ProjectLayout layout, ProjectGroup group)
		{
			int noMax;
			// Gets the maximum number.
            InputDeviceInfo inputDeviceInfo = InputDeviceInfo;

			if (inputDeviceInfo == null)
			{
				// A limit of zero means no limit; every check below tests noMax > 0 first.
				noMax = 0;
			}
			else
			{
				noMax = inputDeviceInfo.FormatInfo.PrintFormatNoMax;
			}
			// Sets the number when it is not used.
			int no = layout.No;
			string name = layout.Name;
			// This walks a fallback chain: one above the group's highest number, a free number in
			// the group, one above the project's highest number, and last a free number in the
			// project. Each step is tried only when the one before is above the limit or already
			// used anywhere in the project.
			if (no <= 0 || IsExistLayoutNo(no))
			{
				no = group.GetMaxInUseLayoutNo() + 1;
				if ((noMax > 0 && no > noMax) || IsExistLayoutNo(no))
				{
					no = group.GetNotInUseLayoutNo();
					if ((noMax > 0 && no > noMax) || IsExistLayoutNo(no))
					{
						no = GetMaxInUseLayoutNo() + 1;
						if ((noMax > 0 && no > noMax) || IsExistLayoutNo(no))
						{
							no = GetNotInUseLayoutNo(null);
						}
					}
				}
				
				layout.FileLayout.No = no;
			}

            // Sets the name when it is absent.
			if (name == null)
			{
				string numberName = no.ToString(System.Globalization.CultureInfo.InvariantCulture);
				name = ObjectStrings.Layout + numberName;
			}
			// Sets the file name.
			string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, name);
			layout.SetFileName(fileName);
			// Sets the group.
			group.AddLayout(layout, false);
		}

		public void AddTable(ProjectTable table, bool canDuplicateName)
		{
			PrepareToAddTable(table, canDuplicateName);
			mTables.Add(table);
			mIsChanged = true;
		}

		/// <summary>
		/// Prepares the specified user table to add to the project.
		/// </summary>
		public void PrepareToAddTable(ProjectTable table, bool canDuplicateName)
		{
			// Sets the name to the conversion name when the specified name is duplicated.
			if (canDuplicateName == false)
			{
				SetCopyName(table);
			}
			// Gets the printer information.
			InputDeviceInfo prnInfo = InputDeviceInfo;
			
			// Sets the number when it is not used.
			int no = table.No;
			string name = table.Name;
			switch (table.TableType)
			{
				case TableTypes.Entry:
					if (no <= 0 || IsExistTableNo(no))
					{
						// A new entry table first tries number 101, and only searches for a free
						// number when 101 is above the device's entry limit or already used.
						no = 101;
						if (prnInfo != null)
						{
							int noMax = prnInfo.TableInfo.EntryMax;
							if (no > noMax)
							{
								no = GetNotInUseTableNo();
							}
						}
						if (IsExistTableNo(no))
						{
							no = GetNotInUseTableNo();
						}
						table.FileTable.No = no;
					}
					break;
				case TableTypes.User:
					if (prnInfo != null)
					{
						bool supported = false;
						// A user table is allowed only when its number equals the first column
						// number of one of the device's user tables.
						foreach (InputDeviceUserTableInfo info in prnInfo.TableInfo.UserTables)
						{
							IList<InputDeviceTableColumnInfo> columns = info.TableColumns;
							if (columns.Count > 0)
							{
								int noMax = columns[0].No;
								if (noMax == no)
								{
									supported = true;
									break;
								}
							}
						}
						if (supported == false)
						{
							throw new NotSupportedFormatException(ErrorMessage.NotSupportedTable);
						}
					}
					// User and graphic tables keep the number they were given, so a table already
					// using it is an error rather than being renumbered.
					ProjectTable oldTable = GetTable(no);
					if (oldTable != null)
					{
						throw new ExceededMaximumNumberOfItemException(ErrorMessage.UserTableAlreadyExists);
					}
					break;
				case TableTypes.Graphic:
					if (prnInfo != null)
					{
						bool supported = false;
						foreach (InputDeviceGraphicTableInfo info in prnInfo.TableInfo.GraphicTables)
						{
							if(info.No== no)
							{
								supported = true;
								break;
							}
						}
						if (supported == false)
						{
							throw new NotSupportedFormatException(ErrorMessage.NotSupportedTable);
						}
					}
					ProjectTable oldTable1 = GetTable(no);
					if (oldTable1 != null)
					{
						throw new ExceededMaximumNumberOfItemException(ErrorMessage.GraphicTableAlreadyExists);
					}
					break;
				default:
					throw new NotSupportedException();
			}
			// Sets the name when it is absent.
			if (name == null)
			{
				string numberName = no.ToString(System.Globalization.CultureInfo.InvariantCulture);
				// Entry tables get the kanji table name in that tool; all others get the plain
				// table name.
				if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner && table.TableType == TableTypes.Entry)
				{
					name = ObjectStrings.KanjiTable + numberName;
				}
				else
				{
					name = ObjectStrings.Table + numberName;
				}
			}
			// Sets the file name.
			string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, name);
			table.SetFileName(fileName);
		}

		public void AddGraphic(ProjectGraphic graphic, bool canDuplicateName)
		{
			PrepareToAddGraphic(graphic, canDuplicateName);
			mGraphics.Add(graphic);
			mIsChanged = true;
		}

		/// <summary>
		/// Prepares the specified user graphic to add to the project.
		/// </summary>
		public void PrepareToAddGraphic(ProjectGraphic graphic, bool canDuplicateName)
		{
			// Sets the name to the conversion name when the specified name is duplicated.
			if (canDuplicateName == false)
			{
				SetCopyName(graphic);
			}
			// Sets the number when it is not used.
			int no = graphic.No;
			string name = graphic.Name;
			if (no <= 0 || IsExistGraphicNo(no))
			{
				no = GetMaxInUseGraphicNo() + 1;
				// The device limit applies only when a device is set.
				InputDeviceInfo inputDeviceInfo = mSettings.InputDeviceInfo;
				if (inputDeviceInfo != null && no > inputDeviceInfo.FunctionInfo.GraphicEntryMax)
				{
					no = GetNotInUseGraphicNo();
				}
				graphic.FileGraphic.No = no;
			}
			// Sets the name when it is absent.
			if (name == null)
			{
				string numberName = no.ToString(System.Globalization.CultureInfo.InvariantCulture);
				name = ObjectStrings.Graphic + numberName;
			}
			// Sets the file name.
			string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, name);
			graphic.SetFileName(fileName);
		}

		public void AddExChar(ProjectExChar exChar, bool canDuplicateName)
		{
			PrepareToAddExChar(exChar, canDuplicateName);
			mExChars.Add(exChar);
			mIsChanged = true;
		}

		/// <summary>
		/// Prepares the specified expanded character to add to the project.
		/// </summary>
		public void PrepareToAddExChar(ProjectExChar exChar, bool canDuplicateName)
		{
			// Sets the name to the conversion name when the specified name is duplicated.
			if (canDuplicateName == false)
			{
				SetCopyName(exChar);
			}
			// Sets the number when it is not used.
			int no = exChar.No;
			string name = exChar.Name;
			if (no <= 0 || IsExistExCharNo(no))
			{
				no = GetMaxInUseExCharNo() + 1;
				// The printer limit applies only when a printer is set.
				PrinterInfo prnInfo = mSettings.PrinterInfo;
				if (prnInfo != null && no > prnInfo.ExCharInfo.EntryMax)
				{
					no = GetNotInUseExCharNo();
				}
				exChar.FileExChar.No = no;
			}
			// Sets the name when it is absent.
			if (name == null)
			{
				string numberName = no.ToString(System.Globalization.CultureInfo.InvariantCulture);
				name = ObjectStrings.ExChar + numberName;
			}
			// Sets the file name.
			string fileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "#{0:D4}_{1}", no, name);
			exChar.SetFileName(fileName);
		}

		/// <summary>
		/// Adds the specified project internal data file to the project.
		/// </summary>
		/// <param name="projectInternal">The project internal to be added.</param>
		public void AddInternalDataFile(ProjectInternal projectInternal, ProjectInternal rootInternal)
		{
			if (rootInternal != null)
			{
				rootInternal.SubInternals.Add(projectInternal);
				projectInternal.Parent = rootInternal;
			}
			else
			{
				if (mInternals == null)
				{
					mInternals = new List<ProjectInternal>();
				}
				mInternals.Add(projectInternal);
				projectInternal.Parent = null;
			}
			mIsChanged = true;
		}
		
		/// <summary>
		/// Adds the specified project internal data folder to the project.
		/// </summary>
		/// <param name="projectInternal">The project internal to be added.</param>
		public void AddInternalDataFolder(ProjectInternal projectInternal, ProjectInternal rootInternal)
		{
			if (rootInternal != null)
			{
				rootInternal.SubInternals.Add(projectInternal);
				projectInternal.Parent = rootInternal;
			}
			else
			{
				if (mInternals == null)
				{
					mInternals = new List<ProjectInternal>();
				}
				mInternals.Add(projectInternal);
				projectInternal.Parent = null;
			}
			mIsChanged = true;
		}

		/// <summary>
		/// Gets the preset layout number that is not used in the project.
		/// </summary>
		public int GetNotInUsePresetLayoutNo()
		{
			int notInUseNo;
			// A copy is sorted so the project's own order is left as is. The sort relies on the
			// items comparing by number.
			List<ProjectPresetLayout> presetLayouts = new List<ProjectPresetLayout>(mPresetLayouts);
			presetLayouts.Sort();
			if (presetLayouts.Count <= 0)
			{
				notInUseNo = 1;
			}
			else
			{
				// The default is one above the highest number. The loop below replaces it with the
				// first gap in the sorted list. For example, numbers 1, 2, 4 give 3, and 1, 2, 3
				// give 4.
				notInUseNo = presetLayouts[presetLayouts.Count - 1].No + 1;
				bool flag = true;
				for (int index = 1; index < presetLayouts.Count && flag != false; index++)
				{
					if ((presetLayouts[index].No - presetLayouts[index - 1].No) != 1)
					{
						notInUseNo = presetLayouts[index - 1].No + 1;
						flag = false;
					}
				}
				// It checks whether it is less than it can specify.
				InputDeviceInfo prnInfo = mSettings.InputDeviceInfo;
				if (prnInfo != null)
				{
					int noMax = prnInfo.FormatInfo.PresetFormatNoMax;
					// Past the limit this wraps to 1 only while there are fewer items than the
					// limit. The result 1 is not checked against numbers in use.
					if (notInUseNo > noMax && presetLayouts.Count < noMax)
					{
						notInUseNo = 1;
					}
				}
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets the maximum number of the preset layout numbers in the project.
		/// </summary>
		protected int GetMaxInUsePresetLayoutNo()
		{
			int maxNo = 0;
			foreach (ProjectPresetLayout presetLayout in mPresetLayouts)
			{
				maxNo = Math.Max(maxNo, presetLayout.No);
			}
			return maxNo;
		}

		/// <summary>
		/// Gets the layout number that is not used in the project.
		/// </summary>
		/// <param name="additionalLayout">The additional layouts.</param>
		public int GetNotInUseLayoutNo(IList<ProjectLayout> additionalLayout)
		{
			int notInUseNo;
			List<ProjectLayout> layouts = new List<ProjectLayout>();
			foreach (ProjectGroup group in mGroups)
			{
				layouts.AddRange(group.Layouts);
			}
			if (additionalLayout != null)
			{
				layouts.AddRange(additionalLayout);
			}
			layouts.Sort();
			if (layouts.Count <= 0)
			{
				notInUseNo = 1;
			}
			else
			{
				// The additional layouts count as taken, so a caller can reserve numbers for
				// layouts that are not yet in any group.
				notInUseNo = layouts[layouts.Count - 1].No + 1;
				bool flag = true;
				for (int index = 1; index < layouts.Count && flag != false; index++)
				{
					if ((layouts[index].No - layouts[index - 1].No) != 1)
					{
						notInUseNo = layouts[index - 1].No + 1;
						flag = false;
					}
				}
				// It checks whether it is less than it can specify.
				InputDeviceInfo prnInfo = mSettings.InputDeviceInfo;
				if (prnInfo != null)
				{
					int noMax = prnInfo.FormatInfo.PrintFormatNoMax;
					if (notInUseNo > noMax && layouts.Count < noMax)
					{
						notInUseNo = 1;
					}
				}
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets whether the preset layout number exists in the project.
		/// </summary>
		/// <param name="layoutNo">The layout number.</param>
		public bool IsExistPresetLayoutNo(int layoutNo)
		{
			bool exist = false;
			foreach (ProjectPresetLayout presetLayout in mPresetLayouts)
			{
				if (layoutNo == presetLayout.No)
				{
					exist = true;
					break;
				}
			}
			return exist;
		}

		/// <summary>
		/// Gets the template layout number that is not used in the project.
		/// </summary>
		public int GetNotInUseTemplateLayoutNo()
		{
			// Templates take negative layout numbers counting down from -1, so they never clash
			// with positive layout numbers. For example, with -1 and -2 in use this returns -3.
			int notInUseNo = -1;
			while (IsExistLayoutNo(notInUseNo))
			{
				notInUseNo--;
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets the maximum number of the layout numbers in the project.
		/// </summary>
		protected int GetMaxInUseLayoutNo()
		{
			int maxNo = 0;
			foreach (ProjectGroup group in mGroups)
			{
				foreach (ProjectLayout layout in group.Layouts)
				{
					maxNo = Math.Max(maxNo, layout.No);
				}
			}
			return maxNo;
		}

		/// <summary>
		/// Gets whether the layout number exists in the project.
		/// </summary>
		/// <param name="layoutNo">The layout number.</param>
		public bool IsExistLayoutNo(int layoutNo)
		{
			bool exist = false;
			foreach (ProjectGroup group in mGroups)
			{
				if (exist == false)
				{
					ProjectTemplate template = group.Template;
					if (template != null)
					{
						if (layoutNo == template.No)
						{
							exist = true;
							break;
						}
					}
				}
				if (exist == false)
				{
					foreach (ProjectLayout layout in group.Layouts)
					{
						if (layoutNo == layout.No)
						{
							exist = true;
							break;
						}
					}
				}
			}
			return exist;
		}

		/// <summary>
		/// Gets the table number that is not used in the project.
		/// </summary>
		public int GetNotInUseTableNo()
		{
			int notInUseNo;
			List<ProjectTable> tables = new List<ProjectTable>(mTables);
			tables.Sort();
			if (tables.Count <= 0)
			{
				notInUseNo = 1;
			}
			else
			{
				notInUseNo = tables[tables.Count - 1].No + 1;
				// Table numbers above 100 form a separate range; once the highest number is past
				// 100, only gaps after a table above 100 are taken, so the low range is never
				// refilled from here.
				if (notInUseNo > 100)
				{
					bool flag = true;
					for (int index = 1; index < tables.Count && flag != false; index++)
					{
						if ((tables[index].No - tables[index - 1].No) != 1 && tables[index - 1].No > 100)
						{
							notInUseNo = tables[index - 1].No + 1;
							flag = false;
						}
					}
				}
				else
				{
					bool flag = true;

                    for (int index = 1; (index < tables.Count) && (flag != false); index++)
					{
						if ((tables[index].No - tables[index - 1].No) != 1)
						{
							notInUseNo = tables[index - 1].No + 1;
							flag = false;
						}
					}
					// It checks whether it is less than it can specify.
					InputDeviceInfo prnInfo = mSettings.InputDeviceInfo;
					if (prnInfo != null)
					{
						int noMax = prnInfo.TableInfo.EntryMax;
						if (notInUseNo > noMax && tables.Count < noMax)
						{
							notInUseNo = 1;
						}
					}
					// Number 11 is never handed out from the low range; it is moved up by 100. For
					// example, tables 1..10 give 11, which becomes 111.
					if (notInUseNo == 11)
					{
						notInUseNo += 100;
					}
					
				}
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets the maximum number of the table numbers in the project.
		/// </summary>
		public int GetMaxInUseTableNo()
		{
			int maxNo = 0;
			foreach (ProjectTable table in mTables)
			{
				maxNo = Math.Max(maxNo, table.No);
			}
			return maxNo;
		}

		/// <summary>
		/// Gets whether the table number exists in the project.
		/// </summary>
		/// <param name="tableNo">The table number.</param>
		public bool IsExistTableNo(int tableNo)
		{
			bool exist = false;
			foreach (ProjectTable table in mTables)
			{
				if (tableNo == table.No)
				{
					exist = true;
					break;
				}
			}
			return exist;
		}

		/// <summary>
		/// Gets the graphic number that is not used in the project.
		/// </summary>
		public int GetNotInUseGraphicNo()
		{
			int notInUseNo;
			List<ProjectGraphic> undefinedGraphics = new List<ProjectGraphic>(mGraphics);
			undefinedGraphics.Sort();
			if (undefinedGraphics.Count <= 0)
			{
				notInUseNo = 1;
			}
			else
			{
				notInUseNo = undefinedGraphics[undefinedGraphics.Count - 1].No + 1;
				bool flag = true;
				for (int index = 1; index < undefinedGraphics.Count && flag != false; index++)
				{
					if ((undefinedGraphics[index].No - undefinedGraphics[index - 1].No) != 1)
					{
						notInUseNo = undefinedGraphics[index - 1].No + 1;
						flag = false;
					}
				}
				// It checks whether it is less than it can specify.
				InputDeviceInfo prnInfo = mSettings.InputDeviceInfo;
				if (prnInfo != null)
				{
					int noMax = prnInfo.FunctionInfo.GraphicEntryMax;
					if (notInUseNo > noMax && undefinedGraphics.Count < noMax)
					{
						notInUseNo = 1;
					}
				}
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets the maximum number of the graphic numbers.
		/// </summary>
		public int GetMaxInUseGraphicNo()
		{
			int maxNo = 0;
			foreach (ProjectGraphic graphic in mGraphics)
			{
				maxNo = Math.Max(maxNo, graphic.No);
			}
			return maxNo;
		}

		/// <summary>
		/// Gets whether the graphic number exists in the project.
		/// </summary>
		/// <param name="graphicNo">The graphic number.</param>
		public bool IsExistGraphicNo(int graphicNo)
		{
			bool exist = false;
			foreach (ProjectGraphic graphic in mGraphics)
			{
				if (graphicNo == graphic.No)
				{
					exist = true;
					break;
				}
			}
			return exist;
		}

		/// <summary>
		/// Gets the additional chart number that is not used in the project.
		/// </summary>
		public int GetNotInUseExCharNo()
		{
			int notInUseNo;
			List<ProjectExChar> undefinedGraphics = new List<ProjectExChar>(mExChars);
			undefinedGraphics.Sort();
			if (undefinedGraphics.Count <= 0)
			{
				notInUseNo = 1;
			}
			else
			{
				notInUseNo = undefinedGraphics[undefinedGraphics.Count - 1].No + 1;
				bool flag = true;
				for (int index = 1; index < undefinedGraphics.Count && flag != false; index++)
				{
					if ((undefinedGraphics[index].No - undefinedGraphics[index - 1].No) != 1)
					{
						notInUseNo = undefinedGraphics[index - 1].No + 1;
						flag = false;
					}
				}
				// It checks whether it is less than it can specify.
				PrinterInfo prnInfo = mSettings.PrinterInfo;
				if (prnInfo != null)
				{
					int noMax = prnInfo.ExCharInfo.EntryMax;
					if (notInUseNo > noMax && undefinedGraphics.Count < noMax)
					{
						notInUseNo = 1;
					}
				}
			}
			return notInUseNo;
		}

		/// <summary>
		/// Gets the maximum number of the additional chart numbers.
		/// </summary>
		public int GetMaxInUseExCharNo()
		{
			int maxNo = 0;
			foreach (ProjectExChar graphic in mExChars)
			{
				maxNo = Math.Max(maxNo, graphic.No);
			}
			return maxNo;
		}

		/// <summary>
		/// Gets whether the additional chart number exists in the project.
		/// </summary>
		/// <param name="exCharNo">The additional chart number.</param>
		public bool IsExistExCharNo(int exCharNo)
		{
			bool exist = false;
			foreach (ProjectExChar graphic in mExChars)
			{
				if (exCharNo == graphic.No)
				{
					exist = true;
					break;
				}
			}
			return exist;
		}
		
		
		/// <summary>
		/// Gets the duplicated name for path.
		/// </summary>
		public string GetNoDuplicatInternalPath(string path, ProjectInternal rootInternal, bool isFile)
		{
			string	noDuplicatPath = string.Empty;
			string	newPath;
			string	ext;
			
			try
			{
				if (isFile == true)
				{
					newPath = Path.GetDirectoryName(path);
					newPath = Path.Combine(newPath, Path.GetFileNameWithoutExtension(path));					
					ext = Path.GetExtension(path);
				}
				else
				{
					newPath = path;
					ext = string.Empty;
				}
				
				for (int num = 0; num < int.MaxValue; num++)
				{
					if (num == 0)
					{
						noDuplicatPath = newPath + ext;
					}
					else
					{
						// The first candidate is the bare path, then " (1)", " (2)" and so on go
						// before the extension.
						noDuplicatPath = newPath + " (" + num + ")" + ext; 
					}
					if (IsExistInternalPath(noDuplicatPath, rootInternal) == false )
					{
						break;
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			return noDuplicatPath;
		}
		
		/// <summary>
		/// Checks whether exists internal name in project.
		/// </summary>
		public bool IsExistInternalPath(string path, ProjectInternal rootInternal)
		{
			bool	isExist = false;
			
			try
			{
				List<ProjectInternal> projectInternalCollection;
										
				if (rootInternal != null)
				{
					// The check only looks at the direct children of the given parent, or at the
					// top level when it is null.
					projectInternalCollection = new List<ProjectInternal>(rootInternal.SubInternals);
				}
				else
				{
					projectInternalCollection = mInternals;
				}
				
				if (projectInternalCollection != null)
				{
					foreach(ProjectInternal projectInternal in projectInternalCollection)
					{
						// Names are compared ignoring case, as Windows file names are.
						if (projectInternal.RelativePath.Equals(path, StringComparison.CurrentCultureIgnoreCase) == true)
						{
							isExist = true;
							break;
						}
						else if (projectInternal.substringDefaultRelativeDirectoryPath(Name).Equals(path, StringComparison.CurrentCultureIgnoreCase) == true)
						{
							isExist = true;
							break;
						}
					}	
				}
			}						
			catch
			{
				isExist = false;
			}
			return isExist;
		}
		
		/// <summary>
		/// Checks input folder name of internal.
		/// </summary>
		public void CheckInputInternalName(string path, ProjectInternal rootInternal)
		{
			CheckInputInternalName(path, null, rootInternal);
		}

		/// <summary>
		/// Checks input folder name of internal.
		/// </summary>
		public void CheckInputInternalName(string path, ProjectInternal sourceInternal, ProjectInternal rootInternal)
		{
			string	defaultRelativeDirectoryPath;
			string	targetPath;
			string	relativeTargetPath;
			string	relativeDirectoryPath;
			string	internalName;
			
			try
			{
				if (string.IsNullOrEmpty(path) == false)
				{
					if (rootInternal != null)
					{
						defaultRelativeDirectoryPath = rootInternal.RelativePath;
					}
					else
					{
						defaultRelativeDirectoryPath = ProjectInternal.GetDefaultRelativeDirectoryPath(Name);
					}
					
					targetPath = Path.Combine(defaultRelativeDirectoryPath, Path.GetFileName(path));
					relativeTargetPath = ProjectInternal.GetRelativePathWoProjectName(targetPath);
					relativeDirectoryPath = Path.GetDirectoryName(relativeTargetPath);
					internalName = Path.GetFileName(relativeTargetPath);
					
					// This validation needs the project archive; it is used with no null check.
					PropertyInputCheck.CheckInputInternalName(true, ProjectArchive.TemporaryDirectory,  ProjectInternal.GetDefaultRelativeDirectoryPathWoProjectName(), relativeDirectoryPath, internalName, PrinterInfo);

					ProjectFileInternal projectFileInternal = new ProjectFileInternal(targetPath);
					ProjectInternal projectInternal = new ProjectInternal(projectFileInternal, new ProjectItemFinder(this), false);
					
					if (sourceInternal != null)
					{
						foreach(ProjectInternal internalChild in sourceInternal.SubInternals)
						{
							// Child names are checked again under the new path, so a rename that
							// would make a child path too long is caught.
							CheckInputInternalName(internalChild, projectInternal);
						}
					}
				}
			}
			catch (ArgumentException argumentException)
			{
				throw argumentException;
			}
			catch
			{
				string exceptionMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedInternalNameMaximumDigitsError, PropertyInputCheck.MAXLENGTH_INTERNALNAME);
				throw new ArgumentException(exceptionMessage);
			}
		}
	}
}
