// Writes the game's placeholder content: blank textures, silent
// sounds and sprite sheets as LZ4-compressed .xnb files under <src>/Content, then the intro video
// placeholder and the effects and XACT files. The fonts are built by dotnet-mgcb (Fonts/Fonts.mgcb)
// and the PooPatrol level is a plain text file; neither is written here.
//
//     dotnet run --project tools/MakeContent -- src
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

static class Program
{
    const int ScreenWidth = 1280, ScreenHeight = 720;

    /// <summary>
    /// Main sets this before any writer runs, and XnbPath joins it with each asset name, so every
    /// texture, sound and sheet written here lands under &lt;src&gt;/Content.
    /// </summary>
    static string contentDir;

    static void Main(string[] args)
    {
        // The source directory is the first command-line argument; with no argument, indexing args
        // throws before any file is written.
        string srcDir = args[0];
        contentDir = Path.Combine(srcDir, "Content");

        // These three writers read only contentDir, so they need no order among themselves, only
        // that they run after it is set.
        WriteTextures();
        WriteSounds();
        WriteSpriteSheets();

        // IntroVideo is given the Content folder itself, while Media is given srcDir because it
        // places effects under Content/Effects and the XACT files directly in srcDir.
        IntroVideo.Write(Path.Combine(srcDir, "Content"));
        Media.Write(srcDir);
    }

