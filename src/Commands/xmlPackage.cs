using System;

namespace AcuVis2.Commands
{
    /// <summary>
    /// The command list as it is stored: the commands and the platform names their Flag entries
    /// refer to.
    /// </summary>
    [Serializable()]
    public class xmlPackage
    {
        public FThostCommand[] hostcommandList;
        public string[] PlatformList;
    }
}
