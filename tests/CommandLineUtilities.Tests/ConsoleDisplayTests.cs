/*
 * Checks the exact frames ProgressBar and Pinwheel write to a StringWriter at a fixed width, 30
 * for the bar and 12 for the wheel, so output is compared as strings. Each frame begins with "\r"
 * so it redraws the same console line.
 */
using System.IO;
using System.Threading;
using CommandLineUtilities;
using Xunit;

namespace CommandLineUtilities.Tests
{
    public class ConsoleDisplayTests
    {
        private static string write(ProgressBar bar)
        {
            StringWriter output = new StringWriter();
            bar.Write(output, 30);
            return output.ToString();
        }

        private static string write(Pinwheel wheel)
        {
            StringWriter output = new StringWriter();
            wheel.Write(output, 12);
            return output.ToString();
        }

        [Fact]
        public void ProgressBarFillsAndShowsTheTimeRemainingUnlessTurnedOff()
        {
            ProgressBar bar = new ProgressBar();
            bar.Maximum = 4;
            bar.TimeSampleLength = 1;
            Assert.Equal("\r[>                  ] 000.00%", write(bar));

            bar.Increment();
            Thread.Sleep(20);
            bar.Increment();
            // At 50% with the estimate shown, eight '=' are followed by an hh:mm:ss time; a
            // pattern is used because that time depends on timing.
            Assert.Matches(@"^\r\[={8} \d\d:\d\d:\d\d  \] 050\.00%$", write(bar));
            bar.ShowTimeRemaining = false;
            // With the estimate off, half of the 19-column interior gives ten '=', a '>' head and
            // eight spaces.
            Assert.Equal("\r[==========>        ] 050.00%", write(bar));

            bar.Increment(2);
            bar.ShowTimeRemaining = true;
            // At 100% all 19 columns are '=' and no time is drawn, even with ShowTimeRemaining
            // turned back on.
            Assert.Equal("\r[===================] 100.00%", write(bar));
            bar.Reset();
            Assert.Equal("\r[>                  ] 000.00%", write(bar));
        }

        [Fact]
        public void PinwheelTurnsAroundItsText()
        {
            Pinwheel wheel = new Pinwheel();
            wheel.Text = "ab";
            // Both ends show the same character on each frame, except that '\' and '/' are
            // mirrored. The text is padded to fill the width.
            string[] expected = { "\r-  ab    -", "\r\\  ab    /", "\r|  ab    |", "\r/  ab    \\" };
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], write(wheel));
                wheel.Increment();
            }

            // Reset returns the wheel to its first frame, as it did the bar.
            wheel.Reset();
            Assert.Equal(expected[0], write(wheel));
        }
    }
}
