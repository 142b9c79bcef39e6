/*
 * Grades a swept frequency response measured on six signal paths labelled AB, BA, BC, CB, CA and
 * AC, giving pass or fail plus text describing each failure. CheckResults runs four steps in a
 * fixed order, and they share state only through private fields. CalculateTables unpacks
 * interleaved integer real and imaginary pairs into scaled magnitudes.
 * CalculateDerivativeAndMaxima fits a natural cubic spline per path and resamples it every 18.75
 * Hz to find main, first and second peaks and a trough. PostProcessResults turns those indices
 * into frequency and magnitude pairs and Pearson correlations between opposite paths, and
 * TestPassCriteria applies eight threshold tests. Each step reads what the one before wrote, and
 * every call overwrites the fields, so the two properties describe only the latest call.
 */
using System;
using System.Collections.Generic;
using MathNet.Numerics.Interpolation;
using MathNet.Numerics.Statistics;
using System.Linq;
using System.Windows.Forms;

namespace AcuVis2
{
    /// <summary>
    /// Constructing an instance does no work. Every working array is rebuilt inside CheckResults,
    /// except NA_Axis_Results_Table, which is allocated once with 1500 rows and reused. Later calls
    /// overwrite its first rows and never read rows beyond the current point count.
    /// </summary>
    public class ResultsProcessor
    {
        #region Constants
        //Class contants go here
        private const int NA_FULL_SCALE = 5700000;
        /// <summary>
        /// These four values are counts of 18.75 Hz grid steps, used as index offsets, not
        /// frequencies. 80 steps is 1500 Hz, 53 is 993.75 Hz, 35 is 656.25 Hz and 27 is 506.25 Hz.
        /// </summary>
        private const int FREQ_1500HZ = 80;
        private const int FREQ_1000HZ = 53;
        private const int FREQ_656Hz = 35;
        private const int FREQ_506Hz = 27;
        /// <summary>
        /// Test 0 limits for each spline's first grid point. A true allowHigherTemp in CheckResults
        /// switches from 0.02 to 0.04.
        /// </summary>
        private const double MAG_30KHZ_THRESHOLD = .02;
        private const double MAG_30KHZ_HI_TEMP = 0.04;
        /// <summary>
        /// A main peak magnitude must lie strictly between these two values. PEAK_LOWER_LIMIT also
        /// sets the 60% height a lower maximum needs before it can take over as main peak.
        /// </summary>
        private const double PEAK_UPPER_LIMIT = 1.4;
        private const double PEAK_LOWER_LIMIT = 0.6;
        /// <summary>
        /// Fixed main peak frequency window. It is used only when the material temperature equals
        /// 1000; any other temperature gets a window computed from the speed of sound.
        /// </summary>
        private const int MIN_PEAK_FREQ = 35121;
        private const int MAX_PEAK_FREQ = 36121;
        /// <summary>
        /// Each opposite-path correlation must exceed this value; exactly 0.90 fails.
        /// </summary>
        private const double MIN_CORR_LIMIT = 0.90;
        private const double MAX_PAINTED_34KHZ = 0.2;
        private const double MAX_UNPAINTED_34KHZ = 0.2;
        private const double PEAK_RATIO_UNPAINT = 0.50;
        private const double PEAK_RATIO_PAINTED = 0.60;
        /// <summary>
        /// Divisor in test 5: the centre frequency is the temperature-corrected speed of sound
        /// divided by 0.0097.
        /// </summary>
        private const double HOUSING_GAP = 0.0097;
        /// <summary>
        /// Row count of Error_Table, one row per FailureMode value.
        /// </summary>
        private const int NO_OF_FAILURE_MODES = 10;
        /// <summary>
        /// Error_Table column indices, one per path, in the same order as the rows of Peak_Data and
        /// Trough_Data: AB, BA, BC, CB, CA, AC.
        /// </summary>
        private const byte A2B = 0;
        private const byte B2A = 1;
        private const byte B2C = 2;
        private const byte C2B = 3;
        private const byte C2A = 4;
        private const byte A2C = 5;
        #endregion Constants

        #region local variables        
        //Local data        
        //Interpolated Mag Arrays
        private double[] AB_MagArray;
        /// <summary>
        /// Each *_MagArray holds one magnitude per measured point, the complex modulus divided by
        /// NA_FULL_SCALE, aligned index for index with Frequency_Set. These arrays feed the splines
        /// and the fallback correlation.
        /// </summary>
        private double[] BA_MagArray;
        private double[] BC_MagArray;
        private double[] CB_MagArray;
        private double[] CA_MagArray;
        private double[] AC_MagArray;
        //Interpolated spline and derivative Arrays
        private double[] AB_Spline;
        /// <summary>
        /// Each *_Spline holds its path's natural cubic spline sampled on the 18.75 Hz grid,
        /// aligned with Frequency_Set_Exp. Each *_Derivative holds the spline's slope at the same
        /// points, and the peak and trough searches look for sign changes in it.
        /// </summary>
        private double[] BA_Spline;
        private double[] BC_Spline;
        private double[] CB_Spline;
        private double[] CA_Spline;
        private double[] AC_Spline;
        private double[] AB_Derivative;
        private double[] BA_Derivative;
        private double[] BC_Derivative;
        private double[] CB_Derivative;
        private double[] CA_Derivative;
        private double[] AC_Derivative;
        /// <summary>
        /// Four grid indices per path. Slot 0 is the main peak and slot 1 the first peak above it,
        /// where 1 is a marker for "none" and 0 means nothing was found. Slot 2 is the second peak,
        /// and slot 3 is scratch for the third maximum found.
        /// </summary>
        private int[] AB_Maxima;
        private int[] BA_Maxima;
        private int[] BC_Maxima;
        private int[] CB_Maxima;
        private int[] CA_Maxima;
        private int[] AC_Maxima;
        /// <summary>
        /// Grid index of the deepest trough between the main peak and the first peak. It is 0 when
        /// none was found and 1 when the path's first-peak slot holds the marker 1.
        /// </summary>
        private int AB_Minima;
        private int BA_Minima;
        private int BC_Minima;
        private int CB_Minima;
        private int CA_Minima;
        private int AC_Minima;
        /// <summary>
        /// Frequencies of the measured points, start + i × step, used as the spline's x values.
        /// </summary>
        private double[] Frequency_Set;
        /// <summary>
        /// Frequencies of the 18.75 Hz resampling grid, start + i × 18.75, used to turn grid
        /// indices back into frequencies.
        /// </summary>
        private double[] Frequency_Set_Exp;
        //Native values
        private NA_POINT_PAIR[,] Peak_Data;
        private NA_POINT_PAIR[] Trough_Data;

        /// <summary>
        /// One measured point's raw integer real and imaginary parts for all six paths.
        /// CalculateTables fills one of these from each group of 12 input values.
        /// </summary>
        private struct NA_AXIS_DATA_T
        {    //NA Axis Data Table
            internal int AB_Re;
            internal int AB_Im;
            internal int BA_Re;
            internal int BA_Im;
            internal int BC_Re;
            internal int BC_Im;
            internal int CB_Re;
            internal int CB_Im;
            internal int CA_Re;
            internal int CA_Im;
            internal int AC_Re;
            internal int AC_Im;
        };

        /// <summary>
        /// Sweep settings kept for the later steps. FrequencyStop is derived as the frequency of
        /// the last complete point, not taken from the caller.
        /// </summary>
        private struct NA_Summary
        {
            internal int MaterialTemperature;
            internal int StartFrequency;
            internal double FrequencyStep;
            internal double FrequencyStop;
        };
        /// <summary>
        /// Fixed capacity of 1500 points. An input with more complete 12-value groups indexes past
        /// the end, CheckResults catches the exception and returns false.
        /// </summary>
        private NA_AXIS_DATA_T[] NA_Axis_Results_Table = new NA_AXIS_DATA_T[1500];
        /// <summary>
        /// A grid frequency together with the spline magnitude at that frequency.
        /// </summary>
        private struct NA_POINT_PAIR
        {
            internal double magnitude;
            internal double freq;
        };
        private NA_Summary NA_Summary_Data;
        /// <summary>
        /// Pearson coefficients for the three pairs of opposite paths: AB with BA, BC with CB, and
        /// CA with AC.
        /// </summary>
        private struct CORRELATION
        {
            internal double ABBA;
            internal double BCCB;
            internal double CAAC;
        };
        private CORRELATION Axis_Correlation;

