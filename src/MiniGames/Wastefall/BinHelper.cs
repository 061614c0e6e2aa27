using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Wastefall
{
    /// <summary>
    /// A class that defines a binHelper, and it's required duration, score requirment, name
    /// and initializes an instance of it.
    /// </summary>
    public class BinHelper : PowerUp
    {
        public BinHelper(Player player, Random rand)
            : base(player, rand)
        {
            this.textureName = "help";
            this.duration = 8.0f;
            this.scoreRequirement = 0;
        }
    }
}
