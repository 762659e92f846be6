namespace Talrevan.Client.Core.AddIns.Conditions
{
	/// <summary>
	/// What becomes of an item whose conditions fail.
	/// </summary>
	public enum ConditionFailedAction
	{
		Nothing
	}
}
