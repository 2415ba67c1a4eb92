/*
 * Lists when validation runs: never, on lost focus, or on each change.
 */
namespace NORRATEC.Mvvm.Validation
{
	public enum ValidationTrigger
	{
		None,
		LostFocus,
		ValueChanged
	}
}
