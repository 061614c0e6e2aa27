using System;

namespace SelnoVia.MiniGames.Wastefall {
    /// <summary>
    /// Shuts the player's view of incoming litter.
    /// </summary>
    public class Shutter : PowerUp {

        /// <summary>
        /// Initializes a Shutter power up.
        /// </summary>
        /// <param name="player">Player to use the power up.</param>
        /// <param name="rand">Random to distribute power ups and other randomness.</param>
        public Shutter(Player player, Random rand) : base(player, rand) {
            textureName = "eyes";
            // Lasts 3.75 seconds, and with a requirement of 0 it is available at any score.
            duration = 3.75f;
            scoreRequirement = 0;
        }
    }
}
