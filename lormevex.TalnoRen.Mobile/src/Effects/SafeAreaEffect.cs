/*
 * Routing effect, resolved at runtime through the effect id passed to base.
 */
using Xamarin.Forms;
namespace lormevex.TalnoRen.Mobile.Effects
{
    public class SafeAreaEffect : RoutingEffect
    {
        public SafeAreaEffect() : base($"Zalrivio.SafeAreaEffect")
        {
        }
    }
}
