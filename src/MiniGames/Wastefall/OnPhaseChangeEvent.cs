/*
 * Declares a callback that receives the new phase number and a speed value.
 */
namespace SelnoVia.MiniGames.Wastefall
{
	public delegate void OnPhaseChangeEvent(int whichPhase, float speed);
}
