// Stand-in for XNA 3.1's Microsoft.Xna.Framework.GamerServices.Guide, which MonoGame lacks: only
// the trial check. There is no marketplace licence on the desktop, so the game runs as a trial
// (unpaid) unless a test sets SimulateTrialMode to false.

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {

        /// <summary>
        /// Starts true; only a test sets it false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }
    }
}
