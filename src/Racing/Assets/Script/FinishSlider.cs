using UnityEngine;
using UnityEngine.UI;

public class FinishSlider : MonoBehaviour 
{
	public Slider slider;
	public FinishDistance finishDisatnce;
	public int distance;

	void Start()
	{
		// WholeDistance is set in FinishDistance.Start; if this Start runs first, maxValue stays
		// 0.
		finishDisatnce = GameObject.FindGameObjectWithTag("Finish").GetComponent<FinishDistance>();
		slider.minValue = 0;
		GetWholeDistance();
	}
	
	void Update()
	{
		//Take the distance from the finish line and set that as slider value
		slider.value = finishDisatnce.curDistance;
	}
	
	//Taking the distance
	void GetWholeDistance()
	{
		slider.maxValue = finishDisatnce.WholeDistance;
	}
}
