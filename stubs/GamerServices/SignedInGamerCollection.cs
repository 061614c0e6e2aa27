// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.SignedInGamerCollection, which
// MonoGame lacks: nobody is signed in, so every player's entry is null.

namespace Microsoft.Xna.Framework.GamerServices
{
    public sealed class SignedInGamerCollection
    {

        internal SignedInGamerCollection()
        {
        }

        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }
}
