/*
 * Defines a power-up drawn with the "spanner" sprite that lasts 5 and needs no score; PowerUp
 * supplies all of its behaviour.
 */
using DreamEngine;
using SelnoVia.Tools;
using Microsoft.Xna.Framework;
using SpriteSheetRuntime;
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.MiniGames.Wastefall
{
    public class StreamStop : PowerUp
    {
        public StreamStop(Player player, Random rand)
            : base(player, rand)
        {
            this.textureName = "spanner";
            this.duration = 5;
            this.scoreRequirement = 0;
        }
    }
}
