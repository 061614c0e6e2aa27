/*
 * Declares a parameterless callback type for input notifications in this minigame.
 */
namespace SelnoVia.MiniGames.PooPatrol
{
	public delegate void PooPatrolInputEvent();
}
