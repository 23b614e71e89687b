using Xunit;

namespace Project.Tests
{
    public class CoreJsonTests
    {
        [Fact]
        public void GetPropertyReadsValue()
        {
            Assert.Equal("7", Core.Json.JObject.GetProperty("{\"a\":7}", "a"));
        }
    }
}
