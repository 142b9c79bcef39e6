namespace AcuVis2
{
    /// <summary>
    /// Key of the sensor's hidden self-test command (Sensor_USB.GetStatus subtracts it from the command's byte table).
    /// The key is not in the source and is not recovered: an all-zero key of the length that loop reads, so the
    /// bytes go out as they are.
    /// </summary>
    static class AdvancedTest
    {
        internal static readonly byte[] e = new byte[5];
    }
}