    static void WriteTextures()
    {
        // Drawn at natural size over the whole screen, or parallax layers tiled by their width.
        List<string> fullScreen = new List<string> {
            "Textures/Screens/splash", "Textures/Screens/titleback", "Textures/Screens/quitback",
            "Textures/Misc/textbox", "Textures/Backgrounds/sampleback",
            "Poodamonium/Textures/level", "Poodamonium/Textures/level_dark",
            "Carnundrum/Textures/Intro/introbg", "Carnundrum/Textures/Intro/introfg",
        };
        // Numbered counts from first for count names, so this adds Textures/Game_descriptions/0
        // through Textures/Game_descriptions/3.
        fullScreen.AddRange(Numbered("Textures/Game_descriptions/", 0, 4));
        fullScreen.AddRange(Numbered("Textures/Credits_descriptions/", 0, 7));
        fullScreen.AddRange(new[] { "sun", "skyline", "stonehenge", "bigben", "angel", "tower", "eye", "sky", "bighill",
            "cloud1", "cloud2", "cloud3", "cloud4", "cloud5", "hill1", "hill2", "hill3" }.Select(n => "Textures/Paralax/" + n));
        fullScreen.AddRange(new[] { "Headers/headerwin", "Headers/headerlose", "Headers/headerdraw",
            "Footers/footergamewin", "Footers/footergamedraw", "Footers/footergamelose",
            "Footers/footerroundwin", "Footers/footerrounddraw", "Footers/footerroundlose" }.Select(n => "Textures/Endgame/" + n));
        fullScreen.AddRange(Numbered("Wastefall/Textures/Intros/", 0, 4));
        fullScreen.AddRange(Numbered("Poodamonium/Textures/Intros/", 0, 4));
        fullScreen.AddRange(Numbered("Carnundrum/Textures/Intros/", 0, 4));
        // Every full-screen texture gets the same 1280 x 720 size, whatever its eventual use.
        foreach (string name in fullScreen)
        {
            Grey(name, ScreenWidth, ScreenHeight);
        }

        // Particles.
        List<string> particles = new List<string> {
            "Textures/Particles/pos", "Textures/Particles/neg", "Textures/Particles/gain", "Textures/Particles/loss",
            "Textures/Particles/cloud", "Textures/Particles/star", "Particles/music",
            "Poodamonium/Textures/poo_particle", "Poodamonium/Textures/dust",
            "Carnundrum/Textures/Particles/cog", "Carnundrum/Textures/Particles/bolt",
        };
        // Each litter type gets two particle textures, for example
        // Textures/LitterPieces/Glass/glassp0 and glassp1.
        foreach (string litter in new[] { "Glass/glassp", "Plastic/plasticp", "Paper/paperp", "Metal/metalp" })
        {
            particles.AddRange(Numbered("Textures/LitterPieces/" + litter, 0, 2));
        }
        particles.AddRange(new[] { "blue", "red", "yellow", "green", "shutter", "autopilot", "spanner", "smoke",
            "lockout", "plus4_alpha", "minus5_alpha" }.Select(n => "Wastefall/Textures/Particles/" + n));
        foreach (string name in particles)
        {
            Grey(name, 32, 32);
        }

        // Loaded but never drawn.
        Grey("Wastefall/Textures/intro", 8, 8);
        // This gives Carnundrum/Textures/Intro/intro0 through intro3, kept tiny at 8 x 8 since
        // nothing draws them.
        foreach (string name in Numbered("Carnundrum/Textures/Intro/intro", 0, 4))
        {
            Grey(name, 8, 8);
        }

        Grey("Poodamonium/Textures/poo0", 100, 80);
        Grey("Poodamonium/Textures/poo1", 100, 80);
        Grey("Poodamonium/Textures/poo2", 100, 80);
        // Building_thumbnails/0 through 4 share the 255 x 155 size of the "car" sprite in the
        // Carnundrum static sheet.
        foreach (string name in Numbered("Carnundrum/Textures/Building_thumbnails/", 0, 5))
        {
            Grey(name, 255, 155);
        }

        // PooPatrol: the world is split into 20 x 20 cells of at least 20 pixels.
        Grey("PooPatrol/Textures/Environment/grass", 64, 64);
        // Split into 20 x 20 cells, a 1000-pixel world gives 50-pixel cells, above the 20-pixel
        // minimum.
        Grey("PooPatrol/Textures/Environment/world", 1000, 1000);
        Grey("PooPatrol/Textures/Environment/bin", 80, 80);
        Grey("PooPatrol/Textures/player", 50, 50);
        Grey("PooPatrol/Textures/poo", 20, 20);
        Grey("PooPatrol/Textures/camera", 64, 64);

        // SampleGame.
        Grey("Textures/Misc/cross", 64, 64);
        Grey("Textures/Misc/sampleeffect", 300, 300);

        // Tinted by the code, so white.
        Texture("Textures/Misc/pixel", 1, 1, 255, 255);
        // Numbers/0 through 3 are opaque white at 100 x 120, so any tint colour multiplied in
        // comes out unchanged.
        foreach (string name in Numbered("Textures/Endgame/Numbers/", 0, 4))
        {
            Texture(name, 100, 120, 255, 255);
        }
    }

    static void WriteSounds()
    {
        List<string> sounds = new List<string> {
            "Carnundrum/Sounds/camera", "Carnundrum/Sounds/car", "Carnundrum/Sounds/alarmclock", "Carnundrum/Sounds/click",
            "Wastefall/Sounds/speedup", "Wastefall/Sounds/funnel_shot", "Wastefall/Sounds/out",
            "Poodamonium/Sounds/hit_obstacle", "PooPatrol/Sounds/fart", "Sound/effect",
        };
        sounds.AddRange(new[] { "countdown", "finalcountdown", "switch", "scoreplus", "scoreminus", "eventbad",
            "eventgood", "win", "lose", "right_button" }.Select(n => "Sound/MiniGame/" + n));
        sounds.AddRange(new[] { "navigate", "navigatesub", "change", "back", "select" }.Select(n => "Sound/Menus/" + n));
        foreach (string name in sounds)
        {
            // Every sound gets the same body from Xnb.Silence, with the sound reader as its only
            // type reader.
            Xnb.Write(XnbPath(name), new[] { Xnb.SoundReader }, w => Xnb.Silence(w, 100));
        }
    }

