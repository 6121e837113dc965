namespace UDB
{
    /// <summary>
    /// The timing of team base capture.
    /// </summary>
    internal sealed class BaseTimingConfig
    {
        /// <summary>Seconds between two detections of the players around the bases.</summary>
        public float lhw = 0.5f;

        /// <summary>Sections a second that one capturing player adds.</summary>
        public float lhx()
        {
            return 0.1f;
        }

        /// <summary>Sections a second that an unattended base decays.</summary>
        public float lhy()
        {
            return 0.05f;
        }
    }
}
