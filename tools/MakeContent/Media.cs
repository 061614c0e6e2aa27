// Placeholder: filled by the video/media part.
static class Media
{
    public static void Write(string srcDir)
    {
    }
}
