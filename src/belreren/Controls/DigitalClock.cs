/*
 * TextBlock that shows hours, minutes and seconds as hh:mm:ss and rewrites Text whenever any of
 * the three is set.
 */
using System.Windows.Controls;

namespace belreren.Controls
{
    public class DigitalClock : TextBlock
    {
        private int _hours;
        private int _minutes;
        private int _seconds;

        public int Hours
        {
            get { return _hours; }
            set { _hours = value; UpdateText(); }
        }

        public int Minutes
        {
            get { return _minutes; }
            set { _minutes = value; UpdateText(); }
        }

        public int Seconds
        {
            get { return _seconds; }
            set { _seconds = value; UpdateText(); }
        }

        private void UpdateText()
        {
            // Each value is padded to two digits but not clamped: 7, 5, 3 shows 07:05:03, and 125
            // minutes shows as 125.
            Text = string.Format("{0:00}:{1:00}:{2:00}", _hours, _minutes, _seconds);
        }
    }
}
