/*
 * Base argument that takes a fixed count of string values after its name and stores them in the
 * options dictionary under that name. Numeric subclasses override Process to convert the values.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CommandLineUtilities
{
    public class DataArgument : IArgument
    {
        private int _argCount;
        private string _name, _help, _usage;
        private bool _isRequired;

        public DataArgument(string name, int argCount, string help)
        {
            _name = name;
            _argCount = argCount;
            StringBuilder sb = new StringBuilder();
            // The usage lists numbered placeholders, so name "size" with argCount 3 gives "-size
            // arg0 arg1 arg2".
            sb.AppendFormat("-{0} arg0", name);
            for (int i = 1; i < argCount; i++)
            {
                sb.AppendFormat(" arg{0}", i);
            }

            _usage = sb.ToString();
            // The help line is the usage, then a tab, then the description.
            _help = _usage + "\t" + help;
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
            // The match is exact and case-sensitive against the token with its leading dash
            // already removed.
            return _name.Equals(name);
        }

        public int ArgumentCount
        {
            get { return _argCount; }
        }

        public virtual void Process(Dictionary<string, object> options, params string[] args)
        {
            // A single value is stored as a plain string. Any other count stores a string array of
            // everything after slot 0, because slot 0 holds the name.
            if (_argCount == 1)
                options[_name] = args[1];
            else
            {
                string[] arr = new string[args.Length - 1];
                Array.Copy(args, 1, arr, 0, arr.Length);
                options[_name] = arr;
            }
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
