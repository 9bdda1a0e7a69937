/*
 * Checks that each parameterisable entity carries its edited fields through all three ways the
 * parameter list uses them: reading through the mapping expression, creating through GetEntity and
 * saving onto an existing entity through EntityUpdater. Verifie compares the fields as a value
 * tuple, so each entity type picks its own fields to check. Creation is skipped for the additional
 * document field, which must reject GetEntity with NotSupportedException.
 */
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
        // Mapper is an expression, so it is compiled before use and applied to the edited object
        // itself; the Id and the selected fields must survive the projection.
        var lue = edite.Mapper.Compile()(edite);
        Assert.Equal(edite.Id, lue.Id);
        Assert.Equal(valeurs(edite), valeurs(lue));

        if (creation)
            Assert.Equal(valeurs(edite), valeurs(await edite.GetEntity()));

        // A freshly constructed T starts with default fields, so the tuple can only match if
        // EntityUpdater really copies every selected field.
        var enregistree = new T();
        edite.EntityUpdater(enregistree);
        Assert.Equal(valeurs(edite), valeurs(enregistree));
    }

    [Fact]
    public async Task Mapper_GetEntity_et_EntityUpdater_reportent_les_champs_edites()
    {
        await Verifie(new Famille { Code = "EL", Nom = "Electricité", IdTypeFournisseur = "t1" }, f => (f.Code, f.Nom, f.IdTypeFournisseur));
        // champ complémentaire : pas d'ajout par la liste, ses champs édités s'enregistrent
        await Verifie(new ChampComplementaireDocument { Description = "N° TVA", Hashtag = "#tva", Obligatoire = true, IdTypeDocument = "td1" },
            c => (c.Description, c.Hashtag, c.Obligatoire, c.IdTypeDocument), creation: false);
        // The additional document field is never created from the list, so calling GetEntity on
        // even an empty instance must fail.
        await Assert.ThrowsAsync<NotSupportedException>(() => new ChampComplementaireDocument().GetEntity());
    }
}
