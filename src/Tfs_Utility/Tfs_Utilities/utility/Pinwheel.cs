using System;
using System.Text;
using System.IO;

namespace CommandLineUtilities
{
	/// <summary>
	/// Represents pinewheel that can be written to a console.
	/// </summary>
    public class Pinwheel
    {
        /// <summary>
        /// Only _count % 4 matters, which picks one of four frames.
        /// </summary>
        private int _count;

        private string _text;

		/// <summary>
		/// Increments the state of the pinwheel.
		/// </summary>
        public void Increment()
        {
            _count++;
        }

		/// <summary>
		/// Gets or sets the text displayed in the middle of the pinwheel.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
        public void Reset()
        {
            _count = 0;
        }

		/// <summary>
		/// Writes the specified output.
		/// </summary>
		/// <param name="output">The output.</param>
		/// <param name="width">The width.</param>
        public void Write(TextWriter output, int width)
        {
            // Leaves the last column free so a full-width line does not wrap.
            width--; //save place for cursor

            StringBuilder sb = new StringBuilder();

            sb.Append("\r");

            // The left and right glyphs cycle in opposite directions, so the two ends appear to
            // spin against each other.
            switch (_count % 4)
            {
                case 0:
                    sb.Append("-");
                    break;
                case 1:
                    sb.Append("\\");
                    break;
                case 2:
                    sb.Append("|");
                    break;
                case 3:
                    sb.Append("/");
                    break;
            }
            // Writes width-3 spaces. For example, a window width of 80 becomes 79, giving 76
            // spaces and a 79-character string including the "\r".
            for (int i = 1; i < width - 2; i++)
                sb.Append(" ");


            switch (_count % 4)
            {
                case 0:
                    sb.Append("-");
                    break;
                case 1:
                    sb.Append("/");
                    break;
                case 2:
                    sb.Append("|");
                    break;
                case 3:
                    sb.Append("\\");
                    break;
            }

            string progStr = sb.ToString();

            if (_text != null)
            {
                // Centres Text over the line. With a 79-character line and "abc", characters 38 to
                // 40 are replaced. Text must be shorter than the line; otherwise the offset goes
                // negative and Substring throws.
                int leftSpacing = progStr.Length / 2 - _text.Length / 2;
                int rightSpacing = leftSpacing + _text.Length;
                string left = progStr.Substring(0, leftSpacing);
                progStr = left + _text + progStr.Substring(rightSpacing);
            }

            output.Write(progStr);
        }

		/// <summary>
		/// Writes to the console.
		/// </summary>
        public void Write()
        {
            Write(Console.Out, Console.WindowWidth);
        }


    }
}
