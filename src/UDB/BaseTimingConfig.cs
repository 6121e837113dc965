namespace UDB
{
    /// <summary>
    /// The timing of team base capture.
    /// </summary>
    internal sealed class BaseTimingConfig
    {
        /// <summary>Seconds between two detections of the players around the bases.</summary>
        public float detectionInterval = 0.5f;

        /// <summary>Sections a second that one capturing player adds.</summary>
        public float GetPlayerCaptureSpeed()
        {
            return 0.1f;
        }

        /// <summary>Sections a second that an unattended base decays.</summary>
        public float GetDecaySpeed()
        {
            return 0.05f;
        }
    }
}
