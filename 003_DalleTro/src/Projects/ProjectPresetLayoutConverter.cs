/*
 * Applies every layout converter rule unchanged, adding nothing of its own.
 */
using DalleTro.Elements;
using DalleTro.Language;
using DalleTro.Files;
using DalleTro.Finder;
using System.Drawing.Design;

namespace DalleTro.Projects
{
    public class ProjectPresetLayoutConverter : ProjectLayoutConverter
    {
    }
}
