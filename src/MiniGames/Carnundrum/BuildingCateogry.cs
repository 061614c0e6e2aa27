using System;
using System.Collections.Generic;
using SelnoVia.Tools;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using SpriteSheetRuntime;
using DreamEngine;

namespace SelnoVia.MiniGames.Carnundrum
{
    /// <summary>
    /// A Structures category contains pictures of buildings, the user has to select the correct building
    /// which abides to the description provided in the question string.
    /// </summary>
    public class BuildingCateogry : Category
    {
        #region Private Fields
        SpriteSheet gameSheet;
        List<Texture2D> sceneTextures;
        Vector2 position;
        #endregion

        /// <summary>
        /// Sets the navigation sound
        /// Creates a navigator for all the possible answers this category contains
        /// Sets the question that the user is given
        /// </summary>
        /// <param name="player"></param>
        /// <param name="rand"></param>
        public BuildingCateogry(Player player, Random rand)
            : base(player, rand)
        {
            navigateSound = SoundContent.NavigateSubSound;
            // Fixed offset from the player's position at construction; Draw uses this same point,
            // so a later player move does not move the category.
            position = player.Position + new Vector2(30, 76);
            // The category owns exactly one navigator, which LoadContent reaches as navigators[0].
            navigators.Add(new Navigator(Answers.MAX_BUILDINGS, position, Answers.Building, rand, player));
            question = "Where did it happen?";
        }

        /// <summary>
        /// Loads the content specific to this category and adds the anwsers that belong only to this category
        /// to the master answer list
        /// </summary>
        /// <param name="gameSheet"></param>
        /// <param name="buildingTextures"></param>
        /// <param name="sceneTextures"></param>
        /// <param name="sound"></param>
        public void LoadContent(SpriteSheet gameSheet, List<Texture2D> buildingTextures,
                            List<Texture2D> sceneTextures, SoundEffect sound)
        {
            this.gameSheet = gameSheet;
            this.sceneTextures = sceneTextures;
            navigators[0].LoadContent(gameSheet, sound, buildingTextures);

            // Building is added to the answer list only when content loads, not in the
            // constructor.
            answers.Add(Answers.Building);
        }

        /// <summary>
        /// Draws the navigators required and the question
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="gameSheet"></param>
        public override void Draw(SpriteBatch spriteBatch, SpriteSheet gameSheet)
        {
            foreach (Navigator navigator in navigators)
            {
                // Every navigator is drawn at the same stored position with the same size.
                navigator.Draw(spriteBatch, position, new Vector2(145, 50));
            }

            DrawQuestion(spriteBatch, 30f, null);
        }
    }
}
