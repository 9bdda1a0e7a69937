/*
 * Attribute that tags its target with one workflow type given to the constructor.
 */
namespace Dravotra.CreSus.Core.Models.Models.Enums
{
    public class HelperWorkFlowGroupAttribute : Attribute
    {
        public ETypeWorkflow TypeWorkflow { get; set; }

        public HelperWorkFlowGroupAttribute(ETypeWorkflow type)
        {
            TypeWorkflow = type;
        }
    }
}
