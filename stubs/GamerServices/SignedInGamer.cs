// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.SignedInGamer, which MonoGame
// lacks. None is ever created: nobody is signed in on the desktop.

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedInGamer : Gamer
    {

        SignedInGamer()
        {
        }
    }
}
