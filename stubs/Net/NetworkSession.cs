// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Net.NetworkSession, which MonoGame lacks. Only
// the type is used (LoadingScreen asks the services for one and gets null); no session exists.

namespace Microsoft.Xna.Framework.Net
{
    public sealed class NetworkSession
    {

        NetworkSession()
        {
        }
    }
}
