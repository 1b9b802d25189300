using System;
using System.IO;
using Xunit;

namespace Iris.Tests
{
    public class ExampleTests
    {
        [Fact]
        public void Example_PrintsTheIdentifiedDevice()
        {
            // Climbs four folders from the test output directory to reach the example's register
            // file.
            string regs = Path.Combine(AppContext.BaseDirectory, "../../../../examples/IrisExample/iris120.regs");
            using var stub = DeviceStub.Tcp("--id", "0x1D", "--sn", "12345", "--regs", regs);
            var output = new StringWriter();
            var stdout = Console.Out;
            // Console.Out is restored in finally, so a failing assertion does not leave later
            // tests writing into this StringWriter.
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, IrisExample.Program.Main(new[] { stub.ClientPort }));
            }
            finally
            {
                Console.SetOut(stdout);
            }

            string text = output.ToString();
            Assert.Contains("ИРИС-120", text);
            Assert.Contains("Serial number:  12345", text);
            Assert.Contains("Fast settings:  10000, 1, 600, 1, 2", text);
            Assert.Contains("Firmware:       1.2.3.4", text);
            Assert.Contains("Device time:    2026-12-13 10:20:30", text);
            Assert.Contains("Measured:       220.5, 221, 219.75, 50", text);
        }

        [Fact]
        public void Example_FailsWithoutDevice()
        {
            using var stub = DeviceStub.Tcp("--id", "0");
            Assert.Equal(1, IrisExample.Program.Main(new[] { stub.ClientPort }));
        }
    }
}
