namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// Wmi Descriptor.
    /// </summary>
    public class WmiDescriptor
    {
        /// <summary>
        /// Gets or sets a value indicating whether descriptor is initialized or not.
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Gets or sets vendor.
        /// </summary>
        public string Vendor { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets descriptor signature.
        /// </summary>
        public string Signature { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets version of the descriptor.
        /// </summary>
        public int Version { get; set; } = -1;

        /// <summary>
        /// Gets or sets length of buffer.
        /// </summary>
        public int BufferLength { get; set; } = -1;
    }
}
