// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.GamerServicesComponent, which
// MonoGame lacks: there are no gamer services on the desktop, so the component does nothing.

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {

        public GamerServicesComponent(Game game)
            : base(game)
            {
        }
    }
}
