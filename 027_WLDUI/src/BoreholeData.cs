/*
 * Holds pipe radius and wall thickness, borehole radius, top depth and view height, with fixed
 * starting values.
 */
namespace WLDUI
{
    public class BoreholeData
    {
        public double PipeR;
        public double PipeThikness;
        public double BoreholeR;
        public double TopDepth;
        public double ViewHeight;
        /// <summary>
        /// Returns a new instance on each call, so callers can change it without affecting other
        /// users.
        /// </summary>
        public static BoreholeData Default()
        {
            return new BoreholeData()
            {
                PipeR = 0.10,
                PipeThikness = 0.02,
                BoreholeR = 0.2,
                TopDepth = 0.0,
                ViewHeight = 1.0
            };
        }
    }
}
