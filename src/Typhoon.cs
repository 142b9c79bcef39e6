/*
 * Tracks the Typhoon flag, set by SetProductFT752 or an "E" enable reply. The enable query is
 * needed only while the flag is unset and the version is unset (-1) or at least 7.6.
 */
namespace AcuVis2
{
    public class Typhoon
    {
        public double SoftwareVersion { set { sv = value; } }
        double sv = -1;       /* assume software is newest */
        bool isTyphoon = false;
        public bool IsTyphoon90 { get { return isTyphoon; } }
        public bool NeedToQueryTyphoonEnableFlag { get { return !isTyphoon && (sv >= 7.6 || sv == -1); } }


        internal void SetProductFT752()
        {
            isTyphoon = true;
        }

        internal void CheckEnableResult(string v)
        {
            if (v == "E")
                isTyphoon = true;
        }
    }
}
