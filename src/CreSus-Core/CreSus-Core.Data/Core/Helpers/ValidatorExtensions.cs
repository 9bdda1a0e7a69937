using Dravotra.CreSus.Core.Models.Models;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Dravotra.CreSus.Core.Models.Extentions;

/// <summary>
/// utilitaire pour vérifier toutes les propriétés marqués required si c'est une interface ou une liste d'interface sinon vérfie ce qu'affirme l'object en tant que tel
/// </summary>
public static class ValidatorExtensions
{
    /// <summary>
    /// Returns true only if the object and every marked child, at any depth, pass; all failures end
    /// up in one flat list.
    /// </summary>
    public static bool TryValidate(this IValidable validable, out List<ValidationResult> validationResults, ValidationContext? validationContext = null)
    {
        validationContext ??= new ValidationContext(validable);
        validationResults = [];
        // on passe d'abord les atritquebasic en attendant de s'ocuper d'object enfant 
        bool validation = Validator.TryValidateObject(validable, validationContext, validationResults, true);
        // Only properties marked RequiredSubObject are descended into; a collection property needs
        // a generic type argument, otherwise First() throws.
        foreach (var property in validable.GetType().GetProperties().Where(p => p.GetCustomAttributes<RequiredSubObjectAttribute>().Any()))
        {
            // si la property est une liste on vérifie la liste avec le validator d'objet enfant
            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType)
                && typeof(IValidable).IsAssignableFrom(property.PropertyType.GenericTypeArguments.First()))
            {
                // on boucle sur le résultat nécéssiter de créer un validationContext spécifique pour chaque enfant
                foreach (var subValidable in (IEnumerable<IValidable>)property.GetValue(validable)!)
                {
                    // The recursive call comes before the && so every child is still validated and
                    // reported after an earlier failure.
                    validation = TryValidate(subValidable, out var subResults, new ValidationContext(subValidable)) && validation;
                    validationResults.AddRange(subResults);
                }
            }
            // si la property est une interface on vérifie l'interface avec le validator de l'enfant
            else if (typeof(IValidable).IsAssignableFrom(property.PropertyType))
            {
                // The marked value must not be null, since ValidationContext rejects a null
                // instance.
                var childValidable = (IValidable)property.GetValue(validable)!;
                // nécéssiter de créer un validationContext spécifique pour chaque enfant
                validation = TryValidate(childValidable, out var subResults, new ValidationContext(childValidable)) && validation;
                validationResults.AddRange(subResults);
            }
        }
        return validation;
    }
}
/// <summary>
/// utiliser pour marquer une propriétés object afin d'appeler le validator propre à l'object plutôt que celui d'un interface
/// </summary>
public class RequiredSubObjectAttribute : Attribute
{
    public RequiredSubObjectAttribute() { }
}
