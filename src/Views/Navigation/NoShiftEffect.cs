/*
 * Shared effect handle that Xamarin.Forms resolves to a platform implementation.
 */
using Xamarin.Forms;

namespace Elvirix.Views.Navigation
{
    public class NoShiftEffect : RoutingEffect
    {
        /// <summary>
        /// Resolves only if a platform effect registers this exact group-qualified id.
        /// </summary>
        public NoShiftEffect() : base("MyCompany.NoShiftEffect")
        {
        }
    }
}
