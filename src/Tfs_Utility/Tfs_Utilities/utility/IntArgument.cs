/*
 * Argument whose values are parsed as 32-bit integers, with its help text tagged "(integer)". A
 * single value is stored as an int, and several are stored as an int array.
 */
using System;
using System.Collections.Generic;

namespace CommandLineUtilities
{
    public class IntArgument : DataArgument
    {
        public IntArgument(string name, int argCount, string help)
            : base(name, argCount, help + " (integer)")
        {

        }


        #region IArgument Members


        public override void Process(Dictionary<string, object> options, params string[] args)
        {
            if (ArgumentCount == 1)
                options[Name] = readInt(args[1]);
            else
            {
                int[] arg = new int[args.Length - 1];
                for (int i = 1; i < args.Length; i++)
                {
                    arg[i - 1] = readInt(args[i]);
                }

                options[Name] = arg;
            }
        }

        private int readInt(string arg)
        {
            try
            {
                // Out-of-range and malformed text both land in the catch, so "3000000000" reports
                // "Expected integer: 3000000000".
                return int.Parse(arg);
            }
            catch
            {
                throw new Exception("Expected integer: " + arg);
            }

        }

        #endregion
    }
}
