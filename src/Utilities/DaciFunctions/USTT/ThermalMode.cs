namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.USTT
{
    /// <summary>
    /// Thermal mode, each one bit as the platform reports and takes it.
    /// </summary>
    public enum ThermalMode : uint
    {
        /// <summary>Optimized.</summary>
        Optimized = 0b_1,

        /// <summary>Cool.</summary>
        Cool = 0b_10,

        /// <summary>Quiet.</summary>
        Quiet = 0b_100,

        /// <summary>Performance.</summary>
        Performance = 0b_1000,

        /// <summary>Battery.</summary>
        Battery = 0b_1_0000,

        /// <summary>Graphics optimized.</summary>
        GraphicsOptimized = 0b_10_0000,
    }
}
