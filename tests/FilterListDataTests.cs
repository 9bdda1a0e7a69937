/*
 * Checks the list filter-data types: how ClientFilterData reads its sort and page, how filter
 * chips are rebuilt from stored values, and how AreEquals compares values. Page runs the
 * specification through Liste.Appliquer and then skips and takes by the filter's Skip and
 * PageSize. This checks sorting and paging together on the three clients below.
 */
using Dravotra.CreSus.Core.Models.Models.Api;
using Dravotra.CreSus.Core.Models.Models.Api.Clients;
using Dravotra.CreSus.Core.Models.Models.Api.FilterListData;
using Dravotra.CreSus.Core.Models.Models.Api.Fournisseurs;
using Dravotra.CreSus.Core.Models.Models.Entities;
using Dravotra.CreSus.Core.Models.Models.Enums;

namespace Dravotra.CreSus.Core.Models.Tests;

public class FilterListDataTests
{
    /// <summary>
    /// All three clients are visible, and their Nom order (Alpha, Beta, Gamma) differs from their
    /// Description order (A, B, C gives Gamma, Alpha, Beta), so each sort key yields a distinct
    /// sequence.
    /// </summary>
    private static readonly Client[] Clients =
    [
        new() { Nom = "Beta", Description = "C", IsShown = true },
        new() { Nom = "Alpha", Description = "B", IsShown = true },
        new() { Nom = "Gamma", Description = "A", IsShown = true },
    ];

    /// <summary>
    /// Skip and Take run after the sort, so a page holds the sorted rows from Skip up to Skip +
    /// PageSize - 1.
    /// </summary>
    private static List<string> Page(ClientFilterData filter)
        => Liste.Appliquer(Clients, filter.GetSpecification()).Skip(filter.Skip).Take(filter.PageSize).Select(c => c.Nom).ToList();

    /// <summary>
    /// A leading @ and a trailing "desc" both parse, giving descending Nom. A bare field name sorts
    /// ascending.
    /// </summary>
    [Theory]
    [InlineData("@Nom desc", "Gamma,Beta,Alpha")]
    [InlineData("Description", "Gamma,Alpha,Beta")]
    public void ADataGridFilterData_lit_le_champ_et_le_sens_du_tri(string orderedBy, string attendus)
    {
        Assert.Equal(attendus.Split(','), Page(new ClientFilterData { OrderedBy = orderedBy }));
    }

    [Fact]
    public void ADataGridFilterData_saute_les_pages_precedentes()
    {
        // Only Gamma is left, so Skip must be 2 here: CurrentPage 1 × PageSize 2. Pages therefore
        // count from zero; a Skip of 1 would give Beta and Gamma.
        Assert.Equal(["Gamma"], Page(new ClientFilterData { OrderedBy = "Nom", CurrentPage = 1, PageSize = 2 }));
    }

    [Fact]
    public void Puces_de_filtre_retrouvent_leur_libelle_et_se_retirent()
    {
        var options = new[] { new SousFamille { Code = "CF", Nom = "Courant faible" }, new SousFamille { Code = "CV", Nom = "Chauffage" } }
            .Select(s => new SousFamilleFilterListData(s)).ToList();
        var filter = new FournisseurFilterData();
        const string propriete = nameof(FournisseurFilterData.SousFamillePrincipales);
        // The filter is re-read on each call, so the chips follow the latest SetFilter. The stored
        // value is cast to IEnumerable<string>, and each code is wrapped as a generic chip.
        List<IFilterListData> Puces() => IFilterListData.MakeGenericFilterDataList(((IEnumerable<string>)filter.GetFilter(propriete)).Cast<object>().ToList());

        // The codes are stored as CV then CF, and the chips come back in that same order. Each
        // chip finds its label by matching AreEquals against the options.
        filter.SetFilter(propriete, [options[1].Value, options[0].Value]);
        Assert.Equal(["CV - Chauffage", "CF - Courant faible"], Puces().Select(p => options.Single(o => o.AreEquals(p)).DisplayName));
        filter.SetFilter(propriete, []);
        Assert.Empty(Puces());
    }

    [Fact]
    public void AreEquals_compare_la_valeur_et_son_type()
    {
        var ouvert = new EtablissementStatutFilterListData(EStatutEtablissement.Ouvert);

        // A generic wrapper and another list-data type holding the same enum value both match. A
        // different enum value does not, and neither does an agency whose value is the string
        // "Ouvert", so the value's type counts as well as its text.
        Assert.True(ouvert.AreEquals(IFilterListData.MakeGenericFilterData(EStatutEtablissement.Ouvert)));
        Assert.True(ouvert.AreEquals(new FournisseurStatutFilterListData(EStatutEtablissement.Ouvert)));
        Assert.False(ouvert.AreEquals(new EtablissementStatutFilterListData(EStatutEtablissement.EnCours)));
        Assert.False(ouvert.AreEquals(new AgenceFilterListData(nameof(EStatutEtablissement.Ouvert), "Ouvert")));
    }
}
