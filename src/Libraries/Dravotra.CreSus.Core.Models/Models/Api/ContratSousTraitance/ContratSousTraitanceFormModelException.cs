/*
 * Exception type whose primary constructor only passes its message to the base Exception.
 */
namespace Dravotra.CreSus.Core.Models.Models.Api.ContratSousTraitance;

public class ContratSousTraitanceFormModelException(string msg) : Exception(msg)
{
}
