namespace AcuVis2
{
    using System;
    using System.Drawing;
    using System.Linq;

    public partial class AcuVis2_main
    {
        /// <summary>
        /// Result codes for a calibration-table operation.
        /// </summary>
        public enum ucte
        {
            success, 
            
            sensor_did_not_respond,
            
            user_cancelled,
            
            //  Reasons identified for failure to Update
            //
            table_failed_to_clear,

            // Following the verify in a Write operation, the result was not of the
            // form xx¦yyyy, where xx is the rowcount, and yyyy the checksum.
            //
            did_not_give_verify_code_after_write,


            v1_sensor_speed_out_of_order,
            v2_speed_increment_too_small,
            v3_unspecified,
            v4_data_entry_not_allowed,
            v5_calibration_table_full,

            no_text_string,     // expected to be present, but came back empty

            text_string_failed_to_save,     // expected to have same result, but didn't
            verification_of_saved_rowcount_failed,
            verification_of_memory_and_flash_checksum_failed

        }

        public delegate void AfterWindPollingExitDeligate();

        //  A method to update the user calibration table
        //
        public void RevertUCT(string orig)
        {
            //   Clear the UC. Write the UC Table from the original data string.
            //   Read the UC table from the instrument, and verify it is the same
            //   as what was on the original data string.   Preserve the UCT text. 
            //
            int retries = 10;

            string original = orig;
           
            while (true)
            {
                // Each pass consumes orig, so it is reset from the saved copy before every try.
                orig = original;

                try
                {
                    //     Extract UCT text from the string

                    string user_calibration_text = "";


                    // The recovery string is "speed,scalar;" pairs, then "$" and the table text.
                    // For example, "1.0,1.02;2.0,0.99;$Mast 3" gives two rows and the text "Mast
                    // 3"; without "$" the text is blank.
                    int commaIndex = orig.IndexOf("$");
                    if (commaIndex > -1)    //   -1 indicates "not found"
                    {
                        user_calibration_text = orig.Substring(commaIndex + 1);
                        orig = orig.Substring(0, commaIndex);
                    }

                    //  Clear UC table
                    Sensor_USB.Command("UCCLEAR");
                    
                    //  Now extract the calibration info and construct a USB command to put it in the UC table.

                    int rowCount = 0;       //  incremented for each npair put into the table

                    for (string buffer = "X"; buffer != ""; )
                    {
                        // A pair after the last ";" is ignored, so every pair must end with ";".
                        commaIndex = orig.IndexOf(";");
                        if (commaIndex >= 0)
                        {
                            int commaIndex2 = orig.IndexOf(",");

                            // A malformed number throws and restarts the whole restore from
                            // UCCLEAR.
                            float orig_speed = float.Parse(orig.Substring(0, commaIndex2), param2, param3);
                            float orig_scalar = float.Parse(orig.Substring(commaIndex2 + 1, commaIndex - commaIndex2 - 1), param2, param3);
                            orig = orig.Substring(commaIndex + 1);

                            string speed = FormatNumber(orig_speed.ToString());
                            string scalar = FormatNumber(orig_scalar.ToString());

                            //  Write to UCT
                            Sensor_USB.Command("UCW" + speed + "," + scalar);

                            rowCount++;

                            //  Check response - if not 0, the sensor rejected the most recent transfer itemm.
                            //  This should only happen if the recovery string has been tampered with

                            if (Sensor_USB.Query("UC?W", false) != "0")
                            {
                                throw new System.Exception("Forced retry");
                            }
                        }
                        else
                            buffer = "";
                    }

                    //  Write UCT text; need to force to 32 char length by trailing spaces.
                    while (user_calibration_text.Length < 32) user_calibration_text += " ";
                    
                    Sensor_USB.Command("UCT" + user_calibration_text);


                    //  Write to FLASH if valid
                    //
                    Sensor_USB.Command("UCS");


                    //  Now do a query. Check it returns the required number of rows. If not, we're done.
                    //
                    string UC_query_response = Sensor_USB.Query("UC?");

                    // The first two characters of the UC? reply are the decimal row count, so 7
                    // rows must read "07".
                    if (System.Int32.Parse(UC_query_response.Substring(0, 2)) != rowCount)
                    {
                        throw new System.Exception("Forced Retry");
                    }

                    //  Even then, it is possible that the UCT table copy in memory does not match that
                    //  in FLASH, which can lead to a whole class of reversion issues.  Check that:

                    if (UC_query_response.Substring(5, 4) != UC_query_response.Substring(10, 4))
                    {
                        throw new System.Exception("Forced Retry");
                    }

                    //  Ok - at this point we know the UC table had 'taken' and checked out
                    //  So we have effectively restored it.

                    //  Never change calibration mode

                    RecordUCTtableToInformation();   //  without this, the info text won't agree if updated within (but not immediately following) this session.

                    UCTloaded = false;
                }
                catch (Exception)
                {
                    // Ten retries after the first try, eleven passes in all; after that the
                    // exception reaches the caller.
                    if (retries-- > 0)
                    {
                        continue;
                    }
                    throw new System.Exception("Unable to revert UCT");
                }

                break;
            }
        }

