using Torritix.TechHub.Sdk.Exceptions;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities
{
    /// <summary>
    /// WmiUtils is a utility to send and receive data to WMI BIOS interface.
    /// </summary>
    public class WmiUtils
    {
        /// <summary>
        /// Builds and returns the output buffer containing the BIOS response.
        /// </summary>
        /// <param name="bufferSize">size of the buffer. Must be larger than the length of the DWORD.</param>
        /// <returns>byte array containing the bios response.</returns>
        public static byte[] GetOutputBuffer(int bufferSize)
        {
            // The header is a 4-byte int that holds the payload length.
            int headerLength = Marshal.SizeOf(typeof(int));

            // The buffer must be larger than the header; a size of 4 or less would leave no
            // payload.
            if (bufferSize <= headerLength)
            {
                throw new DtpException("Buffer Size is smaller than size of integer.");
            }

            // The leading length stores bufferSize minus 4, so a size of 20 writes 16.
            byte[] outputBuffer = new byte[bufferSize];

            // Convert 32-bit value to a 4 byte array
            Buffer.BlockCopy(BitConverter.GetBytes(bufferSize - headerLength), 0, outputBuffer, 0, headerLength);

            // Fill the rest of the output buffer with the signature.
            byte[] signature = Encoding.ASCII.GetBytes("DSCI");

            // The signature is repeated in 4-byte steps after the header.
            for (int index = headerLength; index < outputBuffer.Length; index += signature.Length)
            {
                // A tail shorter than 4 bytes is left zero; for example, with a size of 10 only
                // bytes 4 to 7 are filled.
                if (index + signature.Length <= outputBuffer.Length)
                {
                    Buffer.BlockCopy(signature, 0, outputBuffer, index, signature.Length);
                }
            }

            return outputBuffer;
        }
    }
}
