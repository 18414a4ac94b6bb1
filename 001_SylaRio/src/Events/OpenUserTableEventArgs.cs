using System;

namespace SylaRio.Events
{
	/// <summary>
	/// Event data for opening a table; the project table passed in is read back through UserTable.
	/// </summary>
	public class OpenUserTableEventArgs : EventArgs
	{
		private DalleTro.Projects.ProjectTable mProjectTable;

		public OpenUserTableEventArgs(DalleTro.Projects.ProjectTable projectTable)
		{
			mProjectTable = projectTable;
		}
		
		public DalleTro.Projects.ProjectTable UserTable
		{
			get { return mProjectTable; }
		}
	}
}
