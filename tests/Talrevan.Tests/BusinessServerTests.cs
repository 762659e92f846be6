using System;
using Xunit;

using Talrevan.Business.ServiceInterfaces;

namespace Talrevan.Tests
{
	[Collection("BusinessServer")]
	public class BusinessServerTests
	{
		private BusinessServerFixture server;

		public BusinessServerTests(BusinessServerFixture server)
		{
			this.server = server;
			// xUnit builds a new instance for each test, so Use runs before every test.
			server.Use();
		}

		[Fact]
		public void ProvinceComesFromTheCitysLookUp()
		{
			Assert.Equal("江苏", LookUpManager.Instance.GetProvinceByCity("苏州"));
			Assert.Equal("", LookUpManager.Instance.GetProvinceByCity("巴黎"));
			Assert.Equal(5, LookUpManager.Instance.GetLookUp("Provinces").Length);
		}
	}
}
