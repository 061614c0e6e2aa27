// Writes the placeholder intro video, Content/Video/intro.xnb, read by the Video stand-in's
// reader (stubs/Media/VideoStandInReader.cs). Uncompressed XNB for DesktopGL:
//   "XNB", platform 'd', version 5, flags 0, Int32 file size,
//   7-bit count of type readers (1), the reader's name (7-bit length + UTF-8) and its Int32
//   version (0), 7-bit shared resource count (0),
//   the object: 7-bit reader index (1), then Int32 width, height and duration in milliseconds.

using System.IO;
using System.Text;

static class IntroVideo
{

    const string ReaderName = "Microsoft.Xna.Framework.Media.VideoStandInReader, SelnoVia";
    const int Width = 1280;
    const int Height = 720;
    const int DurationMilliseconds = 3000;

    public static void Write(string contentDir)
    {
        MemoryStream body = new MemoryStream();
        using (BinaryWriter writer = new BinaryWriter(body, Encoding.UTF8, true))
        {
            writer.Write7BitEncodedInt(1);
            writer.Write(ReaderName);
            writer.Write(0);
            writer.Write7BitEncodedInt(0);

            writer.Write7BitEncodedInt(1);
            writer.Write(Width);
            writer.Write(Height);
            writer.Write(DurationMilliseconds);
        }

        const int headerSize = 10;
        string path = Path.Combine(contentDir, "Video", "intro.xnb");
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write(Encoding.ASCII.GetBytes("XNBd"));
            writer.Write((byte)5);
            writer.Write((byte)0);
            writer.Write(headerSize + (int)body.Length);
            writer.Write(body.ToArray());
        }
    }
}
