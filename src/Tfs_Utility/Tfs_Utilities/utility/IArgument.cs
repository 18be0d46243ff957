using System.Collections.Generic;

namespace CommandLineUtilities
{
    /// <summary>
    /// Contract relied on by ArgumentParser. IsMatch receives the token without its leading '-'.
    /// Process receives that token followed by ArgumentCount values and writes its result into
    /// options.
    /// </summary>
    public interface IArgument
    {
        bool IsMatch(string name);
        /// <summary>
        /// Number of tokens consumed after the matched one.
        /// </summary>
        int ArgumentCount { get; }
        void Process(Dictionary<string, object> options, params string[] args);
        string Usage { get; }
        string Help { get; }
        /// <summary>
        /// Gets if this argument must be specified for the command line to parse.
        /// </summary>
        bool IsRequired { get; }

		/// <summary>
		/// Gets the name of the argument.
		/// </summary>
		/// <remarks>This name will be used as the key in the dictionary.</remarks>
        string Name { get; }
    }
}
