using System;
using System.Collections.Generic;

namespace CommandLineUtilities
{
    /// <summary>
    /// A switch that takes no values. When present it stores true under Name; when absent the key
    /// is left out of options rather than set to false.
    /// </summary>
    public class FlagArgument : IArgument
    {
        private string _name, _usage, _help;
        private bool _isRequired;

        public FlagArgument(string name, string help)
        {
            // For example, name "v" gives the usage "-v" and the help "-v\t" followed by the help
            // text.
            _usage = "-" + name;
            _help = "-" + name + "\t" + help;
            _name = name;
        }
        #region IArgument Members

		/// <summary>
		/// Gets the name of the argument.
		/// </summary>
		/// <remarks>This name will be used as the key in the dictionary.</remarks>
        public string Name
        {
            get
            {
                return _name;
            }
        }

		/// <summary>
		/// Gets or sets if this argument must be specified for the command line to parse.
		/// </summary>
        public bool IsRequired
        {
            get
            {
                return _isRequired;
            }
            set
            {
                _isRequired = value;
            }
        }

        public bool IsMatch(string name)
        {
            return _name.Equals(name);
        }

        /// <summary>
        /// Zero, so the parser consumes no tokens after this one.
        /// </summary>
        public int ArgumentCount
        {
            get { return 0; }
        }

        public virtual void Process(Dictionary<string, object> options, params string[] args)
        {
            options[_name] = true;
        }

        public string Usage
        {
            get
            {
                return _usage;
            }
        }

        public string Help
        {
            get
            {
                return _help;
            }
        }

        #endregion
    }
}
