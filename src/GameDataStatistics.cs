/*
 * Holds public counters for strikes, clinches and skills, plus their successes; Reset sets all
 * five counters back to zero.
 */
using yX.Devs;
using Debug = yX.Devs.Logger;
using UI;
using brinenor.unity.extension;

public class GameDataStatistics : BaseMonoBehaviour {
	public int numOfStrikes;
	public int numClinch;
	public int numSuccessClinch;
	public int numSkill;
	public int numSuccessSkill;

	public void Reset(){
		numOfStrikes = 0;
		numClinch = 0;
		numSuccessClinch = 0;
		numSkill = 0;
		numSuccessSkill = 0;
	}
}
