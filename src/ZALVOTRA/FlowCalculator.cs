namespace ZALVOTRA
{
    /// <summary>
    /// Straight-line interpolation between two points (x0, y0) and (x1, y1); outside them the line
    /// is extended.
    /// </summary>
    public static class FlowCalculator
    {
        public static double qf(double x, double x0, double x1, double y0, double y1)
        {
            return y0 + (x - x0) * (y1 - y0) / (x1 - x0);
        }

        /// <summary>
        /// Current for the target flow, from the flows flow1 and flow2 read at the currents i1 and i2.
        /// </summary>
        public static double InterpolateCurrent(double flow, double flow1, double flow2, double i1, double i2)
        {
            return qf(flow, flow1, flow2, i1, i2);
        }
    }
}
