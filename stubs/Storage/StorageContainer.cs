// Stand-in for XNA 3.1's Microsoft.Xna.Framework.Storage.StorageContainer, which MonoGame lacks:
// only TitleLocation, the folder the program runs from.

using System;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageContainer
    {

        StorageContainer()
        {
        }

        public static string TitleLocation
        {
            get { return AppContext.BaseDirectory; }
        }
    }
}
