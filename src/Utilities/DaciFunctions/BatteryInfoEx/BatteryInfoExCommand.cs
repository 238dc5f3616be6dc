namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions.BatteryInfoEx
{
    /// <summary>
    /// Sub-command of the extended battery information function.
    /// </summary>
    public enum BatteryInfoExCommand : byte
    {
        /// <summary>Gets the charging mode.</summary>
        ChargingMode = 3,
    }
}
