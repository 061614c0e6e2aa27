// PoodamoniumGame.cs imports this namespace; nothing is declared in it.
namespace SelnoVia.Screens
{
}
