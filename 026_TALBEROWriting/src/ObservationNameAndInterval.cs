/*
 * Pairs a well log with an editable name, depth interval and step. It is initialized either to
 * empty defaults or from the log's own name, interval and depth-channel step.
 */
using TALBERO.Data;

namespace TALBERO.Writing
{
    public class ObservationNameAndInterval
    {
        public ObservationNameAndInterval()
        {
            // Without a log, the defaults are an empty name, DepthInterval.Empty and a 0.1 step.
            this.Observation = null;
            this.Name = string.Empty;
            this.Interval = DepthInterval.Empty;
            this.Step = new Depth(0.1);
        }

        public ObservationNameAndInterval(WellLog observation)
        {            
            this.Observation = observation;            
            this.Name = observation.Name;
            this.Interval = observation.DepthInterval;
            this.Step = observation.DepthCanal.Step;
        }

        /// <summary>
        /// The log is fixed at construction, while Name, Interval and Step can be edited
        /// afterwards.
        /// </summary>
        public WellLog Observation { get; private set; }
        public string Name { get; set; }
        public DepthInterval Interval { get; set; }
        public Depth Step { get; set; }
    }
}
