/*
 * Collects the outcome of one injector test as parallel per-point arrays plus header fields.
 * StartReport must run first: it stamps the time and allocates every array with one slot per test
 * point, so earlier calls would hit null arrays. For each point index, AddTestData stores the
 * setpoints and AddResult the measurements. AddResult must follow AddTestData because it subtracts
 * the stored target. FinalResult records the overall result strings.
 */
using System;

namespace ZALVOTRA
{
    /// <summary>
    /// Classe contenitrice della struttura di un report
    /// </summary>
    class Report
    {
        public DateTime dataora { get; set; }
        public string user { get; set; }
        public string injSN { get; set; }
        public string test_plan_nane { get; set; }
        public string benchSn { get; set; }
        public byte position { get; set; }
      
       

        public byte points_num { get; set; }
        public int id_test_point { get; set; }

        public byte[] current_point { get; set; }
        public int[] pressure { get; set; }
        public int[] pulse { get; set; }
        public float[] value { get; set; }
        public float[] target_value { get; set; }
        public float[] tollerance { get; set; }
        public float[] delta_target { get; set; }
        public float[] stddev { get; set; }
        public float[] max_stdev { get; set; }
        public float[] oil_temp { get; set; }
        public string[] result { get; set; }
        public float[] correction { get; set; }
        public int[] shots_number { get; set; }

        public string inj_result { get; set; }
        public string inj_coding { get; set; }

        public byte final_result { get; set; }

        public Report()
        {
        }

        /// <summary>
        /// Calling it again replaces all arrays and discards earlier point data. points is a byte,
        /// so there are at most 255 slots, and a point index of points or more later throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void StartReport(string user , string name, byte pos, string serial, string injSerial, byte points, int id_test_point)
        {
        
            dataora = DateTime.Now;
            target_value = new float[points];
            oil_temp = new float[points];
            value = new float[points];
            max_stdev = new float[points];
            correction = new float[points];
            injSN = injSerial;
            benchSn = serial;
            test_plan_nane = name;
            tollerance = new float[points];
            result = new string[points];
            stddev = new float[points];
            delta_target = new float[points];
            pressure = new int[points];
            shots_number = new int[points];
            current_point = new byte[points];
            pulse = new int[points];
            position = pos;
            points_num = points;
            this.id_test_point = id_test_point;
            this.user = user;
        }

        /// <summary>
        /// current_point just echoes the index it is stored at. Tolerance is kept to one decimal
        /// and max_stdev to five.
        /// </summary>
        public void AddTestData(byte point, int pressure, int pulse, float target_value, float tolerance, float max_stdev, int shots)
        {
            current_point[point] = point;
            this.pressure[point] = pressure;
            this.pulse[point] = pulse;
            this.target_value[point] = target_value;
            tollerance[point] = (float)Math.Round(tolerance, 1);
            this.max_stdev[point] = (float)Math.Round(max_stdev, 5);
            shots_number[point] = shots;
        }

        public void AddResult(byte point, float value, float stddev, string res , float oiltemp)
        {
          
            this.value[point] = (float)Math.Round(value, 1);
            this.stddev[point] = (float)Math.Round(stddev, 5);
            oil_temp[point] = oiltemp;
            // The delta uses the already rounded value and is rounded again: value 10.26 becomes
            // 10.3, and with target 10.0 the delta is 0.3, within float precision.
            delta_target[point] = (float)Math.Round(this.value[point] - target_value[point], 1);
            result[point] = res;
        }
        /// <summary>
        /// Same as the other overload, but also stores the correction rounded to one decimal. The
        /// other overload leaves correction at the 0 it had when allocated.
        /// </summary>
        public void AddResult(byte point, float value, float stddev, string res, float oiltemp , float correction)
        {
          
            this.value[point] = (float)Math.Round(value, 1);
            this.stddev[point] = (float)Math.Round(stddev, 5);
            oil_temp[point] = oiltemp;
            delta_target[point] = (float)Math.Round(this.value[point] - target_value[point], 1);
            result[point] = res;
            this.correction[point] = (float)Math.Round(correction, 1);
        }

        /// <summary>
        /// These strings are separate from the per-point arrays and can be set at any time after
        /// construction.
        /// </summary>
        public void FinalResult(string result, string code)
        {
            this.inj_result = result;
            this.inj_coding = code;
        }

    }
}
