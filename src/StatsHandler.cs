using UnityEngine;

public class StatsHandler : MonoBehaviour {

	//list of game objects that contains this logic

	public GameObject topScore,diamonds,score;


	/// <summary>
	/// SendMessage calls the named method on every component of the target's GameObject. The
	/// GetComponent call only reaches that object.
	/// </summary>
	void UpdateStats()
	{
		//							update score
		topScore.GetComponent<BestScoreHandler>().SendMessage("UpDateBestScore",score.GetComponent<Score>().GetScore());
		//								update diamonds
		diamonds.GetComponent<DiamondsHandler>().SendMessage("AddDiamonds",CounterCompletedHexagons.instance.TotalDiamondsEarned);
	}
}
