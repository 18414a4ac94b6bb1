using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Language = DalleTro.Language;
using AcrobatReaderLibrary;
using Projects = DalleTro.Projects;

namespace DalleTro.Help {
	/// <summary>헬프 정보</summary>
	public class HelpInfo {
		#region Member Variable

		#region class_member

		/// <summary>
		/// The instance is created on the first ShowHelp call and reused, so the help file is read
		/// only once per process.
		/// </summary>
		static HelpInfo mHelpInfo = null;
		static Projects.Project mActiveProject = null;

		#endregion

		private Dictionary<int, HelpFileInfo> mHelpFileInfos = null;
		private List<HelpPageInfoCollection> mHelpPageInfoCollections = null;

		#endregion //Member Variable

		#region Constructor

		/// <summary>新しいインスタンスを生成する</summary>
		public HelpInfo() {
			this.mHelpFileInfos = new Dictionary<int, HelpFileInfo>();
			this.mHelpPageInfoCollections = new List<HelpPageInfoCollection>();
			// If no help file is found, the collections stay empty and ShowHelp returns without
			// showing anything.
			this.LoadHelpInfo(LibraryConfiguration.Default.HelpInfoFileName);
		}

		#endregion //Constructor



		#region Properties

		/// <summary>アクティブなプロジェクト</summary>
		public static Projects.Project ActiveProject {
			get {
				return mActiveProject;
			}
			set {
				mActiveProject = value;
			}
		}

		#endregion //Properties



		#region Public Methods

		public static void ShowHelp(string helpId) {
			string projectType;
			// With no active project, the lookup below falls back to the first collection unless
			// one declares an empty type.
			if (mActiveProject == null) {
				projectType = String.Empty;
			} else {
				if (mActiveProject.IsPresetTableProject) {
					projectType = HelpInfo.PresetTableProjectTypeName;
				} else {
					projectType = HelpInfo.StandardProjectTypeName;
				}
			}
			ShowHelp(helpId, projectType);
		}

		public static void ShowHelp(string helpId, string projectType) {
			if (mHelpInfo == null) mHelpInfo = new HelpInfo();

			// Help 정보의 집합
			List<HelpPageInfoCollection> hpics = mHelpInfo.mHelpPageInfoCollections;
			HelpPageInfoCollection hpic = null;

			// 프로젝트 타입이 동일한 Help 정보 얻기 - 복수의 Help 정보가 있는 경우에는 프로젝트 타입이 동일한 헬프 정보 파일을 취득
			foreach (HelpPageInfoCollection c in hpics) {
				if (c.ProjectType == projectType) {
					hpic = c;
					break;
				}
			}
			// 동일 이름의 프로젝트 타입이 존재하지 않으면 최초의 Help 정보를 사용
			if (hpic == null && hpics.Count > 0) hpic = hpics[0];
			// When no type matches, the first collection read is used. When none was loaded, the
			// method returns silently.
			if (hpic == null) return;

			// 정보 얻기
			HelpPageInfo pageInfo = hpic.GetPageInfo(helpId);
			HelpFileInfo fileInfo;
			if (pageInfo == null) {
				fileInfo = null;
			} else {
				fileInfo = mHelpInfo.GetFileInfo(pageInfo.FileNo);
			}
			// An unknown helpId or file number throws. A failure starting the reader is rethrown
			// with the original exception kept as the inner exception.
			if (pageInfo != null && fileInfo != null) {
				try {
					AcrobatReader.Run(fileInfo.FilePath, pageInfo.Page);
				} catch (Exception ex) {
					throw new InvalidOperationException(Language.ErrorMessage.ShowHelpError, ex);
				}
			} else {
				throw new InvalidOperationException(Language.ErrorMessage.ShowHelpError);
			}
		}

		#endregion //Public Methods



		#region Extracting Help File Info

		/// <summary>헬프 파일 정보 취득</summary>
		/// <param name="fileNo">대상 헬프 파일 번호</param>
		/// <returns>취득된 헬프 파일 정보</returns>
		private HelpFileInfo GetFileInfo(int fileNo) {
			HelpFileInfo fileInfo;
			try {
				// Each missing key throws KeyNotFoundException, which is caught here, and the
				// order tried is fileNo, then 0, then 1. For example, fileNo 5 with only file 1
				// defined gives file 1.
				fileInfo = this.mHelpFileInfos[fileNo];
			} catch {
				fileInfo = null;
			}
			if (fileInfo == null) {
				try {
					fileInfo = this.mHelpFileInfos[0];
				} catch {
					fileInfo = null;
				}
			}
			if (fileInfo == null) {
				try {
					fileInfo = this.mHelpFileInfos[1];
				} catch {
					fileInfo = null;
				}
			}
			return fileInfo;
		}

		#endregion //Extracting Help File Info



		#region XML File Read

