namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// The program's resources; forms reach it through AbstractForm.ResourceService.
	/// </summary>
	public class ResourceService
	{
	}
}
