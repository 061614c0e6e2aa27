using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SelnoVia.Tools {
    /// <summary>
    /// Flaying Vehicle stuff
    /// </summary>
    public class FlyingVehicle {

        Sprite sprite;

        Vector2 position;

        string sheetId;
        
        /// <summary>
        /// direction holds the signed per-frame step in pixels, not an angle.
        /// </summary>
        float speed,direction;


        public float X { get { return position.X; } }

        public float Speed { get { return speed;} }

        public FlyingVehicle(Vector2 position, string sheetId, float speed) {

            this.position = position;
            this.sheetId = sheetId;
            this.speed = speed;

            // Sets the sign of movement from the starting X.
            RepositionToSpawn(position.X);
        }
        public FlyingVehicle(Vector2 position, Animation animation, float speed) {

            this.position = position;
            this.speed = speed;

            this.sprite = new Sprite();
            sprite.Play(animation);

            RepositionToSpawn(position.X);
        }

        /// <summary>
        /// Update the position based on speed and direction
        /// </summary>
        /// <param name="gameTime"></param>
        public virtual void Update(GameTime gameTime) {
            // Moves by a fixed amount each frame, independent of elapsed time.
            position.X += direction;
        }

        /// <summary>
        /// Sets the position of the vehicle to the x parameter and positive/negative speed
        /// depending which side the ground vehicle is spawning on
        /// </summary>
        public void RepositionToSpawn(float x) {
            // A start at negative X is treated as the left side and moves right; any other X moves
            // left.
            if (x < 0)
                direction = +speed; // left side
            else
                direction = -speed; // right side
            position.X = x;
        }

        ///<summary>
        ///Draw the current vehicle if it's in the sprite sheet
        ///</summary>
        public virtual void Draw(SpriteBatch spriteBatch) {
            // A vehicle built with a sheet id draws from the global sheet; one built with an
            // animation draws its sprite instead.
            if (!string.IsNullOrEmpty(sheetId)) {
                spriteBatch.Draw(GameContent.GlobalSheet.Texture,
                                 position,
                                 GameContent.GlobalSheet.SourceRectangle(sheetId),
                                 Color.White);
            }

            if (sprite != null) {
                sprite.Draw(spriteBatch, position, Color.White);
            }
        }
    }
}
