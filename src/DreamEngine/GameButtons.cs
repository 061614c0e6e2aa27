namespace DreamEngine
{
    /// <summary>
    /// The face buttons as the mini-games number them: A=0, X=1, Y=2, B=3.
    /// </summary>
    public enum GameButtons
    {
        A = 0,
        X = 1,
        Y = 2,
        B = 3
    }
}
