/*
 * Event data carrying a project-view folder type and an untyped object. Both are fixed at
 * construction and exposed read-only, and nothing here checks or converts the object, so handlers
 * must cast it themselves.
 */
namespace SylaRio.Events
{
   public class AddNewObjectEventArgs: System.EventArgs
   {
      private SylaRio.ProjectViews.ProjectViewFolderTypes mFolderType;
      private object mObjectToAddNew;

      public AddNewObjectEventArgs( SylaRio.ProjectViews.ProjectViewFolderTypes folderType, object objectToAddNew )
      {
         mFolderType = folderType;
         mObjectToAddNew = objectToAddNew;
      }

      public SylaRio.ProjectViews.ProjectViewFolderTypes FolderType
      {
         get
         {
            return mFolderType;
         }
      }

      public object ObjectToAddNew
      {
         get
         {
            return mObjectToAddNew;
         }
      }
   }
}
