#region Using Statements
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using DreamEngine;
using SelnoVia;
using SelnoVia.Tools;
using SelnoVia.Tools.InputEvents;
#endregion

namespace SelnoVia.Tools
{
    /// <summary>
    /// Shows a win or lose effect, tagged "WPS" or "LPS", next to a player's score meter for 2.5
    /// seconds.
    /// </summary>
    public class PlayerStateEffects : TimedEffect
    {
        #region Constants

        /// <summary>
        /// Default Max Number of Players Constant.
        /// </summary>
        private const int MAX_PLAYERS = 4;

        #endregion

        #region Data Structures

        /// <summary>
        /// The two flags are cleared only when the effect deactivates. If both are set, Draw uses
        /// the lose tag because it is checked last.
        /// </summary>
        private bool isPlayerWon;
        private bool isPlayerLost;

        // this offset is the position offset where the effects will cascade next to the score meters
        private Vector2 offset = new Vector2(50, 300);

        /// <summary>
        /// We try to reserve capacity needed at the start of the game to conserve memory.
        /// However, our data is such that we know we will never have more than 4 players. 
        /// </summary>
        private List<Vector2> wonEffectPositions = new List<Vector2>(MAX_PLAYERS);
        /// <summary>
        /// A loss is also recorded for every call until the effect ends.
        /// </summary>
        private List<Vector2> lostEffectPositions = new List<Vector2>(MAX_PLAYERS);

        #endregion

        #region Constructors

        /// <summary>
        /// The effect is shown for 2.5 seconds. The debug test effect is turned off.
        /// </summary>
        public PlayerStateEffects()
        {
            duration = 2.5f;
            isDrawingTestEffect = false;
        }

        #endregion

        #region Methods

        public void OnPlayerWon(Vector2 position)
        {
            wonEffectPositions.Add(position - offset);

            // Only the latest call sets where the effect is drawn.
            this.position = position - offset;
            isPlayerWon = true;

            activateEffect();
        }

        public void OnPlayerLost(Vector2 position)
        {
            lostEffectPositions.Add(position - offset);

            this.position = position - offset;
            isPlayerLost = true;

            activateEffect();
        }

        /// <summary>
        /// Clear all player state before the base class turns the effect off, so the next win or
        /// loss starts fresh.
        /// </summary>
        protected override void deactivateEffect()
        {
            isPlayerWon = false;
            isPlayerLost = false;
            wonEffectPositions.Clear();
            lostEffectPositions.Clear();
            base.deactivateEffect();
        }

        #endregion

        #region Drawing

        public override void Draw(SpriteBatch spriteBatch, GameTime gameTime)
        {            
            if (isActive)
            {
                if (isPlayerWon)
                {
                    // The name is set before base.Draw, which draws the effect under this name.
                    testEffectName = "WPS";
                }

                if (isPlayerLost)
                {
                    testEffectName = "LPS";
                }
            }
            base.Draw(spriteBatch, gameTime);
        }

        #endregion
    }
}
