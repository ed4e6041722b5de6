using Xunit;

namespace Base.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void UnitConverterLoads()
        {
            Assert.Equal(5, calnoVio.ioUnit.UnitConverter.LENGTH);
        }
    }
}
