/*
 * Maps between integer bit masks and values through a dictionary keyed by mask.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Torritix.TechHub.Plugins.CommonPlatformServices.Utilities;

public class BitMaskHelper {
	public static List<T> GetValuesFromBitMaskData<T>(IReadOnlyDictionary<int, T> maskDictionary, int data)
	{
		// A key matches only if all its bits are set: data 5 yields the values for keys 1 and 4.
		var dataBitVector = new BitVector32(data);
		return new List<T>(maskDictionary.Keys.Where((mask)=>dataBitVector[mask]).Select((mask)=>maskDictionary[mask]));
	}
    public static int? GetBitMaskValueFromData<T>(IReadOnlyDictionary<int, T> maskDictionary, T data)
    {
        var match = maskDictionary.Where((maskValuePair)=> maskValuePair.Value!.Equals(data));
        // Null when no entry, or more than one, holds the value.
        return match.Count() is not 1 ? null : match.First().Key;
    }
}
