/*
 * Gives access to a list of EditExCharInfo entries.
 */
using DalleTro.Language;
using System.Collections.Generic;

namespace DalleTro.Edit
{
    public interface IEditExChar
    {
        IList<EditExCharInfo> ExCharInfos { get; }
    }
}
