// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Gamer, which MonoGame lacks.
// Nobody is signed in on the desktop: SignedInGamers answers null for every player.

namespace Microsoft.Xna.Framework.GamerServices
{
    public abstract class Gamer
    {

        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        internal Gamer()
        {
        }

        public string Gamertag { get; }

        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }
    }
}
