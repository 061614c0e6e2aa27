/*
 * Cog particle system for Carnundrum. Each burst throws 3 to 10 spinning cogs, and each cog gets a
 * strong upward kick and a random sideways push when it is created. Update then adds a growing
 * downward pull to every particle before the base step moves them, so the cogs rise and then fall
 * back.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using DreamEngine;

using SelnoVia.MiniGames.Poodamonium;

namespace SelnoVia.MiniGames.Carnundrum
{
    public class ClockCogsPS : ParticleSystem
    {

        public ClockCogsPS(int howMany) : base(howMany) 
        { 

        }

        protected override void InitializeConstants()
        {
            textureFilename = "Carnundrum/Textures/Particles/cog";

            minInitialSpeed = 80f;
            maxInitialSpeed = 85f;

            minLifetime = 1f;
            maxLifetime = 1.5f;

            minScale = 0.5f;
            maxScale = 0.6f;

            minRotationSpeed = 3f;
            maxRotationSpeed = 5f;

            minNumParticles = 3;
            maxNumParticles = 10;

            spriteBlendMode = SpriteBlendMode.AlphaBlend;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);

            // Clears any rotation the base setup gave, so every cog starts upright.
            p.Rotation = 0;

            p.Acceleration.Y -= CalculationHelper.RandomBetween(800f , 850f, rand);
            p.Acceleration.X += CalculationHelper.RandomBetween(-150f, 150, rand);            
        }

        public override void Update(GameTime gameTime)
        {
            foreach (Particle particle in particles)
            {
                // Adds 9.8 × elapsed seconds × 200 each frame, so the acceleration keeps growing.
                // At a 1/60 second step that is about 32.7 per frame.
                particle.Acceleration += new Vector2(0f, (float)(9.8 * gameTime.ElapsedGameTime.TotalSeconds) * 200);
            }
            
            base.Update(gameTime);
        }






    }

}
