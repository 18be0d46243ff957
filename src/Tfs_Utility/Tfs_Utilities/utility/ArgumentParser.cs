/*
 * Turns a command line into a dictionary of option values using the registered IArgument objects,
 * and builds a usage message from the same list. Parse reads leading dash tokens, and for each one
 * the first unused matching argument takes its following values. Trailing non-dash tokens are
 * collected under the "args" key, and then the required arguments are checked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace CommandLineUtilities
{
    public class ArgumentParser
    {
        private string _programName;

        private string _additionalArguments;

        private List<IArgument> _args;

		public ArgumentParser()
			: this("")
		{

		}

        public ArgumentParser(string additionalArguments)
        {
            _programName = Assembly.GetEntryAssembly().CodeBase;
            _programName = _programName.Substring(_programName.LastIndexOf("/")+1);
            _additionalArguments = additionalArguments;
            _args = new List<IArgument>();
        }

        public void AddArgument(IArgument arg)
        {
            _args.Add(arg);
        }

		///<summary>
		///Parses the specified args into a dictionary.
		///</summary>
		///<param name="args">The arguments.</param>
		///<exception cref="System.Exception">Required argument missing.</exception>
        public Dictionary<string, object> Parse(string[] args)
        {
            // Each argument can be consumed only once, so a repeat of its name falls through to a
            // later match or to the unexpected-argument error.
            List<IArgument> used = new List<IArgument>();
			Dictionary<string, object> options = new Dictionary<string, object>();
            int i = 0;
			while (i < args.Length)
			{
				string arg = args[i++];
				if (arg.StartsWith("-"))
				{
					arg = arg.Substring(1);
                    if (arg == "help")
                        throw new Exception("Help Requested");

					bool matched = false;
					foreach (IArgument a in _args)
					{
						// Registration order decides which argument wins when several match the
						// same name.
						if (a.IsMatch(arg) && !used.Contains(a))
						{
							// Slot 0 holds the matched name without its dash, so processors read
							// their values from index 1 onward.
							string[] values = new string[a.ArgumentCount + 1];
							values[0] = arg;
							if (a.ArgumentCount > 0)
							{
								for (int j = 1; j < values.Length; j++)
								{
									// Running out of tokens before ArgumentCount values are read
									// aborts the whole parse.
									if (i == args.Length)
									{
										throw new Exception("Not enough arguments for " + a.Name);
									}
									values[j] = args[i++];
								}
							}
							a.Process(options, values);
							used.Add(a);
							matched = true;
							break;
						}
					}
					if (!matched)
						throw new Exception("Unexpected argument: -" + arg);
					
				}
                else
                {
                    // i has already moved past this token, so stepping back keeps it as the first
                    // leftover; for {"-v","a","b"} with flag v, the leftovers are {"a","b"}.
                    i--; //back away from the not-flag
                    break;
                }
			}

            // The "args" key is set only when leftover tokens exist.
            if (args.Length - i > 0)
            {
                string[] newargs= new string[args.Length - i];
                Array.Copy(args, i, newargs, 0, newargs.Length);
                options["args"] = newargs;
            }
			// Required checks run after all tokens are read, so an argument's position on the
			// command line doesn't matter.
			foreach (IArgument a in _args)
			{
				if (a.IsRequired && !used.Contains(a))
				{
					throw new Exception("Required argument missing: " + a.Name);
				}
			}

			return options;
        }

        public string Usage()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Usage: {0}", _programName);
            for (int i = 0; i < _args.Count; i++)
            {
                // Required arguments appear bare and optional ones appear in parentheses.
                if (_args[i].IsRequired)
                {
                    sb.AppendFormat(" {0}", _args[i].Usage);
                }
                else
                {
                    sb.AppendFormat(" ({0})", _args[i].Usage);
                }
            }
            sb.AppendFormat(" (-help)", _args.Count);
            sb.AppendFormat(" [{0}]", _additionalArguments);
            sb.AppendLine();

            for (int i = 0; i < _args.Count; i++)
            {
                sb.AppendFormat("\t{0}\n", _args[i].Help);
            }
            sb.AppendFormat("\t-help\tShows this message\n", _args.Count);

            return sb.ToString();
        }
    }
}
