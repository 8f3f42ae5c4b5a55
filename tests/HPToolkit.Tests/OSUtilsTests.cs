using System;
using Xunit;

namespace Com.HP.App.HPTools.Tests
{
    public class OSUtilsTests
    {
        [Fact]
        public void AnswersOSQueriesThroughNativeLibraries()
        {
            Assert.Equal(Environment.Is64BitProcess, OSUtils.IsCurrentProcessx64);
            Assert.False(OSUtils.Isx64Process(new IntPtr(int.MaxValue)));
            Assert.Equal(OSUtils.OSVER.UNSUPPORTED, OSUtils.GetOSVersion());
            Assert.Equal("Everyone", SIDProcessor.NameOfWorldSid);
        }
    }
}