    static void WriteSpriteSheets()
    {
        // The countdown images "0".."3" must be at indices 0..3.
        Sheet("Spritesheets/global",
            Sprites(380, 220, "0", "1", "2", "3"),
            Sprites(1024, 100, "bottom"),
            Sprites(240, 520, "section"),
            Sprites(40, 40, "button_start", "button0", "button1", "button2", "button3", "correctbutton",
                "incorrectbutton", "volume"),
            Sprites(40, 30, "choicearrow"),
            Sprites(260, 200, Numbered("tn", 0, 3)),
            Sprites(260, 200, Numbered("creditstn", 0, 7)),
            Sprites(350, 300, "star"),
            Sprites(60, 40, "on", "off"),
            Sprites(50, 50, "logo"),
            Sprites(40, 30, Numbered("block", 0, 5)),
            Sprites(40, 30, "border"),
            Sprites(60, 60, "round"),
            Sprites(45, 55, "bigarrow"),
            Sprites(200, 60, "meterback"));
        Sheet("Spritesheets/litter", Sprites(40, 60, new[] { "glassp", "plasticp", "paperp", "metalp" }
            .SelectMany(n => Numbered(n, 0, 3)).ToArray()));
        // An empty prefix gives the names "1" through "10", so "1" sits at index 0 of this sheet.
        Sheet("Spritesheets/sprite_win", Sprites(100, 210, Numbered("", 1, 10)));
        Sheet("Spritesheets/sprite_lose", Sprites(100, 210, Numbered("", 1, 24)));

        // Animations: the frames from index 0 in order, the start name first.
        string pd = "Poodamonium/Spritesheets/";
        // The frames are run1 through run20 at indices 0 through 19, with run1 first as the
        // animation's start.
        Sheet(pd + "sprite_normal_run", Sprites(100, 110, Numbered("run", 1, 20)));
        Sheet(pd + "sprite_poo_run", Sprites(100, 110, Numbered("prun", 1, 21)));
        Sheet(pd + "sprite_scared_run", Sprites(100, 110, Numbered("srun", 1, 20)));
        Sheet(pd + "sprite_bin", Sprites(100, 110, Numbered("bin", 1, 26)));
        Sheet(pd + "sprite_fall", Sprites(100, 110, Numbered("fall", 1, 18)));
        Sheet(pd + "sprite_pp", Sprites(100, 110, Numbered("pp", 1, 26)));
        Sheet(pd + "sprite_ready", Sprites(100, 110, Numbered("ready", 1, 16)));
        // The long prefix is the frame name stem; the frames are that stem followed by 1 through
        // 20, each 80 x 60.
        Sheet(pd + "sprite_dogsit", Sprites(80, 60, Numbered("03_Tidydog_sit_animation_ingame_", 1, 20)));
        // "beam" is the torch box that must reach the buttons ahead of the player.
        Sheet(pd + "static",
            Sprites(150, 140, "beam"),
            Sprites(80, 80, "bin"),
            Sprites(40, 30, "label"),
            Sprites(50, 40, "poo0"),
            Sprites(60, 80, Numbered("obstacle", 0, 5)));

        string wf = "Wastefall/Spritesheets/";
        Sheet(wf + "static",
            Sprites(260, 260, "aura"),
            Sprites(64, 64, "lockout", "autopilot"),
            Sprites(630, 330, "gauge"),
            Sprites(250, 20, "needle"),
            Sprites(50, 50, "padlock", "spanner", "help", "eyes"));
        Sheet(wf + "funnel", Sprites(120, 100, Numbered("funnel", 1, 30)));
        Sheet(wf + "shutter", Sprites(400, 300, Numbered("shutter_animation3_", 0, 27)));
        // Each colour yields two 30-frame sheets, for example bin_yellow_left with yellow_l1
        // through yellow_l30 and bin_yellow_right with yellow_r1 through yellow_r30.
        foreach (string colour in new[] { "yellow", "red", "green", "blue" })
        {
            Sheet(wf + "bin_" + colour + "_left", Sprites(200, 150, Numbered(colour + "_l", 1, 30)));
            Sheet(wf + "bin_" + colour + "_right", Sprites(200, 150, Numbered(colour + "_r", 1, 30)));
        }

        string cd = "Carnundrum/Spritesheets/";
        Sheet(cd + "static",
            Sprites(255, 155, "car"),
            Sprites(300, 100, "numberplate"),
            Sprites(160, 160, "clock"),
            Sprites(500, 300, "polaroid", "polaroidfill"),
            Sprites(50, 50, "tick", "cross"),
            Sprites(308, 33, "scorebar"),
            Sprites(24, 33, "runicon"));
        // Car parts "0".."3" at indices 0..3: wheels, decal, back, front; each the size of "car".
        for (int i = 0; i < 5; i++)
        {
            // The loop writes car_0 through car_4, each with the four parts in the order the
            // indices require.
            Sheet(cd + "car_" + i, Sprites(255, 155, "0", "1", "2", "3"));
        }
    }

