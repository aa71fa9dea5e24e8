/*
 * Holds running game totals, counts and the best score, all zeroed by the constructor. Each Add
 * method adds its argument to one field, while SetHighScore only raises highScore.
 */
using UnityEngine;
[System.Serializable]
public class Stats{
	public BigInteger totalNeu;
	public BigInteger spentNeu;
	public BigInteger totalAliens;
	public BigInteger spentAliens;
	public BigInteger totalCol;
	public int totalGames;
	public BigInteger highScore;
	public int totalShifts;
	public int totalClones;
	public BigInteger totalTicks;
	
	public Stats() {
		totalNeu = 0;
		spentNeu = 0;
		totalAliens = 0;
		spentAliens = 0;
		totalCol = 0;
		totalGames = 0;
		highScore = 0;
		totalShifts = 0;
		totalClones = 0;
		totalTicks = 0;
	}
	public virtual void AddTotalNeu(BigInteger n) {
		totalNeu += n;
	}
	public virtual void AddSpentNeu(BigInteger n) {
		spentNeu += n;
	}
	public virtual void AddTotalAliens(BigInteger n) {
		totalAliens += n;
	}
	public virtual void AddSpentAliens(BigInteger n) {
		spentAliens += n;
	}
	public virtual void AddTotalCol(BigInteger n) {
		totalCol += n;
	}
	public virtual void AddTotalGames(int n) { 
		totalGames += n;
	}
	public virtual void AddTotalShifts(int n) {
		totalShifts += n;
	}
	public virtual void SetHighScore(BigInteger s) {
		// The test is strictly greater, so a lower or equal score keeps the record. With a best of
		// 500, s = 500 keeps 500 and s = 600 sets 600.
		if(s > highScore){
			highScore = s;
		}
	}
	public virtual void AddTotalTicks(BigInteger n) {
		totalTicks += n;
	}
	public virtual void AddTotalClones(int n) {
		totalClones += n;
	}
}
