using Xunit;
namespace SolnoVo.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void Runs() { Assert.True(true); }
    }
}
