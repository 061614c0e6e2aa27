/*
 * Registers a single selection effect for the given player in the inherited effects collection,
 * under the SELECTION key, after the base class has received the screen manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Carnundrum
{ 
    public class EffectsManager : ExternalEffectManager
    { 
        public const int SELECTION = 0;

        public EffectsManager(ScreenManager screenManager, Player player) : base(screenManager)
        {
            this.effects.Add(SELECTION, new SelectionEffects(player));
        } 
    } 
}
