using System.IO;
using System.Text;

/// <summary>
/// Writes the placeholder effects and XACT files in the binary forms MonoGame 3.8.3 DesktopGL
/// reads: effects as .xnb holding an MGFX blob (OpenGL profile, GLSL text), the XACT project,
/// an in-memory wave bank with one silent PCM wave, and a sound bank whose cues loop that wave.
/// </summary>
static class Media
{
    const string CueBankName = "soundbank";
    const string WaveBankName = "wavebank";
    const int SampleRate = 8000;
    const int SampleCount = 4000;   // half a second, mono, 16-bit
    const byte ZeroDecibels = 0xb4; // XACT's byte for a volume of 0 dB

    static readonly string[] Cues = {
        "menu0", "menu1", "menu2", "wastefall", "poodamonium", "carnundrum_intro", "carnundrum"
    };

    const string FragmentHeader =
        "#ifdef GL_ES\nprecision mediump float;\nprecision mediump int;\n#endif\n\n" +
        "uniform vec4 ps_uniforms_vec4[2];\nuniform sampler2D ps_s0;\n" +
        "varying vec4 vFrontColor;\nvarying vec4 vTexCoord0;\n\n";

    // Register 0 holds shimmerFrequency, register 1 shimmerAmplitude: each line of the texture
    // is shifted sideways by a sine of its height.
    const string ShimmerShader = FragmentHeader +
        "void main()\n{\n" +
        "\tvec2 uv = vTexCoord0.xy;\n" +
        "\tuv.x += sin(uv.y * ps_uniforms_vec4[0].x) * ps_uniforms_vec4[1].x;\n" +
        "\tgl_FragColor = texture2D(ps_s0, uv) * vFrontColor;\n}\n";

    // Register 0 holds the bool (MonoGame stores it as a float), register 1 flashAmount.
    const string FlashShader = FragmentHeader +
        "void main()\n{\n" +
        "\tvec4 color = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;\n" +
        "\tif (ps_uniforms_vec4[0].x != 0.0)\n" +
        "\t\tcolor.rgb = mix(color.rgb, vec3(1.0), clamp(ps_uniforms_vec4[1].x, 0.0, 1.0));\n" +
        "\tgl_FragColor = color;\n}\n";

    const byte Bool = 1, Single = 3;

    public static void Write(string srcDir)
    {
        string effects = Path.Combine(srcDir, "Content", "Effects");
        Directory.CreateDirectory(effects);
        File.WriteAllBytes(Path.Combine(effects, "Shimmer.xnb"), Xnb(Effect("Shimmer", ShimmerShader,
            ("shimmerFrequency", Single, 0f), ("shimmerAmplitude", Single, 0.01f))));
        File.WriteAllBytes(Path.Combine(effects, "ChangePiece.xnb"), Xnb(Effect("ChangePiece", FlashShader,
            ("fadeActive", Bool, 0f), ("flashAmount", Single, 0f))));
        File.WriteAllBytes(Path.Combine(effects, "Correct.xnb"), Xnb(Effect("Correct", FlashShader,
            ("correctActive", Bool, 0f), ("flashAmount", Single, 0f))));

        File.WriteAllBytes(Path.Combine(srcDir, "xactproj.xgs"), Settings());
        File.WriteAllBytes(Path.Combine(srcDir, "wavebank.xwb"), WaveBank());
        File.WriteAllBytes(Path.Combine(srcDir, "soundbank.xsb"), SoundBank());
    }

    /// <summary>
    /// An uncompressed DesktopGL .xnb holding one effect, read by MonoGame's EffectReader.
    /// </summary>
    static byte[] Xnb(byte[] effect)
    {
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(Encoding.ASCII.GetBytes("XNBd"));
        w.Write((byte)5);
        w.Write((byte)0);
        w.Write(0); // file size, set below
        w.Write7BitEncodedInt(1);
        w.Write("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework");
        w.Write(0);
        w.Write7BitEncodedInt(0); // shared resources
        w.Write7BitEncodedInt(1); // the asset, read by reader 1
        w.Write(effect.Length);
        w.Write(effect);
        w.Seek(6, SeekOrigin.Begin);
        w.Write((int)stream.Length);
        return stream.ToArray();
    }

