/*
 * Each member takes its own power-of-two bit, so several commodities can be joined into one
 * integer mask and tested bit by bit.
 */
using System;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Interfaces
{
    public enum ViSupportedCommodities
    {
         Audio = 1,
         Battery = 2,
         Charger = 4,
         Cables = 8,
         Disk = 16,
         OsBootPath = 32,
         Fan = 64,
         Keyboard = 128,
         LCD = 256,
         Memory = 512,
         NIC = 1024,
         OpticalDisk = 2048,
         Pcie = 4096,
         Processor = 8192,
         SystemManagement = 16384,
         USB = 32768,
         Video = 65536,
    }
}
