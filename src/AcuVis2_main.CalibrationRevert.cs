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
                    int separatorIndex = orig.IndexOf("$");
                    if (separatorIndex > -1)    //   -1 indicates "not found"
                    {
                        user_calibration_text = orig.Substring(separatorIndex + 1);
                        orig = orig.Substring(0, separatorIndex);
                    }

                    //  Clear UC table
                    Sensor_USB.Command("UCCLEAR");
                    
                    //  Now extract the calibration info and construct a USB command to put it in the UC table.

                    int rowCount = 0;       //  incremented for each npair put into the table

                    for (string buffer = "X"; buffer != ""; )
                    {
                        // A pair after the last ";" is ignored, so every pair must end with ";".
                        separatorIndex = orig.IndexOf(";");
                        if (separatorIndex >= 0)
                        {
                            int commaIndex2 = orig.IndexOf(",");

                            // A malformed number throws and restarts the whole restore from
                            // UCCLEAR.
                            float orig_speed = float.Parse(orig.Substring(0, commaIndex2), numberStyle, invariantCulture);
                            float orig_scalar = float.Parse(orig.Substring(commaIndex2 + 1, separatorIndex - commaIndex2 - 1), numberStyle, invariantCulture);
                            orig = orig.Substring(separatorIndex + 1);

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
}
