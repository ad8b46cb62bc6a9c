using System;

namespace BumbleGame
{
    /// <summary>
    /// Counts down from Duration (milliseconds) to zero; a timer is done on the update after the one
    /// that brought it to zero, so its callers see Remaining 0 once.
    /// Setting Duration starts the count again, Reset() restarts it with the same Duration.
    /// </summary>
    public class GameTimer
    {
        private int duration;
        public float Remaining;
        private bool wasZero = true;

        public int Duration
        {
            get { return duration; }
            set { duration = value; Remaining = value; }
        }

        public bool IsDone
        {
            get { return wasZero && Remaining <= 0; }
        }

        public void Reset()
        {
            Remaining = duration;
        }

        public void Update(float elapsed)
        {
            wasZero = Remaining <= 0;
            Remaining = Math.Max(0, Remaining - elapsed * 1000.0f);
        }
    }
}
