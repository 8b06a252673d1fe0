using UnityEngine;

public class ProgressStats : MonoBehaviour
{
	public UIProgressBar StatsBar;
	public UILabel StatsLabel;
	public bool DisplayDamage;

	public void AdjustStatsCounter ()
	{
		// The bar value (0–1) becomes 0–100; damage mode scales by ten more, e.g. 0.35 gives 350.
		float f = StatsBar.value*100;

		if(!DisplayDamage){
			StatsLabel.text = f.ToString ("00");
		}else{
			float DisplayF = f * 10;
			StatsLabel.text = DisplayF.ToString ("00");
		}

	}
}
