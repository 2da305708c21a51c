using System.Diagnostics;
using Xunit;

// The tests share one display and one printer stand-in, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsFormsApplication1.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_exe_opens_Form1()
        {
            Process program = Process.Start("mono", "\"" + typeof(Form1).Assembly.Location + "\"");
            try
            {
                Process search = Process.Start("timeout", "60 xdotool search --sync --name ^Form1$");
                search.WaitForExit();
                Assert.Equal(0, search.ExitCode);
                Assert.False(program.HasExited);
            }
            finally
            {
                program.Kill();
            }
        }
    }
}
