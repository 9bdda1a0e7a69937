/*
 * Maps a document state to its French display label, and returns an empty string for any state
 * other than the three handled ones.
 */
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Helpers
{
    public static class StateDocumentHelper
    {
        public static string GetStateSingleDocuemnt(EDocumentState documentState)
        {
            return documentState switch
            {
                EDocumentState.UpToDate => "Valide",
                EDocumentState.Partial => "Dépassé",
                EDocumentState.AllMissing => "Absent",
                _ => "",
            };
        }
    }
}
