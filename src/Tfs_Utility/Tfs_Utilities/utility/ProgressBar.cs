using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;

namespace CommandLineUtilities
{
	/// <summary>
	/// Represents a progress bar that can be written to a console.
	/// </summary>
    public class ProgressBar
    {
        /// <summary>
        /// Measures the interval between successive Increment calls.
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// Rolling window of per-unit durations in ticks, never longer than _sampleLength once
        /// Increment returns.
        /// </summary>
        private Queue<long> _samples;
        private TimeSpan _timeRemaining;

        //defaults
        private int _sampleLength = 5;
        private bool _showTimeRemaining = true;
        private int _maximum = 100;
        private int _value = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBar"/> class.
		/// </summary>
        public ProgressBar()
        {
            _stopwatch = new Stopwatch();
            _samples = new Queue<long>();
        }

		/// <summary>
		/// Gets the value if this progress bar.
		/// </summary>
        public int Value
        {
            get { return _value; }
        }

		/// <summary>
		/// Gets or sets the maximum number of increments allowed.
		/// </summary>
		/// <value>The maximum value.</value>
        public int Maximum
        {
            get { return _maximum; }
            set { _maximum = value; }
        }

		/// <summary>
		/// Gets or sets a value indicationg if the time remaining should be shown.
		/// </summary>
		/// <value><c>true</c> if the time remaining should be shown; otherwise, <c>false</c>.</value>
        public bool ShowTimeRemaining
        {
            get { return _showTimeRemaining; }
            set { _showTimeRemaining = value; }
        }

		/// <summary>
		/// Gets or sets the sample size of the time remaining calculations.
		/// </summary>
        public int TimeSampleLength
        {
            get
            {
                return _sampleLength;
            }
            set
            {
                // Clamped to at least 1 so the window is never empty and the average never divides
                // by zero.
                _sampleLength = Math.Max(1, value); //at least one sample
            }
        }

		/// <summary>
		/// Gets the time remaining.
		/// </summary>
        public TimeSpan TimeRemaining
        {
            get
            {
                return _timeRemaining;
            }
        }

		/// <summary>
		/// Writes the specified output.
		/// </summary>
		/// <param name="output">The output.</param>
		/// <param name="width">The width.</param>
        public void Write(TextWriter output, int width)
        {
			width--; //to make room for the cursor

            // Reserves 9 columns for the "] 000.00%" suffix: "] " plus six digits and dot plus
            // "%".
            int rWidth = width - 9; //reduced width
            // Double division, so a Maximum of 0 yields NaN or Infinity instead of throwing.
            double percent = (double)_value / _maximum;

            //write progress bar
            StringBuilder sb = new StringBuilder();
            sb.Append("\r["); //begins with carriage return
            bool endcap = true;
            // Draws rWidth-1 cells. A cell is '=' while i-1 < percent*rWidth, followed by one '>'
            // and then spaces. For example, at width 80 rWidth is 70, and 50% fills cells 1 to 35
            // with '>' at 36.
            for (int i = 1; i < rWidth; i++)
            {
                if (i - 1 < percent * rWidth)
                {
                    sb.Append("=");
                }
                else if (endcap && i < rWidth)
                {
                    sb.Append(">");
                    endcap = false;
                }
                else
                {
                    endcap = false;
                    sb.Append(" ");
                }
            }
            //percent
            sb.AppendFormat("] {0:000.00}%", percent * 100);

            string progStr = sb.ToString();
            string timeRem = getTimeRemaining();
            if (_showTimeRemaining && timeRem != null)
            {
                // Overlays the time string in the middle of the bar, in the same way as
                // Pinwheel.Write.
                int leftSpacing = progStr.Length / 2 - timeRem.Length / 2;
                int rightSpacing = leftSpacing + timeRem.Length;
                string left = progStr.Substring(0, leftSpacing);
                progStr = left + timeRem + progStr.Substring(rightSpacing);
            }

            output.Write(progStr);
        }

		/// <summary>
		/// Increments the progress bar.
		/// </summary>
		/// <param name="amount">The amount.</param>
        public void Increment(int amount)
        {
            // The first increment only starts the timer, since there is no interval to sample yet.
            if (Value == 0)
            {
                _stopwatch.Start();
            }
            else
            {
                _stopwatch.Stop();
                // Spreads the elapsed time evenly over the units added. For example, 3 s with
                // amount 3 enqueues 1 s three times. Once Value is nonzero, amount must not be 0,
                // or this long division throws.
                long sample = _stopwatch.Elapsed.Ticks / amount; //average
                _stopwatch.Reset();
                _stopwatch.Start();
                for (int i = 0; i < amount; i++)
                    _samples.Enqueue(sample);
                //reduce to appropriate size
                while (_samples.Count > _sampleLength)
                {
                    _samples.Dequeue();
                }

                // The estimate changes only when the window is full. Until then TimeRemaining
                // keeps its previous value, which starts at zero.
                if (_samples.Count == _sampleLength)
                {
                    long sum = 0;
                    foreach (long s in _samples)
                        sum += s;
                    sum /= _sampleLength;
                    // The average per unit multiplied by the units still left after this
                    // increment. For example, with 1 s average, Maximum 100, Value 40 and amount
                    // 1, the result is 59 s.
                    _timeRemaining = new TimeSpan(sum * (_maximum - _value - amount));
                }
            }
            _value += amount;
        }

		/// <summary>
		/// Increments the progress bar by one.
		/// </summary>
        public void Increment()
        {
            Increment(1);
        }

        /// <summary>
        /// Resets the progress bar.
        /// </summary>
        public void Reset()
        {
            _value = 0;
            _samples.Clear();
            _stopwatch.Stop();
            _timeRemaining = TimeSpan.Zero;
        }

		/// <summary>
		/// Gets the time remaining in a string formatted sequence.
		/// </summary>
		/// <returns></returns>
        private string getTimeRemaining()
        {
            // Zero means there is no estimate yet, and Write then skips the overlay.
            if (_timeRemaining == TimeSpan.Zero)
                return null;
            // Only the hours, minutes and seconds components are shown, so days are dropped. For
            // example, 25 h prints as 01:00:00.
            return string.Format(" {0:00}:{1:00}:{2:00} ", _timeRemaining.Hours, _timeRemaining.Minutes, _timeRemaining.Seconds);
        }

		/// <summary>
		/// Writes the progress bar to the console.
		/// </summary>
		public void Write()
		{
			Write(Console.Out, Console.WindowWidth);
		}
    }
}
