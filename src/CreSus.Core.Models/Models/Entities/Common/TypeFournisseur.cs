using System.Linq.Expressions;
using BlazorParameter.Commons.Attributes;
using BlazorParameter.Commons.Enums;
using BlazorParameter.Commons.Interfaces;
using System.Text.Json.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using Dravotra.CreSus.Core.Models.Models.Entities.Documents;

namespace Dravotra.CreSus.Core.Models.Models.Entities
{
    /// <summary>
    /// Type de fournisseur
    /// </summary>
    [ParameterAdd]
    [ParameterDelete]
    public class TypeFournisseur : AbstractParametrableEntity<TypeFournisseur, TypeFournisseur>
    {
        /// <summary>
        /// Code unique
        /// </summary>
        [ParameterRequired]
        [ParameterEdit(EParameterType.Text, "Code", EParameterDisplayType.Table)]
        public string Code { get; set; }
    
        /// <summary>
        /// Nom / désignation
        /// </summary>
        [ParameterRequired]
        [ParameterEdit(EParameterType.Text, "Désignation", EParameterDisplayType.Table)]
        public override string Nom { get => base.Nom; set => base.Nom = value; }
        
        /// <summary>
        /// Proposition de commande multiple
        /// </summary>
        [ParameterEdit(EParameterType.Boolean, "PV cmdes multiple", EParameterDisplayType.Table)]
        public bool CmdMultiple { get; set; }

        /// <summary>
        /// Liste des types de documents associés
        /// </summary>
        [JsonIgnore]
        public virtual List<TypeDocumentTypeFournisseurLink> TypeDocumentTypeFournisseurLinks { get; set; } = new List<TypeDocumentTypeFournisseurLink>();

        /// <summary>
        /// Eligible aux contrats de sous traitance
        /// </summary>
        [ParameterEdit(EParameterType.Boolean, "Contrat de sous-traitance", EParameterDisplayType.Table)]
        public bool EligibleContratSousTraitance { get; set; }
        
        /// <summary>
        /// Alertes associées
        /// </summary>
        [JsonIgnore]
        public virtual List<AlerteFilterLink> AlerteFilterLinks { get; set; } = new List<AlerteFilterLink>();

        #region Nom document modèle

        /// <summary>
        /// Nom du doc modèle d'évaluation
        /// </summary>
        public string NomDocModele { get; set; } = "";

        #endregion

        /// <summary>
        /// Document du modèle d'évaluation qui est défini si propagation paramétrage du fournisseur
        /// </summary>
        [ParameterRequired]
        [ParameterEdit(EParameterType.File, "Questionnaire", "Name", "ModeleEvaluation", EParameterDisplayType.Table)]
        [ParameterDocType(".xlsx")]
        public string IdDocModeleEvaluation { get; set; }

        /// <summary>
        /// Document associé au fournisseur
        /// </summary>
        [ForeignKey(nameof(IdDocModeleEvaluation))]
        public DocumentAchat ModeleEvaluation { get; set; }

        /// <summary>
        /// Id vers le modèle
        /// </summary>
        public string IdDbModeleEvaluation { get; set; }

        /// <summary>
        /// Modèle d'évaluation
        /// </summary>
        [ForeignKey(nameof(IdDbModeleEvaluation))]
        public ModeleEvaluation DbModeleEvaluation { get; set; }
        
        /// <summary>
        /// Établissements associés à ce type de fournisseur
        /// </summary>
        [JsonIgnore]
        public virtual List<Etablissement> Etablissements { get; set; } = new List<Etablissement>();

        /// <summary>
        /// Modèles de contrôles liés aux type de fournisseur
        /// </summary>
        [JsonIgnore]
        public virtual List<ModeleControleEvaluation> ModeleControleEvaluations { get; set; } = new List<ModeleControleEvaluation>();
        
        /// <summary>
        /// Représente le nom a afficher code - désignation
        /// </summary>
        [NotMapped]
        public string DisplayName => GetDisplayName();

        /// <summary>
        /// Liens entre documents nécessaire pour chaque Famille
        /// </summary>
        [JsonIgnore]
        public virtual List<Famille> Familles { get; set; } = new List<Famille>();

        /// <summary>
        /// Expression Mapper pour les listes paramétrables
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public override Expression<Func<TypeFournisseur, TypeFournisseur>> Mapper => u => new TypeFournisseur()
        {
            Id = u.Id,
            Nom = u.Nom,
            Code = u.Code,
            CmdMultiple = u.CmdMultiple,
            EligibleContratSousTraitance = u.EligibleContratSousTraitance,
            NomDocModele = u.NomDocModele,
            IdDocModeleEvaluation = u.IdDocModeleEvaluation,
            IdDbModeleEvaluation = u.IdDbModeleEvaluation
        };

        /// <summary>
        /// Re'cupérer le nom de l'affichage
        /// </summary>
        /// <returns></returns>
        public string GetDisplayName()
        {
            // In C# a null Code or Nom concatenates as an empty string, so this never throws. Code
            // "ST" with Nom "Sous-traitant" gives "ST - Sous-traitant", but a null Code gives " -
            // Sous-traitant". DisplayName is not mapped and is recomputed from this on every read.
            return Code + " - " + Nom;
        }

        /// <summary>
        /// Récupérer ou créer l'entité associée aux Parametres si non existante
        /// </summary>
        /// <returns></returns>
        public override async Task<TypeFournisseur> GetEntity() => new TypeFournisseur()
        {
            Nom = Nom,
            Code = Code,
            CmdMultiple = CmdMultiple,
            EligibleContratSousTraitance = EligibleContratSousTraitance,
            NomDocModele = NomDocModele,
            IdDocModeleEvaluation = IdDocModeleEvaluation,
            IdDbModeleEvaluation = IdDbModeleEvaluation,
        };

        /// <summary>
        /// Trigger appelé par la fonctionnionalité dynamique
        /// </summary>
        public override void EntityUpdater(TypeFournisseur entity)
        {
            // Copies the same scalar fields as Mapper and GetEntity, so a new editable property
            // must be added to all three. A field missing here would show in the list but never be
            // written back. Id and the navigation collections are never touched, so the target
            // keeps its identity and existing links.
            entity.Nom = Nom;
            entity.Code = Code;
            entity.CmdMultiple = CmdMultiple;
            entity.EligibleContratSousTraitance = EligibleContratSousTraitance;
            // NomDocModele starts as "" rather than null, so an instance created without setting
            // it writes an empty name.
            entity.NomDocModele = NomDocModele;
            entity.IdDocModeleEvaluation = IdDocModeleEvaluation;
            // Only the foreign key ids are copied, never the ModeleEvaluation or
            // DbModeleEvaluation navigations, so the target's loaded navigations can point at the
            // old document or model until they are reloaded.
            entity.IdDbModeleEvaluation = IdDbModeleEvaluation;
        }
    }
}
