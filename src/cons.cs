/*
 * Holds shared static game tables (names, colours, costs, counts) and two formatters that shorten
 * large numbers with a suffix. BigFormat and IntFormat scan the parallel bigIf, bigRet and
 * notations arrays from the largest entry down. They use the first threshold the value reaches and
 * divide by the matching power of a thousand.
 */
using UnityEngine;

[System.Serializable]
public class cons : MonoBehaviour {


		/// <summary>
		/// Index 0 is empty so each later entry sits at its own level number.
		/// </summary>
		[System.NonSerialized]
		public static string[] levelNames = new string[]{ "", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5",
				"Level 6", "Level 7", "Level 8", "Level 9", "Level 10"};
		[System.NonSerialized]
		public static Vector2 origGravity = new Vector2 (0, -10);

		[System.NonSerialized]
		public static string[] colors = new string [] {"Yellow", "Green", "Purple", "Red", "Blue"};
		[System.NonSerialized]
		public static string[] colNames = new string[] {"Igloo", "City", "Biosphere", "Planet", "System", "Galaxy", "Cluster", "Universe"};
		[System.NonSerialized]
		public static string[] rankNames = new string[]{"In Training", "1 - Cadet", "2 - Candidate", "3 - Spaceflight Participant",
				"4 - Astronaut", "5 - Pilot", "6 - Science Pilot", "7 - Commander", "8 - Chief Astronaut"};
		[System.NonSerialized]
		public static int[] colBaseCost = new int[]{15, 100, 500, 3000, 11111, 36666, 198765, 9090909};
		[System.NonSerialized]
		public static int[] colReq = new int[]{0,25,30,40,9,40,40,33};
		[System.NonSerialized]
		public static int[] alienCost = new int[]{1,5,10,20,50,100,333,999};
		[System.NonSerialized]
		public static int totalTopics=40;
		[System.NonSerialized]
		public static int totalAchieve=43;
		[System.NonSerialized]
		public static int totalTutorials=8;

		/// <summary>
		/// Thresholds for choosing a suffix, each 100 times the divisor at the same index in
		/// bigRet, so a suffix appears only once the shortened figure is at least 100.
		/// </summary>
		[System.NonSerialized]
		public static BigInteger[] bigIf = new BigInteger[] { 
				new BigInteger ("100000"), 
				new BigInteger ("100000000"), 
				new BigInteger ("100000000000"), 
				new BigInteger ("100000000000000"), 
				new BigInteger ("100000000000000000"), 
				new BigInteger ("100000000000000000000"), 
				new BigInteger ("100000000000000000000000"),
				new BigInteger ("100000000000000000000000000")
		};

		[System.NonSerialized]
		public static BigInteger[] bigRet = new BigInteger[] { 
				new BigInteger ("1000"), 
				new BigInteger ("1000000"), 
				new BigInteger ("1000000000"), 
				new BigInteger ("1000000000000"), 
				new BigInteger ("1000000000000000"), 
				new BigInteger ("1000000000000000000"), 
				new BigInteger ("1000000000000000000000"), 
				new BigInteger ("1000000000000000000000000")
		};
		/// <summary>
		/// Suffix for each power of a thousand, matched by index to bigRet.
		/// </summary>
		[System.NonSerialized]
		public static string[] notations = new string[] {"K", "M", "B", "T", "q", "Q", "s", "S"};



		public static string BigFormat (BigInteger val)
		{
				int i = 0;
				// Example: 150,000,000 first passes bigIf[1], is divided by 1,000,000 and prints
				// as "150M"; 2,500,000 reaches only bigIf[0] and prints "2,500K".
				for (int x = 7; x >= 0; x--) {
						if (val >= bigIf[x]) {
								i = BigInteger.ToInt32 (val / bigRet[x]);
								return i.ToString ("n0") + notations[x]; 
						}
				}

				// Values under 100,000 are printed in full with the current culture's group
				// separators.
				i = BigInteger.ToInt32 (val);
				return i.ToString ("n0");
		}

		public static string IntFormat (int val)
		{
				int i = 0;
				// Only the first five suffixes are tried, and each threshold is a tenth of bigIf,
				// ten times the divisor: 25,000 gives "25K", while 9,999 falls through to the
				// plain format.
				for (int x = 4; x >= 0; x--) {
						if (val >= bigIf[x] / 10) {
								i = BigInteger.ToInt32 (val / bigRet[x]);

								return i.ToString ("n0") + notations[x]; 
						}
				}
				return val.ToString ("n0");
		}



}
