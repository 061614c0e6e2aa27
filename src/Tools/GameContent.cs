/*
 * Holds game-wide assets in static fields and exposes them through read-only properties, so every
 * screen shares one loaded copy. LoadPriorityContent loads the three run sprite sheets and starts
 * a random looping run animation on loadSprite. This lets something be shown while LoadContent
 * loads the rest. LoadContent creates the containers, then loads sprite sheets, background layers,
 * fonts and textures, and sets IsLoaded only after the last step. Each property returns null until
 * the matching load method has run.
 */
using Microsoft.Xna.Framework.Graphics;
using SpriteSheetRuntime;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using System;

namespace SelnoVia.Tools
{
    public static class GameContent
    {
        private static SpriteFont menuFont;
        private static SpriteFont gameFont;
        private static SpriteSheet loseAnimSheet;
        private static SpriteSheet winAnimSheet;
        private static SpriteSheet globalSheet;
        private static SpriteSheet litterSheet;
        private static Texture2D dot;
        private static Texture2D exitScreen;
        private static Texture2D titleScreen;
        private static Texture2D textBox;
        private static Texture2D sun;
        private static Texture2D skyLine;
        private static List<Texture2D> gameDescriptions;
        private static List<Texture2D> creditsDescriptions;
        private static List<Texture2D> buildingTextures;
        private static TidyManRandomRunSpawn tidyManAnims;
        private static VolumeBar soundBar;
        private static VolumeBar musicBar;
        private static DreamEngine.ParallaxBackground background;
        private static Sprite loadSprite;
        private static SpriteSheet normalRunSheet;
        private static SpriteSheet pooRunSheet;
        private static SpriteSheet scaredRunSheet;
        /// <summary>
        /// Candidate animations for the loading sprite, filled by LoadPriorityContent; each call to
        /// it appends three more entries.
        /// </summary>
        private static List<Animation> loadAnims = new List<Animation>();
        /// <summary>
        /// Becomes true only at the end of LoadContent, so an exception partway through leaves it
        /// false.
        /// </summary>
        private static bool isLoaded = false;

        public static SpriteSheet LoseAnimSheet
        {
            get { return loseAnimSheet; }
        }

        public static SpriteSheet WinAnimSheet
        {
            get { return winAnimSheet; }
        }

        public static SpriteFont MenuFont
        {
            get { return menuFont; }
        }

        public static SpriteFont GameFont
        {
            get { return gameFont; }
        }

        public static Texture2D Dot
        {
            get { return dot; }
        }

        public static Texture2D TextBox
        {
            get { return textBox; }
        }

        public static TidyManRandomRunSpawn TidyManAnims
        {
            get { return tidyManAnims; }
        }

        public static VolumeBar SoundBar
        {
            get { return soundBar; }
        }
        public static VolumeBar MusicBar
        {
            get { return musicBar; }
        }

        public static Texture2D ExitScreen
        {
            get { return exitScreen; }
        }

        public static Texture2D TitleScreen
        {
            get { return titleScreen; }
        }

        /// <summary>
        /// Read by MiniGame for its countdown sprites and passed to both volume bars; null until
        /// LoadContent has run.
        /// </summary>
        public static SpriteSheet GlobalSheet
        {
            get { return globalSheet; }
        }

        public static DreamEngine.ParallaxBackground Background
        {
            get { return background; }
        }

        public static List<Texture2D> GameDescriptions
        {
            get { return gameDescriptions; }
        }

        public static List<Texture2D> CreditsDescriptions
        {
            get { return creditsDescriptions; }
        }

        public static List<Texture2D> BuildingTextures
        {
            get { return buildingTextures; }
        }

        public static SpriteSheet LitterSheet
        {
            get { return litterSheet; }
        }

        public static Texture2D Sun
        {
            get { return sun; }
        }

        public static Texture2D SkyLine
        {
            get { return skyLine; }
        }

        public static bool IsLoaded
        {
            get { return isLoaded; }
        }

        public static Sprite LoadSprite
        {
            get { return loadSprite; }
        }

        public static SpriteSheet NormalRunSheet
        {
            get { return normalRunSheet; }
        }

        public static SpriteSheet PooRunSheet
        {
            get { return pooRunSheet; }
        }

        public static SpriteSheet ScaredRunSheet
        {
            get { return scaredRunSheet; }
        }

        /// <summary>
        /// Must run before getRandomLoadAnim, which indexes loadAnims.
        /// </summary>
        public static void LoadPriorityContent(ContentManager content)
        {
            loadSprite = new Sprite();
            normalRunSheet = content.Load<SpriteSheet>("Poodamonium/Spritesheets/sprite_normal_run");
            pooRunSheet = content.Load<SpriteSheet>("Poodamonium/Spritesheets/sprite_poo_run");
            scaredRunSheet = content.Load<SpriteSheet>("Poodamonium/Spritesheets/sprite_scared_run");
            // Each animation pairs a run sheet with its first frame name; the poo run passes 21
            // and 20 where the other two pass 20 and 30.
            loadAnims.Add(new Animation(normalRunSheet, 20, 30, "run1", true));
            loadAnims.Add(new Animation(PooRunSheet, 21, 20, "prun1", true));
            loadAnims.Add(new Animation(ScaredRunSheet, 20, 30, "srun1", true));
            loadSprite.Play(getRandomLoadAnim());
        }