    /// <summary>
    /// An MGFX version 10 effect for the OpenGL profile: one technique with one pass that has a
    /// pixel shader only, so SpriteBatch's vertex shader stays in use. Each scalar parameter sits
    /// in its own vec4 register of the pixel shader's uniform array; a texture parameter follows
    /// for the sampler.
    /// </summary>
    static byte[] Effect(string technique, string glsl, params (string Name, byte Type, float Value)[] parameters)
    {
        var body = new MemoryStream();
        var w = new BinaryWriter(body);

        w.Write(1); // constant buffers
        w.Write("ps_uniforms_vec4");
        w.Write((ushort)(parameters.Length * 16));
        w.Write(parameters.Length);
        for (int i = 0; i < parameters.Length; i++)
        {
            w.Write(i);
            w.Write((ushort)(i * 16));
        }

        w.Write(1); // shaders
        w.Write(false); // pixel shader
        byte[] code = Encoding.ASCII.GetBytes(glsl);
        w.Write(code.Length);
        w.Write(code);
        w.Write((byte)1); // sampler: 2D, texture slot 0, sampler slot 0, no state
        w.Write((byte)0);
        w.Write((byte)0);
        w.Write((byte)0);
        w.Write(false);
        w.Write("ps_s0");
        w.Write((byte)parameters.Length);
        w.Write((byte)1); // constant buffer 0
        w.Write((byte)0);
        w.Write((byte)0); // vertex attributes

        w.Write(parameters.Length + 1);
        foreach (var p in parameters)
        {
            w.Write((byte)0); // scalar
            w.Write(p.Type);
            w.Write(p.Name);
            w.Write("");
            w.Write(0); // annotations
            w.Write((byte)1);
            w.Write((byte)1);
            w.Write(0); // elements
            w.Write(0); // struct members
            w.Write(p.Value);
        }
        w.Write((byte)3); // object
        w.Write((byte)7); // Texture2D
        w.Write("Texture");
        w.Write("");
        w.Write(0);
        w.Write((byte)0);
        w.Write((byte)0);
        w.Write(0);
        w.Write(0);

        w.Write(1); // techniques
        w.Write(technique);
        w.Write(0);
        w.Write(1); // passes
        w.Write("P0");
        w.Write(0);
        w.Write(-1); // no vertex shader
        w.Write(0);
        w.Write(false); // no blend, depth-stencil or rasterizer state
        w.Write(false);
        w.Write(false);

        byte[] data = body.ToArray();
        var stream = new MemoryStream();
        var o = new BinaryWriter(stream);
        o.Write(Encoding.ASCII.GetBytes("MGFX"));
        o.Write((byte)10);
        o.Write((byte)0); // OpenGL
        o.Write(Hash(data));
        o.Write(data);
        o.Write(Encoding.ASCII.GetBytes("MGFX"));
        return stream.ToArray();
    }

    /// <summary>
    /// The effect key MonoGame caches effects by: the modified FNV hash its effect compiler uses.
    /// </summary>
    static int Hash(byte[] data)
    {
        unchecked
        {
            int hash = (int)2166136261;
            foreach (byte b in data)
            {
                hash = (hash ^ b) * 16777619;
            }
            hash += hash << 13;
            hash ^= hash >> 7;
            hash += hash << 3;
            hash ^= hash >> 17;
            hash += hash << 5;
            return hash;
        }
    }

    /// <summary>
    /// The XACT global settings (format 42): the category "Default" and the public cue-instance
    /// variable my_pitch_var (0 to 100); no RPC curves, no DSP presets.
    /// </summary>
    static byte[] Settings()
    {
        const int header = 77, categories = header, variables = categories + 10;
        const int categoryNames = variables + 13, variableNames = categoryNames + 8;
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(Encoding.ASCII.GetBytes("XGSF"));
        w.Write((ushort)0); // tool version
        w.Write((ushort)42);
        w.Write((ushort)0); // crc
        w.Write(0L); // last modified
        w.Write((byte)1); // platform
        w.Write((ushort)1); // categories
        w.Write((ushort)1); // variables
        w.Write(0);
        w.Write((ushort)0); // RPC curves
        w.Write((ushort)0); // DSP presets
        w.Write((ushort)0); // DSP parameters
        w.Write(categories);
        w.Write(variables);
        w.Write(-1);
        w.Write(-1); // category name index
        w.Write(-1);
        w.Write(-1); // variable name index
        w.Write(categoryNames);
        w.Write(variableNames);
        w.Write(-1); // RPC curves
        w.Write(-1); // DSP presets
        w.Write(-1); // DSP parameters

        w.Write((byte)0xff); // no instance limit
        w.Write((ushort)0); // fade in
        w.Write((ushort)0); // fade out
        w.Write((byte)0);
        w.Write((ushort)0);
        w.Write(ZeroDecibels);
        w.Write((byte)0x02); // public

        w.Write((byte)0x05); // public, per cue instance
        w.Write(0f);
        w.Write(0f);
        w.Write(100f);

        w.Write(Encoding.ASCII.GetBytes("Default\0my_pitch_var\0"));
        return stream.ToArray();
    }

