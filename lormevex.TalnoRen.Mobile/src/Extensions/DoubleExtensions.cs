/*
 * Clamps a double into [min, max]; for example, 5.Clamp(0, 3) gives 3.
 */
namespace lormevex.TalnoRen.Mobile.Extensions
{
    public static class DoubleExtensions
    {
        public static double Clamp(this double self, double min, double max)
        {
            return System.Math.Min(max, System.Math.Max(self, min));
        }
    }
}
