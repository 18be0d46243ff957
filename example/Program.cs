/*
 * Builds a parser for a required step count, an optional delay, text and verbose flag, and a
 * bar/wheel switch, then parses the command line. It then sleeps once per step and advances either
 * a progress bar or a pinwheel. A parse failure prints the exception message and the usage text
 * and exits with 1; otherwise any leftover items are printed and the exit code is 0.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommandLineUtilities;

namespace Example
{
    /// <summary>
    /// A short command-line tool that shows a progress bar or a pinwheel for a number of steps.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // The constructor text names the trailing free items in the usage line; those items
            // come back under the "args" key.
            ArgumentParser parser = new ArgumentParser("items...");
            parser.AddArgument(new FlagArgument("verbose", "Prints each parsed option"));
            IntArgument steps = new IntArgument("steps", 1, "How many steps");
            // Being required lets the cast below read options["steps"] without a ContainsKey
            // check.
            steps.IsRequired = true;
            parser.AddArgument(steps);
            parser.AddArgument(new DoubleArgument("delay", 1, "Seconds to wait per step"));
            parser.AddArgument(new DataArgument("text", 1, "The pinwheel's text"));
            SwitchArgument display = new SwitchArgument("display");
            display.AddState("bar", "Shows a progress bar");
            display.AddState("wheel", "Shows a pinwheel");
            parser.AddArgument(display);

            Dictionary<string, object> options;
            // Parse reports every problem by throwing, including "-help", so help requests also
            // print the usage and return 1.
            try
            {
                options = parser.Parse(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.Write(parser.Usage());
                return 1;
            }

            if (options.ContainsKey("verbose"))
            {
                foreach (KeyValuePair<string, object> option in options)
                {
                    // String arrays, such as multi-word data or the leftover items, are joined
                    // with spaces; other values print as they are.
                    object value = option.Value is string[] items ? string.Join(" ", items) : option.Value;
                    Console.WriteLine("{0} = {1}", option.Key, value);
                }
            }

            int count = (int)options["steps"];
            // Without "-delay" each step waits zero seconds; "-delay 0.5" waits 500 ms per step.
            TimeSpan delay = TimeSpan.FromSeconds(options.ContainsKey("delay") ? (double)options["delay"] : 0);
            ProgressBar bar = new ProgressBar();
            // With Maximum equal to the loop count, the bar reaches 100% on the last pass.
            bar.Maximum = count;
            Pinwheel wheel = new Pinwheel();
            wheel.Text = options.ContainsKey("text") ? (string)options["text"] : null;
            // The switch value is the name of the chosen state, so any state other than "bar"
            // shows the wheel.
            bool showBar = (string)options["display"] == "bar";
            for (int i = 0; i < count; i++)
            {
                Thread.Sleep(delay);
                if (showBar)
                {
                    bar.Increment();
                    bar.Write();
                }
                else
                {
                    wheel.Increment();
                    wheel.Write();
                }
            }
            // Ends the line that the bar or wheel kept redrawing with a leading carriage return.
            Console.WriteLine();

            if (options.ContainsKey("args"))
            {
                foreach (string item in (string[])options["args"])
                {
                    Console.WriteLine(item);
                }
            }
            return 0;
        }
    }
}
