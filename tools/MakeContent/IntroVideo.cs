// Placeholder: filled by the video/media part.
static class IntroVideo
{
    public static void Write(string contentDir)
    {
    }
}
