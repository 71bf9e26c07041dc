using System.Linq;
using lormevex.TalnoRen.Mobile.Validation.Interfaces;

namespace lormevex.TalnoRen.Mobile.Validation
{
    /// <summary>
    /// A US bank routing (ABA) number: nine digits whose checksum 3·(d1+d4+d7) + 7·(d2+d5+d8) + (d3+d6+d9) is a
    /// multiple of 10.
    /// </summary>
    public class IsRoutingNumberValid : IValidationRule<string>
    {
        private static readonly int[] Weights = { 3, 7, 1, 3, 7, 1, 3, 7, 1 };

        public string ValidationMessage { get; set; }

        public bool Check(string value)
        {
            var number = value?.Trim();
            if (number == null || number.Length != 9 || !number.All(char.IsDigit))
                return false;
            return number.Select((digit, index) => (digit - '0') * Weights[index]).Sum() % 10 == 0;
        }
    }
}
