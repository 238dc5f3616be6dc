namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions
{
    /// <summary>
    /// How the platform reads the request's arguments; 0 is no attribute.
    /// </summary>
    public enum DaCbArgAttributeEnum
    {
        /// <summary>cbArg2 holds a byte address, counted from the start of the interface.</summary>
        ArgAttribCbarg2AddressByte = 1,
    }
}
