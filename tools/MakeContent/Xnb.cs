using System;
using System.IO;
using System.Text;
using K4os.Compression.LZ4;

/// <summary>
/// Writes .xnb files the way MonoGame 3.8.3 reads them: "XNB", platform 'd' (DesktopGL), version 5,
/// flags 0x40 (LZ4), the Int32 file size and the Int32 decompressed size, then one LZ4 block holding
/// the reader table, no shared resources and the primary object.
/// </summary>
static class Xnb
{
    public const string TextureReader = "Microsoft.Xna.Framework.Content.Texture2DReader";
    public const string SoundReader = "Microsoft.Xna.Framework.Content.SoundEffectReader";
    public const string SheetReader = "SpriteSheetRuntime.SpriteSheetReader, SelnoVia";

    /// <summary>
    /// readers[0] reads the primary object, which writeObject writes after its reader index.
    /// </summary>
    public static void Write(string path, string[] readers, Action<BinaryWriter> writeObject)
    {
        MemoryStream body = new MemoryStream();
        using (BinaryWriter w = new BinaryWriter(body, Encoding.UTF8, true))
        {
            w.Write7BitEncodedInt(readers.Length);
            foreach (string reader in readers)
            {
                w.Write(reader);
                w.Write(0);
            }
            w.Write7BitEncodedInt(0);
            w.Write7BitEncodedInt(1);
            writeObject(w);
        }

        byte[] raw = body.ToArray();
        byte[] packed = new byte[LZ4Codec.MaximumOutputSize(raw.Length)];
        int packedLength = LZ4Codec.Encode(raw, packed, LZ4Level.L12_MAX);

        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (BinaryWriter w = new BinaryWriter(File.Create(path)))
        {
            w.Write(Encoding.ASCII.GetBytes("XNBd"));
            w.Write((byte)5);
            w.Write((byte)0x40);
            w.Write(14 + packedLength);
            w.Write(raw.Length);
            w.Write(packed, 0, packedLength);
        }
    }

    /// <summary>
    /// A Texture2DReader body: SurfaceFormat.Color, one level, every pixel the same RGBA value
    /// (not premultiplied).
    /// </summary>
    public static void Texture(BinaryWriter w, int width, int height, byte r, byte g, byte b, byte a)
    {
        w.Write(0);
        w.Write(width);
        w.Write(height);
        w.Write(1);
        w.Write(width * height * 4);
        byte[] pixel = { r, g, b, a };
        for (int i = 0; i < width * height; i++)
        {
            w.Write(pixel);
        }
    }

    /// <summary>
    /// A SoundEffectReader body: mono 16-bit PCM at 22050 Hz, the given number of milliseconds of
    /// silence.
    /// </summary>
    public static void Silence(BinaryWriter w, int milliseconds)
    {
        int samples = 22050 * milliseconds / 1000;
        w.Write(18);
        w.Write((short)1);
        w.Write((short)1);
        w.Write(22050);
        w.Write(22050 * 2);
        w.Write((short)2);
        w.Write((short)16);
        w.Write((short)0);
        w.Write(samples * 2);
        w.Write(new byte[samples * 2]);
        w.Write(0);
        w.Write(samples);
        w.Write(milliseconds);
    }
}
