/*
 * Holds the shared sound effects as static fields, loaded once through a ContentManager and read
 * through getters. LoadContent must run before any getter is used; until then each getter returns
 * null, the default for a static reference field. Mini-game sounds come from Sound/MiniGame and
 * menu sounds from Sound/Menus.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace SelnoVia.Tools
{
    public static class SoundContent
    {
        #region SoundEffects declarations
        static SoundEffect countDownSound;
        static SoundEffect finalCountDownSound;

        static SoundEffect switchSound;
        static SoundEffect scorePlusSound;
        static SoundEffect scoreMinusSound;
        static SoundEffect eventBadSound;
        static SoundEffect eventGoodSound;
        static SoundEffect winSound;
        static SoundEffect loseSound;
        static SoundEffect correctButtonSound;

        static SoundEffect navigateSound;
        static SoundEffect changeSound;
        static SoundEffect navigateSubSound;
        static SoundEffect backSound;
        static SoundEffect selectSound;
        #endregion

        #region Properties
        /// <summary>
        /// Getters only, with no setters, so LoadContent is the only way the sounds change.
        /// </summary>
        public static SoundEffect SwitchSound
        {
            get { return switchSound; }
        }

        public static SoundEffect ScorePlusSound
        {
            get { return scorePlusSound; }
        }

        public static SoundEffect ScoreMinusSound
        {
            get { return scoreMinusSound; }
        }

        public static SoundEffect EventBadSound
        {
            get { return eventBadSound; }
        }

        public static SoundEffect EventGoodSound
        {
            get { return eventGoodSound; }
        }

        public static SoundEffect WinSound
        {
            get { return winSound; }
        }

        public static SoundEffect LoseSound
        {
            get { return loseSound; }
        }

        /// <summary>
        /// Played by ButtonBash when a pair of buttons matches; loaded from the right_button asset.
        /// </summary>
        public static SoundEffect CorrectButtonSound
        {
            get { return correctButtonSound; }
        }

        public static SoundEffect NavigateSound
        {
            get { return navigateSound; }
        }

        /// <summary>
        /// BuildingCateogry reads this in its constructor as its navigation sound, so LoadContent
        /// must have run before that category is built or it holds null.
        /// </summary>
        public static SoundEffect NavigateSubSound
        {
            get { return navigateSubSound; }
        }

        public static SoundEffect BackSound
        {
            get { return backSound; }
        }

        public static SoundEffect SelectSound
        {
            get { return selectSound; }
        }

        public static SoundEffect ChangeSound
        {
            get { return changeSound; }
        }

        public static SoundEffect FinalCountDownSound
        {
            get { return finalCountDownSound; }
        }

        public static SoundEffect CountDownSound
        {
            get { return countDownSound; }
        }
        #endregion

        /// <summary>
        /// Assigns every field from content.Load; a missing asset makes the load throw partway,
        /// leaving the fields after it null.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            // Calling again replaces each reference with what this content manager returns;
            // unloading that manager disposes these effects while the fields still point at them.
            countDownSound = content.Load<SoundEffect>("Sound/MiniGame/countdown");
            finalCountDownSound = content.Load<SoundEffect>("Sound/MiniGame/finalcountdown");
            switchSound = content.Load<SoundEffect>("Sound/MiniGame/switch");
            scorePlusSound = content.Load<SoundEffect>("Sound/MiniGame/scoreplus");
            scoreMinusSound = content.Load<SoundEffect>("Sound/MiniGame/scoreminus");
            eventBadSound = content.Load<SoundEffect>("Sound/MiniGame/eventbad");
            eventGoodSound = content.Load<SoundEffect>("Sound/MiniGame/eventgood");
            winSound = content.Load<SoundEffect>("Sound/MiniGame/win");
            loseSound = content.Load<SoundEffect>("Sound/MiniGame/lose");
            correctButtonSound = content.Load<SoundEffect>("Sound/MiniGame/right_button");
            navigateSound = content.Load<SoundEffect>("Sound/Menus/navigate");
            navigateSubSound = content.Load<SoundEffect>("Sound/Menus/navigatesub");
            changeSound = content.Load<SoundEffect>("Sound/Menus/change");
            backSound = content.Load<SoundEffect>("Sound/Menus/back");
            selectSound = content.Load<SoundEffect>("Sound/Menus/select");
        }
    }
}
