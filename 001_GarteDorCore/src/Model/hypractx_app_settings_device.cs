namespace GarteDor.Core.Model
{
	using Newtonsoft.Json;

    /// <summary>
    /// One device fix. Time is the fix time in milliseconds as the device gives it, so a newer fix
    /// has a larger Time.
    /// </summary>
    public class GpsLocation
    {
        [JsonProperty("a")]
        public double Latitude { get; set; }

        [JsonProperty("b")]
        public double Longitude { get; set; }

        [JsonProperty("c")]
        public float Accuracy { get; set; }

        [JsonProperty("d")]
        public float Speed { get; set; }

        [JsonProperty("e")]
        public long Time { get; set; }

        /// <summary>
        /// Accuracy comes before speed, the order SingletonLastKnownLocation.SetLocation uses.
        /// </summary>
        public GpsLocation(double p_latitude, double p_longitude, float p_accuracy, float p_speed, long p_time)
        {
            Latitude = p_latitude;
            Longitude = p_longitude;
            Accuracy = p_accuracy;
            Speed = p_speed;
            Time = p_time;
        }
    }
}