        /// <summary>
        /// The values double as Error_Table row indices, so their order must match the rows the
        /// tests write. For example, MainPeakFreqHigh is 6 and marks row 6.
        /// </summary>
        private enum FailureMode : int
        {
            MagHigh30kHz = 0,
            MainPeakHigh = 1,
            MainPeakLow = 2,
            FirstPeakHigh = 3,
            FirstTroughLow = 4,
            SecondPeakHigh = 5,
            MainPeakFreqHigh = 6,
            MainPeakFreqLow = 7,
            AxisCorrelationPoor = 8,
            MagHigh34kHz = 9,
        }

        //Result Summary Data
        private string ResultSummary_str;
        private string ReasonCodes_str;
        /// <summary>
        /// Row is a FailureMode value and column a path constant; each cell holds "P" or "F".
        /// </summary>
        private string[,] Error_Table = new string[NO_OF_FAILURE_MODES, 6];
        /// <summary>
        /// FailureModeStrings supplies the per-path summary text. ReasonCodeStrings supplies the
        /// reason text for tests 1 and 5, and two of its entries are empty.
        /// </summary>
        private Dictionary<FailureMode, String> FailureModeStrings = new Dictionary<FailureMode, string>();
        private Dictionary<FailureMode, String> ReasonCodeStrings = new Dictionary<FailureMode, string>();
        #endregion

