/*
 * Float extensions that turn values into long scores by scaling and truncating. Seconds become
 * milliseconds, and 3.14159 with 2 decimals becomes 314.
 */
using UnityEngine;

public static class SocialHelper {
	
    public static long convertToTimeFormat(this float seconds) {
        return (long)(seconds * 1000);
    }

    public static long convertToNumericFormat(this float numeric, int decimals = 0){
        int multiply = 1;
        for (int i = 0, iMax = decimals; i < iMax; i++) {
            multiply *= 10;
        }
        Logger.Log("CHALLENGE", "convertToNumericFormat numeric: " + numeric + ", increment: " + multiply + ", TOTAL: " + (long)(numeric * multiply));

        return (long)(numeric * multiply);
    }
}