		/// <summary>Help 정보 파일 읽기</summary>
		/// <param name="fileName">대상 Help 정보 파일명</param>
		private void LoadHelpInfo(string fileName) {
			// 응용 프로그램의 기준 디렉토리 얻기
			string dir = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;

			// Help 정보 파일 위치와 파일명 준비 - 기준 디렉토리 하위에 지역 설정의 문자열이 붙은 디렉토리
			// 지역 설정에 관계되는 Help 정보 파일이 있으면 그 Help 정보 파일 사용
			// 지역 설정에 관계되는 Help 정보 파일이 없으면 Invariant Language의 Help 정보 파일 사용
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
			// For a CurrentUICulture of ja-JP, the search order is <base>/ja-JP, then <base>/ja,
			// then <base> itself. The first folder holding the file wins.
			string helpDir = Path.Combine(dir, culture.Name);
			string helpFilePath = null;
			if (Directory.Exists(helpDir)) {
				helpFilePath = Path.Combine(helpDir, fileName);
				if (!File.Exists(helpFilePath)) {
					helpFilePath = null;
				}
			}
			if (helpFilePath == null) {
				System.Globalization.CultureInfo parentCulture = culture.Parent;
				if (parentCulture != null) {
					helpDir = Path.Combine(dir, parentCulture.Name);
					if (Directory.Exists(helpDir)) {
						helpFilePath = Path.Combine(helpDir, fileName);
						if (!File.Exists(helpFilePath)) {
							helpFilePath = null;
						}
					}
				}
			}
			if (helpFilePath == null) {
				helpFilePath = Path.Combine(dir, fileName);
				if (!File.Exists(helpFilePath)) {
					helpFilePath = null;
				}
			}
			if (helpFilePath == null) return;

			// 읽기 준비
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.CheckCharacters = true;
			settings.ConformanceLevel = ConformanceLevel.Document;
			settings.IgnoreComments = true;
			settings.IgnoreProcessingInstructions = true;
			settings.IgnoreWhitespace = true;
			settings.ProhibitDtd = true;

			// 읽기
			XmlReader reader = XmlReader.Create(helpFilePath, settings);
			// Nothing is loaded when the file has no HelpInfo element.
			if (reader.ReadToDescendant(TAG_HelpInfo)) {
				this.ReadHelpInfo(reader);
			}
			reader.Close();
		}

		/// <summary>Help 정보 읽기</summary>
		/// <param name="reader">대상 XML Reader</param>
		private void ReadHelpInfo(XmlReader reader) {
			// Help 정보 파일의 읽기 - 읽기 개시 - Read the file header.

			//★最初の要素が指定のエレメント開始タグでなくても先頭の要素まで読み飛ばす。
			if (!reader.IsStartElement(TAG_HelpInfo)) {
				reader.ReadToDescendant(TAG_HelpInfo);
			}
			reader.ReadStartElement(TAG_HelpInfo);

			while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_HelpInfo || reader.EOF)) {
				// Help 정보 파일의 읽기 - 읽기 - Read the file information.
				if (reader.IsStartElement()) {
					switch (reader.Name) {
						case TAG_HelpFiles:
							this.ReadHelpFiles(reader);
							break;
						case "HelpPages":
							HelpPageInfoCollection hpic = HelpPageInfoCollection.Read(reader);
							this.mHelpPageInfoCollections.Add(hpic);
							break;
						default:
							// Unknown elements are stepped into rather than skipped, so a
							// HelpFiles or HelpPages element nested inside one is still read.
							reader.Read();
							break;
					}
				} else {
					reader.Read();
				}
			}

			// Help 정보 파일의 읽기 - 읽기 종료 - Read the file footer.
			reader.ReadEndElement();
		}

		/// <summary>XML파일의 읽기 - 복수의 Help 파일 정보</summary>
		/// <param name="reader">XML reader</param>
		private void ReadHelpFiles(XmlReader reader) {
			// 초기화 - Clear read order.
			this.mHelpFileInfos.Clear();

			//★最初の要素が指定のエレメント開始タグでなくても先頭の要素まで読み飛ばす。
			if (!reader.IsStartElement(TAG_HelpFiles)) {
				// mHelpFileInfos was cleared above, so a second HelpFiles block replaces the
				// entries read from the first.
				reader.ReadToDescendant(TAG_HelpFiles);
			}

			// Help 정보 파일 읽기 - 읽기 개시 - Read the file header.
			reader.ReadStartElement(TAG_HelpFiles);

			// Help 정보 파일 읽기 - 읽기 - Read the file information.
			while (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_HelpFiles ||
					reader.EOF)) {
				if (reader.IsStartElement()) {
					HelpFileInfo hfi;
					switch (reader.Name) {
						case "HelpFile":
							// Dictionary.Add throws on a repeated file number, which aborts the
							// load and the constructor.
							hfi = HelpFileInfo.Read(reader);
							// 출력 파일을 기억 - Store additional information.
							this.mHelpFileInfos.Add(hfi.No, hfi);
							break;
						default:
							reader.Read();
							break;
					}
				} else {
					reader.Read();
				}
			}

			// Help 정보 파일 읽기 - 읽기 종료 - Read the file footer.
			reader.ReadEndElement();
		}

		#endregion //XML File Read



		#region Definition of Constants

		private const string TAG_HelpInfo = "HelpInfo";
		private const string TAG_HelpFiles = "HelpFiles";
		/// <summary>
		/// These names are compared with each collection's ProjectType, so they must match the
		/// values used in the help file.
		/// </summary>
		private const string PresetTableProjectTypeName = "PresetTableProject";
		private const string StandardProjectTypeName = "StandardProject";

		#endregion //Definition of Constants
	}
}
