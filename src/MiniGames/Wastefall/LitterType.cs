/*
 * Lists the four litter materials: metal, plastic, glass and paper.
 */
namespace SelnoVia.MiniGames.Wastefall
{
	public enum LitterType
	{
		Metal,
		Plastic,
		Glass,
		Paper
	}
}