    /// <summary>
    /// An in-memory wave bank (format 44) with one entry: half a second of silent 16-bit mono PCM.
    /// </summary>
    static byte[] WaveBank()
    {
        const int header = 52, bankData = 96, metadata = header + bankData, waves = metadata + 24;
        const int length = SampleCount * 2;
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(Encoding.ASCII.GetBytes("WBND"));
        w.Write(44);
        w.Write(44);
        w.Write(header);
        w.Write(bankData);
        w.Write(metadata);
        w.Write(24);
        w.Write(0L); // no seek tables
        w.Write(0L); // no entry names
        w.Write(waves);
        w.Write(length);

        w.Write(0); // in-memory, not compact
        w.Write(1);
        w.Write(Name(WaveBankName));
        w.Write(24); // metadata per entry
        w.Write(0);
        w.Write(4); // alignment
        w.Write(0);
        w.Write(0L); // build time

        w.Write(SampleCount << 4);
        w.Write((1 << 31) | (2 << 23) | (SampleRate << 5) | (1 << 2)); // 16-bit, align 2, mono, PCM
        w.Write(0);
        w.Write(length);
        w.Write(0); // loop region, in samples
        w.Write(SampleCount);

        w.Write(new byte[length]);
        return stream.ToArray();
    }

    /// <summary>
    /// A sound bank (format 43) with one simple cue per name. Each cue's sound is complex: one
    /// clip whose play-wave event plays wave 0 of the wave bank with loop count 255 (forever),
    /// which MonoGame turns into a looped SoundEffectInstance.
    /// </summary>
    static byte[] SoundBank()
    {
        const int header = 74, waveBankNames = header + 64, cues = waveBankNames + 64;
        const int soundSize = 19, eventsSize = 17;
        int sounds = cues + Cues.Length * 5;
        int cueNames = sounds + Cues.Length * (soundSize + eventsSize);
        var names = Encoding.ASCII.GetBytes(string.Join("\0", Cues) + "\0");

        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        w.Write(Encoding.ASCII.GetBytes("SDBK"));
        w.Write((ushort)0); // tool version
        w.Write((ushort)43);
        w.Write((ushort)0); // crc
        w.Write(0L); // last modified
        w.Write((byte)1); // platform
        w.Write((ushort)Cues.Length); // simple cues
        w.Write((ushort)0); // complex cues
        w.Write((ushort)0);
        w.Write((ushort)Cues.Length);
        w.Write((byte)1); // wave banks
        w.Write((ushort)Cues.Length); // sounds
        w.Write((ushort)names.Length);
        w.Write((ushort)0);
        w.Write(cues);
        w.Write(-1); // complex cues
        w.Write(cueNames);
        w.Write(-1);
        w.Write(-1); // variation tables
        w.Write(-1);
        w.Write(waveBankNames);
        w.Write(-1); // cue name hash table
        w.Write(-1); // cue name hash values
        w.Write(sounds);
        w.Write(Name(CueBankName));
        w.Write(Name(WaveBankName));

        for (int i = 0; i < Cues.Length; i++)
        {
            w.Write((byte)0);
            w.Write(sounds + i * (soundSize + eventsSize));
        }

        for (int i = 0; i < Cues.Length; i++)
        {
            int sound = sounds + i * (soundSize + eventsSize);
            w.Write((byte)0x01); // complex, no RPC, no DSP
            w.Write((ushort)0); // category Default
            w.Write(ZeroDecibels);
            w.Write((short)0); // pitch
            w.Write((byte)0); // priority
            w.Write((ushort)0);
            w.Write((byte)1); // clips

            w.Write(ZeroDecibels);
            w.Write(sound + soundSize); // events
            w.Write((ushort)0); // no filter
            w.Write((ushort)0);

            w.Write((byte)1); // events
            w.Write(1); // play wave, at time 0
            w.Write((ushort)0); // random offset
            w.Write((byte)0);
            w.Write((byte)0); // flags
            w.Write((ushort)0); // wave 0
            w.Write((byte)0); // of wave bank 0
            w.Write((byte)255); // loop forever
            w.Write((ushort)0); // pan angle
            w.Write((ushort)0); // pan arc
        }

        w.Write(names);
        return stream.ToArray();
    }

    /// <summary>
    /// A name in a fixed 64-byte field, padded with zeros.
    /// </summary>
    static byte[] Name(string name)
    {
        var field = new byte[64];
        Encoding.ASCII.GetBytes(name, 0, name.Length, field, 0);
        return field;
    }
}
