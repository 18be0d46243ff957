/*
 * Argument whose values are parsed as doubles, with its help text tagged "(double)". A single
 * value is stored as a double, and several are stored as a double array.
 */
using System;
using System.Collections.Generic;

namespace CommandLineUtilities
{
    public class DoubleArgument : DataArgument
    {
        public DoubleArgument(string name, int argCount, string help)
            : base(name, argCount, help + " (double)")
        {

        }

        #region IArgument Members

        public override void Process(Dictionary<string, object> options, params string[] args)
        {
            if (ArgumentCount == 1)
                options[Name] = readDouble(args[1]);
            else
            {
                double[] arg = new double[args.Length - 1];
                for (int i = 1; i < args.Length; i++)
                {
                    arg[i-1] = readDouble(args[i]);
                }

                options[Name] = arg;
            }
        }

        private double readDouble(string arg)
        {
            try
            {
                // Parsing follows the current culture, and any failure is rethrown as a plain
                // Exception that names the offending text.
                return double.Parse(arg);
            }
            catch
            {
                throw new Exception("Expected floating point number: " + arg);
            }
        }

        #endregion


    }
}