        #region constructor
        public ResultsProcessor()
        {
        }
        #endregion
        #region Public methods
        /// <summary>
        /// nums holds the sweep as groups of 12 ints. start and step give the measured frequencies,
        /// on the same scale as the peak limits, and step must be positive. Returns true only when
        /// every test passes. Any exception in the pipeline, such as an index past the end of an
        /// array, makes it return false, and the properties then keep whatever text was written
        /// before the throw.
        /// </summary>
        public bool CheckResults(int[] nums, bool allowHigherTemp, int start, double step, int materialTemp)
        {
            // Cleared first so text from a previous call never shows through the properties, even
            // when a later step throws.
            ResultSummary_str = string.Empty;
            ReasonCodes_str = string.Empty;
            // Set the default values for Error_Table
            PopulateErrorTable();
            PopulateFailureModeDictionary();
            try
            {
                // Each of these calls reads fields the previous call wrote, so they must run in
                // this order.
                CalculateTables(nums, start, step, materialTemp);
                CalculateDerivativeAndMaxima();
                PostProcessResults();
                // Each failing test adds 100, so any nonzero result means at least one test
                // failed.
                var result = TestPassCriteria(materialTemp, allowHigherTemp);
                if (result == 0)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        } //End of CheckResults
        #endregion

        #region Local methods
        /// <summary>
        /// This sets all the values back to pass.  Some will be set back to false if there is an error.
        /// </summary>
        private void PopulateErrorTable()
        {
            // Set all values to pass
            Error_Table[0, 0] = "P";
            Error_Table[0, 1] = "P";
            Error_Table[0, 2] = "P";
            Error_Table[0, 3] = "P";
            Error_Table[0, 4] = "P";
            Error_Table[0, 5] = "P";
            Error_Table[1, 0] = "P";
            Error_Table[1, 1] = "P";
            Error_Table[1, 2] = "P";
            Error_Table[1, 3] = "P";
            Error_Table[1, 4] = "P";
            Error_Table[1, 5] = "P";
            Error_Table[2, 0] = "P";
            Error_Table[2, 1] = "P";
            Error_Table[2, 2] = "P";
            Error_Table[2, 3] = "P";
            Error_Table[2, 4] = "P";
            Error_Table[2, 5] = "P";
            Error_Table[3, 0] = "P";
            Error_Table[3, 1] = "P";
            Error_Table[3, 2] = "P";
            Error_Table[3, 3] = "P";
            Error_Table[3, 4] = "P";
            Error_Table[3, 5] = "P";
            Error_Table[4, 0] = "P";
            Error_Table[4, 1] = "P";
            Error_Table[4, 2] = "P";
            Error_Table[4, 3] = "P";
            Error_Table[4, 4] = "P";
            Error_Table[4, 5] = "P";
            // Rows 0 to 4 are set one by one above and rows 5 to 9 by this loop, so every cell of
            // the 10 × 6 table starts as "P".
            for (int row = 5; row < NO_OF_FAILURE_MODES; row++)
            {
                for (int col = 0; col < 6; col++)
                {
                    Error_Table[row, col] = "P";
                }
            }
        }

        /// <summary>
        /// Refills both lookup tables. Every FailureMode value gets an entry in each, so the
        /// indexers in TestPassCriteria always find their key.
        /// </summary>
        private void PopulateFailureModeDictionary()
        {
            FailureModeStrings.Clear();
            ReasonCodeStrings.Clear();

            FailureModeStrings.Add(FailureMode.MagHigh30kHz, "Magnitude high at 30kHz");
            FailureModeStrings.Add(FailureMode.MainPeakHigh, "Main peak too high");
            FailureModeStrings.Add(FailureMode.MainPeakLow, "Main peak too low");
            FailureModeStrings.Add(FailureMode.FirstPeakHigh, "First peak too high");
            FailureModeStrings.Add(FailureMode.FirstTroughLow, "Dip between Main-first peak too low");
            FailureModeStrings.Add(FailureMode.SecondPeakHigh, "Second peak too high");
            FailureModeStrings.Add(FailureMode.MainPeakFreqLow, "Frequency of main peak too low");
            FailureModeStrings.Add(FailureMode.MainPeakFreqHigh, "Frequency of main peak too high");
            FailureModeStrings.Add(FailureMode.AxisCorrelationPoor, "Axes are not well correlated");
            FailureModeStrings.Add(FailureMode.MagHigh34kHz, "Magnitude high at 1kHz below main peak");

            ReasonCodeStrings.Add(FailureMode.MagHigh30kHz, "NA: High signal at 30kHz");
            ReasonCodeStrings.Add(FailureMode.MainPeakHigh, string.Empty);
            ReasonCodeStrings.Add(FailureMode.MainPeakLow, "NA: Main peak magnitude out of range");
            ReasonCodeStrings.Add(FailureMode.FirstPeakHigh, "NA: First peak too high");
            ReasonCodeStrings.Add(FailureMode.FirstTroughLow, "NA: Deep trough after main peak");
            ReasonCodeStrings.Add(FailureMode.SecondPeakHigh, "NA: Second peak too high");
            ReasonCodeStrings.Add(FailureMode.MainPeakFreqLow, string.Empty);
            ReasonCodeStrings.Add(FailureMode.MainPeakFreqHigh, "NA: Frequency of main peak out of range");
            ReasonCodeStrings.Add(FailureMode.AxisCorrelationPoor, "NA: Poor axis correlation");
            ReasonCodeStrings.Add(FailureMode.MagHigh34kHz, "NA: High signal 1kHz below main peak");
        }



        /// <summary>
        /// Calculates the tables from the passed array
        /// </summary>
        /// <param name="data_set">An array containing the data</param>
        private void CalculateTables(int[] data_set, int StartFreq, double FreqStep, int MaterialTemp)
        {
            // The start frequency and step are stored for CalculateDerivativeAndMaxima, which
            // rebuilds its grid from them.
            NA_Summary_Data.StartFrequency = StartFreq;
            NA_Summary_Data.FrequencyStep = FreqStep;
            NA_Summary_Data.MaterialTemperature = MaterialTemp;

            // Each complete group of 12 ints is one measured point. The loop bound drops a
            // trailing group shorter than 12.
            int tableIndex = 0;
            for (int i = 0; (i <= data_set.Length - 12); i += 12)
            {
                // Within a group the pairs arrive in the order AB, CB, CA, BA, BC, AC. That order
                // differs from the struct's fields, so offsets 2 and 3 go to CB and offsets 6 and
                // 7 go to BA.
                NA_Axis_Results_Table[tableIndex].AB_Re = data_set[i];
                NA_Axis_Results_Table[tableIndex].AB_Im = data_set[i + 1];
                NA_Axis_Results_Table[tableIndex].BA_Re = data_set[i + 6];
                NA_Axis_Results_Table[tableIndex].BA_Im = data_set[i + 7];
                NA_Axis_Results_Table[tableIndex].BC_Re = data_set[i + 8];
                NA_Axis_Results_Table[tableIndex].BC_Im = data_set[i + 9];
                NA_Axis_Results_Table[tableIndex].CB_Re = data_set[i + 2];
                NA_Axis_Results_Table[tableIndex].CB_Im = data_set[i + 3];
                NA_Axis_Results_Table[tableIndex].CA_Re = data_set[i + 4];
                NA_Axis_Results_Table[tableIndex].CA_Im = data_set[i + 5];
                NA_Axis_Results_Table[tableIndex].AC_Re = data_set[i + 10];
                NA_Axis_Results_Table[tableIndex].AC_Im = data_set[i + 11];
                ++tableIndex;
            }

            // Frequency of the last complete point. With 201 points, start 30000 and step 37.5 it
            // is 30000 + 200 × 37.5 = 37500. With no complete group it comes out as start − step.
            NA_Summary_Data.FrequencyStop = NA_Summary_Data.StartFrequency + ((tableIndex - 1) * NA_Summary_Data.FrequencyStep);

            AB_MagArray = new double[tableIndex];
            BA_MagArray = new double[tableIndex];
            BC_MagArray = new double[tableIndex];
            CB_MagArray = new double[tableIndex];
            CA_MagArray = new double[tableIndex];
            AC_MagArray = new double[tableIndex];
            Frequency_Set = new double[tableIndex];

            for (int i = 0; i < tableIndex; i++)
            {
                // Measured frequencies rebuilt from start and step; they must rise for the sorted
                // spline constructor.
                Frequency_Set[i] = NA_Summary_Data.StartFrequency + (i * NA_Summary_Data.FrequencyStep);

                // Modulus of the complex value scaled by NA_FULL_SCALE. For example, re =
                // 3,420,000 and im = 4,560,000 give 5,700,000 / 5,700,000 = 1.0. Math.Pow works in
                // double, so squaring large ints cannot overflow.
                AB_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].AB_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].AB_Im), 2))) / NA_FULL_SCALE;

                BA_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].BA_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].BA_Im), 2))) / NA_FULL_SCALE;
                BC_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].BC_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].BC_Im), 2))) / NA_FULL_SCALE;
                CB_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].CB_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].CB_Im), 2))) / NA_FULL_SCALE;
                CA_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].CA_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].CA_Im), 2))) / NA_FULL_SCALE;
                AC_MagArray[i] = (Math.Sqrt(Math.Pow((NA_Axis_Results_Table[i].AC_Re), 2) + Math.Pow((NA_Axis_Results_Table[i].AC_Im), 2))) / NA_FULL_SCALE;
            }

        } //End of CalculateTables

        /// <summary>
        /// Calculates the splines, derivatives, and maxima for all of the axes.
        /// </summary>
        private void CalculateDerivativeAndMaxima()
        {
            // Number of 18.75 Hz grid points across the sweep, truncated. From 30000 to 37500 it
            // is 7500 / 18.75 + 1 = 401. When the span is not a multiple of 18.75, the grid stops
            // short of FrequencyStop.
            var derivative_table_points = (int)((NA_Summary_Data.FrequencyStop - NA_Summary_Data.StartFrequency) / 18.75) + 1;
            AB_Spline = new double[derivative_table_points];
            AB_Derivative = new double[derivative_table_points];
            // Four slots that all start at 0. Zero in slots 1 to 3 later means nothing was found
            // there.
            AB_Maxima = new int[4];
            AB_Minima = 0;
            BA_Spline = new double[derivative_table_points];
            BA_Derivative = new double[derivative_table_points];
            BA_Maxima = new int[4];
            BA_Minima = 0;
            BC_Spline = new double[derivative_table_points];
            BC_Derivative = new double[derivative_table_points];
            BC_Maxima = new int[4];
            BC_Minima = 0;
            CB_Spline = new double[derivative_table_points];
            CB_Derivative = new double[derivative_table_points];
            CB_Maxima = new int[4];
            CB_Minima = 0;
            CA_Spline = new double[derivative_table_points];
            CA_Derivative = new double[derivative_table_points];
            CA_Maxima = new int[4];
            CA_Minima = 0;
            AC_Spline = new double[derivative_table_points];
            AC_Derivative = new double[derivative_table_points];
            AC_Maxima = new int[4];
            AC_Minima = 0;
            Frequency_Set_Exp = new double[derivative_table_points];

            for (int i = 0; i < derivative_table_points; i++)
            {
                Frequency_Set_Exp[i] = (NA_Summary_Data.StartFrequency + (i * 18.75));
            }

            // Natural cubic spline through the measured points. The sorted variant expects
            // Frequency_Set in ascending order, which a positive step gives.
            var spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, AB_MagArray);
            // The global maximum is tracked with a strict > starting from 0. Ties keep the lowest
            // index, and a curve with no positive value leaves the index at 0.
            var max = 0.0;
            var index = 0;
            for (int i = 0; i < derivative_table_points; i++)
            {
                AB_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));  // Actual Frequency
                if (AB_Spline[i] > max)
                {
                    max = AB_Spline[i];
                    index = i;
                }
                // Slope of the spline at the same grid point. A change from positive to negative
                // between neighbours marks a maximum, and the reverse marks a minimum.
                AB_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            // Slot 0 holds the global maximum for now; the search below may move it to a lower
            // frequency.
            AB_Maxima[0] = index;
            // max and index are reset before each path so one path's result never carries into the
            // next.
            max = 0;
            index = 0;

            spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, BA_MagArray);
            for (int i = 0; i < derivative_table_points; i++)
            {
                BA_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));
                if (BA_Spline[i] > max)
                {
                    max = BA_Spline[i];
                    index = i;
                }
                BA_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            BA_Maxima[0] = index;
            max = 0;
            index = 0;

            spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, BC_MagArray);
            for (int i = 0; i < derivative_table_points; i++)
            {
                BC_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));
                if (BC_Spline[i] > max)
                {
                    max = BC_Spline[i];
                    index = i;
                }
                BC_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            BC_Maxima[0] = index;
            max = 0;
            index = 0;

            spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, CB_MagArray);
            for (int i = 0; i < derivative_table_points; i++)
            {
                CB_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));
                if (CB_Spline[i] > max)
                {
                    max = CB_Spline[i];
                    index = i;
                }
                CB_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            CB_Maxima[0] = index;
            max = 0;
            index = 0;

            spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, CA_MagArray);
            for (int i = 0; i < derivative_table_points; i++)
            {
                CA_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));
                if (CA_Spline[i] > max)
                {
                    max = CA_Spline[i];
                    index = i;
                }
                CA_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            CA_Maxima[0] = index;
            max = 0;
            index = 0;

            spline = CubicSpline.InterpolateNaturalSorted(Frequency_Set, AC_MagArray);
            for (int i = 0; i < derivative_table_points; i++)
            {
                AC_Spline[i] = spline.Interpolate(NA_Summary_Data.StartFrequency + (i * 18.75));
                if (AC_Spline[i] > max)
                {
                    max = AC_Spline[i];
                    index = i;
                }
                AC_Derivative[i] = spline.Differentiate(NA_Summary_Data.StartFrequency + (i * 18.75));
            }
            AC_Maxima[0] = index;

            //Find the rest of the maxima
            //Board 2/AB
            var max_point = AB_Maxima[0] + FREQ_1500HZ;
            var min_point = AB_Maxima[0] - FREQ_506Hz;
            var maxima_found = 0;
            if (max_point > AB_Derivative.Length)
            {
                max_point = AB_Derivative.Length;
            }
            if (min_point < 1)
            {
                min_point = 1;
            }
            // Looks below the main peak for a local maximum that reaches 60% of the main peak's
            // height. The loop bound and the 60% test both read AB_Maxima[0], so the first hit
            // becomes the main peak and the next bound check, i + 1 < i − 2, ends the loop. The
            // lowest such maximum in the window therefore wins. Example: with the main peak at 200
            // the window is 173 to 197, and a qualifying maximum at 180 moves the main peak to
            // 180.
            for (int i = min_point; i < AB_Maxima[0] - 2; i++)
            {
                if ((AB_Derivative[i - 1] > 0) && (AB_Derivative[i] < 0) && AB_Spline[i] >= (PEAK_LOWER_LIMIT * AB_Spline[AB_Maxima[0]]))
                {
                    AB_Maxima[0] = i;
                }
            }

            // Counts every maximum from two points above the main peak, possibly moved, up to the
            // window end. Only the first three land in slots 1 to 3; later ones are counted but
            // dropped.
            for (int i = AB_Maxima[0] + 2; i < max_point; i++)
            {
                if ((AB_Derivative[i - 1] > 0) && (AB_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < AB_Maxima.Length)
                    {
                        AB_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (AB_Maxima[1] > AB_Maxima[0] + FREQ_656Hz)
            {
                // A first maximum more than 35 steps (656.25 Hz) above the main peak is treated as
                // the second peak. It moves to slot 2, replacing the maximum found there, and slot
                // 1 gets the marker 1. An empty slot 1 holds 0 and never passes the test.
                AB_Maxima[2] = AB_Maxima[1];
                AB_Maxima[1] = 1;
            }

            //Check for local minima
            if (AB_Spline[AB_Maxima[3]] > AB_Spline[AB_Maxima[2]])
            {
                // Keeps the taller of slots 2 and 3 as the second peak. If slot 3 is still 0, slot
                // 2 is compared with the grid's first point, and when that point is taller slot 2
                // becomes 0, which PostProcessResults treats as no second peak.
                AB_Maxima[2] = AB_Maxima[3];
            }


            //Board 1/BA
            maxima_found = 0;
            // The BA block repeats the AB steps with BA's arrays, and the BC, CB, CA and AC blocks
            // below do the same.
            max_point = BA_Maxima[0] + FREQ_1500HZ;
            min_point = BA_Maxima[0] - FREQ_506Hz;
            if (max_point > BA_Derivative.Length)
            {
                // This clamp keeps the forward scan inside the grid even when the main peak lies
                // within 80 steps of the end.
                max_point = BA_Derivative.Length;
            }
            if (min_point < 1)
            {
                // With a main peak near the start the lower bound rises to 1, and the backward
                // loop may not run at all.
                min_point = 1;
            }
            for (int i = min_point; i < BA_Maxima[0] - 2; i++)
            {
                if ((BA_Derivative[i - 1] > 0) && (BA_Derivative[i] < 0) && BA_Spline[i] >= (PEAK_LOWER_LIMIT * BA_Spline[BA_Maxima[0]]))
                {
                    BA_Maxima[0] = i;
                }
            }

            for (int i = BA_Maxima[0] + 2; i < max_point; i++)
            {
                if ((BA_Derivative[i - 1] > 0) && (BA_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < BA_Maxima.Length)
                    {
                        BA_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (BA_Maxima[1] > BA_Maxima[0] + FREQ_656Hz)
            {
                BA_Maxima[2] = BA_Maxima[1];
                BA_Maxima[1] = 1;
            }

            //Check for local minima
            if (BA_Spline[BA_Maxima[3]] > BA_Spline[BA_Maxima[2]])
            {
                BA_Maxima[2] = BA_Maxima[3];
            }

            //Board 3/BC
            maxima_found = 0;
            // Each block resets maxima_found first, because the count decides which slot the next
            // maximum fills.
            max_point = BC_Maxima[0] + FREQ_1500HZ;
            min_point = BC_Maxima[0] - FREQ_506Hz;
            if (max_point > BC_Derivative.Length)
            {
                max_point = BC_Derivative.Length;
            }
            if (min_point < 1)
            {
                min_point = 1;
            }
            for (int i = min_point; i < BC_Maxima[0] - 2; i++)
            {
                if ((BC_Derivative[i - 1] > 0) && (BC_Derivative[i] < 0) && BC_Spline[i] >= (PEAK_LOWER_LIMIT * BC_Spline[BC_Maxima[0]]))
                {
                    BC_Maxima[0] = i;
                }
            }

            for (int i = BC_Maxima[0] + 2; i < max_point; i++)
            {
                if ((BC_Derivative[i - 1] > 0) && (BC_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < BC_Maxima.Length)
                    {
                        BC_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (BC_Maxima[1] > BC_Maxima[0] + FREQ_656Hz)
            {
                BC_Maxima[2] = BC_Maxima[1];
                BC_Maxima[1] = 1;
            }

            //Check for local minima
            if (BC_Spline[BC_Maxima[3]] > BC_Spline[BC_Maxima[2]])
            {
                BC_Maxima[2] = BC_Maxima[3];
            }

            //Board 2/CB
            maxima_found = 0;
            max_point = CB_Maxima[0] + FREQ_1500HZ;
            min_point = CB_Maxima[0] - FREQ_506Hz;
            if (max_point > CB_Derivative.Length)
            {
                max_point = CB_Derivative.Length;
            }
            if (min_point < 1)
            {
                min_point = 1;
            }
            for (int i = min_point; i < CB_Maxima[0] - 2; i++)
            {
                if ((CB_Derivative[i - 1] > 0) && (CB_Derivative[i] < 0) && CB_Spline[i] >= (PEAK_LOWER_LIMIT * CB_Spline[CB_Maxima[0]]))
                {
                    CB_Maxima[0] = i;
                }
            }

            // The forward scan starts after the backward search has finished moving the main peak,
            // so slots 1 to 3 are counted from the final main peak.
            for (int i = CB_Maxima[0] + 2; i < max_point; i++)
            {
                if ((CB_Derivative[i - 1] > 0) && (CB_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < CB_Maxima.Length)
                    {
                        CB_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (CB_Maxima[1] > CB_Maxima[0] + FREQ_656Hz)
            {
                CB_Maxima[2] = CB_Maxima[1];
                CB_Maxima[1] = 1;
            }

            //Check for local minima
            if (CB_Spline[CB_Maxima[3]] > CB_Spline[CB_Maxima[2]])
            {
                CB_Maxima[2] = CB_Maxima[3];
            }

            //Board 1/CA
            maxima_found = 0;
            max_point = CA_Maxima[0] + FREQ_1500HZ;
            min_point = CA_Maxima[0] - FREQ_506Hz;
            if (max_point > CA_Derivative.Length)
            {
                max_point = CA_Derivative.Length;
            }
            if (min_point < 1)
            {
                min_point = 1;
            }
            for (int i = min_point; i < CA_Maxima[0] - 2; i++)
            {
                if ((CA_Derivative[i - 1] > 0) && (CA_Derivative[i] < 0) && CA_Spline[i] >= (PEAK_LOWER_LIMIT * CA_Spline[CA_Maxima[0]]))
                {
                    CA_Maxima[0] = i;
                }
            }

            for (int i = CA_Maxima[0] + 2; i < max_point; i++)
            {
                if ((CA_Derivative[i - 1] > 0) && (CA_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < CA_Maxima.Length)
                    {
                        CA_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (CA_Maxima[1] > CA_Maxima[0] + FREQ_656Hz)
            {
                CA_Maxima[2] = CA_Maxima[1];
                CA_Maxima[1] = 1;
            }

            //Check for local minima
            if (CA_Spline[CA_Maxima[3]] > CA_Spline[CA_Maxima[2]])
            {
                CA_Maxima[2] = CA_Maxima[3];
            }

            //Board 3/AC
            maxima_found = 0;
            max_point = AC_Maxima[0] + FREQ_1500HZ;
            min_point = AC_Maxima[0] - FREQ_506Hz;
            if (max_point > AC_Derivative.Length)
            {
                max_point = AC_Derivative.Length;
            }
            if (min_point < 1)
            {
                min_point = 1;
            }
            for (int i = min_point; i < AC_Maxima[0] - 2; i++)
            {
                if ((AC_Derivative[i - 1] > 0) && (AC_Derivative[i] < 0) && AC_Spline[i] >= (PEAK_LOWER_LIMIT * AC_Spline[AC_Maxima[0]]))
                {
                    AC_Maxima[0] = i;
                }
            }

            for (int i = AC_Maxima[0] + 2; i < max_point; i++)
            {
                if ((AC_Derivative[i - 1] > 0) && (AC_Derivative[i] < 0))
                {
                    maxima_found++;
                    if (maxima_found < AC_Maxima.Length)
                    {
                        AC_Maxima[maxima_found] = i;
                    }
                }
            }

            //Make sure the secondary peak is smaller than the main peak
            //We have to account for board in which the first maxima exists under the main maxima
            if (AC_Maxima[1] > AC_Maxima[0] + FREQ_656Hz)
            {
                AC_Maxima[2] = AC_Maxima[1];
                AC_Maxima[1] = 1;
            }

            //Check for local minima
            if (AC_Spline[AC_Maxima[3]] > AC_Spline[AC_Maxima[2]])
            {
                AC_Maxima[2] = AC_Maxima[3];
            }

            //We are trying to find minima on the second peak

            // AB_Maxima Point 2
            if (AB_Maxima[1] == 1)
            {
                // Carries the marker through. When there is no first peak the trough index is also
                // 1, which PostProcessResults skips with its > 1 test.
                AB_Minima = 1;
            }
            // Looks for local minima, where the derivative turns from negative to positive,
            // between the main and first peaks, and keeps the deepest. When slot 1 holds 0 or 1
            // the range is empty and the value set above stands.
            for (int i = AB_Maxima[0] + 2; i < AB_Maxima[1]; i++)
            {
                if ((AB_Derivative[i - 1] < 0) && (AB_Derivative[i] > 0))
                {
                    // AB_Minima == 0 lets the first trough found set the index. After that only a
                    // lower spline value replaces it, so the deepest trough wins.
                    if (AB_Minima == 0 || (AB_Spline[i] < AB_Spline[AB_Minima]))
                    {
                        AB_Minima = i;
                    }
                }
            }

            // BA_Maxima Point 2
            if (BA_Maxima[1] == 1)
            {
                BA_Minima = 1;
            }
            // The BA trough search and those below repeat the AB search with each path's own
            // arrays and first-peak index.
            for (int i = BA_Maxima[0] + 2; i < BA_Maxima[1]; i++)
            {
                if ((BA_Derivative[i - 1] < 0) && (BA_Derivative[i] > 0))
                {
                    if (BA_Minima == 0 || (BA_Spline[i] < BA_Spline[BA_Minima]))
                    {
                        BA_Minima = i;
                    }
                }
            }

            // BC_Maxima Point 2
            if (BC_Maxima[1] == 1)
            {
                BC_Minima = 1;
            }
            for (int i = BC_Maxima[0] + 2; i < BC_Maxima[1]; i++)
            {
                if ((BC_Derivative[i - 1] < 0) && (BC_Derivative[i] > 0))
                {
                    if (BC_Minima == 0 || (BC_Spline[i] < BC_Spline[BC_Minima]))
                    {
                        BC_Minima = i;
                    }
                }
            }

            // CB_Maxima Point 2
            if (CB_Maxima[1] == 1)
            {
                CB_Minima = 1;
            }
            for (int i = CB_Maxima[0] + 2; i < CB_Maxima[1]; i++)
            {
                if ((CB_Derivative[i - 1] < 0) && (CB_Derivative[i] > 0))
                {
                    if (CB_Minima == 0 || (CB_Spline[i] < CB_Spline[CB_Minima]))
                    {
                        CB_Minima = i;
                    }
                }
            }

            // CA_Maxima Point 2
            if (CA_Maxima[1] == 1)
            {
                CA_Minima = 1;
            }
            for (int i = CA_Maxima[0] + 2; i < CA_Maxima[1]; i++)
            {
                if ((CA_Derivative[i - 1] < 0) && (CA_Derivative[i] > 0))
                {
                    if (CA_Minima == 0 || (CA_Spline[i] < CA_Spline[CA_Minima]))
                    {
                        CA_Minima = i;
                    }
                }
            }

            // AC_Maxima Point 2
            if (AC_Maxima[1] == 1)
            {
                AC_Minima = 1;
            }
            for (int i = AC_Maxima[0] + 2; i < (AC_Maxima[1]); i++)
            {
                if ((AC_Derivative[i - 1] < 0) && (AC_Derivative[i] > 0))
                {
                    if (AC_Minima == 0 || (AC_Spline[i] < AC_Spline[AC_Minima]))
                    {
                        AC_Minima = i;
                    }
                }
            }

        } // End of CalculateDerivativeAndMaxima
        /// <summary>
        /// Formats the final data for display
        /// </summary>
        private void PostProcessResults()
        {
            //Format the final string displays

            // Rows are paths in the order AB, BA, BC, CB, CA, AC. Columns are the main, first and
            // second peak. Slots whose index is 0, or 1 for the first peak ("no first peak"), keep
            // their default of zero magnitude and frequency.
            Peak_Data = new NA_POINT_PAIR[6, 3];
            Trough_Data = new NA_POINT_PAIR[6];

            // The main peak slot is always filled, even when the index is 0.
            Peak_Data[0, 0].freq = Frequency_Set_Exp[AB_Maxima[0]];
            Peak_Data[0, 0].magnitude = AB_Spline[AB_Maxima[0]];
            // > 1 skips both the empty value 0 and the marker 1, leaving the first peak at zero
            // magnitude and frequency.
            if (AB_Maxima[1] > 1)
            {
                Peak_Data[0, 1].freq = Frequency_Set_Exp[AB_Maxima[1]];
                Peak_Data[0, 1].magnitude = AB_Spline[AB_Maxima[1]];
            }
            // A stored second peak always lies at least two steps above the main peak, so only 0
            // needs to be skipped here.
            if (AB_Maxima[2] != 0)
            {
                Peak_Data[0, 2].freq = Frequency_Set_Exp[AB_Maxima[2]];
                Peak_Data[0, 2].magnitude = AB_Spline[AB_Maxima[2]];
            }
            // Trough index 0 (none found) and 1 (no first peak) both leave the trough at zero,
            // which test 3 skips.
            if (AB_Minima > 1)
            {
                Trough_Data[0].freq = Frequency_Set_Exp[AB_Minima];
                Trough_Data[0].magnitude = AB_Spline[AB_Minima];
            }

            Peak_Data[1, 0].freq = Frequency_Set_Exp[BA_Maxima[0]];
            Peak_Data[1, 0].magnitude = BA_Spline[BA_Maxima[0]];
            if (BA_Maxima[1] > 1)
            {
                Peak_Data[1, 1].freq = Frequency_Set_Exp[BA_Maxima[1]];
                Peak_Data[1, 1].magnitude = BA_Spline[BA_Maxima[1]];
            }
            if (BA_Maxima[2] != 0)
            {
                Peak_Data[1, 2].freq = Frequency_Set_Exp[BA_Maxima[2]];
                Peak_Data[1, 2].magnitude = BA_Spline[BA_Maxima[2]];
            }
            if (BA_Minima > 1)
            {
                Trough_Data[1].freq = Frequency_Set_Exp[BA_Minima];
                Trough_Data[1].magnitude = BA_Spline[BA_Minima];
            }

            Peak_Data[2, 0].freq = Frequency_Set_Exp[BC_Maxima[0]];
            Peak_Data[2, 0].magnitude = BC_Spline[BC_Maxima[0]];
            if (BC_Maxima[1] > 1)
            {
                Peak_Data[2, 1].freq = Frequency_Set_Exp[BC_Maxima[1]];
                Peak_Data[2, 1].magnitude = BC_Spline[BC_Maxima[1]];
            }
            if (BC_Maxima[2] != 0)
            {
                Peak_Data[2, 2].freq = Frequency_Set_Exp[BC_Maxima[2]];
                Peak_Data[2, 2].magnitude = BC_Spline[BC_Maxima[2]];
            }
            if (BC_Minima > 1)
            {
                Trough_Data[2].freq = Frequency_Set_Exp[BC_Minima];
                Trough_Data[2].magnitude = BC_Spline[BC_Minima];
            }

            Peak_Data[3, 0].freq = Frequency_Set_Exp[CB_Maxima[0]];
            Peak_Data[3, 0].magnitude = CB_Spline[CB_Maxima[0]];
            if (CB_Maxima[1] > 1)
            {
                Peak_Data[3, 1].freq = Frequency_Set_Exp[CB_Maxima[1]];
                Peak_Data[3, 1].magnitude = CB_Spline[CB_Maxima[1]];
            }
            if (CB_Maxima[2] != 0)
            {
                Peak_Data[3, 2].freq = Frequency_Set_Exp[CB_Maxima[2]];
                Peak_Data[3, 2].magnitude = CB_Spline[CB_Maxima[2]];
            }
            if (CB_Minima > 1)
            {
                Trough_Data[3].freq = Frequency_Set_Exp[CB_Minima];
                Trough_Data[3].magnitude = CB_Spline[CB_Minima];
            }

            Peak_Data[4, 0].freq = Frequency_Set_Exp[CA_Maxima[0]];
            Peak_Data[4, 0].magnitude = CA_Spline[CA_Maxima[0]];
            if (CA_Maxima[1] > 1)
            {
                Peak_Data[4, 1].freq = Frequency_Set_Exp[CA_Maxima[1]];
                Peak_Data[4, 1].magnitude = CA_Spline[CA_Maxima[1]];
            }
            if (CA_Maxima[2] != 0)
            {
                Peak_Data[4, 2].freq = Frequency_Set_Exp[CA_Maxima[2]];
                Peak_Data[4, 2].magnitude = CA_Spline[CA_Maxima[2]];
            }
            if (CA_Minima > 1)
            {
                Trough_Data[4].freq = Frequency_Set_Exp[CA_Minima];
                Trough_Data[4].magnitude = CA_Spline[CA_Minima];
            }

            Peak_Data[5, 0].freq = Frequency_Set_Exp[AC_Maxima[0]];
            Peak_Data[5, 0].magnitude = AC_Spline[AC_Maxima[0]];
            if (AC_Maxima[1] > 1)
            {
                Peak_Data[5, 1].freq = Frequency_Set_Exp[AC_Maxima[1]];
                Peak_Data[5, 1].magnitude = AC_Spline[AC_Maxima[1]];
            }
            if (AC_Maxima[2] != 0)
            {
                Peak_Data[5, 2].freq = Frequency_Set_Exp[AC_Maxima[2]];
                Peak_Data[5, 2].magnitude = AC_Spline[AC_Maxima[2]];
            }
            if (AC_Minima > 1)
            {
                Trough_Data[5].freq = Frequency_Set_Exp[AC_Minima];
                Trough_Data[5].magnitude = AC_Spline[AC_Minima];
            }

            //Check for painted boards
            if (AB_Maxima[0] >= FREQ_1000HZ && BC_Maxima[0] >= FREQ_1000HZ && CA_Maxima[0] >= FREQ_1000HZ)
            {
                // Correlation runs from 53 grid steps (993.75 Hz) below the pair's main peak to
                // the end of the sweep. Both paths of a pair use the first path's offset. That
                // keeps the two arrays the same length, as Pearson requires. The condition above
                // keeps each offset from being negative.
                int offset1 = AB_Maxima[0] - FREQ_1000HZ;    //Roughly 1000hz lower than the magnitude bump
                // Example: with the AB main peak at index 150 on a 401-point grid, the window
                // starts at 97, which is start + 1818.75 Hz, and both copies hold 401 − 97 = 304
                // points.
                double[] tempAB_Mag_Array = new double[AB_Spline.Length - offset1];
                double[] tempBA_Mag_Array = new double[BA_Spline.Length - offset1];
                System.Array.ConstrainedCopy(AB_Spline, offset1, tempAB_Mag_Array, 0, AB_Spline.Length - offset1);
                System.Array.ConstrainedCopy(BA_Spline, offset1, tempBA_Mag_Array, 0, BA_Spline.Length - offset1);

                int offset2 = BC_Maxima[0] - FREQ_1000HZ;    //Roughly 1000hz lower than the magnitude bump
                double[] tempBC_Mag_Array = new double[BC_Spline.Length - offset2];
                double[] tempCB_Mag_Array = new double[CB_Spline.Length - offset2];
                System.Array.ConstrainedCopy(BC_Spline, offset2, tempBC_Mag_Array, 0, BC_Spline.Length - offset2);
                System.Array.ConstrainedCopy(CB_Spline, offset2, tempCB_Mag_Array, 0, CB_Spline.Length - offset2);

                int offset3 = CA_Maxima[0] - FREQ_1000HZ;    //Roughly 1000hz lower than the magnitude bump
                double[] tempCA_Mag_Array = new double[CA_Spline.Length - offset3];
                double[] tempAC_Mag_Array = new double[AC_Spline.Length - offset3];
                System.Array.ConstrainedCopy(CA_Spline, offset3, tempCA_Mag_Array, 0, CA_Spline.Length - offset3);
                System.Array.ConstrainedCopy(AC_Spline, offset3, tempAC_Mag_Array, 0, AC_Spline.Length - offset3);

                //Calculate the axis correlation
                Axis_Correlation.ABBA = Correlation.Pearson(tempAB_Mag_Array, tempBA_Mag_Array);
                Axis_Correlation.BCCB = Correlation.Pearson(tempBC_Mag_Array, tempCB_Mag_Array);
                Axis_Correlation.CAAC = Correlation.Pearson(tempCA_Mag_Array, tempAC_Mag_Array);
            }
            else
            {
                // When AB, BC or CA has its main peak fewer than 53 steps above the start, the raw
                // measured magnitudes over the whole sweep are correlated instead of the spline
                // grid.
                Axis_Correlation.ABBA = Correlation.Pearson(AB_MagArray, BA_MagArray);
                Axis_Correlation.BCCB = Correlation.Pearson(BC_MagArray, CB_MagArray);
                Axis_Correlation.CAAC = Correlation.Pearson(CA_MagArray, AC_MagArray);
            }

        } // End Of PostProcessResults
        /// <summary>
        /// This determines if the test passes or fails
        /// </summary>
        /// <returns>int 0 = pass, > 0 = it failed</returns>
        private int TestPassCriteria(int materialTemp, bool AllowHighTemp)
        {
            //Check pass criterias and set appropriate flags to 1
            int result = 0;
            //Test 0 Magnitude bump at start of test (30kHz)
            double MagThreshold;

            // Start Frequency < 33500
            if (Frequency_Set_Exp[0] < 33500)
            {
                // Test 0 runs only when the sweep starts below 33500. It reads each spline's first
                // grid point, which sits exactly at the start frequency.
                if (AllowHighTemp) //If the user has allowed the possibility of a higher temperature...
                {
                    MagThreshold = MAG_30KHZ_HI_TEMP;
                }
                else
                {
                    MagThreshold = MAG_30KHZ_THRESHOLD;
                }

                // All six paths share one threshold. Example: with the allowance off, a
                // first-point magnitude of 0.03 fails because it is at least 0.02; with the
                // allowance on it passes because it is below 0.04.
                if ((AB_Spline[0] >= MagThreshold) || (BA_Spline[0] >= MagThreshold) || (BC_Spline[0] >= MagThreshold) || (CB_Spline[0] >= MagThreshold) || (AC_Spline[0] >= MagThreshold) || (CA_Spline[0] >= MagThreshold))
                {
                    // Every later failing test overwrites this, so ReasonCodes_str ends up holding
                    // the last failing test's text.
                    ReasonCodes_str = FailureModeStrings[FailureMode.MagHigh30kHz];
                    // Each test adds 100 once, however many paths fail it, so the return value is
                    // 100 times the number of failing tests.
                    result += 100;
                    if (AB_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, A2B] = "F";
                        // AB is checked first and the summary is empty on entry, so a plain
                        // assignment starts it; every later line appends.
                        ResultSummary_str = "AB: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                    if (BA_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, B2A] = "F";
                        ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                    if (BC_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, B2C] = "F";
                        ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                    if (CB_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, C2B] = "F";
                        ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                    if (CA_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, C2A] = "F";
                        ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                    if (AC_Spline[0] >= MagThreshold)
                    {
                        Error_Table[0, A2C] = "F";
                        ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MagHigh30kHz] + "\r\n";
                    }
                }
            }

            //Test 1 Primary peak too high
            if ((Peak_Data[0, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[0, 0].magnitude >= PEAK_UPPER_LIMIT) ||
               (Peak_Data[1, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[1, 0].magnitude >= PEAK_UPPER_LIMIT) ||
               (Peak_Data[2, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[2, 0].magnitude >= PEAK_UPPER_LIMIT) ||
               (Peak_Data[3, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[3, 0].magnitude >= PEAK_UPPER_LIMIT) ||
               (Peak_Data[5, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[5, 0].magnitude >= PEAK_UPPER_LIMIT) ||
               (Peak_Data[4, 0].magnitude <= PEAK_LOWER_LIMIT) ||
               (Peak_Data[4, 0].magnitude >= PEAK_UPPER_LIMIT))
            {
                // This test takes its reason text from ReasonCodeStrings, where the MainPeakLow
                // entry covers both directions.
                ReasonCodes_str = ReasonCodeStrings[FailureMode.MainPeakLow];
                result += 100;
                //AB
                if (Peak_Data[0, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    // The low check runs first and the high check only otherwise. Low marks row 2
                    // (MainPeakLow) and high marks row 1 (MainPeakHigh). Example: 0.6 fails as
                    // low, 1.4 fails as high, and 1.0 passes.
                    Error_Table[2, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[0, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
                //BA
                if (Peak_Data[1, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    Error_Table[2, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[1, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
                //BC
                if (Peak_Data[2, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    Error_Table[2, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[2, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
                //CB
                if (Peak_Data[3, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    Error_Table[2, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[3, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
                //CA
                if (Peak_Data[4, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    Error_Table[2, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[4, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
                //AC
                if (Peak_Data[5, 0].magnitude <= PEAK_LOWER_LIMIT)
                {
                    Error_Table[2, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MainPeakLow] + "\r\n";
                }
                else if (Peak_Data[5, 0].magnitude >= PEAK_UPPER_LIMIT)
                {
                    Error_Table[1, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MainPeakHigh] + "\r\n";
                }
            }

            //Test 2 First peak too high
            if ((Peak_Data[0, 1].magnitude > Peak_Data[0, 0].magnitude) ||
                (Peak_Data[1, 1].magnitude > Peak_Data[1, 0].magnitude) ||
                (Peak_Data[2, 1].magnitude > Peak_Data[2, 0].magnitude) ||
                (Peak_Data[3, 1].magnitude > Peak_Data[3, 0].magnitude) ||
                (Peak_Data[5, 1].magnitude > Peak_Data[5, 0].magnitude) ||
                (Peak_Data[4, 1].magnitude > Peak_Data[4, 0].magnitude))
            {
                // A path fails when its first peak is taller than its main peak. A path with no
                // first peak holds magnitude 0 in that slot.
                ReasonCodes_str = FailureModeStrings[FailureMode.FirstPeakHigh];
                result += 100;
                //AB
                if (Peak_Data[0, 1].magnitude > Peak_Data[0, 0].magnitude)
                {
                    Error_Table[3, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
                //BA
                if (Peak_Data[1, 1].magnitude > Peak_Data[1, 0].magnitude)
                {
                    Error_Table[3, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
                //BC
                if (Peak_Data[2, 1].magnitude > Peak_Data[2, 0].magnitude)
                {
                    Error_Table[3, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
                //CB
                if (Peak_Data[3, 1].magnitude > Peak_Data[3, 0].magnitude)
                {
                    Error_Table[3, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
                //CA
                if (Peak_Data[4, 1].magnitude > Peak_Data[4, 0].magnitude)
                {
                    Error_Table[3, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
                //AC
                if (Peak_Data[5, 1].magnitude > Peak_Data[5, 0].magnitude)
                {
                    Error_Table[3, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.FirstPeakHigh] + "\r\n";
                }
            }

            //Test 3 Trough too low - It has fail at a 30%
            if (
                 ((Trough_Data[0].magnitude != 0) && (Trough_Data[0].magnitude <= (0.3 * Peak_Data[0, 1].magnitude))) ||
                 ((Trough_Data[1].magnitude != 0) && (Trough_Data[1].magnitude <= (0.3 * Peak_Data[1, 1].magnitude))) ||
                 ((Trough_Data[2].magnitude != 0) && (Trough_Data[2].magnitude <= (0.3 * Peak_Data[2, 1].magnitude))) ||
                 ((Trough_Data[3].magnitude != 0) && (Trough_Data[3].magnitude <= (0.3 * Peak_Data[3, 1].magnitude))) ||
                 ((Trough_Data[5].magnitude != 0) && (Trough_Data[5].magnitude <= (0.3 * Peak_Data[5, 1].magnitude))) ||
                 ((Trough_Data[4].magnitude != 0) && (Trough_Data[4].magnitude <= (0.3 * Peak_Data[4, 1].magnitude)))
                )
            {
                // Example: a first peak of 0.8 sets the limit at 0.24, so a trough of 0.2 fails
                // and 0.3 passes. A trough of zero means none was stored and is skipped.
                ReasonCodes_str = FailureModeStrings[FailureMode.FirstTroughLow];
                result += 100;
                //AB
                if ((Trough_Data[0].magnitude > 0) && (Trough_Data[0].magnitude <= (0.3 * Peak_Data[0, 1].magnitude)))
                {
                    Error_Table[4, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
                //BA
                if ((Trough_Data[1].magnitude > 0) && (Trough_Data[1].magnitude <= (0.3 * Peak_Data[1, 1].magnitude)))
                {
                    Error_Table[4, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
                //BC
                if ((Trough_Data[2].magnitude > 0) && (Trough_Data[2].magnitude <= (0.3 * Peak_Data[2, 1].magnitude)))
                {
                    Error_Table[4, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
                //CB
                if ((Trough_Data[3].magnitude > 0) && (Trough_Data[3].magnitude <= (0.3 * Peak_Data[3, 1].magnitude)))
                {
                    Error_Table[4, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
                //CA
                if ((Trough_Data[4].magnitude > 0) && (Trough_Data[4].magnitude <= (0.3 * Peak_Data[4, 1].magnitude)))
                {
                    Error_Table[4, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
                //AC
                if ((Trough_Data[5].magnitude > 0) && (Trough_Data[5].magnitude <= (0.3 * Peak_Data[5, 1].magnitude)))
                {
                    Error_Table[4, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.FirstTroughLow] + "\r\n";
                }
            }

            //Test 4 Secondary peak too high
            double Peak_Ratio;
            // Example: with a main peak of 1.0, a second peak of 0.65 fails and 0.55 passes.
            Peak_Ratio = .60; //60%

            if ((Peak_Data[0, 2].magnitude > (Peak_Ratio * Peak_Data[0, 0].magnitude)) ||
                (Peak_Data[1, 2].magnitude > (Peak_Ratio * Peak_Data[1, 0].magnitude)) ||
                (Peak_Data[2, 2].magnitude > (Peak_Ratio * Peak_Data[2, 0].magnitude)) ||
                (Peak_Data[3, 2].magnitude > (Peak_Ratio * Peak_Data[3, 0].magnitude)) ||
                (Peak_Data[5, 2].magnitude > (Peak_Ratio * Peak_Data[5, 0].magnitude)) ||
                (Peak_Data[4, 2].magnitude > (Peak_Ratio * Peak_Data[4, 0].magnitude))
               )
            {
                ReasonCodes_str = FailureModeStrings[FailureMode.SecondPeakHigh];
                result += 100;
                //AB
                if (Peak_Data[0, 2].magnitude > (Peak_Ratio * Peak_Data[0, 0].magnitude))
                {
                    Error_Table[5, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
                //BA
                if (Peak_Data[1, 2].magnitude > (Peak_Ratio * Peak_Data[1, 0].magnitude))
                {
                    Error_Table[5, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
                //BC
                if (Peak_Data[2, 2].magnitude > (Peak_Ratio * Peak_Data[2, 0].magnitude))
                {
                    Error_Table[5, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
                //CB
                if (Peak_Data[3, 2].magnitude > (Peak_Ratio * Peak_Data[3, 0].magnitude))
                {
                    Error_Table[5, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
                //CA
                if (Peak_Data[4, 2].magnitude > (Peak_Ratio * Peak_Data[4, 0].magnitude))
                {
                    Error_Table[5, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
                //AC
                if (Peak_Data[5, 2].magnitude > (Peak_Ratio * Peak_Data[5, 0].magnitude))
                {
                    Error_Table[5, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.SecondPeakHigh] + "\r\n";
                }
            }

            //Test 5 Main Peak frequency too low
            int min_peak_freq;
            int max_peak_freq;
            // The value 1000 selects the fixed window; any other temperature computes the window.
            if (NA_Summary_Data.MaterialTemperature == 1000)
            {
                min_peak_freq = MIN_PEAK_FREQ;
                max_peak_freq = MAX_PEAK_FREQ;
            }
            else
            {
                //Temperature dependent limits
                // This article discusses the speed of sound in air (https://en.wikipedia.org/wiki/Speed_of_sound#/media/File:Atmosphere_Sound_DIagram_Muite.svg	)
                // The first value of 331.45 came from that.
                var sound_speed = (float)(331.45 * Math.Sqrt((materialTemp + 273.15) / 273.15));
                // The 273.15 offset treats materialTemp as degrees Celsius. At 20 the speed is
                // about 343.37, the centre about 35399, and the window about 34899 to 35899.
                double centre_freq = sound_speed / HOUSING_GAP;
                min_peak_freq = (int)Math.Round(centre_freq) - 500;
                max_peak_freq = (int)Math.Round(centre_freq) + 500;
            }
            // Both bounds are exclusive, so a main peak exactly on either edge fails. Peak
            // frequencies are grid frequencies, so they move in 18.75 Hz steps.
            if ((Peak_Data[0, 0].freq <= min_peak_freq) || (Peak_Data[0, 0].freq >= max_peak_freq) ||
                (Peak_Data[1, 0].freq <= min_peak_freq) || (Peak_Data[1, 0].freq >= max_peak_freq) ||
                (Peak_Data[2, 0].freq <= min_peak_freq) || (Peak_Data[2, 0].freq >= max_peak_freq) ||
                (Peak_Data[3, 0].freq <= min_peak_freq) || (Peak_Data[3, 0].freq >= max_peak_freq) ||
                (Peak_Data[5, 0].freq <= min_peak_freq) || (Peak_Data[5, 0].freq >= max_peak_freq) ||
                (Peak_Data[4, 0].freq <= min_peak_freq) || (Peak_Data[4, 0].freq >= max_peak_freq)
               )
            {
                // The reason text is the out-of-range entry for both directions. Low marks row 7
                // and high marks row 6, matching the FailureMode values.
                ReasonCodes_str = ReasonCodeStrings[FailureMode.MainPeakFreqHigh];
                result += 100;
                //AB
                if (Peak_Data[0, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[0, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, A2B] = "F";
                    ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
                //BA
                if (Peak_Data[1, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[1, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, B2A] = "F";
                    ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
                //BC
                if (Peak_Data[2, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[2, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, B2C] = "F";
                    ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
                //CB
                if (Peak_Data[3, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[3, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, C2B] = "F";
                    ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
                //CA
                if (Peak_Data[4, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[4, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, C2A] = "F";
                    ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
                //AC
                if (Peak_Data[5, 0].freq <= min_peak_freq)
                {
                    Error_Table[7, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MainPeakFreqLow] + "\r\n";
                }
                else if (Peak_Data[5, 0].freq >= max_peak_freq)
                {
                    Error_Table[6, A2C] = "F";
                    ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MainPeakFreqHigh] + "\r\n";
                }
            }

            //Test 6 Error with Axis Correlation CC not used
            if ((Axis_Correlation.ABBA <= MIN_CORR_LIMIT) ||
                (Axis_Correlation.BCCB <= MIN_CORR_LIMIT) ||
                (Axis_Correlation.CAAC <= MIN_CORR_LIMIT))
            {
                // Only one cell per pair is marked, in the A2B, B2C and C2A columns; the reverse
                // columns stay "P".
                ReasonCodes_str = FailureModeStrings[FailureMode.AxisCorrelationPoor];
                result += 100;
                //AB BA
                if (Axis_Correlation.ABBA <= MIN_CORR_LIMIT)
                {
                    Error_Table[8, A2B] = "F";
                    ResultSummary_str += "AB/BA: " + FailureModeStrings[FailureMode.AxisCorrelationPoor] + "\r\n";
                }
                //BC CB
                if (Axis_Correlation.BCCB <= MIN_CORR_LIMIT)
                {
                    Error_Table[8, B2C] = "F";
                    ResultSummary_str += "BC/CB: " + FailureModeStrings[FailureMode.AxisCorrelationPoor] + "\r\n";
                }
                //CA AC
                if (Axis_Correlation.CAAC <= MIN_CORR_LIMIT)
                {
                    Error_Table[8, C2A] = "F";
                    ResultSummary_str += "CA/AC: " + FailureModeStrings[FailureMode.AxisCorrelationPoor] + "\r\n";
                }
            }

            //Test 7 Magnitude 1kHz prior to primary peak too large
            double Mag1000Hz_threshold;
            // Test 7 runs only when every main peak lies at least 53 steps above the grid start.
            // If any is lower, the whole test is skipped and cannot fail.
            if (AB_Maxima[0] >= FREQ_1000HZ && BA_Maxima[0] >= FREQ_1000HZ && BC_Maxima[0] >= FREQ_1000HZ &&
                CB_Maxima[0] >= FREQ_1000HZ && CA_Maxima[0] >= FREQ_1000HZ && AC_Maxima[0] >= FREQ_1000HZ)
            {
                Mag1000Hz_threshold = MAX_UNPAINTED_34KHZ;

                // Reads the spline 53 grid steps (993.75 Hz) below each path's main peak, and a
                // value above 0.2 fails. The test runs only when every path's main peak lies at
                // least 53 points above the start, so no index is negative.
                if ((AB_Spline[AB_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold) ||
                    (BA_Spline[BA_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold) ||
                    (BC_Spline[BC_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold) ||
                    (CB_Spline[CB_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold) ||
                    (CA_Spline[CA_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold) ||
                    (AC_Spline[AC_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold))
                {
                    ReasonCodes_str = FailureModeStrings[FailureMode.MagHigh34kHz];
                    result += 100;
                    //AB
                    if (AB_Spline[AB_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, A2B] = "F";
                        ResultSummary_str += "AB: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                    //BA
                    if (BA_Spline[BA_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, B2A] = "F";
                        ResultSummary_str += "BA: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                    //BC
                    if (BC_Spline[BC_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, B2C] = "F";
                        ResultSummary_str += "BC: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                    //CB
                    if (CB_Spline[CB_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, C2B] = "F";
                        ResultSummary_str += "CB: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                    //CA
                    if (CA_Spline[CA_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, C2A] = "F";
                        ResultSummary_str += "CA: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                    //AC
                    if (AC_Spline[AC_Maxima[0] - FREQ_1000HZ] > Mag1000Hz_threshold)
                    {
                        Error_Table[9, A2C] = "F";
                        ResultSummary_str += "AC: " + FailureModeStrings[FailureMode.MagHigh34kHz] + "\r\n";
                    }
                }
            }

            // Removes only the final '\n', so a non-empty summary still ends with '\r'.
            if (ResultSummary_str != string.Empty)
            {
                if (ResultSummary_str[(ResultSummary_str.Length - 1)] == '\n')
                {
                    ResultSummary_str = ResultSummary_str.Remove(ResultSummary_str.Length - 1);
                }
            }

            // 0 when every test passed; otherwise a multiple of 100.
            return result;
        } //End of if PassCriteria

        /// <summary>
        /// Returns the final string msg that is to be put in the details column if failed
        /// </summary>
        public string FailedResultSummary
        {
            // Text from the latest CheckResults call. It is empty after a pass; after a fail it
            // holds one line per failing path and test, with CRLF between lines.
            get { return ResultSummary_str; }
        }

        public string ReasonCode
        {
            // The text of the last failing test in the latest call, or empty when no test failed
            // or nothing failed before an exception.
            get { return ReasonCodes_str; }
        }
        #endregion
    } //End of Class
} //End of NS