        public static Animation getRandomLoadAnim()
        {
            // The upper bound of Next is exclusive, so with three animations the result is 0, 1 or
            // 2. With an empty list the index is 0 and the lookup throws. A new Random is created
            // on each call.
            return loadAnims[new Random().Next(0, loadAnims.Count)];
        }

        public static void LoadContent(ContentManager content)
        {
            // The objects and lists are created before the helpers run, because
            // loadParallaxBackground adds to buildingTextures and background.
            tidyManAnims = new TidyManRandomRunSpawn();
            background = new DreamEngine.ParallaxBackground();
            soundBar = new VolumeBar();
            musicBar = new VolumeBar();
            gameDescriptions = new List<Texture2D>();
            creditsDescriptions = new List<Texture2D>();
            buildingTextures = new List<Texture2D>();
            // Sprite sheets load first because the volume bars later receive globalSheet.
            loadSpriteSheets(content);
            loadParallaxBackground(content);
            loadFonts(content);
            tidyManAnims.LoadContent(content);
            // Three tidy-man sprites are registered with the values 100, 300 and 500.
            tidyManAnims.AddSprite(new Sprite(), 100);
            tidyManAnims.AddSprite(new Sprite(), 300);
            tidyManAnims.AddSprite(new Sprite(), 500);
            // Game description textures are named 0 to 3 and credits textures 0 to 6 in their
            // folders, so adding an image means adding the asset and raising the loop bound.
            for (int i = 0; i < 4; i++)
            {
                gameDescriptions.Add(content.Load<Texture2D>("Textures/Game_descriptions/" + i));
            }
            for (int i = 0; i < 7; i++)
            {
                creditsDescriptions.Add(content.Load<Texture2D>("Textures/Credits_descriptions/" + i));
            }
            dot = content.Load<Texture2D>("Textures/Misc/pixel");
            exitScreen = content.Load<Texture2D>("Textures/Screens/quitback");
            titleScreen = content.Load<Texture2D>("Textures/Screens/titleback");
            textBox = content.Load<Texture2D>("Textures/Misc/textbox");
            // Both volume bars take the global sheet, so these calls must stay after
            // loadSpriteSheets.
            soundBar.LoadContent(content, globalSheet);
            musicBar.LoadContent(content, globalSheet);
            isLoaded = true;
        }

        private static void loadParallaxBackground(ContentManager content)
        {
            // The sun and skyline are kept in their own fields as well as added to the background,
            // so other code can read them through the Sun and SkyLine properties.
            sun = content.Load<Texture2D>("Textures/Paralax/sun");
            skyLine = content.Load<Texture2D>("Textures/Paralax/skyline");
            // Five landmark textures go into buildingTextures; they are not added to the
            // background here.
            buildingTextures.Add(content.Load<Texture2D>("Textures/Paralax/stonehenge"));
            buildingTextures.Add(content.Load<Texture2D>("Textures/Paralax/bigben"));
            buildingTextures.Add(content.Load<Texture2D>("Textures/Paralax/angel"));
            buildingTextures.Add(content.Load<Texture2D>("Textures/Paralax/tower"));
            buildingTextures.Add(content.Load<Texture2D>("Textures/Paralax/eye"));
            // Layers are added in this order. The second argument is 0 for the sky, skyline, big
            // hill and sun, and between 0.075 and 0.5 for the clouds and hills.
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/sky"), 0f);
            background.AddTexture(skyLine, 0f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/bighill"), 0f);
            background.AddTexture(sun, 0f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/cloud1"), 0.5f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/cloud2"), 0.35f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/cloud3"), 0.1f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/cloud4"), 0.15f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/cloud5"), 0.075f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/hill1"), 0.15f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/hill2"), 0.17f);
            background.AddTexture(content.Load<Texture2D>("Textures/Paralax/hill3"), 0.2f);
        }

        private static void loadFonts(ContentManager content)
        {
            menuFont = content.Load<SpriteFont>("Fonts/menufont");
            gameFont = content.Load<SpriteFont>("Fonts/Ingame");
        }

        private static void loadSpriteSheets(ContentManager content)
        {
            // These four sheets come from the shared Spritesheets folder; the run sheets are
            // loaded earlier by LoadPriorityContent.
            litterSheet = content.Load<SpriteSheet>("Spritesheets/litter");
            winAnimSheet = content.Load<SpriteSheet>("Spritesheets/sprite_win");
            loseAnimSheet = content.Load<SpriteSheet>("Spritesheets/sprite_lose");
            globalSheet = content.Load<SpriteSheet>("Spritesheets/global");
        }
    }
}
