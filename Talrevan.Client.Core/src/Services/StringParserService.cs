using System;
using System.Text.RegularExpressions;

namespace Talrevan.Client.Core.Services
{
	/// <summary>
	/// Expands ${key} in a text with the value of that property.
	/// </summary>
	public class StringParserService
	{
		public string Parse(string input)
		{
			PropertyService propertyService = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
			return Regex.Replace(input, @"\$\{([^}]+)\}", delegate(Match match) {
				return Convert.ToString(propertyService.GetProperty(match.Groups[1].Value, match.Value));
			});
		}
	}
}
