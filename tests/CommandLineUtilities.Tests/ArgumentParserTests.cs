/*
 * Exercises ArgumentParser only through Parse and Usage. Parse must turn each argument kind into a
 * typed value in the result dictionary. Malformed command lines must throw a plain Exception
 * carrying a specific message. Usage must render a fixed text layout. A helper builds the same
 * two-state display switch for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CommandLineUtilities;
using Xunit;

namespace CommandLineUtilities.Tests
{
    public class ArgumentParserTests
    {
        /// <summary>
        /// Gives a new switch named "display" on each call; a state is chosen by passing its name
        /// as an option, such as "-bar".
        /// </summary>
        private static SwitchArgument displaySwitch()
        {
            SwitchArgument display = new SwitchArgument("display");
            display.AddState("bar", "Show a bar");
            display.AddState("wheel", "Show a wheel");
            return display;
        }

        [Fact]
        public void ParseGivesEachKindOfArgumentItsValue()
        {
            ArgumentParser parser = new ArgumentParser();
            parser.AddArgument(new FlagArgument("verbose", "Talk more"));
            parser.AddArgument(new DataArgument("text", 1, "Text"));
            parser.AddArgument(new DataArgument("pair", 2, "Two words"));
            parser.AddArgument(new IntArgument("steps", 1, "Steps"));
            parser.AddArgument(new IntArgument("size", 2, "Width and height"));
            parser.AddArgument(new DoubleArgument("delay", 1, "Delay"));
            parser.AddArgument(new DoubleArgument("range", 2, "From and to"));
            SwitchArgument display = displaySwitch();
            parser.AddArgument(display);

            // Flags take no value. Count-1 arguments yield one value and count-2 arguments yield
            // an array. The switch is set by "-wheel". "x.txt" and the "-y" after it are expected
            // to stay as plain items, even though "-y" looks like an option.
            Dictionary<string, object> options = parser.Parse(new string[] {
                "-verbose", "-text", "hi", "-pair", "a", "b", "-steps", "3", "-size", "4", "5",
                "-delay", "0.5", "-range", "1.5", "2.5", "-wheel", "x.txt", "-y" });

            // Each value keeps its type: bool for flags, int or int[] for integers, double or
            // double[] for floating point, and string or string[] for data.
            Assert.Equal(true, options["verbose"]);
            Assert.Equal("hi", options["text"]);
            Assert.Equal(new string[] { "a", "b" }, options["pair"]);
            Assert.Equal(3, options["steps"]);
            Assert.Equal(new int[] { 4, 5 }, options["size"]);
            Assert.Equal(0.5, options["delay"]);
            Assert.Equal(new double[] { 1.5, 2.5 }, options["range"]);
            // A switch's result is stored under its Name and holds the chosen state's name.
            Assert.Equal("wheel", options[display.Name]);
            Assert.Equal(new string[] { "x.txt", "-y" }, options["args"]);
        }

        [Fact]
        public void ParseRefusesABadCommandLineWithItsMessage()
        {
            ArgumentParser parser = new ArgumentParser();
            parser.AddArgument(new IntArgument("steps", 1, "Steps"));
            parser.AddArgument(new DoubleArgument("delay", 1, "Delay"));
            parser.AddArgument(displaySwitch());

            // The switch counts as required even though IsRequired was never set on it.
            Assert.Equal("Required argument missing: display",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-steps", "1" })).Message);
            // An option at the end with no value left is reported by name, while a bad integer or
            // number reports the offending token.
            Assert.Equal("Not enough arguments for steps",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-steps" })).Message);
            Assert.Equal("Expected integer: x",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-steps", "x" })).Message);
            Assert.Equal("Expected floating point number: y",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-delay", "y" })).Message);
            // A misspelled option is echoed exactly as typed.
            Assert.Equal("Unexpected argument: -stesp",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-stesp", "1" })).Message);
            // Repeating an option is also reported as unexpected, so each option may appear at
            // most once.
            Assert.Equal("Unexpected argument: -steps",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-steps", "1", "-steps", "2" })).Message);
            // "-help" is built in and ends Parse with this exception instead of returning.
            Assert.Equal("Help Requested",
                Assert.Throws<Exception>(() => parser.Parse(new string[] { "-bar", "-help" })).Message);
        }

        [Fact]
        public void UsageListsEachArgumentAndItsHelp()
        {
            ArgumentParser parser = new ArgumentParser("files...");
            IntArgument steps = new IntArgument("steps", 1, "Steps");
            steps.IsRequired = true;
            parser.AddArgument(steps);
            parser.AddArgument(new FlagArgument("verbose", "Talk more"));
            parser.AddArgument(displaySwitch());

            // The usage line starts with the entry assembly's file name, so the expected text is
            // built the same way rather than fixed.
            string programName = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            // Required arguments appear bare and optional ones in parentheses, with switch states
            // shown as -[a|b]. The detail lines add " (integer)" to int help and frame the switch
            // states with dashed lines.
            Assert.Equal("Usage: " + programName + " -steps arg0 (-verbose) -[bar|wheel] (-help) [files...]\n"
                + "\t-steps arg0\tSteps (integer)\n"
                + "\t-verbose\tTalk more\n"
                + "\t--------------------\n\t-bar\tShow a bar\n\t-wheel\tShow a wheel\n\t-------------------\n"
                + "\t-help\tShows this message\n", parser.Usage());
        }
    }
}
