/*
 * Tests that build projects in memory, save them with SaveAllAs as either a folder project or a
 * single archive, close them, reopen them with Project.Open and check what came back. The private
 * helpers form that path: NewProjectWithLayout builds one group, one layout and one text item and
 * hands out the item's name, SaveAs picks the extension and fails on any save message, and Open
 * reopens with default user configurations. The remaining tests drive the clipboard data classes,
 * the layout file reader and ProjectArchive directly.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using DalleTro;
using DalleTro.ClipboardData;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Projects;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Project and layout files: saving a project as a folder and as the single-file archive and
	/// opening it again, the read-only flag the archive keeps, graphics, ex-chars and the preset table
	/// read back, clipboard copies, and the reading of old and damaged layout files.
	/// </summary>
	public class ProjectFileTests
	{
		/// <summary>A new project on the shipped device holding one group with one layout and a text item.</summary>
		private static Project NewProjectWithLayout(out string itemName)
		{
			Project project = TestProjects.NewProject();
			ProjectGroup group = project.CreateGroup();
			ProjectLayout layout = project.CreateLayout(group);
			LayoutItemText text = layout.GetLayout().CreateText(new Rectangle(10, 10, 120, 40), RotationTypes.Rotation0, false, false, 0);
			// The name is handed out because a reopened or pasted project holds new item objects,
			// so tests find the item by name rather than by reference.
			itemName = text.Name;
			return project;
		}

		private static string SaveAs(Project project, bool archive)
		{
			PathUtils paths = PathUtils.Default;
			// The extension alone decides which form SaveAllAs writes: the folder form leaves a
			// data folder beside the file, the archive does not.
			string extension = archive ? paths.ProjectArchiveExtension(false) : paths.ProjectExtension(false);
			// The file name "Labels" must match the name passed to GetProjectFolderName in
			// SavedProjectOpensWithItsLayoutAndItems.
			string path = Path.Combine(TestProjects.NewFolder("project"), "Labels" + extension);
			OperationMessageCollection messages = project.SaveAllAs(path, false, null);
			// An empty message collection is the success condition, so a failed save stops here
			// instead of in later asserts.
			Assert.Empty(messages);
			return path;
		}

		private static Project Open(string path)
		{
			return Project.Open(path, new Project.UserConfigurations(), null);
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SavedProjectOpensWithItsLayoutAndItems(bool archive)
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			string path = SaveAs(project, archive);
			project.Close();
			// The folder form leaves the project file beside its data folder; the archive is one file.
			Assert.Equal(!archive, Directory.Exists(Path.Combine(Path.GetDirectoryName(path), Project.GetProjectFolderName("Labels"))));

			Project opened = Open(path);
			try
			{
				// After opening, only the archive form reports a non-empty ArchivePath.
				Assert.Equal(archive, !string.IsNullOrEmpty(opened.ProjectArchive.ArchivePath));
				Assert.False(opened.IsBelongingToOtherApp);
				// The nested Single calls require exactly one group holding exactly one layout, as
				// NewProjectWithLayout built.
				ProjectLayout layout = Assert.Single(Assert.Single(opened.Groups).Layouts);
				Assert.Contains(layout.GetLayout().UserItems, item => item is LayoutItemText && item.Name == itemName);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void ReadOnlyFlagOfALayoutIsKeptInTheArchive()
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			string path = SaveAs(project, true);
			project.Close();

			Project opened = Open(path);
			ProjectLayout layout = opened.Groups[0].Layouts[0];
			Assert.False(layout.ReadOnly);
			// No SaveAllAs follows, yet the reopen expects the flag, so setting it or closing must
			// write it into the archive.
			layout.ReadOnly = true;
			opened.Close();

			Project reopened = Open(path);
			try
			{
				ProjectLayout reopenedLayout = reopened.Groups[0].Layouts[0];
				Assert.True(reopenedLayout.ReadOnly);
				// A read-only layout also reports IsEnabledName as false.
				Assert.False(reopenedLayout.IsEnabledName);
			}
			finally
			{
				reopened.Close();
			}
		}

		[Fact]
		public void ImportedGraphicIsSavedWithTheProject()
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			string bitmapPath = Path.Combine(TestProjects.NewFolder("project"), "#0003_Logo.bmp");
			using (Bitmap bitmap = new Bitmap(24, 16))
			{
				bitmap.Save(bitmapPath, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			// The graphic is named "Logo" from the file name without its prefix, while its number
			// is 1, not the 3 in that prefix.
			ProjectGraphic graphic = project.CreateLoadGraphic(bitmapPath);
			Assert.Equal("Logo", graphic.Name);
			Assert.Equal(1, graphic.No);
			string path = SaveAs(project, true);
			project.Close();

			Project opened = Open(path);
			try
			{
				ProjectGraphic openedGraphic = Assert.Single(opened.Graphics);
				// ToString gives the number in brackets, then the name.
				Assert.Equal("[1] Logo", openedGraphic.ToString());
				// Same instance: the finder returns the graphic held in the opened project, not a
				// copy.
				Assert.Same(openedGraphic, new ProjectItemFinder(opened).GetProjectGraphic(1));
				Assert.Equal(new Size(24, 16), openedGraphic.GetGraphic().Bitmap.Size);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void ExCharSavedWithTheProjectOpensOnce()
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			// One ex-char of 24 by 24 is added; after reopening, exactly one item must exist, so
			// loading adds nothing twice.
			project.CreateExChar(true).GetExChar().CreateExChar(new Size(24, 24));
			string path = SaveAs(project, true);
			project.Close();

			Project opened = Open(path);
			try
			{
				Assert.Single(Assert.Single(opened.ExChars).GetExChar().Items);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void PresetTableProjectOpensWithTheRowsOfItsTable()
		{
			// The second argument makes a preset-table project, so PresetTable is available.
			Project project = TestProjects.NewProject(null, true);
			ProjectPresetLayout layout = project.CreatePresetLayout();
			PresetTable table = project.PresetTable.GetPresetTable();
			DataRow row = table.Data.NewRow();
			// Columns are addressed by their definition Name; the layout number points the row at
			// the preset layout just created.
			row[table.GetDefinition(PresetTableDefinitionTypes.PresetNo).Name] = 1;
			row[table.GetDefinition(PresetTableDefinitionTypes.PresetName).Name] = "Apple";
			row[table.GetDefinition(PresetTableDefinitionTypes.LayoutNo).Name] = layout.No;
			table.Data.Rows.Add(row);
			string path = SaveAs(project, true);
			project.Close();

			Project opened = Open(path);
			try
			{
				DataRow openedRow = Assert.Single(opened.PresetTable.GetPresetTable().Data.Select());
				// The column name comes from the closed project's table, which relies on both
				// tables using the same definition names.
				Assert.Equal("Apple", openedRow[table.GetDefinition(PresetTableDefinitionTypes.PresetName).Name]);
			}
			finally
			{
				opened.Close();
			}
		}

		[Fact]
		public void CopiedLayoutPastesWithItsItems()
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			ProjectGroup group = project.Groups[0];
			ProjectLayoutData data = new ProjectLayoutData();
			// SetLayouts must return exactly one entry for the one layout copied.
			Assert.Single(data.SetLayouts(new ProjectLayout[] { group.Layouts[0] }, project.LayoutSettings, project.ProjectArchive));

			ProjectLayout pasted = Assert.Single(data.GetLayouts(new ProjectItemFinder(project)));
			project.PasteLayout(pasted, group);
			Assert.Equal(2, group.Layouts.Count);
			// The pasted layout gets a number different from the original.
			Assert.NotEqual(group.Layouts[0].No, pasted.No);
			Assert.Contains(pasted.GetLayout().UserItems, item => item.Name == itemName);
			project.Close();
		}

		[Fact]
		public void CopiedGroupPastesWithItsLayoutAndItems()
		{
			string itemName;
			Project project = NewProjectWithLayout(out itemName);
			ProjectGroupData data = new ProjectGroupData();
			Assert.Single(data.SetGroups(new ProjectGroup[] { project.Groups[0] }, project.LayoutSettings, project.ProjectArchive));

			// Pasted the way the main window pastes a group without a template: an empty group, then its layouts.
			ProjectGroup copied = Assert.Single(data.GetGroups(new ProjectItemFinder(project)));
			ProjectGroup target = new ProjectGroup(copied.Name, null);
			project.PasteGroup(target);
			// The group is pasted before its layout so the layout has a group in the project to go
			// into.
			project.PasteLayout(Assert.Single(copied.Layouts), target);
			Assert.Equal(2, project.Groups.Count);
			Assert.Contains(Assert.Single(target.Layouts).GetLayout().UserItems, item => item.Name == itemName);
			project.Close();
		}

		[Fact]
		public void LayoutFileOfVersionTwoIsReadThroughTheOldSchema()
		{
			LayoutFileOld2 old = new LayoutFileOld2();
			old.FileVersion = 2;
			old.Settings = new LayoutFileSettings();
			old.Items = new System.Collections.Generic.List<LayoutFileItem>();
			LayoutFileItemTextOld2 text = new LayoutFileItemTextOld2();
			text.Name = "Old";
			// Sized to the old join count and filled so every slot holds an object before
			// serializing.
			text.Join = new LayoutFileItemJoin[LayoutFileItemFieldOld2.JoinCount];
			for (int i = 0; i < text.Join.Length; i++)
			{
				text.Join[i] = new LayoutFileItemJoin();
			}
			old.Items.Add(text);
			MemoryStream stream = new MemoryStream();
			new XmlSerializer(typeof(LayoutFileOld2)).Serialize(stream, old);
			// Rewound so Create reads from the start of what was just written.
			stream.Position = 0;

			LayoutFile file = LayoutFile.Create(stream);
			LayoutFileItemText item = Assert.IsType<LayoutFileItemText>(Assert.Single(file.Items));
			Assert.Equal("Old", item.Name);
			// The eight joins of the old format are filled up to the current thirty.
			Assert.Equal(LayoutFileItemField.JoinCount, item.Join.Length);
		}

		[Fact]
		public void UnknownValueInALayoutFileFallsBackToItsDefaultAndIsReported()
		{
			LayoutFile file = new LayoutFile(new LayoutFileSettings(), null);
			LayoutFileItemText text = new LayoutFileItemText();
			text.Name = "T";
			text.HorizontalAlignment = HorizontalAlignmentTypes.Right;
			text.Length = 12;
			file.Items.Add(text);
			MemoryStream written = new MemoryStream();
			new XmlSerializer(typeof(LayoutFile)).Serialize(written, file);
			// Each Replace works only if the serializer wrote exactly these elements; otherwise
			// nothing changes and the error check below fails.
			string xml = Encoding.UTF8.GetString(written.ToArray())
				.Replace("<HorizontalAlignment>Right</HorizontalAlignment>", "<HorizontalAlignment>Sideways</HorizontalAlignment>")
				.Replace("<Length>12</Length>", "<Length>twelve</Length>");

			LayoutFile read = LayoutFile.Create(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
			Assert.True(read.GetErrorCorrected(true));
			Assert.False(read.GetErrorCorrected(false));
			LayoutFileItemText item = Assert.IsType<LayoutFileItemText>(Assert.Single(read.Items));
			Assert.Equal("T", item.Name);
			// Defaults are taken from a fresh item, so the test holds whatever the defaults are.
			Assert.Equal(new LayoutFileItemText().HorizontalAlignment, item.HorizontalAlignment);
			Assert.Equal(new LayoutFileItemText().Length, item.Length);
		}

		[Fact]
		public void FileRemovedFromAFolderProjectIsDeletedAfterAnotherFolderWasSavedAlone()
		{
			string root = TestProjects.NewFolder("folder");
			Directory.CreateDirectory(Path.Combine(root, "Layouts"));
			Directory.CreateDirectory(Path.Combine(root, "Commands"));
			File.WriteAllText(Path.Combine(root, "Layouts", "Old.txt"), "old");
			File.WriteAllText(Path.Combine(root, "Commands", "Kept.txt"), "kept");
			ProjectArchive archive = new ProjectArchive(root);
			try
			{
				// A file removed from the project, then only the command folder saved, as the output
				// does, then the whole project.
				archive.RemoveFile(Path.Combine("Layouts", "Old.txt"));
				// Saving only Commands leaves the removed file under Layouts in place; only the
				// full Save(null) deletes it.
				archive.Save("Commands");
				Assert.True(File.Exists(Path.Combine(root, "Layouts", "Old.txt")));
				archive.Save(null);
				Assert.False(File.Exists(Path.Combine(root, "Layouts", "Old.txt")));
				Assert.True(File.Exists(Path.Combine(root, "Commands", "Kept.txt")));
			}
			finally
			{
				// Disposed in finally so the folder is released even when an assertion fails.
				archive.Dispose();
			}
		}
	}
}
