/*
 * Checks that Test.exe begins its output with an Exception line when its argument is missing or
 * unknown.
 */
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void NoArgumentPrintsUsage()
        {
            string output = Program.Run("");
            Assert.StartsWith("Exception   : Usage: Test <class>", output);
        }

        [Fact]
        public void UnknownClassPrintsException()
        {
            string output = Program.Run("NoSuchClass");
            // Only the prefix is checked, so any message for the unknown class passes.
            Assert.StartsWith("Exception   : ", output);
        }
    }
}
