using Xunit;

namespace DoIt.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ReadsTheTelemetryKeyFromTheEmbeddedFile()
        {
            Assert.Equal("00000000-0000-0000-0000-000000000000", new DoIt.Settings().AppInsightsTelemetryKey);
        }
    }
}
