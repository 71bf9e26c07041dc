using lormevex.TalnoRen.Domain;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A chosen service provider: a vet with a name. The empty Vet a claim starts with and the nameless
    /// "no providers" row fail; a typed-in name (id Guid.Empty) passes.
    /// </summary>
    public class IsVetValid : IValidationRule<Vet>
    {
        public string ValidationMessage { get; set; }

        public bool Check(Vet value)
        {
            return value != null && !string.IsNullOrWhiteSpace(value.Name);
        }
    }
}
