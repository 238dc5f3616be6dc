using System.Runtime.InteropServices;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities.DaciFunctions
{
    /// <summary>
    /// The BIOS calling interface: a request, and the platform's response once it is filled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DaCallStandardInterface
    {
        /// <summary>Function class.</summary>
        public ushort cbClass;

        /// <summary>Function selector.</summary>
        public ushort cbSelect;

        /// <summary>Argument 1.</summary>
        public uint cbArg1;

        /// <summary>Argument 2.</summary>
        public uint cbArg2;

        /// <summary>Argument 3.</summary>
        public uint cbArg3;

        /// <summary>Argument 4.</summary>
        public uint cbArg4;

        /// <summary>Result 1.</summary>
        public uint cbRes1;

        /// <summary>Result 2.</summary>
        public uint cbRes2;

        /// <summary>Result 3.</summary>
        public uint cbRes3;

        /// <summary>Result 4.</summary>
        public uint cbRes4;
    }
}
