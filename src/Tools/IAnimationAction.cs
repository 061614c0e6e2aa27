/*
 * Defines a single-method contract for an object that performs an action.
 */
namespace SelnoVia.Tools
{
	public interface IAnimationAction
	{
		void DoAction();
	}
}
