namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    // Listes de workflows affichées
    public enum AffichageWorkflow
    {
        MonWorkflow,
        NMoinsUn,
        Historique,
        MesDemandes
    }
}
