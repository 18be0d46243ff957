using System.Collections.Generic;
using System.Text;

namespace CommandLineUtilities
{
	/// <summary>
	/// Represents a argument that has multiple states.
	/// </summary>
	/// <remarks>
	/// This argument is always required.
	/// </remarks>
    public class SwitchArgument : IArgument
    {
        Dictionary<string, string> _possibleValues;
        private bool _isRequired;
        private string _name;

        public SwitchArgument(string name)
            : this(name, new Dictionary<string, string>())
        {

        }

		/// <summary>
		/// Creates a new instance of the <see cref="SwitchArgument"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="possibleValues">The possible values for this form.</param>
        public SwitchArgument(string name, Dictionary<string, string> possibleValues)
        {
            _isRequired = true;
            _name = name;
            // The dictionary is kept by reference, so AddState and later changes made by the
            // caller are shared.
            _possibleValues = possibleValues;
        }

		/// <summary>
		/// Adds a possible value and help to this argument.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="help">The help.</param>
        public void AddState(string value, string help)
        {
            // Adding an existing value replaces its help text.
            _possibleValues[value] = help;
        }

        #region IArgument Members

        /// <summary>
        /// Matches any registered state rather than Name. Because the parser marks the switch as
        /// used, giving a second state from the same switch raises "Unexpected argument".
        /// </summary>
        public bool IsMatch(string name)
        {
            return _possibleValues.ContainsKey(name);
        }

        public int ArgumentCount
        {
            get { return 0; }
        }

        public virtual void Process(Dictionary<string, object> options, params string[] args)
        {
            // args[0] is the matched token without its '-'. For example, "-fast" stores "fast".
            options[_name] = args[0];
        }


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

        public string Usage
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // At least one state must be added before Usage is read; an empty list makes
                // valueList[0] throw.
                List<string> valueList = new List<string>(_possibleValues.Keys);

                // For example, the states "fast" and "slow" give "-[fast|slow]".
                sb.AppendFormat("-[{0}", valueList[0]);
                for (int i = 1; i < valueList.Count; i++)
                {
                    sb.AppendFormat("|{0}", valueList[i]);
                }
                sb.Append("]");
                return sb.ToString();
            }
        }

        public string Help
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                List<string> valueList = new List<string>(_possibleValues.Keys);

                sb.AppendLine("--------------------");
                for (int i = 0; i < valueList.Count; i++)
                {
                    sb.AppendFormat("\t-{0}\t{1}\n", valueList[i], _possibleValues[valueList[i]]);
                }
                sb.Append("\t-------------------");
                return sb.ToString();
            }
        }

        #endregion


    }
}
