/*
 * Event data carrying one project layout, set once in the constructor and exposed read-only; no
 * null check is made on it.
 */
namespace SylaRio.Events
{
   public class OpenLayoutSettingsEventArgs: System.EventArgs
   {
      private DalleTro.Projects.ProjectLayout mProjectLayout;

      public OpenLayoutSettingsEventArgs( DalleTro.Projects.ProjectLayout projectLayout )
      {
         mProjectLayout = projectLayout;
      }

      public DalleTro.Projects.ProjectLayout ProjectLayout
      {
         get
         {
            return mProjectLayout;
         }
      }
   }
}
