/*
 * Defines a padlock power-up; it sets only the texture name, a duration of 2.25 and a zero score
 * requirement.
 */
using System;
using DreamEngine;
using SelnoVia.MiniGames.Wastefall;


namespace SelnoVia.MiniGames.Wastefall
{
    public class BinLock:PowerUp
    {
        public BinLock(Player player, Random rand)
            : base(player, rand)
        {
            textureName = "padlock";
            duration = 2.25f;
            scoreRequirement = 0;
        }
    }
}
