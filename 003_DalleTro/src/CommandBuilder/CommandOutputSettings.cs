/*
 * Holds the choices for one command output run: the output kind, the transfer kind, three transfer
 * data files, the project and up to four tree nodes whose check marks pick what gets output. The
 * constructor puts the single layout node into either the preset slot or the ordinary slot, so at
 * most one of those two fields is set. The Is* properties and Get* methods read check states and
 * Tag objects from the TreeNode objects each time they are called, so later check changes show up
 * in their results. Firmware is reported only for SD card and FTP upload outputs. Two static
 * helpers load and save a DataTable as XML inside a project archive.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.Transfer;
using DalleTro.Transfer.ProFiles.DeviceAndDriveData;
using DalleTro.Transfer.ProFiles.FtpData;
using DalleTro.Transfer.ProFiles.SasData;

namespace DalleTro.CommandBuilder {
	public class CommandOutputSettings {
		#region プライベート変数
		private CommandOutputTypes mCommandOutputType;
		private TransferTypes mTransferType;
		private SasDataFile mSasDataFile;
		private FtpDataFile mFtpDataFile;
		private DeviceAndDriveDataFile mDeviceAndDriveDataFile;

		private Project mProject;

		private TreeNode mPresetLayoutNode;
		private TreeNode mLayoutNode;
		private TreeNode mTableNode;
		private TreeNode mFirmwareNode;
		private bool mDifferenceOnly;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// project.IsPresetTableProject is read directly here, so project must not be null when
		/// constructing, even though the IsPresetTableProject property tolerates a null mProject.
		/// </summary>
		public CommandOutputSettings(CommandOutputTypes commandOutputType, TransferTypes transferType, SasDataFile sasDataFile, FtpDataFile ftpDataFile, DeviceAndDriveDataFile deviceAndDriveDataFile, Project project, TreeNode layoutNode, TreeNode tableNode, TreeNode firmwareNode, bool differenceOnly) {
			this.mCommandOutputType = commandOutputType;
			this.mTransferType = transferType;
			this.mSasDataFile = sasDataFile;
			this.mFtpDataFile = ftpDataFile;
			this.mDeviceAndDriveDataFile = deviceAndDriveDataFile;
			this.mProject = project;
			// For a preset-table project the node becomes mPresetLayoutNode, and mLayoutNode is
			// left null. IsAllLayout then returns false, and GetAllGroups, GetOutputGroups and
			// GetOutputLayouts return empty lists.
			if(project.IsPresetTableProject) {
				this.mPresetLayoutNode = layoutNode;
				this.mLayoutNode = null;
			} else {
				this.mPresetLayoutNode = null;
				this.mLayoutNode = layoutNode;
			}
			this.mTableNode = tableNode;
			this.mFirmwareNode = firmwareNode;
			this.mDifferenceOnly = differenceOnly;
		}
		#endregion
		#region プロパティー
		public CommandOutputTypes CommandOutputType {
			get {
				return this.mCommandOutputType;
			}
		}

		public TransferTypes TransferType {
			get {
				return this.mTransferType;
			}
		}

		public bool IsPresetTableProject {
			get {
				bool isPresetTableProject;
				if(this.mProject == null) {
					isPresetTableProject = false;
				} else {
					isPresetTableProject = this.mProject.IsPresetTableProject;
				}
				return isPresetTableProject;
			}
		}

		public SasDataFile SasDataFile {
			get {
				return this.mSasDataFile;
			}
		}

		public FtpDataFile FtpDataFile {
			get {
				return this.mFtpDataFile;
			}
		}

		public DeviceAndDriveDataFile DeviceAndDriveDataFile {
			get {
				return this.mDeviceAndDriveDataFile;
			}
		}

		public Project Project {
			get {
				return this.mProject;
			}
		}

		public bool IsDifferenceOnly {
			get {
				return this.mDifferenceOnly;
			}
		}

		/// <summary>
		/// Only the parent node's own check mark is read; the check states of its children are not
		/// consulted.
		/// </summary>
		public bool IsAllPresetLayout {
			get {
				bool result;
				if(this.mPresetLayoutNode == null) {
					result = false;
				} else {
					result = this.mPresetLayoutNode.Checked;
				}
				return result;
			}
		}

		public bool IsAllLayout {
			get {
				bool result;
				if(this.mLayoutNode == null) {
					result = false;
				} else {
					result = this.mLayoutNode.Checked;
				}
				return result;
			}
		}

		public bool IsAllTable {
			get {
				bool result;
				if(this.mTableNode == null) {
					result = false;
				} else {
					result = this.mTableNode.Checked;
				}
				return result;
			}
		}

		/// <summary>
		/// Both conditions must hold: the output type must allow firmware and the firmware node
		/// must be checked. For example, a checked node with Archive output still gives false.
		/// </summary>
		public bool IsFirmware {
			get {
				bool result;
				if(this.mFirmwareNode == null) {
					result = false;
				} else {
					bool firmwareOutput = IsFirmwareOutput(this.CommandOutputType);
					result = (firmwareOutput && this.mFirmwareNode.Checked);
				}
				return result;
			}
		}

		/// <summary>
		/// Archive, UsbDownload and any value not listed all fall to false.
		/// </summary>
		public static bool IsFirmwareOutput(CommandOutputTypes commandOutputType) {
			bool isFirmwareOutput;
			switch(commandOutputType) {
			case CommandOutputTypes.SdCard:
			case CommandOutputTypes.FtpUpload:
				isFirmwareOutput = true;
				break;
			case CommandOutputTypes.Archive:
			case CommandOutputTypes.UsbDownload:
			default:
				isFirmwareOutput = false;
				break;
			}
			return isFirmwareOutput;
		}

		#endregion
		#region プログラム

		/// <summary>
		/// A child is included only when it is checked and its Tag is a ProjectPresetLayout; any
		/// other Tag becomes null through the as-cast and is skipped.
		/// </summary>
		public IList<ProjectPresetLayout> GetOutputPresetLayouts() {
			List<ProjectPresetLayout> layouts = new List<ProjectPresetLayout>();
			if(this.mPresetLayoutNode != null) {
				foreach(TreeNode layoutNode in this.mPresetLayoutNode.Nodes) {
					ProjectPresetLayout layout;
					if(layoutNode.Checked) {
						layout = layoutNode.Tag as ProjectPresetLayout;
					} else {
						layout = null;
					}
					if(layout != null) {
						layouts.Add(layout);
					}
				}
			}
			return layouts;
		}

		/// <summary>
		/// Every group child is returned whatever its check state; the direct cast throws
		/// InvalidCastException if a Tag is not a ProjectGroup.
		/// </summary>
		public IList<ProjectGroup> GetAllGroups() {
			List<ProjectGroup> groups = new List<ProjectGroup>();
			if(this.mLayoutNode != null) {
				foreach(TreeNode node in this.mLayoutNode.Nodes) {
					groups.Add((ProjectGroup)node.Tag);
				}
			}
			return groups;
		}

		public IList<ProjectGroup> GetOutputGroups() {
			List<ProjectGroup> groups = new List<ProjectGroup>();
			if(this.mLayoutNode != null) {
				foreach(TreeNode node in this.mLayoutNode.Nodes) {
					if(node.Checked) {
						groups.Add((ProjectGroup)node.Tag);
					}
				}
			}
			return groups;
		}

		/// <summary>
		/// Walks all groups, not only checked ones, so a checked layout under an unchecked group is
		/// still returned.
		/// </summary>
		public IList<ProjectLayout> GetOutputLayouts() {
			List<ProjectLayout> layouts = new List<ProjectLayout>();
			IList<ProjectGroup> groups = this.GetAllGroups();
			foreach(ProjectGroup projectGroup in groups) {
				IList<ProjectLayout> groupLayouts = this.GetOutputLayouts(projectGroup);
				layouts.AddRange(groupLayouts);
			}
			return layouts;
		}

		/// <summary>
		/// The layouts are the checked children of this group's node; a group with no matching node
		/// yields an empty list.
		/// </summary>
		public IList<ProjectLayout> GetOutputLayouts(ProjectGroup group) {
			List<ProjectLayout> layouts = new List<ProjectLayout>();
			TreeNode groupNode = this.GetGroupNode(group);
			if(groupNode != null) {
				foreach(TreeNode node in groupNode.Nodes) {
					if(node.Checked) {
						layouts.Add(node.Tag as ProjectLayout);
					}
				}
			}
			return layouts;
		}

		public IList<ProjectTable> GetOutputTables() {
			List<ProjectTable> tables = new List<ProjectTable>();
			if(this.mTableNode != null) {
				foreach(TreeNode nodeInfo in this.mTableNode.Nodes) {
					if(nodeInfo.Checked) {
						tables.Add((ProjectTable)nodeInfo.Tag);
					}
				}
			}
			return tables;
		}

		/// <summary>
		/// Applies the same two conditions as IsFirmware and returns the firmware node's Tag when
		/// both hold.
		/// </summary>
		public ProjectFirmware GetOutputFirmware() {
			ProjectFirmware result;
			if(this.mFirmwareNode == null) {
				result = null;
			} else {
				bool firmwareOutput = IsFirmwareOutput(this.CommandOutputType);
				if(firmwareOutput && this.mFirmwareNode.Checked) {
					result = (ProjectFirmware)this.mFirmwareNode.Tag;
				} else {
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// The match is by reference, because Tag is typed object; the first matching child wins.
		/// </summary>
		private TreeNode GetGroupNode(ProjectGroup projectGroup) {
			TreeNode result;
			if(this.mLayoutNode == null) {
				result = null;
			} else {
				result = null;
				foreach(TreeNode node in this.mLayoutNode.Nodes) {
					if(node.Tag == projectGroup) {
						result = node;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// CloseFile runs in finally, so the archive entry is released even when ReadXml throws.
		/// </summary>
		public static void ReadXmlToDataTable(DataTable dataTable, ProjectArchive projectArchive, string relativePath) {
			System.IO.Stream stream = projectArchive.OpenFile(relativePath, true);
			try {
				dataTable.ReadXml(stream);
			} finally {
				projectArchive.CloseFile(relativePath);
			}
		}

		/// <summary>
		/// As with reading, the entry is closed in finally whether or not WriteXml succeeds.
		/// </summary>
		public static void WriteXmlFromDataTable(DataTable dataTable, ProjectArchive projectArchive, string relativePath) {
			System.IO.Stream stream = projectArchive.CreateFile(relativePath);
			try {
				dataTable.WriteXml(stream);
			} finally {
				projectArchive.CloseFile(relativePath);
			}
		}
		#endregion
	}
}
