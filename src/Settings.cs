/*
 * Keeps one flag per minigame recording whether its intro has been used. useIntro sets a flag and
 * getIntroState reads it. Any minigame that is neither Poodamonium nor Wastefall shares the third
 * flag. All flags start false, and nothing here clears them.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using DreamEngine;
using DreamEngine.Tutorial;
using SelnoVia.Tools;
using SpriteSheetRuntime;

namespace SelnoVia
{
    public static class Settings
    {
        private static bool poodaIntroRun;
        private static bool wfIntroRun;
        private static bool carnunIntroRun;

        public static void useIntro(MiniGame m)
        {
            if (m is MiniGames.Poodamonium.PoodamoniumGame)
            {
                poodaIntroRun = true;
            }
            else if(m is MiniGames.Wastefall.WasteFallGame)
            {
                wfIntroRun = true;
            }
            else
            {
                carnunIntroRun = true;
            }
        }

        public static bool getIntroState(MiniGame m)
        {
            if (m is MiniGames.Poodamonium.PoodamoniumGame)
            {
                return poodaIntroRun;
            }
            if (m is MiniGames.Wastefall.WasteFallGame)
            {
                return wfIntroRun;
            }
            return carnunIntroRun;
        }
    }
}