        private string ValidateUCTtext()
        {
            string bad_chars = "";

            string UCTtext = txtUCTtext.Text;
            bool allowed = true;
            for (int index = 0; index < UCTtext.Length; index++)
            {
                int c = UCTtext[index];

                //  Check for ASCII
                if (c < 32 || c > 127) 
                {
                    allowed = false;
                    if ( !bad_chars.Contains ((char)c) ) bad_chars += ((char)c).ToString();
                    continue;
                }

                //   check for Unallowed chars
                if ( c == '$' || c == '*')
                {
                    allowed = false;
                    if ( !bad_chars.Contains ((char)c) ) bad_chars += ((char)c).ToString();
                    continue;
                }
            }

            //  Color text appropriately.
            if (allowed)
            {
                txtUCTtext.ForeColor = SystemColors.ControlText;
            }
            else
            {
                txtUCTtext.ForeColor = System.Drawing.Color.Salmon;
            }

            return bad_chars;
        }
    }
    
    class ALPFilter
    {
        //This class is a constructor for an alpha-beta filter
        //Alpha-beta filters are poor versions of kalman filters that work for smoothing data with less computation power

        //The output of the filter can be retreived with the Output property
        //The latest data can be fed in via ::RecordInput(float newInput)
        //The delta time between inputs is recorded
        static System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

        private const float ALPHA = 0.5f;

        //Solution of f.o.s of z^2 -z(2-a-b) + 1 - a = 0 such that the poles are equal and a>b to allow for overdamping
        private float[] poleValues = new float[5];        //The value of the poles can be set with this. Indvidual pole values can be altered though private member 'poleValues'
        private float input;
        private float inputOffset;
        private float lastInputTime;
        private float cuttoff;
        private float lastOutputTime;
        //Constants:
        private const float FilterSmoothnessConstant = 0.25f;

        //Public methods:

        //At time of new input, the function operates the filter
        public void RecordInput(float newInput)
        {
            //To enable filtering of angles around the 0/360 degree boundry, an offset between current and past values is kept as a constant (inputOffset)
            //If a change in the input crosses the boundry, the criteria for how to correct for this is calculated and the inputOffset is added accordingly
            //Then this is used for future filtering
            if (ReverseModulo > 0)
            {
                // With ReverseModulo 360, a step from 350 to 10 adds 360 to inputOffset, so the
                // filter sees 350 then 370 instead of swinging back through 180. Output is not
                // wrapped and can leave 0 to ReverseModulo, so callers must wrap it.
                if (input > 0.75 * ReverseModulo && newInput < 0.25 * ReverseModulo)
                {
                    inputOffset += ReverseModulo;
                }
                else if (input < 0.25 * ReverseModulo && newInput > 0.75 * ReverseModulo)
                {
                    inputOffset -= ReverseModulo;
                }
            }

            input = newInput;

            float currentTime = stopwatch.ElapsedMilliseconds / 1000.0f;
            // Inputs per second, taken from the gap since the previous input; inputs 0.2 s apart
            // give 5.
            cuttoff = 1 / (currentTime - lastInputTime);
            lastInputTime = currentTime;
        }

        public float Output
        {
            get
            {
                return poleValues[poleValues.Length - 1];
            }
        }

        public float ReverseModulo { get; set; }

        //Every loop, this function must be called to maintain the internal state of the filter
        //The filter will step along to the required position to represent an output that is current with the current time
        public void Tick()
        {
            //To allow for real time data seeking, the filter is allowed to operate in real time.
            //After the last input, the filter calculates the current timestep, then outputs the current position

            //As the filter's current status was last calcualted at the last input, it only needs to step over towards the current time.
            //However if no input has recorded, the timestep can be calculated, and the output will change accordingly.
            float currentTime = stopwatch.ElapsedMilliseconds / 1000.0f;
            // Output moves only here, so Tick must be called regularly. A long gap gives a large
            // timestep and an alpha near 1.
            float timestep = currentTime - lastOutputTime;
            lastOutputTime = currentTime;

            // Stage 0 holds the unwrapped input and is replaced on every Tick rather than
            // smoothed.
            poleValues[0] = input + inputOffset;

            //Step over the filter to represent current time accurately
            //this is done with a low pass filter where the timestep can

            //Below is a low pass filter that can operate off of the change in input (as a function of time) as well as off of the cuttoff
            //Low pass filters are the basis of alpha-beta filtering
            //The cuttoff is based off of the data in terms of inverse time (how many inputs per second)
            //Then a second constant is multiplied to help define how smooth the filtering should be. A lower constant sets a smoother tracking (but less likely to accurately represent the data)
            //The constant that the data is multiplied is based off of the current differential.
            //If the data is changing quickly, a larger alpha should be chosen.
            //Given the base filter is a low-pass filter, changing this value mainly sets the amount of smoothing applied, but this could also be viewed as a responsiveness filter.
            float alpha = timestep / ((FilterSmoothnessConstant / cuttoff) + timestep);
            // Four first-order stages in series, each fed by the one before. Output is the last
            // stage, so it lags more than any single stage would.
            for (int i = 1; i < poleValues.Length; i++)
            {
                poleValues[i] += (poleValues[i - 1] - poleValues[i]) * alpha;
            }
        }
    }
}
