using Xunit;

namespace Tests
{
    public class SmokeTest
    {
        [Fact]
        public void BuildRuns()
        {
            Assert.True(typeof(SmokeTest).Assembly != null);
        }
    }
}
