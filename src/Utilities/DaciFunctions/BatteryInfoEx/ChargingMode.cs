namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfoEx
{
    /// <summary>
    /// Battery charging mode.
    /// </summary>
    public enum ChargingMode : byte
    {
        /// <summary>Standard.</summary>
        Standard = 1,

        /// <summary>Express.</summary>
        Express = 2,

        /// <summary>Primarily AC use.</summary>
        PrimarilyAcUse = 3,

        /// <summary>Adaptive.</summary>
        Adaptive = 4,

        /// <summary>Custom.</summary>
        Custom = 5,
    }
}
