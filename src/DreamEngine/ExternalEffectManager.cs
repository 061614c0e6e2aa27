using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace DreamEngine
{
    /// <summary>
    /// Holds a player's effects under integer keys. Subclasses add them in their constructor;
    /// the owner initializes, loads and updates them all here and draws each one itself through
    /// GetEffect.
    /// </summary>
    public class ExternalEffectManager
    {
        /// <summary>
        /// May be null.
        /// </summary>
        protected ScreenManager screenManager;

        protected Dictionary<int, IEffect> effects;

        public ExternalEffectManager(ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            effects = new Dictionary<int, IEffect>();
        }

        public IEffect GetEffect(int key)
        {
            return effects[key];
        }

        public void Initialize()
        {
            foreach (IEffect effect in effects.Values)
            {
                effect.Initialize();
            }
        }

        public void LoadContent(ContentManager content)
        {
            foreach (IEffect effect in effects.Values)
            {
                effect.LoadContent(content);
            }
        }

        public void Update(GameTime gameTime)
        {
            foreach (IEffect effect in effects.Values)
            {
                effect.Update(gameTime);
            }
        }
    }
}
