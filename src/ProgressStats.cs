/*
 * Writes the progress bar's fill as a two-digit percentage into the label, multiplied by a further
 * ten when DisplayDamage is set.
 */
using UnityEngine;

public class ProgressStats : MonoBehaviour
{
	public UIProgressBar StatsBar;
	public UILabel StatsLabel;
	public bool DisplayDamage;

	public void AdjustStatsCounter ()
	{
		float percent = StatsBar.value*100;

		if(!DisplayDamage){
			StatsLabel.text = percent.ToString ("00");
		}else{
			StatsLabel.text = (percent * 10).ToString ("00");
		}

	}
}
