namespace AcuVis2
{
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
