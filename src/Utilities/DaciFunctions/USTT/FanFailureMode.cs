namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.USTT
{
    /// <summary>
    /// Fan failure mode.
    /// </summary>
    public enum FanFailureMode : uint
    {
        /// <summary>No fan failure.</summary>
        None = 0,

        /// <summary>The fan failure mode is active.</summary>
        Active = 1,
    }
}
