/*
 * Bundles six particle systems for one player and drives them from that player's events and state.
 * The constructor subscribes to the events: a score fires bursts at the bin, an obstacle hit fires
 * fail bursts near the player, and carrying poo sets a flag that scoring clears. Initialize,
 * LoadContent, Update and Draw each forward to the systems. Update also emits a poo trail each
 * frame while the flag is set and run dust each frame while no other animation plays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using DreamEngine;
using SelnoVia.Tools;

namespace SelnoVia.MiniGames.Poodamonium
{
    public class PooAndRunEffects : IEffect
    {
        Player player;
        BinnedPooPS binPooEffect;
        RunningWithPooPS runPooEffect;
        RunDustPS runDustEffect;
        PositivePS positive;
        NegativePS negative;
        FailPS fail;
        bool isCarryingPoo;
        public PooAndRunEffects(Player player)
        {
            this.player = player;
            binPooEffect = new BinnedPooPS(1);
            runPooEffect = new RunningWithPooPS(1);
            runDustEffect = new RunDustPS(1);
            positive = new PositivePS(10);
            negative = new NegativePS(10);
            fail = new FailPS(10);
            // Both OnScore handlers run on each score: this one fires the bin and positive bursts
            // 30 pixels right of the bin, and the later one clears the carrying flag.
            player.OnScore += new Player.OnPlayerEvent(delegate() { binPooEffect.AddParticles(player.BinPosition+new Vector2(30,0)); positive.AddParticles(player.BinPosition + new Vector2(30, 0));});
            player.OnPlayOnceAnimation += new Player.OnAnimationEvent(playHitEffects);
            // The flag stays set until the next score, and while it is set Update emits trail
            // particles.
            player.OnCarryPoo += new Player.OnPlayerEvent(delegate() { isCarryingPoo = true; });
            player.OnScore += new Player.OnPlayerEvent(delegate() { isCarryingPoo = false; });
        }
        void playHitEffects(Animation animation,SpriteEffects spriteEffects, IAnimationAction sender,RunType type)
        {
            // Only animations whose sender is an Obstacle trigger the fail and negative bursts;
            // other senders are ignored.
            if (sender is Obstacle) { fail.AddParticles(player.Position + new Vector2(100,50)); negative.AddParticles(player.Position + new Vector2(100, 50)); }
            
        }
        public void Initialize()
        {
            binPooEffect.Initialize();
            runPooEffect.Initialize();
            runDustEffect.Initialize();
            positive.Initialize();
            fail.Initialize();
            negative.Initialize();
        }
        public void LoadContent(ContentManager content)
        {
            binPooEffect.LoadContent(content);
            runPooEffect.LoadContent(content);
            runDustEffect.LoadContent(content);
            positive.LoadContent(content);
            negative.LoadContent(content);
            fail.LoadContent(content);
        }
        public void Update(GameTime gameTime)
        {
            binPooEffect.Update(gameTime);
            runPooEffect.Update(gameTime);
            runDustEffect.Update(gameTime);
            positive.Update(gameTime);
            negative.Update(gameTime);
            fail.Update(gameTime);
            // Particles are emitted once per Update call, so trail density follows the update
            // rate.
            if (isCarryingPoo) runPooEffect.AddParticles(player.Position + new Vector2(100,30));
            if (!player.isPlayingOtherAnimation)
            {
                // Direction is reset to true each frame and flipped only when the player's
                // direction is negative, so a direction of zero counts as true.
                runDustEffect.ChangeDirection(true);
                if (player.Direction < 0) runDustEffect.ChangeDirection(false);
                runDustEffect.AddParticles(player.Position + new Vector2(50, 100));
            }
            
        }
        public void Draw(SpriteBatch spriteBatch,GameTime gameTime)
        {
            binPooEffect.Draw(spriteBatch);
            runPooEffect.Draw(spriteBatch);
            runDustEffect.Draw(spriteBatch);
            positive.Draw(spriteBatch);
            negative.Draw(spriteBatch);
            fail.Draw(spriteBatch);
            
        }
    }
}
