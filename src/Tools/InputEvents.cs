// Imported by Tools/PlayerStateEffects.cs and MiniGames/SampleGame/Player.cs; it holds no types.
namespace SelnoVia.Tools.InputEvents
{
}
