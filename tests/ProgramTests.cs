/*
 * Runs the built millikan.dll as a child process, types answers into its standard input and checks
 * the lines it prints. Run gathers the output, and After picks the number printed after a given
 * label. Most checks use After, so they do not depend on line positions. The bad-input test
 * instead checks exact line indices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace millikan.Tests
{
    public class ProgramTests
    {
        // Starts the built program, answers its prompts and reads until it asks for V once more
        // than the number of voltages given.
        static List<string> Run(int voltages, params string[] input)
        {
            // The program is found through AppContext.BaseDirectory, so millikan.dll must sit in
            // the test output folder.
            var p = Process.Start(new ProcessStartInfo("dotnet", "millikan.dll")
            { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true });
            try
            {
                foreach (var line in input) p.StandardInput.WriteLine(line);
                p.StandardInput.Flush();
                var output = new List<string>();
                // Reading on a task lets Wait enforce a 60-second limit; a null ReadLine means the
                // program exited, and the thrown exception surfaces from Wait.
                var read = Task.Run(() =>
                {
                    // With voltages = 2 the loop stops once the third prompt has been read.
                    while (output.Count(l => l == "请输入平衡电压V：") <= voltages)
                        output.Add(p.StandardOutput.ReadLine() ?? throw new Exception("program ended"));
                });
                Assert.True(read.Wait(60000), string.Join("\n", output));
                return output;
            }
            finally { p.Kill(); }
        }

        /// <summary>
        /// Every line directly after the label is parsed with double.Parse under the current
        /// culture; i &gt; 0 guards output[i - 1].
        /// </summary>
        static double[] After(List<string> output, string label) =>
            output.Where((l, i) => i > 0 && output[i - 1] == label).Select(double.Parse).ToArray();

        [Fact]
        public void ChargeOfADropThenTheNextDrop()
        {
            var output = Run(2, "200", "20", "150", "25");
            Assert.Equal(7.047e-19, After(output, "计算所得电量q为：")[0], 5e-23);
            Assert.Equal(new[] { 4.4, 4.14 }, After(output, "计算所得电荷数n为："));
            Assert.Equal(new[] { 4.0, 4.0 }, After(output, "n四舍五入得："));
            Assert.Equal(1.762e-19, After(output, "逆向推导基本电荷e：")[0], 5e-23);
        }

        [Fact]
        public void BadInputPrintsTheMessageAndAsksAgain()
        {
            var output = Run(3, "abc", "1", "1", "200", "20");
            var format = Assert.Throws<FormatException>(() => Convert.ToDouble("abc")).Message;
            // 86000 exceeds Int16's maximum of 32767, producing the runtime's own overflow
            // message.
            var overflow = Assert.Throws<OverflowException>(() => Convert.ToInt16(86000.0)).Message;
            Assert.Equal("这里" + format, output[5]);
            Assert.Equal("请输入平衡电压V：", output[6]);
            Assert.Equal("这里" + overflow, output[8]);
            Assert.Equal(new[] { 4.4 }, After(output, "计算所得电荷数n为："));
        }
    }
}
