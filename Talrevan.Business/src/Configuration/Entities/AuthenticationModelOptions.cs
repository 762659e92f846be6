namespace Talrevan.Business.Configuration.Entities
{
	/// <summary>
	/// How the business services authenticate their callers (setting AuthenticationModel).
	/// </summary>
	public enum AuthenticationModelOptions
	{
		None,
		Custom,
		Windows,
		WSE
	}
}
