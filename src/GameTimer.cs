using System;

namespace BumbleGame
{
    /// <summary>
    /// Counts down from Duration (milliseconds) to zero; a timer that has reached zero is done.
    /// Setting Duration starts the count again, Reset() restarts it with the same Duration.
    /// </summary>
    public class GameTimer
    {
        private int duration;
        public float Remaining;

        public int Duration
        {
            get { return duration; }
            set { duration = value; Remaining = value; }
        }

        public bool IsDone
        {
            get { return Remaining <= 0; }
        }

        public void Reset()
        {
            Remaining = duration;
        }

        public void Update(float elapsed)
        {
            Remaining = Math.Max(0, Remaining - elapsed * 1000.0f);
        }
    }
}
