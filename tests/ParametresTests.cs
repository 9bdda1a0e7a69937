using BlazorParameter.Commons.Interfaces;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;
using Nabu.Data.Models;

namespace Dravotra.CreSus.Core.Models.Tests;

public class ParametresTests
{
    // La liste paramétrable lit l'entité par Mapper, crée par GetEntity() et enregistre par EntityUpdater()
    private static async Task Verifie<T>(T edite, Func<T, object?> valeurs, bool creation = true)
        where T : AbstractParametrable<T, T>, IEntity, new()
    {
        var lue = edite.Mapper.Compile()(edite);
        Assert.Equal(edite.Id, lue.Id);
        Assert.Equal(valeurs(edite), valeurs(lue));

        if (creation)
            Assert.Equal(valeurs(edite), valeurs(await edite.GetEntity()));

        var enregistree = new T();
        edite.EntityUpdater(enregistree);
        Assert.Equal(valeurs(edite), valeurs(enregistree));
    }

    [Fact]
    public async Task Mapper_GetEntity_et_EntityUpdater_reportent_les_champs_edites()
    {
        await Verifie(new Famille { Code = "EL", Nom = "Electricité", IdTypeFournisseur = "t1" }, f => (f.Code, f.Nom, f.IdTypeFournisseur));
        await Verifie(new SousFamille { Code = "CF", Nom = "Courant faible", FamilleId = "f1" }, s => (s.Code, s.Nom, s.FamilleId));
        await Verifie(new TypeFournisseur
        {
            Code = "ST", Nom = "Sous-traitant", CmdMultiple = true, EligibleContratSousTraitance = true,
            NomDocModele = "grille.xlsx", IdDocModeleEvaluation = "d1", IdDbModeleEvaluation = "m1",
        }, t => (t.Code, t.Nom, t.CmdMultiple, t.EligibleContratSousTraitance, t.NomDocModele, t.IdDocModeleEvaluation, t.IdDbModeleEvaluation));
        await Verifie(new TypeDocument { Nom = "Kbis", NonEditable = true }, t => (t.Nom, t.NonEditable));
        await Verifie(new ConditionPaiement { Nom = "30 jours" }, c => c.Nom);
        await Verifie(new TvaApplicable { Nom = "20 %" }, t => t.Nom);
        await Verifie(new TypeDePaiement { Nom = "Forfait" }, t => t.Nom);
        await Verifie(new Unite { Nom = "m²" }, u => u.Nom);
        await Verifie(new FormeSociale { Nom = "SAS" }, f => f.Nom);
        await Verifie(new ModeDePaiement { Nom = "Virement" }, m => m.Nom);
        await Verifie(new PenaliteDeRetard { Nom = "1 % par jour" }, p => p.Nom);
        await Verifie(new Situation { Nom = "Ouvert", CreationPVR = true, CreationCST = true }, s => (s.Nom, s.CreationPVR, s.CreationCST));
        // champ complémentaire : pas d'ajout par la liste, seuls « Obligatoire » et le type de document s'enregistrent
        await Verifie(new ChampComplementaireDocument { Obligatoire = true, IdTypeDocument = "td1" }, c => (c.Obligatoire, c.IdTypeDocument), creation: false);
        await Assert.ThrowsAsync<NotSupportedException>(() => new ChampComplementaireDocument().GetEntity());
    }
}