    static string[] Numbered(string prefix, int first, int count)
    {
        // With count 0 this returns an empty array; a negative count makes Enumerable.Range throw.
        return Enumerable.Range(first, count).Select(i => prefix + i).ToArray();
    }

    static (string Name, int Width, int Height)[] Sprites(int width, int height, params string[] names)
    {
        // Every name in one call shares the same size, so a group such as Sprites(40, 40, ...)
        // stands for a row of equally sized sprites.
        return names.Select(n => (n, width, height)).ToArray();
    }

    static string XnbPath(string assetName)
    {
        return Path.Combine(contentDir, assetName + ".xnb");
    }

    static void Grey(string assetName, int width, int height)
    {
        // Grey is the mid value 128 on all three colour channels, with alpha also 128, giving the
        // translucent flat grey used for most placeholders.
        Texture(assetName, width, height, 128, 128);
    }

    static void Texture(string assetName, int width, int height, byte grey, byte alpha)
    {
        // One grey value fills red, green and blue, so these textures have no hue.
        Xnb.Write(XnbPath(assetName), new[] { Xnb.TextureReader },
            w => Xnb.Texture(w, width, height, grey, grey, grey, alpha));
    }

    /// <summary>
    /// A sheet whose sprites, in the order given, all start at the top-left corner of one flat
    /// translucent grey texture as large as the largest sprite.
    /// </summary>
    static void Sheet(string assetName, params (string Name, int Width, int Height)[][] groups)
    {
        // Flattening keeps the groups and their sprites in the given order, so a name's index is
        // its position across all groups. For the global sheet, "0" through "3" come first and get
        // indices 0 through 3.
        var sprites = groups.SelectMany(g => g).ToArray();
        // The texture is sized to the widest and tallest sprite, possibly taken from different
        // sprites. The global sheet's 1024 x 520 comes from "bottom"'s width and "section"'s
        // height. With no sprites at all, Max throws.
        int width = sprites.Max(s => s.Width);
        int height = sprites.Max(s => s.Height);
        Xnb.Write(XnbPath(assetName), new[] { Xnb.SheetReader, Xnb.TextureReader }, w =>
        {
            // The sheet reader comes first in the reader list and the texture reader second; this
            // 2 is the 1-based index of the texture reader, marking the nested texture object that
            // follows.
            w.Write7BitEncodedInt(2);
            Xnb.Texture(w, width, height, 128, 128, 128, 128);
            // Rectangles come first, one per sprite, each at x 0 and y 0 with the sprite's own
            // size, so every sprite covers the top-left part of the shared texture.
            w.Write(sprites.Length);
            foreach (var s in sprites)
            {
                w.Write(0);
                w.Write(0);
                w.Write(s.Width);
                w.Write(s.Height);
            }
            // Next comes a second list, of name and index pairs, in the same order as the
            // rectangles. Each index is the position of that sprite's rectangle, so name "2" maps
            // to rectangle 2.
            w.Write(sprites.Length);
            for (int i = 0; i < sprites.Length; i++)
            {
                w.Write(sprites[i].Name);
                w.Write(i);
            }
        });
    }
}
